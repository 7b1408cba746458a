using System.Collections.Generic;

// The members of the Java types whose .NET counterparts have no member conversion of their own (TypeMembers) and differ only in name.
internal partial class Variable
{
	private static readonly Dictionary<string, List<MemberReplacementInfo>> MemberReplacementTable = new Dictionary<string, List<MemberReplacementInfo>>
	{
		{ "java.lang.reflect.Field", new List<MemberReplacementInfo> { new MemberReplacementInfo("getName", "Name", 0, true), new MemberReplacementInfo("getType", "FieldType", 0, true), new MemberReplacementInfo("get", "GetValue", 1, false), new MemberReplacementInfo("set", "SetValue", 2, false) } },
		{ "java.lang.reflect.Method", new List<MemberReplacementInfo> { new MemberReplacementInfo("getName", "Name", 0, true), new MemberReplacementInfo("getReturnType", "ReturnType", 0, true), new MemberReplacementInfo("getDeclaringClass", "DeclaringType", 0, true) } },
		{ "java.lang.Cloneable", new List<MemberReplacementInfo> { new MemberReplacementInfo("clone", "Clone", 0, false) } },
		{ "java.lang.Iterable", new List<MemberReplacementInfo> { new MemberReplacementInfo("iterator", "GetEnumerator", 0, false) } }
	};

	// The replacements of the Java type, or of the library class a user class extends; null when there are none.
	private static List<MemberReplacementInfo> GetMemberReplacements(string javaType, string javaTypeArguments, TypeReference baseType)
	{
		List<MemberReplacementInfo> replacements;
		if (!SymbolTable.Current.IsKnownType(javaType) && FindMemberReplacements(javaType, out replacements))
		{
			return replacements;
		}
		if (baseType != null && FindMemberReplacements(baseType.Name, out replacements))
		{
			return replacements;
		}
		return null;
	}

	// "Field", "reflect.Field" and "java.lang.reflect.Field" all name the table's "java.lang.reflect.Field"; VB escapes ("java.util.@Date") are ignored.
	private static bool FindMemberReplacements(string javaType, out List<MemberReplacementInfo> replacements)
	{
		string name = javaType.Replace("@", "");
		foreach (KeyValuePair<string, List<MemberReplacementInfo>> entry in MemberReplacementTable)
		{
			if (entry.Key == name || entry.Key.EndsWith("." + name))
			{
				replacements = entry.Value;
				return true;
			}
		}
		replacements = null;
		return false;
	}
}
