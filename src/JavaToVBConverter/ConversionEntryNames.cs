global using ExtraHelperClass = RectangularArrayHelper;
using JavaToVBConverter;

/// <summary>The names the program's conversion path uses for the stage 2 passes.</summary>
internal static class CSharpCodeProcessor
{
	public static string PreliminaryPass(string code, bool nested, bool trackIndentation, ConversionPasses.ConversionState state, bool insideMethod, string fileName) =>
		ConversionPasses.MainPass(PrepareFile(code, nested), nested, trackIndentation, state, insideMethod, fileName);

	public static string CompleteConversionCode(string code, string fileName, bool suppressLineLimit) => ConversionPasses.FinalPass(PrepareFile(code, false), fileName, suppressLineLimit);

	// A file's stage 2 input: VB comment markers, and the file's own indentation step (a folder conversion runs each
	// pass over all files, so the step set by the last file's stage 1 is not this file's).
	internal static string PrepareFile(string code, bool nested)
	{
		if (!nested)
			Indentation.Follow(code);
		return LineParsing.ToTargetComments(code);
	}
}

/// <summary>The names the snippet and folder conversions use for the stage 2 passes.</summary>
internal static class Copyright_LorriVik_g3651
{
	public static string _g3669(string code, bool nested, bool trackIndentation, bool insideMethod, string fileName) =>
		ConversionPasses.MainPass(CSharpCodeProcessor.PrepareFile(code, nested), nested, trackIndentation, null, insideMethod, fileName);

	public static string _g3670(string code, string fileName, bool suppressLineLimit) => ConversionPasses.FinalPass(CSharpCodeProcessor.PrepareFile(code, false), fileName, suppressLineLimit);
}

/// <summary>The VB helper classes the converted code needs, appended to it.</summary>
internal static class DirectConversionPass
{
	public static void PerformDirectConversions(ref string code) => HelperClassManager.AppendRequiredHelperClasses(ref code);
}

internal static class _g3617
{
	public static void _g3625(HelperClass helperClass) => HelperClassManager.SetRequired(helperClass);

	public static void _g3629(string folder) => HelperClassManager.WriteRequiredHelperClasses(folder);
}

namespace JavaToVBConverter
{
	internal static class _g3739
	{
		public static void Copyright_LorriVik_g86() => ConversionPasses.Reset();
	}

	internal static class _g3727
	{
		public static void Copyright_LorriVik_g86() => BlockLambdaConverter.Initialize();
	}

	internal static class _g3705
	{
		public static void Copyright_LorriVik_g3716() => HelperClassManager.ResetAll();
	}
}
