global using NumberHelper = NumberUtil;
global using NumericLiterals = NumberUtil;

using System;
using System.Globalization;

internal static class NumberUtil
{
	public static bool IsInteger(string text)
	{
		return int.TryParse(text.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _);
	}

	public static int ToInteger(string text)
	{
		return int.Parse(text.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
	}

	public const string HexDigits = "0123456789abcdefABCDEF";

	public static bool IsOctalDigit(char c)
	{
		return c >= '0' && c <= '7';
	}

	/// <summary>The octal digits of an escape such as \101 starting at start (at most three).</summary>
	public static string ReadOctalDigits(string text, int start)
	{
		int end = start;
		while (end < text.Length && end - start < 3 && IsOctalDigit(text[end]))
			end++;
		return text.Substring(start, end - start);
	}

	private static bool AllDigits(string text, int start, string digits)
	{
		text = text.TrimEnd('L', 'l');
		if (start >= text.Length)
			return false;
		for (int i = start; i < text.Length; i++)
		{
			if (digits.IndexOf(text[i]) == -1 && text[i] != '_')
				return false;
		}
		return true;
	}

	public static bool IsIntegerLiteral(string text) => AllDigits(text, 0, "0123456789");
	public static bool IsHexLiteral(string text) => StartsWithPrefix(text, "0x", "&H") && AllDigits(text, 2, HexDigits);
	public static bool IsBinaryLiteral(string text) => StartsWithPrefix(text, "0b", "&B") && AllDigits(text, 2, "01");

	public static bool IsOctalLiteral(string text)
	{
		return StartsWithPrefix(text, "&O", "&O") ? AllDigits(text, 2, "01234567") : text.Length > 1 && text[0] == '0' && AllDigits(text, 1, "01234567");
	}

	private static bool StartsWithPrefix(string text, string javaPrefix, string vbPrefix)
	{
		return text.StartsWith(javaPrefix, System.StringComparison.OrdinalIgnoreCase) || text.StartsWith(vbPrefix, System.StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>Length of the hex literal at the start of text: its prefix (0x or &amp;H) and digits.</summary>
	public static int HexLiteralLength(string text)
	{
		int length = 2;
		while (length < text.Length && HexDigits.IndexOf(text[length]) > -1)
			length++;
		return length;
	}

	// The Parse methods give 0 for a literal that does not fit the type (TypeInference widens by comparing them).
	public static int ParseInt(string literal)
	{
		string digits = literal.Replace("_", "");
		NumberStyles style = IntegerStyle(ref digits);
		int.TryParse(digits, style, CultureInfo.InvariantCulture, out int value);
		return value;
	}

	public static long ParseLong(string literal)
	{
		string digits = literal.TrimEnd('L', 'l').Replace("_", "");
		NumberStyles style = IntegerStyle(ref digits);
		long.TryParse(digits, style, CultureInfo.InvariantCulture, out long value);
		return value;
	}

	public static ulong ParseUnsignedLong(string literal)
	{
		string digits = literal.TrimEnd('L', 'l', 'U', 'u').Replace("_", "");
		NumberStyles style = IntegerStyle(ref digits);
		ulong.TryParse(digits, style, CultureInfo.InvariantCulture, out ulong value);
		return value;
	}

	// a hex literal loses its prefix and is read as hex digits
	private static NumberStyles IntegerStyle(ref string digits)
	{
		if (!IsHexLiteral(digits))
			return NumberStyles.AllowLeadingSign;
		digits = digits.Substring(2);
		return NumberStyles.AllowHexSpecifier;
	}

	public static double ParseDouble(string literal)
	{
		double.TryParse(literal.TrimEnd('D', 'd', 'F', 'f').Replace("_", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
		return value;
	}

	/// <summary>True for a decimal literal with a fraction, an exponent or a float/double suffix (not hex).</summary>
	public static bool IsFloatingPointLiteral(string literal) =>
		IsNumericLiteral(literal, out PrimitiveType type) && (type == PrimitiveType.Float || type == PrimitiveType.Double);

	/// <summary>The type of a hex literal ("0x" and digits) under C#'s rules; overflow if it does not fit 64 bits.</summary>
	public static PrimitiveType GetHexLiteralType(string literal, out bool overflow)
	{
		overflow = !ulong.TryParse(literal.Substring(2).TrimEnd('L', 'l', 'U', 'u').Replace("_", ""), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out ulong value);
		if (overflow)
			return PrimitiveType.None;
		if (value <= int.MaxValue)
			return PrimitiveType.Int;
		if (value <= uint.MaxValue)
			return PrimitiveType.UnsignedInt;
		return value <= long.MaxValue ? PrimitiveType.Long : PrimitiveType.UnsignedLong;
	}

	/// <summary>A numeric literal with an optional sign ("-1", "+2.5f").</summary>
	public static bool IsNumericExpression(string expression, out PrimitiveType type) => IsNumericLiteral(expression.Trim().TrimStart('-', '+').TrimStart(), out type);

	/// <summary>True if text is one numeric literal; type is its type from the suffix and value.</summary>
	public static bool IsNumericLiteral(string text, out PrimitiveType type)
	{
		type = PrimitiveType.None;
		string digits = text.Replace("_", "");
		string suffix = "";
		while (digits.Length > 1 && "lLuUfFdDmM".IndexOf(digits[digits.Length - 1]) > -1 && (!IsHexLiteral(digits) || "lLuU".IndexOf(digits[digits.Length - 1]) > -1))
		{
			suffix = char.ToUpperInvariant(digits[digits.Length - 1]) + suffix;
			digits = digits.Substring(0, digits.Length - 1);
		}
		if (IsHexLiteral(digits))
		{
			type = GetHexLiteralType(digits, out bool overflow);
			if (overflow)
				return false;
		}
		else if (long.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out long value))
			type = value <= int.MaxValue ? PrimitiveType.Int : PrimitiveType.Long;
		else if (double.TryParse(digits, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out _))
			type = PrimitiveType.Double;
		else
			return false;
		switch (suffix)
		{
			case "": return true;
			case "L": type = PrimitiveType.Long; return true;
			case "U": type = PrimitiveType.UnsignedInt; return true;
			case "UL": case "LU": type = PrimitiveType.UnsignedLong; return true;
			case "F": type = PrimitiveType.Float; return true;
			case "D": type = PrimitiveType.Double; return true;
			case "M": type = PrimitiveType.Decimal; return true;
			default: return false;
		}
	}

	/// <summary>Rewrites Java numeric literals that mean something else in VB: octal 017 becomes &amp;O17 and the
	/// double suffix d becomes R.</summary>
	public static void FixNumericLiterals(ref string line)
	{
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] == '"' || line[i] == '\'')
			{
				int end = line[i] == '"' ? LineText.FindStringLiteralEnd(line, i) : LineText.FindCharLiteralEnd(line, i);
				if (end == -1 && line[i] == '"')
					return;
				i = Math.Max(end, i);
				continue;
			}
			if (!char.IsDigit(line[i]) || i > 0 && (LineText.IsIdentifierChar(line[i - 1]) || line[i - 1] == '&'))
				continue;
			int start = i;
			while (i < line.Length && (LineText.IsIdentifierChar(line[i]) || line[i] == '.' && i + 1 < line.Length && char.IsDigit(line[i + 1])))
				i++;
			string literal = line.Substring(start, i - start);
			string fixedLiteral = literal;
			if (IsOctalLiteral(literal) && literal.Length > 1)
				fixedLiteral = "&O" + literal.Substring(1);
			else if (!IsHexLiteral(literal) && !IsBinaryLiteral(literal) && (literal.EndsWith("d") || literal.EndsWith("D")))
				fixedLiteral = literal.Substring(0, literal.Length - 1) + "R";
			if (fixedLiteral != literal)
			{
				line = LineText.ReplaceAt(line, start, literal.Length, fixedLiteral);
				i += fixedLiteral.Length - literal.Length;
			}
			i--;
		}
	}

	/// <summary>The expression one less than size (a VB array upper bound); an integer literal is folded.</summary>
	public static string SubtractOne(string size)
	{
		if (int.TryParse(size, NumberStyles.None, CultureInfo.InvariantCulture, out int number))
			return (number - 1).ToString(CultureInfo.InvariantCulture);
		return StringUtil.EndsWith(size, " + 1") ? size.Substring(0, size.Length - 4) : size + " - 1";
	}

	/// <summary>The expression one more than value; an integer literal is folded.</summary>
	public static string AddOne(string value)
	{
		if (int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out int number) && number < int.MaxValue)
			return (number + 1).ToString(CultureInfo.InvariantCulture);
		return StringUtil.EndsWith(value, " - 1") ? value.Substring(0, value.Length - 4) : value + " + 1";
	}
}
