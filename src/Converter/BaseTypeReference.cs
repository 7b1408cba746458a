using System.Collections.Generic;

// A base class or implemented interface as written in a type header ("List<String>": Name "List", GenericSuffix "<String>").
internal sealed class BaseTypeReference
{
    public string Name { get; }
    public string WrittenName { get; }
    public string FullName { get; }
    public string GenericSuffix { get; }
    public List<string> GenericArguments { get; }

    public BaseTypeReference(string name, string writtenName, string fullName, string genericSuffix)
    {
        Name = name;
        WrittenName = writtenName;
        FullName = fullName;
        GenericSuffix = genericSuffix;
        GenericArguments = new List<string>();
        if (genericSuffix.Length > 2)
            GenericArguments.AddRange(extraPartExtraction.SplitTopLevel(genericSuffix.Substring(1, genericSuffix.Length - 2), ','));
    }

    public override bool Equals(object other)
    {
        return other is BaseTypeReference reference && reference.FullName == FullName && reference.GenericSuffix == GenericSuffix;
    }

    public override int GetHashCode()
    {
        return (FullName + GenericSuffix).GetHashCode();
    }
}
