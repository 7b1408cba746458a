global using ConverterPanel = JavaToVBConverter.Form1;

#region using

using System;
using System.Windows.Forms;

#endregion

namespace JavaToVBConverter
{
	// The main window's progress area (ConverterPanel): the passes and files of a running conversion, and its Cancel command.
	internal partial class Form1
	{
		private Panel _progressArea;
		private ProgressBar _progressBar;
		private Label _fileLabel;
		private TextBox _logBox;
		private Button _cancelButton;

		// the folder conversion's controls, in Form1.Folder.cs
		partial void AddFolderCommands();

		private void InitializeProgressArea()
		{
			_progressBar = new ProgressBar { Dock = DockStyle.Fill };
			_cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Right, Enabled = false };
			_cancelButton.Click += (sender, e) => App._canceled = true;
			var progressRow = new Panel { Dock = DockStyle.Top, Height = 28 };
			progressRow.Controls.Add(_progressBar);
			progressRow.Controls.Add(_cancelButton);

			_fileLabel = new Label { Dock = DockStyle.Top, Height = 20, AutoEllipsis = true };
			_logBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

			_progressArea = new Panel { Dock = DockStyle.Bottom, Height = 220, Padding = new Padding(4) };
			_progressArea.Controls.Add(_logBox);
			_progressArea.Controls.Add(_fileLabel);
			_progressArea.Controls.Add(progressRow);
			Controls.Add(_progressArea);
			AddFolderCommands();
		}

		public static Form1 Current => CodeEditor;
		public static Form1 _g3070 => CodeEditor;

		// Batch mode: conversions run synchronously and report to the console.
		public static bool UnitTesting => ConvertSynchronously;
		public static bool _g3072 { get => ConvertSynchronously; set => ConvertSynchronously = value; }

		// A conversion is running; Cancel is offered while it runs.
		public static bool Busy
		{
			get => App._modifying;
			set
			{
				App._modifying = value;
				if (Current != null)
					Current._cancelButton.Enabled = value;
			}
		}

		public static bool Copyright_LorriVik_g3081 { get => Busy; set => Busy = value; }

		public void InitializeProgressBar(int max)
		{
			_logBox.Clear();
			_fileLabel.Text = "";
			_progressBar.Value = 0;
			_progressBar.Maximum = max;
		}

		public void SetMax(int max) => _progressBar.Maximum = max;

		public void AppendText(string text) => _logBox.AppendText(text + Environment.NewLine);

		public void DisplayFile(string fileName) => _fileLabel.Text = fileName;

		public void UpdateProgress(int value) => _progressBar.Value = Math.Min(value, _progressBar.Maximum);

		public void ToggleCursor() => SetWaiting(!UseWaitCursor);

		public static void StartWaiting() => Current.SetWaiting(true);

		public static void StopWaiting() => Current.SetWaiting(false);

		public static void _g3075() => StartWaiting();

		public static void Copyright_LorriVik_g3076() => StopWaiting();

		private void SetWaiting(bool waiting)
		{
			UseWaitCursor = waiting;
			Cursor.Current = waiting ? Cursors.WaitCursor : Cursors.Default;
		}

		// Shows how long the conversion took.
		public static void _g3073(int startTicks, int lineCount)
		{
			double seconds = (Environment.TickCount - startTicks) / 1000.0;
			Current.AppendText(lineCount + " lines converted in " + seconds.ToString("0.0") + " seconds.");
		}
	} // Form1
} // namespace
