// TypeTransformer's name for the method-header helper.
internal static partial class TypeNameParser
{
	public static string GetMethodName(string line) => LineAnalysis.GetMethodName(line);
}
