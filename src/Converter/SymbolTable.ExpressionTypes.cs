// TypeInference's questions to the symbol table: the declared type of a local or a field of the current class.
internal sealed partial class SymbolTable
{
	public bool TryGetExpressionType(string expression, out string typeName, out string genericArguments, out string arraySuffix)
	{
		Variable type = FindDeclaredType(expression);
		typeName = type == null ? "" : type.JavaType;
		genericArguments = type == null ? "" : type.JavaTypeArguments;
		arraySuffix = type == null ? "" : type.ArrayDimensions;
		return type != null || JavaParser.TryGetVariableType(expression, out typeName, out genericArguments, out arraySuffix);
	}

	// the same in .NET names
	public bool TryGetTargetExpressionType(string expression, out string typeName, out string genericArguments, out string arraySuffix)
	{
		Variable type = FindDeclaredType(expression);
		typeName = type == null ? "" : type.Type;
		genericArguments = type == null ? "" : type.TypeArguments;
		arraySuffix = type == null ? "" : type.ArraySuffix;
		return type != null;
	}

	// a plain name (or this.name): the innermost local of that name, else the field of the current class
	private Variable FindDeclaredType(string expression)
	{
		ImportedMember symbol = FindDeclared(expression);
		return symbol == null ? null : symbol.Mapping;
	}
}
