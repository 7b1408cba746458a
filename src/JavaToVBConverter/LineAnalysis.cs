global using LineClassification = JavaStatementKind;
global using DeclarationFormType = JavaStatementKind;
global using LineKind = JavaStatementKind;
using System.Collections.Generic;
using JavaToVBConverter;

/// <summary>
/// What a class-level line declares, and the names in declaration headers.
/// </summary>
internal static class LineAnalysis
{
	public const string BreakLabelSuffix = "_break";
	public const string ContinueLabelSuffix = "_continue";

	private static readonly HashSet<string> LibraryFunctionalInterfaces = new()
	{
		"Runnable", "Callable", "Comparator", "Supplier", "Consumer", "BiConsumer", "Function", "BiFunction", "Predicate", "BiPredicate",
		"UnaryOperator", "BinaryOperator", "IntBinaryOperator", "IntUnaryOperator", "IntPredicate", "IntFunction", "ToIntFunction", "ActionListener",
		// the .NET delegates stage 1 gives Runnable and the java.util.function types
		"ThreadStart", "Func", "Action"
	};

	public static LineClassification Classify(string line, bool hasOpeningBrace, string typeName)
	{
		var text = line.Trim();
		if (text.Length == 0)
			return LineClassification.Other;
		if (StartsWithWord(text, JavaKeywords.Package))
			return LineClassification.PackageStatement;
		if (StartsWithWord(text, JavaKeywords.Import))
			return LineClassification.ImportStatement;

		var parameterStart = ParameterListStart(text);
		var header = parameterStart == -1 ? text : text.Substring(0, parameterStart);
		var assignmentIndex = header.IndexOf('=');
		if (assignmentIndex > -1)
			header = header.Substring(0, assignmentIndex);

		if (ContainsWord(header, "@interface"))
			return LineClassification.AnnotationType;
		if (ContainsWord(header, JavaKeywords.Class))
			return LineClassification.ClassHeader;
		if (ContainsWord(header, JavaKeywords.Interface))
			return LineClassification.InterfaceHeader;
		if (ContainsWord(header, "enum"))
			return LineClassification.EnumHeader;
		if (parameterStart > -1 && StartsWithWord(StripModifiers(header), "record"))
			return LineClassification.RecordHeader;

		if (parameterStart > -1 && assignmentIndex == -1)
		{
			var name = LastIdentifier(header);
			if (name.Length == 0 || JavaKeywordsBeforeParenthesis.Contains(name))
				return LineClassification.Other;
			if (ContainsWord(header, JavaKeywords.Native))
				return LineClassification.APIDeclaration;
			if (hasOpeningBrace)
				return LineClassification.MethodHeader;
			// a declaration without a body; a call statement has no type before its name (constructors have the type's name)
			if (header.Trim() != name || name == typeName)
				return LineClassification.AbstractMethodHeader;
			return LineClassification.Other;
		}

		return LineParsing.IsVariableDeclaration(StripModifiers(text)) ? LineClassification.FieldDeclaration : LineClassification.Other;
	}

	private static readonly HashSet<string> JavaKeywordsBeforeParenthesis = new() {"if", "for", "while", "switch", "catch", "synchronized", "return", "new", "throw", "super", "this", "try", "assert"};

	private static readonly string[] Modifiers = {"public", "protected", "private", "static", "final", "transient", "volatile", "abstract", "Public", "Protected", "Private", "Friend", "Shared", "ReadOnly", "Const", "Shadows"};

	private static string StripModifiers(string text)
	{
		var changed = true;
		while (changed)
		{
			changed = false;
			foreach (var modifier in Modifiers)
			{
				if (StartsWithWord(text, modifier))
				{
					text = text.Substring(modifier.Length).TrimStart();
					changed = true;
				}
			}
		}
		return text;
	}

	// the '(' opening a parameter list, not a "(Of ...)" type argument list
	private static int ParameterListStart(string text)
	{
		var index = -1;
		while ((index = text.IndexOf('(', index + 1)) > -1)
		{
			if (string.CompareOrdinal(text, index, "(Of ", 0, 4) != 0)
				return index;
			var close = Parentheses.FindClosing(text, index);
			if (close == -1)
				return -1;
			index = close;
		}
		return -1;
	}

	private static bool StartsWithWord(string text, string word) =>
		text.StartsWith(word) && (text.Length == word.Length || !Identifiers.IsIdentifierChar(text[word.Length]));

	private static bool ContainsWord(string text, string word) => LineText.IndexOfWord(text, word, 0, true) > -1;


	private static string LastIdentifier(string text)
	{
		text = text.TrimEnd();
		var start = text.Length;
		while (start > 0 && (Identifiers.IsIdentifierChar(text[start - 1]) || text[start - 1] == '@'))
			start--;
		return text.Substring(start);
	}

	private static string IdentifierAfterWord(string line, string word)
	{
		var wordIndex = LineText.IndexOfWord(line, word, 0, true);
		if (wordIndex == -1)
			return "";
		var start = wordIndex + word.Length;
		while (start < line.Length && line[start] == ' ')
			start++;
		var end = start;
		while (end < line.Length && Identifiers.IsIdentifierChar(line[end]))
			end++;
		return line.Substring(start, end - start);
	}

