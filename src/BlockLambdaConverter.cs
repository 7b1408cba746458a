/*
 * Pulls Java block lambda bodies out of a line, puts a numbered token in place of each body, and
 * later expands each token back into converted block text. ConvertBlockLambdas handles a body that
 * opens and closes on the arrow's line by converting its statements at once. It handles a body
 * that starts on a later line by collecting lines from the shared list until the braces balance,
 * then removing those lines from the list. Bodies are kept in a static dictionary keyed by token.
 * RestoreBlockLambdas reads that dictionary, sends each block through the main pass and writes it
 * after the rewritten line. Initialize must run before each file so token numbers and stored
 * blocks don't carry over.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Methods needed to convert Java block lambda expressions.
/// </summary>
internal static class BlockLambdaConverter
{
    /// <summary>
    /// Tokens are this prefix plus a running count, e.g. BlockLambdaToken3; RestoreBlockLambdas
    /// finds a token by searching for the prefix and then reading the whole identifier.
    /// </summary>
    private const string TokenPrefix = "BlockLambdaToken";

    /// <summary>
    /// Should always be called before starting on a new file conversion.
    /// </summary>
    public static void Initialize()
    {
        // The counter and the dictionary are reset together: once the counter restarts, token
        // names repeat, so a leftover entry with the same name would make a later Add fail.
        tokenCount = 0;
        storedBlocks.Clear();
    }

    /// <summary>
    /// Modifies the given line if there is a block lambda, S -> { st1; ...; stn; }, replacing the block with a token
    /// and storing the block lines.
    /// </summary>
    public static void ConvertBlockLambdas(ref string line, List<string> lines, int lineIndex, ref int indentChange, JavaToVBConverter.ConversionPasses.ConversionState state, StringBuilder output)
    {
        string s = "->";
        int arrow = -1;
        // Each search starts one past the previous arrow. A one-line body is replaced by its token
        // only after the arrow, so the next search still scans the rewritten line correctly.
        while ((arrow = CodeText.IndexOfCode(line, s, arrow + 1, false, true)) > -1)
        {
            int blockLambdaPos = arrow + s.Length;
            // True when only blanks follow the arrow, e.g. 'x ->': the trimmed length equals arrow
            // + 2, so the body must begin on a later line.
            bool lineEnd = blockLambdaPos == line.TrimEnd().Length;
            // A brace as the next non-blank character marks a body that starts on this line; an
            // expression lambda such as x -> x + 1 matches neither case and the line is left as it
            // is.
            bool indentedCurlyBrace = !lineEnd && blockLambdaPos < line.Length && CodeText.NextNonBlankChar(line, blockLambdaPos) == '{';

            if (App.CancelRequested)
                return;

            if (indentedCurlyBrace) // block lambda is on one line
            {
                int openCurly = line.IndexOf('{', blockLambdaPos);
                // If the braces don't close on this line, nothing is replaced.
                int closeCurly = Brackets.FindClosing(line, openCurly);
                if (closeCurly > -1)
                {
                    // The counter is incremented before the name is built, so the first token of a
                    // file is BlockLambdaToken1.
                    tokenCount++;
                    string token = TokenPrefix + tokenCount.ToString();

                    string innerText = line.Substring(openCurly + 1, closeCurly - openCurly - 1).Trim();
                    // The braces and everything between them are replaced by the token: 'r = () ->
                    // { a(); }' becomes 'r = () -> BlockLambdaToken1'.
                    line = CodeText.ReplaceRange(line, openCurly, 1 + closeCurly - openCurly, token);

                    TargetSyntax.PrepareCode(ref innerText);
                    int statementsIndentChange;
                    // Only one-line bodies go through the statement converter here; every stored
                    // block still goes through ConvertBlock when its token is restored.
                    innerText = StatementConverter.ConvertStatements(innerText, out statementsIndentChange, true, false, "", true);
                    List<string> codeLines = new List<string>(CodeText.SplitLines(innerText));

                    List<string> storedBlock = new List<string>();
                    // The stored block is indented from the line that now holds the token: each
                    // brace sits on its own line and each statement is one unit deeper.
                    string indentation = CodeText.GetIndentation(line);
                    storedBlock.Add(indentation + "{");
                    foreach (string codeLine in codeLines)
                        storedBlock.Add(indentation + Indentation.Unit + codeLine);
                    storedBlock.Add(indentation + "}");
                    storedBlocks.Add(token, storedBlock);
                }
            }
            else if (lineEnd) // block lambda is on multiple lines
            {
                // Get all block lambda lines:
                List<string> blockLines = new List<string>();
                // A line that is only the using keyword, with or without a semicolon, sets
                // usingStatementFound; a line that starts with the keyword and has more text sets
                // usingStatement. Either flag stops further checks.
                bool usingStatementFound = false;
                bool usingStatement = false;
                // Holds the processed body lines joined without line breaks, so braces can be
                // matched across lines.
                string wholeBlockLambda = "";
                // Lines before the first one that starts with a brace are copied into blockLines
                // unchanged and take no part in brace matching.
                bool tempStartedBlockLambda = false;
                for (int index = lineIndex + 1; index < lines.Count; index++)
                {
                    string blockLine = lines[index].TrimEnd();

                    if (!tempStartedBlockLambda && CodeText.StartsWithAt(blockLine, 0, '{', true))
                        tempStartedBlockLambda = true;

                    if (tempStartedBlockLambda) // block lambda
                    {
                        // Blank lines, comment-only lines and lines equal to 'ignore' are kept as
                        // they are and skipped for brace matching.
                        if (blockLine.Length > 0 && !CodeText.StartsWithAt(blockLine, 0, App.CommentPrefix, true, true, true) && blockLine != "ignore")
                        {
                            string comment;
                            // The trailing comment is taken off so aliasing and brace matching see
                            // only code; it is put back when the line is stored.
                            LineParsing.SplitTrailingComment(ref blockLine, out comment);

                            if (App.CancelRequested)
                                return;

                            // Substitute identifiers:
                            SymbolTable.Current.ApplyAliases(ref blockLine, state.TypeAliases);
                            SymbolTable.Current.ApplyAliases(ref blockLine, state.MemberAliases);

                            // Nested lambdas are tokenized first, so a nested body is gone from
                            // blockLine before its braces could be counted here. The recursive
                            // call may remove the lines after index from the shared list, and the
                            // next line then moves up into place.
                            ConvertBlockLambdas(ref blockLine, lines, index, ref indentChange, state, output);

                            // oldLength marks where this line begins in the joined text and is
                            // used to map the closing brace back into blockLine.
                            int oldLength = wholeBlockLambda.Length;
                            wholeBlockLambda += blockLine;

                            // Accumulation starts at a line beginning with a brace, so the first
                            // brace in the joined text is the body's opening brace.
                            int openCurly = wholeBlockLambda.IndexOf('{');
                            int closeCurly = Brackets.FindClosing(wholeBlockLambda, openCurly);
                            if (closeCurly > -1) // block lambda complete
                            {
                                tokenCount++;
                                string token = TokenPrefix + tokenCount.ToString();

                                bool independentLambda;
                                // In effect the header is marked independent only if a using line
                                // with more than the bare keyword was seen before the body closed
                                // and no bare using line came before it.
                                if (usingStatementFound)
                                    independentLambda = false;
                                else if (usingStatement)
                                    independentLambda = true;
                                else
                                    independentLambda = false;

                                // The header line is rewritten before the token and any trailing
                                // text are appended to it.
                                Util.ConvertLambdaHeader(ref line, independentLambda, state);

                                // Maps the brace into this line: if earlier lines contributed 20
                                // characters and the brace is at 22 in the joined text, it is at
                                // index 2 of blockLine.
                                int adjustedClosingCurlyPos = closeCurly - oldLength;
                                // Text after the closing brace on the last body line, such as
                                // ');', moves onto the header line after the token.
                                if (adjustedClosingCurlyPos + 1 < blockLine.Length)
                                    line += " " + token + blockLine.Substring(adjustedClosingCurlyPos + 1);
                                else
                                    line += " " + token;

                                // If the header line still doesn't end its statement, the
                                // following lines are pulled up and appended until one ends with a
                                // semicolon.
                                if (!StatementInfo.IsCompleteStatement(line) && !StringUtil.EndsWithChar(line, ';'))
                                {
                                    // Preserve anything that comes after the block lambda:
                                    for (int nextLineIndex = index + 1; nextLineIndex < lines.Count; )
                                    {
                                        string nextLine = lines[nextLineIndex].TrimEnd();
                                        string nextLineComment = "";
                                        if (nextLine.Length > 0 && !CodeText.StartsWithAt(nextLine, 0, App.CommentPrefix, true, true, true) && nextLine != "ignore")
                                        {
                                            LineParsing.SplitTrailingComment(ref nextLine, out nextLineComment);

                                            if (App.CancelRequested)
                                                return;

                                            // Convert anything that follows:
                                            ConvertBlockLambdas(ref nextLine, lines, nextLineIndex, ref indentChange, state, output);
                                        }
                                        line += nextLine.TrimStart();

                                        // RemoveAt shifts the next line into nextLineIndex, which
                                        // is why the loop has no increment; it stops at a line
                                        // ending in a semicolon or at the end of the list.
                                        lines.RemoveAt(nextLineIndex);

                                        if (StringUtil.EndsWithChar(nextLine, ';')) // end of statement
                                        {
                                            // The comment from the line that ends the statement is
                                            // restored after the joined code.
                                            if (nextLineComment.Length > 0) // preserve the comment, if any
                                                line += " " + App.CommentPrefix + nextLineComment;
                                            break;
                                        }
                                    }
                                }

                                // Remove the lines that were part of the block lambda:
                                for (int rmIndex = index; rmIndex >= lineIndex + 1; rmIndex--)
                                    lines.RemoveAt(rmIndex);

                                // By now the lines from lineIndex + 1 to index have been removed,
                                // highest first so lower indexes stay valid. The stored last line
                                // keeps only the text up to its closing brace plus its comment,
                                // because the rest went to the header line.
                                if (comment.Length > 0)
                                    blockLines.Add(blockLine.Substring(0, adjustedClosingCurlyPos + 1) + " " + App.CommentPrefix + comment); // ignore anything after the block lambda on this line and preserve the comment
                                else
                                    blockLines.Add(blockLine.Substring(0, adjustedClosingCurlyPos + 1));

                                // After the block is stored, the line loop ends, and the caller's
                                // arrow loop carries on over the extended header line.
                                storedBlocks.Add(token, blockLines);
                                break;
                            }
                            else // block lambda not complete
                            {
                                if (comment.Length > 0)
                                    blockLines.Add(blockLine + " " + App.CommentPrefix + comment);
                                else
                                    blockLines.Add(blockLine);

                                if (!usingStatementFound && !usingStatement && CodeText.StartsWithAt(blockLine, 0, Keywords.UsingKeyword, true, false, true))
                                {
                                    // e.g. a line that is just the keyword and a semicolon sets
                                    // usingStatementFound, while the keyword followed by a
                                    // resource sets usingStatement.
                                    if (blockLine.Trim().TrimEnd(';') == Keywords.UsingKeyword)
                                        usingStatementFound = true;
                                    else
                                        usingStatement = true;
                                }
                            }
                        }
                        else
                            blockLines.Add(blockLine);
                    }
                    else // block lambda hasn't started
                        blockLines.Add(blockLine);
                }
            }
        }
    }

    /// <summary>
    /// Passed the given string, replace any section of text that was stored with the generated token.
    /// If unable to complete because the token hasn't been stored yet, return false.
    /// </summary>
    public static bool RestoreBlockLambdas(ref string line, StringBuilder output, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        // Created only when a token is restored; if it stays null, the method returns false and
        // writes nothing.
        Stack<List<string>> blockLines = null;

        int pos;
        // Tokens are taken from the right end first. Each token is cut off together with what
        // follows it, so the part left in line still holds the earlier tokens.
        while ((pos = StringUtil.LastIndexOfText(line, TokenPrefix, line.Length - 1)) > -1)
        {
            if (App.CancelRequested)
                return false;

            string token = Identifiers.ReadIdentifier(line, pos);
            if (token.Length == 0)
                return false;

            // If the prefix is found but its block is not in the dictionary, the method returns
            // false.
            bool isTokenProcessed = storedBlocks.ContainsKey(token);
            if (!isTokenProcessed)
                return false;

            string remaining;
            // Text after the token, e.g. ');', is saved and later appended to the last converted
            // line of the block.
            int remainingPos = pos + token.Length;
            if (remainingPos < line.Length)
                remaining = line.Substring(remainingPos);
            else
                remaining = "";

            line = line.Substring(0, pos).TrimEnd();

            List<string> storedText = storedBlocks[token];

            bool startedInGlobal;
            // A header ending in a closed parenthesized list pushes a lambda block onto the state:
            // the Function kind when the word before '(' is Function, the Sub kind otherwise.
            if (StringUtil.EndsWithChar(line, ')'))
            {
                int openParen = Brackets.FindOpening(line, line.Length - 1);
                if (openParen > -1)
                {
                    if (CodeText.EndsWithAt(line, openParen - 1, "Function", true, true, true))
                        state.Blocks.Push(new BlockInfo(BlockKind.FunctionLambdaBlock, ParserState.HeaderState, CodeText.GetIndentation(line), state));
                    else
                        state.Blocks.Push(new BlockInfo(BlockKind.SubLambdaBlock, ParserState.HeaderState, CodeText.GetIndentation(line), state));
                }
            }

            // Outside a method, InsideMethod is set for the conversion of this block and cleared
            // afterwards, so the body is converted as method code.
            if (state.InsideMethod)
                startedInGlobal = false;
            else
            {
                state.InsideMethod = true;
                startedInGlobal = true;
            }

            ConvertBlock(storedText, state);

            // The saved trailing text is appended after conversion, so it does not go through the
            // main pass itself.
            if (remaining.Length > 0)
                storedText[storedText.Count - 1] += remaining;

            if (startedInGlobal)
                state.InsideMethod = false;

            if (blockLines == null)
                blockLines = new Stack<List<string>>();
            // Blocks are pushed right to left and popped later, so they are written in the order
            // their tokens appeared on the line.
            blockLines.Push(storedText);

            storedBlocks.Remove(token);
        }

        if (blockLines != null)
        {
            // The line, now without tokens, is written first, followed by each block line; every
            // written line is preceded by CRLF.
            if (line.Length > 0)
                output.Append("\r\n" + line);
            while (blockLines.Count > 0)
            {
                List<string> storedGroup = blockLines.Pop();
                for (int index = 0; index < storedGroup.Count; index++)
                {
                    string currentLine = storedGroup[index];
                    currentLine = LineText.FinishLine(currentLine);
                    storedGroup[index] = currentLine;
                    output.Append("\r\n" + storedGroup[index]);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Converts the given stored block lines.
    /// </summary>
    private static void ConvertBlock(List<string> blockLines, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        // Joins the lines with CRLF, runs the main pass on the text in the given state, and
        // replaces the list contents in place so the caller's reference sees the converted lines.
        string block = "";
        for (int index = 0; index < blockLines.Count; index++)
        {
            string line = blockLines[index];
            if (index > 0)
                block += "\r\n";
            block += line;
        }

        ConversionNotes.ClearPending();
        // Trailing blanks and leading line breaks are trimmed so the split result doesn't begin or
        // end with empty lines.
        block = JavaToVBConverter.ConversionPasses.MainPass(block, true, true, state, state.InsideMethod, "").TrimEnd().TrimStart(new char[] { '\n', '\r' });

        blockLines.Clear();
        blockLines.AddRange(CodeText.SplitLines(block));
    }

    /// <summary>
    /// Maps a token name to its block lines. ConvertBlockLambdas adds entries, and
    /// RestoreBlockLambdas removes each one as it expands it.
    /// </summary>
    private static readonly Dictionary<string, List<string>> storedBlocks = new Dictionary<string, List<string>>();
    private static int tokenCount;
}
