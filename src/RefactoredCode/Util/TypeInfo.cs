// AnonymousInnerClasses' names for a type of the symbol table (TypeInfo).
internal partial class TypeSymbol
{
	public string QualifiedName => FullName;

	/// <summary>The type a nested type is declared in ("" for a top-level type).</summary>
	public string ContainingClassName => IsNested && FullName.LastIndexOf('.') > 0 ? FullName.Substring(0, FullName.LastIndexOf('.')) : "";

	public int TypeParameterCount => Arity;
}
