internal static partial class CharHelper
{
	public static bool IsLetter(char c) => char.IsLetter(c);
	public static bool IsTypeNameChar(char c) => LineText.IsIdentifierChar(c);
}
