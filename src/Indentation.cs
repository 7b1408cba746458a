using Converter_Javaframework_cs;

// Indentation and the names the conversion inserts; Services holds them.
internal static class Indentation
{
	public static string Unit => Services.Indent;
	public static string Step => Services.Indent;
	public static string TempFlagPrefix => Services.TempFlagPrefix;
	public static string InitializerMethodName => Services.InitializeInstanceFieldsMethodName;
}

internal static class Javas
{
	public static string INDENT_VALUE => Services.Indent;
}

// The obfuscated build's copy of Indentation.
internal static class _g3210
{
	public static string _g3219 => Services.Indent;
	public static string _g3222 => Services.InitializeInstanceFieldsMethodName;
}
