// Variable's (Utility.cs) names for splitting and shaping type text.
internal static class Types
{
	public static void SplitType(string type, out string typeName, out string typeArguments, out string arraySuffix) => ExpressionParser.SplitType(type, out typeName, out typeArguments, out arraySuffix);

	// Java "[][]" -> VB "()()" (Variable turns it back with the reverse Replace).
	public static string ConvertArraySuffix(string arrayDimensions) => arrayDimensions.Replace('[', '(').Replace(']', ')');

	// A Java collection whose items an index or a key reaches (List, Map and their kinds): its .NET type is a list or a dictionary.
	public static bool IsGenericContainer(string javaType)
	{
		switch (TypeNames.ToNetType(javaType))
		{
			case "System.Collections.Generic.List":
			case "System.Collections.Generic.IList":
			case "System.Collections.ObjectModel.Collection":
			case "System.Collections.Generic.Dictionary":
			case "System.Collections.Generic.IDictionary":
			case "System.Collections.Generic.SortedDictionary":
			case "System.Collections.Concurrent.ConcurrentDictionary":
				return true;
			default:
				return false;
		}
	}

	// True if the expression line[start..end) is wrapped in its own parentheses (not a call's argument list).
	public static bool IsParenthesized(string line, int start, int end)
	{
		return start > 0 && end < line.Length && line[start - 1] == '(' && line[end] == ')'
			&& Brackets.FindClosing(line, start - 1) == end && !LineText.IsIdentifierChar(LineText.PreviousNonSpaceChar(line, start - 2));
	}
}
