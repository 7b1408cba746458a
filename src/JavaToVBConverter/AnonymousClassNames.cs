global using DeclarationKind = JavaStatementKind;
global using Comments = CommentUtil;
using System.Collections.Generic;

/// <summary>The names AnonymousInnerClasses uses for the stage 2 helpers (other members are written by their owners).</summary>
internal static partial class OuterClassAccess
{
	public static string OuterInstanceName => AnonymousTypes.OuterInstanceName;

	public static void GetInitializerStatements(List<string> lines, int index, List<string> statements) => _g1687._g1708(lines, index, statements);
}

internal static class CodeLines
{
	public static int NextNonBlankLine(List<string> lines, int start) => LineParsing.NextNonEmptyLine(lines, start);

	/// <summary>"System.Collections.Generic.IComparer&lt;T&gt;" -> "IComparer": the short name, without its qualifier and type arguments.</summary>
	public static string GetTypeNameWithoutGenerics(string typeName)
	{
		var name = LineParsing.StripGenerics(typeName);
		return name.Substring(name.LastIndexOf('.') + 1);
	}

	public static void SplitTypeAndArguments(string type, out string typeName, out string typeArguments) => LineParsing.SplitGenericType(type, out typeName, out typeArguments);

	/// <summary>A string, char, numeric or keyword literal.</summary>
	public static bool IsLiteral(string text)
	{
		text = text.Trim();
		if (text.Length == 0)
			return false;
		if (text[0] == '"' && LineText.FindStringLiteralEnd(text, 0) == text.Length - 1 || text[0] == '\'' && LineText.FindCharLiteralEnd(text, 0) == text.Length - 1)
			return true;
		return text is "true" or "false" or "null" or "True" or "False" or "Nothing" || NumberUtil.IsNumericLiteral(text, out _);
	}

	/// <summary>Leading casts "(Type) value" -> "value".</summary>
	public static string RemoveCasts(string text)
	{
		text = text.Trim();
		while (text.StartsWith("("))
		{
			var close = Parentheses.FindClosing(text, 0);
			if (close == -1 || close == text.Length - 1 || !Identifiers.IsIdentifier(LineParsing.StripGenerics(text.Substring(1, close - 1).Trim()).Replace(".", "").Replace("[]", "")))
				break;
			text = text.Substring(close + 1).TrimStart();
		}
		return text;
	}
}

internal static partial class DeclarationAnalyzer
{
	/// <summary>A brace alone that no header awaits (first in the body, or after a member's end) opens an instance initializer.</summary>
	public static bool IsInitializerBlockStart(List<string> lines, int index, bool insideMemberOrNonClassType)
	{
		if (lines[index].Trim() != "{")
			return false;
		for (var i = index - 1; i >= 0; i--)
		{
			var text = lines[i].Trim();
			if (text.Length == 0 || text == "ignore" || text.StartsWith(App.SourceCommentMarker))
				continue;
			if (!text.EndsWith(";") && !text.EndsWith("{") && !text.EndsWith("}"))
				return false;
			break;
		}
		return LineAnalysis.IsLocalTypeBody(lines, index, insideMemberOrNonClassType);
	}

	public static DeclarationKind CheckForDeclaration(string line, bool hasOpeningBrace, string typeName) => LineAnalysis.Classify(line, hasOpeningBrace, typeName);

	public static string GetMethodName(string line) => LineAnalysis.GetMethodName(line);

	/// <summary>A user interface, or a library interface known to the converter (the functional ones and the .NET ones stage 1 gave a Java interface).</summary>
	public static bool IsInterface(string typeName) =>
		SymbolTable.Current.HasInterface(LineParsing.StripGenerics(typeName), -1) || LineAnalysis.IsFunctionalInterface(typeName) || IsDotNetInterface(typeName);

	// a type of the .NET library ("System.Collections.Generic.IComparer", generic or not) that is an interface
	private static bool IsDotNetInterface(string typeName)
	{
		var name = LineParsing.StripGenerics(typeName);
		if (!name.StartsWith("System."))
			return false;
		foreach (var assembly in new[] {typeof(object).Assembly, typeof(System.Uri).Assembly, typeof(System.Linq.Enumerable).Assembly})
		{
			for (var arity = 0; arity <= 4; arity++)
			{
				var type = assembly.GetType(arity == 0 ? name : name + "`" + arity);
				if (type != null)
					return type.IsInterface;
			}
		}
		return false;
	}

	/// <summary>The (first) name a field declaration declares.</summary>
	public static string GetFieldName(string line)
	{
		// Search knows the target's modifiers only: the Java ones go first
		var text = line.Trim().TrimEnd(';');
		for (var space = text.IndexOf(' '); space > 0 && Modifiers.ContainsOnlyModifiers(text.Substring(0, space)); space = text.IndexOf(' '))
			text = text.Substring(space + 1).TrimStart();
		Search.GetVariableDeclarationDetails(text, true, out _, out _, out _, out var names, out _, out _, out _, out _, out _, out _, out _, out _);
		return names != null && names.Count > 0 ? names[0] : "";
	}
}

internal static class Blocks
{
	public static int FindClosingBraceLine(List<string> lines, int start) => BlockHelper.FindBlockEnd(lines, start);

	public static bool IsClosingBrace(string line) => line.Trim().TrimEnd(';') == "}";

	/// <summary>The lines inside the block opened at or after index (its braces left out); the block, braces included, is left as "ignore".</summary>
	public static void GetStatementsInsideBraces(List<string> lines, int index, List<string> statements)
	{
		var end = BlockHelper.FindBlockEnd(lines, index);
		var open = index;
		while (open < lines.Count && lines[open].IndexOf('{') == -1)
			open++;
		for (var i = open; i <= end; i++)
		{
			if (i > open && i < end && lines[i] != "ignore")
				statements.Add(lines[i]);
			lines[i] = "ignore";
		}
	}

	public static bool IsMethodDeclaration(string line, List<string> lines, int index) =>
		LineAnalysis.Classify(line, BlockHelper.HasOpeningBrace(line, lines, index), "") is LineClassification.MethodHeader or LineClassification.AbstractMethodHeader;
}

internal static class FieldConverter
{
	public static void ConvertFieldDeclaration(ref string line, string typeName, bool prescan, List<MemberSymbol> baseFields, List<string> lines, string fileName, out bool isTransient,
	                                           Dictionary<string, string> typeAliases, Dictionary<string, string> memberAliases) =>
		MemberConversion.ConvertFieldDeclaration(ref line, typeName, prescan, baseFields, lines, fileName, out isTransient, typeAliases, memberAliases);
}
