global using RenameKind = NameConflictKind;
global using Copyright_LorriVik_g3826 = NameConflictKind;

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
