global using TraceLog = System.Diagnostics.Trace;

/// <summary>
/// The names VersionInfo reads from the settings store: the website's version log page.
/// </summary>
internal static class EmbeddedStrings
{
	public static string VersionLogPage() => TorbeLio.GetStringSetting("Version log page", "version-log.txt");
}
