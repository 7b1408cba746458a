global using SourceInfo = extraPartExtraction;

using System.Collections.Generic;
using System.Linq;
using System.Text;

// The symbol passes between stage 1 and stage 2: read-only scans of the Java-shaped code that fill SymbolTable.Current.
// A folder conversion runs each pass over every file before the next pass.
internal static partial class extraPartExtraction
{
	private enum DeclarationKind
	{
		Type,
		Method,
		Field,
		Initializer,
		EnumConstants,
		Statement
	}

	private sealed class Declaration
	{
		public DeclarationKind Kind;
		public string Text;
		public string Owner = "";
		public TypeKind OwnerKind = TypeKind.None;
		public string Package = "";
		// a type header annotated @FunctionalInterface
		public bool IsFunctional;
	}

	private sealed class Frame
	{
		public string TypeName;
		public TypeKind Kind = TypeKind.None;
		// a block inside a field declaration or a method body: it does not end the declaration
		public bool ContinuesStatement;
		public bool ExpectConstants;
	}

	private static readonly HashSet<string> modifiers = new HashSet<string> { "public", "protected", "private", "static", "final", "abstract", "native", "synchronized", "transient", "volatile", "strictfp", "default", "sealed", "non-sealed" };
	private static readonly HashSet<string> statementKeywords = new HashSet<string> { "if", "else", "for", "while", "do", "switch", "case", "try", "catch", "finally", "return", "throw", "new", "assert", "yield", "break", "continue", "package", "import" };

	// True when the code is bare statements with no type or member declaration: MainPass then converts it as a method body.
	public static bool IsClassFile(string code)
	{
		foreach (Declaration declaration in Scan(code))
		{
			if (declaration.Kind != DeclarationKind.Statement)
				return false;
		}
		return true;
	}

	// The last argument is always "" at the call sites and has no use here.
	public static void HandleUnsupportedComments(string code, UnsupportedCommentsPass pass, bool isClassFile, string fileName, string unused)
	{
		if (isClassFile)
			return;

		SymbolTable table = SymbolTable.Current;
		List<Declaration> declarations = Scan(code);
		foreach (Declaration declaration in declarations)
		{
			switch (pass)
			{
				case UnsupportedCommentsPass.TypesAndStaticMembers:
					if (declaration.Kind == DeclarationKind.Type)
						DeclareType(table, declaration, fileName);
					else
						AddMembers(table, declaration, true);
					break;
				case UnsupportedCommentsPass.BaseClasses:
					if (declaration.Kind == DeclarationKind.Type)
						SetBaseTypes(table, declaration);
					break;
				case UnsupportedCommentsPass.Members:
					if (declaration.Kind == DeclarationKind.Initializer)
					{
						TypeSymbol owner = table.FindType(declaration.Owner);
						if (owner != null && declaration.Text != "static")
							owner.HasInstanceInitializers = true;
					}
					else
						AddMembers(table, declaration, false);
					break;
				case UnsupportedCommentsPass.BaseInterfaceMembers:
					if (declaration.Kind == DeclarationKind.Type)
						table.AddInterfaceMembers(TypeFullName(declaration));
					break;
				case UnsupportedCommentsPass.BaseClassMembers:
					if (declaration.Kind == DeclarationKind.Type)
						table.AddInheritedMembers(TypeFullName(declaration));
					break;
			}
		}
		if (pass == UnsupportedCommentsPass.TypesAndStaticMembers)
			RecordEnumDetails(table, declarations);
		else if (pass == UnsupportedCommentsPass.Members)
			RegisterMemberRecords(table, declarations, new List<string>(LineText.SplitLines(code)));
	}

	public static void Copyright_LorriVik_g1726(string code, ConversionPass pass, bool isClassFile, string fileName, string unused) => HandleUnsupportedComments(code, pass, isClassFile, fileName, unused);

	// The .NET name of a Java primitive.
	public static string _g1772(string primitive) => _g3857._g3863(primitive);

	// The modifiers that start a declaration line ("public static").
	public static string Copyright_LorriVik_g1751(string line)
	{
		return string.Join(" ", StripModifiers(StripAnnotations(line), out _));
	}

