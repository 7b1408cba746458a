using System.Collections.Generic;

// A base class or implemented interface of a type header ("List<String>": Name "List", GenericSuffix "<String>").
internal sealed class BaseTypeReference
{
    public string Name { get; }
    // the type's full name where the symbol passes know the type, else as written
    public string QualifiedName { get; }
    public string DeclaredName { get; }
    public string GenericSuffix { get; }
    public List<string> GenericArguments { get; } = new List<string>();

    public BaseTypeReference(string name, string qualifiedName, string declaredName, string genericSuffix)
    {
        Name = name;
        QualifiedName = qualifiedName;
        DeclaredName = declaredName;
        GenericSuffix = genericSuffix ?? "";
        if (GenericSuffix.Length > 2)
            GenericArguments.AddRange(extraPartExtraction.SplitTopLevel(GenericSuffix.Substring(1, GenericSuffix.Length - 2), ','));
    }

    public override bool Equals(object other)
    {
        return other is BaseTypeReference reference && reference.QualifiedName == QualifiedName && reference.GenericSuffix == GenericSuffix;
    }

    public override int GetHashCode()
    {
        return (QualifiedName + GenericSuffix).GetHashCode();
    }
}
