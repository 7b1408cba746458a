/*
 * Rewrites a loop condition calling hasNext() or hasMoreElements() on a variable whose resolved
 * type name ends in Enumerator, turning the call into MoveNext(). It also turns that variable's
 * next(), nextElement(), getKey() and getValue() calls in the loop body into access through
 * Current. The body is the braced block after the condition, or the single next statement when the
 * line doesn't start a block. Nothing changes unless that range can be found.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Methods needed to convert the Java enumerator methods hasNext() and hasMoreElements(), which, when applicable,
/// are both converted to MoveNext().
/// </summary>
internal static class EnumeratorMethodConverter
{
    /// <summary>
    /// Modifies a loop condition if it contains one of the two Java methods that have an equivalent method.
    /// </summary>
    public static void ConvertLoopCondition(ref string line, List<string> lines, int lineIndex)
    {
        int pos = CodeText.IndexOfCode(line, ".hasNext(", 0, false, true);
        if (pos == -1)
            pos = CodeText.IndexOfCode(line, ".hasMoreElements(", 0, false, true);
        if (pos == -1)
            return;

        string iteratorIdentifier = Identifiers.ReadIdentifierBackward(line, pos - 1);
        if (iteratorIdentifier.Length == 0)
            return;

        DeclaredIdentifier identifier = SymbolTables.Current.FindIdentifier(iteratorIdentifier);
        if (identifier == null || !identifier.TypeInfo.IsResolved)
            return;

        string type = identifier.TypeInfo.TypeName;
        string typeArgument = identifier.TypeInfo.TypeArguments;

        // The type arguments must be empty or of the form (Of ...); e.g. a type ending in
        // Enumerator with '(Of String)' qualifies.
        if (StringUtil.EndsWith(type, "Enumerator") && (typeArgument.Length == 0 || (StringUtil.StartsWith(typeArgument, "(Of ") && StringUtil.EndsWithChar(typeArgument, ')'))))
        {
            bool sameScope = false;
            int start = -1;
            int end = -1;
            if (BlockLocator.StartsBlock(line, lines, lineIndex))
            {
                int openCurlyBrace;
                if (BlockLocator.FindNext(lines, "{", lineIndex + 1, true, false, out openCurlyBrace, "", false))
                {
                    // end is the line before the closing brace; if it is below zero, the loop is
                    // left unchanged.
                    end = BlockLocator.FindBlockEnd(lines, openCurlyBrace) - 1;
                    if (end > -1)
                    {
                        sameScope = true;
                        start = openCurlyBrace + 1;
                    }
                }
            }
            else
            {
                // Without braces, the range is exactly one statement, so start and end are the
                // same line.
                start = StatementLocator.GetNextStatementIndex(lines, lineIndex + 1);
                end = start;
                sameScope = true;
            }

            if (sameScope)
            {
                line = CodeText.ReplaceCode(line, "hasNext()", "MoveNext()", true, false, true);
                line = CodeText.ReplaceCode(line, "hasMoreElements()", "MoveNext()", true, false, true);

                ReplaceIteratorCalls(lines, start, end, iteratorIdentifier);
            }
        }
    }

    private static void ReplaceIteratorCalls(List<string> lines, int start, int end, string iteratorIdentifier)
    {
        string current = iteratorIdentifier + ".Current";
        for (int index = start; index <= end; index++)
        {
            if (!CodeText.StartsWithAt(lines[index], 0, Comments.CommentMarker, true, true, true))
            {
                string line = lines[index];
                string comment;
                Comments.SplitComment(ref line, out comment);
                foreach (string next in new[] { ".@next()", ".next()" }) // stage 1 does not escape a member name
                {
                    // The Key and Value forms are replaced before the bare call; otherwise
                    // 'it.next().getKey()' would first become 'it.Current.getKey()' and no longer
                    // match.
                    line = CodeText.ReplaceExpression(line, iteratorIdentifier + next + ".getKey()", current + ".Key", true, true);
                    line = CodeText.ReplaceExpression(line, iteratorIdentifier + next + ".getValue()", current + ".Value", true, true);
                    line = CodeText.ReplaceExpression(line, iteratorIdentifier + next, current, true, true);
                }
                line = CodeText.ReplaceExpression(line, iteratorIdentifier + ".nextElement()", current, true, true);
                // The comment is put back unless the converted line became 'ignore'.
                if (comment.Length > 0 && line != "ignore")
                    line += " " + Comments.CommentMarker + comment;
                lines[index] = line;
            }
        }
    }
}
