/*
 * Names kinds of naming conflict; RenameKind and ImportContainer are both project-wide aliases of
 * this single enum.
 */
global using RenameKind = NameConflictKind;
// ImportedMember (= ImportedMember) names its rename reason so
global using ImportContainer = NameConflictKind;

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
