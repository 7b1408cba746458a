// The names VbBlockHelper.AdjustLineParts (VbBlockHelper.cs) uses for a line split into its code and its trailing comment.
internal static partial class _g1628
{
    // every generic argument list in the code: "<...>" -> "(Of ...)" (_g1642 formats a single one)
    public static string Copyright_LorriVik_g1641(string code)
    {
        Util.ConvertGenerics(ref code);
        return code;
    }
}

internal static partial class _g2695
{
    // the trailing comment of VB source written with the Java/C# comment marker
    public static string Copyright_LorriVik_g2771(string trailing) => ReplaceCommentMarker(trailing, _g124._g127, _g124.Copyright_LorriVik_g126);

    // the trailing comment written with the VB comment marker
    public static string _g2772(string trailing) => ReplaceCommentMarker(trailing, _g124.Copyright_LorriVik_g126, _g124._g127);

    private static string ReplaceCommentMarker(string trailing, string marker, string newMarker)
    {
        string text = trailing.TrimStart();
        if (!text.StartsWith(marker))
            return trailing;
        return trailing.Substring(0, trailing.Length - text.Length) + newMarker + text.Substring(marker.Length);
    }
}
