// AnonymousInnerClasses' name for the identifier check.
internal static partial class TypeNameParser
{
	public static bool IsIdentifier(string text) => Identifiers.IsIdentifier(text);
}
