using System.Windows.Forms;
using JavaToVBConverter;

internal static class Globals
{
	public static Form MainForm => Form1.CodeEditor;

	public static void OpenHelp(string topic) => HelpDocument.ShowHelp(topic);
}
