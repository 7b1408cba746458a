global using Formatting = Options.Formatting;
using System.Collections.Generic;
using System.Text;

namespace Options
{
	// The names the conversion code reads VBTargetOptions (VBTargetOptions.cs) and the other output options by; one key per option.
	internal static class Formatting
	{
		public static bool UseImplicitLineContinuation => VBTargetOptions.ImplicitLineContinuations;
		public static bool KeepBlankLines => VBTargetOptions.UseGenerousLineSpacing;
		public static bool BlankLineBeforeBlockEnd => VBTargetOptions.UseGenerousLineSpacing;
		public static bool RemoveRedundantParentheses => VBTargetOptions.OmitParenthesesOnDefaultConstructorCalls;
		public static bool JoinContinuedLines => VBTargetOptions.SingleLineIfStatements;
		public static bool LoopVariableAfterNext => VBTargetOptions.IncludeNextTags;
		public static string Indent => global::Indentation.Unit;

		public static void HandleBlankLines(string line, List<string> lines, int index, ref int insertIndex, StringBuilder output) => VBTargetOptions.AddGenerousLineSpacing(line, lines, index, ref insertIndex, output);
		public static void Apply(ref string line, List<string> lines, int index) => Custom.ApplyReplacements(ref line, lines, index);
	}

	internal static class Custom
	{
		private const string HeaderKey = "file_header";
		public static string Header => TorbeLio.GetStringSetting(HeaderKey, "");

		public static void ApplyReplacements(ref string line, List<string> lines, int index) => TorbeLio.ApplyCustomReplacements(ref line);
	}

	internal static class Vb
	{
		public static bool ArraySuffixOnType => VBTargetOptions.ArraySpecifierAfterType;
		public static bool OmitByVal => VBTargetOptions.OmitByVal;
	}

	internal static class VB
	{
		public static bool UseImplicitLineContinuation => Formatting.UseImplicitLineContinuation;
	}

	internal static class Current
	{
		public static bool ConvertMapGetToGetValueOrNull => DotNetTargetOptions.ConvertHashMapGetToStrictEquivalent;
		public static bool ConvertIsMethodsToProperties => DotNetTargetOptions.MethodsToPropertiesIncludeIs;
		public static bool ConvertGetSetMethodsToProperties => DotNetTargetOptions.MethodsToProperties;
		public static bool ConvertFunctionalInterfaces => DotNetTargetOptions.FunctionalInterfacesToDelegates;
		public static bool NullableDates => DotNetTargetOptions.UseNullableDateTime;
		public static bool NullableValueTypes => DotNetTargetOptions.EnumTypesToNullableTypes;
		public static bool ConvertWrappersToNullable => DotNetTargetOptions.EnumTypesToNullableTypes;
		public static bool UseAsNewSyntax => VBTargetOptions.UseAsNew;
		public static bool CompactDeclarations => VBTargetOptions.UseImplicitArrayCreation;
		public static bool BlankLineAfterLoops => VBTargetOptions.UseGenerousLineSpacing;

		private const string KeepArraySizeDeclarationsKey = "keep_array_size_declarations";
		public static bool KeepArraySizeDeclarations => TorbeLio.GetBooleanSetting(KeepArraySizeDeclarationsKey, false);

		private const string IndentSizeKey = "indent_size";
		public static int IndentSize => TorbeLio.Copyright_LorriVik_g2871(IndentSizeKey, 4);
	}
}
