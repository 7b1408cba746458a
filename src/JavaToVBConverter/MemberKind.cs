/// <summary>
/// Classifies members as fields, methods or locals, splitting fields by privacy.
/// </summary>
internal enum MemberKind
{
	PrivateField,
	NonPrivateField,
	Method,
	Local,
	None
}
