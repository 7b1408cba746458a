global using BracketKind = BracketType;
global using PairKind = BracketType;
using System;
using System.Collections.Generic;

// Bracket matching over source text: nested pairs of one kind, skipping string and char literals.
// Every index argument is the position of the bracket itself.
internal static class Brackets
{
	public static int FindClosing(string text, int openIndex)
	{
		if (text == null || openIndex < 0 || openIndex >= text.Length)
			return -1;
		char open = text[openIndex];
		if (open == '<')
			return FindClosingAngle(text, openIndex);
		char close = CloseOf(open);
		if (close == '\0')
			return -1;
		int depth = 0;
		for (int i = openIndex; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
				i = SkipLiteral(text, i) - 1;
			else if (c == open)
				depth++;
			else if (c == close && --depth == 0)
				return i;
		}
		return -1;
	}

	public static int FindOpening(string text, int closeIndex)
	{
		if (text == null || closeIndex < 0 || closeIndex >= text.Length)
			return -1;
		char close = text[closeIndex];
		if (close == '>')
			return FindOpeningAngle(text, closeIndex);
		char open = OpenOf(close);
		if (open == '\0')
			return -1;
		bool[] literal = LiteralMask(text, closeIndex);
		int depth = 0;
		for (int i = closeIndex; i >= 0; i--)
		{
			if (literal[i])
				continue;
			if (text[i] == close)
				depth++;
			else if (text[i] == open && --depth == 0)
				return i;
		}
		return -1;
	}

