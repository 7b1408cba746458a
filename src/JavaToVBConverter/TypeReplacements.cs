using System.Collections.Generic;

/// <summary>
/// Type names in converted lines: Java type names to VB (Util.ConvertTypeNames), the type arguments that raw uses of the
/// generic types named in the current type header stand for, and the renames of the methods overriding System.Object's.
/// </summary>
internal static class TypeReplacements
{
	private static readonly Dictionary<string, string> TypeArguments = new();

	private static readonly Dictionary<string, (string Name, int ParameterCount)> ObjectMethods = new()
	{
		{"toString", ("ToString", 0)}, {"equals", ("Equals", 1)}, {"hashCode", ("GetHashCode", 0)}
	};

	public static void ReplaceTypes(ref string line, bool inDeclaration) => Util.ConvertTypeNames(ref line, inDeclaration);

	public static void Copyright_LorriVik_g2961(ref string line, bool inDeclaration) => ReplaceTypes(ref line, inDeclaration);

	public static void Reset() => TypeArguments.Clear();

	/// <summary>Records the type arguments ("(Of T)") a generic type named in a type header takes in this type.</summary>
	public static void AddTypeMapping(string typeName, string typeArguments)
	{
		if (typeName.Length > 0 && typeArguments.Length > 0)
			TypeArguments[typeName] = typeArguments;
	}

	public static void AddInterfaceMappings(List<string> interfaces)
	{
		foreach (var text in interfaces)
		{
			LineParsing.SplitGenericType(text, out var name, out var typeArguments);
			AddTypeMapping(name, typeArguments);
		}
	}

	/// <summary>A raw use of a recorded generic type gets the recorded type arguments.</summary>
	public static bool TryGetReplacement(string type, string typeArguments, out string replacementType, out string replacementTypeArguments)
	{
		replacementType = type;
		replacementTypeArguments = typeArguments;
		if (typeArguments.Length > 0 || !TypeArguments.TryGetValue(type, out var recorded))
			return false;
		replacementTypeArguments = recorded;
		return true;
	}

	/// <summary>toString/equals/hashCode overriding System.Object's members get the .NET names.</summary>
	public static void RenameMethod(ref string line, ref string methodName, int parameterCount)
	{
		if (!ObjectMethods.TryGetValue(methodName, out var rename) || rename.ParameterCount != parameterCount)
			return;
		line = LineText.ReplaceWord(line, methodName + "(", rename.Name + "(", false, true);
		methodName = rename.Name;
	}
}
