// Generic-argument helpers of the library layer.
internal static partial class _g1628
{
    // The type arguments inside "<...>" or "(Of ...)"; other text comes back trimmed.
    public static string _g1643(string typeArguments)
    {
        string text = typeArguments.Trim();
        if (text.StartsWith("<") && text.EndsWith(">"))
            return text.Substring(1, text.Length - 2).Trim();
        if (text.StartsWith("(Of ") && text.EndsWith(")"))
            return text.Substring(4, text.Length - 5).Trim();
        return text;
    }

    // Type arguments as VB writes them: "<String>" or "String" becomes "(Of String)".
    public static string _g1642(string typeArguments) => GenericParameters.FormatArguments(_g1643(typeArguments));
}
