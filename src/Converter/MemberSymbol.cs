using System.Collections.Generic;

// A field, method or constructor of a user type, as the symbol passes found it.
internal sealed class MemberSymbol
{
    public string Name { get; }
    public MemberKind Kind { get; }
    public string DeclaringType { get; }
    public bool IsConstructor { get; }
    public bool IsStatic { get; }
    public bool IsPrivate { get; }
    public bool IsAbstract { get; }
    // the field's type or the method's result; null for void methods and constructors
    public ArgumentInfo ReturnType { get; }
    public List<ArgumentInfo> Parameters { get; }

    public int ParameterCount
    {
        get { return Parameters.Count; }
    }

    public MemberSymbol(string name, MemberKind kind, string declaringType, bool isConstructor, bool isStatic, bool isPrivate, bool isAbstract, ArgumentInfo returnType, List<ArgumentInfo> parameters)
    {
        Name = name;
        Kind = kind;
        DeclaringType = declaringType;
        IsConstructor = isConstructor;
        IsStatic = isStatic;
        IsPrivate = isPrivate;
        IsAbstract = isAbstract;
        ReturnType = returnType;
        Parameters = parameters;
    }

    public bool HasSameSignature(MemberSymbol other)
    {
        return other.Name == Name && other.ParameterCount == ParameterCount;
    }
}
