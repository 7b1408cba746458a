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
}
