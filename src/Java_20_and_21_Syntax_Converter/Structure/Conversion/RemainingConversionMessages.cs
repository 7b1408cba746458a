using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Lists the converted files that still hold conversion messages (to-do tasks, warnings, notes), with those lines.
/// </summary>
internal class RemainingConversionMessages : BaseForm
{
    // the texts ConversionNotes writes after the comment marker
    private static readonly string[] MessageStarts = { "TODO TASK:", "WARNING:", "NOTE:" };

    public RemainingConversionMessages(List<string> files, out bool noFilesExist)
    {
        StringBuilder report = new StringBuilder();
        foreach (string file in files)
        {
            FileUtilities.ReadAllText(file, out string code);
            string[] lines = LineText.SplitLines(code);
            StringBuilder messages = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (IsMessage(lines[i]))
                    messages.AppendLine("    " + (i + 1) + ": " + lines[i].Trim());
            }
            if (messages.Length > 0)
                report.AppendLine(file).Append(messages).AppendLine();
        }
        noFilesExist = report.Length == 0;

        TextBox messageBox = new TextBox { Name = "txtMessages", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = report.ToString() };
        Button close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
        Controls.Add(messageBox);
        Controls.Add(close);
        CancelButton = close;
        Text = "Remaining Conversion Messages";
        ClientSize = new Size(700, 450);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }

    private static bool IsMessage(string line)
    {
        string text = line.TrimStart();
        if (!text.StartsWith(App.JavaToVBConversion, StringComparison.Ordinal))
            return false;
        text = text.Substring(App.JavaToVBConversion.Length).TrimStart();
        return Array.Exists(MessageStarts, start => text.StartsWith(start, StringComparison.Ordinal));
    }
}
