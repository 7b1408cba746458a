global using _g3767 = Variable;

// The obfuscated callers' name for Variable.Replace (Utility.cs).
internal partial class Variable
{
	public void _g3819(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);
}
