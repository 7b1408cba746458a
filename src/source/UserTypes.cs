// The types the converted code declares itself (a Java type name among them is not mapped to .NET).
internal static class UserTypes
{
	public static readonly TypeNames DeclaredTypeNames = new TypeNames();

	internal class TypeNames
	{
		public bool Contains(string name) => SymbolTable.Current.IsKnownType(name);
	}
}
