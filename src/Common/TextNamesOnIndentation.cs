internal static partial class LineText
{
	public static string LineIndent => Indentation.Unit;
}
