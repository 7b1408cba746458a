// BypassTypeConversion's names for the text helpers it uses on converted output.
internal static class CsharpUtil
{
    public static int _indexOfLeftTextBoundary(string s, string text, int start, bool caseSensitive) => LineText.IndexOf(s, text, start, true, caseSensitive);
    public static char _getCharAtIndex(string s, int index) => LineText.CharAt(s, index);
    // Called with the index just before a namespace: true if the text ending there is e.g. ".DialogResult =".
    public static bool _isSubstringAtIndex(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => LineText.EndsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
    // Meaning of the two flags unclear from the callers (false, true): read as ignoreCase, then a boundary before the match.
    public static int _indexOfNoAlphaNumericUnderscoreOrDash(string s, string text, int start, bool ignoreCase, bool wordStart) => LineText.IndexOf(s, text, start, wordStart, !ignoreCase);
    public static string _remove(string s, int start, int length, string text) => LineText.ReplaceAt(s, start, length, text);
}
