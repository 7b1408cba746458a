using System.Collections.Generic;

// Variable's (Utility.cs) conversions of the members every Java object has (toString, equals, hashCode: JavaLibraryConversion's table),
// and of those members on a String and on a char.
internal static class CommonMembers
{
	// prefix: a member access put before the .NET member ("Value." for a Nullable)
	public static void ReplaceObjectMembers(ref string line, string expression, string prefix, ref int start, ref int end)
	{
		foreach (KeyValuePair<string, string> member in JavaLibraryConversion.Copyright_LorriVik_g1926)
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

	// Java's "s.substring(start, end)" takes the end index, .NET's Substring a length: a two-argument ".substring(" on a
	// String gets "end - start" before stage 1 renames it (the library conversions' own .NET Substring calls keep theirs),
	// or the StringHelper's SubstringSpecial when start is a call or a calculation (evaluated just once there).
	public static void ConvertSubstringEndIndexes(ref string line)
	{
		int dot = -1;
		while ((dot = line.IndexOf(".substring(", dot + 1, System.StringComparison.Ordinal)) > 0)
		{
			int open = dot + ".substring".Length;
			int close = _g153.Copyright_LorriVik_g161(line, open);
			if (close == -1)
				return;
			string[] arguments = _g2525._g2570(_g153._g159(line, open, close), ',', false);
			if (arguments.Length != 2 || Copyright_LorriVik_g2951.Copyright_LorriVik_g3031(_g2695._g2785(line, dot + 1)) != PrimitiveType.String)
				continue;
			string start = arguments[0].Trim();
			string end = arguments[1].Trim();
			string replacement;
			if (NumberUtil.IsIntegerLiteral(start) && NumberUtil.IsIntegerLiteral(end))
				replacement = "substring(" + start + ", " + (long.Parse(end) - long.Parse(start)) + ")";
			else if (start == "0")
				replacement = "substring(0, " + end + ")";
			else if (NumberUtil.IsIntegerLiteral(start) || Identifiers.IsIdentifier(start))
				replacement = "substring(" + start + ", " + end + " - " + start + ")";
			else
			{
				replacement = "SubstringSpecial(" + start + ", " + end + ")";
				_g3617._g3625(HelperClass.StringHelper);
			}
			line = line.Substring(0, dot + 1) + replacement + line.Substring(close + 1);
		}
	}
}
