using UnsupportedCommentsPass = ConversionPass;
using System;
using System.Collections.Generic;
using Xunit;

public class SymbolTests : IDisposable
{
	private const string Source = @"package shapes;

import java.util.List;

interface Named extends Comparable<Named> {
	String getName(); // a comment with { and ;
	int size(@Deprecated final int scale);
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

	// the table is one for the program: other tests find it empty
	public void Dispose() => SymbolTable.Current.Reset();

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
		Assert.True(table.TryFindType("Shape", 0, out TypeSymbol shape) && shape.FullName == "shapes.Shape" && shape.IsAbstract);
		Assert.True(table.FindType("shapes.Shape.Edge").IsInnerClass);
		Assert.False(table.FindType("shapes.Shape.Part").IsInnerClass);

		var baseTypes = new HashSet<BaseTypeReference>();
		table.RegisterType("shapes.Shape", 0, baseTypes);
		Assert.Equal("shapes.Base", table.FindBaseType("shapes.Shape", 0).QualifiedName);
		Assert.Contains(baseTypes, reference => reference.QualifiedName == "shapes.Named");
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

		Assert.Equal(new[] { "getName", "size", "describe" }, table.GetMembers("Named").ConvertAll(member => member.Name));
		Assert.DoesNotContain(table.GetMembers("shapes.Shape"), member => member.Name == "sides");
		List<MemberSymbol> missing = table.GetUnimplementedAbstractMembers();
		Assert.Equal(new[] { "size" }, missing.ConvertAll(member => member.Name));
		Assert.Equal("scale", missing[0].Parameters[0].Name);

		Assert.True(table.TryFindImplementingInterface("Named", 0, "getName", 0, "", "", out string declaringType, false));
		Assert.Equal("shapes.Named", declaringType);
		Assert.False(table.TryFindImplementingInterface("Named", 0, "getName", 1, "", "", out _, false));
		Assert.True(table.IsVoidMethodCall("draw(1, 2)"));
		Assert.True(table.IsVoidMethodCall("draw(count)"));
		Assert.False(table.IsVoidMethodCall("getName()"));

		List<MemberSymbol> fields = table.CurrentTypeInfo.Members.FindAll(member => member.Kind != MemberKind.Method);
		Assert.Equal(new[] { "LABEL", "sides", "corners", "tags" }, fields.ConvertAll(field => field.Name));
		Assert.Equal(new[] { true, true, true, false }, fields.ConvertAll(field => field.IsPrivate));
		Assert.True(table.BaseTypeHasMethod("shapes.Base", "draw"));
		Assert.False(table.BaseTypeHasMethod("shapes.Base", "getName"));
		MemberSymbol inherited = table.CurrentTypeInfo.BaseClassMembers.Find(member => member.Name == "draw");
		Assert.Equal(1, inherited.ParameterCount);
		table.ParseCall("public void draw(final int y) {", "draw", "shapes.Shape", out int count, out _, out _, out List<ArgumentInfo> arguments);
		Assert.True(count == 1 && table.ParametersMatch(arguments, inherited.Parameters));
		table.ParseCall("public void draw(long y) {", "draw", "shapes.Shape", out _, out _, out _, out arguments);
		Assert.False(table.ParametersMatch(arguments, inherited.Parameters));
		table.ParseCall("void log(String format, Map<K, V>[] maps, Object... args)", "log", "shapes.Shape", out count, out int fixedCount, out bool hasParamArray, out arguments);
		Assert.Equal((3, 2, true, "[]", "K, V"), (count, fixedCount, hasParamArray, arguments[2].ArraySuffix, arguments[1].GenericArguments));
		Assert.True(table.CurrentTypeInfo.BaseClassMembers.Find(member => member.Name == "hidden").IsPrivate);
	}

	[Fact]
	public void IsClassFileIsTrueOnlyForBareStatements()
	{
		Assert.True(extraPartExtraction.IsClassFile("int total = 0;\nfor (int i = 0; i < 3; i++) {\n\ttotal += i;\n}\nSystem.out.println(total);"));
		Assert.False(extraPartExtraction.IsClassFile("public class A {\n\tint x;\n}"));
		Assert.False(extraPartExtraction.IsClassFile("void run() {\n\tSystem.out.println(1);\n}"));
		Assert.False(extraPartExtraction.IsClassFile("private static int count = 0;"));
	}

	[Fact]
	public void DeclarationPartsEnumsAndFormatsAreRead()
	{
		RunPasses("enum Color { RED(1) { int shade() { return 2; } }, GREEN; Color(int v) { } }", "Color.java");

		Assert.True(extraPartExtraction.IsEnumVariableName("Color.GREEN"));
		Assert.True(extraPartExtraction.IsEnumVariableName("Color"));
		Assert.False(extraPartExtraction.IsEnumVariableName("Color.shade"));
		SymbolTable.Current.Reset();
		Assert.False(extraPartExtraction.IsEnumVariableName("Color"));
		Assert.Equal("public static", extraPartExtraction.Copyright_LorriVik_g1751("@Override public static <T> Map<K, V> find(int a) {"));
		Assert.Equal("Map<K, V>", extraPartExtraction._g1733("@Override public static <T> Map<K, V> find(int a) {", out string rest));
		Assert.Equal("find(int a) {", rest);
		extraPartExtraction.Copyright_LorriVik_g1761("public List<String>[] names(int a)", out string name, out string returnType, out bool isArray);
		Assert.Equal(("names", "List<String>", true), (name, returnType, isArray));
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
