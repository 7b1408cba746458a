/*
 * Makes UnsupportedCommentsPass a project-wide alias, so both names denote this one enum.
 */
global using UnsupportedCommentsPass = ConversionPass;

internal enum ConversionPass
{
	None_JavaToCSharp,
	FieldInitializers_JavaToCSharp,
	None_JavaToPython,
	FieldInitializers_JavaToPython,
	TypesAndStaticMembers,
	BaseClasses,
	Members,
	BaseInterfaceMembers,
	BaseClassMembers
}
