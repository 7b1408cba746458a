global using MemberCallConverter = MethodCallConverter;
global using SetterConverter = MethodCallConverter;
global using MemberAccess = MethodCallConverter;

// Rewrites Java member calls on a known variable or expression into their .NET forms.
// "index" is the position just after the variable name, where the ".member" follows.
internal static class MethodCallConverter
{
	public static bool _g2250(ref string text, int index, string member, string replacement) => ReplaceMemberCall(ref text, index, member, replacement);
	public static bool Copyright_LorriVik_g2251(ref string text, int index, string method, string replacement, int argumentCount) => ReplaceMethodName(ref text, index, method, replacement, argumentCount);
	public static void _g2260(ref string text, string method, string replacement, int argumentCount) => ConvertStaticCall(ref text, method, replacement, argumentCount);
	public static bool Copyright_LorriVik_g2261(ref string text, string method, string staticMethod) => ConvertInstanceToStaticCall(ref text, method, staticMethod);
	public static bool _g2263(ref string text, string variableName, int variableIndex, string getter) => ConvertGetterToIndexer(ref text, variableName, variableIndex, getter);
	public static bool _g2265(ref string text, string variableName, string setter) => ConvertSetterToIndexer(ref text, variableName, setter);
	public static bool ReplaceProperty(ref string text, int index, string member, string replacement) => ReplaceMemberCall(ref text, index, member, replacement);
	public static bool ReplaceMethod(ref string text, int index, string method, string replacement, int argumentCount) => ReplaceMethodName(ref text, index, method, replacement, argumentCount);
	public static bool TryConvertSetter(ref string text, string qualifier, string setter, string property) => ConvertSetterToProperty(ref text, qualifier, setter, property);

	// ".member" at index becomes ".replacement"; a member ending in a letter must end there.
	public static bool ReplaceMemberCall(ref string text, int index, string member, string replacement)
	{
		if (!MemberAt(text, index, member))
			return false;
		text = text.Substring(0, index + 1) + replacement + text.Substring(index + 1 + member.Length);
		return true;
	}

	// ".method(args)" at index with the given number of arguments becomes ".replacement(args)".
	public static bool ReplaceMethodName(ref string text, int index, string method, string replacement, int argumentCount)
	{
		if (!MemberAt(text, index, method + "("))
			return false;
		int open = index + 1 + method.Length;
		if (ArgumentCount(text, open, out _) != argumentCount)
			return false;
		text = text.Substring(0, index + 1) + replacement + text.Substring(open);
		return true;
	}

	// Calls of the static method "method(args)" with the given number of arguments are renamed.
	public static void ConvertStaticCall(ref string text, string method, string replacement, int argumentCount)
	{
		int position = -1;
		while ((position = _g2525._g2572(text, method + "(", position + 1, true)) > -1)
		{
			if (App._g69)
				return;
			if (position > 0 && (text[position - 1] == '.' || Identifiers.IsIdentifierChar(text[position - 1])))
				continue;
			int open = position + method.Length;
			if (ArgumentCount(text, open, out _) == argumentCount)
				text = text.Substring(0, position) + replacement + text.Substring(open);
		}
	}

	// "expression.method()" becomes "staticMethod(expression)".
	public static bool ConvertInstanceToStaticCall(ref string text, string method, string staticMethod)
	{
		int dot = _g2525._g2572(text, "." + method + "()", 0, true);
		if (dot < 1)
			return false;
		string target = _g2695._g2760(text, dot, OperandOptions.None);
		if (target.Length == 0)
			return false;
		int start = text.LastIndexOf(target, dot);
		text = text.Substring(0, start) + staticMethod + "(" + target + ")" + text.Substring(dot + method.Length + 3);
		return true;
	}

