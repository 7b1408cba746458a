
#region using

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace JavaToVBConverter
{
	// The main window: the Java source pane and the converted VB pane.
	internal partial class Form1 : Form
	{
		public static Form1 CodeEditor { get; private set; }
		public static bool ConvertSynchronously { get; set; }

		private readonly TextBox _sourceBox;
		private readonly TextBox _convertedBox;
		private readonly ContextMenuStrip _sourceMenu = new ContextMenuStrip();

		public Form1()
		{
			Text = "Java to VB Converter";
			ClientSize = new Size(1000, 640);

			_sourceBox = CreateCodeBox(false);
			_sourceBox.ContextMenuStrip = _sourceMenu;
			_sourceBox.ContextMenu = null; // Mono gives a text box its own edit menu, which would hide the samples
			_convertedBox = CreateCodeBox(true);

			var panes = new SplitContainer { Dock = DockStyle.Fill };
			panes.Panel1.Controls.Add(_sourceBox);
			panes.Panel2.Controls.Add(_convertedBox);
			Controls.Add(panes);
			panes.SplitterDistance = ClientSize.Width / 2;

			MainMenuStrip = new MenuStrip();
			MainMenuStrip.Items.Add(CreateOptionsMenu());
			Controls.Add(MainMenuStrip);
			InitializeProgressArea();

			CodeEditor = this;
			AddSnippetCommands();
		}

		// the snippet conversion's commands and the samples menu, in Form1.Snippet.cs
		partial void AddSnippetCommands();

		private ToolStripMenuItem CreateOptionsMenu()
		{
			var options = new ToolStripMenuItem("&Options");
			foreach (Func<Form> dialog in OptionDialogSearch.Dialogs)
			{
				using (Form form = dialog())
					options.DropDownItems.Add(form.Text + "...", null, (sender, e) => ShowOptionDialog(dialog()));
			}
			options.DropDownItems.Add(new ToolStripSeparator());
			options.DropDownItems.Add("Find in Option Dialogs...", null, (sender, e) => ShowOptionDialog(new CS2JNet.JavaLangSupport.DotNetPortTool.frmFindInOptionDialogs()));
			return options;
		}

		private void ShowOptionDialog(Form dialog)
		{
			using (dialog)
				dialog.ShowDialog(this);
		}

		// HelpDocument.ShowHelp under the obfuscated callers' name
		public static void _g3078(string topic) => HelpDocument.ShowHelp(topic);

		private static TextBox CreateCodeBox(bool readOnly)
		{
			return new TextBox
			{
				Dock = DockStyle.Fill,
				Multiline = true,
				ReadOnly = readOnly,
				ScrollBars = ScrollBars.Both,
				WordWrap = false,
				AcceptsTab = true,
				AcceptsReturn = true,
				Font = new Font(FontFamily.GenericMonospace, 9.75f)
			};
		}

		public string SourceText
		{
			get { return _sourceBox.Text; }
			set { _sourceBox.Text = value; }
		}

		public string ConvertedText
		{
			get { return _convertedBox.Text; }
		}

		public void SetText(string text)
		{
			_convertedBox.Text = text;
		}

		public void AddToContextMenu(string caption, string tag)
		{
			_sourceMenu.Items.Add(new ToolStripMenuItem(caption) { Tag = tag });
		}
	} // Form1
} // namespace
