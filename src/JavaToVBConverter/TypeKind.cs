/// <summary>
/// Classifies declared types, including .NET structs and delegates, with None last.
/// </summary>
internal enum TypeKind
{
	ClassType,
	DotNetStructType,
	InterfaceType,
	EnumType,
	DelegateType,
	None
}
