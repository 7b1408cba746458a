/// <summary>
/// Names the property accessor prefixes Get, Set and Is, with None first.
/// </summary>
internal enum PropertyAccessorPrefix
{
	None,
	Get,
	Set,
	Is
}
