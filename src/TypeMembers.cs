using System.Collections.Generic;
using JavaToVBConverter;

// Variable's names (Utility.cs) for the member conversions of each .NET type: the JavaLibraryConversion layer and ConversionUtility hold them.
internal static class TypeMembers
{
	public static void ReplaceOptional(ref string line, string typeArguments, string expression, ref int start, ref int end) => JavaLibraryConversion.Copyright_LorriVik_g2006(ref line, typeArguments, expression, ref start, ref end);
	public static void ReplaceDisposable(ref string line, int end) => JavaLibraryConversion._g1940(ref line, end);
	public static void ReplaceString(ref string line, string expression, ref int start, ref int end) => JavaLibraryConversion.Copyright_LorriVik_g1991(ref line, expression, ref start, ref end);
	public static void ReplaceException(ref string line, string expression, ref int start, ref int end) => JavaLibraryConversion._g1990(ref line, expression, ref start, ref end);
	public static void ReplaceStringBuilder(ref string line, string expression, int start, int end) => ConversionUtility.stringBuilderClassMethodsToVB(ref line, expression, start, end);
	public static void ReplaceList(ref string line, string expression, ref int start, ref int end, string typeArguments, bool isIList) => JavaLibraryConversion.ConvertListMethods(ref line, expression, ref start, ref end, typeArguments, isIList);
	public static void ReplaceDictionary(ref string line, string expression, ref int start, ref int end, bool hasTypeArguments, bool isIDictionary, bool isConcurrent) => JavaLibraryConversion.ConvertMapMethods(ref line, expression, ref start, ref end, hasTypeArguments, isIDictionary, isConcurrent);
	public static void ReplaceICollection(ref string line, string expression, ref int start, ref int end) => JavaLibraryConversion._g2003(ref line, expression, ref start, ref end);
	public static void ReplaceISet(ref string line, string expression, ref int start, ref int end) => JavaLibraryConversion.ConvertSetMethods(ref line, expression, ref start, ref end);
	public static void ReplaceStack(ref string line, string expression, string typeArguments, ref int start, ref int end) => JavaLibraryConversion.ConvertStackMethods(ref line, expression, typeArguments, ref start, ref end);
	public static void ReplaceSortedSet(ref string line, string expression, ref int start, ref int end) => JavaLibraryConversion.ConvertSortedSetMethods(ref line, expression, ref start, ref end);
	public static void ReplaceLinkedList(ref string line, string expression, ref int start, ref int end, string typeArguments) => JavaLibraryConversion._g1994(ref line, expression, ref start, ref end, typeArguments);
	public static void ReplaceHashSet(ref string line, string expression, ref int start, ref int end) => JavaLibraryConversion._g1993(ref line, expression, ref start, ref end);
	public static void ReplaceEnumerator(ref string line, int end) => JavaLibraryConversion._g1943(ref line, end);
	public static void ReplaceThread(ref string line, int end) => ConversionUtility.threadClassMethodsToVB(ref line, end);
	public static void ReplaceRandom(ref string line, int end) => JavaLibraryConversion.ConvertRandomMethods(ref line, end);
	public static void ReplaceType(ref string line, string expression, ref int start, ref int end) => ConversionUtility.typeClassMethodsToVB(ref line, expression, ref start, ref end);
	public static void ReplaceConstructorInfo(ref string line, int start, int end) => JavaLibraryConversion.ConvertNewInstance(ref line, start, end);
	public static void ReplaceJavaUtilDate(ref string line, int end) => ConversionUtility.dateClassMethodsToVB(ref line, end);
	public static void ReplaceDateTime(ref string line, string expression, ref int start, ref int end) => JavaLibraryConversion._g1989(ref line, expression, ref start, ref end);
	public static void ReplaceLocalDateTime(ref string line, string expression, int start, int end) => ConversionUtility.localDateTimeClassMethodsToVB(ref line, expression, start, end);
	public static void ReplaceBitArray(ref string line, string expression, ref int start, ref int end) => ConversionUtility.bitSetClassMethodsToVB(ref line, expression, ref start, ref end);
	public static void ReplaceCountdownEvent(ref string line, string expression, ref int start, ref int end) => ConversionUtility.countDownLatchClassMethodsToVB(ref line, expression, ref start, ref end);
	public static void ReplaceKeyValuePair(ref string line, int end) => ConversionUtility.mapEntryClassMethodsToVB(ref line, end);
	public static void ReplaceComparer(ref string line, int start, int end) => JavaLibraryConversion.Copyright_LorriVik_g1941(ref line, start, end);
	public static void ReplaceComparable(ref string line, int start, int end) => JavaLibraryConversion._g1942(ref line, start, end);
	public static void ReplaceCollection(ref string line, string expression, string typeArguments, int start, int end) => JavaLibraryConversion._g1938(ref line, expression, typeArguments, start, end);
	public static void ReplaceOutputStream(ref string line, int start, int end, bool isWriter) => JavaLibraryConversion.ConvertOutputStreamCall(ref line, start, end, isWriter);
	public static void ReplaceInputStream(ref string line, int start, int end, bool isReader) => JavaLibraryConversion.ConvertInputStreamCall(ref line, start, end, isReader);
	private static readonly List<MemberReplacementInfo> GuidMembers = new List<MemberReplacementInfo> { new MemberReplacementInfo("compareTo", "CompareTo", 1, false) };

