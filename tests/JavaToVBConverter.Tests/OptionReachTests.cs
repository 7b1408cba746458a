using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MainWindowDriver;

// Options set through their dialogs reach the conversion: the Java lines they concern convert as the option says.
public class OptionReachTests : OwnSettingsFolder
{
	private static void SetMiscOption(string checkBox, bool value) => RunFromOptionsMenu("Miscellaneous Options...", dialog =>
	{
		Find<CheckBox>(dialog, checkBox).Checked = value;
		((Button)dialog.AcceptButton).PerformClick();
	});

	// the converted lines, without their indentation
	private static string[] Lines(string converted) => converted.Replace("\r\n", "\n").Split('\n').Select(line => line.Trim()).ToArray();

	[Fact]
	public void AFunctionalInterfaceDelegateTakesVBTypes()
	{
		SetMiscOption("chkFunctionalInterfacesToDelegates", true);
		string[] lines = Lines(ConvertInWindow("import java.util.*;\r\n@FunctionalInterface\r\ninterface Parser { double parse(String text); }\r\n@FunctionalInterface\r\ninterface Maker\r\n{\r\n\tlong[] make(Map<String, Long> m);\r\n}"));
		Assert.Contains("Friend Delegate Function Parser(ByVal text As String) As Double", lines);
		Assert.Contains("Friend Delegate Function Maker(ByVal m As IDictionary(Of String, Long)) As Long()", lines);
	}

	[Fact]
	public void WithoutTheAssumedFunctionImportAFunctionTypeStaysATypeName()
	{
		SetMiscOption("chkAssumeImportJavaUtilFunctionForSnippetConversions", false);
		string[] lines = Lines(ConvertInWindow("class Foo\r\n{\r\n\tvoid m()\r\n\t{\r\n\t\tFunction<String, Integer> length = s -> s.length();\r\n\t}\r\n}"));
		Assert.Contains("Dim length As [Function](Of String, Integer) = Function(s) s.Length", lines);
		Assert.DoesNotContain("<Function>", lines);
	}

	// 'System' imported for Guid takes no part of the collections' namespace: each namespace gets its Imports
	[Fact]
	public void MinimizedNamespaceReferencesKeepTheShortNamesUnderTheirImports()
	{
		SetMiscOption("chkAddImportsStatementsToMinimizeNamespaceReferences", true);
		string converted = ConvertInWindow("import java.util.*;\r\nimport java.io.*;\r\nclass Foo\r\n{\r\n\tprivate UUID id = UUID.randomUUID();\r\n\tprivate Map<String, Integer> counts = new HashMap<String, Integer>();\r\n\tvoid m() throws IOException\r\n\t{\r\n\t\tList<String> names = new ArrayList<>();\r\n\t\tBufferedReader r = new BufferedReader(new FileReader(\"x\"));\r\n\t}\r\n}");
		string[] lines = Lines(converted);
		Assert.Contains("Imports System", lines);
		Assert.Contains("Imports System.Collections.Generic", lines);
		Assert.Contains("Imports System.IO", lines);
		Assert.Contains("Private id As Guid = Guid.NewGuid()", lines);
		Assert.Contains("Private counts As IDictionary(Of String, Integer) = New Dictionary(Of String, Integer)()", lines);
		Assert.Contains("Dim names As IList(Of String) = New List(Of String)()", lines);
		Assert.Contains("Dim r As New StreamReader(\"x\")", lines);
		Assert.DoesNotContain("Collections.Generic.", converted.Replace("Imports System.Collections.Generic", ""));
	}

	// Date is a VB keyword: the type stands escaped in the conversion, and the user lists it as java.util.Date
	[Fact]
	public void AnOmittedDateKeepsItsJavaName()
	{
		const string stamp = "import java.util.Date; class Stamp { Date d = new Date(), zero = new Date(0); java.util.Date when() { return new java.util.Date(); } }";
		string now = ConvertInWindow(stamp); // a new Date is the current time
		Assert.Contains("Friend d As DateTime = DateTime.Now", now);
		Assert.Contains("Return DateTime.Now", now);
		Assert.Contains("zero As New DateTime()", now); // no DateTimeFromDate placeholder left

		RunFromOptionsMenu("Omit Types from Conversion...", dialog =>
		{
			Find<Button>(dialog, "cmdAddType").PerformClick();
			((Button)dialog.AcceptButton).PerformClick();
		}, addDialog =>
		{
			addDialog.Controls.OfType<TextBox>().Single().Text = "java.util.Date";
			((Button)addDialog.AcceptButton).PerformClick();
		});
		string converted = ConvertInWindow("import java.util.*;\r\nclass Foo\r\n{\r\n\tprivate Date day;\r\n\tDate next(Date d)\r\n\t{\r\n\t\treturn d;\r\n\t}\r\n}");
		Assert.Contains("Private day As [Date]", converted);
		Assert.Contains("Function [next](ByVal d As [Date]) As [Date]", converted);
		Assert.DoesNotContain("DateTime", converted);
		Assert.Contains("Friend d As New [Date]()", ConvertInWindow(stamp));
	}
}
