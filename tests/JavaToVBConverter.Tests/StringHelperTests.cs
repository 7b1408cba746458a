using System.Text.RegularExpressions;
using Xunit;

public class StringHelperTests
{
	[Fact]
	public void WordMatchesRespectIdentifierBoundaries()
	{
		Assert.Equal("x = Final + finalize(final2)", LineText.ReplaceWord("x = final + finalize(final2)", "final", "Final", false, true));
		Assert.Equal(10, LineText.IndexOfWord("format(); for (;;)", "for", 0, true));
		Assert.Equal("a.GetEnumerator(); b", LineText.ReplaceText("a.iterator(); b", ".iterator()", ".GetEnumerator()", true, false, true));
		// without all, the first match only: a keyword before a name that holds it
		Assert.Equal("For Each (String format : formats)", LineText.ReplaceText("for (String format : formats)", "for", "For Each", false, false, true));
		Assert.True(LineText.StartsWithAt("  class A", 0, "class", true, true, true));
		Assert.False(LineText.StartsWithAt("classic()", 0, "class", false, true, true));
		// (skipWhitespace, wholeWord, caseSensitive): the passes find keywords on indented lines
		Assert.True(LineText.StartsWithAt("\t\telse", 0, "else", true, false, true));
		Assert.True(LineText.EndsWithAt("x = @Deprecated  ", -1, "@Deprecated", true, true, true));
		// a qualified replacement does not match the tail of a longer qualified name
		Assert.Equal("System.Func s; java.util.function.Supplier t", LineText.ReplaceWord("Supplier s; java.util.function.Supplier t", "Supplier", "System.Func", true, true));
	}

	[Fact]
	public void StringAndCharLiteralsAreSkipped()
	{
		Assert.Equal("s = \"final \\\" final\" + 'f'; Final", LineText.ReplaceWord("s = \"final \\\" final\" + 'f'; final", "final", "Final", false, true));
		Assert.Equal(14, LineText.IndexOf("f(\"a,b\", ',') , x", ',', 8));
		Assert.Equal("// a \"quote\nFinal x;", LineText.ReplaceWord("// a \"quote\nfinal x;", "final", "Final", false, true));
		Assert.Equal(new[] { "f(a, b)", " \"c, d\"", " ','", " Map<K, List<V>> m" }, LineText.SplitOutsideBrackets("f(a, b), \"c, d\", ',', Map<K, List<V>> m", ',', false));
		Assert.Equal(3, LineText.SplitOutsideBrackets("int i = 0; i<n; i++", ';', false).Length);
		Assert.Single(LineText.SplitOutsideBrackets("", ',', false));
		Assert.True(LineText.IsInsideString("x = \"a+b\" + c", 6));
		Assert.False(LineText.IsInsideString("x = \"a+b\" + c", 11));
		string literals = "x = 017 + 1.5d + \"017 1.5d\" + x1d";
		NumberUtil.FixNumericLiterals(ref literals);
		Assert.Equal("x = &O17 + 1.5R + \"017 1.5d\" + x1d", literals);
		string line = "\ta  =  \"x  y\"  +  b";
		LineText.NormalizeSpaces(ref line);
		Assert.Equal("\ta = \"x  y\" + b", line);
	}

	[Fact]
	public void CaseSensitiveAndIgnoreCaseVariants()
	{
		Assert.Equal("Property P : End Property", LineText.ReplaceWord("property P : End Property", "PROPERTY", "Property", false, false));
		Assert.Equal("property P", LineText.ReplaceWord("property P", "PROPERTY", "Property", false, true));
		Assert.Equal(4, LineText.IndexOf("x = 0X1F", "0x", 0, true, false));
		Assert.Equal(-1, LineText.IndexOf("x = 0X1F", "0x", 0, true, true));
		Assert.True(StringUtil.StartsWithText("Imports System", "Imports"));
		Assert.False(StringUtil.StartsWithText("imports System", "Imports"));
	}

	// A split appends the StringHelper module: its text is VB that compiles, '[end]' not C#'s '@end', no 'Shared'
	// in a Module, and the Encoding type named in full where a String parameter 'encoding' hides it.
	[Fact]
	public void TheAppendedStringHelperIsValidVB()
	{
		string vb = MainWindowDriver.ConvertInWindow("class B5 { int words(String line) { return line.split(\" \").length; } }");
		string helper = vb.Substring(vb.IndexOf("Friend Module StringHelper"));
		Assert.Contains("ByVal [end] As Integer) As String", helper);
		Assert.Contains("Return self.Substring(start, [end] - start)", helper);
		Assert.DoesNotContain("Shared", helper);
		Assert.Equal(2, Regex.Matches(helper, @"\bSystem\.Text\.Encoding\.GetEncoding\(encoding\)").Count);
	}
}
