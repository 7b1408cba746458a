global using CallConverter = Variable;
global using DeclarationParser = JavaToVBConverter.TypeConverter;
using System.Collections.Generic;
using System.Text;

/// <summary>The names Util uses for the line and type helpers of the stage 2 passes (other members are written by their owners).</summary>
internal static partial class Expressions
{
	public static void SplitType(string type, out string typeName, out string genericPart, out string arrayPart) => LineParsing.ParseType(type, out typeName, out genericPart, out arrayPart);

	public static int NextCodeLine(List<string> lines, int start) => LineParsing.NextNonEmptyLine(lines, start);

	public static int PreviousCodeLine(List<string> lines, int start) => LineParsing.PreviousNonEmptyLine(lines, start);

	public static string WithoutGenerics(string type) => LineParsing.StripGenerics(type);

	// Util takes the operand with the spaces up to index ("o " in "o instanceof"): it inserts at index - length
	public static string ExpressionBefore(string line, int index, OperandOptions options)
	{
		int start = line.Substring(0, index).TrimEnd().Length - ExpressionParser.GetOperandBefore(line, index, options).Length;
		return line.Substring(start, index - start);
	}

	public static string ExpressionAfter(string line, int index, OperandOptions options) => ExpressionParser.GetOperandAfter(line, index, options);

	public static LineContext BlockKindOf(string line) => ExpressionMethods.CreateLineContext(line);

	/// <summary>The object creation "New T(args)" at newIndex: from "New" to the arguments' ')'; not an array creation ("New T(n) {...}").</summary>
	public static bool TryGetCreationBounds(ref string line, ref int newIndex, ref int argumentsParen, out int expressionStart, out int expressionEnd)
	{
		expressionStart = newIndex;
		expressionEnd = Brackets.FindClosing(line, argumentsParen);
		return expressionEnd > -1 && LineText.NextNonSpaceChar(line, expressionEnd + 1) != '{';
	}

	public static void InsertStatement(ref string line, LineContext context, StringBuilder output, string statement, List<string> lines, int lineIndex, ref bool openedBlock,
	                                   string originalStatement, string comment) =>
		ExpressionMethods.InsertStatementBefore(ref line, context, output, statement, lines, lineIndex, ref openedBlock, originalStatement, comment);

	/// <summary>Whether a VB Const can hold the value: no object creation, array initializer or call (a name, not a keyword such as CInt, before '(').</summary>
	public static bool IsConstantExpression(string value)
	{
		var text = value.Trim();
		if (text.Length == 0 || LineText.IndexOf(text, '{', 0) > -1 || LineText.IndexOfWord(text, VbKeywords.New, 0, false) > -1)
			return false;
		for (var open = LineText.IndexOf(text, '(', 0); open > -1; open = LineText.IndexOf(text, '(', open + 1))
		{
			var name = open == 0 ? "" : Identifiers.IdentifierBefore(text, open - 1);
			if (name.Length > 0 && !Keywords.IsVBKeyword(name))
				return false;
		}
		return true;
	}
}

internal static partial class ExpressionRules
{
	public static void ConvertReference(ref string line, string operand, string memberName, ref int operandStart, ref int operandEnd) =>
		ConversionUtil.ConvertNullComparisons(ref line, operand, memberName, ref operandStart, ref operandEnd);

	public static string ParseInterfaceName(string name, out bool isGeneric, out string typeArguments) => ConversionUtil.SplitGenericName(name, out isGeneric, out typeArguments);

	public static bool IsModifiedInLoop(List<string> lines, string limit, int lineIndex) => ConversionUtil.IsLoopLimitModified(lines, limit, lineIndex);

	public static void ExtractAssignments(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, ref bool declarationsAdded) =>
		ConversionUtil.ExtractAssignmentsWithinExpressions(ref line, output, lines, ref lineIndex, ref declarationsAdded);

	/// <summary>A loop update statement's ++/-- as VB compound assignments (no lines are added for them).</summary>
	public static void ConvertIncrement(ref string statement, ref List<string> extraLines, bool allowInlineIf) =>
		ConversionUtil.ConvertIncrementDecrement(ref statement, null, -1, null, out _);

