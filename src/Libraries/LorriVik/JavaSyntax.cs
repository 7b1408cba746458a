// JavaConvertServices' names for the built text helpers (LineText, Identifiers).
internal static class JavaSyntax
{
    public static bool IsLetter(char c) => CharHelper.IsLetter(c);

    // Whether the name at index is qualified ("a.b.name"); leadingIndex is the index of the space, parenthesis or
    // bracket before the qualified expression (-1 at the start of the text).
    public static bool TryGetLeadingSpaceOrParenthesisOrBracket(string s, int index, out int leadingIndex)
    {
        leadingIndex = index - 1;
        while (leadingIndex >= 0 && (Identifiers.IsIdentifierChar(s[leadingIndex]) || s[leadingIndex] == '.'))
            leadingIndex--;
        return Identifiers.FollowsDot(s, index);
    }

    // The word that ends at index ("" if none).
    public static string GetCharBeforeIndex(string s, int index) => index < 0 ? "" : Identifiers.IdentifierBefore(s, index);
}

internal static class JavaSyntaxText
{
    public static bool StartsWith_CaseInsensitive(this string s, int index, string text) => LineText.StartsWithAt(s, index, text, false, false, false);

    public static char CharAt(this string s, int index) => LineText.CharAt(s, index);

    public static string Substring(this string s, int start, int length, string replacement) => LineText.ReplaceAt(s, start, length, replacement);

    public static int IndexOfIfNotPartOfWord(this string s, string word, int start) => LineText.IndexOfWord(s, word, start, true);

    public static string Replace(this string s, string oldText, string newText, bool wholeWord, bool caseSensitive) => LineText.ReplaceText(s, oldText, newText, true, wholeWord, caseSensitive);

    // The first index after index where an identifier starts.
    public static int NonLetterIndex_ToRight(this string s, string wordBefore, int index)
    {
        int i = index + 1;
        while (i < s.Length && !Identifiers.IsIdentifierStart(s[i]))
            i++;
        return i;
    }

    // Whether text stands at index as a whole (qualified) name.
    public static bool FollowedByKeyWord(this string s, int index, string text) => Identifiers.IsStandalone(s, index, text, true);
}

internal static class TextFormatting
{
    public static string LowercaseFirstLetter(string s) => s.Length == 0 ? s : char.ToLower(s[0]) + s.Substring(1);
}

internal static class Defaults
{
    public static bool IsVbKeyword(string word) => Keywords.IsVBKeyword(word);
}
