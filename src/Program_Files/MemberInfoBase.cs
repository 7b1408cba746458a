// What the symbol table's records share: ImportedMember (= ImportedMember, a field or a local) and
// Copyright_LorriVik_g2446 (the base of the method record _g3725). The obfuscated names are those SymbolTable.Members.cs and _g3725.cs use.
internal abstract class MemberInfoBase
{
    public string Name { get; }
    // a field rather than a local; in a method record, a constructor
    public bool _g322 { get; }
    // shared: a reference is qualified with the declaring class instead of Me
    public bool IsMember { get; }
    public bool IsGlobal { get; }
    public bool NeedsQualifier { get; }
    // the declaring class
    public string QualifierName { get; protected set; }
    // the class being converted when the member was registered
    public string IsStaticMember { get; protected set; }
    // the block depth a local was declared at (0 for a field)
    public int Copyright_LorriVik_g2481 { get; }

    protected MemberInfoBase(string name, bool isFieldOrConstructor, bool isGlobal, bool needsQualifier, bool isShared, bool unused, string qualifier, string currentClass, int depth)
        : this(name, isFieldOrConstructor, isShared, qualifier, currentClass)
    {
        IsGlobal = isGlobal;
        NeedsQualifier = needsQualifier;
        Copyright_LorriVik_g2481 = depth;
    }

    protected MemberInfoBase(string name, bool isFieldOrConstructor, bool isShared, string qualifier, string currentClass)
    {
        Name = name;
        _g322 = isFieldOrConstructor;
        IsMember = isShared;
        QualifierName = qualifier;
        IsStaticMember = currentClass;
    }

    // a method record's parameter count and parameter types; a field or local has none
    public int Arguments => this is Copyright_LorriVik_g2446 method ? method._g1914 : 0;
    public string ArgumentTypes => this is Copyright_LorriVik_g2446 method && method._g2449 != null ? string.Join(",", method._g2449.ConvertAll(parameter => parameter.TypeName + parameter.ArraySuffix)) : "";
    public int _g2440 => Arguments;
    public string _g2439 => ArgumentTypes;

    public string Copyright_LorriVik_g506 => Name;
    public bool _g324 => IsMember;
    public bool _g2437 => IsGlobal;

    public string Copyright_LorriVik_g836
    {
        get { return QualifierName; }
        protected set { QualifierName = value; }
    }

    public string _g1910
    {
        get { return IsStaticMember; }
        protected set { IsStaticMember = value; }
    }

    // a copy of the record (the readable copies call it Clone)
    public MemberInfoBase Parent
    {
        get { return (MemberInfoBase)MemberwiseClone(); }
    }

    public MemberInfoBase _g197 => Parent;

    public abstract bool TryResolveMember(string text, bool isStatic, out string name, out string qualifiers, out string arguments, bool strict = false);

    public abstract bool TryResolveType(string text, out string name, out string qualifiers, out string arguments, bool strict = false);
}
