using System;
using JavaToVBConverter;
using Xunit;

// Java expressions (casts, instanceof, lambdas, streams) in VB, through the conversion's path.
public class ExpressionTests : IDisposable
{
	public ExpressionTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string ConvertMethod(string parameters, string body) =>
		Converter.Convert("class C\r\n{\r\n\tString f(" + parameters + ")\r\n\t{\r\n\t\t" + body + "\r\n\t}\r\n}", false, "");

	[Fact]
	public void ParenthesizedCastIsQualifiedWithoutParentheses()
	{
		string vb = ConvertMethod("Object o", "return ((String) o).substring(1);");

		Assert.Contains("Return DirectCast(o, String).Substring(1)", vb);
	}
}
