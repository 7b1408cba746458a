using System.Collections.Generic;

/// <summary>
/// Java members that VB names differently: the array 'length' field and the limits of the boxed primitive types.
/// </summary>
internal static class MemberReplacements
{
	private static readonly Dictionary<string, string> StaticMembers = new()
	{
		{"Integer.MAX_VALUE", "Integer.MaxValue"}, {"Integer.MIN_VALUE", "Integer.MinValue"},
		{"Long.MAX_VALUE", "Long.MaxValue"}, {"Long.MIN_VALUE", "Long.MinValue"},
		{"Short.MAX_VALUE", "Short.MaxValue"}, {"Short.MIN_VALUE", "Short.MinValue"},
		{"Byte.MAX_VALUE", "SByte.MaxValue"}, {"Byte.MIN_VALUE", "SByte.MinValue"},
		{"Character.MAX_VALUE", "Char.MaxValue"}, {"Character.MIN_VALUE", "Char.MinValue"},
		{"Double.MAX_VALUE", "Double.MaxValue"}, {"Double.MIN_VALUE", "Double.Epsilon"},
		{"Float.MAX_VALUE", "Single.MaxValue"}, {"Float.MIN_VALUE", "Single.Epsilon"},
		{"Double.POSITIVE_INFINITY", "Double.PositiveInfinity"}, {"Double.NEGATIVE_INFINITY", "Double.NegativeInfinity"}, {"Double.NaN", "Double.NaN"}
	};

	/// <summary>"x.length" (the array field, not a call) -> "x.Length".</summary>
	public static void ReplaceMembers(ref string line, List<string> lines, int index)
	{
		var lengthIndex = -1;
		while ((lengthIndex = LineText.IndexOfOutsideStrings(line, ".length", lengthIndex + 1, false, true)) > -1)
		{
			var after = lengthIndex + ".length".Length;
			var next = after < line.Length ? line[after] : ' ';
			if (!(char.IsLetterOrDigit(next) || next == '_' || next == '('))
				line = line.Substring(0, lengthIndex) + ".Length" + line.Substring(after);
		}
	}

	public static void ReplaceStaticMembers(ref string line)
	{
		foreach (var member in StaticMembers)
		{
			if (line.Contains(member.Key))
				line = LineText.ReplaceWord(line, member.Key, member.Value, false, true);
		}
	}

	/// <summary>The member at end (just after the expression) that one of the replacements names: ".name(args)" -> ".NetName(args)" or ".NetName".</summary>
	public static bool TryReplace(ref string line, List<MemberReplacementInfo> replacements, string expression, ref int start, ref int end, out MemberReplacementInfo replaced)
	{
		foreach (var replacement in replacements)
		{
			if (replacement.IsProperty ? MethodCallConverter.ReplaceMemberCall(ref line, end, replacement.JavaName + "()", replacement.NetName)
			                           : MethodCallConverter.ReplaceMethodName(ref line, end, replacement.JavaName, replacement.NetName, replacement.ParameterCount))
			{
				replaced = replacement;
				return true;
			}
		}
		replaced = null;
		return false;
	}

	/// <summary>In the finished VB: "x.Length()" -> "x.Length".</summary>
	public static void FinishMembers(ref string line)
	{
		var index = -1;
		while ((index = LineText.IndexOfOutsideStrings(line, ".Length()", index + 1, false, true)) > -1)
			line = line.Remove(index + ".Length".Length, 2);
	}
}
