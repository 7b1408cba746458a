global using ExpressionOptions = OperandOptions;
global using ExpressionBoundary = OperandOptions;
using System;
using System.Collections.Generic;
using System.Linq;

internal enum OperandOptions
{
	// the operand of a binary operator: reading backwards, a unary operator before it belongs to it (unary binds tighter)
	None,
	// the operand of a unary operator: without one
	UnaryOps
}

// Operands and operators around a position in a line. "Before index" ends at index - 1, "after index" starts at index + 1.
internal static class ExpressionParser
{
	private static readonly string[] WordOperators = { "AndAlso", "OrElse", "And", "Or", "Xor", "Mod", "IsNot", "Is", "Like", "instanceof" };

	public static bool IsNullOrNothing(string text) => text.Trim() == "null" || string.Equals(text.Trim(), "Nothing", StringComparison.OrdinalIgnoreCase);

	public static string GetOperandBefore(string text, int index, OperandOptions options)
	{
		int end = SkipSpacesBack(text, index - 1);
		int start = end + 1;
		for (int i = end; i >= 0; )
		{
			char c = text[i];
			int pieceStart;
			if (c == ')' || c == ']')
				pieceStart = Brackets.FindOpening(text, i);
			else if (c == '"' || c == '\'')
				pieceStart = LiteralStart(text, i);
			else if (c == '>' && Brackets.FindOpeningAngle(text, i) > 0 && Identifiers.IsIdentifierChar(text[Brackets.FindOpeningAngle(text, i) - 1]))
				pieceStart = Brackets.FindOpeningAngle(text, i);
			else if (Identifiers.IsIdentifierChar(c) || c == '.')
				pieceStart = i;
			else
				break;
			if (pieceStart == -1)
				break;
			start = pieceStart;
			// white space joins pieces only around a dot and after "new"
			int previous = SkipSpacesBack(text, pieceStart - 1);
			if (previous < pieceStart - 1 && c != '.' && (previous < 0 || text[previous] != '.') && Identifiers.IdentifierBefore(text, previous) != KeywordText.New
				&& !((c == ')' || c == ']') && IsNameEnd(text, previous)))
				break;
			i = previous;
		}
		if (options == OperandOptions.None && start <= end)
		{
			int previous = SkipSpacesBack(text, start - 1);
			if (previous >= 0 && "!-~".IndexOf(text[previous]) > -1)
			{
				int before = SkipSpacesBack(text, previous - 1);
				if (before < 0 || !(Identifiers.IsIdentifierChar(text[before]) || ")]\"'".IndexOf(text[before]) > -1))
					start = previous;
			}
		}
		return start > end ? "" : text.Substring(start, end + 1 - start);
	}

	public static string GetOperandAfter(string text, int index, OperandOptions options)
	{
		int start = SkipSpaces(text, index + 1);
		int i = start;
		// a VB lambda ("Function(a, b) a.CompareTo(b)") runs to the end of its list or line
		string word = Identifiers.IdentifierAt(text, start);
		if ((word == VbKeywords.Function || word == VbKeywords.Sub) && SkipSpaces(text, start + word.Length) < text.Length && text[SkipSpaces(text, start + word.Length)] == '(')
		{
			while (i < text.Length && ",)]}".IndexOf(text[i]) == -1)
			{
				int next = "([{".IndexOf(text[i]) > -1 ? Brackets.FindClosing(text, i) + 1 : text[i] == '"' ? Brackets.SkipLiteral(text, i) : i + 1;
				i = next > i ? next : text.Length;
			}
			return text.Substring(start, i - start).TrimEnd();
		}
		while (i < text.Length && "!-~+".IndexOf(text[i]) > -1)
			i++;
		int end = i;
		while (i < text.Length)
		{
			char c = text[i];
			int pieceEnd;
			if (c == '(' || c == '[' || c == '{')
				pieceEnd = Brackets.FindClosing(text, i) + 1;
			else if (c == '"' || c == '\'')
				pieceEnd = Brackets.SkipLiteral(text, i) > i + 1 ? Brackets.SkipLiteral(text, i) : 0;
			else if (c == '<' && i > start && (Identifiers.IsIdentifierChar(text[i - 1]) || text[i - 1] == '.'))
				pieceEnd = Brackets.FindClosingAngle(text, i) + 1;
			else if (Identifiers.IsIdentifierChar(c) || c == '.')
				pieceEnd = i + 1;
			else
				break;
			if (pieceEnd == 0)
				break;
			end = pieceEnd;
			int following = SkipSpaces(text, pieceEnd);
			if (following > pieceEnd && c != '.' && (following >= text.Length || text[following] != '.') && text.Substring(start, pieceEnd - start) != KeywordText.New
				&& !(following < text.Length && (text[following] == '(' || text[following] == '[') && IsNameEnd(text, pieceEnd - 1)))
				break;
			i = following;
		}
		return text.Substring(start, end - start);
	}

