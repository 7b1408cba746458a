internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}
