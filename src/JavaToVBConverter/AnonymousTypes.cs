using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Java constructs around types and members with no direct VB form: inner class instances, annotations,
/// initializer blocks, anonymous classes of functional interfaces, method references, assert.
/// </summary>
internal static class AnonymousTypes
{
	public const string OuterInstanceName = "outerInstance";

	private const string PreservedCommentMarker = "Tangible multiline preserve";

	private static readonly Regex ArrayDeclarator = new(@"(\b[\w.]+(?:<[^;=()]*>|\(Of [^;=]*\))?)((?:\s*\[\s*\])*)\s+(\w+)((?:\s*\[\s*\])*)(?=\s*(?:[=;,()]|$))");

	private static readonly Dictionary<string, string> KnownAnnotations = new()
	{
		{"Deprecated", "System.Obsolete"}, {"SuppressWarnings", ""}, {"FunctionalInterface", ""}, {"SafeVarargs", ""}
	};

	/// <summary>
	/// A line of annotations only takes the declaration that follows it (so the annotations become its attributes and
	/// leave no line of their own); C-style or spaced array declarators ("int a[]", "int [] a") become Java's usual form ("int[] a").
	/// </summary>
	public static void PrepareLine(ref string line, List<string> lines, int index)
	{
		if (IsAnnotationLine(line))
		{
			var next = LineParsing.NextNonEmptyLine(lines, index + 1);
			if (next > -1)
			{
				line = line.TrimEnd() + " " + lines[next].Trim();
				lines[next] = "ignore";
			}
		}
		if (line.IndexOf('[') == -1)
			return;
		var text = line;
		line = ArrayDeclarator.Replace(text, m => m.Groups[2].Length + m.Groups[4].Length == 0 || LineText.IsInsideString(text, m.Index) ? m.Value : m.Groups[1].Value + (m.Groups[2].Value + m.Groups[4].Value).Replace(" ", "") + " " + m.Groups[3].Value);
	}

	// annotations ("@Name" or "@Name(...)") and nothing else; not an annotation type declaration
	private static bool IsAnnotationLine(string line)
	{
		var text = line.Trim();
		if (!text.StartsWith("@") || text.StartsWith("@interface"))
			return false;
		while (text.StartsWith("@"))
		{
			var end = AnnotationEnd(text, out _, out _);
			if (end == -1)
				return false;
			text = text.Substring(end).TrimStart();
		}
		return text.Length == 0;
	}

	// The end of the annotation ("@Name" or "@Name(...)") that text starts with, its name and its arguments; -1 if its parentheses do not close.
	private static int AnnotationEnd(string text, out string name, out string arguments)
	{
		var end = 1;
		while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_' || text[end] == '.'))
			end++;
		name = text.Substring(1, end - 1);
		arguments = "";
		if (end < text.Length && text[end] == '(')
		{
			var close = Parentheses.FindClosing(text, end);
			if (close == -1)
				return -1;
			arguments = text.Substring(end, close - end + 1);
			end = close + 1;
		}
		return end;
	}

	/// <summary>
	/// Leading annotations of a line: @Override sets the flag, annotation types are reported, the others become VB attributes.
	/// </summary>
	public static void ProcessAnnotations(ref string line, bool isNestedPass, bool insideEnum, out string attributes, out bool hasOverride, out bool isAnnotationDefinition,
	                                      out bool onlyAnnotations)
	{
		attributes = "";
		hasOverride = false;
		isAnnotationDefinition = false;
		onlyAnnotations = false;

		var indentation = LineText.GetIndentation(line);
		var text = line.TrimStart();
		if (!text.StartsWith("@"))
			return;
		if (text.StartsWith("@interface") || LineText.IndexOfWord(text, "@interface", 0, true) > -1)
		{
			isAnnotationDefinition = true;
			return;
		}

		var attributeList = new List<string>();
		while (text.StartsWith("@"))
		{
			var end = AnnotationEnd(text, out var name, out var arguments);
			if (end == -1)
				break;
			text = text.Substring(end).TrimStart();

			if (name == "Override")
				hasOverride = true;
			else if (KnownAnnotations.TryGetValue(name, out var attributeName))
			{
				if (attributeName.Length > 0)
					attributeList.Add(attributeName + arguments);
			}
			else
			{
				attributeList.Add(name + arguments.Replace("=", ":="));
				if (!isNestedPass)
					ConversionNotes.Add(NoteKind.MostJavaAnnotationsWillNotHaveDirectEquivalents_JavaToDotNet);
			}
		}

		if (attributeList.Count > 0)
			attributes = "<" + string.Join(", ", attributeList) + ">";
		onlyAnnotations = text.Length == 0;
		line = indentation + text;
	}

