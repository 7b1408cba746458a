using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MainWindowDriver;

public partial class FolderConversionTests
{
	// The Tools commands act on the folder the last conversion wrote: a Convert Folder that fails its checks leaves none.
	[Fact]
	public void ToolsCommandsFollowTheConvertedFolder()
	{
		WriteFile("java/A.java", "class A {\n}\n");
		Run(window =>
		{
			TextBox[] folderBoxes = AllControls(window).OfType<TextBox>().Where(box => box.Parent is TableLayoutPanel).ToArray();
			Button convertFolder = AllButtons(window).Single(button => button.Text == "Convert Folder");
			ToolStripItem[] tools = ((ToolStripMenuItem)window.MainMenuStrip.Items.Cast<ToolStripItem>().Single(menu => menu.Text == "&Tools")).DropDownItems.Cast<ToolStripItem>().ToArray();
			folderBoxes[0].Text = Path.Combine(_folder, "java");
			folderBoxes[1].Text = Path.Combine(_folder, "vb");
			convertFolder.PerformClick();
			Assert.True(File.Exists(Path.Combine(_folder, "vb/A.vb")));
			Assert.All(tools, item => Assert.True(item.Enabled));
			folderBoxes[1].Text = "";
			convertFolder.PerformClick();
			Assert.All(tools, item => Assert.False(item.Enabled));
		}, box =>
		{
			Assert.Equal("Select a folder for the converted VB files.", MessageText(box));
			box.Close();
		});
	}

	private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent) =>
		parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(AllControls(child)));
}
