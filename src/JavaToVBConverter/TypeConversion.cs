using JavaToVBConverter;

/// <summary>Java type names to VB (_g3958), and the accessors the final pass may turn into properties.</summary>
internal static class TypeConversion
{
	public static string ConvertType(string typeName) => _g3958._g3964(typeName);

	public static void ConvertTypeNames(ref string line, bool inDeclaration) => line = _g3958._g3960(line);

	/// <summary>The type of a converted parameter ("ByVal value As Integer" -> "Integer"); "" if it has none.</summary>
	public static string ConvertParameterType(string parameter)
	{
		var asIndex = LineText.IndexOfOutsideStrings(parameter, " As ", 0, false, true);
		return asIndex == -1 ? "" : parameter.Substring(asIndex + " As ".Length).Trim();
	}

	public static string PropertyNameFromAccessor(string accessorName, AccessorPrefix prefix) => SpecialConversions.GetPropertyName(accessorName, (PropertyAccessorPrefix)prefix);

	public static void RegisterProperty(string propertyName, string fileName) => ConversionPasses.AddRemovableAccessor(propertyName, fileName);
}
