using Xunit;

public class ProcessCodeTests
{
	private static string Stage1(string source, bool isNested, string fileName = "Foo.java")
	{
		string conversion = App.CurrentConversion;
		App.CurrentConversion = App.JavaToCSharpConversion; // as Converter sets it for stage 1
		try
		{
			return JavaParser.ProcessCode(source, out _, true, false, isNested ? "" : fileName, isNested);
		}
		finally
		{
			App.CurrentConversion = conversion;
		}
	}

	[Fact]
	public void LibraryCallsAreConvertedAndJavaDeclarationsKept()
	{
		string code = Stage1("package demo;\r\n\r\npublic class Foo extends Base\r\n{\r\n\tvoid run(java.util.ArrayList<Integer> list)\r\n\t{\r\n" +
		                     "\t\tSystem.out.println(\"hi\");\r\n\t\tlist.add(1, 2);\r\n\t}\r\n}", false);

		Assert.Contains("package demo;", code);
		Assert.Contains("public class Foo extends Base\r\n{", code);
		Assert.Contains("Console.WriteLine(\"hi\");", code);
		Assert.Contains("list.Insert(1, 2);", code);
		Assert.EndsWith("\t}\r\n}", code);
	}

	[Fact]
	public void NestedCallKeepsTheFileState()
	{
		Stage1("import static java.lang.System.out;\r\n\r\nclass Foo\r\n{\r\n\tjava.util.ArrayList<String> names;\r\n}", false);

		string body = Stage1("out.println(names.get(0));", true);

		Assert.Contains("Console.WriteLine(names(0));", body);
		Assert.Equal("Foo.java", App.CurrentFileName);
	}
}
