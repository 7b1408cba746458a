#region using

using System;
using System.IO;
using System.Windows.Forms;

#endregion

namespace JavaToVBConverter
{
	// Folder conversion: the source and target folder boxes, Convert Folder, and the commands on the converted folder.
	internal partial class Form1
	{
		private TextBox _sourceFolderBox;
		private TextBox _targetFolderBox;
		private TableLayoutPanel _folderControls;
		private ToolStripMenuItem _remainingMessagesItem;
		private ToolStripMenuItem _compareItem;
		private string _resultFolder = "";

		partial void AddFolderCommands()
		{
			_sourceFolderBox = new TextBox { Dock = DockStyle.Fill, Text = Copyright_LorriVik_g206._g214 };
			_targetFolderBox = new TextBox { Dock = DockStyle.Fill, Text = Copyright_LorriVik_g206.Copyright_LorriVik_g216 };
			var convertFolderButton = new Button { Text = "Convert Folder", Dock = DockStyle.Fill };
			convertFolderButton.Click += (sender, e) => FolderConverter.ConvertFolder(_sourceFolderBox.Text.Trim(), _targetFolderBox.Text.Trim(), false);

			_folderControls = new TableLayoutPanel { Dock = DockStyle.Top, Height = 64, ColumnCount = 4, RowCount = 2 };
			_folderControls.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			_folderControls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			_folderControls.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			_folderControls.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			AddFolderRow(0, App.SourceLanguageString + " source folder:", _sourceFolderBox);
			AddFolderRow(1, App.TargetLanguageString + " target folder:", _targetFolderBox);
			_folderControls.Controls.Add(convertFolderButton, 3, 0);
			_folderControls.SetRowSpan(convertFolderButton, 2);
			_progressArea.Controls.Add(_folderControls);

			_remainingMessagesItem = new ToolStripMenuItem("Remaining Conversion Messages...", null, (sender, e) => ConversionRunner.ShowRemainingMessages(_resultFolder)) { Enabled = false };
			_compareItem = new ToolStripMenuItem("Compare Original and Converted Files...", null, (sender, e) => ConversionRunner.ShowIgnoreMessages(Copyright_LorriVik_g206._g214, _resultFolder)) { Enabled = false };
			MainMenuStrip.Items.Add(new ToolStripMenuItem("&Tools", null, _remainingMessagesItem, _compareItem));
		}

		private void AddFolderRow(int row, string caption, TextBox folderBox)
		{
			var browseButton = new Button { Text = "Browse...", AutoSize = true };
			browseButton.Click += (sender, e) =>
			{
				using (var dialog = new FolderBrowserDialog { SelectedPath = folderBox.Text })
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
						folderBox.Text = dialog.SelectedPath;
				}
			};
			_folderControls.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
			_folderControls.Controls.Add(folderBox, 1, row);
			_folderControls.Controls.Add(browseButton, 2, row);
		}

		// the folder the last folder conversion wrote, which the Tools commands act on; without one they are off
		public void _g1323(string folder)
		{
			_resultFolder = folder;
			if (folder.Length == 0)
				Copyright_LorriVik_g1206 = false;
		}

		// the folder controls are enabled (not while a folder converts)
		public bool _g1185
		{
			get => _folderControls.Enabled;
			set => _folderControls.Enabled = value;
		}

		// a converted folder is there for the Tools commands
		public bool Copyright_LorriVik_g1206
		{
			get => _remainingMessagesItem.Enabled;
			set => _remainingMessagesItem.Enabled = _compareItem.Enabled = value;
		}

		public void Copyright_LorriVik_g1236() => AppendText(ConversionNotes.Copyright_LorriVik_g2221);

		public void _g1247() => _sourceFolderBox.Focus();

		public void _g1248() => _targetFolderBox.Focus();

		/// <summary>
		/// Checks the target folder of a folder conversion, creating it if it is missing.
		/// </summary>
		public static bool _g3084(string targetFolder, string sourceFolder)
		{
			string message = null;
			if (targetFolder.Length == 0)
				message = "Select a folder for the converted " + App.TargetLanguageString + " files.";
			else
			{
				try
				{
					if (string.Equals(Path.GetFullPath(targetFolder).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(sourceFolder).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
						message = "The target folder must differ from the source folder.";
					else
						Directory.CreateDirectory(targetFolder);
				}
				catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
				{
					message = "The target folder could not be created: " + ex.Message;
				}
			}
			if (message == null)
				return true;
			_g3090.Copyright_LorriVik_g3091(message);
			return false;
		}
	} // Form1
} // namespace
