global using MiscLibraryConversion = _g1854;
global using FilesIOConverter = _g1854;
global using CoreClassMethodConverter = _g1854;
global using KnownMethod = _g1854._g1909;
using System.Collections.Generic;

// The Java-to-.NET library layer is one class over several files; these are the names that its
// obfuscated members call for tables and methods that its readable slices hold.
internal static partial class _g1854
{
	// The tables, with the contents KnownClasses (Language/KnownClasses.cs, another build that stays out) gives them.
	internal static readonly Dictionary<string, string> Copyright_LorriVik_g1926 = new Dictionary<string, string> { {"toString", "ToString"}, {"equals", "Equals"}, {"hashCode", "GetHashCode"} };
	internal static readonly Dictionary<string, string> _g1927 = new Dictionary<string, string> { {"endsWith", "EndsWith"}, {"indexOf", "IndexOf"}, {"lastIndexOf", "LastIndexOf"}, {"split", "Split"}, {"startsWith", "StartsWith"}, {"substring", "Substring"}, {"toCharArray", "ToCharArray"}, {"toLowerCase", "ToLower"}, {"toUpperCase", "ToUpper"}, {"trim", "Trim"} };
	private static readonly List<string> _g1933 = new List<string> { "Byte", "Short", "Integer", "Long", "Double", "Float" };
	private static readonly List<string> Copyright_LorriVik_g1936 = new List<string> { "notify", "notifyAll", "wait" };
	private static readonly Dictionary<string, string> _g1944 = new Dictionary<string, string> { {"COMBINING_SPACING_MARK", "SpacingCombiningMark"}, {"CONNECTOR_PUNCTUATION", "ConnectorPunctuation"}, {"CONTROL", "Control"}, {"CURRENCY_SYMBOL", "CurrencySymbol"}, {"DASH_PUNCTUATION", "DashPunctuation"}, {"DECIMAL_DIGIT_NUMBER", "DecimalDigitNumber"}, {"ENCLOSING_MARK", "EnclosingMark"}, {"END_PUNCTUATION", "ClosePunctuation"}, {"FINAL_QUOTE_PUNCTUATION", "FinalQuotePunctuation"}, {"FORMAT", "Format"}, {"INITIAL_QUOTE_PUNCTUATION", "InitialQuotePunctuation"}, {"LETTER_NUMBER", "LetterNumber"}, {"LINE_SEPARATOR", "LineSeparator"}, {"LOWERCASE_LETTER", "LowercaseLetter"}, {"MATH_SYMBOL", "MathSymbol"}, {"MODIFIER_LETTER", "ModifierLetter"}, {"MODIFIER_SYMBOL", "ModifierSymbol"}, {"NON_SPACING_MARK", "NonSpacingMark"}, {"OTHER_LETTER", "OtherLetter"}, {"OTHER_NUMBER", "OtherNumber"}, {"OTHER_PUNCTUATION", "OtherPunctuation"}, {"OTHER_SYMBOL", "OtherSymbol"}, {"PARAGRAPH_SEPARATOR", "ParagraphSeparator"}, {"PRIVATE_USE", "PrivateUse"}, {"SPACE_SEPARATOR", "SpaceSeparator"}, {"START_PUNCTUATION", "OpenPunctuation"}, {"SURROGATE", "Surrogate"}, {"TITLECASE_LETTER", "TitlecaseLetter"}, {"UNASSIGNED", "OtherNotAssigned"}, {"UPPERCASE_LETTER", "UppercaseLetter"} };
	private static readonly Dictionary<string, string> _g1878 = new Dictionary<string, string> { {"isDigit", "IsDigit"}, {"isHighSurrogate", "IsHighSurrogate"}, {"isISOControl", "IsControl"}, {"isLetter", "IsLetter"}, {"isLetterOrDigit", "IsLetterOrDigit"}, {"isLowerCase", "IsLower"}, {"isLowSurrogate", "IsLowSurrogate"}, {"isSurrogatePair", "IsSurrogatePair"}, {"isUpperCase", "IsUpper"}, {"isWhitespace", "IsWhiteSpace"}, {"toLowerCase", "ToLower"}, {"toString", "ToString"}, {"toUpperCase", "ToUpper"} };
	private static readonly Dictionary<string, string> _g1877 = new Dictionary<string, string> { {"abs", "Abs"}, {"acos", "Acos"}, {"asin", "Asin"}, {"atan", "Atan"}, {"atan2", "Atan2"}, {"cbrt", "Cbrt"}, {"ceil", "Ceiling"}, {"copySign", "CopySign"}, {"cos", "Cos"}, {"cosh", "Cosh"}, {"exp", "Exp"}, {"floor", "Floor"}, {"IEEEremainder", "IEEERemainder"}, {"log", "Log"}, {"log10", "Log10"}, {"max", "Max"}, {"min", "Min"}, {"pow", "Pow"}, {"scalb", "ScaleB"}, {"signum", "Sign"}, {"sin", "Sin"}, {"sinh", "Sinh"}, {"sqrt", "Sqrt"}, {"tan", "Tan"}, {"tanh", "Tanh"} };
	private static readonly List<string> Copyright_LorriVik_g1956 = new List<string> { "Integer.toHexString", "Long.toHexString" };
	private static readonly List<string> _g1968 = new List<string> { "emptySet", "emptyList", "emptyMap" };
	private static readonly List<string> Copyright_LorriVik_g2011 = new List<string> { ".stream()", ".parallelStream()", "java.util.Arrays.stream(", "Arrays.stream(", "java.util.stream.IntStream.range(", "IntStream.range(", "java.util.stream.DoubleStream.range(", "DoubleStream.range(", "java.util.stream.LongStream.range(", "LongStream.range(" };
	private static readonly HashSet<string> _g2012 = new HashSet<string> { "allMatch", "anyMatch", "average", "collect", "concat", "count", "distinct", "filter", "findAny", "findFirst", "forEach", "limit", "map", "mapToInt", "mapToLong", "mapToDouble", "max", "min", "noneMatch", "parallel", "reduce", "skip", "sorted", "sum", "toArray" };
	// the markers of methods that stage 2 turns into properties (normal, abstract, interface; get and set)
	internal const string _g1867 = "JavaToDotNetTempPropertyGet", _g1868 = "JavaToDotNetTempPropertySet";
	internal const string _g1869 = "JavaToDotNetTempAbstractPropertyGet", _g1870 = "JavaToDotNetTempAbstractPropertySet";
	internal const string Copyright_LorriVik_g1871 = "JavaToDotNetTempInterfacePropertyGet", _g1872 = "JavaToDotNetTempInterfacePropertySet";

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
	public static bool _g1922(string parameterList, string name, out _g1852 kind) => Java_to_CSharp.JavaLanguage.IsPropertyMethod(parameterList, name, out kind);
	public static string _g1925(string name, _g1852 kind) => Java_to_CSharp.JavaLanguage.GetPropertyName(name, kind);
	public static bool _g1930(string name) => Java_to_CSharp.JavaLanguage.IsExcludedMethod(name);
	private static string _g1948(string encoding) => ConvertEncodingArg(encoding);
	private static void Copyright_LorriVik_g1951(ref string code, _g892 staticImports) => ConvertMath(ref code, staticImports);
	private static void _g1952(ref string code) => ConvertBigInteger(ref code);
	private static bool ConvertCommonCollectionMethods(ref string code, string variableName, ref int variableIndex, ref int variableEndIndex) => _g2003(ref code, variableName, ref variableIndex, ref variableEndIndex);
	private static bool ConvertCommonListMethods(ref string code, string variableName, string typeArgument, ref int variableIndex, ref int variableEndIndex) => _g2002(ref code, variableName, typeArgument, ref variableIndex, ref variableEndIndex);
	private static bool _g1999(ref string code, string variableName, ref int variableIndex, ref int variableEndIndex) => ConvertToArrayWithArrayArgument(ref code, variableName, ref variableIndex, ref variableEndIndex);
}
