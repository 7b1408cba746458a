// The obfuscated callers' name for "the code now needs System.Linq" (BypassTypeConversion adds the import).
internal static class _g504
{
    public static void _g514() => BypassTypeConversion._spliterator();
}
