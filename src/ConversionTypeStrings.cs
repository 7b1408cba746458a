internal static class ConversionTypeStrings
{
	// A type name as the user enters it: an identifier or a dotted name of identifiers.
	public static bool IsIdentifierFormat(string typeName) => Identifiers.IsQualifiedName(typeName);

	public static string _getNextIdentifier(string text, int start) => Identifiers.IdentifierAt(text, start);
}
