// The types the converted code declares itself (a Java type name among them is not mapped to .NET), and the
// types the user chose to omit from conversion (TorbeLio._omitTypes, by full or simple name).
internal static class UserTypes
{
	public static readonly TypeNames DeclaredTypeNames = new TypeNames();

	internal class TypeNames
	{
		public bool Contains(string name) => SymbolTable.Current.IsKnownType(name) || IsOmitted(name);
	}

	// Java types named like VB keywords come escaped ("java.util.@Date"); the user lists them unescaped
	public static bool IsOmitted(string name)
	{
		name = name.Replace("@", "");
		return TorbeLio._omitTypes.Exists(omitted => omitted == name || omitted.EndsWith("." + name));
	}
}
