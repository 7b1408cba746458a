// Whether the Java code imports a type, by its full name or by its package.
internal static class PackageImports
{
	public static bool IsImported(string typeName, string fullJavaName)
	{
		int lastDot = fullJavaName.LastIndexOf('.');
		return ImportResolver.IsImported(fullJavaName) || (lastDot > 0 && ImportResolver.IsImported(fullJavaName.Substring(0, lastDot)));
	}
}
