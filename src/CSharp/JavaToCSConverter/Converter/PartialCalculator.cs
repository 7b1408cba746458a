/*
 * Holds a method's body, class name, comments and path start offset, and collects the invocations
 * found in that method as a set of unique string keys.
 */
using System;
using System.Collections.Generic;

internal class MethodProperties
{
	private readonly string Body;
	public List<string> Comments { get; private set; }
	public string Class { get; private set; }
	public int StartOfPath { get; private set; }

	public MethodProperties(String body, string @class, List<string> comments, int startOfPath)
	{
		Body = body;
		Class = @class;
		Comments = comments;
		StartOfPath = startOfPath;
	}

	public void AddMethod(String invocation, int invocationPos, string variable, string type)
	{
		// The key concatenates its parts, so ("run", 5, "x", "Foo") gives "run5xFoo".
		String persistent = invocation + invocationPos + variable + type;
		if (!Methods.Contains(persistent))
		{
			Methods.Add(persistent);
		}
	}
	/// <summary>
	/// The auto-property initializer creates the set before the constructor body runs, so AddMethod
	/// can be called on any instance.
	/// </summary>
	public HashSet<string> Methods { get; private set; } = new HashSet<string>();
}
