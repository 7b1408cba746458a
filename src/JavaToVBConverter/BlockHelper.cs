using System.Collections.Generic;

/// <summary>
/// Brace-delimited blocks of the intermediate lines: finding, commenting out, removing.
/// </summary>
internal static class BlockHelper
{
	/// <summary>The change in brace depth over a line, braces in literals and comments not counted.</summary>
	internal static int BraceBalance(string line)
	{
		if (line.TrimStart().StartsWith(App.CommentPrefix))
			return 0;
		LineParsing.SplitTrailingComment(ref line, out _);
		return LineText.Count(line, '{') - LineText.Count(line, '}');
	}

	public static bool HasOpeningBrace(string line, List<string> lines, int index)
	{
		var code = line.Trim();
		LineParsing.SplitTrailingComment(ref code, out _);
		if (code.TrimEnd(';', ' ').EndsWith("{"))
			return true;
		var next = LineParsing.NextNonEmptyLine(lines, index + 1);
		return next > -1 && lines[next].TrimStart().StartsWith("{");
	}

	/// <summary>The line closing the block opened at or after index; -1 if there is none.</summary>
	public static int FindBlockEnd(List<string> lines, int index)
	{
		var depth = 0;
		var opened = false;
		for (var i = index; i < lines.Count; i++)
		{
			if (lines[i] == "ignore")
				continue;
			var balance = BraceBalance(lines[i]);
			if (!opened && lines[i].IndexOf('{') > -1)
				opened = true;
			depth += balance;
			if (opened && depth <= 0)
				return i;
		}
		return -1;
	}

	public static bool FindLine(List<string> lines, string text, int start, bool exactMatch, bool atStart, out int index, string exclude, bool stopAtBlockEnd)
	{
		for (var i = start < 0 ? 0 : start; i < lines.Count; i++)
		{
			var line = lines[i].Trim();
			if (stopAtBlockEnd && line == "}")
				break;
			var matches = exactMatch ? line == text : atStart ? line.StartsWith(text) : line.Contains(text);
			if (matches && (exclude.Length == 0 || !line.Contains(exclude)))
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	/// <summary>Comments out the line and, when it opens a block, the whole block.</summary>
	public static void CommentOut(ref string line, List<string> lines, int index)
	{
		var opensBlock = HasOpeningBrace(line, lines, index);
		line = LineParsing.CommentOutLine(line);
		if (opensBlock)
			CommentOutBlock(lines, index);
	}

	/// <summary>Comments out the lines after index up to the end of the block opened there.</summary>
	public static void CommentOutBlock(List<string> lines, int index)
	{
		var end = FindBlockEnd(lines, index);
		for (var i = index + 1; i <= end; i++)
		{
			if (lines[i].Trim().Length > 0 && lines[i] != "ignore" && !lines[i].TrimStart().StartsWith(App.CommentPrefix))
				lines[i] = LineParsing.CommentOutLine(lines[i]);
		}
	}

	/// <summary>Drops the block following the header at index (the header line itself stays).</summary>
	public static void RemoveBlock(List<string> lines, int index)
	{
		var end = FindBlockEnd(lines, index + 1);
		for (var i = index + 1; i <= end; i++)
			lines[i] = "ignore";
	}
}
