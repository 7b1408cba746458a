using System.Collections.Generic;
using System.Text;

/// <summary>The names Util uses for the line and type helpers of the stage 2 passes (other members are written by their owners).</summary>
internal static partial class Expressions
{
	public static void SplitType(string type, out string typeName, out string genericPart, out string arrayPart) => LineParsing.ParseType(type, out typeName, out genericPart, out arrayPart);

	public static int NextCodeLine(List<string> lines, int start) => LineParsing.NextNonEmptyLine(lines, start);

	public static int PreviousCodeLine(List<string> lines, int start) => LineParsing.PreviousNonEmptyLine(lines, start);

	public static string WithoutGenerics(string type) => LineParsing.StripGenerics(type);
}

internal static partial class ExpressionRules
{
	public static void ConvertReference(ref string line, string operand, string memberName, ref int operandStart, ref int operandEnd) =>
		ConversionUtil.ConvertNullComparisons(ref line, operand, memberName, ref operandStart, ref operandEnd);

	public static string ParseInterfaceName(string name, out bool isGeneric, out string typeArguments) => ConversionUtil.SplitGenericName(name, out isGeneric, out typeArguments);

	public static bool IsModifiedInLoop(List<string> lines, string limit, int lineIndex) => ConversionUtil.IsLoopLimitModified(lines, limit, lineIndex);

	public static void ExtractAssignments(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, ref bool declarationsAdded) =>
		ConversionUtil.ExtractAssignmentsWithinExpressions(ref line, output, lines, ref lineIndex, ref declarationsAdded);
}

internal static partial class Declarations
{
	public static bool TryParse(string declaration, bool isJava, out string modifiers, out string type, out string arraySuffix, out List<string> names, out bool hasInitializers,
	                            out List<string> initializers, out string typeArguments, out bool isTransient, out List<string> nameArraySuffixes, out bool hasNameArraySuffixes,
	                            out string javaType, out bool isImplicitlyTyped) =>
		Search.GetVariableDeclarationDetails(declaration, isJava, out modifiers, out type, out arraySuffix, out names, out hasInitializers, out initializers, out typeArguments, out isTransient,
			out nameArraySuffixes, out hasNameArraySuffixes, out javaType, out isImplicitlyTyped);

	public static int IndexOfParameterList(string header) => VariableDeclarationParser.GetParametersPosition(header);
}

internal static partial class Modifiers
{
	public static bool ParseParameter(ref string parameter, out string name, out string type, out string arraySuffix, out string typeArguments, out string javaType, out bool isVarArgs,
	                                  out bool isFinal) =>
		Search.GetParameterDeclarationDetails(ref parameter, out name, out type, out arraySuffix, out typeArguments, out javaType, out isVarArgs, out isFinal);
}

internal static partial class TypeMapping
{
	public static string ToVb(string javaType) => TypeConversion.ConvertType(javaType);
}

internal static class NameMarkers
{
	public static string Anonymous => AnonymousInnerClasses.AnonymousClassName;
}