	/// <summary>
	/// A static initializer block becomes a shared constructor of the current type: the line is rewritten as that
	/// constructor's header and read again. Without a current type it is commented out.
	/// </summary>
	public static bool HandleInitializerBlock(ref string line, List<string> lines, ref int index, out bool isInitializerBlock)
	{
		isInitializerBlock = false;
		var text = line.Trim();
		if (text != JavaKeywords.Static && text.Replace(" ", "") != JavaKeywords.Static + "{")
			return false;

		var typeName = TypeContext.Current.GetName();
		if (typeName.Length == 0)
		{
			ConversionNotes.Add(ConversionStatus.StaticInitializerButNoClass);
			BlockHelper.CommentOut(ref line, lines, index);
			isInitializerBlock = true;
			return false;
		}

		var indentation = LineText.GetIndentation(lines[index]);
		lines[index] = indentation + JavaKeywords.Static + " " + typeName + "()";
		if (text.EndsWith("{"))
			lines.Insert(index + 1, indentation + "{");
		index--;
		return true;
	}

	/// <summary>A class-level initializer block of an anonymous class becomes its constructor; the line is read again.</summary>
	public static void ConvertAnonymousBody(List<string> lines, int index) =>
		lines.Insert(index, LineText.GetIndentation(lines[index]) + "public " + TypeContext.Current.GetName() + "()");

	/// <summary>
	/// Takes an instance initializer block out of the lines (its statements run from InitializeInstanceFields).
	/// </summary>
	public static void ConvertLocalTypeBody(List<string> lines, int index, List<string> bodyLines)
	{
		var end = BlockHelper.FindBlockEnd(lines, index);
		if (end == -1)
			return;
		for (var i = index; i <= end; i++)
		{
			var text = lines[i].Trim();
			if (!(i == index && text == "{") && !(i == end && text == "}") && text.Length > 0 && text != "ignore")
			{
				bodyLines.Add(text);
				_g2028._g2034(text);
			}
		}
		lines.RemoveRange(index, end - index + 1);
	}

	/// <summary>
	/// An anonymous class of a functional interface becomes a block lambda: its single method's header goes, its body stays.
	/// The parameter list of that method is returned.
	/// </summary>
	public static bool TryGetLambdaParameters(List<string> lines, int classOpenLine, int classCloseLine, out string parameters) =>
		TryGetLambdaParameters(lines, classOpenLine, classCloseLine, "", out parameters);

	/// <summary>As above; closingText goes after the lambda's closing brace (before what followed the class).</summary>
	public static bool TryGetLambdaParameters(List<string> lines, int classOpenLine, int classCloseLine, string closingText, out string parameters)
	{
		parameters = "";
		if (classOpenLine < 0 || classCloseLine <= classOpenLine || classCloseLine >= lines.Count)
			return false;

		var headerIndex = LineParsing.NextNonEmptyLine(lines, classOpenLine + 1);
		while (headerIndex > -1 && headerIndex < classCloseLine && lines[headerIndex].TrimStart().StartsWith("@"))
			headerIndex = LineParsing.NextNonEmptyLine(lines, headerIndex + 1);
		if (headerIndex == -1 || headerIndex >= classCloseLine)
			return false;

		var header = lines[headerIndex];
		var openParen = header.IndexOf('(');
		var closeParen = openParen == -1 ? -1 : Parentheses.FindClosing(header, openParen);
		var bodyOpen = LineParsing.NextNonEmptyLine(lines, headerIndex + 1);
		if (closeParen == -1 || bodyOpen == -1 || !lines[bodyOpen].TrimStart().StartsWith("{"))
			return false;
		var bodyClose = BlockHelper.FindBlockEnd(lines, bodyOpen);
		if (bodyClose == -1 || LineParsing.NextNonEmptyLine(lines, bodyClose + 1) != classCloseLine)
			return false;

		parameters = header.Substring(openParen + 1, closeParen - openParen - 1).Trim();

		for (var i = classOpenLine + 1; i <= headerIndex; i++)
			lines[i] = "ignore";
		// the method's level goes with its header: the body stands where a block lambda's would
		var removedIndentation = LineText.GetIndentation(lines[bodyOpen]).Length - LineText.GetIndentation(lines[classOpenLine]).Length;
		for (var i = bodyOpen; i <= bodyClose; i++)
		{
			if (lines[i] != "ignore")
				lines[i] = LineText.RemoveIndentation(lines[i], removedIndentation);
		}
		var closeLine = lines[classCloseLine];
		var afterClassBrace = closeLine.Substring(closeLine.IndexOf('}') + 1);
		lines[bodyClose] = lines[bodyClose].TrimEnd() + closingText + afterClassBrace;
		lines[classCloseLine] = "ignore";
		if (lines[classOpenLine].Trim() == "{")
			lines[classOpenLine] = "ignore";
		return true;
	}

