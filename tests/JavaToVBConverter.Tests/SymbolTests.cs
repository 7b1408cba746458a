using SymbolTable = _g3827;
using UnsupportedCommentsPass = ConversionPass;
using System.Collections.Generic;
using Xunit;

public class SymbolTests
{
	private const string Source = @"package shapes;

import java.util.List;

interface Named extends Comparable<Named> {
	String getName(); // a comment with { and ;
	int size(int scale);
	default String describe() { return ""{"" + getName(); }
}

class Base {
	protected int count;
	public void draw(int x) { count++; }
	private void hidden() { }
}

abstract class Shape extends Base implements Named, java.io.Serializable {
	private static final String LABEL = ""shape;"";
	private int[] sides = { 3, 4 }, corners;
	protected List<String> tags;
	{ count = 1; }

	public Shape() { }

	public String getName() { return LABEL; }

	public void draw(int x, int y) {
		Runnable r = () -> { draw(x); };
	}

	static class Part { }
	class Edge { }
}
";

	private static void RunPasses(string code, string fileName)
	{
		bool isClassFile = extraPartExtraction.IsClassFile(code);
		foreach (UnsupportedCommentsPass pass in new[] { UnsupportedCommentsPass.TypesAndStaticMembers, UnsupportedCommentsPass.BaseClasses, UnsupportedCommentsPass.Members, UnsupportedCommentsPass.BaseInterfaceMembers, UnsupportedCommentsPass.BaseClassMembers })
			extraPartExtraction.HandleUnsupportedComments(code, pass, isClassFile, fileName, "");
	}

	[Fact]
	public void PassesFillTheTableWithTypesMembersAndBases()
	{
		RunPasses(Source, "Shape.java");
		SymbolTable table = SymbolTable.Current;

		Assert.True(table.IsKnownType("shapes.Shape"));
		Assert.True(table.IsKnownType("Named"));
		Assert.False(table.IsKnownType("shapes.Circle"));
		Assert.True(table.FindType("shapes.Shape.Edge").IsInnerClass);
		Assert.False(table.FindType("shapes.Shape.Part").IsInnerClass);

		var baseTypes = new HashSet<BaseTypeReference>();
		table.RegisterType("shapes.Shape", 0, baseTypes);
		Assert.Equal("shapes.Base", table.FindBaseType("shapes.Shape", 0).FullName);
		Assert.Contains(baseTypes, reference => reference.FullName == "shapes.Named");
		Assert.True(table.CurrentTypeInfo.HasDefaultConstructor);
		Assert.True(table.CurrentTypeInfo.HasInstanceInitializers);
		Assert.True(table.NeedsSerializable("shapes.Shape", 0));
		Assert.False(table.NeedsSerializable("shapes.Base", 0));

		Assert.True(table.TryGetMember("sides", out string sidesType, out MemberKind sidesKind));
		Assert.Equal(MemberKind.PrivateField, sidesKind);
		Assert.Equal("int", sidesType);
		Assert.True(table.TryGetMember("corners", out _, out _));
		Assert.True(table.TryGetMember("LABEL", out _, out _));
		Assert.True(table.TryGetMember("getName", out string returnType, out MemberKind methodKind));
		Assert.Equal(MemberKind.Method, methodKind);
		Assert.Equal("String", returnType);
		Assert.False(table.TryGetMember("r", out _, out _));

		List<MemberSymbol> missing = table.GetUnimplementedAbstractMembers();
		Assert.Equal(new[] { "size" }, missing.ConvertAll(member => member.Name));
		Assert.Equal("scale", missing[0].Parameters[0].Name);

		Assert.True(table.BaseTypeHasMethod("shapes.Base", "draw"));
		Assert.False(table.BaseTypeHasMethod("shapes.Base", "getName"));
		MemberSymbol inherited = table.CurrentTypeInfo.BaseClassMembers.Find(member => member.Name == "draw");
		Assert.Equal(1, inherited.ParameterCount);
		Assert.True(table.ParametersMatch(new List<ArgumentInfo> { new ArgumentInfo("y", "int", "", "", false) }, inherited.Parameters));
		Assert.False(table.ParametersMatch(new List<ArgumentInfo> { new ArgumentInfo("y", "long", "", "", false) }, inherited.Parameters));
		Assert.True(table.CurrentTypeInfo.BaseClassMembers.Find(member => member.Name == "hidden").IsPrivate);
	}

	[Fact]
	public void IsClassFileIsTrueOnlyForBareStatements()
	{
		Assert.True(extraPartExtraction.IsClassFile("int total = 0;\nfor (int i = 0; i < 3; i++) {\n\ttotal += i;\n}\nSystem.out.println(total);"));
		Assert.False(extraPartExtraction.IsClassFile("public class A {\n\tint x;\n}"));
		Assert.False(extraPartExtraction.IsClassFile("void run() {\n\tSystem.out.println(1);\n}"));
	}

	[Fact]
	public void DeclarationPartsEnumsAndFormatsAreRead()
	{
		RunPasses("enum Color { RED(1) { int shade() { return 2; } }, GREEN; Color(int v) { } }", "Color.java");

		Assert.True(extraPartExtraction.Copyright_LorriVik_g1731("Color.GREEN"));
		Assert.True(extraPartExtraction.Copyright_LorriVik_g1731("Color"));
		Assert.False(extraPartExtraction.Copyright_LorriVik_g1731("Color.shade"));
		Assert.Equal("public static", extraPartExtraction.Copyright_LorriVik_g1751("@Override public static <T> Map<K, V> find(int a) {"));
		Assert.Equal("Map<K, V>", extraPartExtraction._g1733("@Override public static <T> Map<K, V> find(int a) {", out string rest));
		Assert.Equal("find(int a) {", rest);
		string format = "x=%2$-08.3f!";
		extraPartExtraction.Copyright_LorriVik_g1776(ref format, 2, 1, out int end, out bool left, out int index, out string width, out string precision, out bool zeros, out char conversion);
		Assert.Equal((10, true, 2, "8", "3", true, 'f'), (end, left, index, width, precision, zeros, conversion));
		var lines = new List<string> { "x();", "try (Reader r = open())", "{", "\tread(r); // }", "}", "catch (IOException e)", "{", "}", "finally { close(); }", "next();" };
		extraPartExtraction.GetTryBlockPositions(lines, 1, out int open, out int close, out int last, out bool hasCatch, out bool hasFinally);
		Assert.Equal((2, 4, 8, true, true), (open, close, last, hasCatch, hasFinally));
		Assert.Equal("n - (m + 1)", extraPartExtraction._g1728("m + 1", "n", out bool numeric));
		Assert.False(numeric);
	}

	[Fact]
	public void AliasesAreAppliedAndRestored()
	{
		var aliases = new Dictionary<string, string> { { "Map", "java.util.Map" } };
		string line = "Map<String, MapEntry> m = other.Map;";
		SymbolTable.Current.ApplyAliases(ref line, aliases);
		Assert.Equal("java.util.Map<String, MapEntry> m = other.Map;", line);
		SymbolTable.Current.RestoreAliases(ref line, aliases);
		Assert.Equal("Map<String, MapEntry> m = other.Map;", line);
	}
}
