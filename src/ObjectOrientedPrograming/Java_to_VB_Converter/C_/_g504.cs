// The obfuscated callers' name for "the code now needs System.Linq" (BypassTypeConversion adds the import).
internal static class _g504
{
    public static void _g514() => BypassTypeConversion._spliterator();
}

// CoreClassMethodConverter's name for it (a map's keys or values turned into an array with .ToArray()).
internal static class ChangeTracker
{
    public static void MarkChanged() => BypassTypeConversion._spliterator();
}
