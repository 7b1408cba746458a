namespace JavaToVBConverter
{
	// ConversionUtility's name for the _g1854 step that converts the members called on a call's result as a variable of the given type.
	internal static partial class ConversionUtility
	{
		private static void convertGenericCollectionUpdateMethods(ref string line, string typeName, ref int index, int searchStart) => _g1854._g2004(ref line, typeName, ref index, searchStart);
	}
}
