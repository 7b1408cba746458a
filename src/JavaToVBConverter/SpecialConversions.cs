global using SpecialConversions = Search;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Java_to_CSharp;

/// <summary>
/// The line conversions of the stage 2 passes that no other class holds (the class, interface and try-with-resources
/// headers are in Search.cs).
/// </summary>
static partial class Search
{
	private static readonly Regex SetLengthCall = new(@"^(\s*)([\w.]+)\.setLength\((.*)\)\s*;?\s*$");
	private static readonly Regex VarargsParameter = new(@"ByVal (\w+)\s*\.\.\.\s*As ([\w.]+(?:\(Of [^)]*\))?)");
	private static readonly Regex UnsignedShift = new(@"([\w.]+(?:\([^()]*\))?)\s*>>>\s*");

	public static PropertyAccessorPrefix GetAccessorPrefix(string methodName) => JavaLanguage.GetPropertyModifier(methodName);

	public static string GetPropertyName(string methodName, PropertyAccessorPrefix prefix) => JavaLanguage.GetPropertyName(methodName.Replace("@", ""), prefix);

	/// <summary>A getter or setter header gets the trailing marker the final pass turns into a property.</summary>
	public static void DetectPropertyMethod(string header, string methodName, PropertyKind kind, ref string trailingComment) =>
		JavaLanguage.AppendTempPropertyMarker(header, methodName, kind, ref trailingComment);

	/// <summary>Puts a VB modifier right before the Sub/Function/Property keyword of a member header.</summary>
	public static void AddModifier(ref string header, string modifier)
	{
		foreach (var keyword in new[] {"Sub", "Function", "Property"})
		{
			var index = LineText.IndexOfWord(header, keyword, 0, true);
			if (index > -1)
			{
				header = header.Insert(index, modifier + " ");
				return;
			}
		}
	}

	public static void RegisterPackage(List<string> packages, string packageName)
	{
		if (packageName.Length > 0 && !packages.Contains(packageName))
			packages.Add(packageName);
	}

	/// <summary>An anonymous Thread subclass overriding run() becomes a Thread created with a lambda.</summary>
	public static void ConvertThreadSubclass(ref string line, List<string> lines, int classOpenLine, int classCloseLine, out bool converted)
	{
		converted = false;
		var newIndex = LineText.IndexOfOutsideStrings(line, "new ", 0, false, true);
		if (newIndex == -1)
			return;
		var openParen = line.IndexOf('(', newIndex);
		if (openParen == -1 || Parentheses.FindClosing(line, openParen) == -1 || Parentheses.GetContents(line, openParen).Trim().Length > 0)
			return;
		if (!AnonymousTypes.TryGetLambdaParameters(lines, classOpenLine, classCloseLine, ")", out var parameters) || parameters.Length > 0)
			return;
		line = line.Substring(0, openParen) + "(() ->";
		converted = true;
	}

	/// <summary>Bare uses of single statically imported members are qualified by their type.</summary>
	public static void ConvertStaticImportUsage(ref string line, StaticImports staticImports, bool insideEnum)
	{
		if (insideEnum)
			return;
		foreach (var member in staticImports.MemberTypes)
		{
			var index = -1;
			while ((index = LineText.IndexOfWord(line, member.Key, index + 1, true)) > -1)
			{
				if (index > 0 && line[index - 1] == '.')
					continue;
				line = line.Insert(index, member.Value + ".");
				index += member.Value.Length + 1;
			}
		}
	}

	/// <summary>super.finalize() -> MyBase.Finalize().</summary>
	public static void ConvertFinalize(ref string line)
	{
		if (line.Contains(".finalize("))
			line = LineText.ReplaceWord(line, "MyBase.finalize(", "MyBase.Finalize(", false, true);
	}

	/// <summary>sb.setLength(n) -> sb.Length = n.</summary>
	public static void ConvertStringBuilderLength(ref string line)
	{
		var match = SetLengthCall.Match(line);
		if (match.Success)
			line = match.Groups[1].Value + match.Groups[2].Value + ".Length = " + match.Groups[3].Value.Trim();
	}

