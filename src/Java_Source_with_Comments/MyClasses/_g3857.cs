// The obfuscated callers' name for JavaToVBConverter.TypeConverter (a Java type name to its .NET name).
internal static class _g3857
{
    public static string _g3863(string typeName) => JavaToVBConverter.TypeConverter.ConvertTypeName(typeName);
}
