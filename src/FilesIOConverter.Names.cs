global using VBNamespaceImports = RequiredImports;

// The names FilesIOConverter (another build's slice of JavaLibraryConversion) uses for helpers the build has under other names.
internal static class CSToVBConverter
{
	public static int GetClosingParen(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static string GetStringBetween(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
}

internal static class CodePair
{
	public static string DeclarationKeyword => App.NewKeyword;
}

internal static class ValueTypeUtil
{
	public static bool TryGetVariableType(string expression, out string typeName, out string genericArguments, out string arraySuffix, bool deepSearch, bool useTargetLanguage) => TypeInference.TryGetExpressionType(expression, out typeName, out genericArguments, out arraySuffix, deepSearch, useTargetLanguage);
	public static BasicType GetTypeFromName(string typeName) => TypeInference.GetBasicType(typeName);
	public static BasicType GetValueType(string expression) => TypeInference.GetExpressionBasicType(expression);
	public static bool IsValueType(string typeName) => TypeInference.IsValueTypeKeyword(typeName);
	// a VB type as its keyword names it ("Integer?" -> "Integer", "System.Boolean" -> "Boolean")
	public static string NormalizeTypeName(string typeName)
	{
		typeName = typeName.Trim().TrimEnd('?');
		BasicType type = TypeInference.GetBasicType(typeName);
		if (type == BasicType.None)
			type = TypeInference.GetBasicTypeFromSystemName(typeName);
		return type == BasicType.None ? typeName : TypeInference.GetTargetTypeName(type);
	}
}
