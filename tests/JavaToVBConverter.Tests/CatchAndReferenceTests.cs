using System;
using JavaToVBConverter;
using Xunit;

// Multi-catch headers, instanceof patterns and method references, through the conversion's path.
public class CatchAndReferenceTests : IDisposable
{
	public CatchAndReferenceTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string Convert(string java) => Converter.Convert(java.Replace("\n", "\r\n"), false, "").Replace("\t", "    ");

	[Fact]
	public void MultiCatchBecomesAFilteredCatchInsideTheTryBlock()
	{
		string vb = Convert("class C\n{\n    int f(String s)\n    {\n        try\n        {\n            return Integer.parseInt(s);\n        }\n        catch (NumberFormatException | IllegalArgumentException e)\n        {\n            return -1;\n        }\n        finally\n        {\n            s = null;\n        }\n    }\n}");

		Assert.Contains("            Return Integer.Parse(s)\r\n" +
			"        Catch e As Exception When TypeOf e Is System.FormatException OrElse TypeOf e Is System.ArgumentException\r\n" +
			"            Return -1\r\n        Finally\r\n            s = Nothing\r\n        End Try\r\n", vb);
	}

	[Fact]
	public void InstanceOfPatternVariableOfAnIfIsDeclaredInItsBodyAndElsewhereLeftOutWithItsNote()
	{
		string vb = Convert("class C\n{\n    int f(Object o)\n    {\n        if (o instanceof String t)\n        {\n            return t.length();\n        }\n        while (o instanceof String u) { o = null; }\n        return 0;\n    }\n}");

		Assert.Contains("        If TypeOf o Is String Then\r\n            Dim t As String = DirectCast(o, String)\r\n            Return t.Length\r\n", vb);
		Assert.Contains("'TODO TASK: The following 'instanceof' pattern variable could not be converted:", vb);
	}

	[Fact]
	public void ReferenceToAnInstanceMethodOfATypeBecomesALambdaAndAStaticOneStaysAddressOf()
	{
		string vb = Convert("import java.util.*;\nimport java.util.stream.Collectors;\nclass C\n{\n    static int twice(int n) { return 2 * n; }\n    int half() { return 1; }\n" +
			"    List<String> f(List<String> names, List<C> cs, List<Integer> ns)\n    {\n        cs.forEach(C::half);\n        ns.forEach(C::twice);\n" +
			"        return names.stream().map(String::toUpperCase).collect(Collectors.toList());\n    }\n}");

		Assert.Contains("Return names.Select(Function(s) s.ToUpper()).ToList()\r\n", vb);
		Assert.Contains("cs.ForEach(Function(c1) c1.half())\r\n", vb);
		Assert.Contains("ns.ForEach(AddressOf C.twice)\r\n", vb);
	}

	[Fact]
	public void StaticAndBoundMethodReferencesTakeTheLibraryCallsRenaming()
	{
		string vb = Convert("import java.util.*;\nclass C\n{\n    void f(List<String> xs)\n    {\n        xs.forEach(System.out::println);\n        xs.stream().map(Integer::parseInt).forEach(System.out::println);\n    }\n}");

		Assert.Contains("        xs.ForEach(AddressOf Console.WriteLine)\r\n", vb);
		Assert.Contains("xs.Select(AddressOf Integer.Parse)", vb);
	}

	[Fact]
	public void ReduceFromZeroWithTheSumReferenceBecomesSum()
	{
		string vb = Convert("import java.util.*;\nclass C\n{\n    int f(List<Integer> xs)\n    {\n        return xs.stream().reduce(0, Integer::sum);\n    }\n}");

		Assert.Contains("        Return xs.Sum()\r\n", vb);
	}
}
