// The obfuscated callers' name for ConditionHelper.
internal static partial class _g354
{
    public static void _g383(ref string text, ref int variableIndex, ref int index) => ConditionHelper.AdjustCountComparison(ref text, ref variableIndex, ref index);
}
