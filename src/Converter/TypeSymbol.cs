global using CodeElement = TypeSymbol;
global using TypeDefinition = TypeSymbol;

using System.Collections.Generic;

// A user type found by the symbol passes, with what stage 2 asks about it (base of the type record Copyright_LorriVik_g3751).
internal partial class TypeSymbol
{
    public string Name { get; }
    public string FullName { get; }
    public TypeKind Kind { get; }
    public List<string> Modifiers { get; }
    public bool IsNested { get; }
    public bool IsPublic { get; }
    public int Arity { get; set; }
    // the names of its type parameters ("T" of "class Box<T>")
    public List<string> TypeParameters { get; } = new List<string>();
    public string SourceFile { get; set; } = "";
    public BaseTypeReference BaseType { get; set; }
    public List<BaseTypeReference> Interfaces { get; } = new List<BaseTypeReference>();
    public List<MemberSymbol> Members { get; } = new List<MemberSymbol>();
    // filled by the BaseInterfaceMembers pass: the members of every implemented interface, theirs included
    public List<MemberSymbol> InterfaceMembers { get; } = new List<MemberSymbol>();
    // filled by the BaseClassMembers pass: the members of the base classes, nearest first
    public List<MemberSymbol> BaseClassMembers { get; } = new List<MemberSymbol>();
    public bool HasInstanceInitializers { get; set; }
    // stage 2 met a constructor of the type's own
    public bool HasConstructor { get; set; }
    // annotated @FunctionalInterface: becomes a delegate when the option says so
    public bool IsFunctionalInterface { get; set; }

    public TypeSymbol(string name, string fullName, TypeKind kind, List<string> modifiers, bool isNested, bool isPublic)
    {
        Name = name;
        FullName = fullName;
        Kind = kind;
        Modifiers = modifiers;
        IsNested = isNested;
        IsPublic = isPublic;
    }

    // A static field (or enum constant) met while converting; the type knows it as a member.
    public void _g2459(string name, bool isArray, CodeOrigin origin)
    {
        if (!Members.Exists(member => member.Name == name && member.Kind != MemberKind.Method))
            Members.Add(new MemberSymbol(name, MemberKind.NonPrivateField, FullName, false, true, false, false, new ArgumentInfo("", Kind == TypeKind.EnumType ? FullName : "", "", isArray ? "[]" : "", false), new List<ArgumentInfo>()));
    }

    public void Add(string name, bool isArray, CodeOrigin origin) => _g2459(name, isArray, origin);

    public TypeKind _g2374
    {
        get { return Kind; }
    }

    public bool IsAbstract
    {
        get { return Kind == TypeKind.InterfaceType || Modifiers.Contains("abstract"); }
    }

    // a nested class that is not static: its instances need the enclosing instance
    public bool IsInnerClass
    {
        get { return IsNested && Kind == TypeKind.ClassType && !Modifiers.Contains("static"); }
    }

    public bool _g2465 => IsInnerClass;

    // an explicitly declared constructor without parameters
    public bool HasDefaultConstructor
    {
        get { return Members.Exists(member => member.IsConstructor && member.ParameterCount == 0); }
    }
}
