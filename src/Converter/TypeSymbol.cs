using System.Collections.Generic;

// A user type found by the symbol passes, with what stage 2 asks about it.
internal sealed class TypeSymbol
{
    public string Name { get; }
    public string FullName { get; }
    public int Arity { get; }
    public TypeKind Kind { get; }
    public bool IsAbstract { get; }
    // a nested class that is not static: its instances need the enclosing instance
    public bool IsInnerClass { get; }
    public string SourceFile { get; }
    public BaseTypeReference BaseType { get; set; }
    public List<BaseTypeReference> Interfaces { get; } = new List<BaseTypeReference>();
    public List<MemberSymbol> Members { get; } = new List<MemberSymbol>();
    // filled by the BaseInterfaceMembers pass: the members of every implemented interface, theirs included
    public List<MemberSymbol> InterfaceMembers { get; } = new List<MemberSymbol>();
    // filled by the BaseClassMembers pass: the members of the base classes, nearest first
    public List<MemberSymbol> BaseClassMembers { get; } = new List<MemberSymbol>();
    public bool HasInstanceInitializers { get; set; }

    public TypeSymbol(string name, string fullName, int arity, TypeKind kind, bool isAbstract, bool isInnerClass, string sourceFile)
    {
        Name = name;
        FullName = fullName;
        Arity = arity;
        Kind = kind;
        IsAbstract = isAbstract;
        IsInnerClass = isInnerClass;
        SourceFile = sourceFile;
    }

    // an explicitly declared constructor without parameters
    public bool HasDefaultConstructor
    {
        get { return Members.Exists(member => member.IsConstructor && member.ParameterCount == 0); }
    }
}
