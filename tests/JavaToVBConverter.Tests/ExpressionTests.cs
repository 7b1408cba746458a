using System;
using JavaToVBConverter;
using Xunit;

// Java expressions (casts, instanceof, lambdas, streams) in VB, through the conversion's path.
public class ExpressionTests : IDisposable
{
	public ExpressionTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	private static string ConvertMethod(string parameters, string body) =>
		Converter.Convert("class C\r\n{\r\n\tString f(" + parameters + ")\r\n\t{\r\n\t\t" + body + "\r\n\t}\r\n}", false, "");

	[Fact]
	public void ParenthesizedCastIsQualifiedWithoutParentheses()
	{
		string vb = ConvertMethod("Object o", "return ((String) o).substring(1);");

		Assert.Contains("Return DirectCast(o, String).Substring(1)", vb);
	}

	[Fact]
	public void InstanceOfBecomesTypeOfIsAndOnlyAPatternVariableGetsANote()
	{
		string vb = ConvertMethod("Object o", "if (o instanceof String)\r\n\t\t{\r\n\t\t\treturn \"\";\r\n\t\t}\r\n\t\treturn null;");
		string pattern = ConvertMethod("Object o", "while (o instanceof String s)\r\n\t\t{\r\n\t\t\treturn s;\r\n\t\t}\r\n\t\treturn null;");

		Assert.Contains("If TypeOf o Is String Then", vb);
		Assert.DoesNotContain("pattern variable", vb);
		Assert.Contains("'instanceof' pattern variable could not be converted", pattern);
	}

	[Fact]
	public void StreamCallsWithLambdasBecomeLinqCallsWithVBLambdas()
	{
		string vb = ConvertMethod("List<String> items, Function<String, String> mapper", "return items.stream().map(mapper).filter(s -> !s.isEmpty()).collect(Collectors.toList());");

		Assert.Contains("Return items.Select(mapper).Where(Function(s) Not s.isEmpty()).ToList()", vb);
	}

	[Fact]
	public void CollectionInterfaceMethodsImplementTheirDotNetInterface()
	{
		string vb = Converter.Convert("class Bag<T> implements Iterable<T>, Comparable<Bag<T>>\r\n{\r\n\tprivate List<T> items = new ArrayList<T>();\r\n\r\n\t@Override\r\n\tpublic Iterator<T> iterator()\r\n\t{\r\n\t\treturn items.iterator();\r\n\t}\r\n\r\n\tpublic int compareTo(Bag<T> other)\r\n\t{\r\n\t\treturn 0;\r\n\t}\r\n}", false, "");

		Assert.Contains("Function GetEnumerator() As IEnumerator(Of T) Implements IEnumerable(Of T).GetEnumerator", vb);
		Assert.Contains("Function CompareTo(ByVal other As Bag(Of T)) As Integer Implements IComparable(Of Bag(Of T)).CompareTo", vb);
	}

	[Fact]
	public void ALambdaAssignedToAComparatorIsWrappedWhole()
	{
		string vb = ConvertMethod("", "Comparator<String> c = (a, b) -> a.compareTo(b);\r\n\t\treturn null;");

		Assert.Contains("Dim c As IComparer(Of String) = Comparer(Of String).Create(Function(a, b) a.CompareTo(b))", vb);
	}

	[Fact]
	public void ACastsMemberIsConvertedBeforeTheOperators()
	{
		string vb = ConvertMethod("Object o", "boolean b = ((String) o).isEmpty();\r\n\t\treturn null;");

		Assert.Contains("Dim b As Boolean = DirectCast(o, String).Length = 0", vb);
	}

	[Fact]
	public void ALambdaCallingAVoidLibraryMethodIsASub()
	{
		string vb = ConvertMethod("", "Runnable r = () -> System.out.println(\"hi\");\r\n\t\tSupplier<Integer> m = () -> Math.max(1, 2);\r\n\t\treturn null;");

		Assert.Contains("= Sub() Console.WriteLine(\"hi\")", vb);
		Assert.Contains("= Function() Math.Max(1, 2)", vb);
	}

	[Fact]
	public void CollectionRemoveReturningBooleanImplementsICollectionRemove()
	{
		string vb = Converter.Convert("class Bag<E> implements Collection<E>\r\n{\r\n\tpublic boolean remove(Object o)\r\n\t{\r\n\t\treturn false;\r\n\t}\r\n}", false, "");

		Assert.Contains("Function Remove(ByVal o As Object) As Boolean Implements ICollection(Of E).Remove", vb);
	}
}
