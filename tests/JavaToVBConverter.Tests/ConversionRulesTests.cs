using JavaToVBConverter;
using Xunit;

public class ConversionRulesTests
{
	[Fact]
	public void InsertedLinesTakeTheSpaceIndentationOfTheSourceAndJavaCommentsBecomeVbComments()
	{
		string converted = Converter.Convert("class Foo extends Bar\r\n{\r\n    int i; // count\r\n}", true, "").Replace("\r\n", "\n");

		Assert.Contains("\n    Inherits Bar\n", converted);
		Assert.Contains("' count", converted);
		Assert.DoesNotContain("//", converted);
	}
}
