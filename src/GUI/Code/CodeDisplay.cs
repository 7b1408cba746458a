using System;
using System.Drawing;
using System.Windows.Forms;

internal enum CodeSide
{
	Original,
	Converted
}

/// <summary>
/// Shows code in a code box, with keywords and comments coloured.
/// </summary>
internal static class CodeDisplay
{
	public static void ShowCode(RichTextBox box, string code, CodeLanguage language, Predicate<string> isKeyword, CodeSide side, bool highlight)
	{
		box.Text = code;
		if (highlight)
			Highlight(box, language == CodeLanguage.VBCode ? "'" : "//", isKeyword);
		box.Select(0, 0);
	}

	private static void Highlight(RichTextBox box, string commentMarker, Predicate<string> isKeyword)
	{
		string text = box.Text;
		int lineStart = 0;
		foreach (string line in text.Split('\n'))
		{
			int commentStart = LineText.IndexOfOutsideStrings(line, commentMarker, 0, false, true);
			int codeEnd = commentStart < 0 ? line.Length : commentStart;
			for (int i = 0; i < codeEnd; i++)
			{
				if (!char.IsLetter(line[i]) && line[i] != '_' || i > 0 && (char.IsLetterOrDigit(line[i - 1]) || line[i - 1] == '_'))
					continue;
				int end = i;
				while (end < codeEnd && (char.IsLetterOrDigit(line[end]) || line[end] == '_'))
					end++;
				if (isKeyword(line.Substring(i, end - i)))
					Colour(box, lineStart + i, end - i, Color.Blue);
				i = end;
			}
			if (commentStart > -1)
				Colour(box, lineStart + commentStart, line.Length - commentStart, Color.Green);
			lineStart += line.Length + 1;
		}
	}

	private static void Colour(RichTextBox box, int start, int length, Color colour)
	{
		box.Select(start, length);
		box.SelectionColor = colour;
	}

	/// <summary>
	/// Scrolls the target box to the line shown at the top of the source box.
	/// </summary>
	public static void ScrollToSamePosition(RichTextBox source, RichTextBox target)
	{
		int line = source.GetLineFromCharIndex(source.GetCharIndexFromPosition(new Point(1, 1)));
		int index = target.GetFirstCharIndexFromLine(Math.Min(line, Math.Max(target.Lines.Length - 1, 0)));
		target.Select(Math.Max(index, 0), 0);
		target.ScrollToCaret();
	}

	public static void BeginBusy() => ConverterPanel.StartWaiting();

	public static void EndBusy() => ConverterPanel.StopWaiting();
}
