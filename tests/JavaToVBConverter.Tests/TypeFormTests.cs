using UnsupportedCommentsPass = ConversionPass;
using System;
using JavaToVBConverter;
using Xunit;

// Which VB form a Java type takes: delegate or interface, enum or class, and the generic header it keeps.
public class TypeFormTests : IDisposable
{
	private const string Source = @"
@FunctionalInterface
interface Fn { void run(); }
interface Plain { void run(); }

enum Simple { A, B }
enum Level { LOW, HIGH; boolean isHigh() { return this == HIGH; } }
enum Planet { MERCURY(1.0), VENUS(2.0); private final double mass; Planet(double mass) { this.mass = mass; } }
enum Op {
	PLUS { int apply(int a, int b) { return a + b; } };
	abstract int apply(int a, int b);
	static { System.out.println(); }
}
";

	public void Dispose() => SymbolTable.Current.Reset();

	private static void RunPasses()
	{
		foreach (UnsupportedCommentsPass pass in new[] { UnsupportedCommentsPass.TypesAndStaticMembers, UnsupportedCommentsPass.BaseClasses, UnsupportedCommentsPass.Members, UnsupportedCommentsPass.BaseInterfaceMembers, UnsupportedCommentsPass.BaseClassMembers })
			extraPartExtraction.HandleUnsupportedComments(Source, pass, false, "Types.java", "");
	}

	[Fact]
	public void OnlyAnAnnotatedFunctionalInterfaceIsADelegate()
	{
		RunPasses();
		Assert.True(LineAnalysis.IsFunctionalInterface("Fn", out string method, out _, out _));
		Assert.Equal("run", method);
		Assert.False(LineAnalysis.IsFunctionalInterface("Plain", out _, out _, out _));
		// an interface method header is no constructor, an access word before a type name is
		Assert.False(ExpressionRules.LooksLikeConstructor("void Run()"));
		Assert.True(ExpressionRules.LooksLikeConstructor("Public Foo()"));
	}

	[Fact]
	public void EnumsWithMembersOrConstantBodiesAreClassLike()
	{
		RunPasses();
		SymbolTable table = SymbolTable.Current;
		Assert.False(table.Copyright_LorriVik_g3856("Simple"));
		Assert.True(table.Copyright_LorriVik_g3856("Level"));
		Assert.True(table.Copyright_LorriVik_g3856("Planet", out bool isAbstract, out bool hasStaticInitializer));
		Assert.False(isAbstract || hasStaticInitializer);
		Assert.True(table.Copyright_LorriVik_g3856("Op", out isAbstract, out hasStaticInitializer));
		Assert.True(isAbstract && hasStaticInitializer);
	}

	[Fact]
	public void IntersectionBoundsStayInsideTheTypeParameterList()
	{
		const string header = "class Foo4<T1 extends aa & bb, T2> extends foobase";
		Assert.Equal(header.IndexOf("> "), Brackets.FindClosingAngle(header, header.IndexOf('<')));
		Assert.True(Brackets.IsInsidePair(header, header.IndexOf("extends"), BracketType.Angle));
		Assert.Equal(-1, Brackets.FindClosingAngle("if (a < b && c > d)", 6));
	}
}
