using System;
using JavaToVBConverter;
using Xunit;

// Java library calls whose .NET form differs in more than the name, through the conversion's path.
public class LibraryCallTests : IDisposable
{
	public LibraryCallTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string ConvertMethod(string parameters, string body, string imports = "") =>
		Converter.Convert(imports + "class C\r\n{\r\n\tString f(" + parameters + ")\r\n\t{\r\n\t\t" + body + "\r\n\t}\r\n}", false, "");

	[Fact]
	public void TwoArgumentSubstringTakesALengthInsteadOfTheEndIndex()
	{
		string vb = ConvertMethod("String text, int a", "String x = text.substring(2, 4);\r\n\t\tboolean b = !text.substring(1, 3).equals(\"x\");\r\n\t\treturn text.trim().substring(1, a);");

		Assert.Contains("text.Substring(2, 2)", vb);
		Assert.Contains("Not text.Substring(1, 2).Equals(\"x\")", vb); // a '!' before the qualifier is no part of it
		Assert.Contains("text.Trim().Substring(1, a - 1)", vb);
	}

	[Fact]
	public void WrapperClassParseValueOfAndCompareBecomeParseAndCompareTo()
	{
		string vb = ConvertMethod("String x, long a, long b", "int n = Integer.parseInt(x) + Integer.valueOf(x);\r\n\t\treturn \"\" + Long.compare(a + 1, b);");

		Assert.Contains("Dim n As Integer = Integer.Parse(x) + Integer.Parse(x)", vb);
		Assert.Contains("(a + 1).CompareTo(b)", vb);
	}

	[Fact]
	public void SingleStaticImportOfAMathMemberConvertsItsCallsAsMathCalls()
	{
		string vb = ConvertMethod("int a", "return \"\" + max(a, 2) + abs(a);", "import static java.lang.Math.max;\r\n");

		Assert.Contains("Math.Max(a, 2)", vb);
		Assert.DoesNotContain("java.lang", vb);
		Assert.Contains("abs(a)", vb);
	}

	[Fact]
	public void StringVariablesAreConcatenatedWithAmpersandButNotACompoundAssignmentOrANumberSum()
	{
		string vb = ConvertMethod("String x, int n", "x += n;\r\n\t\treturn x + n + 1 + (n + 1);");

		Assert.DoesNotContain("Dim", vb);
		Assert.Contains("Return x & n & 1 & (n + 1)", vb);
	}

	[Fact]
	public void ANegatedIsBlankAndAChainedConcatKeepTheirMeaning()
	{
		string vb = ConvertMethod("String s, String t", "boolean a = !s.isBlank();\r\n\t\treturn s.concat(t).trim();");

		Assert.Contains("Dim a As Boolean = s.Trim().Length > 0", vb);
		Assert.Contains("Return (s & t).Trim()", vb);
	}

	[Fact]
	public void CopyOfRangeAndRemoveAllHelpersPadAndRemoveEveryOccurrenceAsJavaDoes()
	{
		string vb = ConvertMethod("int[] a, List<Integer> l, List<Integer> m", "int[] b = Arrays.copyOfRange(a, 1, 5);\r\n\t\tl.removeAll(m);\r\n\t\treturn null;", "import java.util.*;\r\n");

		Assert.Contains("Array.Copy(original, fromIndex, dest, 0, Math.Min(length, original.Length - fromIndex))", vb);
		Assert.Contains("Do While c1.Contains(item)", vb);
	}

	[Fact]
	public void VectorSetSizeAndDateTimeInMillisecondsKeepJavasMeaning()
	{
		string vb = ConvertMethod("Vector<String> v, Date d, long ms", "v.setSize(2);\r\n\t\td.setTime(ms);\r\n\t\treturn \"\" + d.getTime() + (d.getYear() + 1900);", "import java.util.*;\r\n");

		Assert.Contains("v.SetSize(2)", vb); // not Capacity, which keeps the elements
		Assert.Contains("list.RemoveRange(newSize, list.Count - newSize)", vb);
		Assert.Contains("d = New DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms).ToLocalTime()", vb);
		Assert.Contains("d.ToUniversalTime().Subtract(New DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds", vb); // not Ticks
		Assert.Contains("(d.Year - 1900 + 1900)", vb);
	}

	[Fact]
	public void HexBigIntegerAndMapOfBecomeValuesThatDotNetReadsAlike()
	{
		string vb = ConvertMethod("", "BigInteger a = new BigInteger(\"FF\", 16);\r\n\t\tMap<String, Integer> m = Map.of(\"a\", 1);\r\n\t\treturn a.toString() + m.size();", "import java.math.BigInteger;\r\nimport java.util.*;\r\n");

		Assert.Contains("BigInteger.Parse(\"0FF\", System.Globalization.NumberStyles.HexNumber)", vb); // not negative
		Assert.Contains("Dim m As IDictionary(Of String, Integer) = New Dictionary(Of String, Integer) From { {\"a\", 1} }", vb); // no New on an interface
	}
}
