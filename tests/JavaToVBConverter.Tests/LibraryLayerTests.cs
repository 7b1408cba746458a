using Xunit;

public class LibraryLayerTests
{
	[Fact]
	public void JavaTypeNamesMapToDotNet()
	{
		Assert.Equal("Integer", _g3857._g3863("int"));
		Assert.Equal("System.Collections.Generic.List", _g3857._g3863("java.util.ArrayList"));
		Assert.Equal("System.Collections.Generic.KeyValuePair", _g3857._g3863("Map.Entry"));
		Assert.Equal("System.DateTime", _g3857._g3863("java.util.@Date"));
		Assert.Equal("MyList", _g3857._g3863("MyList"));
	}

	[Fact]
	public void DeclarationSplitsIntoTypeArgumentsArrayAndRest()
	{
		Assert.True(JavaToVBConverter.TypeConverter.SplitDeclaration("java.util.List<String> [] names = x", out string type, out string converted, out string arguments, out string array, out string rest));
		Assert.Equal(new[] { "java.util.List", "System.Collections.Generic.IList", "<String>", "[]", " names = x" }, new[] { type, converted, arguments, array, rest });
		Assert.False(JavaToVBConverter.TypeConverter.SplitDeclaration("f(x)", out _, out _, out _, out _, out _));
	}

	[Fact]
	public void MemberCallsOnAVariableBecomeDotNetMembers()
	{
		string line = "int n = list.size() + list.get(i);";
		Assert.True(MethodCallConverter.ReplaceMemberCall(ref line, line.IndexOf(".size"), "size()", "Count"));
		Assert.True(MethodCallConverter.ConvertGetterToIndexer(ref line, "list", line.IndexOf("list.get"), "get"));
		Assert.Equal("int n = list.Count + list(i);", line);

		string put = "map.putIfAbsent(k, v);";
		Assert.False(MethodCallConverter.ReplaceMethodName(ref put, 3, "putIfAbsent", "GetOrAdd", 1));
		Assert.True(MethodCallConverter.ReplaceMethodName(ref put, 3, "putIfAbsent", "GetOrAdd", 2));
		Assert.Equal("map.GetOrAdd(k, v);", put);

		string set = "    list.set(i, x + 1);";
		Assert.True(MethodCallConverter.ConvertSetterToIndexer(ref set, "list", "set"));
		Assert.Equal("    list(i) = x + 1;", set);
		string notStatement = "y = list.set(i, x);";
		Assert.False(MethodCallConverter.ConvertSetterToIndexer(ref notStatement, "list", "set"));

		string setter = "  setName(\"a\");";
		Assert.True(MethodCallConverter.ConvertSetterToProperty(ref setter, "", "setName", "Name"));
		Assert.Equal("  Name = \"a\";", setter);

		string negated = "if (!list.isEmpty())";
		int start = negated.IndexOf("list"), end = start + "list".Length;
		MethodCallConverter.ReplaceMemberCall(ref negated, end, "isEmpty()", "Count == 0");
		ConditionHelper.AdjustCountComparison(ref negated, ref start, ref end);
		Assert.Equal("if (list.Count > 0)", negated);
	}

	[Fact]
	public void StaticAndInstanceCallsBecomeDotNetStaticCalls()
	{
		string exit = "System.exit(1); foo.System.exit(2); System.exit();";
		MethodCallConverter.ConvertStaticCall(ref exit, "System.exit", "System.Environment.Exit", 1);
		Assert.Equal("System.Environment.Exit(1); foo.System.exit(2); System.exit();", exit);

		string nan = "if (d.isNaN() || x)";
		Assert.True(MethodCallConverter.ConvertInstanceToStaticCall(ref nan, "isNaN", "double.IsNaN"));
		Assert.Equal("if (double.IsNaN(d) || x)", nan);

		try
		{
			App.CurrentConversion = App.JavaToCSharpConversion;
			string io = "boolean made = new java.io.File(path).mkdirs();";
			MethodCallConverter.ConvertToStaticCall(ref io, "mkdirs()", "System.IO.Directory.CreateDirectory", "java.io.File", 1);
			Assert.Equal("boolean made = System.IO.Directory.CreateDirectory(path);", io);
		}
		finally
		{
			App.CurrentConversion = App.JavaToVBConversion;
		}
	}

	[Fact]
	public void InheritedCollectionMethodsAreQualified()
	{
		try
		{
			App.CurrentConversion = App.JavaToCSharpConversion;
			string code = "if (size() > 0) add(x); other.add(y); push(z);";
			CollectionMethodMapper.ConvertMethodCalls(ref code, "java.util.ArrayList");
			Assert.Equal("if (this.size() > 0) this.add(x); other.add(y); push(z);", code);
		}
		finally
		{
			App.CurrentConversion = App.JavaToVBConversion;
		}
	}

	[Fact]
	public void JavadocBecomesXmlDocumentation()
	{
		var lines = new System.Collections.Generic.List<string> { "//'' Adds {@link java.util.ArrayList#add(int)} items." };
		string line = lines[0];
		DocCommentTag tag = DocCommentTag.DocNone;
		int index = 0;
		bool summaryStarted = false, keepOpen = false, paragraphOpen = false;
		string deprecated = "";
		DocCommentConverter.ConvertDocCommentLine(ref line, true, ref tag, lines, ref index, ref summaryStarted, ref keepOpen, ref deprecated, "", ref paragraphOpen);
		Assert.Equal("//'' Adds <seealso cref=\"System.Collections.Generic.List.add(int)\"/> items. </summary>", line);
		Assert.Equal(new[] { "//'' <summary>", "//'' Adds {@link java.util.ArrayList#add(int)} items." }, lines);
		Assert.Equal(1, index);
	}
}
