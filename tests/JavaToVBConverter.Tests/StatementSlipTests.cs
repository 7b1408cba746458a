using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;
using static MainWindowDriver;

public class StatementSlipTests
{
	[Fact]
	public void EnumSwitchStaticInitializerAndIteratorLoopConvert()
	{
		string converted = ConvertInWindow(
			"import java.util.*;\n" +
			"public class A {\n" +
			"    enum Color { RED, GREEN }\n" +
			"    static Map<String, Integer> codes = new HashMap<>();\n" +
			"    static { codes.put(\"a\", 1); }\n" +
			"    int f(Color c) {\n" +
			"        switch (c) {\n" +
			"            case RED: return 1;\n" +
			"            case GREEN: return 2;\n" +
			"        }\n" +
			"        return 0;\n" +
			"    }\n" +
			"    void g(List<String> items) {\n" +
			"        Iterator<String> it = items.iterator();\n" +
			"        while (it.hasNext()) { String s = it.next(); if (s.isEmpty()) it.remove(); }\n" +
			"    }\n" +
			"}\n").Replace("\r\n", "\n");

		Assert.Contains("Case Color.RED\n", converted);
		Assert.Contains("Case Color.GREEN\n", converted);
		Assert.Contains("\n    Shared Sub New()\n", converted);
		Assert.Contains("Do While it.MoveNext()\n", converted);
		Assert.Contains("Dim s As String = it.Current\n", converted);
		Assert.DoesNotContain("Java iterators are only converted", converted);
		Assert.Single(Regex.Matches(converted, "read-only").Cast<Match>());
		Assert.Contains("'TODO TASK: .NET enumerators are read-only:\n                it.remove()", converted);
	}

	// a multi-catch's parameter has the members of the Exception it is declared as
	[Fact]
	public void AMultiCatchParameterIsAnException()
	{
		string converted = ConvertInWindow("class M { void f(String t) { try { Integer.parseInt(t); } " +
			"catch (NumberFormatException | ArithmeticException e) { System.out.println(e.getMessage()); } } }");

		Assert.Contains("Catch e As Exception When TypeOf e Is System.FormatException OrElse TypeOf e Is ArithmeticException", converted);
		Assert.Contains("Console.WriteLine(e.Message)", converted);
	}

	// stage 1 has renamed them already: ToString, Equals and GetHashCode override Object's as size overrides Base's
	[Fact]
	public void ObjectsMethodsAreOverriddenWithoutTheAnnotation()
	{
		string converted = ConvertInWindow("class Base { public int size() { return 0; } } class Derived extends Base { public int size() { return 1; } " +
			"public String toString() { return \"D\"; } public boolean equals(Object o) { return false; } public int hashCode() { return 1; } }");

		Assert.Contains("Public Overrides Function size() As Integer", converted);
		Assert.Contains("Public Overrides Function ToString() As String", converted);
		Assert.Contains("Public Overrides Function Equals(ByVal o As Object) As Boolean", converted);
		Assert.Contains("Public Overrides Function GetHashCode() As Integer", converted);
	}

	// stage 1 asks the symbol table about the snippet's own enum
	[Fact]
	public void TheSnippetsOwnEnumTakesItsValuesValueOfAndNameConversions()
	{
		string converted = ConvertInWindow("enum Color { RED, GREEN } class E3 { void f(String s) { for (Color c : Color.values()) { " +
			"System.out.println(c.name()); } Color d = Color.valueOf(s); } }");

		Assert.Contains("For Each c As Color In System.Enum.GetValues(GetType(Color))", converted);
		Assert.Contains("Console.WriteLine(c.ToString())", converted);
		Assert.Contains("Dim d As Color = System.Enum.Parse(GetType(Color), s)", converted);
	}
}

public partial class FolderConversionTests
{
	[Fact]
	public void RecordsAndSealedTypesLeaveTheirNotesForTheRemainingMessages()
	{
		WriteFile("java/Point.java", "public record Point(int x, int y) {\n    public int sum() { return x + y; }\n}\n");
		WriteFile("java/Shape.java", "public sealed interface Shape permits Circle, Square {}\n");
		WriteFile("java/Circle.java", "public non-sealed class Circle implements Shape {}\n");
		string listed = null;
		bool batch = Form1.ConvertSynchronously;
		Form1.ConvertSynchronously = true;
		try
		{
			Run(window =>
			{
				FolderConverter.ConvertFolder(Path.Combine(_folder, "java"), Path.Combine(_folder, "vb"), true);
				var tools = (ToolStripMenuItem)window.MainMenuStrip.Items.Cast<ToolStripItem>().Single(menu => menu.Text == "&Tools");
				tools.DropDownItems.Cast<ToolStripItem>().Single(menu => menu.Text == "Remaining Conversion Messages...").PerformClick();
			}, dialog =>
			{
				listed = Find<TextBox>(dialog, "txtMessages").Text;
				dialog.Close();
			});
		}
		finally
		{
			Form1.ConvertSynchronously = batch;
		}

		string point = File.ReadAllText(Path.Combine(_folder, "vb/Point.vb"));
		Assert.StartsWith("'TODO TASK: Java 'records' are not converted", point);
		Assert.DoesNotContain("Function Point", point);
		Assert.Contains("Public Interface Shape\r\n", File.ReadAllText(Path.Combine(_folder, "vb/Shape.vb")));
		Assert.Contains("Public Class Circle\r\n", File.ReadAllText(Path.Combine(_folder, "vb/Circle.vb")));
		Assert.Contains("1: 'TODO TASK: Java 'records' are not converted", listed);
		Assert.Contains("1: 'TODO TASK: There is no VB equivalent to a Java 'sealed' interface:", listed);
		Assert.Contains("1: 'TODO TASK: There is no VB equivalent to a Java 'non-sealed' class:", listed);
	}

	// the enum of a file that stage 1 reads later is known to the file before it
	[Fact]
	public void AnEnumInAnotherFileTakesItsValuesValueOfAndNameConversions()
	{
		WriteFile("java/E3.java", "class E3 {\n    void f(String s) {\n        for (Color c : Color.values()) {\n            System.out.println(c.name());\n        }\n" +
			"        Color d = Color.valueOf(s);\n    }\n}\n");
		WriteFile("java/types/Color.java", "enum Color { RED, GREEN }\n");
		ConvertFolder("java");

		string converted = File.ReadAllText(Path.Combine(_folder, "vb/E3.vb"));
		Assert.Contains("For Each c As Color In System.Enum.GetValues(GetType(Color))", converted);
		Assert.Contains("Console.WriteLine(c.ToString())", converted);
		Assert.Contains("Dim d As Color = System.Enum.Parse(GetType(Color), s)", converted);
	}
}
