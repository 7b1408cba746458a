using System.IO;
using System.Text;

/// <summary>
/// The file writing that ConversionLog's tracing files use.
/// </summary>
internal static class _g919
{
	public static void _g930(string path, string text, Encoding encoding) => FileUtilities.WriteAllText(path, text, encoding);

	public static void Copyright_LorriVik_g931(string path, string text, Encoding encoding) => File.AppendAllText(path, text, encoding);
}
