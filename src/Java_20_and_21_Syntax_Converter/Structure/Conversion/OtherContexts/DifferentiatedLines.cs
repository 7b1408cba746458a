/*
 * Turns the closing of a code block into the end statement written to the converted output.
 * CloseBlock pops the innermost block from the conversion state and decides whether an end
 * statement belongs there. It reports which method, class, interface or enum blocks were closed,
 * and stores its decision in the shared static _PendingBlockEnd record. AppendPendingBlockEnd
 * later writes that record out, so it relies on a CloseBlock call that stored one beforehand. The
 * two lookup helpers walk the same kind of block stack to find the targets of continue and break.
 */
using System.Collections.Generic;
using System.Text;

internal static class OtherContextMisc
{
    /// <summary>
    /// Single record shared by CloseBlock, which replaces it, and AppendPendingBlockEnd, which
    /// reads it; only the most recent decision is kept.
    /// </summary>
    private static PendingBlockEnd _PendingBlockEnd;

    /// <summary>
    /// Several kinds share one end keyword, such as if, else-if and else all ending in End If.
    /// Kinds not listed, such as DoWhileBlock or UnknownBlock, get an empty string, which
    /// PendingBlockEnd treats as nothing to write.
    /// </summary>
    private static string GetBlockEndStatement( CodeBlockType p_BlockType )
    {
        switch (p_BlockType)
        {
            case CodeBlockType.IfBlock:
            case CodeBlockType.ElseIfBlock:
            case CodeBlockType.ElseBlock:
                return BlockEnds.EndIf;
            case CodeBlockType.SwitchBlock:
                return BlockEnds.EndSelect;
            case CodeBlockType.ForBlock:
                return BlockEnds.Next;
            case CodeBlockType.WhileBlock:
                return BlockEnds.EndWhile;
            case CodeBlockType.SubBlock:
                return BlockEnds.EndSub;
            case CodeBlockType.FunctionBlock:
                return BlockEnds.EndFunction;
            case CodeBlockType.TryBlock:
            case CodeBlockType.CatchBlock:
            case CodeBlockType.FinallyBlock:
                return BlockEnds.EndTry;
            case CodeBlockType.UsingBlock:
            case CodeBlockType.TryWithResourceManagementBlock:
                return BlockEnds.EndUsing;
            case CodeBlockType.ClassBlock:
                return BlockEnds.EndClass;
            case CodeBlockType.EnumBlock:
                return BlockEnds.EndEnum;
            case CodeBlockType.InterfaceBlock:
                return BlockEnds.EndInterface;
            case CodeBlockType.FunctionLambdaBlock:
                return BlockEnds.EndFunction;
            case CodeBlockType.SubLambdaBlock:
                return BlockEnds.EndSub;
            case CodeBlockType.LockBlock:
                return BlockEnds.EndSyncLock;
            default:
                return "";
        }
    }

    public static CodeBlock GetInnermostLoopBlock( Stack<CodeBlock> p_CodeBlockStack )
    {
        if ( p_CodeBlockStack != null && p_CodeBlockStack.Count > 0 )
        {
            // Stack.ToArray returns items in pop order, so index 0 is the innermost block; with
            // [If, While, For] from top down the result is the While block.
            CodeBlock[] CodeBlocks = p_CodeBlockStack.ToArray();
            for ( int i = 0 ; i < CodeBlocks.Length ; i++ )
            {
                CodeBlockType CodeBlockTopmost = CodeBlocks[i].Kind;

                if ( CodeBlockTopmost == CodeBlockType.ForBlock ||
                     CodeBlockTopmost == CodeBlockType.WhileBlock ||
                     CodeBlockTopmost == CodeBlockType.DoWhileBlock )
                {
                    return CodeBlocks[i];
                }
            }
        }

        // Reached for a null or empty stack, or when no for, while or do-while block is open.
        return null;
    }

