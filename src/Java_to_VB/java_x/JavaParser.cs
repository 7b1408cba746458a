using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

// Stage 1: walks a Java file and converts its library calls, types and Java-only constructs through the JavaLibraryConversion layer,
// keeping Java's statement and declaration syntax (package, import, class headers, braces) for stage 2.
internal static class JavaParser
{
	private const string Modifiers = @"(?:(?:public|protected|private|static|final|abstract|transient|volatile|synchronized|native|strictfp|default)\s+)*";
	private static readonly Regex TypeHeader = new Regex(@"^\s*(?:@\w+(?:\([^)]*\))?\s+)*" + Modifiers + @"(class|interface|enum)\s+(\w+)(?:\s*<.*?>)?(?:\s+extends\s+([\w.]+))?");
	private static readonly Regex Declaration = new Regex(@"^\s*" + Modifiers + @"([A-Za-z_][\w.]*)\s*(<.*>)?\s*((?:\[\s*\]\s*)*)\s+[A-Za-z_]\w*\s*(?:\[\s*\]\s*)*(?:=|;|,)");
	private static readonly Regex MethodHeader = new Regex(@"^\s*" + Modifiers + @"(?:<.*?>\s*)?(?:([A-Za-z_][\w.]*)\s*(?:<.*>)?\s*(?:\[\s*\]\s*)*\s+)?([A-Za-z_]\w*)\s*\((.*)\)\s*(?:throws\s+[\w.,\s]+)?\{?\s*$");
	private static readonly Regex CatchHeader = new Regex(@"\bcatch\s*\((.*)\)");
	private static readonly Regex ForEachHeader = new Regex(@"^\s*for\s*\(([^;:]+):");
	private static readonly HashSet<string> StatementWords = new HashSet<string> { "return", "throw", "new", "else", "case", "package", "import", "goto", "assert", "yield", "break", "continue", "do", "if", "for", "while", "switch", "catch", "synchronized", "try", "finally" };

	private class DeclaredVariable
	{
		public string JavaType, TypeArguments, ArrayDimensions;
	}

	private class TypeFrame
	{
		public string Name, BaseClass;
		public TypeKind Kind;
		public int Depth;
	}

	// The state of the file being converted; a nested call (a lambda body of it) keeps it.
	private static MathSymbols staticImports = new MathSymbols();
	private static readonly Dictionary<string, DeclaredVariable> variables = new Dictionary<string, DeclaredVariable>();
	private static readonly HashSet<string> namespaceImports = new HashSet<string>();
	private static readonly List<TypeFrame> types = new List<TypeFrame>();
	private static readonly HashSet<string> declaredTypeNames = new HashSet<string>();
	private static int braceDepth;
	private static bool converting;

	public static string ProcessCode(string source, out int lineCount, bool isSnippet, bool flag, string fileName, bool isNested)
	{
		if (!isNested)
		{
			if (isSnippet)
			{
				ConverterState.Reset(); // a snippet is the whole conversion; a folder conversion resets once for all its files
				ConverterState.PrepareConversion();
				// the types the snippet declares, which stage 1 asks about (its enums' values(), valueOf(), name())
				extraPartExtraction.HandleUnsupportedComments(source, UnsupportedCommentsPass.TypesAndStaticMembers, extraPartExtraction.IsClassFile(source), fileName, "");
			}
			ResetFile();
			Indentation.Follow(source);
			App.IsSnippet = isSnippet;
			App.CurrentFileName = fileName;
		}

		var lines = new List<string>(LineText.SplitLines(source));
		JavaLibraryConversion._g2023(lines);
		JavaLineShape.Normalize(lines);
		if (!isNested)
		{
			CollectImports(lines);
			foreach (string text in lines)
				if (TypeHeader.Match(text) is var header && header.Success)
					declaredTypeNames.Add(header.Groups[2].Value);
		}

		converting = true;
		for (int index = 0; index < lines.Count; index++)
		{
			if (App.Cancelled)
				break;
			string line = lines[index];
			if (line == "ignore" || line.Trim().Length == 0 || LineText.StartsWithAt(line, 0, App.SourceCommentMarker, true, true, true))
				continue;

			ConversionNotes.BeginLine();
			ConvertLine(ref line, lines, index);
			lines[index] = line;
			ConversionNotes._g2209(lines, index, out int added);
			index += added;
		}
		converting = false;
		TypeInference.ClearCaches(); // the types found for stage 1's variables are not stage 2's answers

		if (!isNested)
		{
			AddNamespaceImports(lines);
			ImportResolver.Reset(); // stage 2 records the imports it writes itself
			TypeContext.Current.Reset();
		}

		lines.RemoveAll(text => text == "ignore");
		lineCount = lines.Count;
		return string.Join("\r\n", lines);
	}

