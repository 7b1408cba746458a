using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;

public partial class FolderConversionTests : IDisposable
{
	private readonly string _userFolder = TorbeLio._g2949;
	private readonly string _folder = Path.Combine(Path.GetTempPath(), "folder-tests-" + Guid.NewGuid().ToString("N"));

	public FolderConversionTests()
	{
		TorbeLio._g2949 = Path.Combine(_folder, "settings");
	}

	public void Dispose()
	{
		TorbeLio._g2949 = _userFolder;
		if (Directory.Exists(_folder))
			Directory.Delete(_folder, true);
	}

	private string WriteFile(string relativePath, string text)
	{
		string path = Path.Combine(_folder, relativePath);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
		return path;
	}

	// Runs a command of the shown main window; each step acts on the next dialog that opens, and closes it.
	private static void Run(Action<Form1> command, params Action<Form>[] steps)
	{
		ExceptionDispatchInfo error = null;
		var handled = new List<Form>();
		int next = 0;
		DateTime deadline = DateTime.Now.AddSeconds(30);
		using (Form1 window = Program.CreateMainWindow())
		using (var timer = new Timer { Interval = 50 })
		{
			window.Show();
			timer.Tick += (sender, e) =>
			{
				Form top = Application.OpenForms[Application.OpenForms.Count - 1];
				if (top == window)
					return;
				if (error != null || DateTime.Now > deadline || handled.Contains(top) || next == steps.Length)
				{
					top.Close();
					return;
				}
				handled.Add(top);
				Action<Form> step = steps[next++];
				try { step(top); }
				catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
				top.Close();
			};
			timer.Start();
			command(window);
		}
		error?.Throw();
		Assert.Equal(steps.Length, next);
	}

	private static T Find<T>(Form dialog, string name) where T : Control => (T)dialog.Controls.Find(name, true).Single();

	// the text of a message box (Mono draws it, no control holds it)
	private static string MessageText(Form box) => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);

	[Fact]
	public void RemainingMessagesListTheConvertedFilesWithMessageLinesAndTheirLines()
	{
		string withToDo = WriteFile("converted/A.vb", "Public Class A\r\n\t'TODO TASK: Java labels are not converted:\r\nEnd Class\r\n");
		string withoutMessages = WriteFile("converted/B.vb", "Public Class B\r\nEnd Class\r\n");
		string withWarning = WriteFile("converted/sub/C.vb", "Public Class C\r\n'WARNING: an unsigned right shift\r\nEnd Class\r\n");

		Run(window => ConversionRunner.ShowRemainingMessages(Path.Combine(_folder, "converted")), dialog =>
		{
			string listed = Find<TextBox>(dialog, "txtMessages").Text;
			Assert.Contains(withToDo + Environment.NewLine + "    2: 'TODO TASK: Java labels are not converted:", listed);
			Assert.Contains(withWarning + Environment.NewLine + "    2: 'WARNING: an unsigned right shift", listed);
			Assert.DoesNotContain(withoutMessages, listed);
		});

		File.Delete(withToDo);
		File.Delete(withWarning);
		Run(window => ConversionRunner.ShowRemainingMessages(Path.Combine(_folder, "converted")),
			box => Assert.Equal("There are no remaining conversion messages for this item.", MessageText(box)));
	}

	[Fact]
	public void CompareShowsEachOriginalFileBesideItsOwnConvertedFile()
	{
		WriteFile("java/A.java", "class A {}");
		WriteFile("java/sub/B.java", "class B {}");
		WriteFile("converted/A.vb", "Class A\nEnd Class");
		WriteFile("converted/ArrayHelper.vb", "Module ArrayHelper\nEnd Module");
		WriteFile("converted/sub/B.vb", "Class B\nEnd Class");

		Run(window => ConversionRunner.ShowIgnoreMessages(Path.Combine(_folder, "java"), Path.Combine(_folder, "converted")), dialog =>
		{
			Find<ComboBox>(dialog, "cboFiles").SelectedIndex = 1;
			Assert.Equal("class B {}", Find<RichTextBox>(dialog, "txtOriginal").Text);
			Assert.Equal("Class B\nEnd Class", Find<RichTextBox>(dialog, "txtConverted").Text);
		});
	}
}
