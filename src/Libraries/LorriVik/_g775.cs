// The obfuscated callers' name for JavaConvertServices (a Java namespace in its .NET casing).
internal static class _g775
{
    public static bool _g829(string namespaceName, out string dotNetNamespaceName) => JavaConvertServices.TryGetNamespaceIdiomaticConversion(namespaceName, out dotNetNamespaceName);
}