	public static string Copyright_LorriVik_g1676(string source, out int lineCount, bool isSnippet, bool flag, string fileName, bool isNested) => ProcessCode(source, out lineCount, isSnippet, flag, fileName, isNested);

	private static void ResetFile()
	{
		staticImports = new MathSymbols();
		variables.Clear();
		namespaceImports.Clear();
		types.Clear();
		declaredTypeNames.Clear();
		braceDepth = 0;
		JavaLibraryConversion._g1873.Clear();
		ImportResolver.Reset();
		TypeContext.Current.Reset();
		_g2028.Copyright_LorriVik_g76();
		AnonymousInnerClasses.ClearData();
		TypeDependencies.Initialize();
		TypeDependencies.ClearData();
		RectangularArrayHelper.Reset();
		TypeInference.ClearCaches();
	}

	// The Java type of a variable the file declares, while stage 1 converts it (the symbol table has the locals only in stage 2).
	public static bool TryGetVariableType(string name, out string javaType, out string typeArguments, out string arrayDimensions)
	{
		javaType = typeArguments = arrayDimensions = "";
		if (!converting || !variables.TryGetValue(name.Trim(), out DeclaredVariable variable))
			return false;
		javaType = variable.JavaType;
		typeArguments = variable.TypeArguments;
		arrayDimensions = variable.ArrayDimensions;
		return true;
	}

	// The imports and static imports that the library conversions ask about.
	private static void CollectImports(List<string> lines)
	{
		foreach (string line in lines)
		{
			string text = line.Trim();
			if (!text.StartsWith("import ") || !text.EndsWith(";"))
				continue;
			text = text.Substring("import ".Length, text.Length - "import ".Length - 1).Trim();
			if (text.StartsWith("static "))
			{
				text = text.Substring("static ".Length).Trim();
				staticImports.Add(text);
				int lastDot = text.LastIndexOf('.');
				if (lastDot > 0)
					TypeDependencies.AddStaticImportFieldOrMethodSignature(text.Substring(0, lastDot), text.Substring(lastDot + 1));
			}
			else
				ImportResolver.AddImport(text.EndsWith(".*") ? text.Substring(0, text.Length - 2) : text);
		}
	}

