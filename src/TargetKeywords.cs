using System;

// Keywords of the target language (App's settings), and those that follow the code being written (App.CurrentConversion).
internal static class TargetKeywords
{
	public static string Public => App.IsVB ? VbKeywords.Public : KeywordText.Public;
	public static string Private => App.IsVB ? VbKeywords.Private : KeywordText.Private;
	public static string Protected => App.IsVB ? VbKeywords.Protected : KeywordText.Protected;
	public static string Internal => App.IsVB ? VbKeywords.Friend : KeywordText.Internal;
	public static string Static => App.IsVB ? VbKeywords.Shared : KeywordText.Static;
	public static string ReadOnly => App.IsVB ? VbKeywords.ReadOnly : KeywordText.Readonly;
	public static string Const => App.IsVB ? VbKeywords.Const : KeywordText.Const;
	public static string Class => App.IsVB ? VbKeywords.Class : KeywordText.Class;
	public static string Abstract => App.IsVB ? VbKeywords.MustInherit : KeywordText.Abstract;
	public static string Sealed => App.IsVB ? VbKeywords.NotInheritable : KeywordText.Sealed;
	public static string Base => App.IsVB ? VbKeywords.MyBase : KeywordText.Base;
}

internal static partial class Keywords
{
	public static string New => App.NewKeyword;
	public static string SelfReference => App.CurrentConversion == App.JavaToVBConversion ? VbKeywords.Me : KeywordText.This;
}

// The obfuscated build's copies: _g3242 = TargetKeywords, _g2082 = the keywords of the code being written.
internal static class _g3242
{
	public static string _g444 => KeywordText.New;
	public static string _g3305 => Keywords.SelfReference;
	public static string _g3309 => TargetKeywords.Base;
}

internal static class _g2082
{
	public static string _g2119 => App.NewKeyword;
	public static string Copyright_LorriVik_g2121 => Keywords.SelfReference;
	public static string _g2125 => App.NullKeyword;
}

