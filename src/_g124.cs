using System;
using System.Collections.Generic;

// The comment marker of the current conversion: "//" while the Java-to-C# step runs, "'" for VB.
internal static class _g124
{
	public static string Copyright_LorriVik_g126 => App.JavaToCSharpConversion;
	public static string _g127 => App.JavaToVBConversion;

	// App names a conversion by the comment marker of the code it writes.
	public static string _g125
	{
		get => App.CurrentConversion;
		set => App.CurrentConversion = value;
	}

	public static int _g128(string line) => LineText.IndexOfOutsideStrings(line, _g127, 0, false, true);
	public static int _g129(string line) => LineText.IndexOfOutsideStrings(line, Copyright_LorriVik_g126, 0, false, true);
	public static void Copyright_LorriVik_g131(ref string line, out string comment) => LineParsing.SplitTrailingComment(ref line, out comment);
	public static string _g133(string line) => LineParsing.CommentOutLine(line);
}

internal static partial class _g2695
{
	public static string _g2744(string typeName) => LineParsing.StripGenerics(typeName);
	public static int _g2748(List<string> lines, int start) => LineParsing.NextNonEmptyLine(lines, start);
	public static bool _g2765(string line) => LineParsing.IsVariableDeclaration(line);
}
