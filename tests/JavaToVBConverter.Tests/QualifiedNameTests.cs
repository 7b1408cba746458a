using System;
using System.IO;
using System.Linq;
using JavaToVBConverter;
using Xunit;

// Whole-file conversions through the Convert command's path: qualified .NET names, String concatenation, case blocks.
public class QualifiedNameTests : IDisposable
{
	private readonly string _userFolder = TorbeLio._g2949;

	public QualifiedNameTests()
	{
		TorbeLio._g2949 = Path.Combine(Path.GetTempPath(), "qualified-name-tests-" + Guid.NewGuid().ToString("N"));
		Form1.ConvertSynchronously = true;
	}

	public void Dispose()
	{
		Form1.ConvertSynchronously = false;
		if (Directory.Exists(TorbeLio._g2949))
			Directory.Delete(TorbeLio._g2949, true);
		TorbeLio._g2949 = _userFolder;
	}

	// the converted lines, without their indentation
	private static string[] Convert(string source) =>
		Converter.Convert(source.Replace("\n", "\r\n"), false, "").Replace("\r\n", "\n").Split('\n').Select(line => line.Trim()).ToArray();

	[Fact]
	public void WithTheMinimizeOptionNetTypesAreShortenedUnderTheImportsTheFileGets()
	{
		Options._g2038._g2050 = true; // "Add Imports statements to minimize namespace references" (off by default)
		string[] lines = Convert(@"import java.util.*;
import java.io.*;

class Q
{
	void run() throws IOException
	{
		UUID id = UUID.randomUUID();
		throw new IOException(""x"");
	}
}");
		Assert.Contains("Imports System", lines);
		Assert.Contains("Imports System.IO", lines);
		Assert.Contains("Dim id As Guid = Guid.NewGuid()", lines);
		Assert.Contains("Throw New IOException(\"x\")", lines);
	}

	[Fact]
	public void PlusAfterAStringConcatenatesLeftToRight()
	{
		string[] lines = Convert(@"class Q
{
	String log = """";

	void run(int n, int m)
	{
		log += n;
		String s = ""a"" + n + m;
		int k = n + m + 1;
	}
}");
		Assert.Contains("log &= n", lines);
		Assert.Contains("Dim s As String = \"a\" & n & m", lines);
		Assert.Contains("Dim k As Integer = n + m + 1", lines);
	}

	[Fact]
	public void ABracedCaseBodyEndsItsCaseByItsLastStatement()
	{
		string[] lines = Convert(@"class Q
{
	void run(int n)
	{
		switch (n)
		{
			case 1:
			{
				n = 5;
				break;
			}
			case 2:
			{
				n = 6;
			}
			case 3:
				n = 7;
				break;
		}
	}
}");
		int todo = Array.FindIndex(lines, line => line.StartsWith("'TODO TASK: VB does not allow fall-through"));
		Assert.Equal("Case 3", lines[todo + 1]);
		Assert.Single(lines, line => line.StartsWith("'TODO TASK: VB does not allow fall-through"));
	}
}