	// Angle brackets pair only around generic type text, so '<' as an operator finds no match.
	public static int FindClosingAngle(string text, int openIndex)
	{
		if (text == null || openIndex < 0 || openIndex >= text.Length || text[openIndex] != '<')
			return -1;
		int depth = 0;
		for (int i = openIndex; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '<')
				depth++;
			else if (c == '>')
			{
				if (--depth == 0)
					return i;
			}
			else if (!IsTypeChar(text, i))
				return -1;
		}
		return -1;
	}

	public static int FindOpeningAngle(string text, int closeIndex)
	{
		if (text == null || closeIndex < 0 || closeIndex >= text.Length || text[closeIndex] != '>')
			return -1;
		int depth = 0;
		for (int i = closeIndex; i >= 0; i--)
		{
			char c = text[i];
			if (c == '>')
				depth++;
			else if (c == '<')
			{
				if (--depth == 0)
					return i;
			}
			else if (!IsTypeChar(text, i))
				return -1;
		}
		return -1;
	}

	public static string GetTextBetween(string text, int openIndex, int closeIndex)
	{
		if (openIndex < 0 || closeIndex <= openIndex)
			return "";
		return text.Substring(openIndex + 1, closeIndex - openIndex - 1);
	}

	public static string GetTextBetween(string text, int openIndex) => GetTextBetween(text, openIndex, FindClosing(text, openIndex));

	// The innermost bracket of the kind that is open before index and still open at it, or -1 (an unpaired '<' is an operator).
	public static int FindEnclosingOpening(string text, int index, BracketType kind)
	{
		char open = OpenOf(kind);
		int found = -1;
		for (int i = 0; i < index && i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
				i = SkipLiteral(text, i) - 1;
			else if (c == open)
			{
				int close = FindClosing(text, i);
				if (close > index || (close == -1 && kind != BracketType.Angle))
					found = i;
				else if (close > -1)
					i = close;
			}
		}
		return found;
	}

	public static bool IsInside(string text, int index, BracketType kind) => FindEnclosingOpening(text, index, kind) > -1;

	public static Stack<BracketType> GetUnclosedBrackets(string text, int length)
	{
		var open = new Stack<BracketType>();
		for (int i = 0; i < length && i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
				i = SkipLiteral(text, i) - 1;
			else if (c == '(')
				open.Push(BracketType.Round);
			else if (c == '[')
				open.Push(BracketType.Square);
			else if (c == '{')
				open.Push(BracketType.Curly);
			else if (open.Count > 0 && c == CloseOf(OpenOf(open.Peek())))
				open.Pop();
		}
		return open;
	}

	// The end of the run of bracket groups ("[2][3]") that starts at openIndex.
	public static int IndexOfCloseBracket(string text, int openIndex)
	{
		int end = FindClosing(text, openIndex);
		while (end > -1)
		{
			int next = SkipSpaces(text, end + 1);
			if (next >= text.Length || text[next] != '[' || FindClosing(text, next) == -1)
				break;
			end = FindClosing(text, next);
		}
		return end;
	}

	// The start of the run of bracket groups that ends at closeIndex ("int[][]" -> index of the first '[').
	public static int IndexOfBracketGroupStart(string text, int closeIndex)
	{
		int start = -1;
		int i = closeIndex;
		while (i >= 0 && text[i] == ']')
		{
			int open = FindOpening(text, i);
			if (open == -1)
				break;
			start = open;
			i = open - 1;
			while (i >= 0 && char.IsWhiteSpace(text[i]))
				i--;
		}
		return start;
	}

	// The end of up to rank index groups ("a[i][j]"); foundRank tells how many were there.
	public static int FindIndexEnd(string text, int openIndex, int rank, out int foundRank)
	{
		foundRank = 0;
		int end = -1;
		for (int i = openIndex; foundRank < rank && i >= 0 && i < text.Length && text[i] == '['; i = SkipSpaces(text, end + 1))
		{
			int close = FindClosing(text, i);
			if (close == -1)
				break;
			end = close;
			foundRank++;
		}
		return end;
	}

	// Splits at each delimiter that stands outside brackets, generic type arguments and literals; blank parts are dropped unless keepEmpty.
	public static string[] SplitOutside(string text, char delimiter, bool keepEmpty)
	{
		var parts = new List<string>();
		int start = 0;
		int depth = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
				i = SkipLiteral(text, i) - 1;
			else if (c == delimiter && depth == 0)
			{
				parts.Add(text.Substring(start, i - start));
				start = i + 1;
			}
			else if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
			else if (c == '<' && FindClosingAngle(text, i) > -1)
				i = FindClosingAngle(text, i);
		}
		parts.Add(text.Substring(start));
		if (!keepEmpty)
			parts.RemoveAll(part => part.Trim().Length == 0);
		return parts.ToArray();
	}

	public static int IndexOfClosing(string text, int openIndex) => FindClosing(text, openIndex);
	public static int MatchingClose(string text, int openIndex) => FindClosing(text, openIndex);
	public static int FindClosingBracket(string text, int openIndex) => FindClosing(text, openIndex);
	public static int FindClosingSquareBracket(string text, int openIndex) => FindClosing(text, openIndex);
	public static int ClosingParen(string text, int openIndex) => FindClosing(text, openIndex);
	public static int IndexOfOpening(string text, int closeIndex) => FindOpening(text, closeIndex);
	public static int MatchingOpen(string text, int closeIndex) => FindOpening(text, closeIndex);
	public static int FindOpeningBracket(string text, int closeIndex) => FindOpening(text, closeIndex);
	public static int FindOpeningSquareBracket(string text, int closeIndex) => FindOpening(text, closeIndex);
	public static int IndexOfCloseAngle(string text, int openIndex) => FindClosingAngle(text, openIndex);
	public static int MatchingCloseAngle(string text, int openIndex) => FindClosingAngle(text, openIndex);
	public static int FindArrayBracketsEnd(string text, int openIndex) => IndexOfCloseBracket(text, openIndex);
	public static int ArrayRankStart(string text, int closeIndex) => IndexOfBracketGroupStart(text, closeIndex);
	public static string Inner(string text, int openIndex, int closeIndex) => GetTextBetween(text, openIndex, closeIndex);
	public static string Inner(string text, int openIndex) => GetTextBetween(text, openIndex);
	public static string InnerRaw(string text, int openIndex, int closeIndex) => GetTextBetween(text, openIndex, closeIndex);
	public static string InnerText(string text, int openIndex) => GetTextBetween(text, openIndex);
	public static string GetInnerText(string text, int openIndex, int closeIndex) => GetTextBetween(text, openIndex, closeIndex);
	public static string GetInnerText(string text, int openIndex) => GetTextBetween(text, openIndex);
	public static string GetContents(string text, int openIndex, int closeIndex) => GetTextBetween(text, openIndex, closeIndex);
	public static string GetContents(string text, int openIndex) => GetTextBetween(text, openIndex);
	public static string GetParenthesizedContents(string text, int openIndex) => GetTextBetween(text, openIndex);
	public static bool IsWithin(string text, int index, BracketType kind) => IsInside(text, index, kind);
	public static bool IsInsidePair(string text, int index, BracketType kind) => IsInside(text, index, kind);
	public static bool IsInsideBrackets(string text, int index, BracketType kind) => IsInside(text, index, kind);

	// The index just past the string or char literal that starts at index (index + 1 when the quote opens none).
	// Strings end at an unescaped quote (a doubled quote, VB's escape, stays inside) or, left open, at the line's end.
	internal static int SkipLiteral(string text, int index)
	{
		if (text[index] == '\'')
		{
			if (index + 2 < text.Length && text[index + 1] != '\\' && text[index + 2] == '\'')
				return index + 3;
			if (index + 1 < text.Length && text[index + 1] == '\\')
			{
				int end = text.IndexOf('\'', index + 3);
				return end == -1 ? index + 1 : end + 1;
			}
			return index + 1;
		}
		for (int i = index + 1; i < text.Length; i++)
		{
			if (text[i] == '\n')
				return i;
			if (text[i] == '\\')
				i++;
			else if (text[i] == '"')
			{
				if (i + 1 < text.Length && text[i + 1] == '"')
					i++;
				else
					return i + 1;
			}
		}
		return text.Length;
	}

	private static bool[] LiteralMask(string text, int lastIndex)
	{
		var mask = new bool[lastIndex + 1];
		for (int i = 0; i <= lastIndex; )
		{
			int next = text[i] == '"' || text[i] == '\'' ? SkipLiteral(text, i) : i + 1;
			if (next > i + 1)
				for (int j = i; j < next && j <= lastIndex; j++)
					mask[j] = true;
			i = next;
		}
		return mask;
	}

	private static int SkipSpaces(string text, int index)
	{
		while (index < text.Length && char.IsWhiteSpace(text[index]))
			index++;
		return index;
	}

	private static bool IsTypeChar(char c) => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c) || "_$.,?[]".IndexOf(c) > -1;

	// a single '&' joins the bounds of a type parameter ("T extends A & B"); "&&" is the operator
	private static bool IsTypeChar(string text, int i) =>
		IsTypeChar(text[i]) || text[i] == '&' && (i == 0 || text[i - 1] != '&') && (i + 1 == text.Length || text[i + 1] != '&');

	private static char CloseOf(char open) => open switch { '(' => ')', '[' => ']', '{' => '}', '<' => '>', _ => '\0' };

	private static char OpenOf(char close) => close switch { ')' => '(', ']' => '[', '}' => '{', '>' => '<', _ => '\0' };

	private static char OpenOf(BracketType kind) => kind switch { BracketType.Round => '(', BracketType.Square => '[', BracketType.Curly => '{', BracketType.Angle => '<', _ => '\0' };
}

