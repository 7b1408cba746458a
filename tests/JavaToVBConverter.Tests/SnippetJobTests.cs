using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;
using static MainWindowDriver;

// The snippet job from the main window: Convert, the samples of the source pane's menu, Save, and the free edition's line limit.
public class SnippetJobTests : IDisposable
{
	private readonly string _userFolder = TorbeLio._g2949;
	private readonly string _folder = Path.Combine(Path.GetTempPath(), "snippet-tests-" + Guid.NewGuid().ToString("N"));

	public SnippetJobTests()
	{
		TorbeLio._g2949 = Path.Combine(_folder, "settings");
		Directory.CreateDirectory(_folder);
		Form1.ConvertSynchronously = true;
	}

	public void Dispose()
	{
		Form1.ConvertSynchronously = false;
		TorbeLio._g2949 = _userFolder;
		Directory.Delete(_folder, true);
	}

	// line by line, without trailing spaces or the line-ending style
	private static string Normalized(string code) => string.Join("\n", code.Replace("\r\n", "\n").Trim().Split('\n').Select(line => line.TrimEnd()));

	[Fact]
	public void ConvertCommandShowsTheVbOfTheSource()
	{
		string converted = ConvertInWindow("class Foo\r\n{\r\n\tvoid run()\r\n\t{\r\n\t\tSystem.out.println(\"hi\");\r\n\t}\r\n}");

		Assert.Contains("Friend Class Foo", converted);
		Assert.Contains("Console.WriteLine(\"hi\")", converted);
		Assert.Contains("End Class", converted);
	}

	[Fact]
	public void BracesOnTheHeaderLineConvertAsBracesOnTheirOwnLines()
	{
		string ownLines = ConvertInWindow("class A\r\n{\r\n\tint f(int x)\r\n\t{\r\n\t\tif (x > 0)\r\n\t\t{\r\n\t\t\treturn 1;\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\treturn 0;\r\n\t\t}\r\n\t}\r\n}");
		string headerLines = ConvertInWindow("class A {\r\n\tint f(int x) {\r\n\t\tif (x > 0) {\r\n\t\t\treturn 1;\r\n\t\t} else {\r\n\t\t\treturn 0;\r\n\t\t}\r\n\t}\r\n}");

		Assert.Contains("\t\tIf x > 0 Then\r\n\t\t\tReturn 1\r\n\t\tElse\r\n\t\t\tReturn 0\r\n\t\tEnd If", ownLines);
		Assert.Equal(ownLines, headerLines);
	}

	[Fact]
	public void ConvertCommandAsksForCodeWhenTheSourceIsEmpty()
	{
		string converted = ConvertInWindow("  ", box =>
		{
			Assert.Equal("Enter some Java code to convert.", MessageText(box));
			box.Close();
		});

		Assert.Equal("", converted);
	}

	// every sample of the oracle (EOF only ends the list)
	public static IEnumerable<object[]> OracleSamples => Enum.GetNames(typeof(global::Sample)).Where(name => name != "EOF").Select(name => new object[] { name });

	[Theory]
	[MemberData(nameof(OracleSamples))]
	public void EachSampleConvertsToItsTarget(string sample)
	{
		global::Samples.GetSourceAndTarget((global::Sample)Enum.Parse(typeof(global::Sample), sample), out string source, out string target);

		Assert.Equal(Normalized(target), Normalized(ConvertInWindow(source)));
	}

	[Fact]
	public void ChoosingASampleFromTheSourceMenuShowsItAndItsConversion()
	{
		string source = null, converted = null;
		Run(window =>
		{
			ContextMenuStrip menu = AllControls(window).Select(control => control.ContextMenuStrip).First(strip => strip != null);
			menu.Items.Cast<ToolStripItem>().Single(item => item.Text == "Casting").PerformClick();
			source = window.SourceText;
			converted = window.ConvertedText;
		});

		Assert.StartsWith("private void SampleCasts()", source);
		Assert.Contains("Private Sub SampleCasts()", converted);
		Assert.Contains("Dim i1 As Integer = CInt(Math.Truncate(z))", converted);
	}

	private static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(AllControls(child)));

	[Fact]
	public void SaveWritesTheCodeKeepsTheEarlierFileAsBakAndRemembersTheFolder()
	{
		string path = Path.Combine(_folder, "Foo.vb");
		Form1.ConvertSynchronously = false; // in batch mode a save ends the program
		_g3718._g3719(path, "Friend Class Foo\nEnd Class");
		// File > Save Converted Code... saves the converted pane, whose lines end with "\r\n", in the folder remembered
		Run(window =>
		{
			window.SourceText = "class Bar { }";
			window.MainMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "&Convert").PerformClick();
			var file = (ToolStripMenuItem)window.MainMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "&File");
			file.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "&Save Converted Code...").PerformClick();
		}, save =>
		{
			AllControls(save).OfType<ComboBox>().Single(box => box.GetType() == typeof(ComboBox) && box.Text == "").Text = "Foo.vb";
			((Button)save.AcceptButton).PerformClick();
		}, overwrite => ((Button)overwrite.AcceptButton).PerformClick()); // "Yes": the earlier file is kept as .bak

		Assert.Equal("Friend Class Bar\r\nEnd Class", File.ReadAllText(path));
		Assert.Equal("Friend Class Foo\r\nEnd Class", File.ReadAllText(path + ".bak"));
		Assert.Equal(_folder, Copyright_LorriVik_g206._g208);
	}

	private static string LongSource()
	{
		var lines = Enumerable.Range(1, App.FreeEditionLineLimit + 20).Select(n => "\t\tint v" + n + " = " + n + ";");
		return "class Foo\r\n{\r\n\tvoid run()\r\n\t{\r\n" + string.Join("\r\n", lines) + "\r\n\t}\r\n}";
	}

	[Fact]
	public void UserCodeStopsAtTheLineLimitWithTheReasonAndSamplesDoNot()
	{
		string last = "v" + (App.FreeEditionLineLimit + 20);

		string user = ConvertInWindow(LongSource(), notice =>
		{
			Assert.Equal(App.FreeEditionLimitMessage, MessageText(notice));
			notice.Close();
		});
		Assert.Contains(App.FreeEditionLimitMessage, user);
		Assert.DoesNotContain(last, user);

		string sample = Converter.Convert(LongSource(), true, "");
		Assert.DoesNotContain(App.FreeEditionLimitMessage, sample);
		Assert.Contains(last, sample);
	}
}
