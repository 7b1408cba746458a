using System;
using System.Linq;
using JavaToVBConverter;
using Xunit;

// Anonymous classes of Java library types, which stage 1 has already given their .NET names.
public class LibraryAnonymousClassTests : IDisposable
{
	public LibraryAnonymousClassTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	// the converted lines, without their indentation
	private static string[] Convert(string source) =>
		Converter.Convert(source.Replace("\n", "\r\n"), false, "").Replace("\r\n", "\n").Split('\n').Select(line => line.Trim()).ToArray();

	[Fact]
	public void TheClassIsNamedAfterTheShortNameOfTheType()
	{
		string[] lines = Convert(@"class A
{
	void f(java.util.List<String> l)
	{
		java.util.Collections.sort(l, new java.util.Comparator<String>()
		{
			public int compare(String x, String y)
			{
				return x.length() - y.length();
			}
		});
	}
}");
		Assert.Contains("l.Sort(New IComparerAnonymousInnerClass(Me))", lines);
		Assert.Contains("Private Class IComparerAnonymousInnerClass", lines);
		Assert.Contains("Public Sub New(ByVal outerInstance As A)", lines);
	}

	[Fact]
	public void ADotNetInterfaceIsImplementedNotInherited()
	{
		string[] lines = Convert(@"class A
{
	Iterable<String> f()
	{
		return new Iterable<String>()
		{
			public java.util.Iterator<String> iterator()
			{
				return null;
			}
		};
	}
}");
		Assert.Contains("Implements IEnumerable(Of String)", lines);
		Assert.Contains("Public Function GetEnumerator() As IEnumerator(Of String) Implements IEnumerable(Of String).GetEnumerator", lines);
		Assert.DoesNotContain(lines, line => line.StartsWith("Inherits"));
	}

	[Fact]
	public void TheMembersOfADotNetInterfaceImplementItsMembers()
	{
		string[] lines = Convert(@"class A
{
	void f(java.util.List<String> l)
	{
		java.util.Collections.sort(l, new java.util.Comparator<String>()
		{
			@Override
			public int compare(String x, String y)
			{
				return 0;
			}
		});
	}
}");
		Assert.Contains("Public Function Compare(ByVal x As String, ByVal y As String) As Integer Implements IComparer(Of String).Compare", lines);
	}

	[Fact]
	public void ATypeThatIsADelegateInDotNetTakesTheLambdaForm()
	{
		string[] lines = Convert(@"class A
{
	int n;
	void f()
	{
		Runnable q = new Runnable()
		{
			public void run()
			{
				go(n);
			}
		};
		Thread t = new Thread(new Runnable()
		{
			public void run()
			{
				go(1);
			}
		});
	}
}");
		Assert.Contains("Dim q As ThreadStart = Sub()", lines);
		Assert.Contains("go(n)", lines);
		Assert.Contains("Dim t As New Thread(Sub()", lines);
		Assert.Contains("End Sub)", lines);
		Assert.DoesNotContain(lines, line => line.Contains("AnonymousInnerClass"));
	}

	[Fact]
	public void AConversionForgetsTheMembersOfTheClassesOfEarlierConversions()
	{
		const string source = @"class A
{
	void f(java.util.List<String> l)
	{
		java.util.Collections.sort(l, new java.util.Comparator<String>()
		{
			public int compare(String x, String y)
			{
				return 0;
			}
		});
	}
}";
		Convert(source);
		string[] lines = Convert(source);
		Assert.Contains("Private ReadOnly outerInstance As A", lines);
	}

	[Fact]
	public void ABlockLambdaThatReturnsAValueIsAFunction()
	{
		string[] lines = Convert(@"class A
{
	void f()
	{
		java.util.function.Supplier<String> s = new java.util.function.Supplier<String>()
		{
			public String get()
			{
				return ""a"";
			}
		};
		java.util.function.Consumer<String> c = (String v) ->
		{
			if (v == null)
				return;
			go(v);
		};
	}
}");
		Assert.Contains("Dim s As System.Func(Of String) = Function()", lines);
		Assert.Contains("End Function", lines);
		Assert.Contains(lines, line => line.StartsWith("Dim c As System.Action(Of String) = Sub("));
	}
}
