// _g3917's name for the first type argument (the element type of a Nullable).
internal static class _g1657
{
    public static string _g1672(string typeArguments) => Generics.FirstTypeArgument(typeArguments);
    // the text inside "<...>" or "(Of ...)"
    public static string _g1673(string typeArguments) => _g1628._g1643(typeArguments);
}
