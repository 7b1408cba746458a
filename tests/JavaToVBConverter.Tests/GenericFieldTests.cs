using System;
using JavaToVBConverter;
using Xunit;

// Fields whose type has nested type arguments, diamonds, and Allman-style do-while, through the conversion's path.
public class GenericFieldTests : IDisposable
{
	public GenericFieldTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string Convert(string java) => Converter.Convert(java.Replace("\n", "\r\n"), false, "").Replace("\t", "    ");

	[Fact]
	public void FieldWithNestedTypeArgumentsIsAFieldDeclaration()
	{
		string vb = Convert("class B<T>\n{\n    protected Map<String, List<T>> groups;\n    int f(int a) { return a; }\n}");

		Assert.Contains("Protected Friend groups As IDictionary(Of String, IList(Of T))\r\n", vb);
		Assert.Contains("Friend Overridable Function f(ByVal a As Integer) As Integer\r\n", vb);
	}

	[Fact]
	public void DiamondTakesNestedTypeArgumentsFromTheDeclaredType()
	{
		string vb = Convert("class B<T>\n{\n    protected Map<String, List<T>> groups = new TreeMap<>();\n}");

		Assert.Contains("Protected Friend groups As IDictionary(Of String, IList(Of T)) = New SortedDictionary(Of String, IList(Of T))()\r\n", vb);
	}

	[Fact]
	public void AllmanDoWhileEndsWithLoopWhile()
	{
		string vb = Convert("class D\n{\n    void f(int k)\n    {\n        do\n        {\n            k += 2;\n        }\n        while (k < 10);\n        k = 0;\n    }\n}");

		Assert.Contains("        Do\r\n            k += 2\r\n        Loop While k < 10\r\n        k = 0\r\n    End Sub\r\n", vb);
	}

	[Fact]
	public void SuperWildcardInAParameterGetsTheSuperConstraintNote()
	{
		string vb = Convert("abstract class B<T>\n{\n    public <R> List<R> mapAll(Function<? super T, ? extends R> f)\n    {\n        return null;\n    }\n}");

		Assert.Contains("'TODO TASK: There is no VB equivalent to the Java 'super' constraint:\r\n", vb);
		Assert.Contains("(ByVal f As System.Func(Of T1, T2)) As IList(Of R)\r\n", vb);
	}

	[Fact]
	public void WildcardParameterTypeParametersTakeOnlyTheirOwnBound()
	{
		string vb = Convert("class C\n{\n    void f(Map<?, ? extends Number> m)\n    {\n    }\n}");

		Assert.Contains("Sub f(Of T1, T2 As Number)(ByVal m As IDictionary(Of T1, T2))\r\n", vb);
	}

	[Fact]
	public void WildcardParameterKeepsItsConcreteTypeArgumentsAndNestedBounds()
	{
		string vb = Convert("class C\n{\n    void f(Map<String, ? extends List<Integer>> m)\n    {\n    }\n    void g(Map<String, List<? extends Number>> m)\n    {\n    }\n}");

		Assert.Contains("Sub f(Of T1 As IList(Of Integer))(ByVal m As IDictionary(Of String, T1))\r\n", vb);
		Assert.Contains("Sub g(Of T1 As Number)(ByVal m As IDictionary(Of String, IList(Of T1)))\r\n", vb);
	}
}
