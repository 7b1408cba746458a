// CodeBlock's names for the parenthesis split of a switch expression and for the user enums.
internal static class ParenthesisParser
{
    /// <summary>
    /// "(Name(Inner)Rest)": the text inside the outer parentheses split at its first parenthesis ("Name", "Inner", "Rest");
    /// without one, all of it is before.
    /// </summary>
    public static bool TrySplit(string text, out string before, out string inParenthesis, out string after, bool keepOuter, bool trimParts)
    {
        before = "";
        inParenthesis = "";
        after = "";
        text = text.Trim();
        if (!text.StartsWith("(") || Brackets.FindClosing(text, 0) != text.Length - 1)
            return false;
        string content = text.Substring(1, text.Length - 2);
        int open = LineText.IndexOf(content, '(', 0);
        if (open == -1)
        {
            before = content.Trim();
            return true;
        }
        int close = Brackets.FindClosing(content, open);
        if (close == -1)
            return false;
        before = content.Substring(0, open).Trim();
        inParenthesis = content.Substring(open + 1, close - open - 1).Trim();
        after = content.Substring(close + 1).Trim();
        return true;
    }
}

internal static class KnownTypes
{
    public static readonly KnownEnums Enums = new KnownEnums();
}

internal class KnownEnums
{
    public bool Contains(string typeName) => SymbolTable.Current.IsEnumType(typeName);

    // an enum converted to a class: a switch on it goes by its innerEnumValue
    public bool HasInnerEnumValue(string typeName) => SymbolTable.Current.Copyright_LorriVik_g3856(typeName);
}