	private static void ConvertLine(ref string line, List<string> lines, int index)
	{
		string text = line.Trim();
		if (text.StartsWith("package ") || text.StartsWith("import "))
			return;

		App.OriginalLine = line;
		bool isSignature = TrackDeclarations(line, lines, index);
		if (index >= lines.Count || lines[index] == "ignore")
			return;

		// Java constructs
		DeclarePatternVariable(ref line, lines, index);
		ConvertInstanceMethodReferences(ref line, lines);
		Search.ConvertMultiDimensionalArrayCreation(ref line);
		Search.ConvertEnumNameCalls(ref line);
		JavaLibraryConversion.ConvertStreams(ref line);

		EscapeKeywordClassNames(ref line);
		// types: the functional interfaces first, since they write primitive type arguments
		JavaLibraryConversion._g2010(ref line);
		JavaLibraryConversion._g2008(ref line);

		// library calls
		TypeFrame type = types.Count > 0 ? types[types.Count - 1] : null;
		staticImports.QualifyMathMembers(ref line);
		MiscLibraryConversion.ConvertMiscellaneousCalls(ref line, staticImports, type != null && type.Kind == TypeKind.EnumType);
		MiscLibraryConversion.ConvertWrapperClassCalls(ref line);
		JavaLibraryConversion._g1934(ref line);
		JavaLibraryConversion._g1935(ref line);
		JavaLibraryConversion._g1937(ref line);
		FilesIOConverter.ConvertIO(ref line);
		// the Java class names the library conversions leave (they read the Java names) become .NET names
		foreach (TypeConversionSet conversion in JavaToVBConverter.TypeConverter.ClassConversions)
			conversion.Convert(ref line);
		Java_to_CSharp.JavaLanguage.ConvertClassLiterals(ref line);
		Java_to_CSharp.JavaLanguage.ConvertGetTypeCalls(ref line);
		Java_to_CSharp.JavaLanguage.ConvertReflectionCalls(ref line);
		CommonMembers.ConvertSubstringEndIndexes(ref line);
		Java_to_CSharp.JavaLanguage.ApplyKnownMethods(ref line, true);
		Java_to_CSharp.JavaLanguage.FixStringConcatenation(ref line);
		if (type != null && type.BaseClass.Length > 0)
			CollectionMethodMapper.ConvertMethodCalls(ref line, type.BaseClass);
		ConvertVariableMembers(ref line);
		if (App._g15)
			ConcatenateAfterStringLiterals(ref line);
		// after the typed variables' members, whose conversions (String's with StringComparison.Ordinal) read the Java names it renames
		JavaLibraryConversion.Copyright_LorriVik_g1931(ref line, isSignature);

		EscapeKeywordNames(ref line);

		// the namespaces the main pass shortens stay whole while _g2007 takes out the others ("System." of "System.Collections.Generic.List")
		foreach (string kept in AddNamespaces(line))
			line = LineText.ReplaceWord(line, kept + ".", kept.Replace('.', KeptNamespaceDot) + ".", true, true);
		var imports = new HashSet<string>();
		JavaLibraryConversion._g2007(ref line, imports);
		line = line.Replace(KeptNamespaceDot, '.');
		namespaceImports.UnionWith(imports);
	}

	private static readonly Regex PatternInstanceOfIf = new Regex(@"^(\s*if\s*\(\s*([\w.]+)\s+instanceof\s+([\w.]+))\s+(\w+)\s*\)(\s*\{?\s*)$");

	// "if (o instanceof T t)" with nothing else in the condition: the pattern variable is declared as the body's first line ("T t = (T) o;")
	private static void DeclarePatternVariable(ref string line, List<string> lines, int index)
	{
		var match = PatternInstanceOfIf.Match(line);
		int open = match.Groups[5].Value.Contains("{") ? index : index + 1;
		if (!match.Success || open + 1 >= lines.Count || open > index && lines[open].Trim() != "{")
			return;
		string type = match.Groups[3].Value, indentation = Regex.Match(lines[open + 1], @"^\s*").Value;
		line = match.Groups[1].Value + ")" + match.Groups[5].Value;
		lines.Insert(open + 1, indentation + type + " " + match.Groups[4].Value + " = (" + type + ") " + match.Groups[2].Value + ";");
	}

	private static readonly Regex TypeMethodReference = new Regex(@"(?<![\w.])((?:java\.lang\.)?[A-Z]\w*)::([A-Za-z_]\w*)");
	private static readonly Regex BoundMethodReference = new Regex(@"(?<![\w.])([A-Za-z_][\w.]*)::([A-Za-z_]\w*)");
	private static readonly HashSet<string> ObjectMethods = new HashSet<string> { "toString", "hashCode", "length", "isEmpty" };

	// "Type::method" naming an instance method of the type becomes the lambda calling it on its argument ("x -> x.method()"),
	// which the lambda conversions type and convert; static methods stay references (stage 2 writes AddressOf).
	private static void ConvertInstanceMethodReferences(ref string line, List<string> lines)
	{
		string text = line;
		line = TypeMethodReference.Replace(line, match =>
		{
			string typeName = match.Groups[1].Value.Replace("java.lang.", ""), method = match.Groups[2].Value;
			if (variables.ContainsKey(typeName) || !IsInstanceMethod(typeName, method, lines))
				return match.Value;
			string parameter = char.ToLowerInvariant(typeName[0]).ToString();
			while (Regex.IsMatch(text, @"\b" + parameter + @"\b", RegexOptions.IgnoreCase))
				parameter += "1";
			return parameter + " -> " + parameter + "." + method + "()";
		});
		// the references left take the library calls' renaming: "X::m" converts as the call "X.m(p)" ("System.out::println" -> "System.Console::WriteLine")
		line = BoundMethodReference.Replace(line, match =>
		{
			string call = match.Groups[1].Value + "." + match.Groups[2].Value + "(p)";
			MiscLibraryConversion.ConvertMiscellaneousCalls(ref call, staticImports, false);
			MiscLibraryConversion.ConvertWrapperClassCalls(ref call);
			var renamed = Regex.Match(call, @"^([\w.]+)\.(\w+)\(p\)$");
			return renamed.Success ? renamed.Groups[1].Value + "::" + renamed.Groups[2].Value : match.Value;
		});
	}

