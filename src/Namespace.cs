global using TypeReference = BaseTypeReference;
global using ClassInfo = TypeSymbol;
global using ClassKind = TypeKind;

// The declared type behind a Variable (Utility.cs): its Java and .NET names, type arguments and array rank; Variable's constructor sets them.
internal abstract class Namespace
{
	protected ConversionObject _conversion;
	public string Type { get; protected set; } = "";
	public string JavaType { get; protected set; } = "";
	public string JavaTypeArguments { get; protected set; } = "";
	public string TypeArguments { get; protected set; } = "";
	public int TypeArgumentCount { get; protected set; }
	public bool IsArray { get; protected set; }
	public int ArrayRank { get; protected set; }
	public string ArraySuffix { get; protected set; } = "";
	public bool IsEnum { get; protected set; }
	public bool IsGenericContainer { get; protected set; }
	public bool IsIndexable { get; protected set; }
	// the enumerator conversion's (EnumeratorMethodConverter.cs) names: the .NET type, and whether the declaration named one ("var" does not)
	public string TypeName => Type;
	public bool IsResolved => Type.Length > 0 && JavaType != "var";

	// The user class of this name and arity, when the symbol passes found one.
	protected void GetClassInfo(out ClassInfo classInfo, out bool isKnownClass)
	{
		classInfo = SymbolTable.Current.FindType(Type, TypeArgumentCount);
		isKnownClass = classInfo != null;
	}
}
