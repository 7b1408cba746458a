global using StringExt = StringUtil;
global using StringExtensions = StringUtil;
global using StringSearch = StringUtil;
global using Ordinal = StringUtil;
global using OrdinalString = StringUtil;
global using ConverterUtil = StringUtil;
global using TextHelper = StringUtil;
global using TextSearch = StringUtil;
global using TextMatch = StringUtil;
global using TextUtils = StringUtil;
global using Strings = StringUtil;
global using CharArray = StringUtil;

using System;
using System.Text;

/// <summary>
/// Plain ordinal (culture-independent, case-sensitive) text tests; the code-aware searches are in LineText.
/// </summary>
internal static partial class StringUtil
{
	public static bool StartsWith(string s, string text)
	{
		return s.StartsWith(text, StringComparison.Ordinal);
	}

	public static bool StartsWith(string s, char c)
	{
		return s.Length > 0 && s[0] == c;
	}

	public static bool EndsWith(string s, string text)
	{
		return s.EndsWith(text, StringComparison.Ordinal);
	}

	public static bool EndsWith(string s, char c)
	{
		return s.Length > 0 && s[s.Length - 1] == c;
	}

	public static int IndexOf(string s, string text, int start = 0)
	{
		return start >= s.Length ? -1 : s.IndexOf(text, Math.Max(start, 0), StringComparison.Ordinal);
	}

	/// <summary>Last match that ends at or before start.</summary>
	public static int LastIndexOf(string s, string text, int start)
	{
		start = Math.Min(start, s.Length - 1);
		return start < 0 ? -1 : s.LastIndexOf(text, start, StringComparison.Ordinal);
	}

	public static int LastIndexOf(string s, string text)
	{
		return LastIndexOf(s, text, s.Length - 1);
	}

	public static string RemoveWhitespace(string s)
	{
		StringBuilder result = new StringBuilder(s.Length);
		foreach (char c in s)
		{
			if (!char.IsWhiteSpace(c))
				result.Append(c);
		}
		return result.ToString();
	}

	public static bool StartsWithText(string s, string text) => StartsWith(s, text);
	public static bool startsWith(string s, string text) => StartsWith(s, text);
	public static bool StartsWithOrdinal(string s, string text) => StartsWith(s, text);
	public static bool StartsWithWord(string s, string text) => StartsWith(s, text);
	public static bool StartsWithChar(string s, char c) => StartsWith(s, c);
	public static bool EndsWithText(string s, string text) => EndsWith(s, text);
	public static bool EndsWithOrdinal(string s, string text) => EndsWith(s, text);
	public static bool EndsWithChar(string s, char c) => EndsWith(s, c);
	public static int IndexOfText(string s, string text, int start = 0) => IndexOf(s, text, start);
	public static int IndexOfOrdinal(string s, string text, int start = 0) => IndexOf(s, text, start);
	public static int IndexOfFrom(string s, string text, int start) => IndexOf(s, text, start);
	public static int IndexOf(string s, string text, int start, bool caseSensitive) => LineText.IndexOf(s, text, start, caseSensitive);
	public static int LastIndexOfText(string s, string text, int start) => LastIndexOf(s, text, start);
	public static int FindExpressionStart(string s, string expression, int end) => LastIndexOf(s, expression, end);
	public static int IndexOfWord(string s, string word, int start) => LineText.IndexOfWord(s, word, start, true);
	public static int indexOfWord(string s, string word, int start) => LineText.IndexOfWord(s, word, start, true);
	public static int LastIndexOfWord(string s, string word, int start) => LineText.LastIndexOfWord(s, word, start, true);
	public static string RemoveWhiteSpace(string s) => RemoveWhitespace(s);
	public static string RemoveSpaces(string s) => RemoveWhitespace(s);
}
