using System;
using JavaToVBConverter;
using Xunit;

// Statement forms in VB (char literals, inner classes, try-with-resources, synchronized), through the conversion's path.
public class StatementFormTests : IDisposable
{
	public StatementFormTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string Convert(string java) => Converter.Convert(java.Replace("\n", "\r\n"), false, "");

	[Fact]
	public void CharLiteralsBecomeVBCharLiterals()
	{
		string vb = Convert("class C\n{\n    String f()\n    {\n        char c = 'a', n = '\\n';\n        String s = \"\" + c + 'b';\n        return s;\n    }\n}");

		Assert.Contains("        Dim c As Char = \"a\"c, n As Char = ControlChars.Lf\r\n", vb);
		Assert.Contains("\"b\"c\r\n", vb);
	}

	[Fact]
	public void InnerClassReachesOuterFieldsThroughItsOuterInstance()
	{
		string vb = Convert("class Outer\n{\n    int x;\n    class Inner\n    {\n        int get(int y)\n        {\n            return x + y;\n        }\n        class Deeper\n        {\n            int z(int x) { return x; }\n            int w() { return x; }\n        }\n        Deeper d() { return new Deeper(); }\n    }\n    Inner make() { return new Inner(); }\n    void set(int y) { int x = y; this.x = x; }\n}");

		Assert.Contains("        Public Sub New(ByVal outerInstance As Outer)\r\n            Me.outerInstance = outerInstance\r\n", vb);
		Assert.Contains("Return outerInstance.x + y\r\n", vb);
		Assert.Contains("Return x\r\n", vb);
		Assert.Contains("Return outerInstance.outerInstance.x\r\n", vb);
		Assert.Contains("Return New Deeper(Me)\r\n", vb);
		Assert.Contains("Return New Inner(Me)\r\n", vb);
		Assert.Contains("Me.x = x_Renamed\r\n", vb);
	}

	[Fact]
	public void SynchronizedMethodBodyIsInSyncLockIndentedWithTheFilesUnit()
	{
		string vb = Convert("package p;\n\nclass S\n{\n    int count;\n\n    synchronized int total()\n    {\n        return count;\n    }\n\n    class Empty\n    {\n    }\n}");

		Assert.Contains("            SyncLock Me\r\n                Return count\r\n            End SyncLock\r\n        End Function", vb);
		Assert.DoesNotContain("\t", vb);
	}

	[Fact]
	public void TryWithResourcesAndCatchIsUsingInsideTry()
	{
		string vb = Convert("package p;\n\nclass T\n{\n    void f(Foo r)\n    {\n        try (var w = new Foo(\"x\"))\n        {\n            w.println(1);\n        }\n        catch (Exception e)\n        {\n        }\n        try (Foo a = new Foo(\"x\"); Foo g = new Foo(\"y\"))\n        {\n            r.read();\n        }\n        finally\n        {\n        }\n    }\n}");

		Assert.Contains("            Try\r\n                Using w = New Foo(\"x\")\r\n                    w.println(1)\r\n                End Using\r\n            Catch e As Exception\r\n", vb);
		Assert.Contains("            Try\r\n                Using a As New Foo(\"x\"), g As New Foo(\"y\")\r\n                    r.read()\r\n                End Using\r\n            Finally\r\n", vb);
	}

	[Fact]
	public void NotesBeforeALineInAPackageTakeTheLinesIndentation()
	{
		string vb = Convert("package p;\n\nclass N\n{\n    void f() throws Exception\n    {\n    }\n}");

		Assert.Contains("\r\n        'ORIGINAL LINE: void f() throws Exception\r\n        Friend Overridable Sub f()\r\n", vb);
	}

	[Fact]
	public void AnInstanceInitializerKeepsItsInnerBlocks()
	{
		string vb = Convert("class A\n{\n    int x;\n    int y;\n    {\n        if (x > 0)\n        {\n            x = 2;\n            y = 3;\n        }\n    }\n    A() { }\n}");

		Assert.Contains("x = 2\r\n        y = 3\r\n        End If\r\n    End Sub", vb);
	}
}