	// "name.getter(i)" at variableIndex becomes "name[i]" (VB: "name(i)").
	public static bool ConvertGetterToIndexer(ref string text, string variableName, int variableIndex, string getter)
	{
		int dot = variableIndex + variableName.Length;
		if (!MemberAt(text, dot, getter + "("))
			return false;
		int open = dot + 1 + getter.Length;
		if (ArgumentCount(text, open, out int close) != 1)
			return false;
		string argument = _g153._g159(text, open, close);
		text = text.Substring(0, dot) + Indexer(argument) + text.Substring(close + 1);
		return true;
	}

	// The statement "name.setter(i, value);" becomes "name[i] = value;" (VB: "name(i) = value").
	public static bool ConvertSetterToIndexer(ref string text, string variableName, string setter)
	{
		if (!SetterStatement(text, variableName, setter, 2, out int start, out int close, out string[] arguments))
			return false;
		text = text.Substring(0, start) + variableName + Indexer(arguments[0].Trim()) + " = " + arguments[1].Trim() + text.Substring(close + 1);
		return true;
	}

	// The statement "name.setter(value);" (or "setter(value);" with no name) becomes "name.property = value;".
	public static bool ConvertSetterToProperty(ref string text, string variableName, string setter, string property)
	{
		if (!SetterStatement(text, variableName, setter, 1, out int start, out int close, out string[] arguments))
			return false;
		text = text.Substring(0, start) + Qualified(variableName, property) + " = " + arguments[0].Trim() + text.Substring(close + 1);
		return true;
	}

	// "new type(args).member" with the given number of constructor arguments becomes "staticMethod(args)".
	public static void ConvertToStaticCall(ref string text, string member, string staticMethod, string type, int argumentCount)
	{
		string creation = App.NewKeyword + " " + type + "(";
		int position = -1;
		while ((position = _g2525._g2572(text, creation, position + 1, true)) > -1)
		{
			if (App._g69)
				return;
			int open = position + creation.Length - 1;
			if (ArgumentCount(text, open, out int close) != argumentCount || !MemberAt(text, close + 1, member))
				continue;
			string arguments = _g153._g159(text, open, close);
			text = text.Substring(0, position) + staticMethod + "(" + arguments + ")" + text.Substring(close + 2 + member.Length);
		}
	}

	private static bool SetterStatement(string text, string variableName, string setter, int argumentCount, out int start, out int close, out string[] arguments)
	{
		close = -1;
		arguments = null;
		string call = Qualified(variableName, setter) + "(";
		string trimmed = text.TrimStart();
		start = text.Length - trimmed.Length;
		if (!trimmed.StartsWith(call) || ArgumentCount(text, start + call.Length - 1, out close) != argumentCount || text.Substring(close + 1).Trim().TrimEnd(';').Trim().Length > 0)
			return false;
		arguments = _g2525._g2570(_g153._g159(text, start + call.Length - 1, close), ',', false);
		return true;
	}

	private static string Qualified(string qualifier, string member) => qualifier.Length > 0 ? qualifier + "." + member : member;

	private static string Indexer(string argument) => App._g15 ? "(" + argument + ")" : "[" + argument + "]";

	private static bool MemberAt(string text, int index, string member)
	{
		if (index < 0 || index + 1 + member.Length > text.Length || text[index] != '.' || string.CompareOrdinal(text, index + 1, member, 0, member.Length) != 0)
			return false;
		int after = index + 1 + member.Length;
		return !Identifiers.IsIdentifierChar(member[member.Length - 1]) || after == text.Length || !Identifiers.IsIdentifierChar(text[after]);
	}

	// The number of arguments in the parentheses opening at "open", or -1 when they don't close.
	private static int ArgumentCount(string text, int open, out int close)
	{
		close = open < text.Length && text[open] == '(' ? _g153.Copyright_LorriVik_g161(text, open) : -1;
		if (close == -1)
			return -1;
		string arguments = _g153._g159(text, open, close);
		return arguments.Trim().Length == 0 ? 0 : _g2525._g2570(arguments, ',', false).Length;
	}

}
