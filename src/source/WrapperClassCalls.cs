/// <summary>
/// Converts calls to the static methods of the numeric wrapper classes (Integer, Long, ...) of the Java source code.
/// </summary>
internal static partial class JavaLibraryConversion
{
    // "Integer.compare(a, b)" --> "a.CompareTo(b)"; "Integer.parseInt(s)" and "Integer.valueOf(s)" with a String --> "int.Parse(s)" (VB: "Integer.Parse(s)")
    public static void ConvertWrapperClassCalls(ref string code)
    {
        if (code.IndexOf('.') == -1)
            return;
        foreach (string wrapper in _g1933)
        {
            string primitive = wrapper == "Integer" ? "int" : wrapper.ToLowerInvariant();
            string[] methods = { "compare", "parse" + char.ToUpperInvariant(primitive[0]) + primitive.Substring(1), "valueOf" };
            foreach (string method in methods)
            {
                int position = -1;
                while ((position = _g2525._g2572(code, wrapper + "." + method + "(", position + 1, true)) > -1)
                {
                    if (App._g69)
                        return;
                    int openParen = code.IndexOf('(', position);
                    int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
                    if (closeParen == -1)
                        break;
                    string[] arguments = _g2525._g2570(_g153._g159(code, openParen, closeParen), ',', false);
                    string replacement;
                    if (method == "compare" && arguments.Length == 2)
                    {
                        string first = arguments[0].Trim();
                        replacement = (_g2695._g2770(first) ? "(" + first + ")" : first) + ".CompareTo(" + arguments[1].Trim() + ")";
                    }
                    else if (method != "compare" && arguments.Length == 1 && (method != "valueOf" || Copyright_LorriVik_g2951.Copyright_LorriVik_g3031(arguments[0].Trim()) == PrimitiveType.String))
                        replacement = extraPartExtraction._g1772(primitive) + ".Parse(" + arguments[0].Trim() + ")";
                    else
                        continue;
                    code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, replacement);
                }
            }
        }
    }
}
