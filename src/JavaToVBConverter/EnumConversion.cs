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

	public void RequireGenericCollections() => _addUsing_System_Collections_Generic();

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

/// <summary>The names TypeTransformer uses for the member conversions and for commenting out.</summary>
internal static class DeclarationConverter
{
	public static void ConvertModifiers(ref string line, bool addFriend) => MemberConversion.ConvertModifiers(ref line, addFriend);

	public static void ConvertTypes(ref string line, bool inDeclaration) => TypeReplacements.ReplaceTypes(ref line, inDeclaration);

	public static void ConvertFieldDeclaration(ref string line, string typeName, bool prescan, List<MemberSymbol> baseFields, List<string> lines, string fileName, out bool isTransient,
	                                           Dictionary<string, string> typeAliases, Dictionary<string, string> memberAliases) =>
		MemberConversion.ConvertFieldDeclaration(ref line, typeName, prescan, baseFields, lines, fileName, out isTransient, typeAliases, memberAliases);

	public static void ConvertAbstractMethodHeader(ref string line, out BlockKind blockKind, string typeName, bool isInterface, out string returnType, List<string> implementedInterfaces,
	                                               bool registerParameters, out string methodName, bool isOverride, out bool isSynchronized, out int parameterCount, out ReturnTypeInfo returnTypeInfo) =>
		MemberConversion.ConvertMethodHeader(ref line, out blockKind, typeName, isInterface, out returnType, implementedInterfaces, registerParameters, out methodName, isOverride,
			out isSynchronized, out parameterCount, out returnTypeInfo);
}

internal static class LineCommenter
{
	public static string CommentOut(string line) => LineParsing.CommentOutLine(line);
}

internal static class MethodCommenter
{
	public static void CommentOutMethod(ref string header, List<string> lines, int index) => BlockHelper.CommentOut(ref header, lines, index);
}

internal static class CommentConverter
{
	public static void ConvertToComment(ref string line) => line = LineParsing.CommentOutLine(line);
}
