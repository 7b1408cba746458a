using Xunit;
using static MainWindowDriver;

public class ArrayDeclarationTests
{
	[Fact]
	public void ArrayBracketsSpacedFromTheTypeOrTheNameDeclareAsUnspacedOnes()
	{
		string converted = ConvertInWindow(
			"public class Stats {\n" +
			"    private int [] counts = new int[3];\n" +
			"    private String names [] = {\"a\"};\n" +
			"    private String label = \"int [] a, b[];\";\n" +
			"    int [] [] grid(int [] extra) { int [] local = counts; return null; }\n" +
			"    int total() { return counts.length + names.length; }\n" +
			"}\n").Replace("\r\n", "\n");

		Assert.Contains("    Private counts(2) As Integer\n", converted);
		Assert.Contains("    Private names() As String = {\"a\"}\n", converted);
		Assert.Contains("    Private label As String = \"int [] a, b[];\"\n", converted);
		Assert.Contains("    Friend Overridable Function grid(ByVal extra() As Integer) As Integer()()\n", converted);
		Assert.Contains("        Dim local() As Integer = counts\n", converted);
		Assert.Contains("    Friend Overridable Function total() As Integer\n", converted);
	}
}
