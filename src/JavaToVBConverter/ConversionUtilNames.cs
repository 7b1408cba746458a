global using TokenOptions = OperandOptions;
global using LineBlockKind = LineContext;
using System.Collections.Generic;
using System.Text;
using JavaToVBConverter;

/// <summary>The names ConversionUtil uses for the operand, line and comment helpers (other members are written by their owners).</summary>
internal static partial class ExpressionMethods
{
	public static string TokenBefore(string line, int index, OperandOptions options) => ExpressionParser.GetOperandBefore(line, index, options);

	public static string TokenAfter(string line, int index, OperandOptions options) => ExpressionParser.GetOperandAfter(line, index, options);

	public static int NextNonBlankLine(List<string> lines, int start) => LineParsing.NextNonEmptyLine(lines, start);

	public static int PreviousNonBlankLine(List<string> lines, int start) => LineParsing.PreviousNonEmptyLine(lines, start);

	public static void ParseTypeName(string type, out string typeName, out string typeArguments, out string arraySuffix) => LineParsing.ParseType(type, out typeName, out typeArguments, out arraySuffix);

	public static bool IsComplexExpression(string expression) => LineParsing.IsComplexExpression(expression);

	public static bool IsLiteral(string text) => CodeLines.IsLiteral(text);

	/// <summary>"(a + b)" -> "a + b" when the parentheses enclose the whole text.</summary>
	public static string RemoveEnclosingParentheses(string text)
	{
		text = text.Trim();
		while (IsWrappedInParentheses(text))
			text = text.Substring(1, text.Length - 2).Trim();
		return text;
	}

	public static bool IsWrappedInParentheses(string text) => text.StartsWith("(") && Parentheses.FindClosing(text, 0) == text.Length - 1;

	/// <summary>Where the condition of the ternary at questionMark starts: after an assignment, an open bracket, a comma, Return or the indentation.</summary>
	public static void IdentifyConditionStart(string line, int questionMark, bool stopAtAssignment, out int start)
	{
		var depth = 0;
		var index = questionMark - 1;
		for (; index >= 0; index--)
		{
			var c = line[index];
			if (c == ')' || c == ']')
				depth++;
			else if (c == '(' || c == '[')
			{
				if (depth == 0)
					break;
				depth--;
			}
			else if (depth == 0 && (c == ',' || c == '?' || c == ':'))
				break;
			else if (depth == 0 && c == '=' && stopAtAssignment && (index + 1 >= line.Length || line[index + 1] != '=') && (index == 0 || "=!<>".IndexOf(line[index - 1]) == -1))
				break;
			else if (depth == 0 && (LineText.EndsWithAt(line, index, "Return", false, true, true) || LineText.EndsWithAt(line, index, KeywordText.Return, false, true, true)))
			{
				index++;
				break;
			}
		}
		start = index + 1;
		while (start < questionMark && line[start] == ' ')
			start++;
	}

	/// <summary>The ':' that belongs to the '?' at questionMark (nested ternaries skipped); -1 if none.</summary>
	public static int IdentifySeparator(string line, int questionMark) =>
		ExpressionParser.TrySplitTernary(line.Substring(questionMark), out int truePartIndex, out _, out int falsePartIndex, out _) && truePartIndex == 1 ? questionMark + falsePartIndex - 1 : -1;

	/// <summary>The last index of the expression after the ':' at separator.</summary>
	public static void IdentifyConditionalEnd(string line, int separator, out int end)
	{
		var depth = 0;
		var index = separator + 1;
		for (; index < line.Length; index++)
		{
			var c = line[index];
			if (c == '"' || c == '\'')
			{
				var literalEnd = c == '"' ? LineText.FindStringLiteralEnd(line, index) : LineText.FindCharLiteralEnd(line, index);
				if (literalEnd > -1)
					index = literalEnd;
			}
			else if (c == '(' || c == '[')
				depth++;
			else if (c == ')' || c == ']')
			{
				if (depth == 0)
					break;
				depth--;
			}
			else if (depth == 0 && (c == ',' || c == ';'))
				break;
		}
		end = index - 1;
		while (end > separator && line[end] == ' ')
			end--;
	}

	/// <summary>
	/// A branch that is null: VB's If(c, Nothing, x) gives x's type's default value, not Nothing, so the ternary becomes an if statement.
	/// </summary>
	public static bool RequiresConditionalCompilation(string branch) => branch.Trim() is "null" or "Nothing";

