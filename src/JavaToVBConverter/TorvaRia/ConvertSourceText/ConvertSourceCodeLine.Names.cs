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

// Another build's name for the library layer _g1854.
internal static partial class _g1873
{
    // a Java type's .NET name, the name itself when it has none
    public static string _g1908(string typeName) => JavaToVBConverter.TypeConverter.ConvertTypeName(typeName);
}
