/// <summary>Markers and names the stage 2 conversions put in the code.</summary>
internal static class Placeholders
{
	/// <summary>Leads a statement inserted into a block (loop update code): one indentation step.</summary>
	public static string InsertedStatement => Indentation.Unit;

	/// <summary>The variable holding an instanceof pattern test.</summary>
	public const string PatternTest = "tempVar";
}

/// <summary>The names ConversionUtil uses for the same markers.</summary>
internal static class TempMarkers
{
	public static string LinePrefix => Placeholders.InsertedStatement;

	public static string TempVariableName => Placeholders.PatternTest;
}

/// <summary>Text the passes kept in marker form, put back in the finished code.</summary>
internal static class StringReplacements
{
	/// <summary>String concatenations kept as the temporary ampersand marker on lines the operator conversion skipped.</summary>
	public static void RestoreStrings(ref string text) => text = text.Replace(ConversionUtil.TEMP_AMPERSAND_COMMENT, "&");
}

/// <summary>Array declarators after brackets became parentheses: "Integer ()" -> "Integer()"; initializer lists "{1,2}" -> "{1, 2}".</summary>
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
		index = -1;
		while ((index = LineText.IndexOf(line, ',', index + 1)) > -1)
		{
			var before = line.Substring(0, index);
			if (index + 1 < line.Length && !char.IsWhiteSpace(line[index + 1]) && LineText.Count(before, '{') > LineText.Count(before, '}'))
				line = line.Insert(index + 1, " ");
		}
	}
}
