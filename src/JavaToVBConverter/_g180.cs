// the symbol table's name for the origin of a member (_g3689.cs)
global using _g199 = CodeOrigin;

internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}