	// The '&' it writes for '+' stands as the placeholder that the main pass turns back into '&' after the operator
	// conversion (which turns Java's own '&' into And). Char literals are VB's ("x"c) first: one after a string is
	// concatenated too, and the char arithmetic (ConvertCharacterLiterals) finds them.
	public static void ConvertStringConcatenation(ref string line)
	{
		line = line.Replace("'\\\\'", "\u0002");
		ConversionUtil.ConvertCharLiterals(ref line);
		line = line.Replace("\u0002", "'\\\\'");
		line = line.Replace("+= " + ConversionUtil.TEMP_AMPERSAND_COMMENT + " ", ConversionUtil.TEMP_AMPERSAND_COMMENT + "= ");
		var marked = line.Replace('&', '\u0001');
		ConversionUtil.ConvertStringConcatenation(ref marked);
		line = marked.Replace("&", ConversionUtil.TEMP_AMPERSAND_COMMENT).Replace('\u0001', '&');
	}

	public static void ConvertInstanceOf(ref string line) => Util.ConvertInstanceOf(ref line, null, null, -1, null);

	/// <summary>Char literals and char variables in arithmetic become their codes (AscW); a char's increment adds to its code ("d = ChrW(AscW(d) + 1)").</summary>
	public static void ConvertCharacterLiterals(ref string line)
	{
		ConversionUtil.ConvertCharLiteralArithmetic(ref line);
		var index = 0;
		while (index < line.Length)
		{
			if (line[index] == '"')
			{
				index = Brackets.SkipLiteral(line, index);
				if (index < line.Length && line[index] == 'c' && (index + 1 == line.Length || !Identifiers.IsIdentifierChar(line[index + 1])))
					index++;
			}
			else if (Identifiers.IsIdentifierChar(line[index]) && !char.IsDigit(line[index]))
			{
				var name = Identifiers.IdentifierAt(line, index);
				var end = index + name.Length;
				// a member access ("s.Chars(0)") is one operand, whose type decides
				var operand = LineText.NextNonSpaceChar(line, end) == '.' ? ExpressionParser.GetOperandAfter(line, index - 1, OperandOptions.UnaryOps) : name;
				var operandEnd = index + operand.Length;
				if (!Identifiers.FollowsDot(line, index) && "(.".IndexOf(LineText.NextNonSpaceChar(line, operandEnd)) == -1 && TypeUtil.IsCharVariable(operand) && !FollowsString(line, index))
				{
					ConversionUtil.WrapCharLiteralInAscW(ref line, operand, ref index, ref operandEnd);
					end = operandEnd;
				}
				index = end;
			}
			else
				index++;
		}
	}

	// Java adds from the left: after a string every '+' concatenates ("s + c + d")
	private static bool FollowsString(string line, int index)
	{
		while (LineText.PreviousChar(line, index - 1) == '+')
		{
			var plus = line.LastIndexOf('+', index - 1);
			var operand = ExpressionMethods.TokenBefore(line, plus, OperandOptions.None).Trim();
			if (operand.Length == 0)
				return false;
			if (TypeUtil.GetExpressionType(operand) == PrimitiveTypesEnum.String)
				return true;
			index = line.LastIndexOf(operand, plus);
		}
		return false;
	}

	/// <summary>A varargs parameter left by the header conversion ("ByVal x... As T") becomes a ParamArray.</summary>
	public static void ConvertVarargs(ref string line, bool isMethodHeader)
	{
		if (isMethodHeader && line.Contains("..."))
			line = VarargsParameter.Replace(line, "ByVal ParamArray $1 As $2()");
	}

