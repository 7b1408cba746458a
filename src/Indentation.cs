// Indentation and the names the conversion inserts. Services holds the same values (Indent, TempFlagPrefix,
// InitializeInstanceFieldsMethodName) but stays out of the build with its licence-key helpers.
internal static class Indentation
{
	private static string unit = "\t";

	// The step of the file being converted: a tab, or the option's width of spaces where the source indents with spaces.
	public static string Unit => unit;

	public static void Follow(string source)
	{
		// the first indented code line (a block comment's " * " lines are aligned with spaces whatever the style)
		var indented = System.Array.Find(LineText.SplitLines(source), line => line.Trim().Length > 0 && char.IsWhiteSpace(line[0]) && !line.TrimStart().StartsWith("*"));
		unit = indented != null && indented[0] == ' ' ? new string(' ', Options.Current.IndentSize) : "\t";
	}

	public static string Step => Unit;
	public const string TempFlagPrefix = "TangibleTempFlag_";
	public const string InitializerMethodName = "InitializeInstanceFields";
}

// The obfuscated build's copy of Indentation.
internal static class _g3210
{
	public static string _g3219 => Indentation.Unit;
	public static string _g3222 => Indentation.InitializerMethodName;
}
