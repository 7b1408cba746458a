using JavaToVBConverter;
using Xunit;

public class StartTests
{
	[Fact]
	public void MainWindowShowsTheSourceTextSetOnIt()
	{
		using (Form1 window = Program.CreateMainWindow())
		{
			window.Show();
			Form1.CodeEditor.SourceText = "class A {}";
			Assert.Same(window, Form1.CodeEditor);
			Assert.Equal("class A {}", window.SourceText);
		}
	}
}
