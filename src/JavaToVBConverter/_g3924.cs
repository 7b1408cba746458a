global using RenameKind = NameConflictKind;
global using Copyright_LorriVik_g3826 = NameConflictKind;
// ImportedMember (= Copyright_LorriVik_g3761) names its rename reason so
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
