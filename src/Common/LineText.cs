using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Searching and replacing in one line of source code: string and char literals are skipped, and "word" matches
/// respect identifier boundaries (a boundary is only checked where the searched text begins or ends with an
/// identifier character, so ".get(" matches after any expression).
/// </summary>
internal static partial class LineText
{
	public static string CurrentIndentation { get; set; } = "";

	public static bool IsIdentifierChar(char c) => Identifiers.IsIdentifierChar(c);

	// literals

	/// <summary>Index of the quote closing the string literal opened at quoteIndex, or -1.</summary>
	public static int FindStringLiteralEnd(string s, int quoteIndex)
	{
		int next = Brackets.SkipLiteral(s, quoteIndex);
		return next - 1 > quoteIndex && s[next - 1] == '"' ? next - 1 : -1;
	}

	/// <summary>Index of the quote closing the char literal opened at quoteIndex, or -1 if no char literal starts there.</summary>
	public static int FindCharLiteralEnd(string s, int quoteIndex)
	{
		int next = Brackets.SkipLiteral(s, quoteIndex);
		return next - 1 > quoteIndex ? next - 1 : -1;
	}

	/// <summary>End of the literal opened at index (its last character), or -1 if no literal starts there.
	/// A literal left open ends with its line, so a stray quote in a comment does not hide the lines below.</summary>
	private static int LiteralEnd(string s, int index)
	{
		if (s[index] != '"' && s[index] != '\'')
			return -1;
		int end = Brackets.SkipLiteral(s, index) - 1;
		int lineEnd = s.IndexOf('\n', index);
		if (lineEnd > -1 && lineEnd < end)
			end = lineEnd - 1;
		return end > index ? end : -1;
	}

	/// <summary>True if index lies inside a string or char literal (the opening quote is outside, the closing quote inside).</summary>
	public static bool IsInsideString(string s, int index) => LiteralAround(s, index) > -1;

	/// <summary>True if index lies inside a string literal, not a char literal.</summary>
	public static bool IsInsideStringLiteral(string s, int index)
	{
		int start = LiteralAround(s, index);
		return start > -1 && s[start] == '"';
	}

	// the opening quote of the literal index lies in, or -1
	private static int LiteralAround(string s, int index)
	{
		for (int i = 0; i < s.Length && i < index; i++)
		{
			int end = LiteralEnd(s, i);
			if (end > -1)
			{
				if (index <= end)
					return i;
				i = end;
			}
		}
		return -1;
	}

	public static bool IsQuotedString(string s)
	{
		return s.Length > 1 && s[0] == '"' && FindStringLiteralEnd(s, 0) == s.Length - 1;
	}

	/// <summary>A Java char literal ('x') or a VB one ("x"c).</summary>
	public static bool IsCharLiteral(string s)
	{
		return s.Length > 2 && (s[0] == '\'' && FindCharLiteralEnd(s, 0) == s.Length - 1 || s[0] == '"' && s[s.Length - 1] == 'c' && FindStringLiteralEnd(s, 0) == s.Length - 2);
	}

	// boundaries and matching

	private static bool WordStartsAt(string s, int index, string text, bool dotIsWordChar)
	{
		if (index == 0 || text.Length == 0 || !IsIdentifierChar(text[0]))
			return true;
		char before = s[index - 1];
		return !IsIdentifierChar(before) && !(dotIsWordChar && before == '.');
	}

	private static bool WordEndsAt(string s, int end, string text)
	{
		return end >= s.Length || text.Length == 0 || !IsIdentifierChar(text[text.Length - 1]) || !IsIdentifierChar(s[end]);
	}

	private static bool TextAt(string s, int index, string text, bool caseSensitive)
	{
		return index >= 0 && index + text.Length <= s.Length
			&& string.Compare(s, index, text, 0, text.Length, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) == 0;
	}

	/// <summary>Forward search outside literals; wordStart requires an identifier boundary before the match,
	/// wholeWord one on both sides, dotIsWordChar treats a preceding '.' as part of the word.</summary>
	private static int Find(string s, string text, int start, bool wordStart, bool wholeWord, bool dotIsWordChar, bool caseSensitive)
	{
		if (start < 0)
			start = 0;
		for (int i = 0; i <= s.Length - text.Length; i++)
		{
			if (i >= start && TextAt(s, i, text, caseSensitive)
				&& (!(wordStart || wholeWord) || WordStartsAt(s, i, text, dotIsWordChar))
				&& (!wholeWord || WordEndsAt(s, i + text.Length, text)))
				return i;
			int end = LiteralEnd(s, i);
			if (end > -1)
				i = end;
		}
		return -1;
	}

	public static int IndexOf(string s, string text, int start, bool wordStart, bool caseSensitive)
	{
		return Find(s, text, start, wordStart, false, false, caseSensitive);
	}

