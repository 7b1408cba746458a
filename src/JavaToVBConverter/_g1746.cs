internal enum JavaStatementKind
{
	Other,
	AbstractMethodHeader,
	APIDeclaration,
	MethodHeader,
	ClassHeader,
	InterfaceHeader,
	EnumHeader,
	AnnotationType,
	FieldDeclaration,
	ImportStatement,
	PackageStatement
}
