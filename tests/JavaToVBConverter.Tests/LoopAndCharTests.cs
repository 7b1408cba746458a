using System;
using JavaToVBConverter;
using Xunit;

// Loops whose condition assigns, outer methods called from inner classes, and char arithmetic, through the conversion's path.
public class LoopAndCharTests : IDisposable
{
	public LoopAndCharTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string Convert(string java) => Converter.Convert(java.Replace("\n", "\r\n"), false, "").Replace("\t", "    ");

	[Fact]
	public void AssignmentInWhileConditionRunsBeforeTheLoopAndAgainAtEachPassEnd()
	{
		string vb = Convert("class R\n{\n    void f(java.io.BufferedReader r)\n    {\n        String line;\n        while ((line = r.readLine()) != null)\n        {\n            if (line.isEmpty())\n                continue;\n            g(line);\n        }\n    }\n    void g(String s) { }\n}");

		Assert.Contains("        line = r.ReadLine()\r\n", vb);
		Assert.Contains("        Do While (line) IsNot Nothing\r\n            If line.Length = 0 Then\r\n                line = r.ReadLine()\r\n                Continue Do\r\n            End If\r\n" +
			"            g(line)\r\n            line = r.ReadLine()\r\n        Loop\r\n", vb);

		// a labelled continue reaches the loop's update code
		vb = Convert("class R\n{\n    void f(int[] a)\n    {\n        outer:\n        for (int i = 0; i < a.length && i < 9; i++)\n        {\n            for (int j = 0; j < i; j++)\n" +
			"                if (a[j] == 0) continue outer;\n        }\n    }\n}");
		Assert.Contains("        outer_continue:\r\n            i += 1\r\n        Loop\r\n", vb);
	}

	[Fact]
	public void InnerClassCallsOuterMethodsThroughItsOuterInstance()
	{
		string vb = Convert("class Outer\n{\n    int m() { return 1; }\n    int k() { return 2; }\n    class Inner\n    {\n        int k() { return m(); }\n        class Deeper\n        {\n            int w() { return m() * k(); }\n        }\n    }\n}");

		Assert.Contains("Return outerInstance.m()\r\n", vb);
		Assert.Contains("Return outerInstance.outerInstance.m() * outerInstance.k()\r\n", vb);
	}

	[Fact]
	public void CharArithmeticGoesThroughCharCodes()
	{
		string vb = Convert("class C\n{\n    int f(char c, String t)\n    {\n        char d = c;\n        d++;\n        int offset = c - 'a';\n        String s = t + c + d;\n        return offset + d;\n    }\n}");

		Assert.Contains("        d = ChrW(AscW(d) + 1)\r\n", vb);
		Assert.Contains("Dim offset As Integer = AscW(c) - AscW(\"a\"c)\r\n", vb);
		Assert.Contains("Dim s As String = t & c & d\r\n", vb);
		Assert.Contains("Return offset + AscW(d)\r\n", vb);
	}

	[Fact]
	public void CharLiteralAfterAStringIsConcatenatedButNotInArithmetic()
	{
		string vb = Convert("class C\n{\n    int f(char c)\n    {\n        String s = \"\" + c + 'b';\n        char b = '\\\\';\n        return c - 'a' + 1;\n    }\n}");

		Assert.Contains("Dim s As String = \"\" & c & \"b\"c\r\n", vb);
		Assert.Contains("Dim b As Char = \"\\\"c\r\n", vb);
		Assert.Contains("Return AscW(c) - AscW(\"a\"c) + 1\r\n", vb);
	}

	[Fact]
	public void CharArgumentsOfAnIntParameterGoThroughCharCodesAlsoWhenVariadic()
	{
		string vb = Convert("class V\n{\n    int sum(int... xs) { return xs.length; }\n    int one(int x) { return x; }\n    int g() { return sum('a', 'b') + one('c'); }\n}");

		Assert.Contains("Return sum(AscW(\"a\"c), AscW(\"b\"c)) + one(AscW(\"c\"c))\r\n", vb);
	}
}
