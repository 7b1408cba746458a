using System;
using System.Collections.Generic;

// The obfuscated names of the LineText and StringUtil operations, one class per obfuscated copy.

internal static class _g2525
{
	public static string _g2568(string s, string oldText, string newText, bool qualified, bool caseSensitive) => LineText.ReplaceWord(s, oldText, newText, qualified, caseSensitive);
	public static string _g2567(string s, string oldText, string newText, bool all, bool wholeWord, bool caseSensitive) => LineText.ReplaceText(s, oldText, newText, all, wholeWord, caseSensitive);
	public static string Copyright_LorriVik_g2566(string s, int start, int length, string text) => LineText.ReplaceAt(s, start, length, text);
	public static bool _g2549(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => LineText.StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool _g2549(string s, int index, char c, bool skipWhitespace) => LineText.StartsWithAt(s, index, c, skipWhitespace);
	public static bool _g2550(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => LineText.EndsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static int _g2572(string s, string word, int start, bool caseSensitive) => LineText.IndexOfWord(s, word, start, caseSensitive);
	public static int Copyright_LorriVik_g2576(string s, string word, int start, bool caseSensitive) => LineText.LastIndexOfWord(s, word, start, caseSensitive);
	public static int Copyright_LorriVik_g2571(string s, string text, int start, bool wordStart, bool caseSensitive) => LineText.IndexOf(s, text, start, wordStart, caseSensitive);
	public static int Copyright_LorriVik_g2571(string s, char c, int start) => LineText.IndexOf(s, c, start);
	public static string[] _g2570(string s, char separator, bool trimParts) => LineText.SplitOutsideBrackets(s, separator, trimParts);
	public static string[] _g2545(string text) => LineText.SplitLines(text);
	public static string _g2543(string line) => LineText.GetIndentation(line);
	public static void _g2574(ref string line) => LineText.NormalizeSpaces(ref line);
	public static char _g2587(string s, int index) => LineText.NextNonSpaceChar(s, index);
	public static char _g2589(string s, int index) => LineText.PreviousNonSpaceChar(s, index);
	public static string _g2595(int count, string text) => LineText.Repeat(count, text);
	public static bool _g2554(string s) => LineText.IsQuotedString(s);
	public static string _g2557(string name) => LineText.pascalCase(name);
	public static bool _g2547(string a, string b) => _g2548(a, b);
	public static bool _g2548(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
}

internal static partial class _g2548
{
	public static string _g2590(string s, string oldText, string newText, bool qualified, bool caseSensitive) => LineText.ReplaceWord(s, oldText, newText, qualified, caseSensitive);
	public static string _g2588(string s, int start, int length, string text) => LineText.ReplaceAt(s, start, length, text);
	public static bool Copyright_LorriVik_g2571(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => LineText.StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool Copyright_LorriVik_g2571(string s, int index, char c, bool skipWhitespace) => LineText.StartsWithAt(s, index, c, skipWhitespace);
	public static int _g2594(string s, string word, int start, bool caseSensitive) => LineText.IndexOfWord(s, word, start, caseSensitive);
	public static int _g2593(string s, string text, int start, bool wordStart, bool caseSensitive) => LineText.IndexOf(s, text, start, wordStart, caseSensitive);
	public static int _g2593(string s, char c, int start) => LineText.IndexOf(s, c, start);
	public static string[] _g2592(string s, char separator, bool trimParts) => LineText.SplitOutsideBrackets(s, separator, trimParts);
	public static char _g2609(string s, int index) => LineText.NextNonSpaceChar(s, index);
	public static char Copyright_LorriVik_g2611(string s, int index) => LineText.PreviousNonSpaceChar(s, index);
}

internal static class _g2493
{
	public static bool _g2497(string s, string text) => StringUtil.StartsWith(s, text);
	public static bool _g2495(string s, char c) => StringUtil.StartsWith(s, c);
	public static bool _g2499(string s, string text) => StringUtil.EndsWith(s, text);
	public static bool Copyright_LorriVik_g2496(string s, char c) => StringUtil.EndsWith(s, c);
	public static int _g2502(string s, string text, int start = 0) => StringUtil.IndexOf(s, text, start);
	public static int _g2504(string s, string text, int start) => StringUtil.LastIndexOf(s, text, start);
	public static string _g2494(string s) => StringUtil.RemoveWhitespace(s);
}

internal static class Copyright_LorriVik_g2516
{
	public static string _g2517(string s) => StringUtil.RemoveWhitespace(s);
	public static bool _g2518(string s, char c) => StringUtil.StartsWith(s, c);
	public static bool _g2519(string s, char c) => StringUtil.EndsWith(s, c);
	public static bool _g2520(string s, string text) => StringUtil.StartsWith(s, text);
	public static bool _g2522(string s, string text) => StringUtil.EndsWith(s, text);
	public static int _g2525(string s, string text, int start = 0) => StringUtil.IndexOf(s, text, start);
	public static int _g2527(string s, string text, int start) => StringUtil.LastIndexOf(s, text, start);
}

internal static class _g2270
{
	public static bool _g2274(string text) => NumberUtil.IsInteger(text);
	public static bool _g2274(string text, out PrimitiveType type) => NumberUtil.IsNumericLiteral(text, out type);
	public static int _g2297(string text) => NumberUtil.ToInteger(text);
}
