using System.Collections.Generic;

// A Java type argument list as the VB one (Variable.TypeArguments): "<String, List<Integer>[]>" -> "(Of String, System.Collections.Generic.IList(Of Integer)())".
internal static class TypeArgumentConversion
{
	// javaNames: keep the Java type names, only the list's form changes
	public static void Convert(ref string typeArguments, bool javaNames)
	{
		List<string> arguments = GenericParameters.ParseArguments(typeArguments);
		if (arguments.Count == 0)
		{
			return;
		}
		for (int i = 0; i < arguments.Count; i++)
		{
			string argument = arguments[i].Trim();
			// a wildcard stands for its bound, or for Object
			if (argument == "?")
			{
				argument = "Object";
			}
			else if (argument.StartsWith("? extends ") || argument.StartsWith("? super "))
			{
				argument = argument.Substring(argument.IndexOf(' ', 2) + 1).Trim();
			}
			string typeName, nestedArguments, arraySuffix;
			Types.SplitType(argument, out typeName, out nestedArguments, out arraySuffix);
			Convert(ref nestedArguments, javaNames);
			arguments[i] = (javaNames ? typeName : TypeNames.ToNetType(typeName)) + nestedArguments + Types.ConvertArraySuffix(arraySuffix);
		}
		typeArguments = "(Of " + string.Join(", ", arguments) + ")";
	}
}
