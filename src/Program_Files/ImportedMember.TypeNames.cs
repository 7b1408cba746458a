// ImportedMember's (ImportedMember.cs) names for the type-name helpers its parallel _g3725.cs calls as _g2695 and _g3857.
internal static partial class TypeNameParser
{
	public static void Parse(string text, out string typeName, out string typeArguments, out string arraySuffix) => ExpressionParser.SplitType(text, out typeName, out typeArguments, out arraySuffix);
}

internal static partial class PackageNames
{
	public static string GetIdentifier(string javaType) => JavaToVBConverter.TypeConverter.ConvertTypeName(javaType);
}
