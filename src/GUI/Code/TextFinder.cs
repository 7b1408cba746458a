using System;
using System.Drawing;
using System.Windows.Forms;

internal enum FindTarget
{
	OriginalCode,
	ConvertedCode
}

/// <summary>
/// Find and Find Again in a code box; the text last searched for is shared by all code boxes.
/// </summary>
internal class TextFinder
{
	private static string searchText = "";
	private readonly RichTextBox textBox;
	private readonly Form owner;

	public TextFinder(RichTextBox textBox, Form owner)
	{
		this.textBox = textBox;
		this.owner = owner;
	}

	public static bool CanFindAgain => searchText.Length > 0;

	public void ShowFind(FindTarget target)
	{
		using (Form dialog = new BaseForm())
		{
			var findBox = new TextBox { Text = searchText, Location = new Point(12, 12), Width = 300 };
			var ok = new Button { Text = "Find", DialogResult = DialogResult.OK, Location = new Point(156, 44) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 44) };
			dialog.Text = target == FindTarget.OriginalCode ? "Find in Original Code" : "Find in Converted Code";
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			dialog.MinimizeBox = dialog.MaximizeBox = dialog.ShowInTaskbar = false;
			dialog.StartPosition = FormStartPosition.CenterParent;
			dialog.ClientSize = new Size(324, 80);
			dialog.Controls.AddRange(new Control[] { findBox, ok, cancel });
			dialog.AcceptButton = ok;
			dialog.CancelButton = cancel;
			if (dialog.ShowDialog(owner) != DialogResult.OK || findBox.Text.Length == 0)
				return;
			searchText = findBox.Text;
		}
		FindNext();
	}

	/// <summary>
	/// Selects the next occurrence after the selection, continuing from the top at the end.
	/// </summary>
	public void FindNext()
	{
		string text = textBox.Text;
		int start = Math.Min(textBox.SelectionStart + textBox.SelectionLength, text.Length);
		int index = text.IndexOf(searchText, start, StringComparison.OrdinalIgnoreCase);
		if (index < 0)
			index = text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase);
		if (index < 0)
		{
			MessageBoxes.ShowInfo(owner, "\"" + searchText + "\" was not found.");
			return;
		}
		textBox.Select(index, searchText.Length);
		textBox.ScrollToCaret();
	}
}
