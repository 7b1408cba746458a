using System.Collections.Generic;
using JavaToVBConverter;

/// <summary>The names BlockLambdaConverter uses for the stage 2 helpers.</summary>
internal static class TargetSyntax
{
	public static string NewKeyword => App.NewKeyword;

	/// <summary>The statements of a one-line block lambda body, one per line.</summary>
	public static void PrepareCode(ref string code)
	{
		var statements = new List<string>();
		foreach (var part in LineText.SplitOutsideBrackets(code, ';', false))
		{
			if (part.Trim().Length > 0)
				statements.Add(part.Trim() + ";");
		}
		code = string.Join("\r\n", statements);
	}
}

internal static class StatementConverter
{
	/// <summary>A one-line lambda body through stage 1, nested in the file being converted (its state is kept).</summary>
	public static string ConvertStatements(string code, out int lineCount, bool isSnippet, bool flag, string fileName, bool isNested) =>
		JavaParser.ProcessCode(code, out lineCount, isSnippet, flag, fileName, isNested);
}

internal static class StatementInfo
{
	/// <summary>The line ends a statement: its brackets are balanced and it ends with ';' or a closing brace.</summary>
	public static bool IsCompleteStatement(string line)
	{
		var code = line.TrimEnd();
		return LineText.Count(code, '(') == LineText.Count(code, ')') && LineText.Count(code, '{') == LineText.Count(code, '}') && (code.EndsWith(";") || code.EndsWith("}"));
	}
}

/// <summary>The names EnumeratorMethodConverter uses for the block and line searches.</summary>
internal static class BlockLocator
{
	public static bool StartsBlock(string line, List<string> lines, int index) => BlockHelper.HasOpeningBrace(line, lines, index);

	public static bool FindNext(List<string> lines, string text, int start, bool exactMatch, bool atStart, out int index, string exclude, bool stopAtBlockEnd) =>
		BlockHelper.FindLine(lines, text, start, exactMatch, atStart, out index, exclude, stopAtBlockEnd);

	public static int FindBlockEnd(List<string> lines, int index) => BlockHelper.FindBlockEnd(lines, index);
}

internal static class StatementLocator
{
	public static int GetNextStatementIndex(List<string> lines, int start) => LineParsing.NextNonEmptyLine(lines, start);
}
