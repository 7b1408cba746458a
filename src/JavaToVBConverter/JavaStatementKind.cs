/// <summary>
/// Classifies Java statements by kind, with Other first as the zero default.
/// </summary>
internal enum JavaStatementKind
{
	Other,
	AbstractMethodHeader,
	APIDeclaration,
	MethodHeader,
	ClassHeader,
	InterfaceHeader,
	EnumHeader,
	RecordHeader,
	AnnotationType,
	FieldDeclaration,
	ImportStatement,
	PackageStatement
}
