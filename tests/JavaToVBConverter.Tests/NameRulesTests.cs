using System;
using JavaToVBConverter;
using Xunit;

// Names through the Convert command's path: VB keywords used as Java names, lambda parameters, library names.
public class NameRulesTests : IDisposable
{
	public NameRulesTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string Convert(string body) =>
		Converter.Convert(("import java.util.*;\nclass Foo\n{\n" + body + "\n}").Replace("\n", "\r\n"), false, "").Replace("\r\n", "\n");

	[Fact]
	public void FunctionImportedByItselfBecomesFunc()
	{
		string vb = Converter.Convert("import java.util.function.Function;\r\nclass Fx\r\n{\r\n\tint apply(Function<String, Integer> f)\r\n\t{\r\n\t\treturn f.apply(\"a\");\r\n\t}\r\n}", false, "");

		Assert.Contains("ByVal f As System.Func(Of String, Integer)", vb);
	}

	[Fact]
	public void TypedLambdaParameterKeepsItsName()
	{
		string vb = Convert("\tvoid each(List<String> items)\n\t{\n\t\titems.forEach((String v) -> System.out.println(v));\n\t}");

		Assert.Contains("(v As String) Console.WriteLine(v)", vb);
		Assert.DoesNotContain("_Renamed", vb);
	}

	// VB names ignore case: a local that differs from a parameter only in case takes a new name
	[Fact]
	public void LocalDifferingFromAParameterOnlyInCaseIsRenamed()
	{
		string vb = Convert("\tint f(int count)\n\t{\n\t\tint Count = count + 1;\n\t\treturn Count * 2;\n\t}");

		Assert.Contains("Dim Count_Renamed As Integer = count + 1\n", vb);
		Assert.Contains("Return Count_Renamed * 2\n", vb);
	}

	[Fact]
	public void BlockLambdaParameterEndsWithItsBlock()
	{
		string vb = Convert("\tvoid each(List<String> items)\n\t{\n\t\titems.forEach((String v) -> {\n\t\t\tSystem.out.println(v);\n\t\t});\n" +
			"\t\titems.forEach((String v) -> System.out.println(v));\n\t}");

		Assert.Contains("items.ForEach(Sub(v As String) Console.WriteLine(v))", vb);
		Assert.DoesNotContain("_Renamed", vb);
	}

	[Fact]
	public void StringComparisonsOfAStringVariableAreOrdinal()
	{
		string vb = Convert("\tboolean f(String s)\n\t{\n\t\treturn s.startsWith(\"a\");\n\t}");

		Assert.Contains("Return s.StartsWith(\"a\", StringComparison.Ordinal)", vb);
	}

	[Fact]
	public void JavaIoExceptionsAreTheirDotNetClasses()
	{
		string vb = Convert("\tvoid f() throws java.io.IOException\n\t{\n\t\tthrow new java.io.FileNotFoundException(\"a\");\n\t}");

		Assert.Contains("Throw New System.IO.FileNotFoundException(\"a\")", vb);
		Assert.DoesNotContain("java.io", vb.Substring(vb.IndexOf("Sub f")));
	}

	[Fact]
	public void RandomUuidIsANewGuid()
	{
		string vb = Convert("\tObject f()\n\t{\n\t\treturn UUID.randomUUID();\n\t}");

		Assert.Contains("Return System.Guid.NewGuid()", vb);
	}

	[Fact]
	public void JavaNamesThatAreVbKeywordsAreEscaped()
	{
		string vb = Convert("\tint span(int end) throws Exception\n\t{\n\t\tint next = end - 1; // end\n\t\treturn next;\n\t}");

		Assert.Contains("'ORIGINAL LINE: int span(int end) throws", vb);
		Assert.Contains("span(ByVal [end] As Integer)", vb);
		Assert.Contains("Dim [next] As Integer = [end] - 1 ' end", vb);
		Assert.Contains("Return [next]", vb);
		Assert.Contains("Const [MOD] As Integer = 7", Convert("\tstatic final int MOD = 7;"));
	}

	[Fact]
	public void DeclaredClassNamesThatAreCapitalizedVbKeywordsAreEscaped()
	{
		string vb = Converter.Convert(("class Sub\n{\n}\nclass Catch extends Sub\n{\n\tSub make()\n\t{\n\t\ttry\n\t\t{\n\t\t\treturn new Catch();\n\t\t}\n" +
			"\t\tcatch (RuntimeException e)\n\t\t{\n\t\t\treturn null;\n\t\t}\n\t}\n}").Replace("\n", "\r\n"), false, "");

		Assert.Contains("Friend Class [Sub]", vb);
		Assert.Contains("Friend Class [Catch]\r\n\tInherits [Sub]", vb);
		Assert.Contains("Function make() As [Sub]", vb);
		Assert.Contains("Return New [Catch]()", vb);
		Assert.Contains("Catch e As Exception", vb);
	}

	[Fact]
	public void OptionalEmptyIsNothingAndOptionalOfItsValue()
	{
		string vb = Convert("\tObject none()\n\t{\n\t\treturn Optional.empty();\n\t}\n\tObject first(List<String> xs)\n\t{\n\t\treturn Optional.of(xs.get(0));\n\t}");

		Assert.Contains("Return Nothing", vb);
		Assert.Contains("Return xs(0)", vb);
	}

	[Fact]
	public void OptionalOfAValueTypeIsNullable()
	{
		string vb = Convert("\tOptional<Integer> first(List<Integer> xs)\n\t{\n\t\treturn Optional.of(xs.get(0));\n\t}");

		Assert.Contains("Function first(ByVal xs As IList(Of Integer)) As Integer?", vb);
	}

	[Fact]
	public void NullableDateTimeOptionReachesJavaUtilDateThroughTheTablesEscape()
	{
		bool nullable = Options.DotNetTargetOptions.UseNullableDateTime;
		Options.DotNetTargetOptions.UseNullableDateTime = true;
		try
		{
			string vb = Convert("\tprivate Date when;");

			Assert.Contains("Private [when] As DateTime?", vb);
		}
		finally
		{
			Options.DotNetTargetOptions.UseNullableDateTime = nullable;
		}
	}
}
