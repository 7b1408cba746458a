/*
 * Turns an anonymous class instantiation into a separately named static nested class. The pattern
 * is a `new` expression whose argument list ends a line, with the class body opening with `{` on
 * the next non-blank line. IsAnonymousInnerClassDeclaration recognizes the pattern.
 * CreateAnonymousClassForLiveVariables then rewrites the instantiating line to call the new class,
 * builds the class text with a constructor for the outer instance, captured arguments and live
 * variables, and queues it in AnonymousInnerClassStatements. CreateAnonymousClasses later splices
 * the queued classes into the output lines and empties the queue, while AnonymousClassCounts
 * numbers classes per base type until Initialize or ClearData resets it.
 */
using System;
using System.Collections.Generic;

internal static class AnonymousInnerClasses
{
	/// <summary>
	/// Discards queued class bodies as well as the per-base-type numbering, whereas Initialize
	/// alone keeps any queued classes.
	/// </summary>
	public static void ClearData()
	{
		AnonymousInnerClassStatements.Clear();
		Initialize();
	}

	public static string AnonymousClassName
	{
		get
		{
			return "AnonymousInnerClass";
		}
	}

	/// <summary>
	/// For a base type Listener this gives ListenerAnonymousInnerClass; any numeric suffix is
	/// appended by the caller.
	/// </summary>
	private static string GetAnonymousClassName(string baseTypeName)
	{
		return baseTypeName + AnonymousClassName;
	}

	/// <summary>
	/// Number of anonymous classes generated so far for each base type name; the first class of a
	/// base type gets no numeric suffix and later ones get the updated count.
	/// </summary>
	private static readonly Dictionary<string, int> AnonymousClassCounts = new Dictionary<string, int>();

	/// <summary>
	/// Pending generated classes, one line list per class, appended by
	/// CreateAnonymousClassForLiveVariables and emitted then cleared by CreateAnonymousClasses.
	/// </summary>
	private static readonly List<List<string>> AnonymousInnerClassStatements = new List<List<string>>();

	public static void Initialize()
	{
		AnonymousClassCounts.Clear();
	}

