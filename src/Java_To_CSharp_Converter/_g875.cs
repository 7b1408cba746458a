// The obfuscated callers' name for ImportResolver (is a package or type imported).
internal static class _g875
{
	public static bool _g889(string packageName) => ImportResolver.IsImported(packageName);
}
