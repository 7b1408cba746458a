using System;
using JavaToVBConverter;
using Xunit;

// Java written with several statements or a whole block on one line converts as the same code written one statement
// and one brace a line (the shape stage 2 reads).
public class LineShapeTests : IDisposable
{
	public LineShapeTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string Convert(string javaLines) => Converter.Convert(javaLines.Replace("\n", "\r\n"), true, "");

	[Fact]
	public void OneLineBlocksConvertAsBlocksOnTheirOwnLines()
	{
		string oneLine = Convert("public class Shop\n{\n    public enum Kind { FOOD, TOOL; }\n    enum Color { RED(1); final int c; Color(int c) { this.c = c; } }\n    private int qty;\n" +
		                         "    public Shop(int n) { this.qty = n; qty++; }\n    public boolean more() { return qty < 5; }\n}");
		string ownLines = Convert("public class Shop\n{\n    public enum Kind\n    {\n        FOOD, TOOL;\n    }\n" +
		                          "    enum Color\n    {\n        RED(1);\n        final int c;\n        Color(int c)\n        {\n            this.c = c;\n        }\n    }\n    private int qty;\n" +
		                          "    public Shop(int n)\n    {\n        this.qty = n;\n        qty++;\n    }\n" +
		                          "    public boolean more()\n    {\n        return qty < 5;\n    }\n}");

		Assert.Contains("    Public Sub New(ByVal n As Integer)\r\n        Me.qty = n\r\n        qty += 1\r\n    End Sub", oneLine);
		Assert.Contains("    Public Enum Kind\r\n        FOOD\r\n        TOOL\r\n    End Enum", oneLine);
		Assert.Equal(ownLines, oneLine);
	}

	[Fact]
	public void ABodyOnTheHeaderLineConvertsAsABlock()
	{
		string oneLine = Convert("class A\n{\n    int f(int n)\n    {\n        int s = 0;\n        for (int i = 0; i < n; i++) if (i > 2) s += i; else s--;\n" +
		                         "        if (s > 2) s += n; else if (s < 1) s--; else s++;\n        while (s > 9) s /= 2;\n        do s++; while (s < 3);\n        return s;\n    }\n}");
		string ownLines = Convert("class A\n{\n    int f(int n)\n    {\n        int s = 0;\n        for (int i = 0; i < n; i++)\n        {\n            if (i > 2)\n            {\n                s += i;\n            }\n            else\n            {\n                s--;\n            }\n        }\n" +
		                          "        if (s > 2)\n        {\n            s += n;\n        }\n        else if (s < 1)\n        {\n            s--;\n        }\n        else\n        {\n            s++;\n        }\n" +
		                          "        while (s > 9)\n        {\n            s /= 2;\n        }\n        do\n        {\n            s++;\n        } while (s < 3);\n        return s;\n    }\n}");

		Assert.Contains("            If i > 2 Then\r\n                s += i\r\n            Else\r\n                s -= 1\r\n            End If\r\n        Next i\r\n        If s > 2 Then\r\n            s += n\r\n        ElseIf s < 1 Then\r\n            s -= 1\r\n        Else\r\n            s += 1\r\n        End If", oneLine);
		Assert.Equal(ownLines, oneLine);
	}

	[Fact]
	public void StatementsOnALineAreCutAtTheirSemicolonsOnly()
	{
		string oneLine = Convert("class A\n{\n    void f(int n)\n    {\n        int a = 1; String t = \"x; {y}\"; // note; { }\n" +
		                         "        int[] m = new int[] {1, 2}; for (;;) { a++; }\n        Runnable r = () -> { go(a); go(n); };\n        go(a,\n            n); go(n);\n    }\n}");
		string ownLines = Convert("class A\n{\n    void f(int n)\n    {\n        int a = 1; // note; { }\n        String t = \"x; {y}\";\n" +
		                          "        int[] m = new int[] {1, 2};\n        for (;;)\n        {\n            a++;\n        }\n        Runnable r = () -> { go(a); go(n); };\n        go(a,\n            n);\n        go(n);\n    }\n}");

		Assert.Contains("        Dim a As Integer = 1 ' note; { }\r\n        Dim t As String = \"x; {y}\"\r\n        Dim m() As Integer = {1, 2}\r\n        Do\r\n            a += 1\r\n        Loop", oneLine);
		Assert.Equal(ownLines, oneLine);
	}

	// (compared with the text of its conversion written out: a second conversion renames the outer instance field)
	[Fact]
	public void AnAnonymousClassOnOneLineConvertsAsOneOnItsOwnLines()
	{
		string oneLine = Convert("class A\n{\n    void f()\n    {\n        Base q = new Base() { public void run() { go(1); } };\n    }\n}");

		Assert.Contains("        Dim q As Base = New BaseAnonymousInnerClass(Me)\r\n    End Sub", oneLine);
		Assert.Contains("        Public Sub run()\r\n            go(1)\r\n        End Sub\r\n    End Class", oneLine);
	}

	private const string Arrows = "        switch (n)\n        {\n            case 2 -> go(n > 1 ? 1 : 2);\n        }\n"; // no label: its line stays

	[Fact]
	public void ALabelEndsItsLine()
	{
		string oneLine = Convert("class A\n{\n    int f(int n)\n    {\n        outer: for (int i = 0; i < n; i++) { continue outer; }\n        switch (n)\n        {\n" +
		                         "            case 1: return 1;\n            default: go(n); return 3;\n        }\n" + Arrows + "    }\n}");
		string ownLines = Convert("class A\n{\n    int f(int n)\n    {\n        outer:\n        for (int i = 0; i < n; i++)\n        {\n            continue outer;\n        }\n        switch (n)\n        {\n" +
		                          "            case 1:\n                return 1;\n            default:\n                go(n);\n                return 3;\n        }\n" + Arrows + "    }\n}");

		Assert.Contains("go(If(n > 1, 1, 2))", oneLine);
		Assert.Contains("            Case 1\r\n                Return 1\r\n            Case Else\r\n                go(n)\r\n                Return 3", oneLine);
		Assert.Equal(ownLines, oneLine);
	}

	[Fact]
	public void ABraceLessBodyInAnElseIfChainEndsAfterItsStatement()
	{
		string vb = Convert("class A\n{\n    int f(int[] a)\n    {\n        int r = 0;\n        for (int i = 0; i < a.length; i++)\n            if (a[i] > 0) {\n                r++;\n" +
		                    "            } else if (a[i] < 0) {\n                r--;\n            } else {\n                r += 10;\n            }\n        return r;\n    }\n}");

		Assert.Contains("            End If\r\n        Next i\r\n        Return r\r\n", vb);

		vb = Convert("class A\n{\n    int f(int x)\n    {\n        int r = 0;\n        if (x > 0)\n            r++;\n        else if (x < 0)\n            r--;\n        else\n            r += 10;\n        return r;\n    }\n}");

		Assert.Contains("        ElseIf x < 0 Then\r\n            r -= 1\r\n        Else\r\n            r += 10\r\n        End If\r\n        Return r\r\n    End Function", vb);
	}
}
