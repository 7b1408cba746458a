using Xunit;

public class KnownClassesTests
{
	private static string BigDecimal(string text)
	{
		int start = text.IndexOf('a'), end = start + 1;
		KnownClasses.KnownClassesConvertBigDecimalMethods(ref text, "a", ref start, ref end);
		return text;
	}

	private static string BigInteger(string text)
	{
		int start = text.IndexOf('a'), end = start + 1;
		KnownClasses.KnownClassesConvertBigIntegerMethods(ref text, "a", ref start, ref end);
		return text;
	}

	[Fact]
	public void BigNumberMethodsBecomeOperators()
	{
		Assert.Equal("x = a + b;", BigDecimal("x = a.add(b);"));
		Assert.Equal("f(a - (b + c), 2);", BigDecimal("f(a.subtract(b + c), 2);"));
		Assert.Equal("y = (-a).scale();", BigDecimal("y = a.negate().scale();"));
		Assert.Equal("z = 2 * (a * b);", BigDecimal("z = 2 * a.multiply(b);"));
		Assert.Equal("i = a.CompareTo(b);", BigDecimal("i = a.compareTo(b);"));
		Assert.Equal("n = a << 2;", BigInteger("n = a.shiftLeft(2);"));
		Assert.Equal("n = System.Numerics.BigInteger.Max(a, b);", BigInteger("n = a.max(b);"));
		Assert.Equal("s = a.ToString();", BigInteger("s = a.toString();"));
	}

	[Fact]
	public void StreamPlaceholdersBecomeTheirDotNetTypes()
	{
		string text = "Dim w As System.IO.StreamWriter_FileWriter = New StreamReader_BufferedReader(s)";
		KnownClasses.KnownClassesTranslateStreamTypes(ref text);
		Assert.Equal("Dim w As System.IO.StreamWriter = New StreamReader(s)", text);
	}

	[Fact]
	public void GenericMethodsGetDotNetTypesAndArgumentsAfterTheName()
	{
		string text = "Map<String, Integer> m = java.util.Collections.<String>emptyList(); HashMap h;";
		KnownClasses.KnownClassesUpdateKnownGenericMethods(ref text);
		Assert.Equal("System.Collections.Generic.IDictionary<String, Integer> m = java.util.Collections.emptyList(Of String)(); System.Collections.Generic.Dictionary(Of Object, Object) h;", text);
	}
}
