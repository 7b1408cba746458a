global using UnsupportedCommentsPass = ConversionPass;
global using _g1717 = ConversionPass;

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
