// The obfuscated callers' name for ConditionHelper.
internal static partial class _g354
{
    public static void _g383(ref string text, ref int variableIndex, ref int index) => ConditionHelper.AdjustCountComparison(ref text, ref variableIndex, ref index);

    // Before the comment pass: code after the "*/" that closes a block comment begun on an earlier line goes to a
    // line of its own, because the pass comments out each line inside the block whole.
    public static void _g359(System.Collections.Generic.List<string> lines)
    {
        bool inBlockComment = false;
        for (int index = 0; index < lines.Count; index++)
        {
            string line = lines[index];
            int position = 0;
            if (inBlockComment)
            {
                int end = line.IndexOf("*/");
                if (end == -1)
                    continue;
                inBlockComment = false;
                string rest = line.Substring(end + 2);
                if (rest.Trim().Length > 0)
                {
                    lines[index] = line.Substring(0, end + 2);
                    lines.Insert(index + 1, LineText.GetIndentation(line) + rest.TrimStart());
                    continue;
                }
                position = end + 2;
            }
            int start;
            while ((start = LineText.IndexOf(line, "/*", position, false, true)) > -1)
            {
                int lineComment = LineText.IndexOf(line, "//", position, false, true);
                if (lineComment > -1 && lineComment < start)
                    break;
                int end = line.IndexOf("*/", start + 2);
                if (end == -1)
                {
                    inBlockComment = true;
                    break;
                }
                position = end + 2;
            }
        }
    }
}
