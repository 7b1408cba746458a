global using ClassNodeInfo = ConversionObject;

// The declared type of the object a Variable conversion works on, when it is known.
internal class ConversionObject
{
	public string TypeName { get; } = "";
	public string ArraySuffix { get; } = "";

	public ConversionObject()
	{
	}

	public ConversionObject(string typeName, string arraySuffix)
	{
		TypeName = typeName;
		ArraySuffix = arraySuffix;
	}
}
