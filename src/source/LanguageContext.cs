// Whether a name in a line of Java is used as a type: declared with it ("Date d"), created ("new Date("),
// as a type argument or array ("List<Date>", "Date[]"), in a cast ("(Date) x"), caught ("catch (A | B e)"), or, if asked, qualifying a member ("Date.").
internal static class LanguageContext
{
	public static bool IsTypeDeclaration(string code, int position, string name, bool memberAccessIsType)
	{
		int end = position + name.Length;
		string before = code.Substring(0, position).TrimEnd();
		string after = code.Substring(end).TrimStart();
		if (before.EndsWith("new") && (before.Length == 3 || !IsNameChar(before[before.Length - 4])))
			return true;
		if (before.EndsWith("<") || (before.EndsWith(",") && after.Length > 0 && (after[0] == '>' || after[0] == ',')) || before.EndsWith("? extends") || before.EndsWith("? super"))
			return true;
		if (after.Length == 0)
			return false;
		if (after[0] == '<' || after[0] == '[' || after.StartsWith("..."))
			return true;
		if (before.EndsWith("(") && after[0] == ')')
			return true;
		if (memberAccessIsType && after[0] == '.')
			return true;
		// a multi-catch alternative ("catch (A | B e)")
		if ((after[0] == '|' || before.EndsWith("|")) && System.Text.RegularExpressions.Regex.IsMatch(before, @"\bcatch\s*\("))
			return true;
		return IsNameChar(after[0]) && end < code.Length && char.IsWhiteSpace(code[end]);
	}

	private static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';
}
