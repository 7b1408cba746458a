global using TokenOptions = OperandOptions;
using System.Collections.Generic;
using JavaToVBConverter;

/// <summary>The names ConversionUtil uses for the operand, line and comment helpers (other members are written by their owners).</summary>
internal static partial class ExpressionMethods
{
	public static string TokenBefore(string line, int index, OperandOptions options) => ExpressionParser.GetOperandBefore(line, index, options);

	public static string TokenAfter(string line, int index, OperandOptions options) => ExpressionParser.GetOperandAfter(line, index, options);

	public static int NextNonBlankLine(List<string> lines, int start) => LineParsing.NextNonEmptyLine(lines, start);

	public static int PreviousNonBlankLine(List<string> lines, int start) => LineParsing.PreviousNonEmptyLine(lines, start);

	public static void ParseTypeName(string type, out string typeName, out string typeArguments, out string arraySuffix) => LineParsing.ParseType(type, out typeName, out typeArguments, out arraySuffix);
}

internal static class CommentUtil
{
	public static string CommentMarker => App.CommentPrefix;

	public const string SourceCommentStart = "//";

	public static void RemoveTrailingComment(ref string line, out string comment) => LineParsing.SplitTrailingComment(ref line, out comment);
}

/// <summary>A statement converted on its own (the nested form of the main pass).</summary>
internal static class LineConverter
{
	public static string ConvertStatement(string statement, bool insideMethod, ConversionPasses.ConversionState state, bool trackIndentation) =>
		ConversionPasses.MainPass(statement, true, trackIndentation, state, insideMethod, "");
}

internal static class GenericUtil
{
	public static int CountTypeParameters(string typeArguments) => Generics.CountTypeArguments(typeArguments);
}
