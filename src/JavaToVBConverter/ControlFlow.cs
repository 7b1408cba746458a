using System.Collections.Generic;

/// <summary>
/// Recognizes Java control statements and gives brace-less bodies their braces.
/// </summary>
internal static class ControlFlow
{
	private static bool StartsWithKeyword(string line, string keyword)
	{
		var text = line.TrimStart();
		return text.StartsWith(keyword) && text.Length > keyword.Length && (text[keyword.Length] == ' ' || text[keyword.Length] == '(');
	}

	public static bool IsIf(string line) => StartsWithKeyword(line, JavaKeywords.If);

	public static bool IsElseIf(string line) => StartsWithKeyword(line, JavaKeywords.ElseIf);

	public static bool IsFor(string line) => StartsWithKeyword(line, "for");

	public static bool IsWhile(string line, out bool isWhile, out bool isDoWhileEnd)
	{
		isWhile = StartsWithKeyword(line, JavaKeywords.While);
		var text = line.TrimStart();
		isDoWhileEnd = text.StartsWith("}") && StartsWithKeyword(text.Substring(1), JavaKeywords.While);
		return isWhile || isDoWhileEnd;
	}

	/// <summary>A do block's '}' alone on its line with 'while (...);' on the next: joins them into the "} while (...);" line that ends the do block.</summary>
	public static bool JoinDoWhileEnd(Stack<Block> blocks, List<string> lines, int index)
	{
		var whileIndex = LineParsing.NextNonEmptyLine(lines, index + 1);
		if (blocks.Count == 0 || blocks.Peek().Kind != BlockKind.DoWhileBlock || whileIndex == -1 || !IsWhile(lines[whileIndex], out _, out _))
			return false;
		lines[whileIndex] = LineText.GetIndentation(lines[index]) + "} " + lines[whileIndex].TrimStart();
		return true;
	}

	/// <summary>A closing brace followed by a semicolon (end of an initializer or anonymous class) is a plain closing brace.</summary>
	public static void NormalizeBraces(ref string line, out bool changed)
	{
		var text = line.Trim();
		changed = text.Length > 1 && text.StartsWith("}") && text.Substring(1).Trim() == ";";
		if (changed)
			line = LineText.GetIndentation(line) + "}";
	}

	/// <summary>Puts braces around the single statement that forms the body of the block header at index.</summary>
	public static void PrepareBlockStart(List<string> lines, int index)
	{
		var bodyStart = LineParsing.NextNonEmptyLine(lines, index + 1);
		if (bodyStart == -1 || lines[bodyStart].TrimStart().StartsWith("{") || lines[index].TrimEnd().EndsWith("{") || lines[index].TrimEnd().EndsWith(";"))
			return;
		var bodyEnd = StatementEnd(lines, bodyStart);
		if (bodyEnd == -1)
			return;
		var indentation = LineText.GetIndentation(lines[index]);
		lines.Insert(bodyEnd + 1, indentation + "}");
		lines.Insert(bodyStart, indentation + "{");
	}

	// last line of the statement starting at index: a block header's body, else the line ending with ';'
	private static int StatementEnd(List<string> lines, int index)
	{
		var line = lines[index];
		if (IsIf(line) || IsElseIf(line) || IsFor(line) || IsWhile(line, out _, out _) || line.Trim() == "else" || line.Trim() == "do")
		{
			var bodyStart = LineParsing.NextNonEmptyLine(lines, index + 1);
			if (bodyStart == -1)
				return -1;
			var bodyEnd = lines[bodyStart].TrimStart().StartsWith("{") ? BlockHelper.FindBlockEnd(lines, bodyStart) : StatementEnd(lines, bodyStart);
			if (bodyEnd == -1)
				return -1;
			var next = LineParsing.NextNonEmptyLine(lines, bodyEnd + 1);
			if ((IsIf(line) || IsElseIf(line)) && next > -1 && (lines[next].Trim() == "else" || IsElseIf(lines[next])))
				return StatementEnd(lines, next);
			return bodyEnd;
		}
		for (var i = index; i < lines.Count; i++)
		{
			if (lines[i].TrimEnd().EndsWith(";") || lines[i].TrimEnd().EndsWith("}"))
				return i;
		}
		return -1;
	}

	/// <summary>The case or default label at index follows statements of the previous case that do not leave the switch.</summary>
	public static bool HasFallThrough(string line, List<string> lines, int index)
	{
		for (var i = index - 1; i >= 0; i--)
		{
			var previous = lines[i].Trim();
			if (previous.Length == 0 || previous == "ignore" || previous.StartsWith(App.CommentPrefix))
				continue;
			if (previous == "}" && IsCaseBlockEnd(lines, i))
				continue;
			var statement = previous.TrimEnd(';', ' ');
			if (previous == "{" || statement.EndsWith(":") && (StartsWithKeyword(statement, JavaKeywords.Case) || statement.Replace(" ", "") == JavaKeywords.Default + ":"))
				return false;
			foreach (var exit in new[] {JavaKeywords.Break, JavaKeywords.Continue, JavaKeywords.Throw, "return", "Return", "Throw", "Exit", "GoTo"})
			{
				if (statement == exit || statement.StartsWith(exit + " ") || statement.StartsWith(exit + "("))
					return false;
			}
			return true;
		}
		return false;
	}

	// the '}' at index closes a braced case body ("case 1: { ... }"): the statements inside end the case
	private static bool IsCaseBlockEnd(List<string> lines, int index)
	{
		var depth = 0;
		for (var i = index; i >= 0; i--)
		{
			var text = lines[i];
			for (var c = text.Length - 1; c >= 0; c--)
			{
				if (text[c] == '}')
					depth++;
				else if (text[c] == '{' && --depth == 0)
				{
					var label = text.Substring(0, c).Trim();
					if (label.Length == 0 && i > 0)
						label = lines[LastCodeLine(lines, i - 1)].Trim();
					return label.EndsWith(":") && (StartsWithKeyword(label, JavaKeywords.Case) || label.Replace(" ", "") == JavaKeywords.Default + ":");
				}
			}
		}
		return false;
	}

	private static int LastCodeLine(List<string> lines, int index)
	{
		while (index > 0 && (lines[index].Trim().Length == 0 || lines[index].Trim() == "ignore"))
			index--;
		return index;
	}
}
