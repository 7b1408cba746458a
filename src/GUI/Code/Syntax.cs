using System;

/// <summary>
/// The languages of the code shown and their keywords.
/// </summary>
internal static class Syntax
{
	public const CodeLanguage SourceLanguage = App.SourceLanguage;
	public const CodeLanguage TargetLanguage = App.TargetLanguage;

	public static Predicate<string> SourceKeywords => Keywords.IsKeyword;
	public static Predicate<string> TargetKeywords => Keywords.IsVBKeyword;
}
