/*
 * Converts Java source text into VB.NET text in two line-by-line passes: MainPass rewrites Java
 * constructs into VB forms, and FinalPass finishes keywords, literals, arrays, nullable types,
 * properties and imports in text that may carry leftover markers. MainPass keeps a ConversionState
 * whose Blocks stack mirrors the open Java braces, so each closing brace can be paired with the
 * header that opened it. Both passes share one convention: the list of lines is edited in place
 * while it is walked, with helpers inserting lines ahead of the cursor and marking consumed lines
 * with the exact text "ignore", which both loops skip. The static ImportedPackages and
 * RemovableAccessors collections outlive a single call, so Reset must run between separate
 * conversions, and AddRemovableAccessor must run before FinalPass if trivial properties are to be
 * collapsed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JavaToVBConverter;

/// <summary>
/// Stateless apart from two static collections and the shared loop-condition buffer cleared by
/// Reset; every public entry point works on the string or list it is handed and on the static
/// helper classes it calls.
/// </summary>
internal static class ConversionPasses
{
	/// <summary>
	/// Package names gathered from package statements through SpecialConversions.RegisterPackage;
	/// FinalPass uses them, when UseImportsForPackages is on, to strip "package." prefixes from
	/// code lines and emit matching Imports lines.
	/// </summary>
	private static readonly List<string> ImportedPackages = new();
	/// <summary>
	/// Maps a file name to the accessor names that may be dropped for that file;
	/// HandlePropertyMethods looks a VB property name up here before blanking a trivial property,
	/// so an absent file key means nothing is collapsed.
	/// </summary>
	private static readonly Dictionary<string, List<string>> RemovableAccessors = new();

	/// <summary>
	/// Per-pass mutable state shared by MainPass and every handler it calls; a preliminary pass may
	/// be given an existing instance to carry on from, while the final pass always builds a new
	/// one.
	/// </summary>
	internal class ConversionState
	{
		/// <summary>
		/// Open constructs, innermost on top; headers push a Block and BlockClosing.CloseBlock pops
		/// one on a closing brace, and Count is used throughout as the current scope depth for
		/// SymbolTable calls such as RemoveScope.
		/// </summary>
		public Stack<Block> Blocks = new();
		/// <summary>
		/// Filled by LineAnalysis.HandleAliasImport from import lines and applied to each later
		/// line before conversion; type aliases are put back with RestoreAliases after conversion,
		/// while member aliases are never restored here.
		/// </summary>
		public Dictionary<string, string> TypeAliases = new();
		public Dictionary<string, string> MemberAliases = new();
		/// <summary>
		/// Collects namespace requirements from every final-pass code line, attribute text and
		/// inheritance line; BuildImports turns them into the Imports header at the end of
		/// MainPass.
		/// </summary>
		public ImportTracker Imports = new();
		/// <summary>
		/// Set when an enum header is classified and cleared when the enum's block ends, either
		/// through EnumHandling.Finish for complex enums or on enumEnded in HandleBraces.
		/// </summary>
		public bool InsideEnum;
		public EnumConversion EnumHandling = new();
		/// <summary>
		/// While true, lines are not classified and every line is converted as a statement. Method
		/// headers, try and do starts, and any unclassified line set it; only EndMethod clears it.
		/// </summary>
		public bool InsideMethod;
		public bool IsConstructor;
		public bool IsStaticMethod;
		public string MethodName = "";
		public string ReturnTypeName = "";
		/// <summary>
		/// Written as an out value by AnonymousTypes.ProcessAnnotations on every processed line,
		/// read by the method header handlers, and cleared after they use it and again in
		/// EndMethod.
		/// </summary>
		public bool HasOverrideAnnotation;
		/// <summary>
		/// Name of the most recent Java statement label ("name:"); the label line itself is
		/// consumed and not written to the output.
		/// </summary>
		public string LastLabel = "";
		/// <summary>
		/// Built by HandleMethodHeader when ConvertMethodHeader reports a return type, and used to
		/// rewrite values on Return lines; null outside methods and for methods without a reported
		/// return type.
		/// </summary>
		public ReturnTypeConversion ReturnTypeInfo;
		/// <summary>
		/// Same object as Imports, exposed under a second name.
		/// </summary>
		public ImportTracker CurrentClass => Imports;
		public ImportTracker Copyright_LorriVik_g3661 => Imports;
		// TypeTransformer's names: an @Override member of an enum that implements an interface, a static initializer
		public bool ImplementsInterface => HasOverrideAnnotation;
		/// <summary>
		/// True only for a member that is both a constructor and static, that is a static
		/// initializer treated as a Shared constructor.
		/// </summary>
		public bool IsStaticConstructor => IsConstructor && IsStaticMethod;
		// lines inside a method body of an enum are converted as any method's, not as enum members
		public bool IgnoreContent => InsideMethod;
		public readonly TypeHeader Header = new();
	}

	/// <summary>
	/// Clears everything that outlives a single MainPass or FinalPass call; without it, packages,
	/// removable accessors and pending loop-condition text from one conversion would leak into the
	/// next.
	/// </summary>
	public static void Reset()
	{
		ImportedPackages.Clear();
		RemovableAccessors.Clear();
		ExpressionMethods.LoopConditionStatements = "";
	}

	/// <summary>
	/// Creates the file's list on first use and appends; duplicates are kept, so adding "Name"
	/// twice for "A.java" leaves ["Name", "Name"], which is harmless because only Contains is ever
	/// asked.
	/// </summary>
	public static void AddRemovableAccessor(string accessorName, string fileName)
	{
		if (!RemovableAccessors.ContainsKey(fileName))
			RemovableAccessors.Add(fileName, new List<string>());
		RemovableAccessors[fileName].Add(accessorName);
	}

	/// <summary>
	/// Converts a whole Java file, one line per iteration, by running each line through a fixed
	/// chain: aliases, member and type replacement, anonymous classes, annotations, brace handling,
	/// classification into a header kind, then statement rewriting. Output goes into parts, with
	/// conversion notes and attributes written before each line and inheritance lines and trailing
	/// comments after it. A preliminary pass with an existing state continues from that state and
	/// writes no notes or imports; the final pass injects a default package, resets type and scope
	/// tracking, and wraps output in Namespace and Imports. Returns "" when the app is cancelled.
	/// </summary>
	public static string MainPass(string code, bool isPreliminaryPass, bool trackIndentation, ConversionState existingState, bool insideMethod, string fileName)
	{
		// Start tick, reported through PassTrace.LogTime as the "MP" duration when tracing is
		// enabled.
		var t1 = Environment.TickCount;

		// Converted Imports lines. Import lines are not written in place (the loop continues after
		// HandleImportStatement), so these are placed at the top of the result instead.
		var importsToAdd = new List<string>();

		var parts = new StringBuilder();

		ConversionState state;
		// Reusing the caller's state only in preliminary passes lets a caller convert a file in
		// pieces; the final pass always starts clean, with insideMethod letting a bare statement
		// snippet be treated as a method body from its first line.
		if (isPreliminaryPass && existingState != null)
		{
			state = existingState;
		}
		else
		{
			state = new ConversionState {InsideMethod = insideMethod};
		}

		// Becomes true at the first package statement; from then on every non-package, non-empty
		// line is indented one unit so it sits inside the Namespace, and End Namespace is appended
		// after the last line.
		var inJavaPackageBlock = false;
		// Holds the indentation of the emitted Namespace line (HandlePackageStatement's
		// packageIndentation), used to indent the matching End Namespace.
		var packageOrNamespaceStatement = "";

		var staticImports = new StaticImports();

		// True only when the package statement was injected from the default namespace option;
		// HandlePackageStatement then skips setting TypeContext's namespace when the names match.
		var packageStatementIsForClass = false;

		if (!isPreliminaryPass) // final pass
		{
			// A package statement is prepended only if the word "package" appears nowhere in the
			// code. Example: DefaultNamespace "App" and no package line gives "package App;" as
			// the first line, so the output is wrapped in Namespace App ... End Namespace.
			if (Options.General.DefaultNamespace.Length > 0 && LineText.IndexOfWord(code, JavaKeywords.Package, 0, true) == -1) // no package statement present
			{
				packageStatementIsForClass = true;
				code = "package " + Options.General.DefaultNamespace + ";\r\n" + code;
			}

			// Type, file, type-level and method-level tracking start empty for each final pass; a
			// preliminary pass keeps whatever context it was given.
			TypeContext.Current.Reset();
			ScopeTracker.ResetFile();
			ScopeTracker.ResetType();
			ScopeTracker.ResetMethod();
		}

		// A mutable copy of the lines: helpers insert lines after the cursor, rewrite later lines
		// or mark them "ignore", and the loop below sees all of those changes because it reads
		// lines[index] afresh each time.
		var lines = new List<string>(LineText.SplitLines(code));

		var tracing = PassTrace.Enabled;

		// Starts at -1 because the increment is the first statement inside the try, so every
		// continue or caught exception still moves on; the bound is rechecked each iteration, so
		// lines inserted ahead are visited too.
		var index = -1;

		while (index < lines.Count - 1)
		{
			if (App.Cancelled)
				return "";

			if (!isPreliminaryPass) // final pass
				ConversionNotes.BeginLine();

			// Per-line accumulators: text split off the line or produced beside it, written around
			// the converted line at the end of the iteration.
			var trailingComment = "";
			var inheritanceLines = "";
			var attributes = "";

			// Set when this line ends a do..while; the block is then closed after the line is
			// appended, not before.
			var closedDoWhile = false;

			// Replacements queued by the SymbolTable Replace* steps and applied together by
			// PendingReplacements.Apply after modifiers and varargs are converted.
			var pendingReplacements = new List<PendingReplacement>();

			// Stays Other for lines inside a method and for lines never classified, which selects
			// the statement-only steps further down.
			var analysis = LineClassification.Other;

			try
			{
				index++;

				var currentIndex = index;

				var convertedScanLine = lines[index].TrimEnd('\r');
				// Lines marked by earlier handlers as consumed produce no output at all.
				if (convertedScanLine == "ignore")
				{
					continue;
				}

				if (!isPreliminaryPass) // final pass
				{
					App.OriginalLine = convertedScanLine;
				}

				if (tracing)
				{
					PassTrace.LogLine(convertedScanLine, "MainPass", fileName, isPreliminaryPass);
				}

				// Non-short-circuit or: indentation is tracked in every final pass, and in a
				// preliminary pass only when the caller asks for it.
				if (!isPreliminaryPass | trackIndentation)
				{
					LineText.CurrentIndentation = LineText.GetIndentation(convertedScanLine);
				}

				// Package lines keep their own indentation because each becomes a Namespace line
				// at the outer level; empty lines are not indented.
				if (inJavaPackageBlock && !isPreliminaryPass && convertedScanLine.Length > 0 &&
				    !LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Package, true, true, true))
				{
					convertedScanLine = Indentation.Unit + convertedScanLine;
					App.OriginalLine = convertedScanLine; // the notes before the line take its indentation
				}

				// Comment lines and blank lines skip the whole conversion chain and are appended
				// unchanged below, after the notes flush.
				if (!LineText.StartsWithAt(convertedScanLine, 0, App.CommentPrefix, true, true, true) && convertedScanLine.Trim().Length != 0)
				{
					ScopeTracker.BeginLine();

					// The trailing comment is cut off first so no rewrite touches it; it is
					// reattached after the converted line further down.
					LineParsing.SplitTrailingComment(ref convertedScanLine, out trailingComment);

					if (Options.Formatting.KeepBlankLines)
						Options.Formatting.HandleBlankLines(convertedScanLine, lines, index, ref currentIndex, parts);

					// Aliases from earlier import lines are applied before any replacement, so
					// later steps see the aliased names.
					SymbolTable.Current.ApplyAliases(ref convertedScanLine, state.TypeAliases);
					SymbolTable.Current.ApplyAliases(ref convertedScanLine, state.MemberAliases);

					if (!isPreliminaryPass) // final pass
					{
						App.CurrentLine = convertedScanLine;
					}

					// Undoes the escaped form of the "function" package segment, so
					// "java.util.@function" is seen as "java.util.function" by the replacements
					// that follow.
					convertedScanLine = LineText.ReplaceWord(convertedScanLine, "java.util.@function", "java.util.function", true, true);

					if (!LineText.StartsWithAt(convertedScanLine, 0, "import ", true, true, true)) // import statements can have certain special code that will be improperly replaced if this is not avoided
					{
						MemberReplacements.ReplaceMembers(ref convertedScanLine, lines, index);
						MemberReplacements.ReplaceStaticMembers(ref convertedScanLine);

						TypeReplacements.ReplaceTypes(ref convertedScanLine, false);

						SpecialConversions.ConvertTypeNames(ref convertedScanLine);
					}
					// Runs for every line, import lines included, before anonymous classes are
					// searched for.
					AnonymousTypes.PrepareLine(ref convertedScanLine, lines, index);

					var finished = false;

					// Detects an anonymous class creation on this line. Three conversions are
					// tried in order: a lambda for a functional interface when that option is on,
					// a Thread subclass conversion, and the general
					// AnonymousClassConversion.Convert; if none succeeds the declaration is
					// commented out with a note and the rest of the chain is skipped.
					if (AnonymousClassConversion.TryFind(convertedScanLine, lines, index, out var declarationTypeName,
						    out var declarationTypeArguments, out var declarationTypeStatementStart, out var declarationOpenParen, out var declarationCloseParen))
					{
						var convertedAnonymousClass = false;
						if (Options.General.ConvertFunctionalInterfaces && LineAnalysis.IsFunctionalInterface(declarationTypeName))
						{
							if (AnonymousTypes.TryGetLambdaParameters(lines, declarationOpenParen, declarationCloseParen, out var lambdaParameters))
							{
								// Keeps the text before the creation and replaces the rest with a
								// lambda head; for example a line "Runnable r = new Runnable() {"
								// keeps "Runnable r = " and continues with "(" + the parameters
								// found + ") ->".
								convertedScanLine = convertedScanLine.Substring(0, declarationTypeStatementStart) + "(" + lambdaParameters + ") ->";
								convertedAnonymousClass = true;
							}
						}
						else if (declarationTypeName == "Thread" || declarationTypeName == "System.Threading.Thread" || declarationTypeName == "java.lang.Thread")
						{
							SpecialConversions.ConvertThreadSubclass(ref convertedScanLine, lines, declarationOpenParen, declarationCloseParen, out convertedAnonymousClass);
						}

						if (!convertedAnonymousClass &&
						    !AnonymousClassConversion.Convert(ref convertedScanLine, state.InsideMethod, state.IsStaticMethod, state.TypeAliases, state.MemberAliases,
							    declarationTypeName, declarationTypeArguments, lines, index, declarationTypeStatementStart))
						{
							BlockHelper.CommentOut(ref convertedScanLine, lines, index);
							ConversionNotes.Add(NoteKind.AnonymousInnerClassCouldNotBeConverted_JavaSource);
							finished = true;
						}
					}

					// Annotations are stripped from the line into attributes, and the override
					// flag is rewritten for this line whether or not it carries @Override.
					if (!finished)
					{
						AnonymousTypes.ProcessAnnotations(ref convertedScanLine, isPreliminaryPass, state.InsideEnum, out attributes, out state.HasOverrideAnnotation,
							out var containsJavaAnnotationDefinition, out _);

						// Annotation type definitions have no conversion; the definition is
						// commented out with a note.
						if (containsJavaAnnotationDefinition)
						{
							ConversionNotes.Add(NoteKind.AnnotationDefinitions_JavaToVB);
							BlockHelper.CommentOut(ref convertedScanLine, lines, index);
						}
						else
						{
							LineTracker.Track(convertedScanLine, lines, index);

							// Initializer blocks are consumed by
							// AnonymousTypes.HandleInitializerBlock, which receives index by
							// reference and may move it; the line is then not emitted here.
							if (AnonymousTypes.HandleInitializerBlock(ref convertedScanLine, lines, ref index, out var isInitializerBlock))
							{
								continue;
							}

							if (!isInitializerBlock)
							{
								MemberConversion.PrepareLine(ref convertedScanLine);

								RegisterLambdaParameters(convertedScanLine, state);

								// Interfaces skip initializer collection.
								if (TypeContext.Current.Kind != ClassType.InterfaceType) // if an interface, do not do this
								{
									InitializerHandling.CollectInitializers(ref convertedScanLine, lines, index, ref currentIndex, state, parts);
								}
								ControlFlow.NormalizeBraces(ref convertedScanLine, out _);

								// Lone braces and brace-bearing keywords (else, try, finally, do,
								// break inside switch) are settled here; skipLine means
								// HandleBraces already wrote or consumed the line.
								HandleBraces(ref convertedScanLine, state, out var isBraceLine, out var skipLine, isPreliminaryPass,
									parts, lines, ref index, ref currentIndex, ref trailingComment, ref closedDoWhile);
								if (skipLine)
								{
									continue;
								}

								if (!isBraceLine)
								{
									var convertInterfaceMemberNormally = false;

									// Enum bodies are converted by EnumHandling; interface members
									// go through HandleInterfaceMember, which can hand a member
									// back for normal conversion through
									// convertInterfaceMemberNormally.
									if (state.InsideEnum) // is inside of an enum
									{
										var skipEnumLine = false;
										var enumLineFinished = false;
										state.EnumHandling.ConvertMember(ref convertedScanLine, state, lines, index, parts, ref attributes, ref trailingComment, ref skipEnumLine, ref enumLineFinished,
											pendingReplacements);
										if (skipEnumLine)
										{
											continue;
										}
										finished = enumLineFinished;
									}
									else if (TypeContext.Current.Kind == ClassType.InterfaceType)
									{
										var interfaceLineFinished = false;
										HandleInterfaceMember(ref convertedScanLine, state, lines, index,
											ref convertInterfaceMemberNormally, ref trailingComment, ref interfaceLineFinished);
										finished = interfaceLineFinished;
									}

									if (!finished)
									{
										// Non-short-circuit or: class lines always continue,
										// interface lines only when HandleInterfaceMember asked
										// for normal conversion.
										if (TypeContext.Current.Kind != ClassType.InterfaceType | convertInterfaceMemberNormally)
										{
											// The semicolon is dropped for VB but remembered, so
											// the brace lookahead below still sees the line as
											// written and the while branch can tell an empty loop
											// body.
											var lineEndsWithSemicolon = TextSearch.EndsWithChar(convertedScanLine, ';');
											if (lineEndsWithSemicolon)
											{
												convertedScanLine = convertedScanLine.TrimEnd(';', ' ');
											}

											// A line that was only a semicolon is finished as an
											// empty line.
											if (convertedScanLine.Trim().Length == 0)
											{
												finished = true;
											}
											else
											{
												var isFieldDeclaration = false;

												var isVariableDeclaration = false;

												var hasOpeningBrace = BlockHelper.HasOpeningBrace(convertedScanLine + (lineEndsWithSemicolon ? ";" : ""), lines, index);

												// Inside a method no header detection is done; every
												// line there is a statement.
												if (state.InsideMethod)
												{
													analysis = LineClassification.Other;
												}
												else
												{
													// Outside a method the line is classified with the
													// current type's name; the switch routes headers,
													// fields, imports and packages to their handlers.
													analysis = LineAnalysis.Classify(convertedScanLine, hasOpeningBrace, TypeContext.Current.GetName());

													switch (analysis)
													{
														case LineClassification.AbstractMethodHeader:
															HandleAbstractMethodHeader(ref convertedScanLine, state, lines, index, ref trailingComment);
															break;
														case LineClassification.APIDeclaration:
															HandleNativeMethod(ref convertedScanLine, state, parts);
															// Native methods are written whole into parts by
															// HandleNativeMethod, so the loop continues without
															// appending the line again.
															continue;
														case LineClassification.MethodHeader:
															HandleMethodHeader(ref convertedScanLine, state, lines, index, ref trailingComment);
															break;
														case LineClassification.ClassHeader:
															HandleClassHeader(ref convertedScanLine, state, lines, index, inJavaPackageBlock, ref attributes, ref inheritanceLines);
															break;
														case LineClassification.InterfaceHeader:
															HandleInterfaceHeader(ref convertedScanLine, state, lines, index, ref inheritanceLines);
															break;
														case LineClassification.EnumHeader:
															state.InsideEnum = true;
															state.EnumHandling.ConvertHeader(ref convertedScanLine, state, ref analysis);
															break;
														case LineClassification.RecordHeader:
															// Records have no conversion here; the header is
															// commented out with a note.
															ConversionNotes.Add(ConversionStatus.RecordsNotConverted);
															BlockHelper.CommentOut(ref convertedScanLine, lines, index);
															finished = true;
															break;
														case LineClassification.FieldDeclaration:
															MemberConversion.ConvertFieldDeclaration(ref convertedScanLine, TypeContext.Current.GetName(), false,
																TypeContext.Current.KnownFields, lines, fileName, out var isTransient, state.TypeAliases, state.MemberAliases);
															if (isTransient)
															{
																AddAttribute(ref attributes, "System.NonSerialized");
															}

															isFieldDeclaration = true;
															// Lines an anonymous class conversion left pending
															// are flushed into lines after each field
															// declaration.
															AnonymousClassConversion.FlushPendingLines(lines, ref currentIndex);
															break;
														case LineClassification.ImportStatement:
															HandleImportStatement(ref convertedScanLine, lines, index, parts, state, staticImports, importsToAdd);
															// The import is added to importsToAdd and not
															// appended in place.
															continue;
														case LineClassification.PackageStatement:
															HandlePackageStatement(ref convertedScanLine, parts, packageStatementIsForClass,
																isPreliminaryPass, ref inJavaPackageBlock, ref packageOrNamespaceStatement);
															// The line is now a Namespace line and is appended
															// as is.
															finished = true;
															break;
													}
												}

												if (!finished)
												{
													// Both statements and field declarations go through
													// ConvertStatement; method and type headers do not.
													if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
													{
														MemberConversion.ConvertStatement(ref convertedScanLine);
													}

													if (analysis == LineClassification.Other)
													{
														// Any unclassified line, even outside a method,
														// switches the state into method mode, so following
														// lines are not classified until EndMethod.
														state.InsideMethod = true;

														// Local classes inside a method body are commented
														// out with a note.
														if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Class, true, false, true))
														{
															ConversionNotes.Add(NoteKind.LocalClasses_JavaToVB);

															BlockHelper.CommentOut(ref convertedScanLine, lines, index);
															finished = true;
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Assert, true, false, true))
														{
															AnonymousTypes.ConvertAssert(ref convertedScanLine);
														}
														else if (LineParsing.IsVariableDeclaration(convertedScanLine))
														{
															MemberConversion.ConvertVariableDeclaration(ref convertedScanLine, state, lines, ref currentIndex);
															isVariableDeclaration = true;
														}
														else if (ControlFlow.IsIf(convertedScanLine))
														{
															// "if (x > 0)" becomes "If x > 0 Then": the Java
															// keyword with its "(" is replaced by the VB keyword
															// and a space, the last ")" is trimmed, Then is
															// appended, and an IfBlock is pushed for the closing
															// brace to find.
															ControlFlow.PrepareBlockStart(lines, index);

															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.If + " (", VBKeywords.If + " ", false, false, true);
															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.If + "(", VBKeywords.If + " ", false, false, true);
															convertedScanLine = LineText.TrimLastChar(convertedScanLine, ')');

															convertedScanLine = convertedScanLine + " " + VBKeywords.Then;
															state.Blocks.Push(new Block(BlockKind.IfBlock, LineText.GetIndentation(convertedScanLine), state));
														}
														else if (ControlFlow.IsElseIf(convertedScanLine))
														{
															// Same rewrite as the if branch but for else if,
															// pushing an ElseIfBlock.
															ControlFlow.PrepareBlockStart(lines, index);

															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.ElseIf + " (", VBKeywords.ElseIf + " ", false, false, true);
															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.ElseIf + "(", VBKeywords.ElseIf + " ", false, false, true);
															convertedScanLine = LineText.TrimLastChar(convertedScanLine, ')');

															convertedScanLine = convertedScanLine + " " + VBKeywords.Then;
															state.Blocks.Push(new Block(BlockKind.ElseIfBlock, LineText.GetIndentation(convertedScanLine), state));
														}
														else if (ControlFlow.IsFor(convertedScanLine))
														{
															ControlFlow.PrepareBlockStart(lines, index);

															// HandleForStatement may turn the loop into a Do
															// While form, whose condition then needs the same
															// conversion a while loop gets.
															HandleForStatement(ref convertedScanLine, state, parts, lines, index);

															if (LineText.StartsWithAt(convertedScanLine, 0, "Do While", true, true, true))
															{
																LoopConditions.ConvertWhileCondition(ref convertedScanLine, lines, index);
															}
														}
														else if (ControlFlow.IsWhile(convertedScanLine, out var isWhile, out var isDoWhileEnd))
														{
															// A while loop ending in a semicolon has an empty
															// body; a line holding only ";" is inserted one unit
															// deeper so the body is a statement line of its own.
															// Example: "while (next());" becomes "while
															// (next())" followed by an inserted "    ;".
															if (isWhile)
															{
																if (lineEndsWithSemicolon)
																{
																	lines.Insert(index + 1, LineText.GetIndentation(convertedScanLine) + Indentation.Unit + ";");
																	lineEndsWithSemicolon = false;
																}

																ControlFlow.PrepareBlockStart(lines, index);

																var whileKeyword = VBKeywords.While + " ";
																convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.While + " (", whileKeyword, false, false, true);
																convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.While + "(", whileKeyword, false, false, true);
																convertedScanLine = LineText.TrimLastChar(convertedScanLine, ')');

																var whileBlock = new Block(BlockKind.WhileBlock, LineText.GetIndentation(convertedScanLine), state);
																state.Blocks.Push(whileBlock);
																LoopConditions.ConvertWhileCondition(ref convertedScanLine, lines, index);
															}
															// check for the end of a do..while block:
															else if (isDoWhileEnd && state.Blocks.Count > 0)
															{
																var doWhileBlock = state.Blocks.Peek();
																if (doWhileBlock.Kind == BlockKind.DoWhileBlock)
																{
																	VBSyntax.ConvertDoWhileEnd(ref convertedScanLine, TextSearch.StartsWith(TextSearch.RemoveWhitespace(convertedScanLine.TrimStart()), "}while"));

																	closedDoWhile = true;

																	// A comment stored on the do block is written before
																	// the converted loop end.
																	if (doWhileBlock.TrailingComment.Length > 0) // if there are comments that follow
																	{
																		parts.Append(doWhileBlock.TrailingComment);
																	}
																}
															}
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, VBKeywords.Return, true, false, true))
														{
															// The returned expression is cut out after the
															// keyword, stripped of ";" and spaces, and passed to
															// ReturnTypeInfo.Convert; the line is rebuilt as
															// indentation + Return + value only when Convert
															// reports a change.
															if (state.ReturnTypeInfo != null)
															{
																var returnIndex = TextSearch.IndexOf(convertedScanLine, VBKeywords.Return);
																if (returnIndex > -1)
																{
																	var returnValue = convertedScanLine
																		.Substring(returnIndex + VBKeywords.Return.Length).TrimStart().TrimEnd(';', ' ');
																	if (state.ReturnTypeInfo.Convert(ref returnValue))
																	{
																		convertedScanLine = LineText.GetIndentation(convertedScanLine) + VBKeywords.Return + " " + returnValue;
																	}
																}
															}
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Catch, true, false, true))
														{
															// The current block depth is passed so the catch
															// variable can be scoped, and a CatchBlock is
															// pushed.
															MemberConversion.ConvertCatch(ref convertedScanLine, state.Blocks.Count);

															state.Blocks.Push(new Block(BlockKind.CatchBlock, LineText.GetIndentation(convertedScanLine), state));
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Throw, true, false, true))
														{
															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.Throw, VBKeywords.Throw, false, false, true);
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Case, true, false, true))
														{
															// HandleCaseLabel merges following case labels into
															// this line; when a default label follows, this line
															// is dropped because the default covers these
															// values.
															HandleCaseLabel(ref convertedScanLine, state, lines, index, out var caseFollowedByDefault);
															if (caseFollowedByDefault)
															{
																continue;
															}
														}
														else if (hasOpeningBrace && LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Switch, true, false, true))
														{
															var switchBlock = new Block(BlockKind.SwitchBlock, LineText.GetIndentation(convertedScanLine), state);
															state.Blocks.Push(switchBlock);
															switchBlock.SetSwitchExpression(ref convertedScanLine);
															VBSyntax.ConvertSwitch(ref convertedScanLine);
														}
														else if (TextSearch.RemoveWhitespace(convertedScanLine) == JavaKeywords.Default + ":")
														{
															VBSyntax.PrepareDefaultCase(lines, index);
															if (VBSyntax.IsRedundantDefaultCase(lines, index))
															{
																index--;
																continue;
															}

															if (ControlFlow.HasFallThrough(convertedScanLine, lines, index))
															{
																ConversionNotes.Add(NoteKind.FallThroughFromNonEmptyCase_JavaToVB);
															}

															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.Default, VBKeywords.CaseElse, false, false, true);
															convertedScanLine = convertedScanLine.TrimEnd(':');
															// Symbols declared under the previous case at this
															// depth are dropped, because the next case starts a
															// fresh scope.
															SymbolTable.Current.RemoveScope(state.Blocks.Count);
														}
														else if (TextSearch.EndsWithChar(convertedScanLine, ':') && Identifiers.IsIdentifier(convertedScanLine.TrimEnd(':').Trim()))
														{
															// "outer:" stores "outer" as the label and the line
															// is consumed.
															state.LastLabel = convertedScanLine.TrimEnd(':').TrimEnd();
															continue;
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Break, true, false, true))
														{
															// "break outer;" becomes "GoTo outer" followed by
															// LineAnalysis.BreakLabelSuffix, targeting a label
															// placed after the loop; a plain break inside a
															// switch is handled in HandleBraces instead.
															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.Break, "GoTo", false, false, true);
															convertedScanLine = convertedScanLine.TrimEnd(';').TrimEnd() + LineAnalysis.BreakLabelSuffix;
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Continue, true, false, true))
														{
															// Same scheme as break, with the continue suffix.
															convertedScanLine = LineText.ReplaceText(convertedScanLine, JavaKeywords.Continue, "GoTo", false, false, true);
															convertedScanLine = convertedScanLine.TrimEnd(';').TrimEnd() + LineAnalysis.ContinueLabelSuffix;
														}
														else if (LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Synchronized, true, false, true))
														{
															// A synchronized block becomes a lock block, tracked
															// as a LockBlock.
															MemberConversion.ConvertSynchronized(ref convertedScanLine);

															state.Blocks.Push(new Block(BlockKind.LockBlock, LineText.GetIndentation(convertedScanLine), state));
														}
														else if (hasOpeningBrace && LineText.StartsWithAt(convertedScanLine, 0, JavaKeywords.Try, true, false, true))
														{
															// A try with a brace: the resource check decides
															// whether the block closes as a resource-management
															// block or a plain try; the header needs no further
															// rewriting.
															SpecialConversions.ConvertTryWithResources(ref convertedScanLine, lines, index, parts, out var hasResources);

															if (hasResources)
															{
																state.Blocks.Push(new Block(BlockKind.TryWithResourceManagementBlock, LineText.GetIndentation(convertedScanLine), state));
															}
															else
															{
																state.Blocks.Push(new Block(BlockKind.TryBlock, LineText.GetIndentation(convertedScanLine), state));
															}
															finished = true;
														}
														else if (hasOpeningBrace && LineText.StartsWithAt(convertedScanLine, 0, "Using ", true, false, true))
														{
															state.Blocks.Push(new Block(BlockKind.UsingBlock, LineText.GetIndentation(convertedScanLine), state));
															finished = true;
														}

														if (!finished)
														{
															// An anonymous creation or a conditional expression
															// can open a nested block partway through a line:
															// the current top block's header is ended and its
															// body opened, then an IfBlock is pushed so the next
															// closing brace has something to close.
															AnonymousTypes.ReplaceAnonymousCreation(ref convertedScanLine, parts, lines, index, out var startsAnonymousBlock);

															if (startsAnonymousBlock)
															{
																state.Blocks.Peek().EndHeader();
																state.Blocks.Peek().OpenBody();
																state.Blocks.Push(new Block(BlockKind.IfBlock, LineText.GetIndentation(convertedScanLine), state));
															}

															VBSyntax.ConvertConditionalBlocks(ref convertedScanLine, lines, index, parts, out var startsConditionalBlock);
															if (startsConditionalBlock)
															{
																state.Blocks.Peek().EndHeader();
																state.Blocks.Peek().OpenBody();
																state.Blocks.Push(new Block(BlockKind.IfBlock, LineText.GetIndentation(convertedScanLine), state));
															}

															// A type parameter rename registered by the current
															// type is applied to every later statement line.
															var pendingRename = TypeContext.Current.PendingRename;
															if (pendingRename.Length > 0)
															{
																TypeParameterRenaming.Apply(ref convertedScanLine, pendingRename);
															}

															SpecialConversions.ConvertStringMethods(ref convertedScanLine, isVariableDeclaration | isFieldDeclaration);
															SpecialConversions.ConvertDateMethods(ref convertedScanLine);

															// In a constructor, a leading call to another
															// constructor must become Me.New or MyBase.New:
															// "MyBase (x)" is first squeezed to "MyBase(x)" and
															// then becomes "MyBase.New(x)".
															if (state.IsConstructor)
															{
																convertedScanLine = LineText.ReplaceText(convertedScanLine, VBKeywords.Me + " (", VBKeywords.Me + "(", false, false, true);
																convertedScanLine = LineText.ReplaceText(convertedScanLine, VBKeywords.MyBase + " (", VBKeywords.MyBase + "(", false, false, true);
																if (LineText.StartsWithAt(convertedScanLine, 0, VBKeywords.Me + "(", true, true, true))
																{
																	convertedScanLine = LineText.ReplaceWord(convertedScanLine, VBKeywords.Me, VBKeywords.Me + "." + VBKeywords.New, false, true);
																}
																if (LineText.StartsWithAt(convertedScanLine, 0, VBKeywords.MyBase + "(", true, true, true))
																{
																	convertedScanLine = LineText.ReplaceWord(convertedScanLine, VBKeywords.MyBase, VBKeywords.MyBase + "." + VBKeywords.New, false, true);
																}
															}
														}
													}

													if (!finished)
													{
														if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration ||
														    analysis == LineClassification.AbstractMethodHeader || analysis == LineClassification.MethodHeader)
														{
															// Type names are resolved against imports on
															// statements, fields and method headers, but not on
															// type, package or import lines.
															ImportResolver.ResolveTypeNames(ref convertedScanLine, isVariableDeclaration | isFieldDeclaration);
														}

														if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
														{
															if (App.IsSnippet)
															{
																SnippetAnalysis.Record(convertedScanLine);
															}

															// The chain below runs only on statements and field
															// declarations, in a fixed order, each step reading
															// the text the previous one produced.
															AnonymousTypes.ProcessLambdas(ref convertedScanLine);

															SpecialConversions.ConvertStaticImportUsage(ref convertedScanLine, staticImports, state.InsideEnum);

															SpecialConversions.ConvertFinalize(ref convertedScanLine);

															SpecialConversions.ConvertStringBuilderLength(ref convertedScanLine);

															if (analysis == LineClassification.Other)
															{
																// Increment and decrement rewriting is limited to
																// statements; a field initializer does not get it.
																VBSyntax.ConvertIncrements(ref convertedScanLine);
															}

															MemberConversion.ConvertCastExpressions(ref convertedScanLine);

															SpecialConversions.ConvertStringConcatenation(ref convertedScanLine);

															// A cheap test for "==" or "!=" anywhere on the line
															// keeps ConvertEqualityChecks off lines that cannot
															// need it.
															if (TextSearch.IndexOf(convertedScanLine, "==") > -1 ||
															    TextSearch.IndexOf(convertedScanLine, "!=") > -1)
															{
																MemberConversion.ConvertEqualityChecks(ref convertedScanLine);
															}

															VBSyntax.ConvertAssignments(ref convertedScanLine);

															VBSyntax.ConvertLambdas(ref convertedScanLine, lines, index, false);

															MemberConversion.ConvertArrayCreation(ref convertedScanLine);

															MemberConversion.ConvertConditionalExpressions(ref convertedScanLine);
														}

														if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
														{
															// Symbol-table rewrites of field, method, static,
															// property, indexer, inherited and enum access. Each
															// may queue entries into pendingReplacements instead
															// of editing the line at once; the declaration flag
															// tells them the line declares a name.
															SymbolTable.Current.FixTypeNames(ref convertedScanLine, false);
															SymbolTable.Current.FixVariableCase(ref convertedScanLine, false);

															var className = TypeContext.Current.GetName();

															SymbolTable.Current.ReplaceFieldAccess(ref convertedScanLine, className,
																isVariableDeclaration | isFieldDeclaration, state, pendingReplacements);
															SymbolTable.Current.ReplaceMethodCalls(ref convertedScanLine, className,
																isVariableDeclaration | isFieldDeclaration, state, pendingReplacements);
															SymbolTable.Current.ReplaceStaticAccess(ref convertedScanLine, className,
																isVariableDeclaration | isFieldDeclaration, state, pendingReplacements);
															if (analysis == LineClassification.Other)
															{
																// Unqualified calls to local methods are rewritten
																// only in statements, not in field initializers.
																SymbolTable.Current.ReplaceLocalCalls(ref convertedScanLine, className, isVariableDeclaration, state, pendingReplacements);
															}

															SymbolTable.Current.ReplacePropertyAccess(ref convertedScanLine, className,
																isVariableDeclaration | isFieldDeclaration, state, pendingReplacements);
															SymbolTable.Current.ReplaceIndexerAccess(ref convertedScanLine, className,
																isVariableDeclaration | isFieldDeclaration, state, pendingReplacements);
															SymbolTable.Current.ReplaceInheritedAccess(ref convertedScanLine, state, className,
																isVariableDeclaration | isFieldDeclaration, pendingReplacements);
															SymbolTable.Current.ReplaceEnumAccess(ref convertedScanLine, className,
																isVariableDeclaration | isFieldDeclaration, state, pendingReplacements);
															TypeRegistry.Instance.QualifyOuterMethodCalls(ref convertedScanLine);
														}

														if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
														{
															// A compound assignment nested in an expression is
															// expanded into separate statements inserted into
															// lines; unless the line is a variable declaration,
															// the current line is then not emitted, since the
															// inserted lines replace it.
															List<string> compoundAssignments = null;
															var originalLine = convertedScanLine;
															VBSyntax.FindCompoundAssignments(ref convertedScanLine, ref compoundAssignments, isFieldDeclaration);

															if (compoundAssignments != null)
															{
																VBSyntax.ExpandCompoundAssignments(ref convertedScanLine, originalLine, compoundAssignments, isVariableDeclaration, lines, ref currentIndex);
																if (!isVariableDeclaration)
																{
																	continue;
																}
															}

															SpecialConversions.ConvertInstanceOf(ref convertedScanLine);
															AnonymousTypes.ReplaceOuterReferences(ref convertedScanLine);
														}

														// ExpressionMethods.LoopConditionStatements is a
														// static buffer: text left there by the conversions
														// is appended to the top block's LoopUpdateCode
														// through SetLoopParts, whose first two parts are
														// passed empty, and then cleared so it is used only
														// once.
														MemberConversion.ConvertLambdaBlocks(ref convertedScanLine, analysis, parts, lines, ref currentIndex, out var startsLambdaBlock);
														if (ExpressionMethods.LoopConditionStatements.Length > 0)
														{
															state.Blocks.Peek().SetLoopParts("", "", state.Blocks.Peek().LoopUpdateCode + ExpressionMethods.LoopConditionStatements);
															ExpressionMethods.LoopConditionStatements = "";
														}
														if (startsLambdaBlock)
														{
															state.Blocks.Peek().EndHeader();
															state.Blocks.Peek().OpenBody();
															state.Blocks.Push(new Block(BlockKind.IfBlock, LineText.GetIndentation(convertedScanLine), state));
														}

														// A converter can set the line to "ignore" to drop
														// it.
														if (convertedScanLine == "ignore")
														{
															continue;
														}

														// Method headers are left out of object-creation
														// rewriting.
														if (analysis != LineClassification.MethodHeader)
														{
															VBSyntax.ConvertObjectCreation(ref convertedScanLine);
														}

														VBSyntax.ConvertOperators(ref convertedScanLine);

														if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
														{
															SpecialConversions.ConvertCharacterLiterals(ref convertedScanLine);
															SpecialConversions.ConvertStringComparison(ref convertedScanLine);
														}

														// The temporary ampersand marker becomes "&" only
														// after ConvertOperators has run.
														convertedScanLine = convertedScanLine.Replace("ConverterTempAmpersand", "&");
													}
												}
											}
										}

										if (!finished)
										{
											var wildcardIndex = -1;
											var hasWildcard = false;
											// Each wildcard marker adds a note and is replaced
											// according to its position. After "(Of " or ",", a
											// bound "As T" replaces the span from the marker to
											// the closing parenthesis with T, so "(Of ? As
											// Number)" written with the marker becomes "(Of
											// Number)"; without a bound it becomes Object;
											// anywhere else it becomes "?". The search restarts
											// one character past the replaced position.
											while ((wildcardIndex = TextSearch.IndexOf(convertedScanLine, "JavaToDotNetGenericWildcard", wildcardIndex + 1)) > -1)
											{
												if (App.Cancelled)
													return "";

												ConversionNotes.Add(NoteKind.WildcardGenerics_JavaToDotNet);
												hasWildcard = true;

												if (LineText.EndsWithAt(convertedScanLine, wildcardIndex - 1, "(Of ", false, true, true) ||
												    LineText.CharBefore(convertedScanLine, wildcardIndex - 1) == ',')
												{
													var afterWildcardIndex = wildcardIndex + "JavaToDotNetGenericWildcard".Length;
													if (LineText.StartsWithAt(convertedScanLine, afterWildcardIndex, " " + VBKeywords.As + " ", false, true, true))
													{
														var boundStart = TextSearch.IndexOf(convertedScanLine, " " + VBKeywords.As + " ", afterWildcardIndex) + (" " + VBKeywords.As + " ").Length;
														var openParenIndex = convertedScanLine.LastIndexOf('(', wildcardIndex - 1);
														var closeParenIndex = Parentheses.FindClosing(convertedScanLine, openParenIndex);
														if (closeParenIndex > -1)
														{
															var boundTypeName = convertedScanLine.Substring(boundStart, closeParenIndex - boundStart).Trim();
															convertedScanLine = LineText.ReplaceAt(convertedScanLine, wildcardIndex, closeParenIndex - wildcardIndex, boundTypeName);
														}
													}
													else
													{
														convertedScanLine = LineText.ReplaceAt(convertedScanLine, wildcardIndex, "JavaToDotNetGenericWildcard".Length, "Object");
													}
												}
												else
												{
													convertedScanLine = LineText.ReplaceAt(convertedScanLine, wildcardIndex, "JavaToDotNetGenericWildcard".Length, "?");
												}
											}

											// With no marker on the converted line, the original
											// line is still checked for "<?" outside strings ("<
											// ?" is first collapsed to "<?") so that wildcard use
											// always gets a note.
											if (!hasWildcard)
											{
												if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
												{
													if (LineText.IndexOfOutsideStrings(App.CurrentLine.Replace("< ?", "<?"), "<?", 0, false, true) > -1)
													{
														ConversionNotes.Add(NoteKind.WildcardGenerics_JavaToDotNet);
													}
												}
											}

											if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
											{
												SpecialConversions.ConvertCasts(ref convertedScanLine);
												SpecialConversions.ConvertArrays(ref convertedScanLine);
												AnonymousTypes.ConvertMethodReferences(ref convertedScanLine);

												if (analysis == LineClassification.Other)
												{
													// Array initializers are converted only in
													// statements.
													SpecialConversions.ConvertArrayInitializers(ref convertedScanLine);
												}
											}

											var isMethodHeader = analysis == LineClassification.MethodHeader || analysis == LineClassification.AbstractMethodHeader;

											// Modifiers are converted for every kind of line;
											// method headers are flagged so header-specific
											// modifiers are handled.
											MemberConversion.ConvertModifiers(ref convertedScanLine, isMethodHeader);

											SpecialConversions.ConvertVarargs(ref convertedScanLine, isMethodHeader);
											// Queued symbol replacements are applied only after
											// modifiers and varargs, and before aliases are
											// restored.
											PendingReplacements.Apply(ref convertedScanLine, pendingReplacements);

											// Type aliases applied at the start of the line are
											// put back, on the inheritance lines as well.
											SymbolTable.Current.RestoreAliases(ref convertedScanLine, state.TypeAliases);
											if (inheritanceLines.Length > 0)
											{
												SymbolTable.Current.RestoreAliases(ref inheritanceLines, state.TypeAliases);
											}

											VBSyntax.ConvertNullChecks(ref convertedScanLine);

											if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration ||
											    analysis == LineClassification.AbstractMethodHeader || analysis == LineClassification.MethodHeader)
											{
												ImportResolver.ResolveQualifiedNames(ref convertedScanLine);
											}

											// Symbols seen on a statement line are committed only
											// in the final pass.
											if (!isPreliminaryPass && analysis == LineClassification.Other)
											{
												SymbolTable.Current.CommitLine();
											}

											if (analysis == LineClassification.Other || analysis == LineClassification.FieldDeclaration)
											{
												if (Options.General.ConvertUnsignedShift)
												{
													SpecialConversions.ConvertUnsignedShift(ref convertedScanLine);
												}
											}

											SymbolTable.Current.ApplyNameFixes(ref convertedScanLine);

											// An else if still waiting for its opening brace,
											// followed by a line starting with "if", is treated as
											// opened, and that line gets its own IfBlock.
											if (analysis == LineClassification.Other && state.Blocks.Count > 0 &&
											    state.Blocks.Peek().Kind == BlockKind.ElseIfBlock &&
											    state.Blocks.Peek().Status == BlockStatus.WaitingForOpenBrace &&
											    TextSearch.StartsWith(convertedScanLine.TrimStart(), "if"))
											{
												state.Blocks.Peek().EndHeader();
												state.Blocks.Peek().OpenBody();
												state.Blocks.Push(new Block(BlockKind.IfBlock, LineText.GetIndentation(convertedScanLine), state));
											}
										}
									}
								}
							}
						}
					}
				}

				// Notes are flushed before the line is appended, so each note lands above the line
				// it concerns.
				if (!isPreliminaryPass) // final pass
				{
					ConversionNotes.Flush(parts);
				}

				// Import requirements are collected only from code lines of the final pass.
				if (!isPreliminaryPass && !LineText.StartsWithAt(convertedScanLine, 0, App.CommentPrefix, true, true, true))
				{
					state.Imports.Collect(ref convertedScanLine);
				}

				// Attributes go on their own line with the declaration's indentation; without
				// implicit line continuation " _" joins them to the declaration, giving for
				// example "<System.Serializable> _".
				if (attributes.Length > 0)
				{
					state.Imports.Collect(ref attributes);
					parts.Append("\r\n" + LineText.GetIndentation(convertedScanLine) + attributes);
					if (!Options.Formatting.UseImplicitLineContinuation)
						parts.Append(" _");
				}

				// InitializerHandling may take the line; otherwise it is appended, with no leading
				// line break for the very first output line.
				if (!InitializerHandling.TryAppendLine(ref convertedScanLine, parts, state))
				{
					if (parts.Length == 0)
					{
						parts.Append(convertedScanLine);
					}
					else
					{
						parts.Append("\r\n" + convertedScanLine);
					}
				}

				// Inherits and Implements lines follow the header. An extra line break is added
				// when the next line is a lone "{" and the line after it is not blank, separating
				// them from the first member.
				if (inheritanceLines.Length > 0)
				{
					MemberConversion.ConvertModifiers(ref inheritanceLines, false);
					state.Imports.Collect(ref inheritanceLines);
					var lineBreakAfter = false;

					if (index + 2 < lines.Count && LineText.StartsWithAt(lines[index + 1], 0, '{', true)
					    && lines[index + 2].Trim().Length > 0)
					{
						lineBreakAfter = true;
					}

					if (lineBreakAfter)
						parts.Append(inheritanceLines + "\r\n");
					else
						parts.Append(inheritanceLines);
				}

				// The trailing comment cut off earlier is reattached after the converted line.
				if (trailingComment.Length > 0)
				{
					parts.Append(" " + App.CommentPrefix + trailingComment);
				}

				// A closed do..while pops its block after the line is written; RemoveScope(Count +
				// 1) then drops the symbols of the depth just closed.
				if (closedDoWhile && state.Blocks.Count > 0)
				{
					BlockClosing.CloseBlock(state, lines, index, false, out _, out _, out _, out _);
					SymbolTable.Current.RemoveScope(state.Blocks.Count + 1);
				}

				// At the last non-empty line of a snippet still inside a method, the one remaining
				// method block is closed with End Function or End Sub and the method state is
				// reset.
				if (state.InsideMethod && !isPreliminaryPass && App.IsSnippet &&
				    LineParsing.NextNonEmptyLine(lines, index + 1) == -1)
				{
					if (state.Blocks.Count == 1)
					{
						if (state.Blocks.Peek().Kind == BlockKind.FunctionBlock)
							parts.Append("\r\n" + VBKeywords.EndFunction);
						if (state.Blocks.Peek().Kind == BlockKind.SubBlock)
							parts.Append("\r\n" + VBKeywords.EndSub);
					}

					EndMethod(state, convertedScanLine, lines, ref currentIndex, parts);
				}
			}
			catch (Exception ex)
			{
				// An exception on one line is reported into parts and the loop goes on with the
				// next line.
				ConversionNotes.HandleException(parts, isPreliminaryPass, ex);
			}
		}

		if (!isPreliminaryPass) // final pass
		{
			// Closes the last Namespace opened by a package statement.
			if (inJavaPackageBlock)
				parts.Append("\r\n" + packageOrNamespaceStatement + VBKeywords.EndNamespace);
		}

		var importsStatements = "";

		if (!isPreliminaryPass)
		{
			// Imports are built only in the final pass; the import lines taken from the source
			// follow them.
			var requiredImports = state.Imports.BuildImports(parts);
			if (requiredImports.Length > 0)
			{
				importsStatements += requiredImports + "\r\n";
			}
		}

		if (importsToAdd.Count > 0)
		{
			foreach (var str in importsToAdd)
				importsStatements += str + "\r\n";
		}

		if (tracing)
		{
			PassTrace.LogTime(fileName, Environment.TickCount - t1, "MP");
		}

		if (importsStatements.Length > 0)
		{
			// With imports present, they head the result, separated by a blank line from the body,
			// whose leading line breaks are trimmed.
			return importsStatements + "\r\n" + parts.ToString().TrimStart('\r', '\n');
		}

		return parts.ToString();
	}

	/// <summary>
	/// Finishes VB text line by line: comment lines are only finished, while code lines get custom
	/// replacements, package prefix removal, operator, keyword, cast, literal and label finishing,
	/// bracket-to-parenthesis conversion, nullable shortening and the merging of get and set
	/// methods into properties. After the loop, markers are removed, escaped names are settled,
	/// Option Infer On, restored strings, Imports lines and the custom header are added. Returns ""
	/// when cancelled; when the line limit is reached, output stops at that line.
	/// </summary>
	public static string FinalPass(string code, string fileName, bool suppressLineLimit = false)
	{
		var t1 = Environment.TickCount;

		var parts = new StringBuilder();
		var scanLinesList = new List<string>(LineText.SplitLines(code));
		// Index of a line that VBSyntax.JoinContinuedStatement marked to be joined onto the
		// previous output line, or -1; pendingComment holds that line's comment until the join is
		// written.
		var beginningOfStatementIndex = -1;
		var pendingComment = "";
		// Counts converted code lines for the line limit; comment lines are not counted.
		var processedLineCount = 0;
		// A set, so each Imports line is added once however many lines use the package.
		var importsToAdd = new HashSet<string>();

		var tracing = PassTrace.Enabled;

		var lineIndex = -1;

		while (lineIndex < scanLinesList.Count - 1)
		{
			if (App.Cancelled)
				return "";

			lineIndex++;

			var currentIndex = lineIndex;

			var convertedScanLine = scanLinesList[lineIndex].TrimEnd('\r');

			if (convertedScanLine == "ignore")
			{
				continue;
			}

			if (tracing)
			{
				PassTrace.LogLine(convertedScanLine, "FinalPass", fileName, false);
			}

			ConversionNotes.BeginLine();

			var lineIsContinued = false;
			var trailingComment = "";

			try
			{
				// Set for comment lines: they bypass custom replacements and may be taken by
				// AnonymousTypes.HandleCommentLine.
				var lineExemptFromRemoval = false;

				if (convertedScanLine.Trim().Length != 0)
				{
					var lineFinished = false;

					// Lines with one non-blank character, such as a lone brace, skip the finishing
					// steps below but are still finished by FinishLine.
					if (convertedScanLine.Trim().Length > 1)
					{
						TangibleSettings.ApplyCustomReplacements(ref convertedScanLine);

						if (LineText.StartsWithAt(convertedScanLine, 0, App.CommentPrefix, true, true, true))
						{
							convertedScanLine = LineText.FinishLine(convertedScanLine);
							lineExemptFromRemoval = true;
							lineFinished = true;
						}
						else
						{
							if (!suppressLineLimit && App.LineLimitActive)
							{
								// The count is incremented before the check; once
								// App.CheckLineLimit reports the limit, the loop stops and the
								// remaining lines are not output.
								if (App.CheckLineLimit(processedLineCount = processedLineCount + 1, parts))
									break;
							}

							App.CurrentLine = convertedScanLine;

							LineParsing.SplitTrailingComment(ref convertedScanLine, out trailingComment);

							SpecialConversions.FixKeywordCase(ref convertedScanLine);

							SpecialConversions.ConvertLiterals(ref convertedScanLine);

							// For each registered package whose "package." prefix appears as a
							// word, an Imports line is recorded and the prefix removed: with
							// "app.util" registered, "Dim x As app.util.Foo" becomes "Dim x As
							// Foo" plus "Imports app.util". Namespace and Imports lines are left
							// alone.
							if (Options.General.UseImportsForPackages && !LineText.StartsWithAt(convertedScanLine, 0, "Namespace ", true, true, true) && !LineText.StartsWithAt(convertedScanLine, 0, "Imports ", true, true, true))
							{
								foreach (var item in ImportedPackages)
								{
									if (LineText.IndexOfWord(convertedScanLine, item + ".", 0, true) > -1)
									{
										importsToAdd.Add("Imports " + item);
										convertedScanLine = LineText.ReplaceWord(convertedScanLine, item + ".", "", true, true);
									}
								}
							}

							if (LineParsing.SkipLine(convertedScanLine, scanLinesList, ref currentIndex, trailingComment))
							{
								// When a skipped line was the one marked for joining, the mark
								// moves to the next index so the join still happens.
								if (beginningOfStatementIndex == lineIndex)
								{
									beginningOfStatementIndex++;
								}

								continue;
							}

							SpecialConversions.ConvertOperators(ref convertedScanLine);
							VBSyntax.FinishOperators(ref convertedScanLine);

							// A bare "Do" whose matching "Loop While" tests a single identifier
							// starting with the temporary flag prefix gets "Dim <flag> As Boolean"
							// emitted just above it, so the flag is declared before the loop uses
							// it.
							if (convertedScanLine.Trim() == "Do")
							{
								var loopWhileIndex = LineSearch.FindLoopWhile(scanLinesList, lineIndex);
								if (loopWhileIndex > -1)
								{
									var loopCondition = scanLinesList[loopWhileIndex].TrimStart().Substring("Loop While ".Length).Trim();
									if (TextSearch.StartsWith(loopCondition, Indentation.TempFlagPrefix)
										&& Identifiers.IsIdentifier(loopCondition))
									{
										var statement = LineText.GetIndentation(convertedScanLine) + "Dim " + loopCondition + " As Boolean";
										statement = LineText.FinishLine(statement);
										parts.Append("\r\n" + statement);
									}
								}
							}

							// Property conversion inserts the rewritten line after this one and
							// returns true; the current line is then dropped and the inserted line
							// is processed next.
							if (HandlePropertyMethods(ref convertedScanLine, ref trailingComment, lineIndex, scanLinesList, ref currentIndex, fileName))
								continue;

							// "Property Overridable" becomes "Overridable Property".
							convertedScanLine = LineText.ReplaceWord(convertedScanLine,
								VBKeywords.Property + " " + VBKeywords.Overridable,
								VBKeywords.Overridable + " " + VBKeywords.Property, false, true);

							VBSyntax.FixLineEnd(ref convertedScanLine, false);

							// Every square bracket becomes a parenthesis, the VB form for array
							// indexing and array bounds.
							convertedScanLine = LineText.ReplaceText(convertedScanLine, "[", "(", true, false, true);
							convertedScanLine = LineText.ReplaceText(convertedScanLine, "]", ")", true, false, true);

							ArraySyntax.Finish(ref convertedScanLine);

							// A library load call is commented out with a note; its library name
							// belongs in a DllImport attribute.
							if (LineText.StartsWithAt(convertedScanLine, 0, "System.loadLibrary(", true, true, true))
							{
								ConversionNotes.Add(NoteKind.LibraryIsSpecifiedInDllImportAttribute_JavaToVB);
								convertedScanLine = LineParsing.CommentOutLine(convertedScanLine);
								convertedScanLine = LineText.FinishLine(convertedScanLine);
								ConversionNotes.Flush(parts);
								lineFinished = true;
							}
							else
							{
								VBSyntax.FinishKeywords(ref convertedScanLine);
								VBSyntax.FinishCasts(ref convertedScanLine);
								VBSyntax.FinishLiterals(ref convertedScanLine);

								// Numeric literal suffix D becomes R, the VB suffix for Double (D
								// means Decimal in VB).
								NumericSuffixes.Replace(ref convertedScanLine, "D", "R");

								LineParsing.FinishLabels(ref convertedScanLine);
								VBSyntax.ConvertLoops(ref convertedScanLine);

								// "Do While True" is shortened to a plain "Do".
								if (convertedScanLine.Trim() == "Do While True")
									convertedScanLine = LineText.GetIndentation(convertedScanLine) + "Do";

								convertedScanLine = LineText.ReplaceText(convertedScanLine, "finalize", "Finalize", true, false, true);

								if (Options.Formatting.RemoveRedundantParentheses)
									VBSyntax.RemoveRedundantParentheses(ref convertedScanLine);

								// Only one join is tracked at a time; the search runs only when no
								// join is pending.
								if (Options.Formatting.JoinContinuedLines && beginningOfStatementIndex == -1)
									VBSyntax.JoinContinuedStatement(convertedScanLine, scanLinesList, lineIndex, ref beginningOfStatementIndex, ref trailingComment, out pendingComment);

								var nullableIndex = -1;
								// "System.Nullable(Of Integer)" becomes "Integer?": the name is
								// the parenthesized text after "Of ", and the replaced span runs
								// from the start of "System" through the closing parenthesis (1 +
								// parenEnd - nullableIndex characters). An empty name is left in
								// place and the search moves on from one character further.
								while ((nullableIndex = LineText.IndexOfWord(convertedScanLine, "System.Nullable(Of ", nullableIndex + 1, true)) > -1)
								{
									if (App.Cancelled)
										return "";
									var parenStart = convertedScanLine.IndexOf('(', nullableIndex);
									var parenEnd = Parentheses.FindClosing(convertedScanLine, parenStart);

									var nullableTypeName = Parentheses.GetContents(convertedScanLine, parenStart).Substring("Of ".Length);
									if (nullableTypeName.Length > 0)
										convertedScanLine = LineText.ReplaceAt(convertedScanLine, nullableIndex, 1 + parenEnd - nullableIndex, nullableTypeName + "?");
								}

								VBSyntax.ConvertNullableTypes(ref convertedScanLine);
								MemberReplacements.FinishMembers(ref convertedScanLine);

								ConversionNotes.Flush(parts);
							}
						}
					}

					if (!lineFinished)
					{
						// Every non-blank line not already finished is finished here,
						// single-character lines included.
						convertedScanLine = LineText.FinishLine(convertedScanLine);
					}
				}

				// The global-scope marker prefix becomes "Global."; only lines containing a dot
				// and longer than the marker are searched.
				if (convertedScanLine.IndexOf('.') > -1 && convertedScanLine.Length > "TangibleGlobalScope".Length)
				{
					convertedScanLine = LineText.ReplaceWord(convertedScanLine, "TangibleGlobalScope.", "Global.", true, true);
				}

				if (lineExemptFromRemoval)
				{
					// A comment line may be fully handled by AnonymousTypes, in which case it is
					// not appended here.
					AnonymousTypes.HandleCommentLine(convertedScanLine, parts, scanLinesList, lineIndex, out var commentLineHandled);
					if (commentLineHandled)
						continue;
				}

				// Custom replacements apply to code lines only.
				if (!lineExemptFromRemoval)
					Options.Custom.ApplyReplacements(ref convertedScanLine, scanLinesList, lineIndex);

				// LineTracker may emit the line itself.
				if (LineTracker.HandleFinalLine(convertedScanLine, parts))
					continue;

				// Non-short-circuit or. The line marked for joining is appended after a space to
				// the previous output line, followed by its held comment, and the mark is cleared;
				// every other line starts a new output line.
				if (parts.Length == 0 | lineIsContinued)
				{
					parts.Append(convertedScanLine);
				}
				else if (lineIndex == beginningOfStatementIndex)
				{
					parts.Append(" " + convertedScanLine.Trim());

					if (pendingComment.Length > 0)
					{
						parts.Append(" " + App.CommentPrefix + pendingComment);
						pendingComment = "";
					}

					beginningOfStatementIndex = -1;
				}
				else
				{
					parts.Append("\r\n" + convertedScanLine);
				}

				if (trailingComment.Length > 0)
					parts.Append(" " + App.CommentPrefix + trailingComment);
			}
			catch
			{
				// Any exception on a line is reported through ConversionNotes and the loop
				// continues.
				ConversionNotes.HandleFinalPassException(parts);
			}
		}

		// The conditional-flag marker prefix is removed everywhere, leaving the name that followed
		// it.
		parts.Replace("VBTargetTempConditionalFlag_", "");
		// an escaped Java name: plain in the comments the conversion writes (the original line, notes), [name] in the code unless renamed ("step_Renamed")
		var text = System.Text.RegularExpressions.Regex.Replace(parts.ToString(), @"(?m)^[ \t]*'.*$", comment => comment.Value.Replace(JavaParser.EscapedNameMarker, ""));
		// Each marker followed by a word is replaced by that word, in brackets when
		// Keywords.IsVBKeyword says the word is a VB keyword.
		text = System.Text.RegularExpressions.Regex.Replace(text, JavaParser.EscapedNameMarker + @"(\w+)", name => Keywords.IsVBKeyword(name.Groups[1].Value) ? "[" + name.Groups[1].Value + "]" : name.Groups[1].Value);

		// Set by earlier conversions that emit inferred declarations.
		if (VBSyntax.NeedsOptionInfer)
			text = "Option Infer On\r\n" + text;

		// Strings set aside earlier are restored after all text rewrites.
		StringReplacements.RestoreStrings(ref text);

		if (Options.General.UseImportsForPackages)
		{
			var importsText = "";
			foreach (var item in importsToAdd)
			{
				// An Imports line is added only if its text appears nowhere in the output yet; the
				// added lines head the text, followed by a blank line.
				if (TextSearch.IndexOf(text, item) == -1)
				{
					importsText += item + "\r\n";
				}
			}
			if (importsText.Length > 0)
			{
				text = importsText + "\r\n" + text;
			}
		}

		if (tracing)
		{
			PassTrace.LogTime(fileName, Environment.TickCount - t1, "FP");
		}

		// The custom header is added only when a file name was given.
		if (fileName.Length > 0 && Options.Custom.Header.Length > 0)
		{
			return Options.Custom.Header + text;
		}
		else
		{
			return text;
		}
	}

	/// <summary>
	/// Ends the current method: resets TypeContext's method state, writes the constructor end of a
	/// complex enum, clears every method flag in the state, resets method scope tracking and
	/// flushes pending anonymous class lines. Called when a method block closes and at the end of a
	/// snippet.
	/// </summary>
	private static void EndMethod(ConversionState state, string line, List<string> lines, ref int currentIndex, StringBuilder parts)
	{
		TypeContext.Current.ResetMethod();

		if (state.EnumHandling.IsComplex && state.IsConstructor)
		{
			state.EnumHandling.WriteConstructorEnd(line, parts, state);
		}

		state.InsideMethod = false;
		state.IsConstructor = false;
		state.IsStaticMethod = false;
		state.MethodName = "";
		state.ReturnTypeName = "";
		state.HasOverrideAnnotation = false;
		state.ReturnTypeInfo = null;

		ScopeTracker.ResetMethod();

		AnonymousClassConversion.FlushPendingLines(lines, ref currentIndex);
	}

	/// <summary>
	/// Converts a method header and opens its block. ConvertMethodHeader supplies the block kind,
	/// return type, method name, generic flag and parameter count. Constructors gain outer-instance
	/// parameters and instance field initialization lines; finalize becomes a Finalize override;
	/// other methods get collection-interface renames, override modifiers and symbol-table renames.
	/// The block is pushed last, after all renames, so it carries the final method name.
	/// </summary>
	public static void HandleMethodHeader(ref string line, ConversionState state, List<string> lines, int index, ref string trailingComment)
	{
		state.InsideMethod = true;
		// A static method is recognized by the word "static" anywhere on the header.
		state.IsStaticMethod = LineText.IndexOfWord(line, JavaKeywords.Static, 0, true) > -1;

		TypeContext.Current.SetLeadingComments(LineText.GetLeadingComments(lines, index));

		MemberConversion.ConvertMethodHeader(ref line, out var blockKind, TypeContext.Current.GetName(), false,
			out state.ReturnTypeName, TypeContext.Current.TypeParameterNames, true, out state.MethodName, state.HasOverrideAnnotation,
			out var isGenericMethod, out var parameterCount, out var returnType);

		if (returnType != null)
		{
			state.ReturnTypeInfo = new ReturnTypeConversion(returnType.TypeName, returnType.GenericPart, returnType.ArrayPart);
		}
		else
		{
			state.ReturnTypeInfo = null;
		}

		// ConvertMethodHeader names constructors New.
		if (state.MethodName == VBKeywords.New)
		{
			state.IsConstructor = true;

			// The constructor edits below apply only when the opening brace sits alone on the next
			// non-empty line.
			var nextLineIndex = LineParsing.NextNonEmptyLine(lines, index + 1);
			if (nextLineIndex > -1 && LineText.StartsWithAt(lines[nextLineIndex], 0, '{', true))
			{
				// Only instance constructors of inner classes receive the outer instance.
				var addOuterInstance = !state.IsStaticMethod && TypeContext.Current.IsInnerClass;

				var firstBodyLineIndex = LineParsing.NextNonEmptyLine(lines, nextLineIndex + 1);
				var firstBodyLine = lines[firstBodyLineIndex];

				var insertIndex = nextLineIndex;

				var memberIndentation = LineText.GetIndentation(line);

				// In a nested type the member indentation is taken one unit shallower, provided it
				// is longer than one unit.
				if (TypeContext.Current.NestingLevel > 0 && memberIndentation.Length > Indentation.Unit.Length)
				{
					memberIndentation = memberIndentation.Substring(Indentation.Unit.Length);
				}

				// A leading Me( or MyBase( call must stay first in the body, so with one present,
				// inserted lines go after it (insertIndex moves to the first body line).
				var callsOwnConstructor = LineText.StartsWithAt(firstBodyLine, 0, VBKeywords.Me + "(", true, true, true);
				var callsBaseConstructor = !callsOwnConstructor && LineText.StartsWithAt(firstBodyLine, 0, VBKeywords.MyBase + "(", true, true, true);

				if (!callsOwnConstructor && !callsBaseConstructor)
				{
					// With no chaining call, and the base class also an inner class, a MyBase call
					// with arguments built by AnonymousTypes.FormatGenericArguments is inserted as
					// the first body line.
					if (addOuterInstance)
					{
						var baseType = SymbolTable.Current.FindBaseType(TypeContext.Current.FullName, TypeContext.Current.GenericParameterCount);
						if (baseType != null)
						{
							var baseTypeInfo = SymbolTable.Current.FindType(baseType.Name);
							if (baseTypeInfo != null && baseTypeInfo.IsInnerClass)
							{
								var genericArguments = AnonymousTypes.FormatGenericArguments(baseType.GenericArguments, TypeContext.Current.OuterTypeName);
								insertIndex = firstBodyLineIndex;
								lines.Insert(insertIndex, memberIndentation + Indentation.Unit + VBKeywords.MyBase + "(" + genericArguments + ");");
							}
						}
					}
				}
				else
				{
					insertIndex = firstBodyLineIndex;

					if (addOuterInstance)
					{
						// The outer instance is passed as the first argument of the
						// own-constructor call: "Me()" becomes "Me(<outer>)" and "Me(a)" becomes
						// "Me(<outer>, a)", where <outer> is AnonymousTypes.OuterInstanceName.
						if (callsOwnConstructor)
						{
							var openParenIndex = firstBodyLine.IndexOf('(');
							if (Parentheses.GetInnerText(firstBodyLine, openParenIndex).Length == 0)
								firstBodyLine = firstBodyLine.Insert(openParenIndex + 1, AnonymousTypes.OuterInstanceName);
							else
								firstBodyLine = firstBodyLine.Insert(openParenIndex + 1, AnonymousTypes.OuterInstanceName + ", ");

							lines[firstBodyLineIndex] = firstBodyLine;
						}
						else if (callsBaseConstructor)
						{
							var baseType = SymbolTable.Current.FindBaseType(TypeContext.Current.FullName, TypeContext.Current.GenericParameterCount);
							if (baseType != null)
							{
								var openParenIndex = firstBodyLine.IndexOf('(');
								var argumentsText = firstBodyLine.Substring(openParenIndex);
								if (!LineText.StartsWithAt(argumentsText, 1, AnonymousTypes.OuterInstanceName, true, true, true))
								{
									var creationText = "x = new " + baseType.Name + baseType.GenericSuffix + argumentsText;
									SymbolTable.Current.FixTypeNames(ref creationText, false);
									var creationParenIndex = creationText.IndexOf('(');
									if (creationParenIndex > -1)
									{
										firstBodyLine = LineText.GetIndentation(firstBodyLine) + VBKeywords.MyBase + creationText.Substring(creationParenIndex);
										lines[firstBodyLineIndex] = firstBodyLine;
									}
								}
							}
						}
					}
				}

				if (addOuterInstance)
				{
					var openParenthesisIndex = line.IndexOf('(');

					var paramsText = Parentheses.GetContents(line, openParenthesisIndex);

					// The outer parameter is added only if its name is not already among the
					// parameters; it is inserted first, with a comma when other parameters follow,
					// and a "Me.<outer> = <outer>;" line is inserted after insertIndex and the
					// name registered as a variable.
					if (TextSearch.IndexOf(paramsText, AnonymousTypes.OuterInstanceName) == -1)
					{
						var outerGenericSuffix = TypeContext.Current.OuterTypeGenericSuffix;

						if (paramsText.Length == 0)
							line = line.Insert(openParenthesisIndex + 1,
								"ByVal " + AnonymousTypes.OuterInstanceName + " As " + TypeContext.Current.OuterTypeName + outerGenericSuffix);
						else
							line = line.Insert(openParenthesisIndex + 1,
								"ByVal " + AnonymousTypes.OuterInstanceName + " As " + TypeContext.Current.OuterTypeName + outerGenericSuffix + ", ");

						insertIndex++;
						lines.Insert(insertIndex, memberIndentation + Indentation.Unit + "Me." + AnonymousTypes.OuterInstanceName + " = " + AnonymousTypes.OuterInstanceName + ";");

						SymbolTable.Current.AddVariable(AnonymousTypes.OuterInstanceName, false, TypeContext.Current.OuterTypeName, 0, false,
							outerGenericSuffix, "", "", false, TypeContext.Current.OuterTypeName);

						if (InstanceFieldInitialization.IsNeeded)
						{
							insertIndex++;
							lines.Insert(insertIndex, "");
						}
					}
				}

				// Instance constructors get a guarded call to the instance field initializer. The
				// inserted lines are in Java syntax (if, braces, semicolons), so the main loop
				// converts them like source lines when it reaches them.
				if (!state.IsStaticMethod)
				{
					if (InstanceFieldInitialization.IsNeeded)
					{
						insertIndex++;
						lines.Insert(insertIndex, memberIndentation + Indentation.Unit + "if ( ! InstanceFieldsInitialized)");
						insertIndex++;
						lines.Insert(insertIndex, memberIndentation + Indentation.Unit + "{");
						insertIndex++;
						lines.Insert(insertIndex, memberIndentation + Indentation.Unit + Indentation.Unit + Indentation.InitializerMethodName + "();");
						insertIndex++;
						lines.Insert(insertIndex, memberIndentation + Indentation.Unit + Indentation.Unit + "InstanceFieldsInitialized = True;");
						insertIndex++;
						lines.Insert(insertIndex, memberIndentation + Indentation.Unit + "}");
					}

					if (state.EnumHandling.IsComplex)
					{
						state.EnumHandling.AdjustConstructor(ref line);
					}
				}
			}
		}
		else if (state.MethodName == "finalize")
		{
			var openParenthesisIndex = line.IndexOf('(');
			if (openParenthesisIndex > -1)
			{
				line = LineText.GetIndentation(line) + "Protected Overrides Sub Finalize" +
				       line.Substring(openParenthesisIndex).TrimStart();
			}
		}

		var haveStandardMethod = false;

		// Static methods simply lose "final "; they are not given override modifiers.
		if (state.IsStaticMethod)
		{
			line = LineText.ReplaceWord(line, JavaKeywords.Final + " ", "", false, true);
		}
		else if (!state.IsConstructor)
		{
			var originalMethodName = state.MethodName;

			if (TypeContext.Current.Interfaces != null && TypeContext.Current.Interfaces.Count > 0)
			{
				foreach (var implementedInterface in TypeContext.Current.Interfaces)
				{
					var interfaceName = implementedInterface.Name;

					// With @Override present, a method whose name and parameter count match a
					// member of an implemented interface loses Overrides, because implementing an
					// interface member is not an override in VB.
					if (state.HasOverrideAnnotation)
					{
						var interfaceMembers = SymbolTable.Current.GetMembers(interfaceName);
						if (interfaceMembers != null)
						{
							foreach (var member in interfaceMembers)
							{
								if (member.Name == state.MethodName && member.ParameterCount == parameterCount)
								{
									line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
									break;
								}
							}
						}
					}
				}

				// Standard collection methods are renamed to their .NET names, keep no Overrides
				// when annotated, and for explicitly implemented interfaces get an Implements
				// clause. Example: size in a class that explicitly implements Collection becomes
				// getCount with " Implements ICollection" + the stored type arguments + ".Count".
				if (TypeContext.Current.ImplementedCollections.Contains(CollectionInterface.Collection))
				{
					if (state.MethodName == "clear")
					{
						state.MethodName = "Clear";

						line = LineText.ReplaceWord(line, "clear(", "Clear(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Collection))
						{
							line += " Implements ICollection" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Clear";
						}
					}
					else if (state.MethodName == "contains")
					{
						state.MethodName = "Contains";

						line = LineText.ReplaceWord(line, "contains(", "Contains(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Collection))
						{
							line += " Implements ICollection" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Contains";
						}
					}
					else if (state.MethodName == "remove" &&
					         TextSearch.IndexOf(App.CurrentLine, "boolean remove") > -1)
					{
						state.MethodName = "Remove";

						line = LineText.ReplaceWord(line, "remove(", "Remove(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Collection))
						{
							line += " Implements ICollection" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Remove";
						}
					}
					else if (state.MethodName == "size")
					{
						state.MethodName = "getCount";

						line = LineText.ReplaceWord(line, "size(", "getCount(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Collection))
						{
							line += " Implements ICollection" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Count";
						}
					}
				}

				if (TypeContext.Current.ImplementedCollections.Contains(CollectionInterface.List))
				{
					if (state.MethodName == "indexOf")
					{
						state.MethodName = "IndexOf";

						line = LineText.ReplaceWord(line, "indexOf(", "IndexOf(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.List))
						{
							line += " Implements IList" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.List] + ".IndexOf";
						}
					}
					else if (state.MethodName == "add")
					{
						var openParenthesisIndex = line.IndexOf('(');
						if (openParenthesisIndex > -1)
						{
							var closeParenthesisIndex = Parentheses.FindClosing(line, openParenthesisIndex);

							var paramsText = Parentheses.GetContents(line, openParenthesisIndex, closeParenthesisIndex);

							// Only an add taking exactly two parameters, an index and an element,
							// is renamed to Insert; one-parameter add keeps its name.
							if (paramsText.Length > 0 &&
							    LineText.SplitOutsideBrackets(paramsText, ',', false).Length == 2)
							{
								state.MethodName = "Insert";

								line = LineText.ReplaceWord(line, "add(", "Insert(", false, true);
								haveStandardMethod = true;

								if (state.HasOverrideAnnotation)
								{
									line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
								}

								if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.List))
								{
									line += " Implements IList" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.List] + ".Insert";
								}
							}
						}
					}
				}

				if (TypeContext.Current.ImplementedCollections.Contains(CollectionInterface.Map))
				{
					if (state.MethodName == "containsKey")
					{
						state.MethodName = "ContainsKey";

						line = LineText.ReplaceWord(line, "containsKey(", "ContainsKey(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Map))
						{
							line += " Implements IDictionary" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Map] + ".ContainsKey";
						}
					}
					else if (state.MethodName == "values")
					{
						state.MethodName = "getValues";

						line = LineText.ReplaceWord(line, "values(", "getValues(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Map))
						{
							line += " Implements IDictionary" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Map] + ".Values";
						}
					}
				}

				if (TypeContext.Current.ImplementedCollections.Contains(CollectionInterface.Iterable))
				{
					if (state.MethodName == "iterator")
					{
						state.MethodName = "GetEnumerator";

						line = LineText.ReplaceWord(line, "iterator(", "GetEnumerator(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Iterable))
						{
							line += " Implements IEnumerable" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Iterable] + ".GetEnumerator";
						}
					}
				}

				if (TypeContext.Current.ImplementedCollections.Contains(CollectionInterface.Comparator))
				{
					if (state.MethodName == "compare")
					{
						state.MethodName = "Compare";

						line = LineText.ReplaceWord(line, "compare(", "Compare(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Comparator))
						{
							line += " Implements IComparer" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Comparator] + ".Compare";
						}
					}
				}

				if (TypeContext.Current.ImplementedCollections.Contains(CollectionInterface.Comparable))
				{
					if (state.MethodName == "compareTo")
					{
						state.MethodName = "CompareTo";

						line = LineText.ReplaceWord(line, "compareTo(", "CompareTo(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Comparable))
						{
							line += " Implements IComparable" + TypeContext.Current.CollectionTypeArguments[CollectionInterface.Comparable] + ".CompareTo";
						}
					}
				}

				if (TypeContext.Current.ImplementedCollections.Contains(CollectionInterface.Closeable))
				{
					if (state.MethodName == "close")
					{
						state.MethodName = "Dispose";

						line = LineText.ReplaceWord(line, "close(", "Dispose(", false, true);
						haveStandardMethod = true;

						if (state.HasOverrideAnnotation)
						{
							line = LineText.ReplaceWord(line, VBKeywords.Overrides + " ", "", false, true);
						}

						if (TypeContext.Current.ExplicitCollections.Contains(CollectionInterface.Closeable))
						{
							line += " Implements System.IDisposable.Dispose";
						}
					}
				}
			}

			// Override modifiers are decided from the name before the renames above, so Java names
			// such as toString and equals are still recognized.
			AddOverrideModifiers(ref line, state, originalMethodName, false);
			TypeReplacements.RenameMethod(ref line, ref state.MethodName, parameterCount);
		}

		// Standard-method renames and constructors are never renamed again; any other rename from
		// the symbol table is recorded unless its kind is None and applied to the header as a
		// whole word.
		if (!haveStandardMethod && !state.IsConstructor &&
		    !state.IsConstructor &&
		    SymbolTable.Current.TryGetMethodRename(out var newMethodName, out var renameKind))
		{
			if (renameKind != RenameKind.None)
			{
				SymbolTable.Current.RecordMethodRename(state.MethodName, false, renameKind);
			}

			line = LineText.ReplaceWord(line, state.MethodName, newMethodName, false, true);
			state.MethodName = newMethodName;
		}

		if (isGenericMethod)
			AnonymousTypes.RegisterGenericMethod(state.MethodName, state.IsStaticMethod, lines, index, LineText.GetIndentation(line));

		// Property detection may write a marker into trailingComment; FinalPass reads such markers
		// from trailing comments in HandlePropertyMethods.
		SpecialConversions.DetectPropertyMethod(line, state.MethodName, PropertyKind.NormalProperty, ref trailingComment);

		// Pushed after every rename, with the Sub or Function kind reported by
		// ConvertMethodHeader.
		state.Blocks.Push(new Block(blockKind, LineText.GetIndentation(line), state));

		if (!state.IsConstructor)
		{
			MemberConversion.RegisterMethodBlock(ref line, state.MethodName, blockKind);
		}
	}

	/// <summary>
	/// A ';' inside the parentheses marks a classic for loop, otherwise it is a for-each: "for (int
	/// i = 0; i &lt; n; i++)" takes the first branch, "for (String s : list)" the second. The loop
	/// variable, increment and any While setup text are stored on the pushed block.
	/// </summary>
	private static void HandleForStatement(ref string line, ConversionState state, StringBuilder parts, List<string> lines, int index)
	{
		Block forBlock;
		string loopVariable;
		string loopIncrement;
		var whileSetup = "";
		var openParenIndex = line.IndexOf('(');
		if (LineText.IndexOfOutsideStrings(Parentheses.GetInnerText(line, openParenIndex), ';', 0) > -1)
		{
			// Looks at the next non-empty line, without its comment: a lone "{" or a line ending
			// in ";" is reported to ConvertForLoop as the loop body start.
			var followedBySemicolon = false;
			var followedByOpenBrace = false;
			var nextLineIndex = LineParsing.NextNonEmptyLine(lines, index + 1);
			if (nextLineIndex > -1)
			{
				var nextLine = lines[nextLineIndex].Trim();
				LineParsing.SplitTrailingComment(ref nextLine, out _);
				if (nextLine == "{")
				{
					followedByOpenBrace = true;
				}
				else if (TextSearch.EndsWithChar(nextLine, ';'))
				{
					followedBySemicolon = true;
				}
			}

			MemberConversion.ConvertForLoop(ref line, lines, index, state.Blocks.Count, followedByOpenBrace | followedBySemicolon, out loopIncrement, out var convertToWhile, out loopVariable);
			// A loop that cannot become a For is pushed as a WhileBlock, with setup text from
			// ConvertForToWhile.
			if (convertToWhile)
			{
				forBlock = new Block(BlockKind.WhileBlock, LineText.GetIndentation(line), state);
				MemberConversion.ConvertForToWhile(ref line, parts, state.Blocks.Count, state, out whileSetup);
				state.Blocks.Push(forBlock);
			}
			else
			{
				forBlock = new Block(BlockKind.ForBlock, LineText.GetIndentation(line), state);
				state.Blocks.Push(forBlock);
			}
		}
		else
		{
			// "final" on a for-each variable has no VB counterpart and is dropped.
			line = LineText.ReplaceWord(line, JavaKeywords.Final + " ", "", false, true);

			MemberConversion.ConvertForEach(ref line, state.Blocks.Count, out loopIncrement, out loopVariable);

			LineText.NormalizeSpaces(ref line);

			forBlock = new Block(BlockKind.ForBlock, LineText.GetIndentation(line), state);
			state.Blocks.Push(forBlock);
		}

		forBlock.SetLoopParts(loopVariable, loopIncrement, whileSetup);
	}

	/// <summary>
	/// Settles brace lines. A lone "{" opens the expected body or starts a new block; a lone "}"
	/// closes the top block and ends methods, types and enums as CloseBlock reports; else, try,
	/// finally and do starts push their blocks; a break before a case is dropped or becomes Exit
	/// Select. skipLine tells MainPass the line needs no further conversion.
	/// </summary>
	private static void HandleBraces(ref string line, ConversionState state, out bool isBraceLine, out bool skipLine, bool isPreliminaryPass, StringBuilder parts,
	                                 List<string> lines, ref int index, ref int currentIndex, ref string trailingComment, ref bool closedDoWhile)
	{
		skipLine = false;

		bool startsTry = false;
		bool startsFinally = false;
		bool startsElse = false;
		bool startsDo = false;
		bool openBraceIfAlone = false;
		bool closingBraceIfAlone = false;
		bool endsLambdaBlock = false;
		bool braceWithBreak = false;

		// Inside an enum only lone braces are recognized; nothing else is treated as a brace line.
		if (state.InsideEnum) // skip when inside enums
		{
			var trimmedLine = line.TrimEnd(';', ' ').Trim();
			if (trimmedLine == "{")
			{
				openBraceIfAlone = true;
				isBraceLine = true;
			}
			else if (trimmedLine == "}")
			{
				closingBraceIfAlone = true;
				isBraceLine = true;
			}
			else
			{
				isBraceLine = false;
			}
		}
		else
		{
			MemberConversion.ClassifyBraces(ref line, state.Blocks, out isBraceLine, ref startsTry, ref startsFinally, ref startsElse, ref startsDo,
				ref openBraceIfAlone, ref closingBraceIfAlone, ref braceWithBreak, ref endsLambdaBlock);
		}

		if (isBraceLine)
		{
			line = line.TrimEnd(';', ' ');

			if (openBraceIfAlone)
			{
				Block curBlock;
				if (state.Blocks.Count > 0)
				{
					curBlock = state.Blocks.Peek();
				}
				else
				{
					curBlock = new Block(BlockKind.UnknownBlock, "", state);
				}

				// A "{" that no header is waiting for may start a local or anonymous type body,
				// which AnonymousTypes rewrites in lines; index is then stepped back so the
				// rewritten position is read again.
				if (state.Blocks.Count == 0 || curBlock.Status != BlockStatus.WaitingForOpenBrace)
				{
					if (LineAnalysis.IsLocalTypeBody(lines, index,
						    state.InsideMethod || TypeContext.Current.Kind == ClassType.InterfaceType || state.InsideEnum))
					{
						if (TypeContext.Current.IsAnonymousClass)
						{
							AnonymousTypes.ConvertAnonymousBody(lines, index);
						}
						else
						{
							var localTypeLines = new List<string>();
							AnonymousTypes.ConvertLocalTypeBody(lines, index, localTypeLines);
						}

						index--;
						skipLine = true;
						return;
					}

					// Outside a method, or directly inside a switch, the brace only opens an
					// UnknownBlock; inside a method a bare block is emitted as "If True Then" so
					// it keeps its own scope.
					if (!state.InsideMethod ||
					    (state.Blocks.Count > 0 && curBlock.Kind == BlockKind.SwitchBlock))
					{
						state.Blocks.Push(new Block(BlockKind.UnknownBlock, BlockStatus.WaitingForClosingBrace,
							LineText.GetIndentation(line), state));
					}
					else if (state.InsideMethod)
					{
						var indentation = LineText.GetIndentation(line);
						state.Blocks.Push(new Block(BlockKind.IfBlock, BlockStatus.WaitingForClosingBrace, indentation, state));
						parts.Append("\r\n" + indentation + VBKeywords.If + " True " + VBKeywords.Then);
					}
				}
				else if (curBlock.Status == BlockStatus.WaitingForOpenBrace)
				{
					// The header pushed earlier is waiting for this brace, so its body opens.
					curBlock.OpenBody();
				}

				// The brace line itself is not written; its comment goes onto the end of the
				// previous output line.
				if (trailingComment.Length > 0)
				{
					parts.Append(" " + App.CommentPrefix + trailingComment);
					trailingComment = "";
				}

				if (!isPreliminaryPass)
				{
					ConversionNotes.Flush(parts);
				}

				skipLine = true;
				return;
			}

			if (closingBraceIfAlone)
			{
				// A "}" that joins a following do..while end is consumed by
				// ControlFlow.JoinDoWhileEnd.
				if (ControlFlow.JoinDoWhileEnd(state.Blocks, lines, index))
				{
					skipLine = true;
					return;
				}

				if (state.Blocks.Count > 0)
				{
					// CloseBlock pops the top block and reports whether a method, type, inner type
					// or enum ended.
					BlockClosing.CloseBlock(state, lines, index, true, out var typeEnded, out var methodEnded, out var innerTypeEnded, out var enumEnded);
					if (methodEnded)
					{
						EndMethod(state, line, lines, ref currentIndex, parts);
					}

					if (typeEnded)
					{
						ScopeTracker.ResetType();

						if (state.EnumHandling.IsComplex)
						{
							state.InsideEnum = false;
							state.EnumHandling.Finish(parts, line);
						}

						if (TextSearch.IndexOf(TypeContext.Current.GetName(), AnonymousClassConversion.AnonymousMarker) == -1)
						{
							AnonymousClassConversion.EndAnonymousClass();
						}
					}

					if (typeEnded | innerTypeEnded)
					{
						TypeContext.Current.End();
					}

					if (!isPreliminaryPass)
					{
						ConversionNotes.Flush(parts);
					}

					BlockClosing.AppendClosingComment(lines, index, parts, ref trailingComment);

					// Symbols of the closed depth are dropped: closing a block at depth 3 leaves
					// Count at 2 and removes scope 3.
					SymbolTable.Current.RemoveScope(state.Blocks.Count + 1);

					if (enumEnded)
					{
						state.InsideEnum = false;
						state.EnumHandling.Reset();
					}

					skipLine = true;
					return;
				}

				// A "}" with no open block only drops scope; skipLine stays false, so the line
				// goes on through conversion.
				SymbolTable.Current.RemoveScope(state.Blocks.Count + 1);
				return;
			}

			if (state.Blocks.Count > 0)
			{
				if (endsLambdaBlock)
				{
					// The end of a lambda block re-emits the lambda block's stored comment,
					// indented like this line.
					var lambdaBlock = BlockClosing.FindLambdaBlock(state.Blocks);
					if (lambdaBlock != null && lambdaBlock.TrailingComment.Length > 0)
					{
						parts.Append("\r\n" + LineText.GetIndentation(line) + lambdaBlock.TrailingComment.TrimStart());
					}
				}

				if (braceWithBreak)
				{
					// A break before the next case or default is dropped, since VB Select Case
					// never falls through; so is one right before the closing brace of a switch.
					// Any other break becomes Exit Select.
					var nextLineIndex = LineParsing.NextNonEmptyLine(lines, index + 1);
					if (nextLineIndex > -1)
					{
						if (LineText.StartsWithAt(lines[nextLineIndex], 0, JavaKeywords.Case, true, false, true) ||
						    LineText.StartsWithAt(lines[nextLineIndex], 0, JavaKeywords.Default, true, false, true))
						{
							skipLine = true;
							return;
						}

						// Stack.ToArray lists the top first, so blocksTemp[0] is the current block
						// and blocksTemp[1] the one enclosing it.
						var blocksTemp = state.Blocks.ToArray();
						var currentBlock = blocksTemp[0];
						Block previousBlockIfAny = null;
						if (state.Blocks.Count > 1)
							previousBlockIfAny = blocksTemp[1];

						if (currentBlock.Kind == BlockKind.SwitchBlock &&
						    currentBlock.Status == BlockStatus.WaitingForClosingBrace &&
						    LineText.StartsWithAt(lines[nextLineIndex], 0, '}', true))
						{
							skipLine = true;
							return;
						}

						if (previousBlockIfAny != null &&
						    previousBlockIfAny.Kind == BlockKind.SwitchBlock &&
						    previousBlockIfAny.Status == BlockStatus.WaitingForClosingBrace &&
						    currentBlock.Kind == BlockKind.UnknownBlock &&
						    currentBlock.Status == BlockStatus.WaitingForClosingBrace &&
						    LineText.StartsWithAt(lines[nextLineIndex], 0, '}', true))
						{
							skipLine = true;
							return;
						}

						line = LineText.ReplaceWord(line, JavaKeywords.Break, VBKeywords.ExitSelect, false, true);
					}
				}
			}

			if (startsElse)
			{
				ControlFlow.PrepareBlockStart(lines, index);
				state.Blocks.Push(new Block(BlockKind.ElseBlock, LineText.GetIndentation(line), state));
				return;
			}

			if (startsTry)
			{
				// A try or do start means the line is inside a method body.
				state.InsideMethod = true;
				state.Blocks.Push(new Block(BlockKind.TryBlock, LineText.GetIndentation(line), state));
				return;
			}

			if (startsFinally)
			{
				state.Blocks.Push(new Block(BlockKind.FinallyBlock, LineText.GetIndentation(line), state));
				return;
			}

			if (startsDo)
			{
				state.InsideMethod = true;
				ControlFlow.PrepareBlockStart(lines, index);
				state.Blocks.Push(new Block(BlockKind.DoWhileBlock, LineText.GetIndentation(line), state));
			}
		}
	}

	/// <summary>
	/// Merges into one bracket: with "" and "A" the result is "&lt;A&gt;", and with "&lt;A&gt;" and
	/// "B" it is "&lt;A, B&gt;".
	/// </summary>
	private static void AddAttribute(ref string attributes, string attribute)
	{
		if (attributes.Length > 0)
		{
			attributes = attributes.TrimEnd('>') + ", " + attribute + ">";
		}
		else
		{
			attributes = "<" + attribute + ">";
		}
	}

	/// <summary>
	/// Registers typed lambda parameters with the symbol table for each "-&gt;" outside strings
	/// directly preceded by ")". A line ending in "-&gt;" has its body on following lines, so the
	/// parameters get scope depth Count + 1; otherwise -1 is passed. The search stops at an arrow
	/// found at position 0.
	/// </summary>
	private static void RegisterLambdaParameters(string line, ConversionState state)
	{
		var arrowIndex = -1;
		while ((arrowIndex = LineText.IndexOfOutsideStrings(line, "->", arrowIndex + 1, false, true)) > 0)
		{
			if (App.Cancelled)
				return;
			if (LineText.CharBefore(line, arrowIndex - 1) == ')')
			{
				var closeParenIndex = line.LastIndexOf(')', arrowIndex - 1);

				var openParenIndex = Parentheses.FindOpening(line, closeParenIndex);
				if (openParenIndex > -1)
				{
					var paramsText = Parentheses.GetContents(line, openParenIndex, closeParenIndex);
					if (paramsText.Length > 0)
					{
						foreach (var param in LineText.SplitOutsideBrackets(paramsText, ',', false))
						{
							var paramTrimmed = param.Trim();
							if (paramTrimmed.Contains(" ")) // parameters without a type are skipped
							{
								// "(String s, int n) ->" registers s and n with their converted
								// types, keeping the Java type name as well.
								var paramName = Identifiers.LastIdentifier(paramTrimmed, -1);
								var paramNameStart = paramTrimmed.LastIndexOf(' ');
								LineParsing.ParseType(paramTrimmed.Substring(0, paramNameStart).TrimEnd(), out var paramTypeName,
									out var genericPart, out var arrayPart);
								var convertedTypeName = TypeConversion.ConvertType(paramTypeName);
								var arrowEndsLine = TextSearch.EndsWith(line, "->");
								SymbolTable.Current.AddVariable(paramName, true, convertedTypeName,
									arrowEndsLine
										? state.Blocks.Count + 1
										: -1,
									false, genericPart, arrayPart, "", false, paramTypeName);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// With MakeMembersPublic on, Protected Friend, Friend and Private all become Public; Protected
	/// Friend is replaced first so it does not end up as Protected Public.
	/// </summary>
	public static void ReplaceAccessModifiers(ref string line)
	{
		if (Options.General.MakeMembersPublic)
		{
			line = LineText.ReplaceWord(line, VBKeywords.Protected + " " + VBKeywords.Friend, VBKeywords.Public, false, true);
			line = LineText.ReplaceWord(line, VBKeywords.Friend, VBKeywords.Public, false, true);
			line = LineText.ReplaceWord(line, VBKeywords.Private, VBKeywords.Public, false, true);
		}
	}

	/// <summary>
	/// Converts one interface member: kinds LineAnalysis marks as normal are sent back with
	/// convertNormally; default, private and static interface methods are commented out with notes;
	/// fields are replaced by a commented copy of the original line, together with their block when
	/// a lambda body follows; any other member is turned into a bare VB signature. handled tells
	/// MainPass the line is complete.
	/// </summary>
	private static void HandleInterfaceMember(ref string line, ConversionState state, List<string> lines, int index, ref bool convertNormally,
	                                          ref string trailingComment, ref bool handled)
	{
		var analysis = LineAnalysis.Classify(line, BlockHelper.HasOpeningBrace(line, lines, index), "");

		if (LineAnalysis.ShouldConvertNormally(analysis))
		{
			convertNormally = true;
			return;
		}

		if (LineAnalysis.IsDefaultMethod(line, lines, index))
		{
			BlockHelper.CommentOut(ref line, lines, index);
			ConversionNotes.Add(NoteKind.NoEquivalentToInterfaceDefaultMethods_JavaToVB);
			handled = true;
			return;
		}

		if (LineAnalysis.IsPrivateInterfaceMethod(line, lines, index))
		{
			BlockHelper.CommentOut(ref line, lines, index);
			ConversionNotes.Add(NoteKind.NoEquivalentToInterfacePrivateMethods_JavaToVB);
			handled = true;
			return;
		}

		if (LineAnalysis.IsStaticInterfaceMethod(line, lines, index))
		{
			BlockHelper.CommentOut(ref line, lines, index);
			ConversionNotes.Add(NoteKind.NoEquivalentToInterfaceStaticMethods_JavaToVB);
			handled = true;
			return;
		}

		if (analysis == LineClassification.FieldDeclaration)
		{
			ConversionNotes.Add(NoteKind.InterfacesCannotContainFields_JavaToVB);

			// The comment is made from the original line (App.CurrentLine), not the partly
			// converted one.
			line = LineParsing.CommentOutLine(App.CurrentLine);
			handled = true;
			if (TextSearch.EndsWith(line, "->"))
			{
				var nextLineIndex = LineParsing.NextNonEmptyLine(lines, index + 1);
				if (nextLineIndex > -1 && LineText.StartsWithAt(lines[nextLineIndex], 0, '{', true))
				{
					BlockHelper.CommentOutBlock(lines, index);
				}
			}

			return;
		}

		// Interface members carry no modifiers in VB, so public and abstract are dropped before
		// the header is converted with no class name.
		line = line.TrimEnd(';', ' ');

		if (line.Contains(JavaKeywords.Public))
		{
			line = LineText.ReplaceWord(line, JavaKeywords.Public + " ", "", false, true);
		}

		if (line.Contains(JavaKeywords.Abstract))
		{
			line = LineText.ReplaceWord(line, JavaKeywords.Abstract + " ", "", false, true);
		}

		TypeContext.Current.SetLeadingComments(LineText.GetLeadingComments(lines, index));

		MemberConversion.ConvertMethodHeader(ref line, out _, "", true, out _,
			new List<string>(), false, out _, state.HasOverrideAnnotation, out _, out _, out _);

		TypeContext.Current.ResetMethod();

		state.HasOverrideAnnotation = false;

		var methodName = LineAnalysis.GetMethodName(line);

		SpecialConversions.DetectPropertyMethod(line, methodName, PropertyKind.InterfaceProperty, ref trailingComment);
	}

	/// <summary>
	/// Converts an abstract method header without opening a block, since abstract methods have no
	/// body; override modifiers are added in abstract mode, so final is not rewritten.
	/// </summary>
	private static void HandleAbstractMethodHeader(ref string line, ConversionState state, List<string> lines, int index, ref string trailingComment)
	{
		TypeContext.Current.SetLeadingComments(LineText.GetLeadingComments(lines, index));

		MemberConversion.ConvertMethodHeader(ref line, out _, TypeContext.Current.GetName(), false,
			out _, TypeContext.Current.TypeParameterNames, false, out _,
			state.HasOverrideAnnotation, out _, out _, out _);

		state.HasOverrideAnnotation = false;

		var methodName = LineAnalysis.GetMethodName(line);

		AddOverrideModifiers(ref line, state, methodName, true);

		TypeContext.Current.ResetMethod();

		SpecialConversions.DetectPropertyMethod(line, methodName, PropertyKind.AbstractProperty, ref trailingComment);
	}

	/// <summary>
	/// Writes a native method straight to parts as a declaration with a DllImport attribute naming
	/// "unknown", followed by its End Sub or End Function line; the interop import is requested and
	/// a note asks for the real library name.
	/// </summary>
	private static void HandleNativeMethod(ref string line, ConversionState state, StringBuilder parts)
	{
		ConversionNotes.Add(NoteKind.ReplaceUnknownWithDllName_JavaToVB);
		ConversionNotes.Flush(parts);

		MemberConversion.ConvertMethodHeader(ref line, out var blockKind, "", false, out _,
			new List<string>(), false, out _,
			state.HasOverrideAnnotation, out _, out _, out _);

		var indentation = LineText.GetIndentation(line);
		line = LineText.ReplaceWord(line, JavaKeywords.Native + " ", "", false, true);

		state.Imports.RequireInterop();

		parts.Append("\r\n" + indentation + "<DllImport(\"unknown\")>");

		if (!Options.Formatting.UseImplicitLineContinuation)
		{
			parts.Append(" _");
		}

		parts.Append("\r\n" + line);

		if (blockKind == BlockKind.SubBlock)
		{
			parts.Append("\r\n" + indentation + VBKeywords.EndSub);
		}
		else
		{
			parts.Append("\r\n" + indentation + VBKeywords.EndFunction);
		}
	}

	/// <summary>
	/// Converts a class header: strips non-sealed, registers the type and its generic parameters,
	/// begins the type context with its base type and interfaces, registers mappings and inner
	/// classes, inserts instance field initialization lines, adds Serializable when needed, and
	/// builds Inherits and Implements lines into inheritanceLines. For a MustInherit class
	/// implementing interfaces, abstract stubs of unimplemented members are inserted after the
	/// opening brace.
	/// </summary>
	private static void HandleClassHeader(ref string line, ConversionState state, List<string> lines, int index, bool inPackageBlock, ref string attributes, ref string inheritanceLines)
	{
		ScopeTracker.ResetType();

		var nonSealedIndex = LineText.IndexOfWord(line, "non-sealed ", 0, true);
		if (nonSealedIndex > -1)
		{
			ConversionNotes.Add(ConversionStatus.NonSealedClass);
			line = line.Remove(nonSealedIndex, "non-sealed ".Length);
		}

		// Generic parameters are read from the unconverted source line at index.
		GenericParameters.Parse(lines[index], out List<string> genericParameterNames, out Dictionary<string, List<string>> genericConstraints);

		var implementsNames = new List<string>();

		var typeName = LineAnalysis.GetClassName(line);

		SpecialConversions.ConvertClassHeader(ref line, typeName, implementsNames, out var baseTypeName, out var isSerializable, out var isAbstract, out var isStatic);
		if (isSerializable)
		{
			AddAttribute(ref attributes, "System.Serializable");
		}

		state.Blocks.Push(new Block(BlockKind.ClassBlock, LineText.GetIndentation(line), state));

		// Top-level means depth 0, or depth 1 inside an interface when converting a snippet.
		var topLevelTypeOnly = TypeContext.Current.Depth == 0 || App.IsSnippet && TypeContext.Current.Depth == 1 && TypeContext.Current.Kind == ClassType.InterfaceType;

		var currentClassExtendedTypes = new HashSet<BaseTypeReference>();

		// An anonymous class has its implemented names recorded as extended types; a named class
		// is registered under its full dotted name, such as Outer.Inner.
		if (typeName.Contains(AnonymousClassConversion.AnonymousMarker))
		{
			if (implementsNames.Count > 0)
			{
				foreach (var name in implementsNames)
				{
					LineParsing.SplitGenericType(name, out var implementedName, out var implementedGenericPart);
					currentClassExtendedTypes.Add(new BaseTypeReference(LineParsing.StripGenerics(implementedName), implementedName, implementedName, implementedGenericPart));
				}
			}
		}
		else
		{
			var fullTypeName = TypeContext.Current.FullName;

			fullTypeName = fullTypeName.Length == 0 ? typeName : fullTypeName + "." + typeName;

			var genericParamCount = genericParameterNames == null ? 0 : genericParameterNames.Count;

			SymbolTable.Current.RegisterType(fullTypeName, genericParamCount, currentClassExtendedTypes);
		}

		LineParsing.SplitGenericType(baseTypeName, out var baseName, out var baseGenericPart);

		TypeContext.Current.Begin(typeName, genericParameterNames, genericConstraints, ClassType.ClassType,
			isAbstract, isStatic, typeName.Contains(AnonymousClassConversion.AnonymousMarker), implementsNames, currentClassExtendedTypes);

		TypeContext.Current.SetBaseType(baseName, baseGenericPart);
		TypeContext.Current.SetBaseTypeArguments(baseName, GenericParameters.ParseArguments(baseGenericPart));
		TypeContext.Current.SetInterfaces(implementsNames);
		SymbolTable.Current.RegisterFields();

		TypeReplacements.AddTypeMapping(typeName, GenericParameters.Format(genericParameterNames));
		if (baseTypeName.Length > 0)
		{
			TypeReplacements.AddTypeMapping(baseName, baseGenericPart);
		}
		if (implementsNames != null)
		{
			TypeReplacements.AddInterfaceMappings(implementsNames);
		}

		bool convertedClassDataMayHaveChanged;
		// Non-static nested classes are registered as inner classes, and the flag this sets
		// prevents the default constructor insertion below.
		if (!topLevelTypeOnly && !isStatic)
		{
			AnonymousTypes.RegisterInnerClass(line, typeName, lines, index, baseTypeName);
			convertedClassDataMayHaveChanged = true;
		}
		else
		{
			convertedClassDataMayHaveChanged = false;
		}

		// Adds an InstanceFieldsInitialized field after the opening brace, then an empty default
		// constructor when the type has none, then the initializer method. The inserted lines are
		// in Java syntax, so the main loop converts them when it reaches them.
		if (InstanceFieldInitialization.IsNeeded)
		{
			var nextNonEmptyLineIndex = LineParsing.NextNonEmptyLine(lines, index + 1);

			if (nextNonEmptyLineIndex > -1 &&
			    LineText.StartsWithAt(lines[nextNonEmptyLineIndex], 0, '{', true))
			{
				var memberIndentation = LineText.GetIndentation(line) + Indentation.Unit;

				if (TypeContext.Current.NestingLevel > 0 && memberIndentation.Length > Indentation.Unit.Length)
				{
					memberIndentation = memberIndentation.Substring(Indentation.Unit.Length);
				}

				nextNonEmptyLineIndex++;
				lines.Insert(nextNonEmptyLineIndex, memberIndentation + "private boolean InstanceFieldsInitialized = False;");
				nextNonEmptyLineIndex++;
				lines.Insert(nextNonEmptyLineIndex, "");

				var entry = SymbolTable.Current.CurrentTypeInfo;

				if (!convertedClassDataMayHaveChanged)
				{
					if (entry == null || !entry.HasDefaultConstructor)
					{
						nextNonEmptyLineIndex++;
						lines.Insert(nextNonEmptyLineIndex, memberIndentation + "public " + TypeContext.Current.GetName() + "()");
						nextNonEmptyLineIndex++;
						lines.Insert(nextNonEmptyLineIndex, memberIndentation + "{");
						nextNonEmptyLineIndex++;
						lines.Insert(nextNonEmptyLineIndex, memberIndentation + "}");
						nextNonEmptyLineIndex++;
						lines.Insert(nextNonEmptyLineIndex, "");
					}
				}

				InstanceFieldInitialization.InsertInitializer(lines, nextNonEmptyLineIndex, memberIndentation);
			}
		}

		if (!isSerializable && SymbolTable.Current.NeedsSerializable(TypeContext.Current.FullName, TypeContext.Current.GenericParameterCount))
		{
			AddAttribute(ref attributes, "System.Serializable");
		}

		if (baseTypeName.Length > 0)
		{
			inheritanceLines = inheritanceLines + "\r\n" + LineText.GetIndentation(line) + Indentation.Unit + VBKeywords.Inherits + " " + baseTypeName;
		}

		if (implementsNames.Count > 0)
		{
			var interfacesText = "";
			foreach (var @interface in implementsNames)
			{
				if (interfacesText.Length == 0)
				{
					interfacesText = @interface;
				}
				else
				{
					interfacesText += ", " + @interface;
				}
			}

			inheritanceLines = inheritanceLines + "\r\n" + LineText.GetIndentation(line) + Indentation.Unit + VBKeywords.Implements + " " + interfacesText;

			// Stubs are inserted one by one at the line after the first "{", so they end up in
			// reverse order of GetUnimplementedAbstractMembers; a stub whose return type is
			// unknown returns Object.
			if (LineText.IndexOfWord(line, VBKeywords.MustInherit, 0, true) > -1)
			{
				string defaultIndentation;
				if (inPackageBlock)
				{
					defaultIndentation = LineText.GetIndentation(line);
				}
				else
				{
					defaultIndentation = LineText.GetIndentation(line) + Indentation.Unit;
				}

				foreach (var missingMethod in SymbolTable.Current.GetUnimplementedAbstractMembers())
				{
					string missingMethodReturnTypeName;

					if (missingMethod.ReturnType == null)
					{
						missingMethodReturnTypeName = "Object";
					}
					else
					{
						var genericText = missingMethod.ReturnType.GenericArguments.Length == 0
							                  ? ""
							                  : GenericParameters.FormatArguments(missingMethod.ReturnType.GenericArguments);
						missingMethodReturnTypeName = missingMethod.ReturnType.TypeName + genericText + missingMethod.ReturnType.ArraySuffix;
					}

					if (BlockHelper.FindLine(lines, "{", index + 1, true, false, out var indexOpenCurlyBrace, "", false))
					{
						var parameterText = LineAnalysis.FormatParameters(missingMethod.Parameters);
						lines.Insert(indexOpenCurlyBrace + 1, defaultIndentation + "public abstract " + missingMethodReturnTypeName + " " + missingMethod.Name + "(" + parameterText + ");");
					}
				}
			}
		}

		ReplaceAccessModifiers(ref line);
	}

	/// <summary>
	/// Converts an interface header. A sealed interface loses "sealed" and its permits clause. A
	/// functional interface, when that option is on and its body can be found, has its body removed
	/// and becomes a Delegate Sub or Function with the interface name, any trailing (Of ...) list,
	/// converted parameters and return type; any other interface begins a type context and pushes
	/// an InterfaceBlock.
	/// </summary>
	private static void HandleInterfaceHeader(ref string line, ConversionState state, List<string> lines, int index, ref string inheritanceLines)
	{
		var sealedIndex = LineText.IndexOfWord(line, "sealed interface", 0, true);
		if (sealedIndex > -1)
		{
			ConversionNotes.Add(ConversionStatus.SealedInterface);
			line = line.Remove(sealedIndex, "sealed ".Length);

			var permitsIndex = LineText.IndexOfWord(line, "permits", 0, true);
			if (permitsIndex > -1)
			{
				line = line.Substring(0, permitsIndex).TrimEnd();
			}
		}

		var interfaceName = LineAnalysis.GetInterfaceName(line);
		string fullInterfaceName;
		var parentName = TypeContext.Current.FullName;
		if (parentName.Length > 0)
		{
			fullInterfaceName = parentName + "." + interfaceName;
		}
		else
		{
			fullInterfaceName = interfaceName;
		}

		var isDelegate = false;

		if (Options.General.ConvertFunctionalInterfaces && LineAnalysis.IsFunctionalInterface(fullInterfaceName, out _, out var returnTypeName, out var parameterText))
		{
			var nextLineIndex = LineParsing.NextNonEmptyLine(lines, index + 1);
			if (nextLineIndex > -1
			    && lines[nextLineIndex].IndexOf('{') > -1
			    && LineText.StartsWithAt(lines[nextLineIndex], 0, '{', true)
			    && BlockHelper.FindBlockEnd(lines, nextLineIndex) > -1)
			{
				BlockHelper.RemoveBlock(lines, index);

				var interfaceKeywordIndex = LineText.IndexOfWord(line, JavaKeywords.Interface, 0, true);
				var leadingText = line.Substring(0, interfaceKeywordIndex);

				string genericText;
				// A header ending in ")" carries a generic list, so that last parenthesized group
				// is kept for the delegate.
				if (TextSearch.EndsWithChar(line, ')'))
				{
					var finalOpenParen = Parentheses.FindOpening(line, line.Length - 1);
					genericText = line.Substring(finalOpenParen);
				}
				else
					genericText = "";

				string delegateParameters;
				if (parameterText.Length > 0)
				{
					MemberConversion.PrepareLine(ref parameterText);
					delegateParameters = MemberConversion.ConvertParameters(parameterText, false, out _,
						"", returnTypeName.Length > 0, out _, null, false);
				}
				else
				{
					delegateParameters = "";
				}

				var hasReturnType = returnTypeName.Length > 0;

				line = leadingText + "Delegate " + (hasReturnType
					                                    ? VBKeywords.Function
					                                    : VBKeywords.Sub) + " " + interfaceName + genericText + "(" + delegateParameters + ")" + (hasReturnType ? " As " + returnTypeName : "");

				MemberConversion.ConvertDelegateModifiers(ref line, true);

				isDelegate = true;
			}
		}

		if (!isDelegate)
		{
			GenericParameters.Parse(lines[index], out List<string> genericParameterNames, out Dictionary<string, List<string>> genericConstraints);

			TypeContext.Current.Begin(interfaceName, genericParameterNames, genericConstraints, ClassType.InterfaceType, true, false, false, new List<string>(), new HashSet<BaseTypeReference>());

			SpecialConversions.ConvertInterfaceHeader(ref line, out var inheritedInterfaces);

			state.Blocks.Push(new Block(BlockKind.InterfaceBlock, LineText.GetIndentation(line), state));
			if (inheritedInterfaces.Length > 0)
			{
				inheritanceLines = inheritanceLines + "\r\n" + LineText.GetIndentation(line) + Indentation.Unit + VBKeywords.Inherits + " " + inheritedInterfaces;
			}

			ReplaceAccessModifiers(ref line);
		}
	}

	/// <summary>
	/// Turns a package statement into a Namespace line; in the final pass a namespace already open
	/// is closed first, so each package gets its own block. The package is registered for
	/// FinalPass's Imports handling, and its namespace is set on the type context unless it is the
	/// injected default.
	/// </summary>
	private static void HandlePackageStatement(ref string line, StringBuilder parts, bool packageStatementIsForClass, bool isPreliminaryPass, ref bool inJavaPackageBlock, ref string packageIndentation)
	{
		if (App.IsSnippet)
		{
			ImportResolver.Reset();
		}

		var packageName = LineAnalysis.GetPackageName(line);

		if (!packageStatementIsForClass || packageName != Options.General.DefaultNamespace)
		{
			TypeContext.Current.SetNamespace(packageName);
		}

		SpecialConversions.RegisterPackage(ImportedPackages, packageName);

		line = LineText.ReplaceWord(line, JavaKeywords.Package, VBKeywords.Namespace, false, true);

		if (inJavaPackageBlock && !isPreliminaryPass)
		{
			parts.Append("\r\n" + packageIndentation + VBKeywords.EndNamespace);
		}

		line = line.TrimEnd(';', ' ');

		inJavaPackageBlock = true;

		packageIndentation = LineText.GetIndentation(line);
	}

	/// <summary>
	/// Converts one import into a VB Imports line added to importsToAdd. Static imports are handled
	/// by StaticImports first, then by option skipping, then as namespace imports for wildcards.
	/// Plain wildcards add the package unless already imported; a known class imports its package
	/// ("import java.util.List;" gives "Imports java.util"); any other name becomes an alias form
	/// such as "Imports C = a.b.C". Alias imports are recorded in the state and produce no line.
	/// </summary>
	public static void HandleImportStatement(ref string line, List<string> lines, int index, StringBuilder parts, ConversionState state, StaticImports staticImports, List<string> importsToAdd)
	{
		if (LineText.IndexOfWord(line, JavaKeywords.Static, 0, true) > -1)
		{
			if (staticImports.TryHandle(line))
			{
				return;
			}

			if (Options.Imports.ShouldSkip(line))
			{
				return;
			}

			if (line.Contains(".*"))
			{
				line = LineText.ReplaceWord(line, JavaKeywords.Import + " " + JavaKeywords.Static, VBKeywords.Imports, false, true);
				line = line.Replace(".*", "");

				if (ImportResolver.TryResolveStaticImport(Identifiers.LastQualifiedName(line.TrimEnd(), -1), out var resolvedImport) &&
				    resolvedImport.Length > 0 && !ImportResolver.IsImported(resolvedImport))
				{
					ImportResolver.AddImport(resolvedImport);
				}
			}
			else
			{
				// A static import of one member gets a note.
				ConversionNotes.Add(NoteKind.ImportStaticStatementCannotBeConverted_JavaToVB);
			}
		}
		else
		{
			if (line.Contains(".*"))
			{
				line = LineText.ReplaceText(line, ".*", "", false, false, true);
				var packageName = Identifiers.LastQualifiedName(line.TrimEnd(';'), -1);
				if (ImportResolver.IsImported(packageName))
				{
					return;
				}

				ImportResolver.AddImport(packageName, out var alreadyImported);
				if (alreadyImported)
				{
					return;
				}
			}
			else if (line.IndexOf('.') > -1)
			{
				LineAnalysis.HandleAliasImport(line, state.TypeAliases, state.MemberAliases, out var handledAsAlias);
				if (handledAsAlias)
				{
					return;
				}

				var importsTypeName = Identifiers.LastQualifiedName(line.TrimEnd(';', ' '), -1);

				var importsLastDotIndex = importsTypeName.LastIndexOf('.');
				if (SymbolTable.Current.IsKnownType(importsTypeName) && importsLastDotIndex > -1) // is class
				{
					var otherPartOfFullClassName = importsTypeName.Substring(0, importsLastDotIndex);
					line = LineText.GetIndentation(line) + "import " + otherPartOfFullClassName;
				}
				else // is member instead of class
				{
					var importedMemberName = Identifiers.LastIdentifier(line.TrimEnd(';', ' '), -1);
					line = LineText.ReplaceWord(line, JavaKeywords.Import, JavaKeywords.Import + " " + importedMemberName + " =", false, true);
				}
			}

			if (Options.Imports.ShouldSkip(line))
			{
				return;
			}

			line = LineText.ReplaceWord(line, JavaKeywords.Import, VBKeywords.Imports, false, true);
		}

		SymbolTable.Current.ApplyNameFixes(ref line);

		importsToAdd.Add(line.TrimStart());

		// Blank line after the import is suppressed only when the output already ends with a line
		// break.
		if (index + 1 < lines.Count && lines[index + 1].Trim().Length == 0 && TextSearch.EndsWith(parts.ToString(), "\r\n"))
		{
			lines[index + 1] = "ignore"; // don't add so many newlines
		}
	}

	/// <summary>
	/// Converts a case label and merges the case labels that follow it. In a switch on an enum, a
	/// bare constant is qualified: "case RED:" becomes "case Color.RED:", or "Color.InnerEnum.RED"
	/// for an inner enum. Following lines are scanned past blanks and comments: each case label is
	/// appended after a comma and marked "ignore", so "case 1:" then "case 2:" gives "Case 1, 2"; a
	/// default label sets followedByDefault; any other line stops the scan.
	/// </summary>
	private static void HandleCaseLabel(ref string line, ConversionState state, List<string> lines, int index, out bool followedByDefault)
	{
		followedByDefault = false;

		if (ControlFlow.HasFallThrough(line, lines, index))
		{
			ConversionNotes.Add(NoteKind.FallThroughFromNonEmptyCase_JavaToVB);
		}

		if (state.Blocks.Count > 0 && state.Blocks.Peek().SwitchEnumType.Length > 0)
		{
			var caseValue = Identifiers.LastQualifiedName(line.TrimEnd(':', ' '), -1);
			if (caseValue.Length > 0 && caseValue.IndexOf('.') == -1)
			{
				if (state.Blocks.Peek().SwitchOnInnerEnum)
				{
					line = LineText.GetIndentation(line) + JavaKeywords.Case + " " + state.Blocks.Peek().SwitchEnumType + ".InnerEnum." + caseValue + ":";
				}
				else
				{
					line = LineText.GetIndentation(line) + JavaKeywords.Case + " " + state.Blocks.Peek().SwitchEnumType + "." + caseValue + ":";
				}
			}
		}

		// Symbols declared under the previous case at this depth go out of scope.
		SymbolTable.Current.RemoveScope(state.Blocks.Count);
		line = LineText.ReplaceText(line, JavaKeywords.Case, VBKeywords.Case, false, false, true);

		line = line.TrimEnd(':');

		for (var lineIndex = index + 1; lineIndex < lines.Count; ++lineIndex)
		{
			var nextLine = lines[lineIndex].Trim();

			if (LineText.StartsWithAt(nextLine, 0, JavaKeywords.Case, false, false, true))
			{
				LineParsing.SplitTrailingComment(ref nextLine, out _);
				line = line + ", " + nextLine.Substring(JavaKeywords.Case.Length).Trim().TrimEnd(':');
				lines[lineIndex] = "ignore";
			}
			else if (TextSearch.RemoveWhitespace(nextLine) == JavaKeywords.Default + ":")
			{
				followedByDefault = true;
				break;
			}
			else if (nextLine.Length > 0 && !TextSearch.StartsWith(nextLine, App.CommentPrefix))
			{
				break;
			}
		}
	}

	/// <summary>
	/// True when a non-private, non-static base member has the same name, the same argument count
	/// and matching parameters as parsed from the header line.
	/// </summary>
	private static bool IsOverridingBaseMethod(string line, string methodName)
	{
		var baseMembers = TypeContext.Current.BaseClassMembers;

		if (baseMembers != null && baseMembers.Count > 0)
		{
			SymbolTable.Current.ParseCall(line, methodName, TypeContext.Current.FullName, out var argumentCount, out _, out _, out List<ArgumentInfo> arguments);

			foreach (var member in baseMembers)
			{
				if (!member.IsPrivate && !member.IsStatic && member.Name == methodName &&
				    member.ParameterCount == argumentCount && SymbolTable.Current.ParametersMatch(arguments, member.Parameters))
				{
					return true;
				}
			}
		}

		return false;
	}

	private static void AddOverrideModifiers(ref string line, ConversionState state, string methodName, bool isAbstract)
	{
		// stage 1 has given the methods that override System.Object's their .NET names (JavaLibraryConversion.Copyright_LorriVik_g1931)
		methodName = System.Linq.Enumerable.FirstOrDefault(KnownClasses.objectMethods, method => method.Value == methodName).Key ?? methodName;
		// The parameter count comes from the original line: an empty list counts 0, otherwise
		// commas outside brackets are counted, so "(int a, Map<K, V> m)" counts 2.
		var parametersText = LineAnalysis.GetParameterText(App.CurrentLine);

		int paramCount;
		if (parametersText.Length == 0)
		{
			paramCount = 0;
		}
		else
		{
			paramCount = LineText.SplitOutsideBrackets(parametersText, ',', false).Length;
		}

		var overridesMethod = false;

		// hashCode and toString with no parameters, equals with one Object parameter, or a
		// matching base member count as overrides.
		if (methodName == "hashCode" && paramCount == 0 || methodName == "toString" && paramCount == 0)
		{
			overridesMethod = true;
		}
		else if (methodName == "equals" && paramCount == 1 && LineText.IndexOfOutsideStrings(parametersText, "Object", 0, false, true) > -1)
		{
			overridesMethod = true;
		}
		else if (IsOverridingBaseMethod(App.CurrentLine, methodName))
		{
			overridesMethod = true;
		}

		// A final method is handled in full here: an override in a final class becomes Overrides
		// (or just loses final if Overrides is already there), an override elsewhere becomes
		// NotOverridable Overrides, and a non-override simply loses final.
		if (!isAbstract && LineText.IndexOfWord(line, JavaKeywords.Final, 0, true) > -1)
		{
			if (overridesMethod)
			{
				if (TypeContext.Current.IsFinalClass)
				{
					if (LineText.IndexOfWord(line, VBKeywords.Overrides, 0, true) == -1)
					{
						line = LineText.ReplaceWord(line, JavaKeywords.Final, VBKeywords.Overrides, false, true);
					}
					else
					{
						line = LineText.ReplaceWord(line, JavaKeywords.Final + " ", "", false, true);
					}
				}
				else
				{
					if (LineText.IndexOfWord(line, VBKeywords.Overrides, 0, true) == -1)
					{
						line = LineText.ReplaceWord(line, JavaKeywords.Final, VBKeywords.NotOverridable + " " + VBKeywords.Overrides, false, true);
					}
					else
					{
						line = LineText.ReplaceWord(line, JavaKeywords.Final, VBKeywords.NotOverridable, false, true);
					}
				}
			}
			else
			{
				line = LineText.ReplaceWord(line, JavaKeywords.Final + " ", "", false, true);
			}

			return;
		}
		else if (overridesMethod)
		{
			if (LineText.IndexOfWord(line, VBKeywords.Overrides, 0, true) == -1)
			{
				SpecialConversions.AddModifier(ref line, VBKeywords.Overrides);
			}
		}
		else if (!TypeContext.Current.IsAnonymousClass && !isAbstract && !TypeContext.Current.IsFinalClass &&
		         LineText.IndexOfWord(line, VBKeywords.Private, 0, true) == -1 &&
		         LineText.IndexOfWord(line, VBKeywords.Overrides, 0, true) == -1)
		{
			SpecialConversions.AddModifier(ref line, VBKeywords.Overridable);
		}
	}

	/// <summary>
	/// Turns get and set methods into VB properties, driven by markers read from the line's
	/// trailing comment. Abstract and interface accessors become one Property line inserted after
	/// insertIndex, ReadOnly or WriteOnly when the partner accessor is absent. A concrete getter or
	/// setter becomes a Property with Get or Set, and its partner method's body is moved in and its
	/// original lines marked "ignore". Returns true when a replacement line was inserted and the
	/// current line should be dropped; false when there is no marker or the name has no get, is or
	/// set prefix.
	/// </summary>
	private static bool HandlePropertyMethods(ref string line, ref string trailingComment, int lineIndex, List<string> lines, ref int insertIndex, string fileName)
	{
		if (trailingComment.Length == 0)
		{
			return false;
		}

		var convertedToProperty = false;
		var isGetter = false;
		var isSetter = false;
		var isAbstractGetter = false;
		var isAbstractSetter = false;
		var isInterfaceGetter = false;
		var isInterfaceSetter = false;

		if (trailingComment.Contains("JavaToDotNetTempPropertyGet"))
		{
			isGetter = true;
		}
		else if (trailingComment.Contains("JavaToDotNetTempPropertySet"))
		{
			isSetter = true;
		}
		else if (trailingComment.Contains("JavaToDotNetTempAbstractPropertyGet"))
		{
			isAbstractGetter = true;
		}
		else if (trailingComment.Contains("JavaToDotNetTempAbstractPropertySet"))
		{
			isAbstractSetter = true;
		}
		else if (trailingComment.Contains("JavaToDotNetTempInterfacePropertyGet"))
		{
			isInterfaceGetter = true;
		}
		else if (trailingComment.Contains("JavaToDotNetTempInterfacePropertySet"))
		{
			isInterfaceSetter = true;
		}

		if (!isGetter && !isSetter && !isAbstractGetter && !isAbstractSetter && !isInterfaceGetter && !isInterfaceSetter)
		{
			return false;
		}

		var indentation = LineText.GetIndentation(line);

		int markerIndex;

		var propertyName = "";
		// The property name follows the marker in the comment; "Property " is put before it and
		// calls of "name()" are replaced by the VB property name.
		if (isGetter | isAbstractGetter | isInterfaceGetter)
		{
			if (isGetter)
			{
				markerIndex = TextSearch.IndexOf(trailingComment, "JavaToDotNetTempPropertyGet");
				propertyName = trailingComment.Substring(markerIndex + "JavaToDotNetTempPropertyGet".Length).TrimEnd();
			}
			else if (isAbstractGetter)
			{
				markerIndex = TextSearch.IndexOf(trailingComment, "JavaToDotNetTempAbstractPropertyGet");
				propertyName = trailingComment.Substring(markerIndex + "JavaToDotNetTempAbstractPropertyGet".Length).TrimEnd();
			}
			else if (isInterfaceGetter)
			{
				markerIndex = TextSearch.IndexOf(trailingComment, "JavaToDotNetTempInterfacePropertyGet");
				propertyName = trailingComment.Substring(markerIndex + "JavaToDotNetTempInterfacePropertyGet".Length).TrimEnd();
			}

			trailingComment = "";

			var nameIndex = LineText.IndexOfOutsideStrings(line, propertyName, 0, false, true);

			if (nameIndex > -1)
			{
				line = line.Insert(nameIndex, "Property ");
			}

			var vbPropertyName = SpecialConversions.GetPropertyName(propertyName, SpecialConversions.GetAccessorPrefix(propertyName));
			line = LineText.ReplaceWord(line, propertyName.Replace("@", "") + "()", vbPropertyName, false, false);
			line = LineText.ReplaceWord(line, propertyName.Replace("@", "") + " ()", vbPropertyName, false, false);
			// the interface's getter is its property too ("Implements Named.getName")
			line = LineText.ReplaceWord(line, propertyName.Replace("@", ""), vbPropertyName, false, false);

			if ((isAbstractGetter | isInterfaceGetter) && LineText.IndexOfWord(line, "Property", 0, true) == -1)
			{
				line = indentation + "Property " + line.TrimStart();
			}

			line = LineText.ReplaceWord(line, "Function ", "", false, true);
			line = LineText.ReplaceWord(line, "Property Overrides", "Overrides Property", false, true);
			if (isAbstractGetter | isInterfaceGetter)
			{
				line = LineText.ReplaceWord(line, "Property MustOverride", "MustOverride Property", false, true);
			}
		}
		else if (isSetter | isAbstractSetter | isInterfaceSetter)
		{
			if (isSetter)
			{
				markerIndex = TextSearch.IndexOf(trailingComment, "JavaToDotNetTempPropertySet");
				propertyName = trailingComment.Substring(markerIndex + "JavaToDotNetTempPropertySet".Length).TrimEnd();
			}
			else if (isAbstractSetter)
			{
				markerIndex = TextSearch.IndexOf(trailingComment, "JavaToDotNetTempAbstractPropertySet");
				propertyName = trailingComment.Substring(markerIndex + "JavaToDotNetTempAbstractPropertySet".Length).TrimEnd();
			}
			else if (isInterfaceSetter)
			{
				markerIndex = TextSearch.IndexOf(trailingComment, "JavaToDotNetTempInterfacePropertySet");
				propertyName = trailingComment.Substring(markerIndex + "JavaToDotNetTempInterfacePropertySet".Length).TrimEnd();
			}

			trailingComment = "";

			var vbPropertyName = SpecialConversions.GetPropertyName(propertyName, SpecialConversions.GetAccessorPrefix(propertyName));
			line = LineText.ReplaceWord(line, propertyName.Replace("@", ""), vbPropertyName, false, false);
		}

		if (isAbstractGetter | isInterfaceGetter)
		{
			// The setter name comes from the getter's prefix: get_X gives set_X, getX setX, is_X
			// set_X, isX setX; any other name ends the conversion.
			string setterName;
			if (TextSearch.StartsWith(propertyName, "get_"))
			{
				setterName = "set_" + propertyName.Substring("get_".Length);
			}
			else if (TextSearch.StartsWith(propertyName, "get"))
			{
				setterName = "set" + propertyName.Substring("get".Length);
			}
			else if (TextSearch.StartsWith(propertyName, "is_"))
			{
				setterName = "set_" + propertyName.Substring("is_".Length);
			}
			else if (TextSearch.StartsWith(propertyName, "is"))
			{
				setterName = "set" + propertyName.Substring("is".Length);
			}
			else
			{
				return false;
			}

			var setterMarker = "";
			if (isAbstractGetter)
			{
				setterMarker = "JavaToDotNetTempAbstractPropertySet" + setterName;
			}
			else if (isInterfaceGetter)
			{
				setterMarker = "JavaToDotNetTempInterfacePropertySet" + setterName;
			}

			line = LineText.ReplaceWord(line, "Function", "Property", false, true);

			// When the matching setter marker is found at class level, that setter line and its
			// preceding doc comments and attributes are removed, leaving a read-write property;
			// otherwise the property is ReadOnly.
			if (LineSearch.FindLine(lines, setterMarker, SearchScope.ClassLevel, lineIndex, out var setterIndex))
			{
				lines[setterIndex] = "ignore";
				RemovePrecedingDocCommentsAndAttributes(lines, setterIndex);
			}
			else
			{
				line = LineText.ReplaceWord(line, "Property", "ReadOnly Property", false, true);
			}

			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, line);

			return true;
		}

		// The setter's single parameter becomes the property type: the parameter list is removed
		// and "Sub" becomes "Property ... As <type>".
		if (isAbstractSetter | isInterfaceSetter)
		{
			var parametersText = GetParameterText(line);

			if (parametersText.Length > 0)
			{
				if (TextSearch.StartsWith(parametersText, VBKeywords.ByVal))
				{
					parametersText = parametersText.Substring(VBKeywords.ByVal.Length).TrimStart();
				}

				var parameters = LineText.SplitOutsideBrackets(parametersText, ',', false);
				if (parameters.Length == 1)
				{
					var closeParenIndex = line.LastIndexOf(')');
					var openParenIndex = Parentheses.FindOpening(line, closeParenIndex);
					line = line.Remove(openParenIndex, 1 + closeParenIndex - openParenIndex);
					var propertyTypeName = TypeConversion.ConvertParameterType(parameters[0].Trim());
					if (propertyTypeName.Length > 0)
					{
						line = LineText.ReplaceWord(line, "Sub", "Property", false, true);
						line = line + " As " + propertyTypeName;
					}
				}
			}

			string getterName;
			if (TextSearch.StartsWith(propertyName, "set_"))
			{
				getterName = "get_" + propertyName.Substring("set_".Length);
			}
			else if (TextSearch.StartsWith(propertyName, "set"))
			{
				getterName = "get" + propertyName.Substring("set".Length);
			}
			else
			{
				return false;
			}

			var getterMarker = "";
			if (isAbstractSetter)
			{
				getterMarker = "JavaToDotNetTempAbstractPropertyGet" + getterName;
			}
			else if (isInterfaceSetter)
			{
				getterMarker = "JavaToDotNetTempInterfacePropertyGet" + getterName;
			}

			if (LineSearch.FindLine(lines, getterMarker, SearchScope.ClassLevel, lineIndex, out var getterIndex))
			{
				lines[getterIndex] = "ignore";
				RemovePrecedingDocCommentsAndAttributes(lines, getterIndex);
			}
			else
			{
				line = LineText.ReplaceWord(line, "Property", "WriteOnly Property", false, true);
			}

			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, line);

			return true;
		}

		if (isGetter)
		{
			var setterStartIndex = -1;
			var getterReturnedField = "";
			var propertyLineIndex = -1;

			// The getter's body lines are indented one unit, End Function becomes End Property
			// with End Get before it, and the Property and Get lines are inserted after
			// insertIndex. After these three insertions End Property sits at endFunctionIndex + 3,
			// which is where the setter is placed.
			if (LineSearch.FindLineFrom(lines, "End Function", SearchScope.ClassLevel, lineIndex, true, false, out var endFunctionIndex, ""))
			{
				var checkIfFieldMatches = true;
				for (var index = lineIndex + 1; index < endFunctionIndex; ++index)
				{
					// Tracks whether the body is a single "Return field" with a simple expression;
					// any other code line clears the field, which blocks collapsing.
					if (checkIfFieldMatches && Options.General.CollapseTrivialProperties)
					{
						var lineToCheck = lines[index].Trim();

						if (lineToCheck.Length > 0 && !TextSearch.StartsWith(lineToCheck, App.CommentPrefix))
						{
							if (TextSearch.StartsWith(lineToCheck, VBKeywords.Return))
							{
								var returnIndex = TextSearch.IndexOf(lineToCheck, VBKeywords.Return);
								var returnedText = lineToCheck.Substring(returnIndex + VBKeywords.Return.Length).TrimStart();
								if (!LineParsing.IsComplexExpression(returnedText))
								{
									getterReturnedField = returnedText;
								}
							}
							else if (lineToCheck != "End Function")
							{
								checkIfFieldMatches = false;
								getterReturnedField = "";
							}
						}
					}

					lines[index] = Indentation.Unit + lines[index];
				}

				lines[endFunctionIndex] = LineText.GetIndentation(lines[endFunctionIndex]) + "End Property";
				lines.Insert(endFunctionIndex, indentation + Indentation.Unit + "End Get");
				insertIndex = insertIndex + 1;
				lines.Insert(insertIndex, line);
				propertyLineIndex = insertIndex;
				insertIndex = insertIndex + 1;
				lines.Insert(insertIndex, indentation + Indentation.Unit + VBKeywords.Get);

				setterStartIndex = endFunctionIndex + 3;

				convertedToProperty = true;
			}

			if (convertedToProperty)
			{
				string setterName;
				if (TextSearch.StartsWith(propertyName, "get_"))
				{
					setterName = "set_" + propertyName.Substring("get_".Length);
				}
				else if (TextSearch.StartsWith(propertyName, "get"))
				{
					setterName = "set" + propertyName.Substring("get".Length);
				}
				else if (TextSearch.StartsWith(propertyName, "is_"))
				{
					setterName = "set_" + propertyName.Substring("is_".Length);
				}
				else if (TextSearch.StartsWith(propertyName, "is"))
				{
					setterName = "set" + propertyName.Substring("is".Length);
				}
				else
				{
					return false;
				}

				var setterMarker = "JavaToDotNetTempPropertySet" + setterName;

				var foundSetter = false;

				var setterAssignedField = "";

				// The setter must have exactly one parameter. Its header and every body line are
				// marked "ignore"; the body is copied inside "Set(param)" ... "End Set" before End
				// Property, with the setter's End Sub line replaced by End Set at its indentation.
				if (LineSearch.FindLine(lines, setterMarker, SearchScope.ClassLevel, setterStartIndex, out var setterIndex))
				{
					foundSetter = true;

					if (LineSearch.FindLineFrom(lines, "End Sub", SearchScope.ClassLevel, setterIndex + 1, true, false, out var endSubIndex, ""))
					{
						var setterParameters = GetParameterText(lines[setterIndex]);

						if (setterParameters.Length > 0)
						{
							if (TextSearch.StartsWith(setterParameters, VBKeywords.ByVal))
							{
								setterParameters = setterParameters.Substring(VBKeywords.ByVal.Length).TrimStart();
							}

							if (LineText.SplitOutsideBrackets(setterParameters, ',', false).Length == 1)
							{
								lines[setterIndex] = "ignore";
								RemovePrecedingDocCommentsAndAttributes(lines, setterIndex);

								var setterBody = new List<string>();
								var checkIfFieldMatches = true;
								for (var index = setterIndex + 1; index <= endSubIndex; ++index)
								{
									setterBody.Add(lines[index]);

									if (checkIfFieldMatches && Options.General.CollapseTrivialProperties && getterReturnedField.Length > 0)
									{
										var lineToCheck = lines[index].Trim();
										if (lineToCheck.Length > 0 && !TextSearch.StartsWith(lineToCheck, App.CommentPrefix))
										{
											var equalIndex = LineText.IndexOfOutsideStrings(lineToCheck, '=', 0);
											if (equalIndex > -1 && setterAssignedField.Length == 0)
											{
												setterAssignedField = lineToCheck.Substring(0, equalIndex).TrimEnd();
											}
											else if (lineToCheck != "End Sub")
											{
												checkIfFieldMatches = false;
												setterAssignedField = "";
											}
										}
									}

									lines[index] = "ignore";
								}

								LineParsing.RemoveBlankLineAt(lines, setterIndex);

								var setterInsertIndex = setterStartIndex - 1;

								setterInsertIndex++;
								lines.Insert(setterInsertIndex, indentation + Indentation.Unit + VBKeywords.Set + "(" + setterParameters + ")");

								for (var index = 0; index < setterBody.Count - 1; ++index)
								{
									setterInsertIndex++;
									lines.Insert(setterInsertIndex, Indentation.Unit + setterBody[index]);
								}

								setterInsertIndex++;
								lines.Insert(setterInsertIndex, Indentation.Unit + LineText.GetIndentation(setterBody[setterBody.Count - 1]) + "End Set");
							}
						}
					}
				}
				else if (propertyLineIndex > -1)
				{
					var propertyLine = lines[propertyLineIndex];
					propertyLine = LineText.ReplaceWord(propertyLine, VBKeywords.Property, VBKeywords.ReadOnly + " " + VBKeywords.Property, false, true);
					lines[propertyLineIndex] = propertyLine;
				}

				// A property is collapsed only when its VB name is listed for this file, the
				// getter returns a plain field and, if a setter exists, the setter assigns that
				// same field; every line from the inserted header through the block end is then
				// marked "ignore".
				if (Options.General.CollapseTrivialProperties)
				{
					var vbPropertyName = SpecialConversions.GetPropertyName(propertyName, SpecialConversions.GetAccessorPrefix(propertyName));
					if (RemovableAccessors.ContainsKey(fileName) && RemovableAccessors[fileName].Contains(vbPropertyName) &&
					    getterReturnedField.Length > 0 && (!foundSetter || setterAssignedField == getterReturnedField))
					{
						var propertyEndIndex = LineSearch.FindBlockEnd(lines, lineIndex + 1);
						if (propertyEndIndex > -1)
						{
							for (var index = lineIndex + 1; index <= propertyEndIndex; ++index)
							{
								lines[index] = "ignore";
							}
						}
					}
				}
			}
		}
		else if (isSetter)
		{
			// Mirror of the getter case: a one-parameter setter becomes Property with Set, and a
			// getter named getX or isX (or get_X or is_X) is moved in as the Get part.
			var setterAssignedField = "";
			var getterStartIndex = -1;
			var propertyLineIndex = -1;

			var parametersText = GetParameterText(line);

			if (parametersText.Length > 0)
			{
				if (TextSearch.StartsWith(parametersText, VBKeywords.ByVal))
				{
					parametersText = parametersText.Substring(VBKeywords.ByVal.Length).TrimStart();
				}

				var parameters = LineText.SplitOutsideBrackets(parametersText, ',', false);
				if (parameters.Length == 1)
				{
					var closeParenIndex = line.LastIndexOf(')');
					var openParenIndex = Parentheses.FindOpening(line, closeParenIndex);
					line = line.Remove(openParenIndex, 1 + closeParenIndex - openParenIndex);
					var parameterText = parameters[0].Trim();
					var propertyTypeName = TypeConversion.ConvertParameterType(parameterText);
					if (propertyTypeName.Length > 0)
					{
						line = LineText.ReplaceWord(line, "Sub", "Property", false, true);
						line = line + " As " + propertyTypeName;

						if (LineSearch.FindLineFrom(lines, "End Sub", SearchScope.ClassLevel, lineIndex, true, false, out var endSubIndex, ""))
						{
							var checkIfFieldMatches = true;
							for (var index = lineIndex + 1; index < endSubIndex; ++index)
							{
								if (checkIfFieldMatches && Options.General.CollapseTrivialProperties)
								{
									var lineToCheck = lines[index].Trim();
									if (lineToCheck.Length > 0 && !TextSearch.StartsWith(lineToCheck, App.CommentPrefix))
									{
										var equalIndex = LineText.IndexOfOutsideStrings(lineToCheck, '=', 0);
										if (equalIndex > -1 && setterAssignedField.Length == 0)
										{
											setterAssignedField = lineToCheck.Substring(0, equalIndex).TrimEnd();
										}
										else if (lineToCheck != "End Sub")
										{
											checkIfFieldMatches = false;
											setterAssignedField = "";
										}
									}
								}

								lines[index] = Indentation.Unit + lines[index];
							}

							lines[endSubIndex] = LineText.GetIndentation(lines[endSubIndex]) + "End Property";
							lines.Insert(endSubIndex, indentation + Indentation.Unit + "End Set");
							insertIndex = insertIndex + 1;
							lines.Insert(insertIndex, line);
							propertyLineIndex = insertIndex;
							insertIndex = insertIndex + 1;
							lines.Insert(insertIndex, indentation + Indentation.Unit + VBKeywords.Set + "(" + parameterText + ")");

							// After the three insertions End Property sits at endSubIndex + 3,
							// where the Get part is placed.
							getterStartIndex = endSubIndex + 3;

							convertedToProperty = true;
						}
					}
				}
			}

			if (convertedToProperty)
			{
				string getterName;
				string booleanGetterName;
				if (TextSearch.StartsWith(propertyName, "set_"))
				{
					getterName = "get_" + propertyName.Substring("set_".Length);
					booleanGetterName = "is_" + propertyName.Substring("set_".Length);
				}
				else if (TextSearch.StartsWith(propertyName, "set"))
				{
					getterName = "get" + propertyName.Substring("set".Length);
					booleanGetterName = "is" + propertyName.Substring("set".Length);
				}
				else
				{
					return false;
				}

				var getterIndex = -1;

				if (LineSearch.FindLine(lines, "JavaToDotNetTempPropertyGet" + getterName, SearchScope.ClassLevel, getterStartIndex, out var foundGetterIndex))
				{
					getterIndex = foundGetterIndex;
				}
				else if (LineSearch.FindLine(lines, "JavaToDotNetTempPropertyGet" + booleanGetterName, SearchScope.ClassLevel, getterStartIndex, out var foundBooleanGetterIndex))
				{
					getterIndex = foundBooleanGetterIndex;
				}

				var getterReturnedField = "";

				if (getterIndex > -1)
				{
					if (LineSearch.FindLineFrom(lines, "End Function", SearchScope.ClassLevel, getterIndex + 1, true, false, out var endFunctionIndex, ""))
					{
						lines[getterIndex] = "ignore";
						RemovePrecedingDocCommentsAndAttributes(lines, getterIndex);

						var getterBody = new List<string>();
						var checkIfFieldMatches = true;
						for (var index = getterIndex + 1; index <= endFunctionIndex; ++index)
						{
							getterBody.Add(lines[index]);

							if (checkIfFieldMatches && Options.General.CollapseTrivialProperties && setterAssignedField.Length > 0)
							{
								var lineToCheck = lines[index].Trim();
								if (lineToCheck.Length > 0 && !TextSearch.StartsWith(lineToCheck, App.CommentPrefix))
								{
									if (TextSearch.StartsWith(lineToCheck, VBKeywords.Return))
									{
										var returnIndex = TextSearch.IndexOf(lineToCheck, VBKeywords.Return);
										var returnedText = lineToCheck.Substring(returnIndex + VBKeywords.Return.Length).TrimStart().TrimEnd(';', ' ');
										if (!LineParsing.IsComplexExpression(returnedText))
										{
											getterReturnedField = returnedText;
										}
									}
									else if (lineToCheck != "End Function")
									{
										checkIfFieldMatches = false;
										getterReturnedField = "";
									}
								}
							}

							lines[index] = "ignore";
						}

						LineParsing.RemoveBlankLineAt(lines, getterIndex);

						var getterInsertIndex = getterStartIndex - 1;
						getterInsertIndex++;
						lines.Insert(getterInsertIndex, indentation + Indentation.Unit + VBKeywords.Get);

						for (var index = 0; index < getterBody.Count - 1; ++index)
						{
							getterInsertIndex++;
							lines.Insert(getterInsertIndex, Indentation.Unit + getterBody[index]);
						}

						getterInsertIndex++;
						lines.Insert(getterInsertIndex, Indentation.Unit + LineText.GetIndentation(getterBody[getterBody.Count - 1]) + "End Get");
					}
				}
				else if (propertyLineIndex > -1)
				{
					var propertyLine = lines[propertyLineIndex];
					propertyLine = LineText.ReplaceWord(propertyLine, VBKeywords.Property, VBKeywords.WriteOnly + " " + VBKeywords.Property, false, true);
					lines[propertyLineIndex] = propertyLine;
				}

				if (Options.General.CollapseTrivialProperties)
				{
					var vbPropertyName = SpecialConversions.GetPropertyName(propertyName, SpecialConversions.GetAccessorPrefix(propertyName));
					// Collapsing from the setter side requires a getter, because the returned
					// field must equal the assigned one.
					if (RemovableAccessors.ContainsKey(fileName) && RemovableAccessors[fileName].Contains(vbPropertyName) &&
					    setterAssignedField.Length > 0 && setterAssignedField == getterReturnedField)
					{
						var propertyEndIndex = LineSearch.FindBlockEnd(lines, lineIndex + 1);
						if (propertyEndIndex > -1)
						{
							for (var index = lineIndex + 1; index <= propertyEndIndex; ++index)
							{
								lines[index] = "ignore";
							}
						}
					}
				}
			}
		}

		return convertedToProperty;
	}

	/// <summary>
	/// Walks upward from the line above index, marking "'''" doc comment lines (but not lines
	/// starting "''''") and attribute lines starting with "&lt;" as "ignore", passing over blank
	/// lines and stopping at the first other line.
	/// </summary>
	private static void RemovePrecedingDocCommentsAndAttributes(List<string> lines, int index)
	{
		for (var lineIndex = index - 1; lineIndex >= 0; --lineIndex)
		{
			if (LineText.StartsWithAt(lines[lineIndex], 0, "'''", true, true, true) &&
			    !LineText.StartsWithAt(lines[lineIndex], 0, "''''", true, true, true))
			{
				lines[lineIndex] = "ignore";
			}
			else if (LineText.StartsWithAt(lines[lineIndex], 0, '<', true))
			{
				lines[lineIndex] = "ignore";
			}
			else if (lines[lineIndex].Trim().Length > 0)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns the text inside the last parenthesized group, which for a VB header is its parameter
	/// list; a final group opening with "(Of " sends the search to the ")" first found from that
	/// group; "" when no parentheses are found.
	/// </summary>
	public static string GetParameterText(string line)
	{
		var paramsEndIndex = line.LastIndexOf(')');

		if (paramsEndIndex > -1)
		{
			var paramsStartIndex = Parentheses.FindOpening(line, paramsEndIndex);
			if (paramsStartIndex > -1)
			{
				if (LineText.StartsWithAt(line, paramsStartIndex, "(Of ", false, true, true))
				{
					paramsEndIndex = TextSearch.IndexOfFrom(line, ")", paramsStartIndex);
					paramsStartIndex = -1;
					if (paramsEndIndex > -1)
					{
						paramsStartIndex = Parentheses.FindOpening(line, paramsEndIndex);
					}
				}

				if (paramsStartIndex > -1)
				{
					return Parentheses.GetContents(line, paramsStartIndex);
				}
			}
		}

		return "";
	}
}
