using System.Windows.Forms;

/// <summary>
/// The program's message boxes.
/// </summary>
internal static class GeneralDialogs
{
	public static void InformationOK(string message) => InformationOK(null, message);

	public static void InformationOK(IWin32Window owner, string message) => MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
}

internal static class MessageBoxes
{
	public static void ShowInfo(IWin32Window owner, string message) => GeneralDialogs.InformationOK(owner, message);
}

internal static class Messages
{
	public static void ShowError(IWin32Window owner, string message) => MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
}

// GeneralDialogs under its obfuscated names
internal static class _g3090
{
	public static void Copyright_LorriVik_g3091(string message) => GeneralDialogs.InformationOK(message);
	public static void Copyright_LorriVik_g3091(IWin32Window owner, string message) => GeneralDialogs.InformationOK(owner, message);
	public static void Copyright_LorriVik_g3096(string message) => GeneralDialogs.InformationOK(message);
	public static void _g3097() => GeneralDialogs.InformationOK(App.FreeEditionLimitMessage);
}
