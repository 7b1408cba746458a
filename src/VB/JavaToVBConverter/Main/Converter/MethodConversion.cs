global using NumTypes = PrimitiveType;

// ConversionUtility's names for the member-call rewrites MethodCallConverter does.
internal static class MethodConversion
{
	public static bool tryConvertMethod(ref string text, int index, string member, string replacement) => MethodCallConverter.ReplaceMemberCall(ref text, index, member, replacement);
	public static bool PrefixHandled(ref string text, int index, string method, string replacement, int argumentCount) => MethodCallConverter.ReplaceMethodName(ref text, index, method, replacement, argumentCount);
	public static bool convertSetCharAt(ref string text, string variableName, string setter) => MethodCallConverter.ConvertSetterToIndexer(ref text, variableName, setter);
	public static bool convertArrayOrStringCharAt(ref string text, string variableName, int variableIndex, string getter) => MethodCallConverter.ConvertGetterToIndexer(ref text, variableName, variableIndex, getter);
	public static bool convertSetterToProperty(ref string text, string variableName, string setter, string property) => MethodCallConverter.ConvertSetterToProperty(ref text, variableName, setter, property);
}
