using System.Diagnostics;

/// <summary>
/// Opens a help topic's page on the product's website with the system's browser.
/// </summary>
internal static class HelpDocument
{
	private static string WebsiteUrl => Converter_Java.Program_Files.Main.Coding.VersionInfo.WebsiteUrl;

	public static void ShowHelp(string topic)
	{
		Process.Start(new ProcessStartInfo(WebsiteUrl + "/" + topic + ".html") { UseShellExecute = true });
	}
}
