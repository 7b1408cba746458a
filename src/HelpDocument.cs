using System.Diagnostics;

/// <summary>
/// Opens a help topic's page on the product's website with the system's browser.
/// </summary>
internal static class HelpDocument
{
	// VersionInfo.WebsiteUrl (Program_Files/Main/Coding/Version.cs, not in the build: it needs TraceLog and EmbeddedStrings)
	private const string WebsiteUrl = "https://www.converter-vendor.example";

	public static void ShowHelp(string topic)
	{
		Process.Start(new ProcessStartInfo(WebsiteUrl + "/" + topic + ".html") { UseShellExecute = true });
	}
}