	public static string GetClassName(string line) => IdentifierAfterWord(line, JavaKeywords.Class);

	public static string GetInterfaceName(string line) => IdentifierAfterWord(line, JavaKeywords.Interface);

	public static string GetPackageName(string line) => line.Trim().Substring(JavaKeywords.Package.Length).Trim().TrimEnd(';').Trim();

	/// <summary>The name before the first parenthesis of a (Java or converted) method header.</summary>
	public static string GetMethodName(string line)
	{
		var parenIndex = line.IndexOf('(');
		return parenIndex == -1 ? "" : LastIdentifier(line.Substring(0, parenIndex)).TrimStart('@');
	}

	public static string GetParameterText(string line) => ConversionPasses.GetParameterText(line);

	/// <summary>Java parameter text ("String name, int[] values") for the declared parameters.</summary>
	public static string FormatParameters(List<ArgumentInfo> parameters)
	{
		var texts = new List<string>();
		if (parameters != null)
		{
			foreach (var parameter in parameters)
			{
				var typeArguments = parameter.GenericArguments.Length == 0 ? "" : "<" + parameter.GenericArguments + ">";
				texts.Add(parameter.TypeName + typeArguments + (parameter.IsParamArray ? "..." : parameter.ArraySuffix) + " " + parameter.Name);
			}
		}
		return string.Join(", ", texts);
	}

	/// <summary>A brace standing alone at class level opens an instance initializer (or a local or anonymous type body being moved).</summary>
	public static bool IsLocalTypeBody(List<string> lines, int index, bool insideMemberOrNonClassType) =>
		!insideMemberOrNonClassType && BlockHelper.FindBlockEnd(lines, index) > -1;

	/// <summary>Interface lines converted like class lines: nested types, imports, statements.</summary>
	public static bool ShouldConvertNormally(LineClassification kind) =>
		kind is LineClassification.ClassHeader or LineClassification.InterfaceHeader or LineClassification.EnumHeader or LineClassification.RecordHeader or LineClassification.ImportStatement
			or LineClassification.PackageStatement or LineClassification.Other;

	public static bool IsDefaultMethod(string line, List<string> lines, int index) => IsInterfaceMethodWith(line, "default", lines, index);

	public static bool IsPrivateInterfaceMethod(string line, List<string> lines, int index) => IsInterfaceMethodWith(line, "private", lines, index);

	public static bool IsStaticInterfaceMethod(string line, List<string> lines, int index) => IsInterfaceMethodWith(line, JavaKeywords.Static, lines, index);

	private static bool IsInterfaceMethodWith(string line, string modifier, List<string> lines, int index)
	{
		var parameterStart = ParameterListStart(line);
		return parameterStart > -1 && ContainsWord(line.Substring(0, parameterStart), modifier) && BlockHelper.HasOpeningBrace(line, lines, index);
	}

	public static bool IsFunctionalInterface(string name)
	{
		var simpleName = LastIdentifier(LineParsing.StripGenerics(name));
		return LibraryFunctionalInterfaces.Contains(simpleName) || IsFunctionalInterface(name, out _, out _, out _);
	}

	/// <summary>A user interface annotated @FunctionalInterface with exactly one abstract method; its name, VB return type ("" for none) and Java parameter text.</summary>
	public static bool IsFunctionalInterface(string name, out string methodName, out string returnTypeName, out string parameterText)
	{
		methodName = "";
		returnTypeName = "";
		parameterText = "";
		var type = SymbolTable.Current.FindType(LineParsing.StripGenerics(name));
		if (type == null || !type.IsFunctionalInterface)
			return false;
		var members = type.Members.FindAll(member => member.Kind == MemberKind.Method);
		MemberSymbol single = null;
		foreach (var member in members)
		{
			if (member.IsStatic || member.IsPrivate)
				continue;
			if (single != null)
				return false;
			single = member;
		}
		if (single == null)
			return false;
		methodName = single.Name;
		if (single.ReturnType != null && single.ReturnType.TypeName != "void")
			returnTypeName = TypeConversion.ConvertType(single.ReturnType.TypeName) + (single.ReturnType.GenericArguments.Length == 0 ? "" : GenericParameters.FormatArguments(single.ReturnType.GenericArguments)) + single.ReturnType.ArraySuffix;
		parameterText = FormatParameters(single.Parameters);
		return true;
	}

	/// <summary>
	/// An import of a nested type ("a.b.Outer.Inner") cannot be a VB Imports of a namespace: its simple name is aliased to the qualified name instead.
	/// </summary>
	public static void HandleAliasImport(string line, Dictionary<string, string> typeAliases, Dictionary<string, string> memberAliases, out bool handled)
	{
		var qualifiedName = line.Trim().TrimEnd(';').Trim();
		if (StartsWithWord(qualifiedName, JavaKeywords.Import))
			qualifiedName = qualifiedName.Substring(JavaKeywords.Import.Length).Trim();
		var parts = qualifiedName.Split('.');
		handled = parts.Length > 2 && parts[parts.Length - 2].Length > 0 && char.IsUpper(parts[parts.Length - 2][0]) && char.IsUpper(parts[parts.Length - 1][0]);
		if (handled)
			typeAliases[parts[parts.Length - 1]] = qualifiedName;
	}
}
