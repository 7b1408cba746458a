using System.Collections.Generic;

/// <summary>
/// Type parameter and type argument lists, in Java ("&lt;T extends A&gt;") or VB ("(Of T As A)") form.
/// </summary>
internal static class GenericParameters
{
	/// <summary>The type parameters of the type declared on a header line, with their constraints.</summary>
	public static void Parse(string headerLine, out List<string> names, out Dictionary<string, List<string>> constraints)
	{
		names = new List<string>();
		constraints = new Dictionary<string, List<string>>();

		var nameIndex = -1;
		foreach (var keyword in new[] {JavaKeywords.Class, JavaKeywords.Interface, "enum"})
		{
			nameIndex = LineText.IndexOfWord(headerLine, keyword, 0, true);
			if (nameIndex > -1)
			{
				nameIndex += keyword.Length;
				break;
			}
		}
		if (nameIndex == -1)
			return;
		while (nameIndex < headerLine.Length && headerLine[nameIndex] == ' ')
			nameIndex++;
		while (nameIndex < headerLine.Length && (char.IsLetterOrDigit(headerLine[nameIndex]) || headerLine[nameIndex] == '_' || headerLine[nameIndex] == '$'))
			nameIndex++;
		var rest = headerLine.Substring(nameIndex).TrimStart();
		if (!rest.StartsWith("<") && !rest.StartsWith("(Of "))
			return;

		foreach (var parameter in ParseArguments(rest))
		{
			var text = parameter.Trim();
			var boundIndex = text.IndexOf(' ');
			var name = boundIndex == -1 ? text : text.Substring(0, boundIndex);
			names.Add(name);
			if (boundIndex == -1)
				continue;
			var bound = text.Substring(boundIndex).Trim();
			foreach (var keyword in new[] {"extends ", "As "})
			{
				if (bound.StartsWith(keyword))
					bound = bound.Substring(keyword.Length).Trim();
			}
			bound = bound.Trim('{', '}');
			var bounds = new List<string>();
			foreach (var part in bound.Split('&'))
			{
				foreach (var item in LineText.SplitOutsideBrackets(part, ',', false))
				{
					if (item.Trim().Length > 0)
						bounds.Add(item.Trim());
				}
			}
			constraints[name] = bounds;
		}
	}

	/// <summary>The top-level items of a leading "&lt;...&gt;" or "(Of ...)" list.</summary>
	public static List<string> ParseArguments(string genericText)
	{
		var arguments = new List<string>();
		genericText = (genericText ?? "").Trim();
		string inner;
		if (genericText.StartsWith("<"))
		{
			var end = Brackets.FindClosingAngle(genericText, 0);
			if (end == -1)
				return arguments;
			inner = genericText.Substring(1, end - 1);
		}
		else if (genericText.StartsWith("(Of "))
		{
			var end = Parentheses.FindClosing(genericText, 0);
			if (end == -1)
				return arguments;
			inner = genericText.Substring("(Of ".Length, end - "(Of ".Length);
		}
		else
			return arguments;

		foreach (var argument in Brackets.SplitOutside(inner, ',', false))
			arguments.Add(argument.Trim());
		return arguments;
	}

	/// <summary>"(Of T, U)" for the names; "" for none.</summary>
	public static string Format(List<string> names) => names == null || names.Count == 0 ? "" : "(Of " + string.Join(", ", names) + ")";

	/// <summary>"String, Integer" -> "(Of String, Integer)"; "" for none.</summary>
	public static string FormatArguments(string arguments) => arguments.Trim().Length == 0 ? "" : "(Of " + arguments.Trim() + ")";
}
