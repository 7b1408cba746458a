// Java-construct helpers of the library layer.
internal static class _g1687
{
    public const string Copyright_LorriVik_g1696 = AnonymousTypes.OuterInstanceName;

    // Does the text start with a member call, ".name(" ?
    public static bool _g1702(string text)
    {
        if (text.Length < 2 || text[0] != '.')
            return false;
        int end = 1;
        while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_' || text[end] == '@'))
            end++;
        return end > 1 && text.Substring(end).TrimStart().StartsWith("(");
    }

    // The lines of the instance initializer block at index, braces included, go to blockLines; they are left as "ignore".
    public static void _g1708(System.Collections.Generic.List<string> lines, int index, System.Collections.Generic.List<string> blockLines)
    {
        int end = BlockHelper.FindBlockEnd(lines, index);
        for (int i = index; i <= end; i++)
        {
            if (lines[i] == "ignore")
                continue;
            blockLines.Add(lines[i]);
            lines[i] = "ignore";
        }
    }

    public static bool _g1705(System.Collections.Generic.List<string> lines, int openParenLine, int closeParenLine, out string lambdaParameters) => AnonymousTypes.TryGetLambdaParameters(lines, openParenLine, closeParenLine, out lambdaParameters);
}
