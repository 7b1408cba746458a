// A parameter of a declared method, or the declared type of a field or method result.
internal sealed class ArgumentInfo
{
    public string Name { get; }
    public string TypeName { get; }
    public string GenericArguments { get; }
    public string ArraySuffix { get; }
    public bool IsParamArray { get; }

    public ArgumentInfo(string name, string typeName, string genericArguments, string arraySuffix, bool isParamArray)
    {
        Name = name;
        TypeName = typeName;
        GenericArguments = genericArguments;
        ArraySuffix = arraySuffix;
        IsParamArray = isParamArray;
    }
}
