// Variable's (Utility.cs) and TypeInference's (TypeInference.cs) names for the type-name lookups.
internal static partial class TypeNames
{
	public static string ToNetType(string javaType) => JavaToVBConverter.TypeConverter.ConvertTypeName(javaType);

	public static bool IsReservedWord(string word) => Keywords.IsKeyword(word);
}
