using System.Collections.Generic;
using System.Text;
using JavaToVBConverter;

/// <summary>The names the main pass uses for BlockLambdaConverter.</summary>
internal static class InitializerHandling
{
	public static void CollectInitializers(ref string line, List<string> lines, int index, ref int currentIndex, ConversionPasses.ConversionState state, StringBuilder output) =>
		BlockLambdaConverter.ConvertBlockLambdas(ref line, lines, index, ref currentIndex, state, output);

	public static bool TryAppendLine(ref string line, StringBuilder output, ConversionPasses.ConversionState state) => BlockLambdaConverter.RestoreBlockLambdas(ref line, output, state);
}

/// <summary>The name the main pass uses for EnumeratorMethodConverter.</summary>
internal static class LoopConditions
{
	public static void ConvertWhileCondition(ref string line, List<string> lines, int index) => EnumeratorMethodConverter.ConvertLoopCondition(ref line, lines, index);
}