	// A method declared in the file's type without static, or an instance method of String or of every object.
	private static bool IsInstanceMethod(string typeName, string method, List<string> lines)
	{
		int typeLine = lines.FindIndex(l => TypeHeader.Match(l) is var header && header.Success && header.Groups[2].Value == typeName);
		if (typeLine == -1)
			return typeName == "String" && KnownClasses.stringMethods.ContainsKey(method) || ObjectMethods.Contains(method);
		foreach (string l in lines.Skip(typeLine + 1))
			if (MethodHeader.Match(l) is var header && header.Success && header.Groups[2].Value == method)
				return !Regex.IsMatch(l, @"\bstatic\b");
		return ObjectMethods.Contains(method);
	}

	// Follows the types the file declares and registers the typed variables; tells whether the line is a method header.
	private static bool TrackDeclarations(string line, List<string> lines, int index)
	{
		string code = line.Trim();
		bool isSignature = false;
		var typeHeader = TypeHeader.Match(code);
		if (typeHeader.Success)
		{
			var kind = typeHeader.Groups[1].Value == "interface" ? TypeKind.InterfaceType : typeHeader.Groups[1].Value == "enum" ? TypeKind.EnumType : TypeKind.ClassType;
			types.Add(new TypeFrame { Name = typeHeader.Groups[2].Value, BaseClass = typeHeader.Groups[3].Value, Kind = kind, Depth = braceDepth });
			TypeContext.Current.Begin(typeHeader.Groups[2].Value, null, null, kind, false, false, false, new List<string>(), null);
		}
		else if (code == "{" && types.Count > 0 && braceDepth == types[types.Count - 1].Depth + 1 && types[types.Count - 1].Kind == TypeKind.ClassType &&
		         EndsMember(lines, index))
		{
			// an instance initializer block: stage 2 writes it as the initializer method
			_g2028.Copyright_LorriVik_g2031(lines, index, false, false, out bool found);
			if (found)
				IgnoreBlock(lines, index);
		}
		else if (ForEachHeader.Match(code) is var forEach && forEach.Success)
			AddParameter(forEach.Groups[1].Value);
		else if (CatchHeader.Match(code) is var catchHeader && catchHeader.Success)
		{
			// a multi-catch's parameter is VB's Exception ("Catch e As Exception When TypeOf e Is ...")
			string parameter = catchHeader.Groups[1].Value.Trim();
			AddParameter(parameter.Contains("|") ? "Exception " + parameter.Substring(parameter.LastIndexOf(' ') + 1) : parameter);
		}
		else if (MethodHeader.Match(code) is var method && method.Success && !StatementWords.Contains(method.Groups[2].Value) &&
		         (method.Groups[1].Success && !StatementWords.Contains(method.Groups[1].Value) || types.Count > 0 && method.Groups[2].Value == types[types.Count - 1].Name))
		{
			isSignature = true;
			foreach (string parameter in LineText.SplitOutsideBrackets(method.Groups[3].Value, ',', true))
				if (parameter.Length > 0)
					AddParameter(parameter);
		}
		else if (Declaration.Match(code) is var declaration && declaration.Success && !StatementWords.Contains(declaration.Groups[1].Value) &&
		         Search.GetVariableDeclarationDetails(code.Substring(declaration.Groups[1].Index).TrimEnd(';'), true, out _, out _, out string arrayBrackets, out List<string> names, out _, out _,
			         out string typeArguments, out _, out _, out _, out string javaType, out _))
		{
			foreach (string name in names)
				variables[name] = new DeclaredVariable { JavaType = javaType, TypeArguments = typeArguments, ArrayDimensions = arrayBrackets };
		}

		if (index < lines.Count && lines[index] != "ignore")
			CountBraces(code);
		return isSignature;
	}

