using System.Collections.Generic;

/// <summary>
/// Line-level parsing used by the stage 2 passes: comments, type texts, neighbouring lines.
/// </summary>
internal static partial class LineParsing
{
	/// <summary>Index of the first line at or after start holding code (not blank, not a comment, not removed); -1 if none.</summary>
	public static int NextNonEmptyLine(List<string> lines, int start)
	{
		for (var index = start < 0 ? 0 : start; index < lines.Count; index++)
		{
			var line = lines[index].Trim();
			if (line.Length > 0 && line != "ignore" && !line.StartsWith(App.CommentPrefix))
				return index;
		}
		return -1;
	}

	/// <summary>Index of the last line at or before start holding code; -1 if none.</summary>
	public static int PreviousNonEmptyLine(List<string> lines, int start)
	{
		for (var index = start >= lines.Count ? lines.Count - 1 : start; index >= 0; index--)
		{
			var line = lines[index].Trim();
			if (line.Length > 0 && line != "ignore" && !line.StartsWith(App.CommentPrefix))
				return index;
		}
		return -1;
	}

	/// <summary>Splits a trailing comment off the line; the comment is returned without its comment prefix.</summary>
	public static void SplitTrailingComment(ref string line, out string comment)
	{
		comment = "";
		var commentIndex = LineText.IndexOfOutsideStrings(line, App.CommentPrefix, 0, false, true);
		// a Java char literal ('a') still in the line is no VB comment
		while (commentIndex > -1 && LineText.FindCharLiteralEnd(line, commentIndex) > -1)
			commentIndex = LineText.IndexOfOutsideStrings(line, App.CommentPrefix, LineText.FindCharLiteralEnd(line, commentIndex) + 1, false, true);
		if (commentIndex > 0 && line.Substring(0, commentIndex).Trim().Length > 0)
		{
			comment = line.Substring(commentIndex + App.CommentPrefix.Length);
			line = line.Substring(0, commentIndex).TrimEnd();
		}
	}

	/// <summary>Stage 1 keeps the source's comment marker ("//"); stage 2 reads and writes the target's, so each comment takes it on entry.</summary>
	public static string ToTargetComments(string code)
	{
		if (App.CommentPrefix == App.SourceCommentMarker)
			return code;
		var lines = LineText.SplitLines(code);
		for (var i = 0; i < lines.Length; i++)
		{
			var index = LineText.IndexOfOutsideStrings(lines[i], App.SourceCommentMarker, 0, false, true);
			if (index > -1)
				lines[i] = lines[i].Substring(0, index) + App.CommentPrefix + lines[i].Substring(index + App.SourceCommentMarker.Length);
		}
		return string.Join("\r\n", lines);
	}

	public static string CommentOutLine(string line) => LineText.GetIndentation(line) + App.CommentPrefix + line.TrimStart();

	/// <summary>"List(Of T)" or "List&lt;T&gt;" -> "List", "(Of T)" / "&lt;T&gt;".</summary>
	public static void SplitGenericType(string type, out string name, out string genericPart)
	{
		ExpressionParser.SplitType(type ?? "", out name, out genericPart, out var arraySuffix);
		name += arraySuffix;
	}

	public static string StripGenerics(string type)
	{
		SplitGenericType(type, out var name, out _);
		return name;
	}

	/// <summary>"Map&lt;K, V&gt;[]" -> "Map", "&lt;K, V&gt;", "[]"; VB array parentheses ("Integer()") count as array suffix too.</summary>
	public static void ParseType(string type, out string typeName, out string genericPart, out string arrayPart)
	{
		type = (type ?? "").Trim();
		var vbArrayPart = "";
		while (type.EndsWith("()") && !type.EndsWith("(Of )"))
		{
			vbArrayPart += "()";
			type = type.Substring(0, type.Length - 2).TrimEnd();
		}
		ExpressionParser.SplitType(type, out typeName, out genericPart, out arrayPart);
		arrayPart += vbArrayPart;
	}