	/// <summary>
	/// Recognizes a line ending in `)` whose next non-blank line starts with `{` and whose final
	/// parenthesized group follows `new Type` (or VB `New Type`), optionally with type arguments.
	/// For `x = new Listener&lt;String&gt;()` followed by `{`, baseTypeName is `Listener`,
	/// typeArguments `&lt;String&gt;` and newPosition the index of `new`. All out values start
	/// empty or -1 before any checks run.
	/// </summary>
	public static bool IsAnonymousInnerClassDeclaration(string line, List<string> lines, int lineIndex, out string baseTypeName, out string typeArguments, out int newPosition, out int openingBraceLine, out int closingBraceLine)
	{
		baseTypeName = "";
		typeArguments = "";
		newPosition = -1;
		openingBraceLine = -1;
		closingBraceLine = -1;
		if (StringExtensions.EndsWithChar(line, ')'))
		{
			// A using statement that ends in `)` followed by a block has the same shape, so it is
			// rejected before any type parsing.
			if ((App.SourceIsCSharp || App.SourceIsCpp) && StringParser.MatchesAt(line, 0, "using ", true, true, true))
			{
				return false;
			}

			if (App.SourceIsVB && StringParser.MatchesAt(line, 0, "Using ", true, true, true))
			{
				return false;
			}

			int nextLine = CodeLines.NextNonBlankLine(lines, lineIndex + 1);

			if (nextLine > -1 && StringParser.MatchesAt(lines[nextLine], 0, '{', true))
			{
				openingBraceLine = nextLine;

				// Locates the `(` matching the final `)`, so the text before it should end with
				// the type being constructed.
				int argumentsStart = Brackets.FindOpeningBracket(line, line.Length - 1);

				if (argumentsStart > -1)
				{
					string beforeTypeArguments;
					string beforeArguments = line.Substring(0, argumentsStart).TrimEnd();

					string typeName;

					// Generic type arguments sit between the type name and the argument list; they
					// are split off so the type name parser sees a bare name, and kept in
					// typeArguments for the generated class header.
					if (StringExtensions.EndsWithChar(beforeArguments, '>'))
					{
						int typeArgumentsStart = Brackets.FindOpeningBracket(beforeArguments, beforeArguments.Length - 1);

						if (typeArgumentsStart == -1)
						{
							return false;
						}

						beforeTypeArguments = beforeArguments.Substring(0, typeArgumentsStart).TrimEnd();
						typeArguments = beforeArguments.Substring(typeArgumentsStart);
					}
					else
					{
						beforeTypeArguments = beforeArguments;
					}

					typeName = TypeNameParser.GetTypeNameBefore(beforeTypeArguments, -1);

					if (typeName.Length > 0)
					{
						bool isNewExpression;

						// Only a `new` keyword directly before the type name makes this an
						// instantiation; any other text before the name leads to a false result.
						if (App.SourceIsVB && StringExtensions.EndsWithOrdinal(beforeTypeArguments.TrimEnd(), "New " + typeName))
						{
							isNewExpression = true;
							newPosition = StringParser.FindWordBefore(line, "New ", argumentsStart, true);
						}
						else if (StringExtensions.EndsWithOrdinal(beforeTypeArguments.TrimEnd(), "new " + typeName))
						{
							isNewExpression = true;
							newPosition = StringParser.FindWordBefore(line, "new ", argumentsStart, true);
						}
						else
						{
							isNewExpression = false;
						}

						if (isNewExpression)
						{
							baseTypeName = typeName;
							closingBraceLine = Blocks.FindClosingBraceLine(lines, nextLine);
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Inserts each queued class after insertIndex, preceded by a blank line, indenting non-blank
	/// lines by StringParser.LineIndent and inserting whitespace-only lines as empty strings.
	/// insertIndex is advanced for every inserted line, so on return it points at the last one and
	/// the caller can keep inserting after it. Returns false and changes nothing when the queue is
	/// empty; otherwise the queue is cleared.
	/// </summary>
	public static bool CreateAnonymousClasses(List<string> lines, ref int insertIndex)
	{
		if (AnonymousInnerClassStatements.Count > 0)
		{
			foreach (List<string> classLines in AnonymousInnerClassStatements)
			{
				insertIndex++;
				lines.Insert(insertIndex, "");

				for (int i = 0; i < classLines.Count; i++)
				{
					insertIndex++;

					if (classLines[i].Trim().Length == 0)
					{
						lines.Insert(insertIndex, "");
					}
					else
					{
						lines.Insert(insertIndex, StringParser.LineIndent + classLines[i]);
					}
				}
			}

			AnonymousInnerClassStatements.Clear();

			return true;
		}

		return false;
	}

	/// <summary>
	/// Builds the named class for the anonymous instantiation at lineIndex, rewrites line in place
	/// to construct it, and queues the class text. When isInstanceContext is set and neither
	/// skipMemberAnalysis nor a leading super call applies, the class gets an outer-instance field
	/// and the new expression passes this first. Argument order in the rewritten call (this,
	/// captured arguments, live variables) matches the parameter order of the generated
	/// constructor. Returns false if the body's closing brace or the end of a trailing argument
	/// cannot be found.
	/// </summary>
	public static bool CreateAnonymousClassForLiveVariables(ref string line, bool isInstanceContext, bool skipMemberAnalysis, Dictionary<string, string> variableTypes, Dictionary<string, string> variableGenerics, string baseTypeName, string typeArguments, List<string> lines, int lineIndex, int newPosition)
	{
		// A line starting with a super( call skips the outer-instance field, the leading this
		// argument and member analysis in every later check.
		bool startsWithSuperCall = StringParser.MatchesAt(line, 0, Keywords.Super + "(", true, true, true);
		bool passOuterInstance = false;
		int outerInstanceDepth = 0;

		int argumentsStart = line.IndexOf('(', newPosition);
		string arguments;
		if (argumentsStart > -1)
		{
			arguments = Brackets.GetParenthesizedContents(line, argumentsStart);
		}
		else
		{
			arguments = "";
		}

		// Outer-member rewriting is tried on a copy of the line only to learn whether the
		// arguments refer to the outer instance; the line itself is left unchanged here.
		if (isInstanceContext && !skipMemberAnalysis && !startsWithSuperCall)
		{
			string convertedLine = line;
			TypeRegistry.Instance.ChangeToOuterClassGetter(ref convertedLine, false);
			TypeRegistry.Instance.ApplyStaticImports(ref convertedLine, false);

			if (line != convertedLine)
			{
				int newKeywordPosition = StringParser.IndexOfWord(convertedLine, Keywords.New, 0, true);
				int convertedArgumentsStart = convertedLine.IndexOf('(', newKeywordPosition);
				string convertedArguments = Brackets.GetParenthesizedContents(convertedLine, convertedArgumentsStart);

				// If rewriting introduced this into arguments that had none, the base constructor
				// must receive the outer instance.
				if (StringParser.IndexOfWord(arguments, Keywords.This, 0, true) == -1 && StringParser.IndexOfWord(convertedArguments, Keywords.This, 0, true) > -1)
				{
					passOuterInstance = true;
				}

				if (StringParser.IndexOfWord(arguments, OuterClassAccess.OuterInstanceName, 0, true) == -1)
				{
					int outerInstancePosition = StringParser.IndexOfWord(convertedArguments, OuterClassAccess.OuterInstanceName, 0, true);
					if (outerInstancePosition > -1)
					{
						outerInstanceDepth = 1;
						passOuterInstance = true;

						// Counts chained outer-instance accesses: converted arguments holding the
						// outer-instance name followed once by a dot and the same name give depth
						// 2, which the base constructor call later reproduces as a chain.
						while (StringExtensions.StartsWithOrdinal(convertedArguments.Substring(outerInstancePosition + OuterClassAccess.OuterInstanceName.Length), "." + OuterClassAccess.OuterInstanceName))
						{
							outerInstanceDepth++;
							outerInstancePosition += OuterClassAccess.OuterInstanceName.Length + 1;
						}
					}
				}
			}
		}

		// Returns before the per-type counter is touched, so a missing closing brace does not
		// consume a class number.
		int closingBraceLine = Blocks.FindClosingBraceLine(lines, lineIndex + 1);
		if (closingBraceLine == -1)
		{
			return false;
		}

		string suffix;
		// First class for a base type sets its counter to 1 with no suffix; the second raises it
		// to 2 and uses suffix 2, giving ListenerAnonymousInnerClass2 for base type Listener.
		if (AnonymousClassCounts.ContainsKey(baseTypeName))
		{
			Dictionary<string, int> counts = AnonymousClassCounts;
			string key = baseTypeName;
			int count = counts[key];
			counts[key] = count + 1; count = AnonymousClassCounts[baseTypeName];
			suffix = count.ToString();
		}
		else
		{
			AnonymousClassCounts.Add(baseTypeName, 1);
			suffix = "";
		}

		// Generic arguments are stripped so the class name is a plain identifier.
		string className = GetAnonymousClassName(CodeLines.GetTypeNameWithoutGenerics(baseTypeName)) + suffix;

		if (App.IndentAnonymousClasses)
		{
			AnonymousClassIndenter.IndentAnonymousClassStatement(className);
		}

		List<string> capturedArguments = new List<string>();
		List<string> constructorParameters = new List<string>();
		List<string> baseArguments = new List<string>();

		// Splits arguments at top-level commas. this becomes the outer-instance name for the base
		// call, literals pass through, and anything rooted in an identifier is captured: the full
		// expression goes into the new call, and its last dotted segment names both a constructor
		// parameter and the base-call argument. For `values[i]` the index is stripped, giving
		// captured `values[i]`, base argument `values` and a parameter typed by inference on
		// `values[i]`, or UnknownType when inference fails.
		if (argumentsStart > -1 && arguments.Length > 0)
		{
			foreach (string argument in StringParser.SplitOutsideBrackets(arguments, ',', false))
			{
				string trimmedArgument = argument.Trim();
				if (trimmedArgument == Keywords.This)
				{
					baseArguments.Add(OuterClassAccess.OuterInstanceName);
				}
				else if (CodeLines.IsLiteral(trimmedArgument))
				{
					baseArguments.Add(trimmedArgument);
				}
				else
				{
					string variableName = CodeLines.RemoveCasts(trimmedArgument);
					if (StringExtensions.EndsWithChar(variableName, ']'))
					{
						int squareBracketPosition = Brackets.FindOpeningSquareBracket(variableName, variableName.Length - 1);
						variableName = variableName.Substring(0, squareBracketPosition).TrimEnd();
					}

					if (StringExtensions.EndsWithChar(variableName, ')'))
					{
						int parenthesisPosition = Brackets.FindOpeningBracket(variableName, variableName.Length - 1);
						variableName = variableName.Substring(0, parenthesisPosition).TrimEnd();
					}

					if (TypeNameParser.IsIdentifier(variableName))
					{
						capturedArguments.Add(trimmedArgument);

						int dotPosition = StringParser.LastIndexOfOutsideBrackets(variableName, '.', variableName.Length - 1);
						if (dotPosition > -1)
						{
							variableName = variableName.Substring(dotPosition + 1);
						}

						baseArguments.Add(variableName);

						string typeName;
						string typeGenerics;
						string typeArraySuffix;
						if (TypeInference.TryGetExpressionType(trimmedArgument, out typeName, out typeGenerics, out typeArraySuffix, false, false))
						{
							constructorParameters.Add(typeName + typeGenerics + typeArraySuffix + " " + variableName);
						}
						else
						{
							constructorParameters.Add("UnknownType " + variableName);
						}
					}
					else
					{
						baseArguments.Add(trimmedArgument);
					}
				}
			}
		}

		string trailingCode = "";
		// Unclosed brackets on the instantiating line mean the expression continues after the
		// body, as in `call(new Listener()` with the body ending on a lone `}`. The next line is
		// then scanned for where those brackets close: for `);` the `)` empties the stack, the `;`
		// is included, trailingCode becomes `);` and the emptied line is marked ignore.
		Stack<BracketType> openBrackets = Brackets.GetUnclosedBrackets(line, line.Length);

		if (openBrackets.Count > 0 && lines[closingBraceLine].Trim() == "}")
		{
			int nextLine = CodeLines.NextNonBlankLine(lines, closingBraceLine + 1);
			if (nextLine > -1)
			{
				string nextLineText = lines[nextLine].TrimEnd();

				int argumentEnd = FindArgumentEnd(nextLineText, openBrackets);
				if (argumentEnd == -1)
				{
					return false;
				}

				if (argumentEnd + 1 < nextLineText.Length && nextLineText[argumentEnd + 1] == ';')
				{
					argumentEnd++;
				}

				trailingCode = nextLineText.Substring(0, argumentEnd + 1).TrimStart();

				nextLineText = StringParser.GetLeadingWhitespace(nextLineText) + nextLineText.Substring(argumentEnd + 1);

				if (nextLineText.Trim().Length == 0)
				{
					lines[nextLine] = "ignore";
				}
				else
				{
					lines[nextLine] = nextLineText;
				}

				// If the captured tail does not end the statement, following lines not already
				// marked ignore are appended and marked ignore until the text ends with `;`.
				if (trailingCode.Length > 0 && !StringExtensions.EndsWithChar(trailingCode, ';'))
				{
					for (int j = nextLine; j < lines.Count; j++)
					{
						if (lines[j] != "ignore")
						{
							trailingCode += lines[j].Trim();

							lines[j] = "ignore";

							if (StringExtensions.EndsWithChar(trailingCode, ';'))
							{
								break;
							}
						}
					}
				}
			}
		}
		else
		{
			// Here the closing brace line carries the tail itself, so `});` gives trailingCode
			// `);`; a following line that is `};`, `);` or a chained call starting with `.` is
			// also absorbed.
			trailingCode = lines[closingBraceLine].TrimStart().TrimStart('}', ' ').TrimEnd();

			int nextLine = CodeLines.NextNonBlankLine(lines, closingBraceLine + 1);

			if (nextLine > -1)
			{
				string nextLineText = lines[nextLine].Trim();

				if (nextLineText == "};" || nextLineText == ");" || StringExtensions.StartsWithChar(nextLineText, '.'))
				{
					trailingCode += nextLineText;
					lines[nextLine] = "ignore";
				}
			}
		}

		List<string> classLines = new List<string>();

		// A base type the registry knows as a class has its members loaded and registered, so
		// members in the body can be resolved against it; an interface gets implements instead of
		// extends.
		bool isInterface = DeclarationAnalyzer.IsInterface(baseTypeName);

		if (!isInterface)
		{
			TypeInfo baseType = TypeRegistry.Instance.FindType(baseTypeName);
			if (baseType != null)
			{
				if (baseType.Kind == TypeKind.InterfaceType)
				{
					isInterface = true;
				}
				else
				{
					TypeRegistry.Instance.LoadTypeMembers(baseType.QualifiedName, baseType.Name, null, baseType.ContainingClassName, baseType.TypeParameterCount, ClassContext.Instance.ImportedNamespaces, ClassContext.Instance.CurrentPackage);
					DeclarationAnalyzer.RegisterBaseTypeMembers(baseType, "");
				}
			}
		}

		if (isInterface)
		{
			classLines.Add(string.Concat("private static class ", className, " implements ", baseTypeName, typeArguments));
		}
		else
		{
			classLines.Add(string.Concat("private static class ", className, " extends ", baseTypeName, typeArguments));
		}

		classLines.Add("{");

		string qualifiedClassName;
		if (ClassContext.Instance.CurrentClassPath.Length > 0)
		{
			qualifiedClassName = ClassContext.Instance.CurrentClassPath + "." + className;
		}
		else
		{
			qualifiedClassName = className;
		}

		// Registers the generated class under the current class path, so inside Outer it is known
		// as Outer followed by a dot and the class name.
		TypeRegistry.Instance.AddType(className, new TypeInfo(className, qualifiedClassName, TypeKind.ClassType, null, false, false));

		List<string> statementsInsideBraces = new List<string>();

		Blocks.GetStatementsInsideBraces(lines, lineIndex, statementsInsideBraces);

		if (statementsInsideBraces == null)
		{
			return false;
		}

		int firstStatementIndex = -1;
		List<string> fieldInitializations = null;
		bool hasLiveVariables = false;

		List<LiveVariable> liveVariables = new List<LiveVariable>();

		List<string> initializerStatements = null;
		bool foundInitializer = false;

		if (statementsInsideBraces.Count > 0)
		{
			firstStatementIndex = CodeLines.NextNonBlankLine(statementsInsideBraces, 0);

			if (firstStatementIndex > -1)
			{
				// FindLiveVariables is consulted only in an instance context; its result decides
				// whether live-variable fields, constructor parameters and call arguments are
				// added.
				if (isInstanceContext)
				{
					hasLiveVariables = TypeRegistry.Instance.FindLiveVariables(statementsInsideBraces, firstStatementIndex, liveVariables);
				}

				if (!skipMemberAnalysis && !startsWithSuperCall)
				{
					// braceDepth starts at 1 for the class body, so only depth-1 statements
					// (member declarations) are registered, while statements in nested method
					// bodies are only rewritten.
					int braceDepth = 1;
					for (int j = firstStatementIndex; j < statementsInsideBraces.Count; j++)
					{
						string statement = statementsInsideBraces[j].Trim();
						if (statement.Length != 0 && !StringExtensions.StartsWithOrdinal(statement, Comments.LineCommentMarker))
						{
							string comment;
							Comments.RemoveTrailingComment(ref statement, out comment);

							// Only the first initializer block is lifted out: its outer brace
							// lines are dropped and its statements later go into the generated
							// constructor, and entries equal to ignore are then removed from the
							// body.
							if (!foundInitializer && DeclarationAnalyzer.IsInitializerBlockStart(statementsInsideBraces, j, false))
							{
								initializerStatements = new List<string>();
								OuterClassAccess.GetInitializerStatements(statementsInsideBraces, j, initializerStatements);

								initializerStatements.RemoveAt(0);
								initializerStatements.RemoveAt(initializerStatements.Count - 1);

								for (int k = 0; k < statementsInsideBraces.Count; k++)
								{
									if (statementsInsideBraces[k] == "ignore")
									{
										statementsInsideBraces.RemoveAt(k);
										k--;
									}
								}

								foundInitializer = true;
							}
							else if (statement == "{")
							{
								braceDepth++;
							}
							else if (Blocks.IsClosingBrace(statement))
							{
								braceDepth--;
							}
							else
							{
								string originalStatement = statement;

								TypeRegistry.Instance.ChangeToOuterClassGetter(ref statement, true);

								TypeRegistry.Instance.ApplyStaticImports(ref statement, true);

								if (statement != originalStatement)
								{
									statementsInsideBraces[j] = StringParser.GetLeadingWhitespace(statementsInsideBraces[j]) + statement;
								}

								if (braceDepth == 1)
								{
									string removedModifiers;
									bool isFinal;
									bool isAbstract;
									bool isNative;
									OuterClassAccess.StripIllegalAddendums(ref statement, false, false, out removedModifiers, out isFinal, out isAbstract, out isNative);

									bool isMethodDeclaration = Blocks.IsMethodDeclaration(statement, statementsInsideBraces, j);

									DeclarationKind declarationKind = DeclarationAnalyzer.CheckForDeclaration(statement, isMethodDeclaration, "");

									// Entering the generated class makes the following method and
									// field registrations attach to it; ExitClass restores the
									// previous context.
									ClassContext.Instance.EnterClass(className, null, null, TypeKind.ClassType);

									if (declarationKind == DeclarationKind.MethodHeader)
									{
										string methodName = DeclarationAnalyzer.GetMethodName(statement);

										if (methodName.Length > 0)
										{
											bool isStatic = StringParser.MatchesAt(statement, 0, Modifiers.Static, true, true, true);

											TypeRegistry.Instance.AddMethod(statement, methodName, className, isStatic, isStatic, false, isFinal);
										}
									}
									else if (declarationKind == DeclarationKind.FieldDeclaration)
									{
										string fieldName = DeclarationAnalyzer.GetFieldName(statement);

										if (fieldName.Length > 0)
										{
											// A field initializer moves into the constructor: `int
											// count = 5;` stays in the body as `int count;` and
											// `count = 5;` is queued in fieldInitializations.
											int equalsPosition = statement.IndexOf('=');
											bool ignored;
											if (equalsPosition > -1)
											{
												if (fieldInitializations == null)
												{
													fieldInitializations = new List<string>();
												}

												fieldInitializations.Add(fieldName + " " + statement.Substring(equalsPosition));

												statement = statement.Substring(0, equalsPosition).TrimEnd() + ";";

												string newStatement = StringParser.GetLeadingWhitespace(statementsInsideBraces[j]) + statement;

												statementsInsideBraces[j] = newStatement;
											}

											FieldConverter.ConvertFieldDeclaration(ref statement, className, true, null, lines, "", out ignored, variableTypes, variableGenerics);
										}
									}

									ClassContext.Instance.ExitClass();
								}
							}
						}
					}
				}
			}
		}

		// Keeps the text before `new`, then the generated class name and the argument list built
		// below, followed by trailingCode.
		line = line.Substring(0, newPosition) + Keywords.New + " " + className + "(";

		string newArguments = "";

		if (isInstanceContext && !skipMemberAnalysis && !startsWithSuperCall)
		{
			newArguments = Keywords.This;
		}

		foreach (string capturedArgument in capturedArguments)
		{
			if (newArguments.Length > 0)
			{
				newArguments += ", ";
			}

			newArguments += capturedArgument;
		}

		if (hasLiveVariables)
		{
			foreach (LiveVariable liveVariable in liveVariables)
			{
				// A live variable whose name already appears as a captured argument is not passed
				// twice.
				if (!capturedArguments.Contains(liveVariable.Name))
				{
					if (newArguments.Length > 0)
					{
						newArguments += ", ";
					}

					newArguments += liveVariable.Name;
				}
			}
		}

		line = line + newArguments + ")" + trailingCode;

		string constructorParameterList = "";

		// The outer-instance field is final except for a C++ target, and is registered as a field
		// of the generated class so later member lookups inside it resolve.
		if (isInstanceContext && !skipMemberAnalysis && !startsWithSuperCall)
		{
			string outerClassName = ClassContext.Instance.GetCurrentClassName();

			if (outerClassName.Length == 0)
			{
				outerClassName = "MissingClass";
			}

			string outerTypeParameters = ClassContext.Instance.CurrentTypeParameters;

			if (App.TargetIsCpp)
			{
				classLines.Add(Formatting.Indent + "private " + outerClassName + outerTypeParameters + " " + OuterClassAccess.OuterInstanceName + ";");
			}
			else
			{
				classLines.Add(Formatting.Indent + "private final " + outerClassName + outerTypeParameters + " " + OuterClassAccess.OuterInstanceName + ";");
			}

			classLines.Add("");

			// Constructor parameters begin with the outer instance typed with the outer class's
			// type parameters, matching the leading this argument of the rewritten call.
			constructorParameterList = outerClassName + outerTypeParameters + " " + OuterClassAccess.OuterInstanceName;

			ClassContext.Instance.EnterClass(className, null, null, TypeKind.ClassType);

			string outerTypeArguments = Generics.GetTypeArguments(outerTypeParameters);

			TypeRegistry.Instance.AddField(OuterClassAccess.OuterInstanceName, true, true, className, outerClassName, false, false, outerTypeArguments, "", outerClassName, "");

			ClassContext.Instance.ExitClass();
		}

		foreach (string constructorParameter in constructorParameters)
		{
			if (constructorParameterList.Length > 0)
			{
				constructorParameterList += ", ";
			}

			constructorParameterList += constructorParameter;
		}

		if (hasLiveVariables)
		{
			foreach (LiveVariable liveVariable in liveVariables)
			{
				ClassContext.Instance.EnterClass(className, null, null, TypeKind.ClassType);

				string fieldDeclaration = liveVariable.Type.Name + liveVariable.Type.JavaTypeArguments + liveVariable.Type.ArraySuffix + " " + liveVariable.Name;

				TypeRegistry.Instance.AddField(liveVariable.Name, true, true, className, liveVariable.Type.Name, false, false, liveVariable.Type.JavaTypeArguments, liveVariable.Type.ArraySuffix, liveVariable.Type.FullName, "");

				ClassContext.Instance.ExitClass();

				classLines.Add(Formatting.Indent + "private " + fieldDeclaration + ";");

				// A live variable whose declaration text already appears among captured-argument
				// parameters is not added to the signature again, though its field is still
				// declared.
				if (!constructorParameters.Contains(fieldDeclaration))
				{
					if (constructorParameterList.Length > 0)
					{
						constructorParameterList += ", ";
					}

					constructorParameterList += fieldDeclaration;
				}
			}

			classLines.Add("");
		}

		// A constructor is generated only when there is something to pass to the base type or to
		// initialize: arguments, an outer instance, live variables, field initializers or an
		// initializer block.
		if (arguments.Length > 0 | passOuterInstance | (isInstanceContext && !skipMemberAnalysis && !startsWithSuperCall) | (liveVariables.Count > 0 || fieldInitializations != null || initializerStatements != null))
		{
			classLines.Add(Formatting.Indent + "public " + className + "(" + constructorParameterList + ")");
			classLines.Add(Formatting.Indent + "{");

			// The base constructor call passes the outer-instance chain first when needed, then
			// the base arguments in source order, using MyBase, super or base according to the
			// target language.
			if (arguments.Length > 0 | passOuterInstance)
			{
				string baseCallArguments = "";
				if (passOuterInstance)
				{
					baseCallArguments = StringParser.Repeat(outerInstanceDepth, OuterClassAccess.OuterInstanceName + ".") + OuterClassAccess.OuterInstanceName;
				}

				foreach (string baseArgument in baseArguments)
				{
					if (baseCallArguments.Length > 0)
					{
						baseCallArguments += ", ";
					}

					baseCallArguments += baseArgument;
				}

				if (App.TargetIsVB)
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + "MyBase(" + baseCallArguments + ");");
				}
				else if (App.TargetIsJava)
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + "super(" + baseCallArguments + ");");
				}
				else if (App.TargetIsCSharp || App.TargetIsCpp || App.TargetIsCSharpVariant)
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + "base(" + baseCallArguments + ");");
				}
			}

			if (isInstanceContext && !skipMemberAnalysis && !startsWithSuperCall)
			{
				if (App.TargetIsVB)
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + "Me." + OuterClassAccess.OuterInstanceName + " = " + OuterClassAccess.OuterInstanceName + ";");
				}
				else
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + "this." + OuterClassAccess.OuterInstanceName + " = " + OuterClassAccess.OuterInstanceName + ";");
				}
			}

			// Each live variable is assigned to its same-named field, with Me. for a VB target and
			// this. otherwise.
			foreach (LiveVariable liveVariable in liveVariables)
			{
				if (App.TargetIsVB)
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + "Me." + liveVariable.Name + " = " + liveVariable.Name + ";");
				}
				else
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + "this." + liveVariable.Name + " = " + liveVariable.Name + ";");
				}
			}

			if (fieldInitializations != null)
			{
				foreach (string fieldInitialization in fieldInitializations)
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + fieldInitialization);
				}
			}

			if (initializerStatements != null)
			{
				classLines.Add("");

				foreach (string initializerStatement in initializerStatements)
				{
					classLines.Add(Formatting.Indent + Formatting.Indent + initializerStatement.TrimStart());
				}
			}

			classLines.Add(Formatting.Indent + "}");
			classLines.Add("");
		}

		if (statementsInsideBraces.Count > 0)
		{
			if (firstStatementIndex > -1)
			{
				// Body lines are shifted left so the first statement sits one Formatting.Indent
				// deep: with the first statement indented 12 spaces and a 4-space indent, 8
				// characters are removed from every line from there on. In this pass, lines
				// starting with `@@Override ` lose that marker when the base is an interface.
				int indentToRemove = StringParser.GetLeadingWhitespace(statementsInsideBraces[firstStatementIndex]).Length - Formatting.Indent.Length;

				if (indentToRemove > 0)
				{
					for (int j = firstStatementIndex; j < statementsInsideBraces.Count; j++)
					{
						string statementLine = statementsInsideBraces[j];

						if (isInterface && StringParser.MatchesAt(statementLine, 0, "@@Override ", true, true, true))
						{
							statementLine = StringParser.ReplaceWord(statementLine, "@@Override ", "", false, true);
						}

						statementLine = StringParser.RemoveIndentation(statementLine, indentToRemove);

						statementsInsideBraces[j] = statementLine;
					}
				}
			}

			classLines.AddRange(statementsInsideBraces);
		}

		classLines.Add("}");

		AnonymousInnerClassStatements.Add(classLines);

		return true;
	}

	// Search for the end delimiter treating it as the start of the next method parameter
	private static int FindArgumentEnd(string text, Stack<BracketType> openBrackets)
	{
		// Each `)`, `]` or `}` matching the top of openBrackets pops it, and the position that
		// empties the stack is returned; a `,` returns the position just before it. String and
		// char literals and bracket pairs opened within this text are skipped whole. Returns -1 on
		// cancellation, an unterminated literal or bracket, or when no further delimiter occurs.
		// The caller's stack is popped as a side effect.
		int position = -1;

		while (position < text.Length - 1 && (position = text.IndexOfAny(ArgumentDelimiters, position + 1)) > -1)
		{
			if (App.CancelRequested)
			{
				return -1;
			}

			if (text[position] == ')' && openBrackets.Peek() == BracketType.Round)
			{
				openBrackets.Pop();

				if (openBrackets.Count == 0)
				{
					break;
				}
			}
			else if (text[position] == ']' && openBrackets.Peek() == BracketType.Square)
			{
				openBrackets.Pop();

				if (openBrackets.Count == 0)
				{
					break;
				}
			}
			else if (text[position] == '}' && openBrackets.Peek() == BracketType.Curly)
			{
				openBrackets.Pop();

				if (openBrackets.Count == 0)
				{
					break;
				}
			}
			else if (text[position] == '\"')
			{
				position = StringParser.FindStringLiteralEnd(text, position);

				if (position == -1)
				{
					break;
				}
			}
			else if (text[position] == '\'')
			{
				position = StringParser.FindCharLiteralEnd(text, position);

				if (position == -1)
				{
					break;
				}
			}
			else if (text[position] == ',')
			{
				position--;
				break;
			}
			else if (text[position] == '(' || text[position] == '{')
			{
				position = Brackets.FindClosingBracket(text, position);

				if (position == -1)
				{
					break;
				}
			}
			else if (text[position] == '[')
			{
				position = Brackets.FindClosingSquareBracket(text, position);

				if (position == -1)
				{
					break;
				}
			}
		}

		return position;
	}

	/// <summary>
	/// Characters the scan stops at: brackets, quote characters that start literals, and the comma
	/// that separates arguments.
	/// </summary>
	private static readonly char[] ArgumentDelimiters = { '(', ')', '[', ']', '{', '}', '\"', '\'', ',' };
}
