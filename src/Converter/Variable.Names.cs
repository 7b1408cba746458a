// The symbol records' names for Variable (Utility.cs), the declared type of a field, a local or a method result.
internal partial class Variable
{
	// the Java type name, as the renamed-type lists hold it
	public string Name => JavaType;

	// the .NET type name, as a method record's parameter (ArgumentInfo._g139 from SymbolTable.Members.cs's _g3833) holds it: a getter's
	// result and its setter's parameter make a property when they are of one type
	public string _g139 => Type;

	// a user type's full name, another type's Java name
	public string FullName => SymbolTable.Current.FindType(JavaType, TypeArgumentCount)?.FullName ?? JavaType;

	public void Qualify(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);
}
