using System;
using System.IO;
using JavaToVBConverter;
using Xunit;
using static MainWindowDriver;

// Getters and setters made properties (Options > Accessor and mutator conversion): their callers, the interface's
// property they implement, and the fields that VB would read as the same name.
public class AccessorPropertyTests : OwnSettingsFolder
{
	private const string Person = "public class Person {\n    private String name;\n    private int age;\n" +
		"    public String getName() { return name; }\n    public void setName(String n) { name = n; }\n    public int getAge() { return age; }\n" +
		"    public boolean older(Person other) { return getAge() > other.getAge() && this.getAge() > 0; }\n}\n" +
		"class User {\n    void f(Person p) { p.setName(\"x\"); int a = p.getAge(); System.out.println(p.getName()); }\n}\n";

	[Fact]
	public void CallersOfGettersAndSettersUseTheProperties()
	{
		string vb = ConvertInWindow(Person);

		Assert.Contains("Private name_Renamed As String", vb);
		Assert.Contains("Public Overridable Property Name As String", vb);
		Assert.Contains("Public Overridable ReadOnly Property Age As Integer", vb);
		Assert.Contains("Return Age > other.Age AndAlso Me.Age > 0", vb);
		Assert.Contains("p.Name = \"x\"", vb);
		Assert.Contains("Dim a As Integer = p.Age", vb);
		Assert.Contains("Console.WriteLine(p.Name)", vb);
	}

	[Fact]
	public void WithTheOptionOffTheMethodsStayMethods()
	{
		Options.DotNetTargetOptions.MethodsToProperties = false;

		string vb = ConvertInWindow(Person);

		Assert.Contains("Private name As String", vb);
		Assert.Contains("Public Overridable Function getName() As String", vb);
		Assert.Contains("Return getAge() > other.getAge() AndAlso Me.getAge() > 0", vb);
		Assert.Contains("p.setName(\"x\")", vb);
	}

	[Fact]
	public void FieldsAndLocalsNamedLikeAMemberOrATypeInAnotherCaseAreRenamed()
	{
		string vb = ConvertInWindow("import java.util.*;\nclass Counter {\n    private int count;\n    private boolean visible;\n" +
			"    public int count() { return count; }\n    public boolean isVisible() { return visible; }\n    public void setVisible(boolean v) { visible = v; }\n" +
			"    int twice(Counter o) { return count() + o.count() + o.count; }\n    boolean shown(Counter o) { return o.isVisible() && isVisible(); }\n" +
			"    private Counter next;\n    public Counter getNext() { return next; }\n    Counter(Counter n) { this.next = n.next; }\n    Counter after(Counter o) { return o.getNext(); }\n}\n" +
			"class E {\n    static E make() { return new E(); }\n    int sum(List<E> list) { int s = 0; for (E e : list) { s++; } return s; }\n}\n");

		Assert.Contains("Private count_Renamed As Integer", vb);
		Assert.Contains("Return count() + o.count() + o.count_Renamed", vb);
		Assert.Contains("Public Overridable Property Visible As Boolean", vb);
		Assert.Contains("Return o.Visible AndAlso Visible", vb);
		// a property whose name is a VB keyword is escaped, its field renamed
		Assert.Contains("Private next_Renamed As Counter", vb);
		Assert.Contains("Public Overridable ReadOnly Property [Next] As Counter", vb);
		Assert.Contains("Return o.[Next]", vb);
		Assert.Contains("Me.next_Renamed = n.next_Renamed", vb); // qualified too
		Assert.Contains("For Each e_Renamed As E In list", vb);
	}

	// a public field that its getter only returns becomes the automatic property, and its uses the property's, a primitive one too
	[Fact]
	public void WithAutomaticPropertiesAPublicFieldAndItsGetterBecomeOneProperty()
	{
		const string label = "public class Label {\n    public String caption;\n    public int width;\n    public String getCaption()\n    {\n        return caption;\n    }\n" +
			"    public int getWidth() { return width; }\n}\n" +
			"class Use {\n    void f(Label l) { System.out.println(l.getCaption() + l.caption.length()); }\n}\n";
		Assert.Contains("Public caption_Renamed As String", ConvertInWindow(label));

		Options.DotNetTargetOptions.ConvertToAutoPropertiesIfPossible = true;
		string vb = ConvertInWindow(label);

		Assert.Contains("Public Class Label\r\n    Public ReadOnly Overridable Property Caption As String\r\n    Public ReadOnly Overridable Property Width As Integer\r\nEnd Class", vb);
		Assert.Contains("Console.WriteLine(l.Caption + l.Caption.Length)", vb);
	}

