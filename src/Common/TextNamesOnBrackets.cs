// The string-helper names whose work is bracket matching or identifier reading: they forward to Brackets and Identifiers.

internal static partial class StringUtil
{
	public static int IndexOfEndOfBracketSection(string s, int openIndex) => Brackets.MatchingClose(s, openIndex);
	public static int IndexOfStartOfBracketSection(string s, int closeIndex) => Brackets.MatchingOpen(s, closeIndex);
	public static int IndexOfEndOfBracketGroup(string s, int openIndex) => Brackets.FindArrayBracketsEnd(s, openIndex);
	public static int IndexOfEnclosingBracket(string s, int index, BracketKind kind) => Brackets.FindEnclosingOpening(s, index, kind);
	public static int EnclosingBracketStart(string s, int index) => Brackets.FindEnclosingOpening(s, index, BracketKind.Round);
	public static bool IsInsideBrackets(string s, int index, BracketKind kind) => Brackets.IsInsideBrackets(s, index, kind);
	public static string StringContentsInBrackets(string s, int openIndex) => Brackets.Inner(s, openIndex);
	public static string StringContentsInBrackets(string s, int openIndex, int closeIndex) => Brackets.Inner(s, openIndex, closeIndex);
	public static string TrimmedContentsInBrackets(string s, int openIndex, int closeIndex) => Brackets.Inner(s, openIndex, closeIndex).Trim();
}

internal static partial class CharHelper
{
	public static string GetWordAt(string s, int index) => Identifiers.ReadIdentifier(s, index);
}

internal static class WordUtil
{
	public static string GetNameOnRight(string s, int index) => Identifiers.ReadIdentifier(s, index);
	public static string GetWordOnRight(string s, int index) => Identifiers.ReadIdentifier(s, index);
	public static string GetWordOnLeft(string s, int index) => Identifiers.ReadIdentifierBackward(s, index);
}