	/// <summary>What kind of block header the line is, for statements that must run before it.</summary>
	public static LineContext CreateLineContext(string line) =>
		LineText.StartsWithAt(line, 0, "ElseIf", true, true, true) ? LineContext.ElseIf : LineText.StartsWithAt(line, 0, "While", true, true, true) ? LineContext.While : LineContext.NoBlock;

	/// <summary>The statements taken out of a while condition, in VB: the main pass hands them to the loop's block, which runs them again at its end and before each Continue.</summary>
	public static string LoopConditionStatements = "";

	/// <summary>
	/// Writes a statement that must run before the line. Before an ElseIf the Else branch is opened for it and the line
	/// becomes a nested If (openedBlock: the caller pushes that block).
	/// </summary>
	public static void InsertStatementBefore(ref string line, LineContext context, StringBuilder output, string statement, List<string> lines, int lineIndex, ref bool openedBlock,
	                                         string originalStatement, string comment)
	{
		var indentation = LineText.GetIndentation(line);
		if (context == LineContext.ElseIf && !openedBlock)
		{
			output.Append("\r\n" + indentation + "Else");
			line = indentation + Indentation.Unit + "If" + line.TrimStart().Substring("ElseIf".Length);
			indentation += Indentation.Unit;
			openedBlock = true;
		}
		else if (openedBlock)
			indentation = LineText.GetIndentation(line);
		else if (context == LineContext.While)
			LoopConditionStatements += "\r\n" + indentation + Indentation.Unit + statement.Trim();
		output.Append("\r\n" + indentation + statement.Trim() + (comment.Length > 0 ? " " + App.CommentPrefix + comment : ""));
	}

	/// <summary>Queues a (Java) statement to run after the line.</summary>
	public static void InsertStatementAfter(ref string line, LineContext context, List<string> lines, int lineIndex, string statement, ref bool added, bool sameIndentation)
	{
		lines.Insert(lineIndex + 1, LineText.GetIndentation(line) + (sameIndentation ? "" : Indentation.Unit) + statement.Trim());
		added = true;
	}
}

internal enum LineContext
{
	NoBlock,
	ElseIf,
	While
}

internal static class CommentUtil
{
	public static string CommentMarker => App.CommentPrefix;

	public static string LineCommentMarker => App.CommentPrefix;

	public const string SourceCommentStart = "//";

	public static void SplitComment(ref string line, out string comment) => LineParsing.SplitTrailingComment(ref line, out comment);

	public static void RemoveTrailingComment(ref string line, out string comment) => LineParsing.SplitTrailingComment(ref line, out comment);

	/// <summary>Takes the /* */ comments out of a declaration; whether one led or ended it.</summary>
	public static void ExtractComments(ref string text, out string comments, out bool hasStartComment, out bool hasEndComment)
	{
		comments = "";
		var trimmed = text.Trim();
		hasStartComment = trimmed.StartsWith("/*");
		hasEndComment = trimmed.EndsWith("*/");
		int start;
		while ((start = LineText.IndexOfOutsideStrings(text, "/*", 0, false, true)) > -1)
		{
			var end = text.IndexOf("*/", start + 2, System.StringComparison.Ordinal);
			if (end == -1)
				break;
			comments += (comments.Length > 0 ? " " : "") + text.Substring(start, end + 2 - start);
			text = text.Remove(start, end + 2 - start);
		}
	}
}

/// <summary>The name the try-with-resources conversion uses for ConversionUtil's Using statement conversion.</summary>
internal static class ResourceStatements
{
	public static void Convert(ref string line, out string extraDeclarations) => ConversionUtil.ConvertUsingStatement(ref line, out extraDeclarations);
}

internal static class NullableTypes
{
	/// <summary>"(Of Integer)" (the arguments of System.Nullable) -> "Integer?".</summary>
	public static string ToShortForm(string typeArguments)
	{
		var arguments = GenericParameters.ParseArguments(typeArguments);
		return arguments.Count == 1 ? arguments[0] + "?" : typeArguments;
	}
}

/// <summary>A statement converted on its own (the nested form of the main pass).</summary>
internal static class LineConverter
{
	public static string ConvertStatement(string statement, bool insideMethod, ConversionPasses.ConversionState state, bool trackIndentation) =>
		ConversionPasses.MainPass(statement, true, trackIndentation, state, insideMethod, "");
}

internal static class GenericUtil
{
	public static int CountTypeParameters(string typeArguments) => Generics.CountTypeArguments(typeArguments);
}