	// Does the code line before the index end a member (so that a brace after it opens no member body)?
	private static bool EndsMember(List<string> lines, int index)
	{
		for (int i = index - 1; i >= 0; i--)
		{
			string text = lines[i].Trim();
			if (text.Length == 0 || text == "ignore" || text.StartsWith(App.SourceCommentMarker))
				continue;
			return text.EndsWith(";") || text.EndsWith("{") || text.EndsWith("}");
		}
		return false;
	}

	private static void AddParameter(string parameter)
	{
		if (Search.GetParameterDeclarationDetails(ref parameter, out string name, out _, out string brackets, out string typeArguments, out string javaType, out _, out _))
			variables[name] = new DeclaredVariable { JavaType = javaType, TypeArguments = typeArguments, ArrayDimensions = brackets };
	}

	private static void IgnoreBlock(List<string> lines, int openIndex)
	{
		int depth = 0;
		for (int i = openIndex; i < lines.Count; i++)
		{
			string text = lines[i].Trim();
			depth += LineText.Count(text, '{') - LineText.Count(text, '}');
			lines[i] = "ignore";
			if (depth <= 0)
				break;
		}
	}

	private static void CountBraces(string code)
	{
		for (int i = 0; i < code.Length; i++)
		{
			if (code[i] == '"' || code[i] == '\'')
			{
				int end = code[i] == '"' ? LineText.FindStringLiteralEnd(code, i) : LineText.FindCharLiteralEnd(code, i);
				i = end < 0 ? code.Length : end;
			}
			else if (code[i] == '{')
				braceDepth++;
			else if (code[i] == '}')
			{
				braceDepth--;
				if (types.Count > 0 && braceDepth == types[types.Count - 1].Depth)
				{
					types.RemoveAt(types.Count - 1);
					TypeContext.Current.End();
				}
			}
		}
	}

	// Member access on each declared variable goes through the Variable dispatcher for its Java type.
	private static void ConvertVariableMembers(ref string line)
	{
		foreach (var pair in variables)
		{
			int start = -1;
			while ((start = LineText.IndexOfWord(line, pair.Key, start + 1, true)) > -1)
			{
				if (App.Cancelled)
					return;
				int end = start + pair.Key.Length;
				if (App._g15 && IsStringVariable(pair.Value) && (start == 0 || line[start - 1] != '.') && line.Substring(end).TrimStart().StartsWith("+="))
				{
					// a String's "+=" concatenates: the placeholder after it makes the main pass's concatenation write "&="
					int operatorIndex = line.IndexOf("+=", end);
					line = line.Substring(0, operatorIndex + 2) + " " + ConversionUtil.TEMP_AMPERSAND_COMMENT + line.Substring(operatorIndex + 2);
				}
				else if (App._g15 && IsStringConcatenationOperand(line, pair.Value, start, end))
				{
					ConversionUtil.HandleConcatenationOfNullString(ref line, pair.Key, ref start, ref end);
					ConcatenateFollowingOperands(ref line, StringOperandEnd(line, start, end));
				}
				if (LineText.NextNonSpaceChar(line, end) != '.' && LineText.NextNonSpaceChar(line, end) != '[' ||
				    start > 0 && line[start - 1] == '.' && !LineText.EndsWithAt(line, start - 1, "this.", false, false, true))
					continue;
				var variable = pair.Value;
				var typed = new Variable(variable.JavaType, _g3857._g3863(variable.JavaType), variable.TypeArguments, variable.ArrayDimensions, new ConversionObject());
				if (typed.IsEnumerator)
					continue; // the main pass's loop rule converts an iterator's members before the library layer notes the rest
				typed._g3819(ref line, "", ref start, ref end, "");
				start = System.Math.Max(start, end - 1);
			}
		}
	}

	// VB concatenates a String with '&' ('+' would add a number to it): a String variable, not a member, not the target of "+=" or "++".
	private static bool IsStringConcatenationOperand(string line, DeclaredVariable variable, int start, int end)
	{
		string after = line.Substring(end).TrimStart();
		return IsStringVariable(variable) && (start == 0 || line[start - 1] != '.') && !after.StartsWith("+=") && !after.StartsWith("++");
	}

