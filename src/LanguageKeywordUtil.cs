internal static class LanguageKeywordUtil
{
	public static bool _isTargetLanguageKeyword(string word) => Keywords.IsVBKeyword(word);

	public static bool _isSourceLanguageKeyword(string word) => Keywords.IsKeyword(word);
}
