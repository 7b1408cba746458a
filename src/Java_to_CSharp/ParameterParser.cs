// The text between the parentheses of a declaration or call ("" when there is none).
internal static class ParameterParser
{
	public static string GetParameterList(string declaration)
	{
		int open = declaration.IndexOf('(');
		int close = open == -1 ? -1 : Brackets.FindClosing(declaration, open);
		return close == -1 ? "" : Brackets.GetContents(declaration, open, close);
	}
}
