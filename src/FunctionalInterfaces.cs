// Variable's (Utility.cs) names for LineAnalysis's functional-interface checks: a library interface gives no method name ("").
internal static class FunctionalInterfaces
{
	// The single methods of the library interfaces LineAnalysis knows (Runnable.run, Comparator.compare, ToIntFunction.applyAsInt, ...).
	public static readonly string[] MethodNames = { "run", "call", "compare", "get", "accept", "apply", "test", "applyAsInt", "actionPerformed" };

	public static bool TryGetMethod(string typeName, out string methodName)
	{
		if (LineAnalysis.IsFunctionalInterface(typeName, out methodName, out _, out _))
			return true;
		methodName = "";
		return LineAnalysis.IsFunctionalInterface(typeName);
	}
}