	public static string GetPrecedingExpression(string text, int index, OperandOptions options) => GetOperandBefore(text, index, options);

	// The qualifier in front of the member that starts at memberStart ("a.b" for "a.b.c"), or "".
	public static string GetQualifier(string text, int memberStart)
	{
		int dot = memberStart - 1;
		while (dot >= 0 && char.IsWhiteSpace(text[dot]))
			dot--;
		return dot >= 0 && text[dot] == '.' ? GetOperandBefore(text, dot, OperandOptions.UnaryOps).Trim() : "";
	}

	public static string GetFollowingOperator(string text, int index, out bool isAssignment)
	{
		int i = index;
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		int start = i;
		while (i < text.Length && i - start < 3 && "=!<>+-*/%&|^".IndexOf(text[i]) > -1)
			i++;
		string op = text.Substring(start, i - start);
		if (op.Length == 0)
			op = WordOperators.FirstOrDefault(word => Identifiers.IsStandalone(text, start, word, true)) ?? "";
		isAssignment = op.EndsWith("=") && op != "==" && op != "!=" && op != "<=" && op != ">=";
		return op;
	}

	// Splits "c ? a : b" at its own '?' and ':' (not those of nested conditionals, brackets or literals); a closing bracket of an enclosing pair ends it.
	public static bool TrySplitTernary(string text, out int truePartIndex, out string truePart, out int falsePartIndex, out string falsePart)
	{
		truePartIndex = falsePartIndex = -1;
		truePart = falsePart = "";
		int question = -1;
		int nested = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
				i = Brackets.SkipLiteral(text, i) - 1;
			else if (c == '(' || c == '[' || c == '{')
			{
				int close = Brackets.FindClosing(text, i);
				if (close == -1)
					return false;
				i = close;
			}
			else if (c == ')' || c == ']' || c == '}')
				return false;
			else if (c == '?' && (i + 1 >= text.Length || (text[i + 1] != '.' && text[i + 1] != '?')) && (i == 0 || text[i - 1] != '<'))
			{
				if (question == -1)
					question = i;
				else
					nested++;
			}
			else if (c == ':' && question > -1 && (i + 1 >= text.Length || text[i + 1] != ':') && (i == 0 || text[i - 1] != ':'))
			{
				if (nested > 0)
				{
					nested--;
					continue;
				}
				truePartIndex = question + 1;
				truePart = text.Substring(truePartIndex, i - truePartIndex);
				falsePartIndex = i + 1;
				falsePart = text.Substring(falsePartIndex);
				return true;
			}
		}
		return false;
	}

	// Whether the text is more than one operand, so that a member access needs it in parentheses.
	public static bool NeedsParentheses(string text) => GetOperandAfter(text, -1, OperandOptions.None) != text.Trim();

	// "Map<K, V>[]" -> "Map", "<K, V>", "[]" (VB "Dictionary(Of K, V)()" likewise).
	public static void SplitType(string text, out string typeName, out string typeArguments, out string arraySuffix)
	{
		typeName = text.Trim();
		typeArguments = arraySuffix = "";
		while (typeName.EndsWith("]") || typeName.EndsWith(")"))
		{
			int open = Brackets.FindOpening(typeName, typeName.Length - 1);
			if (open < 1 || typeName.Substring(open).StartsWith("(Of ", StringComparison.OrdinalIgnoreCase))
				break;
			arraySuffix = typeName.Substring(open) + arraySuffix;
			typeName = typeName.Substring(0, open).TrimEnd();
		}
		int start = typeName.IndexOf('<');
		if (start == -1)
			start = typeName.IndexOf("(Of ", StringComparison.OrdinalIgnoreCase);
		int close = Brackets.FindClosing(typeName, start);
		if (close > -1)
		{
			typeArguments = typeName.Substring(start, close + 1 - start);
			typeName = typeName.Substring(0, start).TrimEnd();
		}
	}

	// The '(' of the argument list after the member name at index, with the text inside it; -1 if no call follows.
	public static int FindArgumentList(string text, int index, string memberName, out string arguments)
	{
		arguments = "";
		int name = text.IndexOf(memberName, Math.Max(index, 0), StringComparison.Ordinal);
		if (name == -1)
			return -1;
		int open = SkipSpaces(text, name + memberName.Length);
		if (open >= text.Length || text[open] != '(')
			return -1;
		arguments = Brackets.GetTextBetween(text, open);
		return open;
	}

	// Whether a name that is no keyword stands before index, so that a bracket group at index belongs to it.
	internal static bool IsNameBefore(string text, int index) => IsNameEnd(text, SkipSpacesBack(text, index - 1));

	// Whether a name that is no keyword ends at index, so that a bracket group after it belongs to it ("foo (x)").
	private static bool IsNameEnd(string text, int index)
	{
		string name = Identifiers.IdentifierBefore(text, index);
		return index >= 0 && Identifiers.IsIdentifierChar(text[index]) && name.Length > 0 && !Keywords.IsKeyword(name) && !Keywords.IsVBKeyword(name);
	}

	// The opening quote of the literal that closes at index, or -1.
	private static int LiteralStart(string text, int index)
	{
		for (int i = index - 1; i >= 0; i--)
			if (text[i] == text[index] && (i == 0 || text[i - 1] != '\\'))
				return i;
		return -1;
	}

	private static int SkipSpaces(string text, int index)
	{
		while (index < text.Length && char.IsWhiteSpace(text[index]))
			index++;
		return index;
	}

	private static int SkipSpacesBack(string text, int index)
	{
		while (index >= 0 && char.IsWhiteSpace(text[index]))
			index--;
		return index;
	}
}

