/// <summary>
/// Holds a variable's declared type parts and a TypeReference built from them, rebuilt on
/// construction and on every SetType call. ResolveType returns a new reference when the generic
/// arguments can be substituted, and otherwise falls back to the stored one.
/// </summary>
internal class DeclaredVariable : DeclaredMember
{
    public TypeReference ResolvedType
    {
        get;
        private set;
    }

    public DeclaredVariable(string name, string typeName, string typeArguments, string arrayBrackets, MemberOwner owner, bool isStatic)
        : base(name, isStatic, typeName, typeArguments, arrayBrackets, owner)
    {
        UpdateResolvedType();
    }

    public new DeclaredVariable Parent
    {
        get
        {
            return (DeclaredVariable)base.Parent;
        }
    }

    private void UpdateResolvedType()
    {
        // When the owner is external or read-only, the variable gets no resolved type, so the
        // fallback in ResolveType is null as well.
        if (Owner.IsExternal || Owner.IsReadOnly)
        {
            ResolvedType = null;
            return;
        }
        ResolvedType = new TypeReference(TypeName, TypeArguments, ArrayBrackets);
    }

    public void SetType(string typeName, string typeArguments, string arrayBrackets)
    {
        Owner.MarkChanged();
        TypeName = typeName;
        TypeArguments = typeArguments;
        ArrayBrackets = arrayBrackets;
        UpdateResolvedType();
    }

    public TypeReference ResolveType(string genericParameters, string genericArguments)
    {
        string typeName = TypeName;
        string typeArguments = TypeArguments;
        string arrayBrackets = ArrayBrackets;
        if (GenericTypes.TrySubstituteTypeParameters(genericArguments, Owner, genericParameters, ref typeName, ref typeArguments, ref arrayBrackets, false))
            return new TypeReference(typeName, typeArguments, arrayBrackets);
        return ResolvedType;
    }
}
