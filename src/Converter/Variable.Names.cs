// The symbol records' names for Variable (Utility.cs), the declared type of a field, a local or a method result.
internal partial class Variable
{
	// the Java type name, as a parameter record (ArgumentInfo._g139) and the renamed-type lists hold it
	public string Name => JavaType;

	public string _g139 => JavaType;

	// a user type's full name, another type's Java name
	public string FullName => SymbolTable.Current.FindType(JavaType, TypeArgumentCount)?.FullName ?? JavaType;

	public void Qualify(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);
}
