global using ReferenceScope = SearchScope;
using System.Collections.Generic;

/// <summary>How far a search over converted VB lines may go: the current method, the current type, or the whole file.</summary>
internal enum SearchScope
{
	Local,
	ClassLevel,
	Global
}

/// <summary>The names the final pass uses for the searches of VbBlockHelper over converted VB lines.</summary>
internal static class LineSearch
{
	/// <summary>A line whose trailing comment holds the text.</summary>
	public static bool FindLine(List<string> lines, string text, SearchScope scope, int start, out int index) => VbBlockHelper.FindInScope(lines, text, scope, start, out index);

	public static bool FindLineFrom(List<string> lines, string text, SearchScope scope, int start, bool exactMatch, bool atStart, out int index, string exclude) =>
		VbBlockHelper.FindLine(lines, text, scope, start, exactMatch, atStart, out index, exclude);

	public static int FindBlockEnd(List<string> lines, int start) => VbBlockHelper.FindEndMethod(lines, start);

	public static int FindLoopWhile(List<string> lines, int start) => VbBlockHelper.FindLoopWhile(lines, start);
}
