using System;
using JavaToVBConverter;
using Xunit;

// Java's operators in VB, through the conversion's path.
public class OperatorTests : IDisposable
{
	public OperatorTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	[Fact]
	public void StringPlusBecomesAmpersandAndBitwiseAndBecomesAnd()
	{
		string vb = Converter.Convert("class C\r\n{\r\n\tvoid f(double amount, String s, int n)\r\n\t{\r\n\t\tString a = \"x: \" + amount, b = s + \"y\";\r\n\t\tboolean odd = (n & 1) == 1 && n != 3;\r\n\t}\r\n}", false, "");

		Assert.Contains("Dim a As String = \"x: \" & amount, b As String = s & \"y\"", vb);
		Assert.Contains("Dim odd As Boolean = (n And 1) = 1 AndAlso n <> 3", vb);
	}

	[Fact]
	public void OperatorAtTheEndOfALineConverts()
	{
		string vb = Converter.Convert("class C\r\n{\r\n\tint f(int a, int b)\r\n\t{\r\n\t\tint c = a /\r\n\t\t\tb;\r\n\t\tint d = a &\r\n\t\t\tb;\r\n\t\td |=\r\n\t\t\tc;\r\n\t\treturn d;\r\n\t}\r\n}", false, "");

		Assert.DoesNotContain("could not be converted", vb);
		Assert.Contains("Dim d As Integer = a And\r\n", vb);
		Assert.Contains("d = d Or\r\n", vb);
	}
}
