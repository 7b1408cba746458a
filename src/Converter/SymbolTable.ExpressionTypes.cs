using System.Collections.Generic;

// TypeInference's questions to the symbol table: the declared type of a local or a field of the current class.
internal sealed partial class _g3827
{
	public bool TryGetExpressionType(string expression, out string typeName, out string genericArguments, out string arraySuffix)
	{
		Variable type = FindDeclaredType(expression);
		typeName = type == null ? "" : type.JavaType;
		genericArguments = type == null ? "" : type.JavaTypeArguments;
		arraySuffix = type == null ? "" : type.ArrayDimensions;
		return type != null;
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
		string name = expression.Trim();
		bool fieldOnly = name.StartsWith("this.");
		if (fieldOnly)
			name = name.Substring(5);
		if (!Identifiers.IsIdentifier(name))
			return null;
		if (!fieldOnly)
		{
			for (int i = Copyright_LorriVik_g2606.Count - 1; i >= 0; i--)
			{
				if (Copyright_LorriVik_g2606[i].Copyright_LorriVik_g506 == name)
					return Copyright_LorriVik_g2606[i].Mapping;
			}
		}
		List<Copyright_LorriVik_g3761> classFields;
		if (_g2607.TryGetValue(_g3688._g3689._g2407, out classFields))
		{
			foreach (Copyright_LorriVik_g3761 field in classFields)
			{
				if (field.Copyright_LorriVik_g506 == name)
					return field.Mapping;
			}
		}
		return null;
	}
}
