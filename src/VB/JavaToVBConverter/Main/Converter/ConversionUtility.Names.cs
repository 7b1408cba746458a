namespace JavaToVBConverter
{
	// ConversionUtility's (Methods14.cs) names for what other classes hold.
	internal static partial class ConversionUtility
	{
		// the units of LocalDateTime's plusXxx/minusXxx that DateTime adds with AddXxx
		private static System.Collections.Generic.List<string> COLLECTION_PLUS_UPDATE_METHODS => KnownClasses.durationUnits;

		private static class StringHelperClass
		{
			public static string SubstringTokenAt(string text, int index) => Identifiers.IdentifierAt(text, index);
		}

		// an operand that is more than one term needs parentheses when negated
		private static class Utility
		{
			public static bool isMathOperator(string text) => ExpressionParser.NeedsParentheses(text);
		}

		// the JavaLibraryConversion step that converts the members called on a call's result as a variable of the given type
		private static void convertGenericCollectionUpdateMethods(ref string line, string typeName, ref int index, int searchStart) => JavaLibraryConversion._g2004(ref line, typeName, ref index, searchStart);
	}
}