	public static int IndexOf(string s, string text, int start, bool caseSensitive)
	{
		return Find(s, text, start, false, false, false, caseSensitive);
	}

	public static int IndexOf(string s, char c, int start)
	{
		return Find(s, c.ToString(), start, false, false, false, true);
	}

	public static int IndexOfWord(string s, string word, int start, bool caseSensitive)
	{
		return Find(s, word, start, true, true, false, caseSensitive);
	}

	/// <summary>Last match outside literals that ends at or before start (as string.LastIndexOf).</summary>
	private static int FindLast(string s, string text, int start, bool wholeWord, bool caseSensitive)
	{
		int found = -1;
		int index = -1;
		while ((index = Find(s, text, index + 1, wholeWord, wholeWord, false, caseSensitive)) > -1 && index + text.Length - 1 <= start)
			found = index;
		return found;
	}

	public static int LastIndexOf(string s, string text, int start, bool caseSensitive)
	{
		return FindLast(s, text, start, false, caseSensitive);
	}

	public static int LastIndexOf(string s, char c, int start)
	{
		return FindLast(s, c.ToString(), start, false, true);
	}

	public static int LastIndexOfWord(string s, string word, int start, bool caseSensitive)
	{
		return FindLast(s, word, start, true, caseSensitive);
	}

	/// <summary>Number of times c occurs outside literals.</summary>
	public static int Count(string s, char c)
	{
		int count = 0;
		for (int index = -1; (index = IndexOf(s, c, index + 1)) > -1;)
			count++;
		return count;
	}