    /// <summary>
    /// Same walk as GetInnermostLoopBlock but also stops at a switch, since a break can leave
    /// either; with [If, Switch, While] from top down it returns the Switch block.
    /// </summary>
    public static CodeBlock GetInnermostBreakableBlock( Stack<CodeBlock> p_CodeBlockStack )
    {
        if ( p_CodeBlockStack != null && p_CodeBlockStack.Count > 0 )
        {
            CodeBlock[] CodeBlocks = p_CodeBlockStack.ToArray();
            for ( int i = 0 ; i < CodeBlocks.Length ; i++ )
            {
                CodeBlockType CodeBlockTopmost = CodeBlocks[i].Kind;

                if ( CodeBlockTopmost == CodeBlockType.SwitchBlock ||
                     CodeBlockTopmost == CodeBlockType.ForBlock ||
                     CodeBlockTopmost == CodeBlockType.WhileBlock ||
                     CodeBlockTopmost == CodeBlockType.DoWhileBlock )
                {
                    return CodeBlocks[i];
                }
            }
        }

        return null;
    }

    public static void AppendPendingBlockEnd(List<string> p_Lines, int p_LineCount, StringBuilder p_DifferentiatedLines, ref string p_NewBlockLead)
    {
        _PendingBlockEnd.AppendTo( p_DifferentiatedLines );

        // The lead text goes after the end statement as a trailing comment, and clearing it
        // through ref keeps it from being written twice.
        if ( p_NewBlockLead.Length > 0 )
        {
            p_DifferentiatedLines.Append( " " + App.CommentPrefix + p_NewBlockLead );
            p_NewBlockLead = "";
        }
    }

    public static void CloseBlock(JavaToVBConverter.ConversionPasses.ConversionState p_DifferentiatorState, List<string> p_Lines, int p_LineCount, bool p_ClosingBraceEncountered, out bool p_RemovedClassBlock, out bool p_RemovedMethod, out bool p_RemovedInterfaceBlock, out bool p_RemovedEnumBlock)
    {
        // Outputs are set first so the early return on an empty stack still leaves them all false.
        p_RemovedClassBlock = false;
        p_RemovedMethod = false;
        p_RemovedInterfaceBlock = false;
        p_RemovedEnumBlock = false;

        if ( p_DifferentiatorState.Blocks.Count == 0 )
        {
            return;
        }

        CodeBlock NextCodeBlock = p_DifferentiatorState.Blocks.Pop();

        bool EmitBlockEnd = true;
        // A popped block that fails this test is discarded without replacing the stored record.
        if ( p_ClosingBraceEncountered == false || NextCodeBlock.Status == EnumCategory.WaitingForClosingBrace )
        {
            switch (NextCodeBlock.Kind)
            {
                case CodeBlockType.UnknownBlock:
                    // An unknown block closed by a brace writes nothing; closed any other way, it
                    // keeps EmitBlockEnd true, but its kind has no end keyword.
                    if (p_ClosingBraceEncountered)
                        EmitBlockEnd = false;
                    break;
                case CodeBlockType.IfBlock:
                case CodeBlockType.ElseIfBlock:
                {
                    // When the next non-empty line starts with else, the if chain continues, so
                    // its single End If is held back for the last branch; -1 means no such line
                    // exists.
                    int BlockIndex = LineParsing.NextNonEmptyLine(p_Lines, p_LineCount + 1);

                    if (BlockIndex > -1 && LineText.StartsWithAt(p_Lines[BlockIndex], 0, Keywords.Else, true, false, true))
                        EmitBlockEnd = false;
                    break;
                }
                case CodeBlockType.DoWhileBlock:
                    // No end statement is written for a do-while at this point.
                    EmitBlockEnd = false;
                    break;
                case CodeBlockType.TryBlock:
                case CodeBlockType.CatchBlock:
                {
                    // A try or catch followed by catch or finally shares one End Try, which is
                    // written only after the last section.
                    int BlockIndex = LineParsing.NextNonEmptyLine(p_Lines, p_LineCount + 1);

                    if (BlockIndex > -1)
                    {
                        if (LineText.StartsWithAt(p_Lines[BlockIndex], 0, Keywords.Catch, true, false, true) ||
                            LineText.StartsWithAt(p_Lines[BlockIndex], 0, Keywords.Finally, true, false, true))
                            EmitBlockEnd = false;
                    }
                    break;
                }
                case CodeBlockType.SubBlock:
                case CodeBlockType.FunctionBlock:
                {
                    p_RemovedMethod = true;
                    break;
                }
                case CodeBlockType.EnumBlock:
                {
                    // Leaving the enum also clears the state's InsideEnum flag; the other flags
                    // are only reported to the caller.
                    p_DifferentiatorState.InsideEnum = false;
                    p_RemovedEnumBlock = true;
                    break;
                }
                case CodeBlockType.InterfaceBlock:
                {
                    p_RemovedInterfaceBlock = true;
                    break;
                }
                case CodeBlockType.ClassBlock:
                {
                    p_RemovedClassBlock = true;
                    break;
                }
                default:
                {
                    break;
                }
            }

            _PendingBlockEnd = new PendingBlockEnd(EmitBlockEnd, NextCodeBlock);
        }
    }

