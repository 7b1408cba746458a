// The other build's copy of NameParser (Identifiers).
internal static class Copyright_LorriVik_g1686
{
    public static string Copyright_LorriVik_g1696(string text, int start) => NameParser.getTypeName(text, start);
}