	/// <summary>Java's unsigned right shift: x >>> n shifts the bits of x reinterpreted as UInteger (ULong on a long) and reinterprets the result back, through BitConverter.</summary>
	public static void ConvertUnsignedShift(ref string line)
	{
		if (!line.Contains(">>>"))
			return;
		var assignIndex = LineText.IndexOfOutsideStrings(line, ">>>=", 0, false, true);
		if (assignIndex > -1)
		{
			var target = line.Substring(0, assignIndex).Trim();
			line = LineText.GetIndentation(line) + target + " = " + target + " >>> " + line.Substring(assignIndex + 4).Trim();
		}
		var match = UnsignedShift.Match(line);
		while (match.Success)
		{
			var shiftStart = match.Index + match.Length;
			var shiftEnd = shiftStart;
			while (shiftEnd < line.Length && (char.IsLetterOrDigit(line[shiftEnd]) || line[shiftEnd] == '_' || line[shiftEnd] == '.'))
				shiftEnd++;
			var operand = match.Groups[1].Value;
			var isLong = TypeUtil.GetExpressionType(operand) == PrimitiveTypesEnum.Long;
			var bits = isLong ? "64" : "32";
			var replacement = "BitConverter.ToInt" + bits + "(BitConverter.GetBytes(BitConverter.ToUInt" + bits + "(BitConverter.GetBytes(" + (isLong ? "CLng(" : "CInt(") + operand + ")), 0) >> " + line.Substring(shiftStart, shiftEnd - shiftStart) + "), 0)";
			line = line.Substring(0, match.Index) + replacement + line.Substring(shiftEnd);
			match = UnsignedShift.Match(line, match.Index + replacement.Length);
		}
	}

	/// <summary>Java literals left in VB form: true/false/null.</summary>
	public static void FixKeywordCase(ref string line)
	{
		line = LineText.ReplaceWord(line, "true", "True", false, true);
		line = LineText.ReplaceWord(line, "false", "False", false, true);
		line = LineText.ReplaceWord(line, "null", "Nothing", false, true);
	}

	public static void ConvertTypeNames(ref string line) => TypeConversion.ConvertTypeNames(ref line, false);

	/// <summary>String members named differently in .NET: length() and charAt(i).</summary>
	public static void ConvertStringMethods(ref string line, bool isDeclaration)
	{
		if (line.Contains(".length()"))
			line = line.Replace(".length()", ".Length");
		if (line.Contains(".charAt("))
			line = line.Replace(".charAt(", ".Chars(");
	}

	/// <summary>new Date() is the current time.</summary>
	public static void ConvertDateMethods(ref string line)
	{
		foreach (var creation in new[] {"new Date()", "New Date()", "new java.util.Date()"})
		{
			if (line.Contains(creation))
				line = line.Replace(creation, "DateTime.Now");
		}
	}

	/// <summary>equals/equalsIgnoreCase/compareTo get their .NET names.</summary>
	public static void ConvertStringComparison(ref string line)
	{
		var ignoreCase = LineText.IndexOfOutsideStrings(line, ".equalsIgnoreCase(", 0, false, true);
		while (ignoreCase > -1)
		{
			var open = ignoreCase + ".equalsIgnoreCase".Length;
			var close = Parentheses.FindClosing(line, open);
			if (close == -1)
				break;
			line = line.Substring(0, ignoreCase) + ".Equals(" + line.Substring(open + 1, close - open - 1) + ", StringComparison.OrdinalIgnoreCase)" + line.Substring(close + 1);
			ignoreCase = LineText.IndexOfOutsideStrings(line, ".equalsIgnoreCase(", ignoreCase + 1, false, true);
		}
		line = LineText.ReplaceWord(line, ".equals(", ".Equals(", false, false);
		line = LineText.ReplaceWord(line, ".compareTo(", ".CompareTo(", false, false);
	}

	public static void ConvertCasts(ref string line) => ConversionUtil.ConvertCasts(ref line, null, -1, false);

	public static void ConvertArrays(ref string line) => ConversionUtil.ConvertToStringIndexer(ref line);

	public static void ConvertArrayInitializers(ref string line) => ConvertMultiDimensionalArrayCreation(ref line);

	public static void ConvertOperators(ref string line) => ConversionUtil.ConvertStringMethodConcatenation(ref line);

	public static void ConvertLiterals(ref string line)
	{
		ConversionUtil.ConvertCharAndStringLiterals(ref line);
		ConversionUtil.ConvertNumericLiterals(ref line);
	}
}