	/// <summary>"assert condition : message" -> Debug.Assert(condition, message).</summary>
	public static void ConvertAssert(ref string line)
	{
		var indentation = LineText.GetIndentation(line);
		var text = line.Trim().TrimEnd(';').Trim().Substring(JavaKeywords.Assert.Length).Trim();
		var parts = LineText.SplitOutsideBrackets(text, ':', false);
		text = parts.Length == 2 ? parts[0].Trim() + ", " + parts[1].Trim() : text;
		if (text.StartsWith("(") && Parentheses.FindClosing(text, 0) == text.Length - 1)
			text = text.Substring(1, text.Length - 2);
		line = indentation + "System.Diagnostics.Debug.Assert(" + text + ")";
	}

	/// <summary>A statement that is an object creation ("New Foo().Run()") is made a valid VB statement.</summary>
	public static void ReplaceAnonymousCreation(ref string line, StringBuilder output, List<string> lines, int index, out bool startsBlock)
	{
		startsBlock = false;
		ConversionUtil.ConvertStandaloneNew(ref line);
	}

	/// <summary>Casts become VB casts while Java's lambda arrows still stand (ConversionUtil.ConvertCasts keeps "(x) ->" parameters), before the cast
	/// functions' member conversions (MemberConversion.ConvertCastExpressions) and the operators.</summary>
	public static void ProcessLambdas(ref string line) => ConversionUtil.ConvertCasts(ref line, null, -1, false);

	/// <summary>"Outer.this" is the enclosing instance of an inner class ("outerInstance"), or the current instance.</summary>
	public static void ReplaceOuterReferences(ref string line)
	{
		foreach (var self in new[] {".this", ".Me"})
		{
			var index = -1;
			while ((index = LineText.IndexOfOutsideStrings(line, self, index + 1, false, true)) > -1)
			{
				var after = index + self.Length;
				if (after < line.Length && (char.IsLetterOrDigit(line[after]) || line[after] == '_'))
					continue;
				var start = index;
				while (start > 0 && (char.IsLetterOrDigit(line[start - 1]) || line[start - 1] == '_'))
					start--;
				var typeName = line.Substring(start, index - start);
				if (typeName.Length == 0)
					continue;
				string replacement;
				if (typeName == TypeContext.Current.GetName())
					replacement = "Me";
				else if (TypeContext.Current.EnclosingNames.Contains(typeName))
					replacement = OuterInstanceName;
				else
					continue;
				line = line.Substring(0, start) + replacement + line.Substring(after);
				index = start;
			}
		}
	}

	/// <summary>Method references: "Type::method" -> "AddressOf Type.method"; constructor references are reported.</summary>
	public static void ConvertMethodReferences(ref string line)
	{
		var index = -1;
		while ((index = LineText.IndexOfOutsideStrings(line, "::", index + 1, false, true)) > -1)
		{
			var start = index;
			while (start > 0 && (char.IsLetterOrDigit(line[start - 1]) || line[start - 1] == '_' || line[start - 1] == '.'))
				start--;
			var end = index + 2;
			while (end < line.Length && (char.IsLetterOrDigit(line[end]) || line[end] == '_'))
				end++;
			var target = line.Substring(start, index - start);
			var member = line.Substring(index + 2, end - index - 2);
			if (target.Length == 0 || member.Length == 0)
				continue;
			if (member == "new")
			{
				ConversionNotes.Add(NoteKind.MethodReferenceConstructorSyntax_JavaToDotNet);
				continue;
			}
			if (target == "this")
				target = "Me";
			else if (target == "super")
				target = "MyBase";
			var replacement = "AddressOf " + target + "." + member;
			line = line.Substring(0, start) + replacement + line.Substring(end);
			index = start + replacement.Length - 1;
		}
	}

