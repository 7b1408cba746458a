// the symbol table's name for the origin of a member (SymbolTable.Members.cs)

internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}
