// Variable's name (Utility.cs) for _g3917: an expression adapted to the variable's type (ConvertSourceCodeLine.cs).
internal class StandardTypeNode : JavaToVBConverter._g3917
{
	public StandardTypeNode(string typeName, string typeArguments, string arraySuffix) : base(typeName, typeArguments, arraySuffix)
	{
	}

	public void Apply(ref string line, ref int start, ref int end) => _g3923(ref line, ref start, ref end);

	public bool ConvertArgument(ref string argument) => Copyright_LorriVik_g3921(ref argument);

	// a Nullable(Of T) of a basic type, taken as T
	public bool IsConverted => _g3920;

	public string JavaName => _g317;
}
