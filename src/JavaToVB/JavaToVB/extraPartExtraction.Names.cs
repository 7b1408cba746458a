using System.Collections.Generic;

// The obfuscated names of extraPartExtraction members whose work Search and LineAnalysis do (it compiles with them).
internal static partial class extraPartExtraction
{
	public static bool _g1732(ref string declaration, out string name, out string type, out string brackets, out string typeArguments, out string javaType, out bool isVarArgs, out bool isFinal) => Search.GetParameterDeclarationDetails(ref declaration, out name, out type, out brackets, out typeArguments, out javaType, out isVarArgs, out isFinal);

	public static bool Copyright_LorriVik_g1746(List<string> lines, int index, bool notAtClassLevel) => LineAnalysis.IsLocalTypeBody(lines, index, notAtClassLevel);
}