	// The result type written in a method header ("List<String>"), "" for a constructor; rest is what follows it.
	public static string _g1733(string line, out string rest)
	{
		StripModifiers(StripAnnotations(line), out rest);
		List<string> words = SplitWords(rest.Substring(0, IndexOfTopLevel(rest + "(", '(')));
		if (words.Count > 0 && words[0].StartsWith("<"))
		{
			rest = rest.Substring(MatchingClose(rest, 0) + 1).TrimStart();
			words.RemoveAt(0);
		}
		if (words.Count < 2)
			return "";

		// the written type may hold spaces ("Map<K, V>"): it ends where the name starts
		int nameStart = rest.LastIndexOf(words[words.Count - 1], IndexOfTopLevel(rest + "(", '('));
		string returnType = rest.Substring(0, nameStart).Trim();
		rest = rest.Substring(nameStart);
		return returnType;
	}

	// The name of the method a header declares, its result type without array brackets, and whether the result is an array.
	public static void Copyright_LorriVik_g1761(string header, out string name, out string returnType, out bool isArray)
	{
		string written = _g1733(header, out string rest);
		name = LeadingIdentifier(rest.TrimStart());
		SplitType(written, out string typeName, out string genericSuffix, out string arraySuffix);
		returnType = typeName + genericSuffix;
		isArray = arraySuffix.Length > 0;
	}

	// Whether the name is a user enum, one of its constants ("Color", "Color.RED", "RED") or a variable of an enum type.
	public static bool IsEnumVariableName(string name)
	{
		if (SymbolTable.Current.FindType(name) != null)
			return SymbolTable.Current.IsEnumType(name);
		if (SymbolTable.Current.TryGetExpressionType(name, out string type, out _, out string arraySuffix))
			return arraySuffix.Length == 0 && SymbolTable.Current.IsEnumType(type);

		int lastDot = name.LastIndexOf('.');
		TypeSymbol owner = lastDot > -1 ? SymbolTable.Current.FindType(name.Substring(0, lastDot)) : SymbolTable.Current.CurrentTypeInfo;
		string constant = name.Substring(lastDot + 1);
		return owner != null && owner.Kind == TypeKind.EnumType && owner.Members.Exists(member => member.IsStatic && member.Name == constant && member.ReturnType != null && member.ReturnType.TypeName == owner.FullName);
	}

	// The element count of a range from..to as an expression ("to - from"), computed when both are integer literals.
	public static string _g1728(string from, string to, out bool numeric)
	{
		numeric = int.TryParse(from, out int first) & int.TryParse(to, out int last);
		if (numeric)
			return (last - first).ToString();
		return to + " - " + (IsIdentifier(from) ? from : "(" + from + ")");
	}

	// Reads the Java format specifier "%[index$][flags][width][.precision]conversion" that starts at offset;
	// argumentIndex is 1-based and is paramIndex when the specifier gives none; conversion is '\0' when the text ends first.
	public static void Copyright_LorriVik_g1776(ref string format, int offset, int paramIndex, out int specifierEnd, out bool leftJustify, out int argumentIndex, out string width, out string precision, out bool zeroPadded, out char conversion)
	{
		leftJustify = false;
		zeroPadded = false;
		argumentIndex = paramIndex;
		precision = "";
		conversion = '\0';

		int position = offset + 1;
		int digitsEnd = position;
		while (digitsEnd < format.Length && char.IsDigit(format[digitsEnd]))
			digitsEnd++;
		if (digitsEnd > position && digitsEnd < format.Length && format[digitsEnd] == '$')
		{
			argumentIndex = int.Parse(format.Substring(position, digitsEnd - position));
			position = digitsEnd + 1;
		}

		while (position < format.Length && "-0+ ,(#".IndexOf(format[position]) > -1)
		{
			leftJustify |= format[position] == '-';
			zeroPadded |= format[position] == '0';
			position++;
		}

		int widthStart = position;
		while (position < format.Length && char.IsDigit(format[position]))
			position++;
		width = format.Substring(widthStart, position - widthStart);

		if (position < format.Length && format[position] == '.')
		{
			int precisionStart = ++position;
			while (position < format.Length && char.IsDigit(format[position]))
				position++;
			precision = format.Substring(precisionStart, position - precisionStart);
		}

		if (position < format.Length)
			conversion = format[position];
		else
			position--;
		specifierEnd = position;
	}

