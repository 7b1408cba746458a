/// <summary>
/// Names identifier casing styles; None is last, so the zero default is LowerCamelCase.
/// </summary>
internal enum NamingConvention
{
	LowerCamelCase,
	UpperCamelCase,
	SnakeCase,
	AllCaps,
	None
}