	public static void ReplaceGuid(ref string line, string expression, ref int start, ref int end)
	{
		if (!MemberReplacements.TryReplace(ref line, GuidMembers, expression, ref start, ref end, out _))
			CommonMembers.ReplaceObjectMembers(ref line, expression, "", ref start, ref end);
	}

	// the conversion function of each Java wrapper's "xxxValue()"
	private static readonly Dictionary<string, string> ValueConversions = new Dictionary<string, string>
	{
		{"intValue", "CInt"}, {"longValue", "CLng"}, {"shortValue", "CShort"}, {"byteValue", "CSByte"}, {"doubleValue", "CDbl"}, {"floatValue", "CSng"},
		{"booleanValue", "CBool"}, {"charValue", "CChar"}
	};

	private static readonly Dictionary<string, string> ConversionTypes = new Dictionary<string, string>
	{
		{"CInt", "Integer"}, {"CLng", "Long"}, {"CShort", "Short"}, {"CSByte", "SByte"}, {"CDbl", "Double"}, {"CSng", "Single"}, {"CBool", "Boolean"}, {"CChar", "Char"}
	};

	// A Java wrapper (Integer, Double, ...) that became the .NET value type typeName (StandardTypeNode.IsConverted):
	// "x.intValue()" is x itself for an Integer, "CInt(x)" for another type; compareTo keeps its meaning as CompareTo.
	public static bool ReplaceConvertedTypeMembers(ref string line, string typeName, string expression, int start, int end)
	{
		if (end >= line.Length || line[end] != '.')
			return false;
		string member = Identifiers.IdentifierAt(line, end + 1);
		if (ValueConversions.TryGetValue(member, out string function) && MethodCallConverter.ReplaceMemberCall(ref line, end, member + "()", ""))
		{
			line = line.Remove(end, 1);
			if (ConversionTypes[function] != typeName)
				line = line.Substring(0, start) + function + "(" + line.Substring(start, end - start) + ")" + line.Substring(end);
			return true;
		}
		return MethodCallConverter.ReplaceMethodName(ref line, end, "compareTo", "CompareTo", 1);
	}

	public static void ReplaceDecimal(ref string line, string expression, ref int start, ref int end) => KnownClasses.KnownClassesConvertBigDecimalMethods(ref line, expression, ref start, ref end);
	public static void ReplaceBigInteger(ref string line, string expression, ref int start, ref int end) => KnownClasses.KnownClassesConvertBigIntegerMethods(ref line, expression, ref start, ref end);
}
