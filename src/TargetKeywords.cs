using System;
using Converter_Javaframework_cs;

// Keywords and layout of the target language, which App's conversion settings choose.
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
	public static string newKeyword => App.NewKeyword;
	public static string SelfReference => App.IsVB ? VbKeywords.Me : KeywordText.This;
}

internal static class Indentation
{
	public static string Unit => Services.Indent;
	public static string Step => Services.Indent;
	public static string TempFlagPrefix => Services.TempFlagPrefix;
	public static string InitializerMethodName => Services.InitializeInstanceFieldsMethodName;
}

internal static class Javas
{
	public static string INDENT_VALUE => Services.Indent;
}

// The obfuscated build's copies: _g3242 = TargetKeywords, _g2082 = target syntax, _g3210 = Indentation.
internal static class _g3242
{
	public static string _g422 => KeywordText.Class;
	public static string _g444 => KeywordText.New;
	public static string _g3305 => Keywords.SelfReference;
	public static string _g3307 => TargetKeywords.Abstract;
	public static string _g3309 => TargetKeywords.Base;
	public static string _g3314 => TargetKeywords.Sealed;
}

internal static class _g2082
{
	public static string _g2119 => App.NewKeyword;
	public static string Copyright_LorriVik_g2121 => Keywords.SelfReference;
	public static string _g2125 => App.NullKeyword;
}

internal static class _g3210
{
	public static string _g3219 => Services.Indent;
	public static string _g3222 => Services.InitializeInstanceFieldsMethodName;
}

// The comment marker of the current conversion: "//" while the Java-to-C# step runs, "'" for VB.
internal static class _g124
{
	public static string Copyright_LorriVik_g126 => "//";
	public static string _g127 => "'";

	public static string _g125
	{
		get => App.CurrentConversion == App.JavaToCSharpConversion ? Copyright_LorriVik_g126 : _g127;
		set => App.CurrentConversion = value == Copyright_LorriVik_g126 ? App.JavaToCSharpConversion : App.JavaToVBConversion;
	}

	public static int _g128(string line) => CommentIndex(line, _g127);
	public static int _g129(string line) => CommentIndex(line, Copyright_LorriVik_g126);
	public static void Copyright_LorriVik_g131(ref string line, out string comment) => LineParsing.SplitTrailingComment(ref line, out comment);
	public static string _g133(string line) => LineParsing.CommentOutLine(line);

	// The index of the comment marker outside string and char literals, or -1.
	private static int CommentIndex(string line, string marker)
	{
		for (int i = 0; i < line.Length; i++)
		{
			if (string.CompareOrdinal(line, i, marker, 0, marker.Length) == 0)
				return i;
			if (line[i] == '"' || line[i] == '\'')
				i = Brackets.SkipLiteral(line, i) - 1;
		}
		return -1;
	}
}
