using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for one entry to add to a list, refusing an empty entry or one the list already holds.
/// </summary>
internal class frmAddStatement : FormBase
{
    private readonly List<string> _existingEntries;
    private readonly bool _caseSensitive;
    private readonly TextBox txtEntry = new TextBox { Location = new Point(12, 32), Size = new Size(360, 23) };

    public string _enteredText = "";

    public frmAddStatement(string title, string label, List<string> existingEntries, bool caseSensitive)
    {
        _existingEntries = existingEntries;
        _caseSensitive = caseSensitive;

        Text = title;
        ClientSize = new Size(384, 100);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;

        var cmdOK = new Button { Text = "OK", Location = new Point(216, 66) };
        var cmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 66) };
        cmdOK.Click += cmdOK_Click;
        Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(12, 12) });
        Controls.Add(txtEntry);
        Controls.Add(cmdOK);
        Controls.Add(cmdCancel);
        AcceptButton = cmdOK;
        CancelButton = cmdCancel;
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        var entry = txtEntry.Text.Trim();
        var comparison = _caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

        if (entry.Length == 0)
        {
            GeneralDialogs.InformationOK(this, "Enter a value.");
            return;
        }

        if (_existingEntries.Exists(existing => string.Equals(existing, entry, comparison)))
        {
            GeneralDialogs.InformationOK(this, "'" + entry + "' is already in the list.");
            return;
        }

        _enteredText = entry;
        DialogResult = DialogResult.OK;
        Close();
    }
}
