internal enum NameConflictKind
{
	None,
	SameNameAsType,
	FieldSameNameAsOtherClassMember,
	SameNameAsEnclosingMethod,
	SameNameOtherLocal,
	LocalSameNameAsClassMember,
	SameNameLocalAsMethodGenericTypeParameter,
	SameNameFieldAsClassGenericTypeParameter
}
