using System;
using System.Linq;
using JavaToVBConverter;
using Xunit;

// Anonymous classes through the Convert command's path: a functional interface's becomes a lambda, the others become nested classes.
public class AnonymousClassTests : IDisposable
{
	public AnonymousClassTests() => Form1.ConvertSynchronously = true;

	public void Dispose() => Form1.ConvertSynchronously = false;

	// the converted lines, without their indentation
	private static string[] Convert(string source) =>
		Converter.Convert(source.Replace("\n", "\r\n"), false, "").Replace("\r\n", "\n").Split('\n').Select(line => line.Trim()).ToArray();

	[Fact]
	public void AnonymousClassesBecomeLambdasOrNestedClassesThatTakeTheirBodies()
	{
		string[] lines = Convert(@"@FunctionalInterface
public interface Functional
{
	void method();
}

public interface Listener
{
	void fired(int code);
	void closed();
}

public abstract class Task
{
	public abstract void run();
}

public class Window
{
	private int count;

	private void Setup(Button b, int code)
	{
		Functional f = new Functional()
		{
			public void method()
			{
				count = 1;
			}
		};
		b.register(new Listener()
		{
			private int total = 5;

			public void fired(int code)
			{
				count = code + total;
			}
			public void closed()
			{
				count = 0;
			}
		}, 3);
		Task t = new Task()
		{
			public void run()
			{
				count = 2;
			}
		};
	}
}");
		string text = string.Join("\n", lines);

		Assert.Contains("Dim f As Functional = Sub()\ncount = 1\nEnd Sub\nb.register(New ListenerAnonymousInnerClass(Me), 3)\n" +
		                "Dim t As Task = New TaskAnonymousInnerClass(Me)\nEnd Sub", text);
		Assert.Contains("Me.outerInstance = outerInstance\ntotal = 5\nEnd Sub", text);
		Assert.Contains("Public Sub fired(ByVal code As Integer) Implements Listener.fired\nouterInstance.count = code + total", text);
		Assert.Contains("Inherits Task", text);
		Assert.Contains("Public Overrides Sub run()", text);
		Assert.Equal("End Class", lines.Last(line => line.Length > 0));
	}

	[Fact]
	public void AMethodsParametersEndWithIt()
	{
		string[] lines = Convert(@"public class Foo
{
	private void First(int i)
	{
	}

	private void Second(boolean b)
	{
		if (b)
		{
			int i = 0;
		}
	}
}");

		Assert.Contains("Dim i As Integer = 0", lines);
	}

	[Fact]
	public void AFieldOrLocalAfterAComparisonIsReachedFromTheNestedClass()
	{
		string[] lines = Convert(@"public class Outer
{
	interface Check
	{
		boolean test(int a);
		String name();
	}
	private int limit = 5;
	Check make(int max)
	{
		return new Check()
		{
			public boolean test(int a)
			{
				return a > limit && a > max;
			}
			public String name()
			{
				return ""c"";
			}
		};
	}
}");

		Assert.Contains("Return New CheckAnonymousInnerClass(Me, max)", lines);
		Assert.Contains("Return a > outerInstance.limit AndAlso a > max", lines);
	}
}
