// A Java member that keeps its meaning in .NET under another name (Variable.GetMemberReplacements): "name(args)" becomes "NetName(args)",
// or "NetName" when the .NET member is a property.
internal class MemberReplacementInfo
{
	public readonly string JavaName;
	public readonly string NetName;
	public readonly int ParameterCount;
	public readonly bool IsProperty;

	public MemberReplacementInfo(string javaName, string netName, int parameterCount, bool isProperty)
	{
		JavaName = javaName;
		NetName = netName;
		ParameterCount = parameterCount;
		IsProperty = isProperty;
	}
}
