using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;
using static MainWindowDriver;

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
			dialog.Close();
		});

		File.Delete(withToDo);
		File.Delete(withWarning);
		Run(window => ConversionRunner.ShowRemainingMessages(Path.Combine(_folder, "converted")),
			box =>
			{
				Assert.Equal("There are no remaining conversion messages for this item.", MessageText(box));
				box.Close();
			});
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
			dialog.Close();
		});
	}
}
