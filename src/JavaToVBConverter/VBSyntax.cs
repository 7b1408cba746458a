using System.Collections.Generic;
using System.Text;

/// <summary>The names the stage 2 passes use for the VB syntax conversions of ConversionUtil.</summary>
internal static class VBSyntax
{
	public static bool NeedsOptionInfer => SnippetAnalysis.NeedsOptionInfer;

	// the do block's comment is appended by the main pass itself
	public static void ConvertDoWhileEnd(ref string line, bool closingBraceOnSameLine) => ConversionUtil.ConvertDoWhileEnd(ref line, closingBraceOnSameLine, "", new StringBuilder());

	public static void ConvertSwitch(ref string line) => ConversionUtil.ConvertSwitchStatement(ref line);

	public static void PrepareDefaultCase(List<string> lines, int index) => ConversionUtil.IgnoreFollowingCaseLines(lines, index);

	public static bool IsRedundantDefaultCase(List<string> lines, int index) => ConversionUtil.MoveCaseLinesBeforeBlock(lines, index);

	public static void ConvertConditionalBlocks(ref string line, List<string> lines, int index, StringBuilder output, out bool startsBlock) =>
		ConversionUtil.ConvertIncrementDecrement(ref line, lines, index, output, out startsBlock);

	public static void ConvertIncrements(ref string line) => ConversionUtil.ConvertIncrementDecrement(ref line, null, -1, null, out _);

	public static void ConvertAssignments(ref string line) => ConversionUtil.ConvertModulus(ref line);

	public static void ConvertLambdas(ref string line, List<string> lines, int index, bool isCharContext) => Util.ConvertLambdas(ref line, null);

	public static void FindCompoundAssignments(ref string line, ref List<string> additionalLines, bool allowInlineIf) =>
		ConversionUtil.FixComparativeConditionalExpressions(ref line, ref additionalLines, allowInlineIf);

	public static void ExpandCompoundAssignments(ref string line, string originalLine, List<string> additionalLines, bool isDeclaration, List<string> lines, ref int index) =>
		ConversionUtil.InsertAdditionalLines(ref line, originalLine, additionalLines, isDeclaration, lines, ref index);

	public static void ConvertObjectCreation(ref string line) => ConversionUtil.ConvertArrayCreation(ref line);

	public static void ConvertOperators(ref string line) => ConversionUtil.ConvertOperators(ref line);

	public static void ConvertNullChecks(ref string line) => ConversionUtil.ConvertCharIndexes(ref line);

	public static void FinishOperators(ref string line) => ConversionUtil.ConvertIntegerDivision(ref line);

	public static void FixLineEnd(ref string line, bool stopAtIntegerConversion) => ConversionUtil.AddHexLiteralSuffixes(ref line, stopAtIntegerConversion);

	public static void FinishKeywords(ref string line) => ConversionUtil.MakeNewClassAccessWork(ref line);

	public static void FinishLiterals(ref string line) => ConversionUtil.ConvertStringLiteralIndexers(ref line);

	/// <summary>While loops are written as Do While ... Loop.</summary>
	public static void ConvertLoops(ref string line)
	{
		var text = line.TrimStart();
		if (text.StartsWith("While "))
			line = LineText.GetIndentation(line) + "Do " + text;
		else if (text == "End While" || text.StartsWith("End While "))
			line = LineText.GetIndentation(line) + "Loop" + text.Substring("End While".Length);
	}

	public static void FinishCasts(ref string line) => Util.ConvertCastFunctions(ref line);

	public static void RemoveRedundantParentheses(ref string line) => ConversionUtil.RemoveEmptyConstructorParentheses(ref line);

	public static void JoinContinuedStatement(string line, List<string> lines, int index, ref int statementIndex, ref string trailingComment, out string movedComment) =>
		ConversionUtil.CollapseSingleStatementIf(line, lines, index, ref statementIndex, ref trailingComment, out movedComment);

	/// <summary>"Nullable(Of T)" -> "T?".</summary>
	public static void ConvertNullableTypes(ref string line)
	{
		var index = -1;
		while ((index = LineText.IndexOfWord(line, "Nullable(Of ", index + 1, true)) > -1)
		{
			var open = line.IndexOf('(', index);
			var close = Parentheses.FindClosing(line, open);
			if (close == -1)
				return;
			var typeName = line.Substring(open + "(Of ".Length, close - open - "(Of ".Length).Trim();
			line = line.Substring(0, index) + typeName + "?" + line.Substring(close + 1);
		}
	}
}
