using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;
using static MainWindowDriver;

public class OptionDialogTests : OwnSettingsFolder
{
	private static void OK(Form dialog) => ((Button)dialog.AcceptButton).PerformClick();

	private static void Cancel(Form dialog) => ((Button)dialog.CancelButton).PerformClick();

	// per dialog: a check box, the stored option, a snippet the option concerns, and part of its VB with the option off and on
	public static IEnumerable<object[]> CheckBoxOptions => new[]
	{
		new object[] { "Miscellaneous Options...", "chkPromoteTypesToPublic", (Func<bool>)(() => Options.DotNetTargetOptions.PromoteTypesToPublic),
			"class Foo\r\n{\r\n}", "Friend Class Foo", "Public Class Foo" },
		new object[] { "Java Class Library to .NET Options...", "chkNullableGuid", (Func<bool>)(() => Options.Instance.MakeGuidNullable),
			"import java.util.*;\r\nclass Foo\r\n{\r\n\tprivate UUID id;\r\n\tUUID find()\r\n\t{\r\n\t\tUUID other = id;\r\n\t\treturn other;\r\n\t}\r\n}",
			"\tPrivate id As System.Guid\r\n\tFriend Overridable Function find() As System.Guid\r\n\t\tDim other As System.Guid = id\r\n",
			"\tPrivate id As System.Guid?\r\n\tFriend Overridable Function find() As System.Guid?\r\n\t\tDim other As System.Guid? = id\r\n" },
		new object[] { "Accessor and Mutator Method Conversion...", "chkConvertMethodsToProperties", (Func<bool>)(() => Options.Instance.ConvertAccAndMut),
			"class Foo\r\n{\r\n\tprivate int x;\r\n\tpublic int getX()\r\n\t{\r\n\t\treturn x;\r\n\t}\r\n}",
			"Public Overridable Function getX() As Integer", "Public Overridable ReadOnly Property X As Integer" }
	};

	// The dialog shows the stored option, OK saves the change and the conversion follows it, Cancel leaves it.
	[Theory]
	[MemberData(nameof(CheckBoxOptions))]
	public void DialogSavesTheOptionOnOKKeepsItOnCancelAndTheConversionFollowsIt(string item, string checkBox, Func<bool> stored, string source, string off, string on)
	{
		bool before = stored();
		Assert.Contains(before ? on : off, ConvertInWindow(source));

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
		Assert.Contains(before ? off : on, ConvertInWindow(source));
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

	// The type added on OK keeps its Java name in the conversion; the one added and cancelled is still converted.
	[Fact]
	public void OmittedTypesAreAddedOnOKKeptOnCancelAndLeftUnconverted()
	{
		RunFromOptionsMenu("Omit Types from Conversion...", dialog =>
		{
			Find<Button>(dialog, "cmdAddType").PerformClick();
			OK(dialog);
		}, Enter("java.util.UUID"));
		Assert.Equal(new[] { "java.util.UUID" }, TorbeLio._omitTypes);

		RunFromOptionsMenu("Omit Types from Conversion...", dialog =>
		{
			Assert.Equal(new[] { "java.util.UUID" }, Find<ListView>(dialog, "lsvOmitTypes").Items.Cast<ListViewItem>().Select(listed => listed.Text));
			Find<Button>(dialog, "cmdAddType").PerformClick();
			Cancel(dialog);
		}, Enter("java.util.Date"));
		Assert.Equal(new[] { "java.util.UUID" }, TorbeLio._omitTypes);

		string converted = ConvertInWindow("import java.util.*;\r\nclass Foo\r\n{\r\n\tprivate UUID id;\r\n\tprivate Date day;\r\n}");
		Assert.Contains("Private id As UUID", converted);
		Assert.Contains("DateTime", converted);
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