	/// <summary>Lines of multi-line comments that stage 1 marked for preservation are written without the marker.</summary>
	public static void HandleCommentLine(string line, StringBuilder output, List<string> lines, int index, out bool handled)
	{
		var markerIndex = line.IndexOf(PreservedCommentMarker, System.StringComparison.Ordinal);
		handled = markerIndex > -1;
		if (!handled)
			return;
		var markerStart = line.LastIndexOf("//", markerIndex, System.StringComparison.Ordinal);
		if (markerStart == -1 || markerStart + 2 != markerIndex)
			markerStart = markerIndex;
		var text = line.Substring(0, markerStart);
		if (!text.TrimStart().StartsWith(App.CommentPrefix))
			text += App.CommentPrefix;
		text += line.Substring(markerIndex + PreservedCommentMarker.Length);
		output.Append(output.Length == 0 ? text : "\r\n" + text);
	}

	/// <summary>The first argument a constructor passes to the constructor of an inner base class: the enclosing instance.</summary>
	public static string FormatGenericArguments(IEnumerable<string> baseTypeArguments, string outerTypeName)
	{
		var arguments = new List<string>(baseTypeArguments ?? new string[0]);
		return arguments.Count == 0 ? OuterInstanceName : "CType(" + OuterInstanceName + ", " + outerTypeName + GenericParameters.FormatArguments(string.Join(", ", arguments)) + ")";
	}

	/// <summary>A synchronized method: its body is wrapped in a synchronized block on the instance (or the type, for static methods).</summary>
	public static void RegisterGenericMethod(string methodName, bool isStatic, List<string> lines, int index, string indentation)
	{
		var bodyOpen = LineParsing.NextNonEmptyLine(lines, index + 1);
		if (bodyOpen == -1 || lines[bodyOpen].Trim() != "{")
			return;
		var bodyClose = BlockHelper.FindBlockEnd(lines, bodyOpen);
		if (bodyClose == -1)
			return;
		// the body's lines are not converted yet: the header's converted line may carry a package block's extra unit
		indentation = LineText.GetIndentation(lines[bodyOpen]);
		var firstStatement = LineParsing.NextNonEmptyLine(lines, bodyOpen + 1);
		var unit = firstStatement > -1 && firstStatement < bodyClose ? LineText.GetIndentation(lines[firstStatement]) : indentation + Indentation.Unit;
		if (unit.Length <= indentation.Length)
			unit = indentation + Indentation.Unit;
		var extra = unit.Substring(indentation.Length);
		for (var i = bodyOpen + 1; i < bodyClose; i++)
		{
			if (lines[i].Trim().Length > 0 && lines[i] != "ignore")
				lines[i] = extra + lines[i];
		}
		var lockTarget = isStatic ? "GetType(" + TypeContext.Current.GetName() + ")" : "this";
		lines.Insert(bodyClose, unit + "}");
		lines.Insert(bodyOpen + 1, unit + "{");
		lines.Insert(bodyOpen + 1, unit + "synchronized (" + lockTarget + ")");
	}

	/// <summary>
	/// A non-static inner class keeps its enclosing instance in a field that every constructor sets; a class without
	/// constructors gets one.
	/// </summary>
	public static void RegisterInnerClass(string line, string typeName, List<string> lines, int index, string baseTypeName)
	{
		var bodyOpen = LineParsing.NextNonEmptyLine(lines, index + 1);
		if (bodyOpen == -1 || !lines[bodyOpen].TrimStart().StartsWith("{"))
			return;
		var bodyClose = BlockHelper.FindBlockEnd(lines, bodyOpen);
		if (bodyClose == -1)
			return;

		var memberIndentation = LineText.GetIndentation(lines[bodyOpen]) + Indentation.Unit;
		var firstMember = LineParsing.NextNonEmptyLine(lines, bodyOpen + 1);
		if (firstMember > -1 && firstMember < bodyClose)
			memberIndentation = LineText.GetIndentation(lines[firstMember]);

		var hasConstructor = false;
		var constructorPattern = new Regex(@"^(?:(?:public|protected|private)\s+)?" + Regex.Escape(typeName) + @"\s*\(");
		for (var i = bodyOpen + 1; i < bodyClose && !hasConstructor; i++)
			hasConstructor = constructorPattern.IsMatch(lines[i].Trim());

		var insertIndex = bodyOpen + 1;
		lines.Insert(insertIndex++, memberIndentation + "private final " + TypeContext.Current.OuterTypeName + TypeContext.Current.OuterTypeGenericSuffix + " " + OuterInstanceName + ";");
		if (!hasConstructor)
		{
			lines.Insert(insertIndex++, "");
			lines.Insert(insertIndex++, memberIndentation + "public " + typeName + "()");
			lines.Insert(insertIndex++, memberIndentation + "{");
			lines.Insert(insertIndex, memberIndentation + "}");
		}
	}
}
