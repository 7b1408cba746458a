namespace Java_to_CSharp
{
	// ConversionUtil's names (through ReservedWords) for the Java keyword lookup.
	internal static partial class JavaLanguage
	{
		public static bool IsReservedWord(string word) => Keywords.IsKeyword(word);
		public static bool IsKeyword(string word) => Keywords.IsKeyword(word);
		public static bool IsTypeKeyword(string word) => TypeInference.GetBasicType(word) != BasicType.None;
	}
}