	// The try statement whose header is at line start: the lines of its block's braces, the line of its last brace
	// (after the catch and finally blocks), and whether catch or finally follows.
	public static void GetTryBlockPositions(List<string> lines, int start, out int openLine, out int closeLine, out int endLine, out bool hasCatch, out bool hasFinally)
	{
		string text = BlankCommentsAndLiterals(string.Join("\n", lines.GetRange(start, lines.Count - start)));
		openLine = -1;
		closeLine = -1;
		endLine = -1;
		hasCatch = false;
		hasFinally = false;

		int position = 0;
		while ((position = text.IndexOf('{', position)) > -1)
		{
			int close = MatchingClose(text, position);
			if (openLine == -1)
			{
				openLine = start + LineCount(text, position);
				closeLine = start + LineCount(text, close);
			}
			endLine = start + LineCount(text, close);

			string next = LeadingIdentifier(text.Substring(close + 1).TrimStart());
			if (next == "catch")
				hasCatch = true;
			else if (next == "finally")
				hasFinally = true;
			else
				break;
			position = close + 1;
		}
	}

	private static int LineCount(string text, int end)
	{
		int count = 0;
		for (int i = 0; i < end; i++)
		{
			if (text[i] == '\n')
				count++;
		}
		return count;
	}

	private static void DeclareType(SymbolTable table, Declaration declaration, string fileName)
	{
		ParseTypeHeader(declaration.Text, out TypeKind kind, out string name, out int arity, out List<string> headerModifiers, out _, out _);
		// types nested in an interface are static
		if (declaration.OwnerKind == TypeKind.InterfaceType && !headerModifiers.Contains("static"))
			headerModifiers.Add("static");
		TypeSymbol declared = table.DeclareType(name, TypeFullName(declaration), arity, kind, headerModifiers, declaration.Owner.Length > 0, fileName);
		GenericParameters.Parse(declaration.Text, out List<string> typeParameters, out _);
		declared.TypeParameters.AddRange(typeParameters);
		declared.IsFunctionalInterface = declaration.IsFunctional;
	}

	// An enum with members besides its constants (fields, methods, constructors: constructor arguments need one) or with
	// constant bodies becomes a class (the type record tells stage 2), with what that class needs: a static initializer
	// of its own, abstract methods.
	private static void RecordEnumDetails(SymbolTable table, List<Declaration> declarations)
	{
		foreach (Declaration declaration in declarations)
		{
			if (declaration.Kind != DeclarationKind.Type || !ParseTypeHeader(declaration.Text, out TypeKind kind, out _, out _, out _, out _, out _) || kind != TypeKind.EnumType)
				continue;
			string fullName = TypeFullName(declaration);
			bool hasMembers = false, hasBody = false, hasStaticInitializer = false, hasAbstractMethod = false;
			foreach (Declaration member in declarations)
			{
				if (member.Owner != fullName)
					continue;
				if (member.Kind == DeclarationKind.EnumConstants)
				{
					foreach (string constant in SplitTopLevel(member.Text, ','))
					{
						string rest = constant.Substring(LeadingIdentifier(constant).Length).TrimStart();
						hasMembers |= rest.StartsWith("("); // arguments need a constructor
						if (rest.StartsWith("("))
							rest = rest.Substring(MatchingClose(rest, 0) + 1).TrimStart();
						hasBody |= rest.StartsWith("{");
					}
				}
				else
				{
					hasMembers = true;
					if (member.Kind == DeclarationKind.Initializer)
						hasStaticInitializer |= member.Text == "static";
					else if (member.Kind == DeclarationKind.Method)
						hasAbstractMethod |= StripModifiers(member.Text, out _).Contains("abstract");
				}
			}
			if (table.FindType(fullName) is Copyright_LorriVik_g3751 type)
				type._g3757(hasMembers, hasBody, hasStaticInitializer, hasAbstractMethod);
		}
	}

