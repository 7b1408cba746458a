// The years of the copyright notice in the helper classes the converter appends.
internal static class CopyrightInfo
{
    private const int FirstYear = 2007;

    public static string CopyrightYearRange(string productName) => FirstYear + " - " + System.DateTime.Now.Year;
}
