using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CS2JNet.JavaLangSupport.DotNetPortTool;

/// <summary>
/// An option dialog that holds a searched term: its title and its place in the option dialogs.
/// </summary>
internal class OptionDialogHelp
{
	public OptionDialogHelp(string title, int website)
	{
		Title = title;
		Website = website;
	}

	public string Title { get; }
	public int Website { get; }
}

/// <summary>
/// The option dialogs, and the search over the texts they show.
/// </summary>
internal static class OptionDialogSearch
{
	public static readonly Func<Form>[] Dialogs =
	{
		() => new frmMiscOptions(),
		() => new frmJavaToDotNetOptions(),
		() => new frmJavaToDotNetAccessorsAndMutators(),
		() => new frmBypassTypeConversion()
	};

	public static List<OptionDialogHelp> Find(string text)
	{
		var results = new List<OptionDialogHelp>();
		for (int website = 0; website < Dialogs.Length; website++)
		{
			using (Form dialog = Dialogs[website]())
			{
				if (Contains(dialog, text.Trim()))
					results.Add(new OptionDialogHelp(dialog.Text, website));
			}
		}
		return results;
	}

	// The dialog's title and the texts of its options; buttons and the values in text boxes are not searched.
	private static bool Contains(Control control, string text)
	{
		if (!(control is Button) && !(control is TextBoxBase) && control.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) > -1)
			return true;
		foreach (Control child in control.Controls)
		{
			if (Contains(child, text))
				return true;
		}
		return false;
	}

	public static Form GetFormByWebsite(string title, int website)
	{
		if (website < 0 || website >= Dialogs.Length)
			return null;
		Form dialog = Dialogs[website]();
		if (dialog.Text == title)
			return dialog;
		dialog.Dispose();
		return null;
	}
}