	// a qualifier that ends in a bracket, one whose type has no such getter, and a getter the class inherits; the library's String class is no source class
	[Fact]
	public void AGetterIsUsedAsAPropertyOnlyWhereTheQualifiersTypeHasIt()
	{
		string vb = ConvertInWindow("import java.io.File;\nimport java.util.List;\n" +
			"class Animal { private String name; public String getName() { return name; } }\n" +
			"class Dog extends Animal { void bark() { System.out.println(getName() + \" barks\"); System.out.println(this.getName()); } }\n" +
			"class Zoo { String f(Object o, List<Animal> list) { return ((Animal) o).getName() + list.get(0).getName(); } }\n" +
			"class User { void f(File file) { System.out.println(file.getName()); } }\n" +
			"class Chain { boolean f(String s) { return s.trim().isEmpty() && s.toLowerCase().replace(\" \", \"\").length() > 1; } }\n");

		Assert.Contains("Console.WriteLine(Name & \" barks\")", vb);
		Assert.Contains("Console.WriteLine(Me.Name)", vb);
		Assert.Contains("Return DirectCast(o, Animal).Name + list(0).Name", vb);
		Assert.Contains("Console.WriteLine(file.getName())", vb);
		// a library member on a chained String value
		Assert.Contains("Return s.Trim().Length = 0 AndAlso s.ToLower().Replace(\" \", \"\").Length > 1", vb);
	}

	// names that VB reads as a type parameter's
	[Fact]
	public void FieldsAndLocalsNamedLikeATypeParameterInAnyCaseAreRenamedAndTheTypeIsNot()
	{
		string vb = ConvertInWindow("import java.util.List;\n" +
			"class G1<E> { E e; static <T> void show(List<T> list) { for (T t : list) { System.out.println(t); } } }\n" +
			"class G2<E> { E E; List<E> items; E first() { E = (E) items.get(0); return E; } }\n");

		Assert.Contains("Friend e_Renamed As E\r\n", vb);
		Assert.Contains("For Each t_Renamed As T In list", vb);
		Assert.Contains("Console.WriteLine(t_Renamed)", vb);
		Assert.Contains("Friend E_Renamed As E\r\n", vb);
		Assert.Contains("Friend items As IList(Of E)", vb);
		Assert.Contains("E_Renamed = CType(items(0), E)", vb);
		Assert.Contains("Return E_Renamed", vb);
		Assert.DoesNotContain("As E_Renamed", vb);
	}
}

public partial class FolderConversionTests
{
	[Fact]
	public void AFolderUsesThePropertiesAcrossItsFiles()
	{
		WriteFile("java/Named.java", "public interface Named {\n    String getName();\n}\n");
		WriteFile("java/Person.java", "public class Person implements Named {\n    private String name;\n" +
			"    public String getName() { return name; }\n    public void setName(String name) { this.name = name; }\n}\n");
		WriteFile("java/Main.java", "public class Main {\n    public static void main(String[] args) {\n        Person p = new Person();\n" +
			"        p.setName(\"Ann\");\n        Named n = p;\n        System.out.println(n.getName());\n    }\n}\n");
		ConvertFolder("java");

		Assert.Contains("ReadOnly Property Name As String", File.ReadAllText(Path.Combine(_folder, "vb/Named.vb")));
		string person = File.ReadAllText(Path.Combine(_folder, "vb/Person.vb"));
		Assert.Contains("Private name_Renamed As String", person);
		Assert.Contains("Public Overridable Property Name As String Implements Named.Name", person);
		string main = File.ReadAllText(Path.Combine(_folder, "vb/Main.vb"));
		Assert.Contains("p.Name = \"Ann\"", main);
		Assert.Contains("Console.WriteLine(n.Name)", main);
	}
}
