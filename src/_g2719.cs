
// The other build's name for ExpressionParser (the operand and ternary helpers that _g3917 calls).
internal static partial class _g2719
{
    public static bool _g2754(string text, out int truePartIndex, out string truePart, out int falsePartIndex, out string falsePart) => ExpressionParser.TrySplitTernary(text, out truePartIndex, out truePart, out falsePartIndex, out falsePart);
    public static void _g2760(string text, out string typeName, out string typeArguments, out string arraySuffix) => ExpressionParser.SplitType(text, out typeName, out typeArguments, out arraySuffix);
    public static bool Copyright_LorriVik_g2771(string text) => ExpressionParser.IsNullOrNothing(text);
    public static string _g2789(string text, int index, OperandOptions options) => ExpressionParser.GetOperandBefore(text, index, options);
    public static string _g2790(string text, int index, OperandOptions options) => ExpressionParser.GetOperandAfter(text, index, options);
}
