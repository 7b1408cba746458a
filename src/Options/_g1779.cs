namespace Options
{
	// JavaSourceOptions (_g1802.cs) under its obfuscated names; members are numbered in its declaration order.
	internal static class _g1779
	{
		public static bool Copyright_LorriVik_g1781 { get => JavaSourceOptions.UsePrimitivesForGenericTypeArgs; set => JavaSourceOptions.UsePrimitivesForGenericTypeArgs = value; }
		public static bool _g1783 { get => JavaSourceOptions.AssumeJavaUtilImport; set => JavaSourceOptions.AssumeJavaUtilImport = value; }
		public static bool _g1785 { get => JavaSourceOptions.AssumeJavaUtilConcurrentImport; set => JavaSourceOptions.AssumeJavaUtilConcurrentImport = value; }
		public static bool _g1787 { get => JavaSourceOptions.AssumeJavaUtilFunctionImport; set => JavaSourceOptions.AssumeJavaUtilFunctionImport = value; }
		public static bool _g1789 { get => JavaSourceOptions.AssumeJavaUtilStreamImport; set => JavaSourceOptions.AssumeJavaUtilStreamImport = value; }
		public static string Copyright_LorriVik_g1791 => JavaSourceOptions.DeleteCodeTag;
		public static string _g1793 => JavaSourceOptions.CommentCodeTag;
		public static string _g1795 => JavaSourceOptions.ConvertAndUncommentCodeInComments;
		public static string _g1797 => JavaSourceOptions.UncommentCodeInCommentsWithoutConversion;
		public static string _g1800 { get => JavaSourceOptions.IgnoreImports; set => JavaSourceOptions.IgnoreImports = value; }
	}

	// the same, numbered from _g1802
	internal static class _g1802
	{
		public static bool _g1804 => _g1779.Copyright_LorriVik_g1781;
	}

	internal static class JavaImports
	{
		public static bool UtilPackage => JavaSourceOptions.AssumeJavaUtilImport;
		public static bool ConcurrentPackage => JavaSourceOptions.AssumeJavaUtilConcurrentImport;
		public static bool FunctionPackage => JavaSourceOptions.AssumeJavaUtilFunctionImport;
		public static bool StreamPackage => JavaSourceOptions.AssumeJavaUtilStreamImport;
	}

	internal static class Imports
	{
		public static bool ShouldSkip(string importPath) => JavaSourceOptions.IsIgnoredImport(importPath);
	}
}
