using System.Collections.Generic;

// Variable's (Utility.cs) conversions of the members every Java object has (toString, equals, hashCode: _g1854's table),
// and of those members on a String and on a char.
internal static class CommonMembers
{
	// prefix: a member access put before the .NET member ("Value." for a Nullable)
	public static void ReplaceObjectMembers(ref string line, string expression, string prefix, ref int start, ref int end)
	{
		foreach (KeyValuePair<string, string> member in _g1854.Copyright_LorriVik_g1926)
		{
			if (MethodCallConverter.ReplaceMethodName(ref line, end, member.Key, prefix + member.Value, member.Key == "equals" ? 1 : 0))
			{
				return;
			}
		}
	}

	// "s.toString()" is the string itself.
	public static void ReplaceStringMembers(ref string line, string expression, ref int start, ref int end)
	{
		if (MethodCallConverter.ReplaceMemberCall(ref line, end, "toString()", ""))
		{
			line = line.Remove(end, 1);
			return;
		}
		ReplaceObjectMembers(ref line, expression, "", ref start, ref end);
	}

	// A Character's "c.charValue()" is the char itself; compareTo keeps its meaning as CompareTo.
	public static void ReplaceCharMembers(ref string line, string expression, ref int start, ref int end)
	{
		if (MethodCallConverter.ReplaceMemberCall(ref line, end, "charValue()", ""))
		{
			line = line.Remove(end, 1);
			return;
		}
		if (MethodCallConverter.ReplaceMethodName(ref line, end, "compareTo", "CompareTo", 1))
		{
			return;
		}
		ReplaceObjectMembers(ref line, expression, "", ref start, ref end);
	}
}
