global using CodeText = LineText;
global using MaskedStringUtil = LineText;
global using StringHelper = LineText;
global using StringFunctions = LineText;
global using JavaSource = LineText;
global using StringParser = LineText;
global using StringSupport = LineText;
global using StringUtilities = LineText;
global using extStr = LineText;
global using CodeSearch = LineText;

using System;
using System.Collections.Generic;

/// <summary>
/// The other names the converter's files use for the LineText operations.
/// </summary>
internal static partial class LineText
{
	// StartsWithAt: text at index (skipWhitespace, wholeWord, caseSensitive)
	public static bool StartsWith(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool StartsWith(string s, int index, char c, bool skipWhitespace) => StartsWithAt(s, index, c, skipWhitespace);
	public static bool MatchesAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool MatchesAt(string s, int index, char c, bool skipWhitespace) => StartsWithAt(s, index, c, skipWhitespace);
	public static bool NextNonWhiteSpaceStartsWith(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool NextNonWhiteSpaceStartsWith(string s, int index, char c, bool skipWhitespace) => StartsWithAt(s, index, c, skipWhitespace);
	public static bool FollowedBy(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool FollowedBy(string s, int index, char c, bool skipWhitespace) => StartsWithAt(s, index, c, skipWhitespace);
	public static bool IsIdentifierAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool IsWordAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool ContainsAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool startsWithAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool wordAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => StartsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);

	// EndsWithAt: text ending at index
	public static bool MatchesBefore(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => EndsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool PrecededBy(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => EndsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);
	public static bool EqualsIgnoreCaseInNeighborhood(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive) => EndsWithAt(s, index, text, skipWhitespace, wholeWord, caseSensitive);

	// IndexOf outside literals
	public static int IndexOfOutsideStrings(string s, string text, int start, bool wordStart, bool caseSensitive) => IndexOf(s, text, start, wordStart, caseSensitive);
	public static int IndexOfOutsideStrings(string s, char c, int start) => IndexOf(s, c, start);
	public static int IndexOfCode(string s, string text, int start, bool wordStart, bool caseSensitive) => IndexOf(s, text, start, wordStart, caseSensitive);
	public static int IndexOfCode(string s, char c, int start) => IndexOf(s, c, start);
	public static int IndexOfInQuotableLine(string s, string text, int start, bool wordStart, bool caseSensitive) => IndexOf(s, text, start, wordStart, caseSensitive);
	public static int IndexOfInQuotableLine(string s, char c, int start) => IndexOf(s, c, start);
	public static int FindIdentifier(string s, string text, int start, bool wordStart, bool caseSensitive) => IndexOf(s, text, start, wordStart, caseSensitive);
	public static int indexOf(string s, string text, int start, bool caseSensitive) => IndexOf(s, text, start, caseSensitive);
	public static int indexOfProcessed(string s, string text, int start, bool caseSensitive) => IndexOf(s, text, start, caseSensitive);
	public static int LastIndexOf(string s, string text, int start) => LastIndexOf(s, text, start, true);
	public static int CountCode(string s, char c) => Count(s, c);
	public static int CountChar(string s, char c) => Count(s, c);

	// whole words
	public static int IndexOfWordInCodeLine(string s, string word, int start, bool caseSensitive) => IndexOfWord(s, word, start, caseSensitive);
	public static int FindMethodGroup(string s, string word, int start, bool caseSensitive) => IndexOfWord(s, word, start, caseSensitive);
	public static int FindWordBefore(string s, string word, int start, bool caseSensitive) => LastIndexOfWord(s, word, start, caseSensitive);

	// replacing
	public static string ReplaceRange(string s, int start, int length, string text) => ReplaceAt(s, start, length, text);
	public static string ReplaceSubstring(string s, int start, int length, string text) => ReplaceAt(s, start, length, text);
	public static string ReplaceTextAtPosition(string s, int start, int length, string text) => ReplaceAt(s, start, length, text);
	public static string ReplaceAtDesignatedPos(string s, int start, int length, string text) => ReplaceAt(s, start, length, text);
	public static string stringInsert(string s, int start, int length, string text) => ReplaceAt(s, start, length, text);
	public static string Replace(string s, int start, int length, string text) => ReplaceAt(s, start, length, text);
	public static string replace(string s, int start, int length, string text) => ReplaceAt(s, start, length, text);
	public static string Replace(string s, string oldText, string newText, bool qualified, bool caseSensitive) => ReplaceWord(s, oldText, newText, qualified, caseSensitive);
	public static string replace(string s, string oldText, string newText, bool qualified, bool caseSensitive) => ReplaceWord(s, oldText, newText, qualified, caseSensitive);
	public static string ReplaceExpression(string s, string oldText, string newText, bool qualified, bool caseSensitive) => ReplaceWord(s, oldText, newText, qualified, caseSensitive);
	public static string ReplaceWholeWord(string s, string oldText, string newText, bool qualified, bool caseSensitive) => ReplaceWord(s, oldText, newText, qualified, caseSensitive);
	public static string ReplaceWordsInLine(string s, string oldText, string newText, bool qualified, bool caseSensitive) => ReplaceWord(s, oldText, newText, qualified, caseSensitive);
	public static string Replace(string s, string oldText, string newText, bool all, bool wholeWord, bool caseSensitive) => ReplaceText(s, oldText, newText, all, wholeWord, caseSensitive);
	public static string ReplaceCode(string s, string oldText, string newText, bool all, bool wholeWord, bool caseSensitive) => ReplaceText(s, oldText, newText, all, wholeWord, caseSensitive);
	public static string ReplaceAll(string s, string oldText, string newText, bool all, bool wholeWord, bool caseSensitive) => ReplaceText(s, oldText, newText, all, wholeWord, caseSensitive);
	public static string ReplaceKeyword(string s, string oldText, string newText, bool all, bool wholeWord, bool caseSensitive) => ReplaceText(s, oldText, newText, all, wholeWord, caseSensitive);
	public static string ReplaceInCodeLine(string s, string oldText, string newText, bool all, bool wholeWord, bool caseSensitive) => ReplaceText(s, oldText, newText, all, wholeWord, caseSensitive);
	public static string RemoveLast(string s, char c) => TrimLastChar(s, c);

	// splitting
	public static string[] SplitTopLevel(string s, char separator, bool trimParts) => SplitOutsideBrackets(s, separator, trimParts);
	public static string[] SplitCode(string s, char separator, bool trimParts) => SplitOutsideBrackets(s, separator, trimParts);
	public static string[] SplitAtTopLevel(string s, char separator, bool trimParts) => SplitOutsideBrackets(s, separator, trimParts);
	public static string[] SplitOnOutsideCharWhileIgnoringCharInQuotesAndParens(string s, char separator, bool trimParts) => SplitOutsideBrackets(s, separator, trimParts);
	public static string[] Split(string s, char separator, bool trimParts) => SplitOutsideBrackets(s, separator, trimParts);
	public static string[] split(string s, char separator, bool trimParts) => SplitOutsideBrackets(s, separator, trimParts);

	// characters around an index
	public static char CharAt(string s, int index) => NextNonSpaceChar(s, index);
	public static char CharAfter(string s, int index) => NextNonSpaceChar(s, index);
	public static char NextChar(string s, int index) => NextNonSpaceChar(s, index);
	public static char NextNonBlankChar(string s, int index) => NextNonSpaceChar(s, index);
	public static char NextNonWhitespaceChar(string s, int index) => NextNonSpaceChar(s, index);
	public static char NextNonWhiteSpaceChar(string s, int index) => NextNonSpaceChar(s, index);
	public static char GetNextNonWhiteSpaceChar(string s, int index) => NextNonSpaceChar(s, index);
	public static char firstCharacterFrom(string s, int index) => NextNonSpaceChar(s, index);
	public static char CharBefore(string s, int index) => PreviousNonSpaceChar(s, index);
	public static char PreviousChar(string s, int index) => PreviousNonSpaceChar(s, index);
	public static char previousChar(string s, int index) => PreviousNonSpaceChar(s, index);

	// literals
	public static int EndOfStringLiteral(string s, int quoteIndex) => FindStringLiteralEnd(s, quoteIndex);
	public static bool isQuotedString(string s) => IsQuotedString(s);

	// lines
	public static string Indentation(string line) => GetIndentation(line);
	public static string GetLeadingWhitespace(string line) => GetIndentation(line);
	public static string GetLineIndent(string line) => GetIndentation(line);
	public static string leadingWhitespace(string line) => GetIndentation(line);
	public static void TidySpaces(ref string line) => NormalizeSpaces(ref line);
	public static void RemoveDoubleSpaces(ref string line) => NormalizeSpaces(ref line);
	public static bool EndsWith(string s, char c) => StringUtil.EndsWith(s, c);
}
