using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A message the user can choose never to see again; that choice is kept in the settings.
/// </summary>
internal class MessagePromptWithNeverShowOption : StyledForm
{
	private const string NeverShowKey = "never_show_messages";
	private readonly CheckBox chkNeverShow = new CheckBox { Text = "Do not show this message again", AutoSize = true, Location = new Point(12, 70) };

	private MessagePromptWithNeverShowOption(string message)
	{
		Text = Application.ProductName;
		ClientSize = new Size(420, 140);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterParent;
		MaximizeBox = MinimizeBox = ShowInTaskbar = false;
		Button cmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(330, 100) };
		Controls.Add(new Label { Text = message, Location = new Point(12, 12), Size = new Size(396, 50) });
		Controls.Add(chkNeverShow);
		Controls.Add(cmdOK);
		AcceptButton = cmdOK;
	}

	private static bool IsNeverShown(string message) => System.Array.IndexOf(TorbeLio.GetStringSetting(NeverShowKey, "").Split('\n'), message) > -1;

	public static void Show(IWin32Window owner, string message)
	{
		if (IsNeverShown(message))
			return;
		using (MessagePromptWithNeverShowOption prompt = new MessagePromptWithNeverShowOption(message))
		{
			prompt.ShowDialog(owner);
			if (prompt.chkNeverShow.Checked)
			{
				string neverShown = TorbeLio.GetStringSetting(NeverShowKey, "");
				TorbeLio.SetStringSetting(NeverShowKey, neverShown.Length == 0 ? message : neverShown + "\n" + message);
			}
		}
	}
}