    /// <summary>
    /// Snapshot of a closed block, taken when it is popped, holding everything needed to write its
    /// end later.
    /// </summary>
    private class PendingBlockEnd
    {
        private readonly CodeBlockType Kind;
        private readonly string LoopUpdateCode;
        private readonly bool EmitBlockEnd;
        private readonly string EndText;
        private readonly string Label;

        public PendingBlockEnd( bool p_EmitBlockEnd , CodeBlock p_CodeBlock )
        {
            Kind = p_CodeBlock.Kind;
            LoopUpdateCode = p_CodeBlock.LoopUpdateCode;
            EmitBlockEnd = p_EmitBlockEnd;
            Label = p_CodeBlock.Label;

            if ( EmitBlockEnd )
            {
                string EndStatement;

                // An end statement stored on the block takes precedence over the per-kind mapping,
                // and the block's indentation is prefixed to whichever is used.
                if (p_CodeBlock.EndStatement.Length > 0)
                    EndStatement = p_CodeBlock.EndStatement;
                else
                    EndStatement = GetBlockEndStatement(p_CodeBlock.Kind);

                if (EndStatement.Length > 0)
                    EndText = p_CodeBlock.Indentation + EndStatement;
                else
                    EndText = "";
            }
            else
            {
                EndText = "";
            }
        }

        public void AppendTo( StringBuilder p_DifferentiatedLines )
        {
            // For a labelled loop labelled "outer", the order is the continue label, then the loop
            // update code, then the end statement, then the break label, so a continue jump still
            // runs the update before the loop ends.
            if (IsLoop(Kind) && Label.Length > 0)
                p_DifferentiatedLines.Append("\r\n" + LineMarkers.LabelLead + Label + LineAnalysis.ContinueLabelSuffix + ":");

            // The update code is appended as is, with no line break added here.
            if (LoopUpdateCode.Length > 0)
                p_DifferentiatedLines.Append(LoopUpdateCode);

            if (EmitBlockEnd && EndText.Length > 0)
            {
                // The option adds one empty line ahead of the end statement.
                if (Options.Formatting.BlankLineBeforeBlockEnd)
                    p_DifferentiatedLines.Append("\r\n");

                p_DifferentiatedLines.Append("\r\n" + EndText);
            }

            // The break label comes after the end statement, so jumping to it leaves the block; it
            // is written for any labelled block, not just loops.
            if (Label.Length > 0)
                p_DifferentiatedLines.Append("\r\n" + Label + LineAnalysis.BreakLabelSuffix + ":");
        }

        /// <summary>
        /// Same three loop kinds that GetInnermostLoopBlock looks for.
        /// </summary>
        private static bool IsLoop( CodeBlockType p_BlockType )
        {
            return p_BlockType == CodeBlockType.ForBlock ||
                   p_BlockType == CodeBlockType.WhileBlock ||
                   p_BlockType == CodeBlockType.DoWhileBlock;
        }
    }
}
