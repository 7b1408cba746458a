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

    // "Outer.this" inside an inner class: the enclosing instance (or the current one)
    public static void _g1703(ref string code) => AnonymousTypes.ReplaceOuterReferences(ref code);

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

    // A comment line in the import section: the comment run right above an import that the options drop goes with it.
    // importState turns true at the first line of other code, after which comments are left alone.
    public static void _g1713(string line, System.Collections.Generic.List<string> lines, int index, ref int index2, ref bool importState)
    {
        if (importState)
            return;
        int next = index + 1;
        while (next < lines.Count && (lines[next] == "ignore" || LineText.StartsWithAt(lines[next], 0, _g124.Copyright_LorriVik_g126, true, true, true)))
            next++;
        if (next == lines.Count)
            return;
        string code = lines[next].Trim();
        if (code.Length == 0)
            return;
        if (!code.StartsWith("import ") && !code.StartsWith("package "))
        {
            importState = true;
            return;
        }
        index2 = next - 1;
        if (code.StartsWith("import ") && Options.Imports.ShouldSkip(code))
            lines[index] = "ignore";
    }

    public static bool _g1705(System.Collections.Generic.List<string> lines, int openParenLine, int closeParenLine, out string lambdaParameters) => AnonymousTypes.TryGetLambdaParameters(lines, openParenLine, closeParenLine, out lambdaParameters);
}
