// The other build's names that _g3917 and _g3958 (ConvertSourceCodeLine.cs) use.

// KeywordText (Copyright/Copyright_LorriVik_g398.cs): its members are numbered from _g399 (Abstract) on, _g474 is Var.
internal static class _g398
{
    public static string _g474 => KeywordText.Var;
}

// The VB keywords (the twin of _g3242): Copyright_LorriVik_g401 is the shared name of "As".
internal static class _g3352
{
    public static string Copyright_LorriVik_g401 => VbKeywords.As;
}

// Another build's name for the library layer JavaLibraryConversion.
internal static partial class _g1873
{
    // a Java class's .NET name, "" when it has none
    public static string _g1908(string typeName) => JavaToVBConverter.TypeConverter.GetDotNetClassName(typeName);

    // list and map initializers (MiscLibraryConversion, source/Copyright_LorriVik_g1854.cs)
    public static bool Copyright_LorriVik_g1981(ref string expression, string collectionType, string typeParameters) => JavaLibraryConversion.Copyright_LorriVik_g1981(ref expression, collectionType, typeParameters);
    public static bool _g1982(ref string expression, string dictionaryType, string typeParameters) => JavaLibraryConversion._g1982(ref expression, dictionaryType, typeParameters);
}

// the list initializer conversion (JavaLibraryConversion.Copyright_LorriVik_g1981) drops parentheses around the whole expression
internal static partial class _g2719
{
    public static bool _g2797(string text) => ExpressionMethods.IsWrappedInParentheses(text);
    public static string _g2798(string text) => ExpressionMethods.RemoveEnclosingParentheses(text);
}
