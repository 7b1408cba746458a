/// <summary>
/// With App.IndentAnonymousClasses (a diagnostics option), each anonymous class that becomes a named class is listed in
/// the conversion process log, indented by how deep the class it is declared in is nested.
/// </summary>
internal static class AnonymousClassIndenter
{
	public static void IndentAnonymousClassStatement(string className)
	{
		string classPath = ClassContext.Instance.CurrentClassPath;
		int depth = classPath.Length == 0 ? 0 : classPath.Split('.').Length;
		string indentation = "";
		for (int i = 0; i < depth; i++)
			indentation += Formatting.Indent;
		ConversionLog.RecordProcess(indentation + "anonymous class " + className, 0, nameof(AnonymousClassIndenter));
	}
}
