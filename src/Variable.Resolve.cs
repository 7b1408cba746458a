// The declared type of an expression that starts with the variable (a field, a local or a call's result), as the symbol
// records ask it (ImportedMember.Mapping, the method record _g3725): access is what follows the reference ("", "[i]", ".get(i)", ...).
internal partial class Variable
{
	// the variable's own type, or through each index or item access the type of an array's elements or of a collection's items;
	// with exactMatch only the reference itself (no access) resolves
	public bool TryResolveMember(string access, bool exactMatch, out string typeName, out string typeArguments, out string arraySuffix, bool ignoreArrays = false)
	{
		Variable resolved = exactMatch && access.Trim().Length > 0 ? null : ResolveAccess(access);
		return GetTypeParts(resolved, ignoreArrays, out typeName, out typeArguments, out arraySuffix);
	}

	// the type of the elements or items of what the access gives (the variable of a for-each loop over it)
	public bool TryResolveType(string access, out string typeName, out string typeArguments, out string arraySuffix, bool ignoreArrays = false)
	{
		Variable resolved = ResolveAccess(access);
		if (resolved != null)
		{
			resolved = resolved.IsArray ? resolved._elementVariable : resolved._itemVariable;
		}
		return GetTypeParts(resolved, ignoreArrays, out typeName, out typeArguments, out arraySuffix);
	}

	private Variable ResolveAccess(string access)
	{
		string text = access.Trim();
		string expression = "";
		int end = 0;
		Variable current = this;
		while (current != null && end < text.Length)
		{
			current = current.GetNextVariable(ref text, ref expression, ref end, out _);
		}
		return current;
	}

	private static bool GetTypeParts(Variable variable, bool ignoreArrays, out string typeName, out string typeArguments, out string arraySuffix)
	{
		typeName = variable == null ? "" : variable.Type;
		typeArguments = variable == null ? "" : variable.TypeArguments;
		arraySuffix = variable == null || ignoreArrays ? "" : variable.ArraySuffix;
		return variable != null;
	}
}
