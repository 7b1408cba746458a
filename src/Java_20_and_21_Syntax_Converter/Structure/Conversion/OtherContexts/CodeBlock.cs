/*
 * Holds the state of one open block on the conversion state's block stack: its kind, whether its
 * header or body is being read, its indentation, an optional label, and what to write when it
 * closes. Both constructors claim any label left pending in the state. SetSwitchExpression may
 * redirect a switch header to an inner enum value, and SetLoopParts stores the loop update code
 * and, for a for loop, the end statement.
 */
using System;

internal class CodeBlock
{
    public CodeBlockType Kind { get; private set; }
    public bool SwitchOnInnerEnum { get; private set; }
    public EnumCategory Status { get; private set; }

    public readonly string Indentation = "";
    public string Label { get; private set; } = "";
    public string EndStatement { get; private set; } = "";
    public string LoopUpdateCode { get; private set; } = "";
    public string SwitchEnumType { get; private set; } = "";
    public string TrailingComment => LoopUpdateCode;

    public CodeBlock(CodeBlockType p_BlockType, string p_Indentation, JavaToVBConverter.ConversionPasses.ConversionState p_State)
    {
        Kind = p_BlockType;
        Status = EnumCategory.HeaderState;
        Indentation = p_Indentation;
        TakeDanglingLabel(p_State);
    }

    public CodeBlock(CodeBlockType p_BlockType, EnumCategory p_EnumCategory, string p_Indentation, JavaToVBConverter.ConversionPasses.ConversionState p_State)
    {
        Kind = p_BlockType;
        Status = p_EnumCategory;
        Indentation = p_Indentation;
        TakeDanglingLabel(p_State);
    }

    public void EndHeader() => OpenBody();

    public void OpenBody()
    {
        Status = EnumCategory.WaitingForClosingBrace;
    }

    public void ConvertElseIfToElse()
    {
           if (Kind == CodeBlockType.ElseIfBlock)
            Kind = CodeBlockType.ElseBlock;
    }

    /// <summary>
    /// Only statement blocks take the pending label; class, enum, interface, function and sub
    /// blocks leave it in place. Clearing LastLabel after taking it gives each label to exactly one
    /// block.
    /// </summary>
    private void TakeDanglingLabel(JavaToVBConverter.ConversionPasses.ConversionState p_State)
    {
        if ( Kind != CodeBlockType.ClassBlock && Kind != CodeBlockType.EnumBlock && Kind != CodeBlockType.InterfaceBlock && Kind != CodeBlockType.FunctionBlock && Kind != CodeBlockType.SubBlock && p_State != null && p_State.LastLabel.Length > 0 )
        {
            Label = p_State.LastLabel;
            p_State.LastLabel = "";
        }
    }

    /// <summary>
    /// Infers the type of the text from the first '(' onward. If that type is a known enum,
    /// directly or wrapped in System.Nullable when that option is on, SwitchEnumType records it.
    /// Text with no '(' or no inferred type is left unchanged.
    /// </summary>
    public void SetSwitchExpression( ref string p_Text )
    {
        // Find the first open parenthesis.
        int firstOpenParenthesis = p_Text.IndexOf('(');

        if (firstOpenParenthesis > -1)
        {
            string before;
            string inParenthesis;
            string after;

            if (TypeInference.TryGetExpressionType(StringHelper.SubstringFrom(p_Text, firstOpenParenthesis) , out before , out inParenthesis , out after , false , false))
            {
                if (Options.Enums.ConvertNullableCasts && before == "System.Nullable" && inParenthesis.Length > 0)
                {
                    // Drops the first three characters ("Of ") of the trimmed type argument, so
                    // "Of Color" becomes "Color" before the enum lookup.
                    string InParenthesisWithoutPrefix = StringHelper.TrimStartFrom(inParenthesis, 0).Substring("Of ".Length).Trim();

                    if (KnownTypes.Enums.Contains(InParenthesisWithoutPrefix))
                        SwitchEnumType = InParenthesisWithoutPrefix;

                }
                else if( KnownTypes.Enums.Contains(before) )
                {
                    SwitchEnumType = before;
                }

                if (SwitchEnumType.Length > 0 && Options.Enums.UseInnerEnumValue && KnownTypes.Enums.HasInnerEnumValue(SwitchEnumType))
                {
                    SwitchOnInnerEnum = true;
                    // Replaces the last character, taken to be the closing parenthesis, so
                    // "(color)" becomes "(color.innerEnumValue)". The caller sees the change
                    // through ref.
                    p_Text = p_Text.Substring(0, (p_Text.Length - 1) ) + ".innerEnumValue)";
                }
            }
        }
    }

    /// <summary>
    /// LoopUpdateCode is kept for every block kind, but EndStatement is set only for a for loop.
    /// For example, with LoopVariableAfterNext on, an empty p_LoopVariable and "j" as
    /// p_OtherLoopVariable, the end becomes BlockEnds.Next + " j".
    /// </summary>
    public void SetLoopParts( string p_LoopVariable, string p_OtherLoopVariable, string p_LoopUpdateCode )
    {
        LoopUpdateCode = p_LoopUpdateCode;

        if ( Kind == CodeBlockType.ForBlock)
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
