using Xunit;

public class BracketTests
{
	[Fact]
	public void MatchingSkipsNestedPairsAndLiterals()
	{
		string text = "f(a, g(\")\"), ')', \"\\\"(\", h[1]) + x";
		int close = text.LastIndexOf(')');
		Assert.Equal(close, Brackets.FindClosing(text, 1));
		Assert.Equal(1, Brackets.FindOpening(text, close));
		Assert.Equal(-1, Brackets.FindClosing("f(a, \")\"", 1));
	}

	[Fact]
	public void AnglesPairOnlyAroundTypeArguments()
	{
		string generic = "Map<String, List<Integer>> m";
		Assert.Equal(generic.IndexOf(" m") - 1, Brackets.FindClosingAngle(generic, 3));
		Assert.Equal(3, Brackets.FindOpeningAngle(generic, generic.IndexOf(" m") - 1));
		Assert.Equal(-1, Brackets.FindClosingAngle("a < b && c > d", 2));
	}

	[Fact]
	public void InsideMeansOpenedBeforeAndClosedAfter()
	{
		string text = "f(a, \"(\", b) + c(Of )";
		Assert.True(Brackets.IsInside(text, text.IndexOf('b'), BracketType.Round));
		Assert.False(Brackets.IsInside(text, text.IndexOf('c'), BracketType.Round));
		Assert.False(Brackets.IsInside(text, text.IndexOf("(Of"), BracketType.Round));
		Assert.False(Brackets.IsInside(text, text.IndexOf('b'), BracketType.Square));
		Assert.True(Brackets.IsInside("class A<T extends B>", 10, BracketType.Angle));
		Assert.False(Brackets.IsInside("a < b && c > d", 4, BracketType.Angle));
	}

	[Fact]
	public void SplitsOutsideSquareBracketsAndEscapedQuotes()
	{
		string[] parts = Brackets.SplitOutside("a, \"e \"\", f\", x[1, 2], '\\'', ','", ',', false);
		Assert.Equal(new[] { "a", " \"e \"\", f\"", " x[1, 2]", " '\\''", " ','" }, parts);
	}

	[Fact]
	public void ArrayBracketRunsAreTakenWhole()
	{
		Assert.Equal(5, Brackets.IndexOfCloseBracket("[2][3] = x", 0));
		Assert.Equal(3, Brackets.IndexOfBracketGroupStart("int[][]", 6));
		Assert.Equal(6, Brackets.FindIndexEnd("a[i][j][k]", 1, 2, out int rank));
		Assert.Equal(2, rank);
		ExpressionParser.SplitType("Map<K, List<V>> [][]", out string type, out string typeArguments, out string arraySuffix);
		Assert.Equal("Map|<K, List<V>>|[][]", type + "|" + typeArguments + "|" + arraySuffix);
		ExpressionParser.SplitType("Dictionary(Of K, V)(,)", out type, out typeArguments, out arraySuffix);
		Assert.Equal("Dictionary|(Of K, V)|(,)", type + "|" + typeArguments + "|" + arraySuffix);
	}

	[Fact]
	public void IdentifiersAreReadAcrossSpacesAndDots()
	{
		Assert.Equal("name", Identifiers.IdentifierAt("int  name = 1", 3));
		Assert.Equal("foo", Identifiers.IdentifierBefore("x.foo (", 5));
		Assert.Equal("java.util.List", Identifiers.LastQualifiedName("import java.util.List", -1));
		Assert.Equal("java.util.List", Identifiers.QualifiedNameAt("java.util.List<String>", 0));
		Assert.True(Identifiers.IsStandalone("a + size", 4, "size", false));
		Assert.False(Identifiers.IsStandalone("a.size", 2, "size", false));
		Assert.False(Identifiers.IsStandalone("sizes", 0, "size", true));
	}

	[Fact]
	public void KeywordLookupFollowsEachLanguagesCase()
	{
		Assert.True(Keywords.IsVBKeyword("nothing"));
		Assert.True(Keywords.IsKeyword("instanceof"));
		Assert.False(Keywords.IsKeyword("String"));
		Assert.False(Keywords.IsCSharpKeyword("This"));
		Assert.True(Keywords.EndsWithKeyword("x = a; return"));
		Assert.False(Keywords.EndsWithKeyword("call(a) + count"));
	}

	[Fact]
	public void OperandsStopAtOperatorsButKeepCallsAndNew()
	{
		string line = "return new Foo(1, \")\") + a.b (c)[0] * x";
		Assert.Equal("new Foo(1, \")\")", ExpressionParser.GetOperandBefore(line, line.IndexOf('+'), OperandOptions.None));
		Assert.Equal("a.b (c)[0]", ExpressionParser.GetOperandAfter(line, line.IndexOf('+'), OperandOptions.None));
		Assert.Equal("-count", ExpressionParser.GetOperandAfter("x += -count < max", 3, OperandOptions.None));
		Assert.Equal("Base<T>", ExpressionParser.GetOperandAfter("Base<T>", -1, OperandOptions.None));
		Assert.Equal("this.list", ExpressionParser.GetQualifier("this.list.add(x)", 10));
		Assert.True(ExpressionParser.TrySplitTernary("a ? (b ? c : d) : e", out _, out string truePart, out _, out string falsePart));
		Assert.Equal(" (b ? c : d) | e", truePart + "|" + falsePart);
	}

	[Fact]
	public void CastsAreTypeInParenthesesBeforeAnOperand()
	{
		string line = "x = (List<T>) items.get(0);";
		Assert.True(ParseUtil.TryParseCast(ref line, 4, out int close, out string type, out string expression));
		Assert.Equal("List<T>| items.get(0)", type + "|" + expression);
		line = "y = (int) -z + (a) - b + f(c) d";
		Assert.True(ParseUtil.TryParseCast(ref line, 4, out close, out type, out expression));
		Assert.False(ParseUtil.TryParseCast(ref line, line.IndexOf("(a)"), out close, out type, out expression));
		Assert.False(ParseUtil.TryParseCast(ref line, line.IndexOf("(c)"), out close, out type, out expression));
	}

	[Fact]
	public void VBCharLiteralsAndRankShapes()
	{
		Assert.True(Parsing.IsCharCodeLiteral("\"a\"c"));
		Assert.True(Parsing.IsCharCodeLiteral("\"\"\"\"c"));
		Assert.False(Parsing.IsCharCodeLiteral("\"ab\"c"));
		Assert.Equal("[][,]", Parsing.KeepChars("[n][i, j + 1]", "[],"));
	}
}
