global using InfoNode = Variable;

// The obfuscated callers' names for Variable's members (Utility.cs, Variable.Resolve.cs).
internal partial class Variable
{
	public void _g3819(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);
	public void ProcessMemberAccess(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);

	public bool _g2350(string access, bool exactMatch, out string typeName, out string typeArguments, out string arraySuffix, bool ignoreArrays = false) => TryResolveMember(access, exactMatch, out typeName, out typeArguments, out arraySuffix, ignoreArrays);
	public bool Copyright_LorriVik_g2441(string access, out string typeName, out string typeArguments, out string arraySuffix, bool ignoreArrays = false) => TryResolveType(access, out typeName, out typeArguments, out arraySuffix, ignoreArrays);
}