	/// <summary>A header outside a type with two words before the parameter list is a constructor when the first is an access modifier, not a result type ("Public Foo(", not "void Foo(").</summary>
	public static bool LooksLikeConstructor(string header)
	{
		var parenIndex = header.IndexOf('(');
		var words = parenIndex == -1 ? new string[0] : header.Substring(0, parenIndex).Split(new[] {' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries);
		return words.Length == 2 && Modifiers.HasAccessModifier(words[0]);
	}

	/// <summary>An expression that can stand as a statement: an assignment, an increment or decrement, an object creation.</summary>
	public static bool IsStatementExpression(string expression)
	{
		var text = expression.Trim();
		if (text.EndsWith("++") || text.EndsWith("--") || text.StartsWith("++") || text.StartsWith("--") || text.StartsWith("new ") || text.StartsWith("New "))
			return true;
		var assignIndex = LineText.IndexOfOutsideStrings(text, "=", 0, false, true);
		return assignIndex > 0 && (assignIndex + 1 >= text.Length || text[assignIndex + 1] != '=') && "=!<>".IndexOf(text[assignIndex - 1]) == -1;
	}

	/// <summary>Java's logical and bitwise operators in VB (ConversionUtil's operator pass: ^ first, so an Xor operand of Or keeps its parentheses).</summary>
	public static void ConvertLogicalOperators(ref string line) => ConversionUtil.ConvertOperators(ref line);
}

internal static partial class Declarations
{
	public static bool TryParse(string declaration, bool isJava, out string modifiers, out string type, out string arraySuffix, out List<string> names, out bool hasInitializers,
	                            out List<string> initializers, out string typeArguments, out bool isTransient, out List<string> nameArraySuffixes, out bool hasNameArraySuffixes,
	                            out string javaType, out bool isImplicitlyTyped) =>
		Search.GetVariableDeclarationDetails(declaration, isJava, out modifiers, out type, out arraySuffix, out names, out hasInitializers, out initializers, out typeArguments, out isTransient,
			out nameArraySuffixes, out hasNameArraySuffixes, out javaType, out isImplicitlyTyped);

	public static int IndexOfParameterList(string header) => VariableDeclarationParser.GetParametersPosition(header);
}

internal static partial class Modifiers
{
	private static readonly HashSet<string> JavaModifiers = new()
	{
		"public", "protected", "private", "static", "final", "abstract", "synchronized", "native", "strictfp", "transient", "volatile", "default"
	};

	public static string Static => JavaKeywords.Static;

	/// <summary>The Java access modifier of a declaration ("public", "protected", "private"), "" for package access.</summary>
	public static string AccessModifierOf(string declaration)
	{
		foreach (var access in new[] {JavaKeywords.Public, JavaKeywords.Protected, JavaKeywords.Private})
		{
			if (LineText.IndexOfWord(declaration, access, 0, true) > -1)
				return access;
		}
		return "";
	}

	// Java's or, on a line already converted, VB's
	public static bool HasAccessModifier(string declaration) =>
		AccessModifierOf(declaration).Length > 0 || System.Array.Exists(new[] {VbKeywords.Public, VbKeywords.Protected, VbKeywords.Private, VbKeywords.Friend}, access => LineText.IndexOfWord(declaration, access, 0, true) > -1);

	public static bool ContainsOnlyModifiers(string text)
	{
		foreach (var word in text.Split(new[] {' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries))
		{
			if (!JavaModifiers.Contains(word))
				return false;
		}
		return true;
	}

	public static bool ParseParameter(ref string parameter, out string name, out string type, out string arraySuffix, out string typeArguments, out string javaType, out bool isVarArgs,
	                                  out bool isFinal) =>
		Search.GetParameterDeclarationDetails(ref parameter, out name, out type, out arraySuffix, out typeArguments, out javaType, out isVarArgs, out isFinal);
}

internal static partial class TypeMapping
{
	public static string ToVb(string javaType) => TypeConversion.ConvertType(javaType);

	/// <summary>The stream placeholders stage 1 writes ("System.IO.FileStream_Output") become their .NET types.</summary>
	public static string ConvertSpecialTypes(string line)
	{
		KnownClasses.KnownClassesTranslateStreamTypes(ref line);
		return line;
	}
}

internal static class NameMarkers
{
	public static string Anonymous => AnonymousInnerClasses.AnonymousClassName;
}

internal static class Statements
{
	/// <summary>"for (init; condition; update)" -> its three parts ("" for a missing one).</summary>
	public static void SplitForHeader(string line, out string initializer, out string condition, out string update)
	{
		initializer = condition = update = "";
		var open = line.IndexOf('(');
		var close = open == -1 ? -1 : Parentheses.FindClosing(line, open);
		if (close == -1)
			return;
		var parts = LineText.SplitOutsideBrackets(line.Substring(open + 1, close - open - 1), ';', false);
		if (parts.Length != 3)
			return;
		initializer = parts[0].Trim();
		condition = parts[1].Trim();
		update = parts[2].Trim();
	}

	/// <summary>"int i = 0" -> i, int, 0; without allowType the whole left side is the name.</summary>
	public static void SplitAssignment(string text, bool allowType, out string name, out string type, out string value)
	{
		var assignIndex = LineText.IndexOfOutsideStrings(text, "=", 0, false, true);
		var left = (assignIndex == -1 ? text : text.Substring(0, assignIndex)).Trim();
		value = assignIndex == -1 ? "" : text.Substring(assignIndex + 1).Trim();
		type = allowType ? LastTypeName(left.Substring(0, System.Math.Max(0, left.LastIndexOf(' '))).Trim()) : "";
		name = type.Length > 0 ? left.Substring(left.LastIndexOf(' ') + 1) : left;
	}

	/// <summary>The type at the end of a declaration's leading text ("public static List&lt;T&gt;[]" -> "List&lt;T&gt;[]").</summary>
	public static string LastTypeName(string text)
	{
		text = text.TrimEnd();
		var start = text.Length;
		while (start >= 2 && (text.Substring(start - 2, 2) == "[]" || text.Substring(start - 2, 2) == "()"))
			start -= 2;
		if (start > 0 && text[start - 1] == '?') // a nullable structure
			start--;
		if (start > 0 && (text[start - 1] == '>' || text[start - 1] == ')') && Brackets.FindOpening(text, start - 1) > -1)
			start = Brackets.FindOpening(text, start - 1);
		while (start > 0 && (char.IsLetterOrDigit(text[start - 1]) || text[start - 1] == '_' || text[start - 1] == '.' || text[start - 1] == '$'))
			start--;
		return text.Substring(start);
	}
}

internal static class Generics
{
	public static int CountTypeArguments(string typeArguments) => GenericParameters.ParseArguments(typeArguments).Count;

	public static string TypeArgumentAt(string typeArguments, int index)
	{
		var arguments = GenericParameters.ParseArguments(typeArguments);
		return index < arguments.Count ? arguments[index] : "";
	}

	public static string FirstTypeArgument(string typeArguments) => TypeArgumentAt(typeArguments, 0);

	/// <summary>The type of a container's items: the last argument ("&lt;K, V&gt;" -> "V", "(Of T)" -> "T").</summary>
	public static string GetItemTypeArgument(string typeArguments)
	{
		var arguments = GenericParameters.ParseArguments(typeArguments);
		return arguments.Count == 0 ? "" : arguments[arguments.Count - 1].Trim();
	}

	/// <summary>The type of a cast "(Type)" (with requireParentheses) or "Type" given with the expression: the Java type, type arguments and array suffix become the cast's.</summary>
	public static bool TryGetCastType(string castExpression, ConversionObject conversion, string context, ref string javaType, ref string javaTypeArguments, ref string arraySuffix, bool requireParentheses)
	{
		var cast = castExpression.Trim();
		if (cast.StartsWith("(") && Brackets.FindClosing(cast, 0) == cast.Length - 1)
			cast = cast.Substring(1, cast.Length - 2).Trim();
		else if (requireParentheses)
			return false;
		Types.SplitType(cast, out var typeName, out var typeArguments, out var suffix);
		if (!Identifiers.IsQualifiedName(typeName) || (typeName == javaType && typeArguments == javaTypeArguments && suffix == arraySuffix))
			return false;
		javaType = typeName;
		javaTypeArguments = typeArguments;
		arraySuffix = suffix;
		return true;
	}

	/// <summary>"(Of K, V)" -> "K, V".</summary>
	public static string GetTypeArguments(string typeArguments) => string.Join(", ", GenericParameters.ParseArguments(typeArguments));
}

internal static class Bounds
{
	public static string MinusOne(string value) => NumberUtil.SubtractOne(value);

	/// <summary>The expression one more than value (the bound of "i &gt; n" counting down is n + 1).</summary>
	public static string PlusOne(string value) => NumberUtil.AddOne(value);
}

internal static partial class CastFunctions
{
	public static void AddNames(List<string> names) => VbBlockHelper.AddConversionFunctions(names);

	public static string TypeOf(string functionName) => VbBlockHelper.GetConversionType(functionName);

	public static string TypeOfQualified(string functionName) => VbBlockHelper.GetParsedType(functionName);
}

internal static partial class GenericTypes
{
	public static string GetSingleTypeArgument(string typeArguments) => Generics.FirstTypeArgument(typeArguments);
}

internal static class Lines
{
	/// <summary>The first line from start that begins with one of the texts.</summary>
	public static bool FindStartingWith(List<string> lines, string[] starts, int start, bool exactMatch, bool atStart, out int index, bool stopAtBlockEnd)
	{
		index = -1;
		foreach (var text in starts)
		{
			if (BlockHelper.FindLine(lines, text, start, exactMatch, atStart, out var found, "", stopAtBlockEnd) && (index == -1 || found < index))
				index = found;
		}
		return index > -1;
	}
}
