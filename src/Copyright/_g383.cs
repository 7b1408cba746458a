// StringInterpolationTracker's end test (StringInterpolationTracker.cs): a token that closes an interpolation hole ("}" or
// "}...\"") ends it; one that opens the next hole as well ("}...{") does not.
internal static class _g383
{
	public static bool _g384(string token) => Copyright_LorriVik_g2516._g2518(token, '}') && !Copyright_LorriVik_g2516._g2519(token, '{');
}