	// The field and method records by which stage 2 rewrites the uses of a type's members in every file (a getter's call
	// becomes the property's, a field named like another member takes its new name): fields first, then the methods.
	private static void RegisterMemberRecords(SymbolTable table, List<Declaration> declarations, List<string> lines)
	{
		foreach (Declaration declaration in declarations)
		{
			TypeSymbol type = declaration.Kind == DeclarationKind.Type ? table.FindType(TypeFullName(declaration)) : null;
			if (type == null)
				continue;
			table.WithCurrentType(type, () =>
			{
				// the field declaration's own registration (its prescan), which names the automatic property a public field becomes
				foreach (Declaration field in declarations)
				{
					string line = field.Text;
					if (field.Kind == DeclarationKind.Field && field.Owner == type.FullName)
						MemberConversion.ConvertFieldDeclaration(ref line, type.Name, true, null, lines, "", out _, null, null);
				}
				table.RegisterFields();
				foreach (Declaration method in declarations)
				{
					if (method.Kind != DeclarationKind.Method || method.Owner != type.FullName)
						continue;
					MemberSymbol parsed = ParseMethod(method.Text, type.FullName, false);
					if (!parsed.IsConstructor)
						table._g3832(method.Text, parsed.Name, type.Name, parsed.IsStatic, parsed.IsStatic, false, StripModifiers(method.Text, out _).Contains("final"));
				}
			});
		}
	}

	private static void SetBaseTypes(SymbolTable table, Declaration declaration)
	{
		ParseTypeHeader(declaration.Text, out TypeKind kind, out _, out _, out _, out List<string> extended, out List<string> implemented);
		string fullName = TypeFullName(declaration);
		TypeSymbol type = table.FindType(fullName);
		if (type == null)
			return;

		// an interface's "extends" list names interfaces
		if (kind == TypeKind.InterfaceType)
		{
			implemented.AddRange(extended);
			extended.Clear();
		}

		type.BaseType = extended.Count > 0 ? BaseReference(table, extended[0], fullName) : null;
		type.Interfaces.Clear();
		foreach (string written in implemented)
			type.Interfaces.Add(BaseReference(table, written, fullName));
	}

	private static BaseTypeReference BaseReference(SymbolTable table, string written, string context)
	{
		SplitType(written, out string name, out string genericSuffix, out _);
		return new BaseTypeReference(name.Substring(name.LastIndexOf('.') + 1), table.ResolveTypeName(name, context), written, genericSuffix);
	}

	// Static members in the first pass, the others in the Members pass.
	private static void AddMembers(SymbolTable table, Declaration declaration, bool staticMembers)
	{
		if (declaration.Owner.Length == 0)
			return;

		bool inInterface = declaration.OwnerKind == TypeKind.InterfaceType;
		if (declaration.Kind == DeclarationKind.EnumConstants)
		{
			if (staticMembers)
			{
				foreach (string constant in SplitTopLevel(declaration.Text, ','))
				{
					string name = LeadingIdentifier(constant);
					if (name.Length > 0)
						table.AddMember(declaration.Owner, new MemberSymbol(name, MemberKind.NonPrivateField, declaration.Owner, false, true, false, false, new ArgumentInfo("", declaration.Owner, "", "", false), new List<ArgumentInfo>()));
				}
			}
		}
		else if (declaration.Kind == DeclarationKind.Method)
		{
			MemberSymbol method = ParseMethod(declaration.Text, declaration.Owner, inInterface);
			if (method != null && method.IsStatic == staticMembers)
				table.AddMember(declaration.Owner, method);
		}
		else if (declaration.Kind == DeclarationKind.Field)
		{
			// interface fields are constants
			List<string> fieldModifiers = StripModifiers(declaration.Text, out _);
			bool isStatic = inInterface || fieldModifiers.Contains("static");
			if (isStatic != staticMembers)
				return;

			MemberKind kind = fieldModifiers.Contains("private") ? MemberKind.PrivateField : MemberKind.NonPrivateField;
			foreach (ArgumentInfo field in ParseFieldDeclarators(declaration.Text))
				table.AddMember(declaration.Owner, new MemberSymbol(field.Name, kind, declaration.Owner, false, isStatic, kind == MemberKind.PrivateField, false, new ArgumentInfo("", field.TypeName, field.GenericArguments, field.ArraySuffix, false), new List<ArgumentInfo>()));
		}
	}

