// Names of the helper classes the converted code may call.
internal static class Helpers
{
	public static string ExtensionMethodsHelperClass => RectangularArrayHelper.ClassName;
}
