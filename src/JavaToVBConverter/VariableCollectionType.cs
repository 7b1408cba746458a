// Holds variable types.
internal enum VariableCollectionType
{
	/// <summary>
	/// Explicit values keep these numbers fixed even if members are reordered.
	/// </summary>
	ListType = 0,
	DictionaryType = 1,
	ArrayType = 2
}
