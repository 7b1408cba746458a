global using NumberHelper = NumberUtil;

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

	public static int ToInt(string text) => ToInteger(text);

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

	public static int ParseInt(string literal)
	{
		return int.Parse(literal.Replace("_", ""), CultureInfo.InvariantCulture);
	}

	public static long ParseLong(string literal)
	{
		return long.Parse(literal.TrimEnd('L', 'l').Replace("_", ""), CultureInfo.InvariantCulture);
	}

	/// <summary>The expression one less than size (a VB array upper bound).</summary>
	public static string SubtractOne(string size)
	{
		return StringUtil.EndsWith(size, " + 1") ? size.Substring(0, size.Length - 4) : size + " - 1";
	}
}