	/// <summary>A local variable declaration statement: a type, a name, then nothing, '=' or ','.</summary>
	public static bool IsVariableDeclaration(string line)
	{
		var text = line.Trim().TrimEnd(';').Trim();
		if (text.StartsWith(JavaKeywords.Final + " "))
			text = text.Substring(JavaKeywords.Final.Length).TrimStart();

		var typeEnd = ReadType(text, 0);
		if (typeEnd <= 0 || typeEnd >= text.Length || text[typeEnd] != ' ')
			return false;
		var typeText = text.Substring(0, typeEnd);
		if (IsStatementKeyword(typeText))
			return false;

		var nameStart = typeEnd;
		while (nameStart < text.Length && text[nameStart] == ' ')
			nameStart++;
		var nameEnd = nameStart;
		while (nameEnd < text.Length && IsIdentifierChar(text[nameEnd]))
			nameEnd++;
		if (nameEnd == nameStart || char.IsDigit(text[nameStart]))
			return false;
		var rest = text.Substring(nameEnd).TrimStart();
		return rest.Length == 0 || rest[0] == '=' && !rest.StartsWith("==") || rest[0] == ',' || rest.StartsWith("[]");
	}

	// end of a type text starting at start (identifier, dots, generic part, array brackets); -1 if none
	private static int ReadType(string text, int start)
	{
		var index = start;
		while (index < text.Length && (IsIdentifierChar(text[index]) || text[index] == '.'))
			index++;
		if (index == start || char.IsDigit(text[start]))
			return -1;
		if (index < text.Length && text[index] == '<')
		{
			var close = Brackets.FindClosingAngle(text, index);
			if (close == -1)
				return -1;
			index = close + 1;
		}
		else if (string.CompareOrdinal(text, index, "(Of ", 0, 4) == 0)
		{
			var close = Parentheses.FindClosing(text, index);
			if (close == -1)
				return -1;
			index = close + 1;
		}
		if (index < text.Length && text[index] == '?') // a nullable structure (stage 1 writes "System.Guid?")
			index++;
		while (index + 1 < text.Length && text[index] == '[' && text[index + 1] == ']')
			index += 2;
		return index;
	}

	private static bool IsIdentifierChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '@';

	private static bool IsStatementKeyword(string word) => word is "return" or "throw" or "new" or "else" or "case" or "goto" or "yield" or "assert" or "break" or "continue"
		or "Return" or "Throw" or "New" or "Else" or "Case" or "GoTo" or "Dim" or "Const" or "Exit" or "Continue" or "Call" or "RaiseEvent" or "Me" or "MyBase" or "Using";

	/// <summary>Anything but a plain (possibly qualified) field name: literals, calls, operators.</summary>
	public static bool IsComplexExpression(string text)
	{
		text = text.Trim().TrimEnd(';').Trim();
		if (text.Length == 0 || !(char.IsLetter(text[0]) || text[0] == '_' || text[0] == '@'))
			return true;
		foreach (var c in text)
		{
			if (!IsIdentifierChar(c) && c != '.')
				return true;
		}
		return text is "true" or "false" or "null" or "True" or "False" or "Nothing";
	}

	public static void RemoveBlankLineAt(List<string> lines, int index)
	{
		if (index > -1 && index < lines.Count && lines[index].Trim().Length == 0)
			lines.RemoveAt(index);
	}

	/// <summary>Label lines written for labeled loops lose their marker.</summary>
	public static void FinishLabels(ref string line)
	{
		var text = line.TrimStart();
		if (text.StartsWith(LineMarkers.LabelLead))
			line = LineText.GetIndentation(line) + text.Substring(LineMarkers.LabelLead.Length);
	}
}

internal static class LineMarkers
{
	/// <summary>Leads the 'continue' label line of a labeled loop until the final pass.</summary>
	public const string LabelLead = "JavaToDotNetTempLabel";
}
