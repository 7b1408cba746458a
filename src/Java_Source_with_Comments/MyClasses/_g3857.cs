// The obfuscated callers' name for Global_Items (Java type name to its .NET name).
internal static class _g3857
{
    public static string _g3863(string typeName) => Global_Items.GetBaseTypesNotString(typeName);
}
