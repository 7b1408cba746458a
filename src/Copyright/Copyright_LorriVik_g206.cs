// UserSettings (UserSettings.cs) under its obfuscated names; members are numbered in its property order.
internal static class Copyright_LorriVik_g206
{
	public static string _g208 { get => UserSettings.LastSaveSnippetFolder; set => UserSettings.LastSaveSnippetFolder = value; }
	public static string _g214 { get => UserSettings.LastSourceFolder; set => UserSettings.LastSourceFolder = value; }
	public static string Copyright_LorriVik_g216 { get => UserSettings.LastTargetFolder; set => UserSettings.LastTargetFolder = value; }
}
