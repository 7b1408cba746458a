/// <summary>
/// Distinguishes interface, abstract and ordinary properties; InterfaceProperty is the zero
/// default.
/// </summary>
internal enum PropertyKind
{
	InterfaceProperty,
	AbstractProperty,
	NormalProperty
}