	/// <summary>True if text starts at index; skipWhitespace ignores whitespace at index and at the start of text.</summary>
	public static bool StartsWithAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive)
	{
		if (skipWhitespace)
		{
			text = text.TrimStart();
			while (index >= 0 && index < s.Length && char.IsWhiteSpace(s[index]))
				index++;
		}
		return TextAt(s, index, text, caseSensitive)
			&& (!wholeWord || WordStartsAt(s, index, text, false) && WordEndsAt(s, index + text.Length, text));
	}

	public static bool StartsWithAt(string s, int index, char c, bool skipWhitespace)
	{
		return StartsWithAt(s, index, c.ToString(), skipWhitespace, false, true);
	}

	/// <summary>True if text ends at index (a negative index counts from the end of s); skipWhitespace ignores
	/// whitespace at index and at the end of text.</summary>
	public static bool EndsWithAt(string s, int index, string text, bool skipWhitespace, bool wholeWord, bool caseSensitive)
	{
		if (index < 0)
			index += s.Length;
		if (skipWhitespace)
		{
			text = text.TrimEnd();
			while (index >= 0 && index < s.Length && char.IsWhiteSpace(s[index]))
				index--;
		}
		int start = index + 1 - text.Length;
		return start >= 0 && index < s.Length && TextAt(s, start, text, caseSensitive)
			&& (!wholeWord || WordStartsAt(s, start, text, false) && WordEndsAt(s, index + 1, text));
	}

	// replacing

	public static string ReplaceAt(string s, int start, int length, string text)
	{
		return s.Substring(0, start) + text + s.Substring(start + length);
	}

	/// <summary>Replaces matches outside literals: every match with all (a match preceded by '.' is then no word
	/// start), else the first (the first-commit callers pass false where the text can stand again later on the line,
	/// as "for" before "format").</summary>
	public static string ReplaceText(string s, string oldText, string newText, bool all, bool wholeWord, bool caseSensitive)
	{
		return Replace(s, oldText, newText, all, wholeWord, caseSensitive, !all);
	}

	/// <summary>Replaces every whole-word match outside literals; with qualified, a match preceded by '.' is not a word start.</summary>
	public static string ReplaceWord(string s, string oldText, string newText, bool qualified, bool caseSensitive)
	{
		return Replace(s, oldText, newText, qualified, true, caseSensitive, false);
	}

	private static string Replace(string s, string oldText, string newText, bool qualified, bool wholeWord, bool caseSensitive, bool firstOnly)
	{
		if (oldText.Length == 0)
			return s;
		for (int index = 0; (index = Find(s, oldText, index, false, wholeWord, qualified, caseSensitive)) > -1; index += newText.Length)
		{
			s = ReplaceAt(s, index, oldText.Length, newText);
			if (firstOnly)
				break;
		}
		return s;
	}

	// splitting

	/// <summary>Splits at separator outside literals, brackets and type arguments; "" gives one empty part.</summary>
	public static string[] SplitOutsideBrackets(string s, char separator, bool trimParts)
	{
		string[] parts = Brackets.SplitOutside(s, separator, true);
		return trimParts ? Array.ConvertAll(parts, part => part.Trim()) : parts;
	}

	public static string[] SplitLines(string text)
	{
		return text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
	}

	// characters around an index

	/// <summary>First non-whitespace character at or after index, or '\0'.</summary>
	public static char NextNonSpaceChar(string s, int index)
	{
		for (int i = Math.Max(index, 0); i < s.Length; i++)
		{
			if (!char.IsWhiteSpace(s[i]))
				return s[i];
		}
		return '\0';
	}

	/// <summary>Last non-whitespace character at or before index, or '\0'.</summary>
	public static char PreviousNonSpaceChar(string s, int index)
	{
		for (int i = Math.Min(index, s.Length - 1); i >= 0; i--)
		{
			if (!char.IsWhiteSpace(s[i]))
				return s[i];
		}
		return '\0';
	}

	public static bool ContainsAnyChar(string s, string chars)
	{
		return s.IndexOfAny(chars.ToCharArray()) > -1;
	}

	// whole lines

	public static string GetIndentation(string line)
	{
		return line.Substring(0, line.Length - line.TrimStart().Length);
	}

	public static string RemoveIndentation(string line, int count)
	{
		int remove = Math.Min(Math.Max(count, 0), GetIndentation(line).Length);
		return line.Substring(remove);
	}

	public static string FinishLine(string line)
	{
		return line.TrimEnd();
	}

	/// <summary>Removes the last occurrence of c.</summary>
	public static string TrimLastChar(string s, char c)
	{
		int index = s.LastIndexOf(c);
		return index == -1 ? s : s.Remove(index, 1);
	}

	/// <summary>Collapses runs of spaces outside literals to one, keeping the indentation.</summary>
	public static void NormalizeSpaces(ref string line)
	{
		string indentation = GetIndentation(line);
		StringBuilder result = new StringBuilder(indentation);
		for (int i = indentation.Length; i < line.Length; i++)
		{
			int end = LiteralEnd(line, i);
			if (end > -1)
			{
				result.Append(line, i, end + 1 - i);
				i = end;
			}
			else if (line[i] != ' ' || result.Length == 0 || result[result.Length - 1] != ' ')
				result.Append(line[i]);
		}
		line = result.ToString();
	}

	/// <summary>The comment lines directly above lines[index], top first, joined by line breaks.</summary>
	public static string GetLeadingComments(List<string> lines, int index)
	{
		int first = index;
		while (first > 0 && IsCommentLine(lines[first - 1]))
			first--;
		return string.Join("\r\n", lines.GetRange(first, index - first));
	}

	private static bool IsCommentLine(string line)
	{
		string trimmed = line.TrimStart();
		return trimmed.StartsWith("//", StringComparison.Ordinal) || trimmed.StartsWith("/*", StringComparison.Ordinal)
			|| trimmed.StartsWith("*", StringComparison.Ordinal) || trimmed.StartsWith("'", StringComparison.Ordinal);
	}

	public static string Repeat(int count, string text)
	{
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < count; i++)
			result.Append(text);
		return result.ToString();
	}

	public static string JoinFrom(List<string> lines, int index)
	{
		return string.Join("\r\n", lines.GetRange(index, lines.Count - index));
	}

	/// <summary>Index of the last c at or before start that is outside brackets and literals, or -1.</summary>
	public static int LastIndexOfOutsideBrackets(string s, char c, int start)
	{
		int length = Math.Min(start + 1, s.Length);
		string[] parts = Brackets.SplitOutside(s.Substring(0, length), c, true);
		return parts.Length == 1 ? -1 : length - parts[parts.Length - 1].Length - 1;
	}

	public static string pascalCase(string name)
	{
		return name.Length == 0 ? name : char.ToUpperInvariant(name[0]) + name.Substring(1);
	}

	public static string SubstringFrom(string s, int index)
	{
		return s.Substring(index);
	}

	public static string TrimStartFrom(string s, int index)
	{
		return s.Substring(index).TrimStart();
	}

	/// <summary>Word positions for a text selection.</summary>
	public static class Words
	{
		/// <summary>The whole-word occurrence of word in code.</summary>
		public static bool FindWordSection(string code, string word, out int start, out int end)
		{
			start = IndexOfWord(code, word, 0, true);
			end = start == -1 ? -1 : start + word.Length;
			return start > -1;
		}

		/// <summary>The first word of code that begins with the letters of prefix.</summary>
		public static bool FindNextWordBeginningWithLetter(string code, string prefix, out int start, out int end)
		{
			start = -1;
			end = -1;
			if (prefix.Length == 0 || !char.IsLetter(prefix[0]))
				return false;
			start = Find(code, prefix, 0, true, false, false, true);
			if (start == -1)
				return false;
			end = start + prefix.Length;
			while (end < code.Length && IsIdentifierChar(code[end]))
				end++;
			return true;
		}
	}
}
