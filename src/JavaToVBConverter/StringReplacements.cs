/// <summary>Markers and names the stage 2 conversions put in the code.</summary>
internal static class Placeholders
{
	/// <summary>Leads a statement inserted by a conversion (loop update code) until the conversion ends.</summary>
	public const string InsertedStatement = "JavaToDotNetTempInserted";

	/// <summary>The variable holding an instanceof pattern test.</summary>
	public const string PatternTest = "tempVar";
}

/// <summary>Removes the stage 2 markers left in the finished text.</summary>
internal static class StringReplacements
{
	public static void RestoreStrings(ref string text) => text = text.Replace(Placeholders.InsertedStatement, "");
}

/// <summary>Array declarators after brackets became parentheses: "Integer ()" -> "Integer()".</summary>
internal static class ArraySyntax
{
	public static void Finish(ref string line)
	{
		var index = -1;
		while ((index = LineText.IndexOfOutsideStrings(line, " ()", index + 1, false, true)) > 0)
		{
			if (char.IsLetterOrDigit(line[index - 1]) || line[index - 1] == ')')
				line = line.Remove(index, 1);
		}
	}
}
