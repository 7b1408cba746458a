using JavaToVBConverter;

/// <summary>Java type names to VB (_g3958), and the accessors the final pass may turn into properties.</summary>
internal static class TypeConversion
{
	public static string ConvertType(string typeName) => TypeConverter.ConvertTypeName(typeName);

	public static void ConvertTypeNames(ref string line, bool inDeclaration) => line = _g3958._g3960(line);

	/// <summary>The type of a converted parameter ("ByVal value As Integer" -> "Integer"); "" if it has none.</summary>
	public static string ConvertParameterType(string parameter)
	{
		var asIndex = LineText.IndexOfOutsideStrings(parameter, " As ", 0, false, true);
		return asIndex == -1 ? "" : parameter.Substring(asIndex + " As ".Length).Trim();
	}

	/// <summary>A declaration initialized from a map's keySet()/values() (or an enumerator) takes the .NET collection view type.</summary>
	public static void AdjustArrayInitializer(ref string type, ref string typeArguments, ref string initializer) => JavaLibraryConversion.AdjustEnumeratedCollectionType(ref type, ref typeArguments, ref initializer);

	/// <summary>catch (A | B e) -> Catch e As Exception When TypeOf e Is A OrElse TypeOf e Is B.</summary>
	public static void ConvertMultiCatch(ref string line, string catchParameters) => JavaLibraryConversion._g2005(ref line, catchParameters);

	public static string PropertyNameFromAccessor(string accessorName, AccessorPrefix prefix) => SpecialConversions.GetPropertyName(accessorName, (PropertyAccessorPrefix)prefix);

	public static void RegisterProperty(string propertyName, string fileName) => ConversionPasses.AddRemovableAccessor(propertyName, fileName);
}
