global using UsingAdditions = RequiredImports;
global using TypeRecorder = RequiredImports;

// The .NET types the converted code refers to, for the imports it then needs.
internal static class RequiredImports
{
	private static readonly System.Collections.Generic.HashSet<string> types = new System.Collections.Generic.HashSet<string>();

	public static System.Collections.Generic.IEnumerable<string> Types => types;

	public static void AddType(string typeName) => types.Add(typeName);
	public static void _g119(string typeName) => AddType(typeName);
	public static void Add(string typeName) => AddType(typeName);
	public static void Record(string typeName) => AddType(typeName);
	public static void Clear() => types.Clear();
	public static void _g3207() => Clear();
	public static void _g3212(string typeName) => AddType(typeName);
}
