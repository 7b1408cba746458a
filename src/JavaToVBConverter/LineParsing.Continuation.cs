using System.Collections.Generic;

internal static partial class LineParsing
{
	private static readonly string[] ContinuationEndings = {",", "(", "&", "+", "-", "*", "/", "=", " And", " Or", " AndAlso", " OrElse", " Xor", " Mod"};

	/// <summary>
	/// Without implicit line continuation, a statement the intermediate split after an operator, a comma or an open
	/// parenthesis is joined to its next line; the line itself is then skipped.
	/// </summary>
	public static bool SkipLine(string line, List<string> lines, ref int index, string trailingComment)
	{
		if (Options.Formatting.UseImplicitLineContinuation || index + 1 >= lines.Count)
			return false;
		var code = line.TrimEnd();
		var continues = false;
		foreach (var ending in ContinuationEndings)
		{
			if (code.EndsWith(ending))
			{
				continues = true;
				break;
			}
		}
		var next = lines[index + 1].Trim();
		if (!continues || next.Length == 0 || next.StartsWith(App.CommentPrefix) || next == "ignore")
			return false;

		lines[index + 1] = code + " " + next + (trailingComment.Length > 0 ? " " + App.CommentPrefix + trailingComment : "");
		return true;
	}
}
