using System;

// Identifier scanning. Reading forward skips leading white space from start; reading backward skips
// trailing white space before end (end -1 = the end of the text).
internal static class Identifiers
{
	public static bool IsIdentifierStart(char c) => char.IsLetter(c) || c == '_' || c == '$';

	public static bool IsIdentifierChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

	public static bool IsIdentifier(string text)
	{
		if (string.IsNullOrEmpty(text) || !IsIdentifierStart(text[0]))
			return false;
		foreach (char c in text)
			if (!IsIdentifierChar(c))
				return false;
		return true;
	}

	public static bool IsQualifiedName(string text)
	{
		foreach (string part in text.Split('.'))
			if (!IsIdentifier(part.Trim()))
				return false;
		return true;
	}

	public static string IdentifierAt(string text, int start) => ReadForward(text, start, false);

	public static string QualifiedNameAt(string text, int start) => ReadForward(text, start, true);

	public static string IdentifierBefore(string text, int end) => ReadBackward(text, end, false);

	public static string LastQualifiedName(string text, int end) => ReadBackward(text, end, true);

	// Whether the name at index is preceded by a member-access dot.
	public static bool FollowsDot(string text, int index)
	{
		int i = index - 1;
		while (i >= 0 && char.IsWhiteSpace(text[i]))
			i--;
		return i >= 0 && text[i] == '.';
	}

	// Whether name stands at index as a whole identifier; unless qualifiedOk, not after a dot either.
	public static bool IsStandalone(string text, int index, string name, bool qualifiedOk)
	{
		if (index < 0 || index + name.Length > text.Length || string.CompareOrdinal(text, index, name, 0, name.Length) != 0)
			return false;
		if (index > 0 && IsIdentifierChar(text[index - 1]))
			return false;
		if (index + name.Length < text.Length && IsIdentifierChar(text[index + name.Length]))
			return false;
		return qualifiedOk || !FollowsDot(text, index);
	}

	public static string ReadIdentifier(string text, int start) => IdentifierAt(text, start);
	public static string GetIdentifier(string text, int start) => IdentifierAt(text, start);
	public static string LastIdentifier(string text, int end) => IdentifierBefore(text, end);
	public static string LastWord(string text, int end) => IdentifierBefore(text, end);
	public static string WordBefore(string text, int end) => IdentifierBefore(text, end);
	public static string ReadIdentifierBackward(string text, int end) => IdentifierBefore(text, end);

	private static string ReadForward(string text, int start, bool qualified)
	{
		int i = Math.Max(start, 0);
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		if (i >= text.Length || !IsIdentifierStart(text[i]))
			return "";
		int begin = i;
		while (i < text.Length && (IsIdentifierChar(text[i]) || (qualified && text[i] == '.' && i + 1 < text.Length && IsIdentifierStart(text[i + 1]))))
			i++;
		return text.Substring(begin, i - begin);
	}

	private static string ReadBackward(string text, int end, bool qualified)
	{
		int i = end < 0 || end >= text.Length ? text.Length - 1 : end;
		while (i >= 0 && char.IsWhiteSpace(text[i]))
			i--;
		int last = i;
		while (i >= 0 && (IsIdentifierChar(text[i]) || (qualified && text[i] == '.' && i > 0 && IsIdentifierChar(text[i - 1]))))
			i--;
		while (i < last && !IsIdentifierStart(text[i + 1]))
			i++;
		return text.Substring(i + 1, last - i);
	}
}

internal static class NameUtil
{
	public static bool IsLetter(char c) => char.IsLetter(c);
	public static bool IsIdentifierStart(char c) => Identifiers.IsIdentifierStart(c);
	public static bool IsIdentifierChar(char c) => Identifiers.IsIdentifierChar(c);
	public static bool IsIdentifier(string text) => Identifiers.IsIdentifier(text);
	public static string NameAfter(string text, int start) => Identifiers.IdentifierAt(text, start);
	public static string FirstWordAt(string text, int start) => Identifiers.IdentifierAt(text, start);
	public static string NameBefore(string text, int end) => Identifiers.IdentifierBefore(text, end);
	public static string WordBefore(string text, int end) => Identifiers.IdentifierBefore(text, end);
}

internal static class NameParser
{
	// The type name without its type arguments ("java.util.List<String>" -> "java.util.List").
	public static string getTypeName(string text, int start) => Identifiers.QualifiedNameAt(text, start);
}

internal static class IdentifierHelper
{
	public static bool IsStandalone(string text, int index, string name, bool qualifiedOk) => Identifiers.IsStandalone(text, index, name, qualifiedOk);
}

// The obfuscated build's copy of Identifiers.
internal static class Copyright_LorriVik_g1656
{
	public static bool Copyright_LorriVik_g1661(string text) => Identifiers.IsIdentifier(text);
	public static string _g1662(string text, int end) => Identifiers.IdentifierBefore(text, end);
	public static string _g1663(string text, int end) => Identifiers.IdentifierBefore(text, end);
	public static bool _g1664(string text, int index) => Identifiers.FollowsDot(text, index);
	public static string _g1665(string text, int start) => Identifiers.IdentifierAt(text, start);
	public static string Copyright_LorriVik_g1666(string text, int start) => Identifiers.IdentifierAt(text, start);
}

