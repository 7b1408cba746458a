global using Block = CodeBlock;
global using BlockInfo = CodeBlock;
using System.Collections.Generic;
using System.Text;
using JavaToVBConverter;

/// <summary>The names the stage 2 passes use for OtherContextMisc's block ends.</summary>
internal static class BlockClosing
{
	public static void CloseBlock(ConversionPasses.ConversionState state, List<string> lines, int index, bool closingBrace, out bool typeEnded, out bool methodEnded, out bool interfaceEnded,
	                              out bool enumEnded) =>
		OtherContextMisc.CloseBlock(state, lines, index, closingBrace, out typeEnded, out methodEnded, out interfaceEnded, out enumEnded);

	public static void AppendClosingComment(List<string> lines, int index, StringBuilder output, ref string trailingComment) =>
		OtherContextMisc.AppendPendingBlockEnd(lines, index, output, ref trailingComment);

	/// <summary>The loop a 'continue' belongs to; its update code goes before the jump.</summary>
	public static Block FindLambdaBlock(Stack<Block> blocks) => OtherContextMisc.GetInnermostLoopBlock(blocks);
}