internal static class BracketHelper
{
	public static int FindClosingBracket(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static int IndexOfClosingParenthesis(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static int FindOpeningBracket(string text, int closeIndex) => Brackets.FindOpening(text, closeIndex);
	public static int FindMatchingOpenParen(string text, int closeIndex) => Brackets.FindOpening(text, closeIndex);
	public static string GetTextBetween(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
	public static string GetTextInside(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
	public static string GetParameterText(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
}

internal static class Parentheses
{
	public static int FindClosing(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static int FindOpening(string text, int closeIndex) => Brackets.FindOpening(text, closeIndex);
	public static string GetContents(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
	public static string GetContents(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
	public static string GetInnerText(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
}

internal static class ParenUtility
{
	public static int positionOfClosingParen(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static string getArguments(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
	public static string getArguments(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
}

// The obfuscated builds' copies of Brackets (A: _g153, B: Copyright_LorriVik_g136).
internal static class _g153
{
	public static string _g158(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
	public static string _g159(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
	public static string _g159(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
	public static int Copyright_LorriVik_g161(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static int Copyright_LorriVik_g166(string text, int closeIndex) => Brackets.FindOpening(text, closeIndex);
	public static bool _g172(string text, int index, BracketType kind) => Brackets.IsInside(text, index, kind);
	public static int _g183(string text, int openIndex) => Brackets.FindClosingAngle(text, openIndex);
}

internal static class Copyright_LorriVik_g136
{
	public static string Copyright_LorriVik_g141(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
	public static string _g142(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
	public static string _g142(string text, int openIndex) => Brackets.GetTextBetween(text, openIndex);
	public static int _g144(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static int _g149(string text, int closeIndex) => Brackets.FindOpening(text, closeIndex);
	public static bool _g155(string text, int index, BracketType kind) => Brackets.IsInside(text, index, kind);
	public static int _g164(string text, int openIndex) => Brackets.IndexOfCloseBracket(text, openIndex);
	public static int Copyright_LorriVik_g166(string text, int openIndex) => Brackets.FindClosingAngle(text, openIndex);
}
