// A type TypeInference found for an expression.
internal class InferredType
{
    public string TypeName { get; }
    public string GenericArguments { get; }
    public string ArraySuffix { get; }

    public InferredType(string typeName, string genericArguments, string arraySuffix)
    {
        TypeName = typeName;
        GenericArguments = genericArguments;
        ArraySuffix = arraySuffix;
    }
}
