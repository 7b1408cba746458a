// Type names in CoreClassMethodConverter's conversions.
static class TypeHelper
{
	// the identifier that ends the text (end -1) or ends at end
	public static string GetTrailingIdentifier(string text, int end) => Identifiers.IdentifierBefore(text, end);

	// the .NET element type of an array creation's text after "new" ("String[0]" gives "String")
	public static string ConvertArrayCreationType(string creation, int start) => JavaToVBConverter.TypeConverter.ConvertTypeName(NameParser.getTypeName(creation, start));
}
