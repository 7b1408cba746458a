global using _g199 = CodeOrigin;

internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}
