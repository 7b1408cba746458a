using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;
using static MainWindowDriver;

// The tests of the folder conversion itself (FolderConverter.ConvertFolder), built once it compiles.
public partial class FolderConversionTests
{
	[Fact]
	public void ConvertingAFolderWritesEachJavaFileAsVbAtTheMirroredPath()
	{
		WriteFile("java/shapes/Circle.java", "public class Circle {\n    private double radius;\n    public double getRadius() {\n        return radius;\n    }\n}\n");
		WriteFile("java/shapes/Square.java", "public class Square extends Shape {\n    private int side;\n}\n");
		WriteFile("java/Arc.java", "class Arc extends Shape\n{\n\tint angle;\n}\n");
		ConvertFolder("java");
		string circle = File.ReadAllText(Path.Combine(_folder, "vb/shapes/Circle.vb"));
		string square = File.ReadAllText(Path.Combine(_folder, "vb/shapes/Square.vb"));
		Assert.Contains("Public Class Circle", circle);
		Assert.Contains("As Double", circle);
		Assert.Contains("Public Class Square", square);
		Assert.DoesNotContain("{", square);
		// each file's inserted lines follow its own indentation, whichever file stage 1 read last
		Assert.Contains("\r\n    Inherits Shape\r\n", square);
		Assert.Contains("\r\n\tInherits Shape\r\n", File.ReadAllText(Path.Combine(_folder, "vb/Arc.vb")));
	}

	// Converts with the batch flag: synchronously, without the summary's exit; a check that fails clears the flag to show its message.
	private void ConvertFolder(string source, params Action<Form>[] steps)
	{
		bool batch = Form1.ConvertSynchronously;
		Form1.ConvertSynchronously = true;
		try
		{
			Run(window => FolderConverter.ConvertFolder(Path.Combine(_folder, source), Path.Combine(_folder, "vb"), true), steps);
		}
		finally
		{
			Form1.ConvertSynchronously = batch;
		}
	}

	[Fact]
	public void FolderChecksGiveTheirMessages()
	{
		ConvertFolder("missing", box =>
		{
			Assert.Equal("The Java source folder specified was not found.", MessageText(box));
			box.Close();
		});
		WriteFile("text/readme.txt", "no code");
		ConvertFolder("text", box =>
		{
			Assert.Equal("No Java source files were found in the folder specified.", MessageText(box));
			box.Close();
		});
		// a target box the system rejects as a path (only spaces) gets the target message too
		Run(window => FolderConverter.ConvertFolder(Path.Combine(_folder, "text"), "  ", true), box =>
		{
			Assert.StartsWith("The target folder could not be created: ", MessageText(box));
			box.Close();
		});
	}

	[Fact]
	public void WithTheCopyOptionOnNonCodeFilesAreCopiedToTheMirroredPath()
	{
		Options._g223.Copyright_LorriVik_g236 = true;
		WriteFile("java/A.java", "class A {\n}\n");
		WriteFile("java/docs/readme.txt", "read me");
		ConvertFolder("java");
		Assert.Equal("read me", File.ReadAllText(Path.Combine(_folder, "vb/docs/readme.txt")));
		Assert.False(File.Exists(Path.Combine(_folder, "vb/A.java")));
	}

	[Fact]
	public void CancelDuringAFolderConversionStopsIt()
	{
		for (int n = 0; n < 40; n++)
			WriteFile("java/C" + n + ".java", "class C" + n + "\n{\n\tint f(int x)\n\t{\n\t\treturn x + " + n + ";\n\t}\n}\n");
		Run(window =>
		{
			Button cancel = AllButtons(window).Single(button => button.Text == "Cancel");
			var clicker = new Timer { Interval = 1 };
			clicker.Tick += (sender, e) =>
			{
				if (cancel.Enabled)
				{
					clicker.Stop();
					cancel.PerformClick();
				}
			};
			clicker.Start();
			FolderConverter.ConvertFolder(Path.Combine(_folder, "java"), Path.Combine(_folder, "vb"), false, true);
			clicker.Dispose();
		}, box =>
		{
			Assert.Equal("The folder conversion was cancelled.", MessageText(box));
			box.Close();
		});
		Assert.True(Directory.GetFiles(Path.Combine(_folder, "vb")).Length < 40);
	}

	private sealed class FailingJob : ConversionProcessor
	{
		public override int TotalFilesCountForProgress => 1;

		public override void Process() => throw new InvalidOperationException("broken");
	}

	[Fact]
	public void AnErrorOfTheBackgroundConversionReachesTheCommand()
	{
		Run(window =>
		{
			Assert.Equal("broken", Assert.Throws<InvalidOperationException>(() => ConversionRunner.Run(new FailingJob())).Message);
			Assert.Throws<NullReferenceException>(() => Converter.Convert(null, false, ""));
		});
		Assert.False(Form1.Busy);
	}

	private static System.Collections.Generic.IEnumerable<Button> AllButtons(Control parent) =>
		parent.Controls.Cast<Control>().SelectMany(child => (child is Button button ? new[] { button } : new Button[0]).Concat(AllButtons(child)));
}
