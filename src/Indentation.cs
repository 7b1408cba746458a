// Indentation and the names the conversion inserts. Services holds the same values (Indent, TempFlagPrefix,
// InitializeInstanceFieldsMethodName) but stays out of the build with its licence-key helpers.
internal static class Indentation
{
	public static string Unit => new string(' ', Options.Current.IndentSize);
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
