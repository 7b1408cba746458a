using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class SettingsTests : OwnSettingsFolder
{
	// pointing the store at its folder again drops what it holds in memory, as a new start of the program does
	private void Restart() => TorbeLio._g2949 = _folder;

	[Fact]
	public void ValuesWrittenAreReadBackAfterARestart()
	{
		UserSettings.LastSourceFolder = "C:\\java\tsrc\\new\r\nline";
		UserSettings.HistorySortColumn = 3;
		Options.DotNetTargetOptions.PromoteTypesToPublic = true;
		NameCaseSettings.DotNetNameCase = NameCase.SnakeCase;
		TorbeLio._omitTypes = new System.Collections.Generic.List<string> { "a.B", "c.D" };
		Options.DotNetTargetOptions.FunctionalInterfacesToDelegates = false;
		TorbeLio.RemoveSetting("functional_interfaces_to_delegates");

		Restart();

		Assert.True(File.Exists(Path.Combine(_folder, "settings.txt")));
		Assert.Equal("C:\\java\tsrc\\new\r\nline", Copyright_LorriVik_g206._g214);
		Assert.Equal(3, UserSettings.HistorySortColumn);
		Assert.True(Options._g2038._g2040);
		Assert.Equal(NameCase.SnakeCase, NameCaseSettings.DotNetNameCase);
		Assert.Equal(new[] { "a.B", "c.D" }, TorbeLio._omitTypes);
		Assert.True(Options.General.ConvertFunctionalInterfaces);
	}

	[Fact]
	public void RenamingTagMustBeAnIdentifierPart()
	{
		Assert.True(Options._g223.Copyright_LorriVik_g251("Renamed_2"));
		Assert.False(Options._g223.Copyright_LorriVik_g251(""));
		Assert.False(Options._g223.Copyright_LorriVik_g251("my tag"));
		Assert.False(Options._g223.Copyright_LorriVik_g251("x-1"));
	}

	[Fact]
	public void ConflictingNamesGetTheRenamingTagAsSuffixOrPrefix()
	{
		Assert.Equal("count_Renamed", Options._g223._g252("count", MemberKind.PrivateField));
		Assert.Equal("", Options._g223._g259("count", "", false));

		Options._g223._g255 = "Conflict";
		Options._g223._g257 = false;
		Assert.Equal("Conflict_run", Options._g223._g258("run", "", true));
	}

	[Fact]
	public void OldStringComparisonKeyIsMovedToTheNewOne()
	{
		TorbeLio.SetStringSetting("use_stringcomparison.ordinal", "False");

		Assert.False(Options._g2057._g2073);
		Assert.Equal("missing", TorbeLio.GetStringSetting("use_stringcomparison.ordinal", "missing"));
		Assert.False(Options.DotNetTargetOptions.UseStringComparisonOrdinalForStringMethods);
	}

	[Fact]
	public void IgnoredImportsAreStoredTrimmedAndMatchedAsPackagePrefixes()
	{
		Options._g1779._g1800 = " java ; javax;; org.x ;";

		Assert.Equal("java;javax;org.x", Options.JavaSourceOptions.IgnoreImports);
		Assert.True(Options.Imports.ShouldSkip("import org.x.Y;"));
		Assert.False(Options.Imports.ShouldSkip("import org.xy.Z;"));
	}

	[Fact]
	public void CustomReplacementsApplyToEveryOccurrence()
	{
		TorbeLio.SetStringSetting("custom_replacements", "Foo\tBar\nnoTabLine\nx = 1\ty = 2");
		string line = "Foo(x = 1) + Foo";

		TorbeLio.ApplyCustomReplacements(ref line);

		Assert.Equal("Bar(y = 2) + Bar", line);
	}

	[Fact]
	public void FolderConversionsAreAddedToTheHistory()
	{
		TorbeLio._g2849("src1", "tgt1", 0, 0, 0);
		TorbeLio._g2849("src2", "tgt2", 1, 2, 3);

		string[] entries = TorbeLio.GetStringSetting("folder_conversion_history", "").Split('\n');
		Assert.Equal(2, entries.Length);
		Assert.EndsWith("\tsrc2\ttgt2\t1\t2\t3", entries[1]);
	}

	[Fact]
	public void AMessageTheUserChoseNeverToSeeAgainIsNotShownAgain()
	{
		int shown = 0;
		using (Timer timer = new Timer { Interval = 50 })
		{
			timer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is MessagePromptWithNeverShowOption prompt)
					{
						shown++;
						foreach (Control control in prompt.Controls)
						{
							if (control is CheckBox neverShow)
								neverShow.Checked = true;
						}
						((Button)prompt.AcceptButton).PerformClick();
						return;
					}
				}
			};
			timer.Start();

			MessagePromptWithNeverShowOption.Show(null, "The term 'x y' does not have identifier format.");
			MessagePromptWithNeverShowOption.Show(null, "The term 'x y' does not have identifier format.");
		}

		Assert.Equal(1, shown);
	}
}
