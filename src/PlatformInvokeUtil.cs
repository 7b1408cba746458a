// True if the converted code declares a platform-invoke method (its attribute needs an import).
internal static class PlatformInvokeUtil
{
    public static bool _searchForDllImport(string code) => LineText.IndexOfWord(code, "DllImport", 0, true) > -1;
}
