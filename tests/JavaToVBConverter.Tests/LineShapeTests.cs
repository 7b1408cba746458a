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
		string oneLine = Convert("public class Shop\n{\n    public enum Kind { FOOD, TOOL; }\n    private int qty;\n" +
		                         "    public Shop(int n) { this.qty = n; qty++; }\n    public boolean more() { return qty < 5; }\n}");
		string ownLines = Convert("public class Shop\n{\n    public enum Kind\n    {\n        FOOD, TOOL;\n    }\n    private int qty;\n" +
		                          "    public Shop(int n)\n    {\n        this.qty = n;\n        qty++;\n    }\n" +
		                          "    public boolean more()\n    {\n        return qty < 5;\n    }\n}");

		Assert.Contains("    Public Sub New(ByVal n As Integer)\r\n        Me.qty = n\r\n        qty += 1\r\n    End Sub", oneLine);
		Assert.Contains("    Public Enum Kind\r\n        FOOD\r\n        TOOL\r\n    End Enum", oneLine);
		Assert.Equal(ownLines, oneLine);
	}
}
