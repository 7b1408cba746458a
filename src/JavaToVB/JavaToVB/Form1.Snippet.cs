#region using

using System;
using System.Windows.Forms;

#endregion

namespace JavaToVBConverter
{
	// Snippet conversion: Convert, Save, the samples of the source pane's context menu, and the members the snippet
	// controller _g3718 calls by their obfuscated names.
	internal partial class Form1
	{
		private bool _snippetCommandsEnabled = true;

		partial void AddSnippetCommands()
		{
			var convertItem = new ToolStripMenuItem("&Convert", null, (sender, e) => _g3718._g3723("", "", true));
			var saveItem = new ToolStripMenuItem("&Save Converted Code...", null, (sender, e) => _g3718._g3719("", ConvertedText.Replace("\r\n", "\n")));
			MainMenuStrip.Items.Insert(0, new ToolStripMenuItem("&File", null, saveItem));
			MainMenuStrip.Items.Insert(1, convertItem);
			MainMenuStrip.MenuActivate += (sender, e) => convertItem.Enabled = saveItem.Enabled = _snippetCommandsEnabled;

			_sourceMenu.ItemAdded += (sender, e) => e.Item.Click += (item, args) => SampleMenu.SampleMenu_Click(true, (string)e.Item.Tag);
			SampleMenu.InitializeSampleMenu();
		}

		public string _g1262
		{
			get { return SourceText; }
			set { SourceText = value; }
		}

		public void _g1215(string text) => SetText(text);

		public string _g1263
		{
			get { return ConvertedText; }
			set { SetText(value); }
		}

		public void _g1245() => _sourceBox.Focus();

		public bool Copyright_LorriVik_g1186
		{
			get { return _snippetCommandsEnabled; }
			set { _snippetCommandsEnabled = _sourceBox.Enabled = value; }
		}

		// Shown when the source asks for the conversion notes: the converted pane then holds them, not code.
		public void Copyright_LorriVik_g1331() => _convertedBox.Clear();

		public static string Copyright_LorriVik_g3086(string title, string filter, string extension, string initialFolder, string fileName, IWin32Window owner)
		{
			using (var dialog = new SaveFileDialog { Title = title, Filter = filter, DefaultExt = extension, InitialDirectory = initialFolder, FileName = fileName })
			{
				return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : "";
			}
		}
	} // Form1
} // namespace
