// AnonymousInnerClasses' names for the identifier checks.
internal static partial class TypeNameParser
{
	public static bool IsIdentifier(string text) => Identifiers.IsIdentifier(text);

	public static string GetTypeNameBefore(string text, int end) => Identifiers.LastQualifiedName(text, end);
}
