using System.Collections.Generic;

/// <summary>The names the main pass uses for AnonymousInnerClasses.</summary>
internal static class AnonymousClassConversion
{
	public static string AnonymousMarker => AnonymousInnerClasses.AnonymousClassName;

	public static bool TryFind(string line, List<string> lines, int index, out string baseTypeName, out string typeArguments, out int newPosition, out int openingBraceLine,
	                           out int closingBraceLine) =>
		AnonymousInnerClasses.IsAnonymousInnerClassDeclaration(line, lines, index, out baseTypeName, out typeArguments, out newPosition, out openingBraceLine, out closingBraceLine);

	public static bool Convert(ref string line, bool isInstanceContext, bool skipMemberAnalysis, Dictionary<string, string> variableTypes, Dictionary<string, string> variableGenerics,
	                           string baseTypeName, string typeArguments, List<string> lines, int index, int newPosition) =>
		AnonymousInnerClasses.CreateAnonymousClassForLiveVariables(ref line, isInstanceContext, skipMemberAnalysis, variableTypes, variableGenerics, baseTypeName, typeArguments, lines, index,
			newPosition);

	public static void FlushPendingLines(List<string> lines, ref int insertIndex) => AnonymousInnerClasses.CreateAnonymousClasses(lines, ref insertIndex);

	/// <summary>After a named type ends, the anonymous classes of the next one are numbered afresh.</summary>
	public static void EndAnonymousClass() => AnonymousInnerClasses.Initialize();
}

/// <summary>The names the main pass uses for _g2028 (instance field initializers moved to InitializeInstanceFields).</summary>
internal static class InstanceFieldInitialization
{
	public static bool IsNeeded => _g2028._g2035;

	public static void InsertInitializer(List<string> lines, int insertAfterIndex, string indentation) => _g2028._g2032(lines, insertAfterIndex, indentation);
}
