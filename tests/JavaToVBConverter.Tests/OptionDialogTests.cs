using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;
using static MainWindowDriver;

public class OptionDialogTests : IDisposable
{
	private readonly string _userFolder = TorbeLio._g2949;
	private readonly string _folder = Path.Combine(Path.GetTempPath(), "option-dialog-tests-" + Guid.NewGuid().ToString("N"));

	public OptionDialogTests()
	{
		TorbeLio._g2949 = _folder;
	}

	public void Dispose()
	{
		TorbeLio._g2949 = _userFolder;
		if (Directory.Exists(_folder))
			Directory.Delete(_folder, true);
	}

	private static void OK(Form dialog) => ((Button)dialog.AcceptButton).PerformClick();

	private static void Cancel(Form dialog) => ((Button)dialog.CancelButton).PerformClick();

	public static IEnumerable<object[]> CheckBoxOptions => new[]
	{
		new object[] { "Miscellaneous Options...", "chkPromoteTypesToPublic", (Func<bool>)(() => Options.DotNetTargetOptions.PromoteTypesToPublic) },
		new object[] { "Java Class Library to .NET Options...", "chkNullableDateTime", (Func<bool>)(() => Options.Instance.MakeDateTimeNullable) },
		new object[] { "Accessor and Mutator Method Conversion...", "chkConvertMethodsToProperties", (Func<bool>)(() => Options.Instance.ConvertAccAndMut) }
	};

	[Theory]
	[MemberData(nameof(CheckBoxOptions))]
	public void DialogShowsTheStoredOptionSavesItOnOKAndKeepsItOnCancel(string item, string checkBox, Func<bool> stored)
	{
		bool before = stored();

		RunFromOptionsMenu(item, dialog =>
		{
			CheckBox option = Find<CheckBox>(dialog, checkBox);
			Assert.Equal(before, option.Checked);
			option.Checked = !before;
			OK(dialog);
		});
		Assert.Equal(!before, stored());

		RunFromOptionsMenu(item, dialog =>
		{
			CheckBox option = Find<CheckBox>(dialog, checkBox);
			Assert.Equal(!before, option.Checked);
			option.Checked = before;
			Cancel(dialog);
		});
		Assert.Equal(!before, stored());
	}

	[Fact]
	public void ARenamingTagThatIsNoIdentifierIsRefused()
	{
		bool refused = false;
		RunFromOptionsMenu("Miscellaneous Options...", dialog =>
		{
			Find<TextBox>(dialog, "txtConflictRenamingTag").Text = "my tag";
			Find<CheckBox>(dialog, "chkPromoteTypesToPublic").Checked = true;
			OK(dialog);
			Assert.True(dialog.Visible);
			Cancel(dialog);
		}, message =>
		{
			refused = true;
			message.Close();
		});
		Assert.True(refused);
		Assert.NotEqual("my tag", Options._g223._g255);
		Assert.False(Options.DotNetTargetOptions.PromoteTypesToPublic);
	}

	private static Action<Form> Enter(string text) => addDialog =>
	{
		addDialog.Controls.OfType<TextBox>().Single().Text = text;
		OK(addDialog);
	};

	[Fact]
	public void OmittedTypesAreAddedOnOKAndKeptOnCancel()
	{
		RunFromOptionsMenu("Omit Types from Conversion...", dialog =>
		{
			Find<Button>(dialog, "cmdAddType").PerformClick();
			OK(dialog);
		}, Enter("java.util.Date"));
		Assert.Equal(new[] { "java.util.Date" }, TorbeLio._omitTypes);
		Assert.Equal("java.util.Date", TypeConverter.ConvertTypeName("java.util.Date"));
		Assert.Equal("Date", TypeConverter.ConvertTypeName("Date"));

		RunFromOptionsMenu("Omit Types from Conversion...", dialog =>
		{
			Assert.Equal(new[] { "java.util.Date" }, Find<ListView>(dialog, "lsvOmitTypes").Items.Cast<ListViewItem>().Select(listed => listed.Text));
			Find<Button>(dialog, "cmdAddType").PerformClick();
			Cancel(dialog);
		}, Enter("java.util.UUID"));
		Assert.Equal(new[] { "java.util.Date" }, TorbeLio._omitTypes);
		Assert.Equal("System.Guid", TypeConverter.ConvertTypeName("java.util.UUID"));
	}

	[Fact]
	public void AKeywordIsRefusedAsATypeToOmit()
	{
		string refusal = null;
		RunFromOptionsMenu("Omit Types from Conversion...", dialog =>
		{
			Find<Button>(dialog, "cmdAddType").PerformClick();
			OK(dialog);
			Assert.True(dialog.Visible);
			Cancel(dialog);
		}, Enter("Integer"), prompt =>
		{
			refusal = prompt.Controls.OfType<Label>().Single().Text;
			OK(prompt);
		});
		Assert.Equal("The term 'Integer' is a VB language keyword.", refusal);
		Assert.Empty(TorbeLio._omitTypes);
	}

	[Fact]
	public void FindOpensTheDialogThatHoldsTheTerm()
	{
		RunFromOptionsMenu("Find in Option Dialogs...", find =>
		{
			Find<TextBox>(find, "txtFind").Text = "public ACCESS";
			Find<Button>(find, "cmdFind").PerformClick();
			ListView found = Find<ListView>(find, "lsvOptionDialogs");
			Assert.Equal(new[] { "Miscellaneous Options" }, found.Items.Cast<ListViewItem>().Select(listed => listed.Text));
			found.Items[0].Selected = true;
			Find<Button>(find, "cmdOpen").PerformClick();
			Cancel(find);
		}, misc =>
		{
			Find<CheckBox>(misc, "chkPromoteTypesToPublic").Checked = true;
			OK(misc);
		});
		Assert.True(Options.DotNetTargetOptions.PromoteTypesToPublic);
	}
}
