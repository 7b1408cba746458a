global using InterfaceResolver = QualifierResolver;

// A shared member reached through the instance ("Me.count", "this.count"): VB wants it through its class.
internal static class QualifierResolver
{
	// index is the member's name in code, qualifier the text before its dot; on success the qualifier is the class
	public static bool TryResolve(ref string code, string name, string qualifier, ref int index, bool isShared, JavaToVBConverter.ImportTracker imports, string className, out string newQualifier)
	{
		newQualifier = qualifier;
		if (!isShared || className.Length == 0 || qualifier != "Me" && qualifier != "this" && qualifier != "MyClass")
			return false;
		int start = index - 1 - qualifier.Length;
		if (start < 0 || string.CompareOrdinal(code, start, qualifier + ".", 0, qualifier.Length + 1) != 0)
			return false;
		code = code.Substring(0, start) + className + code.Substring(start + qualifier.Length);
		index += className.Length - qualifier.Length;
		newQualifier = className;
		return true;
	}

	public static bool _g3458(ref string code, string name, string qualifier, ref int index, bool isShared, JavaToVBConverter.ImportTracker imports, string className, out string newQualifier) => TryResolve(ref code, name, qualifier, ref index, isShared, imports, className, out newQualifier);

	public static bool TryQualify(ref string code, string name, string qualifier, ref int index, bool isShared, JavaToVBConverter.ImportTracker imports, string className, out string newQualifier) => TryResolve(ref code, name, qualifier, ref index, isShared, imports, className, out newQualifier);
}
