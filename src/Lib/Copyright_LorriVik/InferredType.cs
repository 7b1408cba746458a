global using ReturnTypeInfo = InferredType;

// A type TypeInference found for an expression; also the return type of the method being converted (ReturnTypeInfo).
internal class InferredType
{
    public string TypeName { get; }
    public string GenericArguments { get; }
    public string ArraySuffix { get; }
    public string GenericPart => GenericArguments;
    public string ArrayPart => ArraySuffix;

    public InferredType(string typeName, string genericArguments, string arraySuffix)
    {
        TypeName = typeName;
        GenericArguments = genericArguments;
        ArraySuffix = arraySuffix;
    }
}
