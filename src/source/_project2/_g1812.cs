global using RectangularArrays = RectangularArrayHelper;

// The obfuscated callers' names for RectangularArrayHelper (_named1812.cs).
internal static class _g1812
{
	public static void _g1818(string typeName, string genericParameter, System.Collections.Generic.List<string> dimensions) => RectangularArrayHelper.AddArrayMethod(typeName, genericParameter, dimensions);
	public static string _g1819 => RectangularArrayHelper.ClassName;
	public static string Copyright_LorriVik_g1821(string typeName) => RectangularArrayHelper.GetMethodName(typeName);
}
