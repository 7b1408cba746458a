internal static partial class LineText
{
	public static string LineIndent => global::Indentation.Unit;
}