	private static bool IsStringVariable(DeclaredVariable variable) =>
		variable.ArrayDimensions.Length == 0 && (variable.JavaType == "String" || variable.JavaType == "java.lang.String");

	// After a String literal, every '+' of the same expression concatenates too ("a" + n + m is "a" & n & m).
	private static void ConcatenateAfterStringLiterals(ref string line)
	{
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] == '/' && i + 1 < line.Length && (line[i + 1] == '/' || line[i + 1] == '*'))
				return;
			if (line[i] == '\'')
				i = System.Math.Max(i, Brackets.SkipLiteral(line, i) - 1);
			else if (line[i] == '"')
			{
				int end = Brackets.SkipLiteral(line, i);
				if (end <= i || end > line.Length)
					return;
				ConcatenateFollowingOperands(ref line, StringOperandEnd(line, i, end));
				i = end - 1;
			}
		}
	}

	// A String followed by a member ("s.length()", "\"a\".trim()") is no operand itself: the member's type decides. Where the String operand
	// ends, or the line's end where the operand is no String.
	private static int StringOperandEnd(string line, int start, int end)
	{
		string operand = ExpressionParser.GetOperandAfter(line, start - 1, OperandOptions.UnaryOps);
		return operand.Length <= end - start ? end : TypeInference.IsStringMemberAccess(operand) ? start + operand.Length : line.Length;
	}

	// Java's '+' is left-associative: after a String every '+' of the same expression concatenates ("t + c + d" is "t & c & d").
	private static void ConcatenateFollowingOperands(ref string line, int index)
	{
		int depth = 0;
		for (int i = index; i < line.Length; i++)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
				i = System.Math.Max(i, Brackets.SkipLiteral(line, i) - 1);
			else if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
			{
				if (depth-- == 0)
					return;
			}
			else if (depth == 0 && ",;?:=<>!&|".IndexOf(c) > -1)
				return;
			else if (depth == 0 && c == '+' && (i + 1 == line.Length || "+=".IndexOf(line[i + 1]) == -1) && line[i - 1] != '+')
			{
				line = line.Substring(0, i) + " " + ConversionUtil.TEMP_AMPERSAND_COMMENT + " " + line.Substring(i + 1);
				LineText.NormalizeSpaces(ref line);
			}
		}
	}

	// A Java name that is a VB keyword ("end", "next") takes the library's escape (JavaLanguage.EscapeKeyword), which stage 2 reads as a
	// plain name through the marker its final pass writes as "[end]". A name after a dot needs none, but for a variable or field the file declares (its rename must reach "this.end"); a capitalized one that is not all capitals is a type or VB syntax the library wrote.
	private static void EscapeKeywordNames(ref string line)
	{
		for (int start = 0; NextWord(line, ref start, out int end, true); start = end)
		{
			string word = line.Substring(start, end - start);
			char before = start > 0 ? line[start - 1] : ' ';
			bool leftClass = before == '@' && IsEscapedClassName(line, word, end); // not an annotation
			// a capitalized word only as a type the file declares, written in the Java line (not VB that stage 1 wrote: "Catch e As")
			bool name = before != '.' && before != '@' && (char.IsLower(word[0]) || word.Length > 1 && word.ToUpperInvariant() == word
				|| declaredTypeNames.Contains(word) && LineText.IndexOfWord(App.OriginalLine, word, 0, true) > -1)
				|| before == '.' && variables.ContainsKey(word) && LineText.NextNonSpaceChar(line, end) != '(';
			if ((leftClass || name) && !Keywords.IsKeyword(word) && Java_to_CSharp.JavaLanguage.TryGetEscapedName(word, out string escaped))
			{
				if (before == '@')
					start--;
				line = line.Substring(0, start) + escaped + line.Substring(end);
				end = start + escaped.Length;
			}
		}
	}

	// The Java classes whose names are VB keywords stand escaped in KnownClasses' table ("java.util.@Date"): their names in the code take that escape
	// before the type conversions read them (the one left, of a class the table does not convert, becomes the escaped name above).
	private static void EscapeKeywordClassNames(ref string line)
	{
		for (int start = 0; NextWord(line, ref start, out int end, false); start = end)
		{
			string word = line.Substring(start, end - start);
			if (char.IsUpper(word[0]) && (start == 0 || line[start - 1] != '@') && IsEscapedClassName(line, word, end))
			{
				line = line.Insert(start, "@");
				end++;
			}
		}
	}

	// a class KnownClasses lists escaped, or a VB keyword used as a Java generic type ("Function<T, R>": VB has "(Of")
	private static bool IsEscapedClassName(string line, string word, int end) =>
		KnownClasses.KnownClassesGetDotNetName("@" + word).Length > 0 || end < line.Length && line[end] == '<' && ReservedWords.TryGetEscapedName(word, out _);

	// The next word at or after start outside string and char literals (and before a "//" comment with stopAtComment).
	private static bool NextWord(string line, ref int start, out int end, bool stopAtComment)
	{
		for (; start < line.Length; start++)
		{
			if (line[start] == '"' || line[start] == '\'')
			{
				int literalEnd = line[start] == '"' ? LineText.FindStringLiteralEnd(line, start) : LineText.FindCharLiteralEnd(line, start);
				if (literalEnd < 0)
					break;
				start = literalEnd;
			}
			else if (stopAtComment && line[start] == '/' && start + 1 < line.Length && line[start + 1] == '/')
				break;
			else if (LineText.IsIdentifierChar(line[start]))
			{
				end = start;
				while (end < line.Length && LineText.IsIdentifierChar(line[end]))
					end++;
				return true;
			}
		}
		end = line.Length;
		return false;
	}

	public const string EscapedNameMarker = "VBTargetTempEscapedName_";

	private const char KeptNamespaceDot = '\u0001';

	// The .NET namespaces that the converted line names, longest first in _g1873 for _g2007; returns those the main pass shortens itself.
	private static HashSet<string> AddNamespaces(string line)
	{
		var kept = new HashSet<string>();
		int start = -1;
		while ((start = LineText.IndexOfWord(line, "System.", start + 1, true)) > -1)
		{
			int end = start;
			while (end < line.Length && (LineText.IsIdentifierChar(line[end]) || line[end] == '.'))
				end++;
			string name = line.Substring(start, end - start);
			for (int dot = name.LastIndexOf('.'); dot > 0; dot = name.LastIndexOf('.', dot - 1))
			{
				if (DotNetNamespaces.Contains(name.Substring(0, dot)))
				{
					// the types the main pass shortens itself keep their namespace here (a bare List would read as Java's List)
					var typeName = name.Substring(dot + 1).Split('.')[0];
					if (bypassTypeConversion.Shortens(name.Substring(0, dot), typeName))
						kept.Add(name.Substring(0, dot));
					else
						Search.InsertNameIntoSortedStringList(JavaLibraryConversion._g1873, name.Substring(0, dot));
					break;
				}
			}
		}
		return kept;
	}

	private static readonly BypassTypeConversion bypassTypeConversion = new BypassTypeConversion();

	public static bool IsDotNetNamespace(string name) => DotNetNamespaces.Contains(name);

	private static HashSet<string> dotNetNamespaces;
	private static HashSet<string> DotNetNamespaces
	{
		get
		{
			if (dotNetNamespaces == null)
			{
				dotNetNamespaces = new HashSet<string>();
				foreach (var assembly in new[] { typeof(object).Assembly, typeof(System.Uri).Assembly, typeof(System.Linq.Enumerable).Assembly, typeof(System.Numerics.BigInteger).Assembly })
					foreach (var type in assembly.GetExportedTypes())
						if (type.Namespace != null)
							dotNetNamespaces.Add(type.Namespace);
			}
			return dotNetNamespaces;
		}
	}

	// The namespaces that _g2007 took out of qualified names come back as imports at the top of the file.
	private static void AddNamespaceImports(List<string> lines)
	{
		if (namespaceImports.Count == 0)
			return;
		int insertIndex = 0;
		for (int i = 0; i < lines.Count; i++)
			if (lines[i].TrimStart().StartsWith("package "))
				insertIndex = i + 1;
		var sorted = new List<string>(namespaceImports);
		sorted.Sort();
		for (int i = sorted.Count - 1; i >= 0; i--)
			lines.Insert(insertIndex, "import " + sorted[i].Substring(sorted[i].IndexOf(' ') + 1).TrimEnd(';') + ".*;");
	}
}
