using UnsupportedCommentsPass = ConversionPass;
using System;
using System.Linq;
using JavaToVBConverter;
using Xunit;

// Stage 2 on stage 1's Java-shaped intermediate, as Converter runs it: the symbol passes, then MainPass and FinalPass.
public class Stage2Tests : IDisposable
{
	public Stage2Tests()
	{
		ConverterState.Reset();
		App.CurrentConversion = App.JavaToVBConversion;
	}

	public void Dispose() => SymbolTable.Current.Reset();

	// the VB lines, without their indentation
	private static string[] Stage2(string intermediate)
	{
		bool isClassFile = extraPartExtraction.IsClassFile(intermediate);
		foreach (UnsupportedCommentsPass pass in new[] { UnsupportedCommentsPass.TypesAndStaticMembers, UnsupportedCommentsPass.BaseClasses, UnsupportedCommentsPass.Members, UnsupportedCommentsPass.BaseInterfaceMembers, UnsupportedCommentsPass.BaseClassMembers })
			extraPartExtraction.HandleUnsupportedComments(intermediate, pass, isClassFile, "Foo.java", "");
		string code = CSharpCodeProcessor.PreliminaryPass(intermediate, false, false, null, isClassFile, "Foo.java");
		code = CSharpCodeProcessor.CompleteConversionCode(code, "Foo.java", false);
		return code.Replace("\r\n", "\n").Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();
	}

	[Fact]
	public void ClassFieldAndMethodBecomeVbDeclarations()
	{
		string[] vb = Stage2("class Foo\r\n{\r\n\tprivate int count = 1;\r\n\tpublic static String name(int x)\r\n\t{\r\n\t\treturn \"a\";\r\n\t}\r\n}");

		Assert.Equal(new[] { "Friend Class Foo", "Private count As Integer = 1", "Public Shared Function name(ByVal x As Integer) As String", "Return \"a\"", "End Function", "End Class" }, vb);
	}

	[Fact]
	public void StatementsBecomeVbBlocks()
	{
		string[] vb = Stage2("void run(int n)\r\n{\r\n\tif (n > 0)\r\n\t{\r\n\t\tn--;\r\n\t}\r\n\telse\r\n\t{\r\n\t\tn++;\r\n\t}\r\n" +
		                     "\tfor (int i = 0; i < 10; i++)\r\n\t{\r\n\t\tf(i);\r\n\t}\r\n" +
		                     "\tswitch (n)\r\n\t{\r\n\t\tcase 1:\r\n\t\t\tf(1);\r\n\t\t\tbreak;\r\n\t\tdefault:\r\n\t\t\tf(0);\r\n\t\t\tbreak;\r\n\t}\r\n" +
		                     "\ttry\r\n\t{\r\n\t\tf(2);\r\n\t}\r\n\tcatch (Exception e)\r\n\t{\r\n\t\tf(3);\r\n\t}\r\n}");

		Assert.Equal(new[] { "Friend Overridable Sub run(ByVal n As Integer)", "If n > 0 Then", "n -= 1", "Else", "n += 1", "End If",
			"For i As Integer = 0 To 9", "f(i)", "Next i",
			"Select Case n", "Case 1", "f(1)", "Case Else", "f(0)", "End Select",
			"Try", "f(2)", "Catch e As Exception", "f(3)", "End Try", "End Sub" }, vb);
	}
}
