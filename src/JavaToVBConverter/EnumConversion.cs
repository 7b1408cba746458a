global using StatementType = JavaStatementKind;
using System.Collections.Generic;
using System.Text;

namespace JavaToVBConverter;

/// <summary>The names the main pass uses for TypeTransformer (Java enums, complex ones as classes).</summary>
internal class EnumConversion : TypeTransformer
{
	public bool IsComplex => IsConvertingToClass;

	public void ConvertHeader(ref string line, ConversionPasses.ConversionState state, ref LineClassification kind) => ConvertEnumHeader(ref line, state, ref kind);

	public void ConvertMember(ref string line, ConversionPasses.ConversionState state, List<string> lines, int index, StringBuilder output, ref string attributes, ref string trailingComment,
	                          ref bool skipLine, ref bool lineFinished, List<PendingReplacement> pendingReplacements) =>
		NowInsideEnum(ref line, state, lines, index, output, ref attributes, ref trailingComment, ref skipLine, ref lineFinished, pendingReplacements);

	public void Finish(StringBuilder output, string line) => WriteEnumEnding(output, line);

	public void Reset() => ResetEnumTransformVars();

	public void WriteConstructorEnd(string line, StringBuilder output, ConversionPasses.ConversionState state) => WriteConstructorInitialization(line, output, state);

	public void AdjustConstructor(ref string line) => AddEnumConstructorParameters(ref line);
}

/// <summary>The names the main pass uses for BypassTypeConversion (the Imports a file needs).</summary>
internal class ImportTracker : BypassTypeConversion
{
	public void Collect(ref string line) => _addUsings(ref line);

	public void RequireInterop() => add_Using_System_Runtime_InteropServices();

	public string BuildImports(StringBuilder output) => _getUsingsOutput(output);
}

/// <summary>The name the main pass uses for _g3917 (a return value adapted to the method's return type).</summary>
internal class ReturnTypeConversion : _g3917
{
	public ReturnTypeConversion(string typeName, string typeArguments, string arraySuffix) : base(typeName, typeArguments, arraySuffix)
	{
	}

	public bool Convert(ref string value) => Copyright_LorriVik_g3921(ref value);
}
