global using InterpolatedStrings = Parsing;
global using VerbatimStrings = Parsing;
using System;
using System.Linq;

// g2981's name for the line-text helpers, and the literal tests it adds.
internal static class Parsing
{
	public static int IndexOfCode(string text, string value, int start, bool wordStart, bool caseSensitive) => LineText.IndexOfCode(text, value, start, wordStart, caseSensitive);
	public static int IndexOfCode(string text, char value, int start) => LineText.IndexOfCode(text, value, start);
	public static int IndexOfWord(string text, string word, int start, bool caseSensitive) => LineText.IndexOfWord(text, word, start, caseSensitive);
	public static bool MatchesAt(string text, int index, string value, bool skipWhitespace, bool wholeWord, bool caseSensitive) => LineText.MatchesAt(text, index, value, skipWhitespace, wholeWord, caseSensitive);
	public static bool MatchesAt(string text, int index, char value, bool skipWhitespace) => LineText.MatchesAt(text, index, value, skipWhitespace);
	public static bool MatchesBefore(string text, int index, string value, bool skipWhitespace, bool wholeWord, bool caseSensitive) => LineText.MatchesBefore(text, index, value, skipWhitespace, wholeWord, caseSensitive);
	public static string[] SplitCode(string text, char separator, bool trimParts) => LineText.SplitCode(text, separator, trimParts);
	public static char NextNonSpace(string text, int index) => LineText.NextNonSpaceChar(text, index);
	public static char PreviousNonSpace(string text, int index) => LineText.PreviousNonSpaceChar(text, index);
	public static string Repeat(int count, string text) => LineText.Repeat(count, text);
	public static bool IsStringLiteral(string text) => LineText.IsQuotedString(text);
	public static bool IsCharLiteral(string text) => LineText.IsCharLiteral(text);
	// $"..." and @"..."
	public static bool IsInterpolatedString(string text) => text.Length > 2 && text[0] == '$' && IsStringLiteral(text.Substring(1));
	public static bool IsVerbatimString(string text) => text.Length > 2 && text[0] == '@' && IsStringLiteral(text.Substring(1));

	public static bool EqualsIgnoreCase(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

	// VB's char literal: "a"c
	public static bool IsCharCodeLiteral(string text) => text.Length > 3 && text[0] == '"' && text[text.Length - 2] == '"' && char.ToLowerInvariant(text[text.Length - 1]) == 'c'
		&& text.Substring(1, text.Length - 3).Replace("\"\"", "\"").Length == 1;

	public static bool IsBooleanLiteral(string text) => EqualsIgnoreCase(text, "true") || EqualsIgnoreCase(text, "false");

	// Only the characters of text that are among chars ("[3][4]", "[]" -> "[][]").
	public static string KeepChars(string text, string chars) => new string(text.Where(c => chars.IndexOf(c) > -1).ToArray());
}
