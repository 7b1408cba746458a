
// A parameter of a declared method, or the declared type of a field or method result.
internal sealed partial class ArgumentInfo
{
    public string Name { get; }
    public string TypeName { get; private set; }
    public string GenericArguments { get; private set; }
    public string ArraySuffix { get; private set; }
    public bool IsParamArray { get; }

    public ArgumentInfo(string name, string typeName, string genericArguments, string arraySuffix, bool isParamArray)
    {
        Name = name;
        TypeName = typeName;
        GenericArguments = genericArguments;
        ArraySuffix = arraySuffix;
        IsParamArray = isParamArray;
    }

    // the symbol table's header records (SymbolTable.Members.cs) also keep the parameter's type as a conversion object
    public ConversionObject TypeReference { get; }

    public ArgumentInfo(string name, string typeName, string genericArguments, string arraySuffix, ConversionObject typeReference, bool isParamArray)
        : this(name, typeName, genericArguments, arraySuffix, isParamArray)
    {
        TypeReference = typeReference;
    }

    // the parameter's type after a rename of types (_g3725._g3749 works on a copy)
    public void _g3649(string typeName, string genericArguments, string arraySuffix)
    {
        TypeName = typeName;
        GenericArguments = genericArguments;
        ArraySuffix = arraySuffix;
    }

    public string _g139 => TypeName;

    public string Copyright_LorriVik_g141 => GenericArguments;

    // a copy of the parameter (the readable copies call it Clone)
    public ArgumentInfo _g197 => (ArgumentInfo)MemberwiseClone();
}
