global using _g3767 = Variable;
global using InfoNode = Variable;

// The other callers' names for Variable.Replace (Utility.cs).
internal partial class Variable
{
	public void _g3819(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);
	public void ProcessMemberAccess(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);
}
