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

	public static string LineCommentMarker => App.CommentPrefix;

	public const string SourceCommentStart = "//";

	public static void SplitComment(ref string line, out string comment) => LineParsing.SplitTrailingComment(ref line, out comment);

	public static void RemoveTrailingComment(ref string line, out string comment) => LineParsing.SplitTrailingComment(ref line, out comment);

	/// <summary>Takes the /* */ comments out of a declaration; whether one led or ended it.</summary>
	public static void ExtractComments(ref string text, out string comments, out bool hasStartComment, out bool hasEndComment)
	{
		comments = "";
		var trimmed = text.Trim();
		hasStartComment = trimmed.StartsWith("/*");
		hasEndComment = trimmed.EndsWith("*/");
		int start;
		while ((start = LineText.IndexOfOutsideStrings(text, "/*", 0, false, true)) > -1)
		{
			var end = text.IndexOf("*/", start + 2, System.StringComparison.Ordinal);
			if (end == -1)
				break;
			comments += (comments.Length > 0 ? " " : "") + text.Substring(start, end + 2 - start);
			text = text.Remove(start, end + 2 - start);
		}
	}
}

/// <summary>The name the try-with-resources conversion uses for ConversionUtil's Using statement conversion.</summary>
internal static class ResourceStatements
{
	public static void Convert(ref string line, out string extraDeclarations) => ConversionUtil.ConvertUsingStatement(ref line, out extraDeclarations);
}

internal static class NullableTypes
{
	/// <summary>"(Of Integer)" (the arguments of System.Nullable) -> "Integer?".</summary>
	public static string ToShortForm(string typeArguments)
	{
		var arguments = GenericParameters.ParseArguments(typeArguments);
		return arguments.Count == 1 ? arguments[0] + "?" : typeArguments;
	}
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