// The obfuscated build's copy of ExpressionParser.
internal static partial class _g2695
{
	public static int _g2734(string text, int index, string memberName, out string arguments) => ExpressionParser.FindArgumentList(text, index, memberName, out arguments);
	public static void Copyright_LorriVik_g2736(string text, out string typeName, out string typeArguments, out string arraySuffix) => ExpressionParser.SplitType(text, out typeName, out typeArguments, out arraySuffix);
	public static string _g2760(string text, int index, OperandOptions options) => ExpressionParser.GetOperandBefore(text, index, options);
	public static string Copyright_LorriVik_g2761(string text, int index, OperandOptions options) => ExpressionParser.GetOperandAfter(text, index, options);
	public static bool _g2770(string text) => ExpressionParser.NeedsParentheses(text);
	public static string _g2785(string text, int memberStart) => ExpressionParser.GetQualifier(text, memberStart);
}

internal static class ParseUtil
{
	// The letter of the escape sequence for a \uXXXX code ("000A" -> 'n'), or '\0' if it has none.
	public static char GetEscapeLetter(string hexDigits)
	{
		switch (hexDigits.ToUpperInvariant())
		{
			case "0000": return '0';
			case "0008": return 'b';
			case "0009": return 't';
			case "000A": return 'n';
			case "000C": return 'f';
			case "000D": return 'r';
			case "0022": return '"';
			case "0027": return '\'';
			case "005C": return '\\';
			default: return '\0';
		}
	}

	// A cast "(Type) operand" at the '(' at openIndex; castExpression is the text after the ')' up to the operand's end.
	public static bool TryParseCast(ref string line, int openIndex, out int closeIndex, out string castType, out string castExpression)
	{
		castType = castExpression = "";
		closeIndex = Brackets.FindClosing(line, openIndex);
		if (closeIndex == -1 || ExpressionParser.IsNameBefore(line, openIndex))
			return false;
		// the parameters of a VB lambda ("Function(s) !s.isEmpty()") or the argument of a conversion function ("CLng(x)"), no cast
		string wordBefore = Identifiers.IdentifierBefore(line, openIndex - 1);
		if (wordBefore == VbKeywords.Function || wordBefore == VbKeywords.Sub || VbBlockHelper.IsConversionFunction(wordBefore))
			return false;
		string type = line.Substring(openIndex + 1, closeIndex - openIndex - 1).Trim();
		ExpressionParser.SplitType(type, out string typeName, out _, out _);
		if (!Identifiers.IsQualifiedName(typeName))
			return false;
		int operandStart = closeIndex + 1;
		while (operandStart < line.Length && char.IsWhiteSpace(line[operandStart]))
			operandStart++;
		// after a cast to a reference type, '+' and '-' are binary operators
		// "(x).member" is a member access on a parenthesized expression, "(x) IsNot y" an operand of a word operator: no cast
		if (operandStart >= line.Length || line[operandStart] == '.' || (!Keywords.IsKeyword(typeName) && "+-".IndexOf(line[operandStart]) > -1)
			|| char.IsLetter(ExpressionParser.GetFollowingOperator(line, operandStart, out _).FirstOrDefault()))
			return false;
		string operand = ExpressionParser.GetOperandAfter(line, closeIndex, OperandOptions.None);
		if (operand.Length == 0)
			return false;
		castType = type;
		castExpression = line.Substring(closeIndex + 1, operandStart + operand.Length - closeIndex - 1);
		return true;
	}

	// The first line of the brace block that closes on endLine.
	public static int FindBlockStart(List<string> lines, int endLine)
	{
		int depth = 0;
		for (int i = endLine; i >= 0; i--)
		{
			string line = lines[i];
			for (int c = 0; c < line.Length; c++)
			{
				if (line[c] == '"' || line[c] == '\'')
					c = Brackets.SkipLiteral(line, c) - 1;
				else if (line[c] == '}')
					depth++;
				else if (line[c] == '{')
					depth--;
			}
			if (depth <= 0)
				return i;
		}
		return -1;
	}
}
