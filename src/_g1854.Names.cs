global using MiscLibraryConversion = JavaLibraryConversion;
global using FilesIOConverter = JavaLibraryConversion;
global using CoreClassMethodConverter = JavaLibraryConversion;
global using KnownMethod = JavaLibraryConversion._g1909;
using System.Collections.Generic;

// The Java-to-.NET library layer is one class over several files; these are the names that its
// obfuscated members call for tables and methods that its readable slices hold.
internal static partial class JavaLibraryConversion
{
	// the tables KnownClasses (Language/KnownClasses.cs) holds
	internal static Dictionary<string, string> Copyright_LorriVik_g1926 => KnownClasses.objectMethods;
	internal static Dictionary<string, string> _g1927 => KnownClasses.stringMethods;
	private static List<string> _g1933 => KnownClasses.numericWrapperTypes;
	private static List<string> Copyright_LorriVik_g1936 => KnownClasses.threadWaitMethods;
	private static Dictionary<string, string> _g1944 => KnownClasses.unicodeCategories;
	private static Dictionary<string, string> _g1878 => KnownClasses.characterMethods;
	private static Dictionary<string, string> _g1877 => KnownClasses.mathMethods;
	private static List<string> Copyright_LorriVik_g1956 => KnownClasses.hexStringMethods;
	private static List<string> _g1968 => KnownClasses.emptyCollectionMethods;
	private static List<string> Copyright_LorriVik_g2011 => KnownClasses.streamSources;
	private static HashSet<string> _g2012 => KnownClasses.streamMethods;
	// the markers of methods that stage 2 turns into properties (normal, abstract, interface; get and set)
	internal const string _g1867 = KnownClasses.JavaToDotNetTempPropertyGet, _g1868 = KnownClasses.JavaToDotNetTempPropertySet;
	internal const string _g1869 = KnownClasses.JavaToDotNetTempAbstractPropertyGet, _g1870 = KnownClasses.JavaToDotNetTempAbstractPropertySet;
	internal const string Copyright_LorriVik_g1871 = KnownClasses.JavaToDotNetTempInterfacePropertyGet, _g1872 = KnownClasses.JavaToDotNetTempInterfacePropertySet;

	// Java primitives that "new" may wrap (they become System.Nullable).
	private static readonly string[] _g1932 = { "boolean", "byte", "char", "short", "int", "long", "float", "double" };
	// the namespaces of the file, longest first (Search.InsertNameIntoSortedStringList fills it)
	internal static readonly List<string> _g1873 = new List<string>();
	// the indentation of the open block comment
	private static string _g2024 = "";

	// the readable slices
	public static bool _g1899(ref string code, int index) => Java_to_CSharp.JavaLanguage.ConvertGetterCall(ref code, index);
	public static bool _g1900(ref string code, int index) => Java_to_CSharp.JavaLanguage.ConvertIsCall(ref code, index);
	public static bool Copyright_LorriVik_g1901(ref string code, int index, string parameterList) => Java_to_CSharp.JavaLanguage.ConvertSetterCall(ref code, index, parameterList);
	public static bool _g1922(string parameterList, string name, out PropertyAccessorPrefix kind) => Java_to_CSharp.JavaLanguage.IsPropertyMethod(parameterList, name, out kind);
	public static string _g1925(string name, PropertyAccessorPrefix kind) => Java_to_CSharp.JavaLanguage.GetPropertyName(name, kind);
	public static bool _g1930(string name) => Java_to_CSharp.JavaLanguage.IsExcludedMethod(name);
	private static string _g1948(string encoding) => ConvertEncodingArg(encoding);
	private static void Copyright_LorriVik_g1951(ref string code, MathSymbols staticImports) => ConvertMath(ref code, staticImports);
	private static void _g1952(ref string code) => ConvertBigInteger(ref code);
	private static bool ConvertCommonCollectionMethods(ref string code, string variableName, ref int variableIndex, ref int variableEndIndex) => _g2003(ref code, variableName, ref variableIndex, ref variableEndIndex);
	private static bool ConvertCommonListMethods(ref string code, string variableName, string typeArgument, ref int variableIndex, ref int variableEndIndex) => _g2002(ref code, variableName, typeArgument, ref variableIndex, ref variableEndIndex);
	private static bool _g1999(ref string code, string variableName, ref int variableIndex, ref int variableEndIndex) => ConvertToArrayWithArrayArgument(ref code, variableName, ref variableIndex, ref variableEndIndex);
}
