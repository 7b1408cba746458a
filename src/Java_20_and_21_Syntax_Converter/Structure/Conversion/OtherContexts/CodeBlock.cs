using System;

internal class CodeBlock
{
    public CodeBlockType Topmost { get; private set; }
    public bool AppendedInnerEnumValue { get; private set; }
    public EnumCategory EnumCategory { get; private set; }

    public readonly string Indentation = "";
    public string Label { get; private set; } = "";
    public string EndStatement { get; private set; } = "";
    public string LoopUpdateCode { get; private set; } = "";
    public string EnumCastType { get; private set; } = "";

    public CodeBlock(CodeBlockType p_BlockType, string p_Indentation, Differentiator.State p_State)
    {
        Topmost = p_BlockType;
        EnumCategory = EnumCategory.HeaderState;
        Indentation = p_Indentation;
        TakeDanglingLabel(p_State);
    }

    public CodeBlock(CodeBlockType p_BlockType, EnumCategory p_EnumCategory, string p_Indentation, Differentiator.State p_State)
    {
        Topmost = p_BlockType;
        EnumCategory = p_EnumCategory;
        Indentation = p_Indentation;
        TakeDanglingLabel(p_State);
    }

    public void WaitForClosingBrace()
    {
        EnumCategory = EnumCategory.WaitingForClosingBrace;
    }

    public void ConvertElseIfToElse()
    {
           if (Topmost == CodeBlockType.ElseIfBlock)
            Topmost = CodeBlockType.ElseBlock;
    }

    private void TakeDanglingLabel(Differentiator.State p_State)
    {
        if ( Topmost != CodeBlockType.ClassBlock && Topmost != CodeBlockType.EnumBlock && Topmost != CodeBlockType.InterfaceBlock && Topmost != CodeBlockType.FunctionBlock && Topmost != CodeBlockType.SubBlock && p_State != null && p_State.DanglingLabel.Length > 0 )
        {
            Label = p_State.DanglingLabel;
            p_State.DanglingLabel = "";
        }
    }

    public void AdjustEnumCast( ref string p_Text )
    {
        // Find the first open parenthesis.
        int firstOpenParenthesis = p_Text.IndexOf('(');

        if (firstOpenParenthesis > -1)
        {
            string before;
            string inParenthesis;
            string after;

            if (ParenthesisParser.TrySplit(StringHelper.SubstringFrom(p_Text, firstOpenParenthesis) , out before , out inParenthesis , out after , false , false))
            {
                if (Options.Enums.ConvertNullableCasts && before == "System.Nullable" && inParenthesis.Length > 0)
                {
                    string InParenthesisWithoutPrefix = StringHelper.TrimStartFrom(inParenthesis, 0).Substring("Of ".Length).Trim();

                    if (KnownTypes.Enums.Contains(InParenthesisWithoutPrefix))
                        EnumCastType = InParenthesisWithoutPrefix;

                }
                else if( KnownTypes.Enums.Contains(before) )
                {
                    EnumCastType = before;
                }

                if (EnumCastType.Length > 0 && Options.Enums.UseInnerEnumValue && KnownTypes.Enums.HasInnerEnumValue(EnumCastType))
                {
                    AppendedInnerEnumValue = true;
                    p_Text = p_Text.Substring(0, (p_Text.Length - 1) ) + ".innerEnumValue)";
                }
            }
        }
    }

    public void SetLoopInfo( string p_LoopVariable, string p_OtherLoopVariable, string p_LoopUpdateCode )
    {
        LoopUpdateCode = p_LoopUpdateCode;

        if ( Topmost == CodeBlockType.ForBlock)
        {
            if (Options.Formatting.LoopVariableAfterNext)
            {
                if (p_LoopVariable.Length > 0)
                    EndStatement = BlockEnds.Next + " " + p_LoopVariable;
                else
                    EndStatement = BlockEnds.Next + " " + p_OtherLoopVariable;
            }
            else
            {
                EndStatement = BlockEnds.Next;
            }
        }
    }
}
