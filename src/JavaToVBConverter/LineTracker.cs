/// <summary>
/// IDE region comments ("//region Name" ... "//endregion") become VB #Region blocks when they are balanced.
/// </summary>
internal static class LineTracker
{
	private static int openRegions;
	private static int balancedRegions;
	private static int writtenRegions;
	private static int openWrittenRegions;

	private static bool IsRegionStart(string line, out string name)
	{
		var text = line.Trim();
		name = "";
		if (!text.StartsWith(App.CommentPrefix))
			return false;
		text = text.Substring(App.CommentPrefix.Length).Trim();
		if (!text.StartsWith("region") || text.Length > 6 && char.IsLetterOrDigit(text[6]))
			return false;
		name = text.Substring(6).Trim();
		return true;
	}

	private static bool IsRegionEnd(string line)
	{
		var text = line.Trim();
		return text.StartsWith(App.CommentPrefix) && text.Substring(App.CommentPrefix.Length).Trim() == "endregion";
	}

	public static void Reset()
	{
		openRegions = 0;
		balancedRegions = 0;
		writtenRegions = 0;
		openWrittenRegions = 0;
	}

	/// <summary>Counts the region comments of the file as the main pass reads it.</summary>
	public static void Track(string line, System.Collections.Generic.List<string> lines, int index)
	{
		if (IsRegionStart(line, out _))
			openRegions++;
		else if (IsRegionEnd(line) && openRegions > 0)
		{
			openRegions--;
			balancedRegions++;
		}
	}

	/// <summary>Writes a region comment of the final pass as a #Region directive; false for other lines.</summary>
	public static bool HandleFinalLine(string line, System.Text.StringBuilder output)
	{
		string directive;
		if (IsRegionStart(line, out var name) && writtenRegions < balancedRegions)
		{
			writtenRegions++;
			openWrittenRegions++;
			directive = LineText.GetIndentation(line) + "#Region \"" + name.Replace("\"", "") + "\"";
		}
		else if (IsRegionEnd(line) && openWrittenRegions > 0)
		{
			openWrittenRegions--;
			directive = LineText.GetIndentation(line) + "#End Region";
		}
		else
			return false;
		output.Append(output.Length == 0 ? directive : "\r\n" + directive);
		return true;
	}
}
