// the symbol table's name for the origin of a member (_g3689.cs)

internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}