	private static string TypeFullName(Declaration declaration)
	{
		ParseTypeHeader(declaration.Text, out _, out string name, out _, out _, out _, out _);
		if (declaration.Owner.Length > 0)
			return declaration.Owner + "." + name;
		return declaration.Package.Length > 0 ? declaration.Package + "." + name : name;
	}

	// The code split into declarations: braces, semicolons and parentheses outside comments and literals.
	private static List<Declaration> Scan(string code)
	{
		string text = NormalizeGenerics(BlankCommentsAndLiterals(code));
		List<Declaration> result = new List<Declaration>();
		Stack<Frame> frames = new Stack<Frame>();
		string package = "";
		int start = 0;
		int parens = 0;

		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '(')
				parens++;
			else if (c == ')' && parens > 0)
				parens--;
			if (parens > 0 || c != '{' && c != '}' && c != ';')
				continue;

			Frame top = frames.Count > 0 ? frames.Peek() : null;
			bool atTypeLevel = top == null || top.TypeName != null;
			// inside bodies only the braces matter
			string statement = atTypeLevel ? StripAnnotations(text.Substring(start, i - start)) : "";
			string owner = top == null ? "" : top.TypeName;
			TypeKind ownerKind = top == null ? TypeKind.None : top.Kind;

			if (c == '{')
			{
				if (!atTypeLevel || top != null && top.ExpectConstants)
				{
					frames.Push(new Frame { ContinuesStatement = true });
				}
				else if (IsTypeHeader(statement))
				{
					Declaration type = new Declaration { Kind = DeclarationKind.Type, Text = statement, Owner = owner, OwnerKind = ownerKind, Package = package,
						IsFunctional = System.Text.RegularExpressions.Regex.IsMatch(text.Substring(start, i - start), @"@\s*(java\.lang\.)?FunctionalInterface\b") };
					result.Add(type);
					ParseTypeHeader(statement, out TypeKind kind, out _, out _, out _, out _, out _);
					frames.Push(new Frame { TypeName = TypeFullName(type), Kind = kind, ExpectConstants = kind == TypeKind.EnumType });
					start = i + 1;
				}
				else if (IsMethodHeader(statement, owner))
				{
					result.Add(new Declaration { Kind = DeclarationKind.Method, Text = statement, Owner = owner, OwnerKind = ownerKind });
					frames.Push(new Frame());
					start = i + 1;
				}
				else if (statement.Length == 0 || statement == "static")
				{
					result.Add(new Declaration { Kind = owner.Length > 0 ? DeclarationKind.Initializer : DeclarationKind.Statement, Text = statement, Owner = owner });
					frames.Push(new Frame());
					start = i + 1;
				}
				else if (IndexOfTopLevel(statement, '=') > -1 || statement.Contains("->"))
				{
					// an array initializer, lambda or anonymous class inside a field declaration
					frames.Push(new Frame { ContinuesStatement = true });
				}
				else
				{
					// a statement block of a snippet, or a body that declares nothing here (a record's compact constructor)
					if (owner.Length == 0)
						result.Add(new Declaration { Kind = DeclarationKind.Statement, Text = statement });
					frames.Push(new Frame());
					start = i + 1;
				}
			}
			else if (c == '}')
			{
				if (frames.Count == 0)
				{
					start = i + 1;
					continue;
				}

				Frame closed = frames.Pop();
				if (closed.ExpectConstants && statement.Length > 0)
					result.Add(new Declaration { Kind = DeclarationKind.EnumConstants, Text = statement, Owner = closed.TypeName, OwnerKind = closed.Kind });
				if (!closed.ContinuesStatement)
					start = i + 1;
			}
			else if (atTypeLevel)
			{
				if (top != null && top.ExpectConstants)
				{
					result.Add(new Declaration { Kind = DeclarationKind.EnumConstants, Text = statement, Owner = owner, OwnerKind = ownerKind });
					top.ExpectConstants = false;
				}
				else if (statement.StartsWith("package "))
					package = statement.Substring("package ".Length).Replace(" ", "");
				else if (statement.Length > 0 && !statement.StartsWith("import "))
				{
					DeclarationKind kind = DeclarationKind.Statement;
					if (IsMethodHeader(statement, owner))
						kind = DeclarationKind.Method;
					else if (owner.Length > 0 || StripModifiers(statement, out _).Exists(word => word != "final"))
						kind = DeclarationKind.Field;
					result.Add(new Declaration { Kind = kind, Text = statement, Owner = owner, OwnerKind = ownerKind });
				}
				start = i + 1;
			}
		}

		return result;
	}

	private static bool IsTypeHeader(string header)
	{
		return ParseTypeHeader(header, out _, out string name, out _, out _, out _, out _) && name.Length > 0;
	}

	private static bool ParseTypeHeader(string header, out TypeKind kind, out string name, out int arity, out List<string> headerModifiers, out List<string> extended, out List<string> implemented)
	{
		kind = TypeKind.None;
		name = "";
		arity = 0;
		extended = new List<string>();
		implemented = new List<string>();
		headerModifiers = StripModifiers(header, out string rest);

		string keyword = LeadingIdentifier(rest.TrimStart('@'));
		if (keyword == "class" || keyword == "record")
			kind = TypeKind.ClassType;
		else if (keyword == "interface")
			kind = TypeKind.InterfaceType;
		else if (keyword == "enum")
			kind = TypeKind.EnumType;
		else
			return false;

		rest = rest.TrimStart('@').Substring(keyword.Length).TrimStart();
		name = LeadingIdentifier(rest);
		rest = rest.Substring(name.Length).TrimStart();
		if (rest.StartsWith("<"))
		{
			int close = MatchingClose(rest, 0);
			arity = SplitTopLevel(rest.Substring(1, close - 1), ',').Count;
			rest = rest.Substring(close + 1).TrimStart();
		}
		if (rest.StartsWith("("))
			rest = rest.Substring(MatchingClose(rest, 0) + 1).TrimStart();

		List<string> current = null;
		foreach (string part in SplitWords(rest))
		{
			if (part == "extends")
				current = extended;
			else if (part == "implements")
				current = implemented;
			else if (part == "permits")
				current = null;
			else if (current != null)
				current.AddRange(SplitTopLevel(part, ','));
		}
		extended.RemoveAll(written => written.Length == 0);
		implemented.RemoveAll(written => written.Length == 0);
		return true;
	}

	// "[modifiers] [<T>] ReturnType name(...)" or a constructor "[modifiers] TypeName(...)".
	private static bool IsMethodHeader(string header, string owner)
	{
		int open = IndexOfTopLevel(header, '(');
		if (open < 0)
			return false;

		string prefix = header.Substring(0, open);
		if (IndexOfTopLevel(prefix, '=') > -1 || prefix.Contains("->"))
			return false;

		StripModifiers(prefix, out string rest);
		List<string> words = SplitWords(rest);
		if (words.Count > 0 && words[0].StartsWith("<"))
			words.RemoveAt(0);

		string simpleOwner = owner.Substring(owner.LastIndexOf('.') + 1);
		if (words.Count == 1)
			return owner.Length > 0 && words[0] == simpleOwner;
		return words.Count == 2 && IsIdentifier(words[1]) && !statementKeywords.Contains(words[0]) && !statementKeywords.Contains(words[1]);
	}

	private static MemberSymbol ParseMethod(string header, string owner, bool inInterface)
	{
		int open = IndexOfTopLevel(header, '(');
		List<string> methodModifiers = StripModifiers(header.Substring(0, open), out string rest);
		List<string> words = SplitWords(rest);
		if (words.Count > 0 && words[0].StartsWith("<"))
			words.RemoveAt(0);

		bool isConstructor = words.Count == 1;
		string name = words[words.Count - 1];
		ArgumentInfo returnType = null;
		if (!isConstructor && words[0] != "void")
		{
			SplitType(words[0], out string typeName, out string genericSuffix, out string arraySuffix);
			returnType = new ArgumentInfo("", typeName, StripBrackets(genericSuffix), arraySuffix, false);
		}

		List<ArgumentInfo> parameters = ParseParameters(header);

		bool isStatic = methodModifiers.Contains("static");
		bool isPrivate = methodModifiers.Contains("private");
		bool isAbstract = methodModifiers.Contains("abstract") || inInterface && !isStatic && !isPrivate && !methodModifiers.Contains("default");
		return new MemberSymbol(name, MemberKind.Method, owner, isConstructor, isStatic, isPrivate, isAbstract, returnType, parameters);
	}

	// The parameters of the first parameter list in a method header.
	internal static List<ArgumentInfo> ParseParameters(string header)
	{
		List<ArgumentInfo> parameters = new List<ArgumentInfo>();
		header = NormalizeGenerics(header);
		int open = IndexOfTopLevel(header, '(');
		if (open < 0)
			return parameters;

		int close = MatchingClose(header, open);
		foreach (string parameter in SplitTopLevel(header.Substring(open + 1, close - open - 1), ','))
		{
			StripModifiers(StripAnnotations(parameter), out string declaration);
			declaration = StripAnnotations(declaration);
			List<string> parts = SplitWords(declaration.Replace("...", "[] "));
			if (parts.Count < 2)
				continue;
			string name = LeadingIdentifier(parts[parts.Count - 1]);
			SplitType(parts[0], out string typeName, out string genericSuffix, out string arraySuffix);
			if (parts[parts.Count - 1].Contains("["))
				arraySuffix += "[]";
			parameters.Add(new ArgumentInfo(name, typeName, StripBrackets(genericSuffix), arraySuffix, declaration.Contains("...")));
		}
		return parameters;
	}

	// "int a = 1, b[]" gives a and b with their types.
	private static List<ArgumentInfo> ParseFieldDeclarators(string statement)
	{
		List<ArgumentInfo> fields = new List<ArgumentInfo>();
		StripModifiers(statement, out string rest);
		int equals = IndexOfTopLevel(rest, '=');
		string declared = equals > -1 ? rest.Substring(0, equals) : rest;
		List<string> words = SplitWords(declared);
		if (words.Count < 2)
			return fields;

		SplitType(words[0], out string typeName, out string genericSuffix, out string arraySuffix);
		string names = string.Join(" ", words.GetRange(1, words.Count - 1)) + (equals > -1 ? rest.Substring(equals) : "");
		foreach (string declarator in SplitTopLevel(names, ','))
		{
			string name = LeadingIdentifier(declarator.Trim());
			string nameSuffix = declarator.Trim().Substring(name.Length).TrimStart().StartsWith("[") ? "[]" : "";
			if (name.Length > 0)
				fields.Add(new ArgumentInfo(name, typeName, StripBrackets(genericSuffix), arraySuffix + nameSuffix, false));
		}
		return fields;
	}

	// "List<String>[]" gives "List", "<String>", "[]".
	private static void SplitType(string written, out string name, out string genericSuffix, out string arraySuffix)
	{
		string text = written.Trim();
		int angle = text.IndexOf('<');
		int bracket = text.IndexOf('[', angle > -1 ? MatchingClose(text, angle) : 0);
		arraySuffix = bracket > -1 ? text.Substring(bracket) : "";
		text = bracket > -1 ? text.Substring(0, bracket) : text;
		name = angle > -1 ? text.Substring(0, angle) : text;
		genericSuffix = angle > -1 ? text.Substring(angle) : "";
	}

	private static string StripBrackets(string genericSuffix)
	{
		return genericSuffix.Length > 2 ? genericSuffix.Substring(1, genericSuffix.Length - 2) : "";
	}

	private static List<string> StripModifiers(string text, out string rest)
	{
		List<string> found = new List<string>();
		rest = text.Trim();
		string word;
		while ((word = LeadingIdentifier(rest)).Length > 0 && (modifiers.Contains(word) || word == "non" && rest.StartsWith("non-sealed")))
		{
			if (word == "non")
				word = "non-sealed";
			found.Add(word);
			rest = rest.Substring(word.Length).TrimStart();
		}
		return found;
	}

	private static string StripAnnotations(string text)
	{
		string rest = text.Trim();
		while (rest.StartsWith("@") && !rest.StartsWith("@interface"))
		{
			int end = 1 + LeadingIdentifier(rest.Substring(1)).Length;
			while (end < rest.Length && rest[end] == '.')
				end += 1 + LeadingIdentifier(rest.Substring(end + 1)).Length;
			string after = rest.Substring(end).TrimStart();
			rest = after.StartsWith("(") ? after.Substring(MatchingClose(after, 0) + 1).TrimStart() : after;
		}
		return rest;
	}

	// Words separated by white space; a generic argument list stays with its word ("Map<K, V> m" gives "Map<K, V>", "m").
	private static List<string> SplitWords(string text)
	{
		List<string> words = new List<string>();
		StringBuilder word = new StringBuilder();
		int depth = 0;
		foreach (char c in text)
		{
			if (c == '<')
				depth++;
			else if (c == '>')
				depth--;

			if (char.IsWhiteSpace(c) && depth == 0)
			{
				if (word.Length > 0)
					words.Add(word.ToString());
				word.Clear();
			}
			else if (!char.IsWhiteSpace(c) || depth > 0)
			{
				if (depth == 0 && c == '[' && word.Length == 0 && words.Count > 0)
				{
					// "int []" belongs to the type
					word.Append(words[words.Count - 1]);
					words.RemoveAt(words.Count - 1);
				}
				word.Append(c);
			}
		}
		if (word.Length > 0)
			words.Add(word.ToString());
		return words;
	}

	// Splits at separators outside (), [], {} and <>.
	internal static List<string> SplitTopLevel(string text, char separator) =>
		text.Trim().Length == 0 ? new List<string>() : Brackets.SplitOutside(text, separator, true).Select(part => part.Trim()).ToList();

	private static int IndexOfTopLevel(string text, char wanted)
	{
		int depth = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == wanted && depth == 0)
				return i;
			if (c == '(' || c == '[' || c == '{' || c == '<')
				depth++;
			else if (c == ')' || c == ']' || c == '}' || c == '>' && i > 0 && text[i - 1] != '-')
				depth--;
		}
		return -1;
	}

	// the closing bracket of the one at open; an unclosed bracket runs to the end of the text
	private static int MatchingClose(string text, int open)
	{
		int close = Brackets.FindClosing(text, open);
		return close > -1 ? close : text.Length - 1;
	}

	// the identifier the text starts with (none after leading white space)
	private static string LeadingIdentifier(string text) => text.Length > 0 && Identifiers.IsIdentifierStart(text[0]) ? Identifiers.IdentifierAt(text, 0) : "";

	private static bool IsIdentifier(string word) => Identifiers.IsIdentifier(word);

	// Stage 1 may already have written generic arguments as "(Of T)": read them as "<T>".
	internal static string NormalizeGenerics(string text)
	{
		if (text.IndexOf("(Of ") == -1)
			return text;

		StringBuilder result = new StringBuilder(text);
		Stack<bool> opened = new Stack<bool>();
		for (int i = 0; i < result.Length; i++)
		{
			if (result[i] == '(')
			{
				bool isGeneric = i + 4 <= result.Length && result.ToString(i, 4) == "(Of ";
				opened.Push(isGeneric);
				if (isGeneric)
				{
					result[i] = '<';
					result.Remove(i + 1, 3);
				}
			}
			else if (result[i] == ')' && opened.Count > 0 && opened.Pop())
				result[i] = '>';
		}
		return result.ToString();
	}

	// Comments become spaces and literals keep only their quotes, so that their braces and semicolons are not read.
	private static string BlankCommentsAndLiterals(string code)
	{
		StringBuilder result = new StringBuilder(code.Length);
		int i = 0;
		while (i < code.Length)
		{
			char c = code[i];
			if (c == '/' && i + 1 < code.Length && code[i + 1] == '/')
			{
				while (i < code.Length && code[i] != '\n')
				{
					result.Append(' ');
					i++;
				}
			}
			else if (c == '/' && i + 1 < code.Length && code[i + 1] == '*')
			{
				int end = code.IndexOf("*/", i + 2);
				end = end == -1 ? code.Length : end + 2;
				for (; i < end; i++)
					result.Append(code[i] == '\n' ? '\n' : ' ');
			}
			else if (c == '"' || c == '\'')
			{
				result.Append(c);
				i++;
				while (i < code.Length && code[i] != c && code[i] != '\n')
				{
					if (code[i] == '\\')
					{
						result.Append(' ');
						i++;
					}
					if (i < code.Length)
					{
						result.Append(' ');
						i++;
					}
				}
				if (i < code.Length)
				{
					result.Append(code[i]);
					i++;
				}
			}
			else
			{
				result.Append(c);
				i++;
			}
		}
		return result.ToString();
	}
}
