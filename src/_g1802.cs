// The obfuscated callers' name for DocCommentConverter (DocCommentConverter.cs).
internal static class _g1802
{
	public static void _g1803(ref string line, bool isLastCommentLine, ref DocCommentTag currentTag, System.Collections.Generic.List<string> lines, ref int lineIndex, ref bool summaryStarted, ref bool keepTagOpen, ref string deprecatedMessage, string indent, ref bool paragraphOpen) => DocCommentConverter.ConvertDocCommentLine(ref line, isLastCommentLine, ref currentTag, lines, ref lineIndex, ref summaryStarted, ref keepTagOpen, ref deprecatedMessage, indent, ref paragraphOpen);
}
