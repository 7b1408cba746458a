/*
 * Converts a Java enum declaration into VB output in one of two forms. A plain VB Enum is
 * produced, or, for enums that TypeAnalyzer reports as class-like when the ConvertEnumsToClasses
 * option is on, a NotInheritable or MustInherit Class. In the class form each constant becomes a
 * Shared ReadOnly instance, and the class gains a value list, a nested InnerEnum, ordinal
 * bookkeeping, and the values, ordinal, ToString, valueOf and equality members. ConvertEnumHeader
 * records the type name and chooses the form. NowInsideEnum then processes each body statement,
 * collecting constant names and noting which standard members the source already defines. All of
 * this lives in instance fields that the writer methods read, and WriteEnumEnding emits the
 * remaining members and then clears that state for the next enum.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JavaToVBConverter
{
	internal class TypeTransformer
	{
		/// <summary>
		/// Declared name of the enum being converted; every generated declaration, constructor call
		/// and operator signature uses it, so it must stay set until WriteEnumEnding has written
		/// its output.
		/// </summary>
		private string type = "";
		/// <summary>
		/// Interface text from the class-form header with generics already in VB form, appended as
		/// "Implements X.method" to methods in the enum.
		/// </summary>
		private string implementedInterface = "";
		/// <summary>
		/// Constant names in source order; this order drives both the InnerEnum members and the
		/// valueList.Add calls, so a constant missing here is absent from values() and valueOf.
		/// </summary>
		private readonly List<string> constants = new List<string>();
		/// <summary>
		/// True when the analyzer reports the enum already has static initialization; then no
		/// Shared Sub New is generated, and WriteConstructorInitialization adds the valueList
		/// entries to the existing static constructor instead.
		/// </summary>
		private bool hasStaticInitialization;
		/// <summary>
		/// Becomes true once a constant ends with ';', after which lines are no longer scanned for
		/// per-constant class bodies or lambdas.
		/// </summary>
		private bool foundEndOfConstants;
		private bool isClassLikeEnum;
		/// <summary>
		/// Set when any constant passes constructor arguments; the generated two-parameter Private
		/// Sub New is then omitted, and the source constructor gets the extra parameters from
		/// AddEnumConstructorParameters.
		/// </summary>
		private bool foundConstantWithCtorArgs;
		/// <summary>
		/// The found* flags record members the source already declares, so WriteStandardEnumMembers
		/// does not emit duplicates.
		/// </summary>
		private bool foundToString;
		private bool foundValueOf;
		private bool foundOrdinal;
		private bool foundValues;

		public bool IsConvertingToClass { get; private set; }

		/// <summary>
		/// Clears only the header-level state; the flags, constant list and interface are cleared
		/// in WriteEnumEnding.
		/// </summary>
		public void ResetEnumTransformVars()
		{
			type = "";
			isClassLikeEnum = false;
			foundEndOfConstants = false;
		}

		public void WriteEnumEnding(StringBuilder result, string line)
		{
			// The standard members are written before any reset because they use type and the
			// found* flags.
			WriteStandardEnumMembers(result, line);
			ResetEnumTransformVars();
			IsConvertingToClass = false;
			foundConstantWithCtorArgs = false;
			hasStaticInitialization = false;
			foundToString = false;
			foundOrdinal = false;
			foundValueOf = false;
			foundValues = false;
			constants.Clear();
			implementedInterface = "";
		}

		public void ConvertEnumHeader(ref string line, ConversionPasses.ConversionState context, ref StatementType statementType)
		{
			// Drops a "static " modifier from the header before the remaining modifiers are
			// converted.
			line = StringFunctions.ReplaceWord(line, JavaKeywords.Static + " ", "", false, true);
			DeclarationConverter.ConvertModifiers(ref line, true);
			line = StringFunctions.ReplaceKeyword(line, JavaKeywords.Enum, VBKeywords.Enum, false, false, true);
			string typeName = TypeNameParser.GetDeclaredTypeName(line);
			type = typeName;
			TypeConverter.ConvertTypeHeader(ref line);
			string outerTypePath = TypeRegistry.Instance.CurrentTypePath;
			string qualifiedName;
			if (outerTypePath.Length > 0)
			{
				qualifiedName = outerTypePath + "." + typeName;
			}
			else
			{
				qualifiedName = typeName;
			}
			bool isAbstract;
			// Reports whether the enum needs the class form, and also returns whether it is
			// abstract and whether it has static initialization.
			isClassLikeEnum = TypeAnalyzer.Instance.IsClassLikeEnum(qualifiedName, out isAbstract, out hasStaticInitialization);
			int implementsIndex;
			// The class form needs both a class-like enum and the option; a class-like enum
			// without the option stays a VB Enum, and its fields and methods are commented out in
			// NowInsideEnum.
			if (isClassLikeEnum && Options.General.ConvertEnumsToClasses)
			{
				IsConvertingToClass = true;
				context.Blocks.Push(new Block(BlockKind.ClassBlock, StringFunctions.GetIndentation(line), context));
				TypeRegistry.Instance.RegisterType(typeName, null, null, TypeCategory.EnumType, true, false, false, new List<string>(), new HashSet<TypeReference>());
				if (isAbstract)
				{
					line = StringFunctions.ReplaceWord(line, VBKeywords.Enum, VBKeywords.MustInherit + " " + VBKeywords.Class, false, true);
				}
				else
				{
					line = StringFunctions.ReplaceWord(line, VBKeywords.Enum, VBKeywords.NotInheritable + " " + VBKeywords.Class, false, true);
				}
				context.Header.Reset();
				implementsIndex = StringFunctions.IndexOfWord(line, JavaKeywords.Implements, 0, true);
				if (implementsIndex > -1)
				{
					// Keeps everything after the implements keyword and rewrites generics, so
					// "Comparable<Color>" becomes "Comparable(Of Color)".
					implementedInterface = line.Substring(implementsIndex + JavaKeywords.Implements.Length).Trim().Replace("<", "(Of ").Replace('>', ')');
					line = StringFunctions.ReplaceAt(line, implementsIndex, JavaKeywords.Implements.Length, VBKeywords.Implements);
				}
				statementType = StatementType.ClassHeader;
				return;
			}

			// In the plain Enum form the header keeps only the text before any implements clause.
			int interfaceIndex = StringFunctions.IndexOfWord(line, JavaKeywords.Implements, 0, true);
			if (interfaceIndex > -1)
			{
				line = line.Substring(0, interfaceIndex).TrimEnd();
			}
			context.Blocks.Push(new Block(BlockKind.EnumBlock, StringFunctions.GetIndentation(line), context));
		}

		public void NowInsideEnum(ref string statement, ConversionPasses.ConversionState context, List<string> modifiersSplit, int k, StringBuilder result, ref string pendingAttributes, ref string statementEndingComment, ref bool lineHandled, ref bool convertLine, List<DeclaredField> fields)
		{
			// Nothing is converted while the context ignores content; all out flags then keep
			// their caller values.
			if (!context.IgnoreContent)
			{
				StatementType statementType;
				bool hasSpecificClassBody, isLambdaInEnumConst;
				// This call may already write simple constants to result and set lineHandled, and
				// it decides the statement type used by every branch below.
				GetNextStatementTypeAndFoundSpecificClassInAssignment(ref statement, result, modifiersSplit, k, pendingAttributes, IsConvertingToClass, ref statementEndingComment, out lineHandled, out convertLine, out statementType, out hasSpecificClassBody, out isLambdaInEnumConst, ref foundEndOfConstants);
				if (isClassLikeEnum)
				{
					if (IsConvertingToClass)
					{
						// In the class form, constant lines are written by
						// OnOtherInsideEnumBodyInEnumConst rather than by the helper, which skips
						// output when converting to a class.
						if (statementType == StatementType.Other)
						{
							OnOtherInsideEnumBodyInEnumConst(statement, result, hasSpecificClassBody, isLambdaInEnumConst, ref statementEndingComment, context);
							lineHandled = true;
							return;
						}
						if (statementType == StatementType.FieldDeclaration)
						{
							bool isStatic;
							DeclarationConverter.ConvertFieldDeclaration(ref statement, TypeRegistry.Instance.GetCurrentTypeName(), false, TypeRegistry.Instance.KnownFields, modifiersSplit, "", out isStatic, null, null);
							DeclarationConverter.ConvertTypes(ref statement, false);
							TypeAnalyzer.Instance.RegisterFields(ref statement, TypeRegistry.Instance.GetCurrentTypeName(), true, context, fields);
							return;
						}
						if (statementType == StatementType.AbstractMethodHeader)
						{
							TypeRegistry.Instance.EnterMethod(StringFunctions.JoinFrom(modifiersSplit, k));
							BlockKind blockType;
							string returnType, methodName;
							bool isGeneric;
							int parameterCount;
							MethodSignature signature;
							DeclarationConverter.ConvertAbstractMethodHeader(ref statement, out blockType, TypeRegistry.Instance.GetCurrentTypeName(), false, out returnType, TypeRegistry.Instance.KnownMethods, false, out methodName, context.ImplementsInterface, out isGeneric, out parameterCount, out signature);
							TypeRegistry.Instance.ExitMethod();
							// When the enum implements an interface, "Overrides" is removed and an
							// Implements clause naming the method is added; a method with an empty
							// name is left unchanged.
							if (context.ImplementsInterface && implementedInterface.Length > 0 && methodName.Length > 0)
							{
								statement = StringFunctions.ReplaceWord(statement, VBKeywords.Overrides + " ", "", false, true);
								statement = statement + " Implements " + implementedInterface + "." + methodName;
							}
							DeclarationConverter.ConvertTypes(ref statement, false);
							convertLine = true;
							return;
						}
						if (statementType == StatementType.MethodHeader)
						{
							string methodName = TypeNameParser.GetMethodName(statement);
							ConversionPasses.HandleMethodHeader(ref statement, context, modifiersSplit, k, ref statementEndingComment);
							DeclarationConverter.ConvertTypes(ref statement, false);
							if (context.ImplementsInterface && implementedInterface.Length > 0 && methodName.Length > 0)
							{
								statement = StringFunctions.ReplaceWord(statement, VBKeywords.Overrides + " ", "", false, true);
								statement = statement + " Implements " + implementedInterface + "." + methodName;
							}
							// Static methods named values or valueOf, and instance methods named
							// toString, ToString or ordinal, suppress the matching generated
							// member; toString is also renamed so it overrides the .NET ToString.
							if (StringFunctions.IndexOfWord(statement, JavaKeywords.Static, 0, true) > -1)
							{
								if (StringFunctions.IndexOfWord(statement, "values", 0, true) > -1)
								{
									foundValues = true;
								}
								else if (StringFunctions.IndexOfWord(statement, "valueOf", 0, true) > -1)
								{
									foundValueOf = true;
								}
							}
							else if (StringFunctions.IndexOfWord(statement, "toString", 0, true) > -1)
							{
								statement = StringFunctions.ReplaceWord(statement, "toString", "ToString", false, true);
								foundToString = true;
							}
							else if (StringFunctions.IndexOfWord(statement, "ToString", 0, true) > -1)
							{
								foundToString = true;
							}
							else if (StringFunctions.IndexOfWord(statement, "ordinal", 0, true) > -1)
							{
								foundOrdinal = true;
							}
							convertLine = true;
							return;
						}
					}
					else
					{
						// Fields and methods of a class-like enum that stays a VB Enum cannot be
						// expressed there, so each is commented out and a conversion note is
						// recorded.
						if (statementType == StatementType.FieldDeclaration)
						{
							ConversionNotes.Add(NoteType.EnumField_JavaToDotNet);
							statement = LineCommenter.CommentOut(statement);
							convertLine = true;
						}
						else if (statementType == StatementType.MethodHeader)
						{
							ConversionNotes.Add(NoteType.EnumMethod_JavaToDotNet);
							MethodCommenter.CommentOutMethod(ref statement, modifiersSplit, k);
							convertLine = true;
						}
						else if (statementType == StatementType.AbstractMethodHeader)
						{
							ConversionNotes.Add(NoteType.EnumMethod_JavaToDotNet);
							statement = LineCommenter.CommentOut(statement);
							convertLine = true;
						}
						if (hasSpecificClassBody | isLambdaInEnumConst)
						{
							if (hasSpecificClassBody)
							{
								ConversionNotes.Add(NoteType.EnumMemberValueSpecificClassBody_JavaSource);
								statement = LineCommenter.CommentOut(statement);
							}
							else if (isLambdaInEnumConst)
							{
								ConversionNotes.Add(NoteType.EnumMemberLambdaInConstructorCall_JavaSource);
								statement = LineCommenter.CommentOut(statement);
							}
							convertLine = true;
						}
						if (statementType == StatementType.Other)
						{
							// A constant such as "RED(1)," is trimmed to "RED(1)"; "1" parses as
							// an integer, so no note is added. "RED(\"r\")" fails to parse, gets a
							// note, and loses any trailing ';'.
							string constant = statement.TrimEnd(new char[]{',', ';', ' '});
							if (TextHelper.EndsWithChar(constant, ')'))
							{
								int closeIndex = constant.Length - 1;
								int openIndex = BracketHelper.FindMatchingOpenParen(constant, closeIndex);
								int ordinal;
								if (!int.TryParse(BracketHelper.GetTextBetween(constant, openIndex, closeIndex), out ordinal))
								{
									ConversionNotes.Add(NoteType.NonOrdinalEnumValueConstruction_JavaToDotNet);
									statement = statement.TrimEnd(new char[]{';', ' '});
								}
							}
							convertLine = true;
						}
					}
				}
			}
		}

		private void GetNextStatementTypeAndFoundSpecificClassInAssignment(ref string statement, StringBuilder result, List<string> modifiersSplit, int k, string pendingAttributes, bool convertingToClass, ref string statementEndingComment, out bool lineHandled, out bool convertLine, out StatementType statementType, out bool hasSpecificClassBody, out bool isLambdaInEnumConst, ref bool endOfConstants)
		{
			lineHandled = false;
			convertLine = false;
			statementType = StatementType.Other;
			hasSpecificClassBody = false;
			isLambdaInEnumConst = false;
			// Blank lines and lone braces are ignored, and lineHandled stays false.
			if (statement.Trim().Length > 0 && statement.Trim() != "{" && statement.Trim() != "}")
			{
				if (!endOfConstants)
				{
					// While still in the constant list, a '{' marks a constant with its own class
					// body. A "->" on a line ending in ");" or ")," marks a lambda argument.
					// Either returns early with statementType Other so the caller can comment the
					// line out.
					if (StringFunctions.IndexOfCode(statement, '{', 0) > -1 || StringFunctions.IndexOfCode(statement, "->", 0, true, true) > -1)
					{
						if (StringFunctions.IndexOfCode(statement, "->", 0, true, true) > -1 && (TextHelper.EndsWithText(statement, ");") || TextHelper.EndsWithText(statement, "),")))
						{
							isLambdaInEnumConst = true;
						}
						else
						{
							hasSpecificClassBody = true;
						}
						if (TextHelper.EndsWithChar(statement, ';'))
						{
							endOfConstants = true;
						}
						return;
					}
				}
				string[] constantParts;
				bool isOtherStatement;
				// Splits the line into constants and classifies it; a statement that is not a
				// constant list sets isOtherStatement and is left to normal conversion.
				StatementAnalyzer.ParseEnumConstantList(ref statement, modifiersSplit, k, out constantParts, out isOtherStatement, out statementType, endOfConstants);
				if (statementType == StatementType.RecordHeader)
				{
					ConversionNotes.Add(ConversionStatus.RecordsNotConverted);
					MethodCommenter.CommentOutMethod(ref statement, modifiersSplit, k);
				}
				if (isOtherStatement)
				{
					convertLine = true;
					return;
				}
				// Once the constant list has ended, an Other statement is not treated as constants
				// and is returned unhandled.
				if (statementType == StatementType.Other & endOfConstants)
				{
					return;
				}
				string indent = StringFunctions.GetIndentation(statement);
				if (pendingAttributes.Length > 0)
				{
					// Pending attributes are written on their own line before the constants,
					// followed by an explicit " _" continuation only when implicit line
					// continuation is off.
					result.Append("\r\n" + indent + pendingAttributes);
					if (!Options.VB.UseImplicitLineContinuation)
					{
						result.Append(" _");
					}
				}
				for (int i = 0; i < constantParts.Length; i++)
				{
					// A part ending in ';' closes the constant list for every later line.
					if (TextHelper.EndsWithChar(constantParts[i], ';'))
					{
						endOfConstants = true;
					}
					string constant = constantParts[i].Trim().TrimEnd(new char[]{';', ' '});
					if (constant.Length != 0)
					{
						string annotations, constantName;
						if (TextHelper.StartsWithText(constant, "@@"))
						{
							bool firstFlag, secondFlag;
							StatementAnalyzer.ExtractAnnotations(ref constant, out annotations, out firstFlag, out secondFlag);
						}
						else
						{
							annotations = "";
						}
						ExpressionConverter.ConvertOperators(ref constant);
						ExpressionConverter.ConvertExpression(ref constant, null, -1, true);
						constantName = IdentifierReader.ReadIdentifier(constant, 0);
						// A parenthesised argument becomes the enum value, so "SIZE(5)" becomes
						// "SIZE = 5". A char literal is wrapped in AscW because VB enum values are
						// integers.
						if (TextHelper.EndsWithChar(constant, ')'))
						{
							int openIndex = BracketHelper.FindMatchingOpenParen(constant, constant.Length - 1);
							if (openIndex > -1)
							{
								string value = BracketHelper.GetTextBetween(constant, openIndex, constant.Length - 1);
								if (StringFunctions.IsCharLiteral(value))
								{
									constant = constantName + " = AscW(" + value + ")";
								}
								else
								{
									constant = constantName + " = " + value;
								}
							}
						}
						// In the class form nothing is appended here; the constants are written
						// later as shared instances.
						if (!convertingToClass)
						{
							if (annotations.Length > 0)
							{
								result.Append("\r\n" + indent + annotations);
								if (!Options.VB.UseImplicitLineContinuation)
								{
									result.Append(" _");
								}
							}
							result.Append("\r\n" + indent + constant);
						}
					}
				}
				if (!convertingToClass && statementEndingComment.Length > 0)
				{
					result.Append(" " + App.CommentMarker + statementEndingComment);
					statementEndingComment = "";
				}
				// Even in the class form the line counts as handled, since the caller writes the
				// instances afterwards.
				lineHandled = true;
			}
		}

		private void OnOtherInsideEnumBodyInEnumConst(string statement, StringBuilder result, bool foundSpecificClassBody, bool isLambdaInEnumConst, ref string statementEndingComment, ConversionPasses.ConversionState context)
		{
			bool endsConstantList = TextHelper.EndsWithChar(statement, ';');
			string indent = StringFunctions.GetIndentation(statement);
			// Constants with a class body or lambda argument are commented out with a note, but
			// their names are still recorded, so they appear in InnerEnum and valueList even
			// though no instance declaration is written for them.
			if (foundSpecificClassBody | isLambdaInEnumConst)
			{
				string constantName = IdentifierReader.ReadIdentifier(statement, 0);
				constants.Add(constantName);
				if (foundSpecificClassBody)
				{
					ConversionNotes.Write(result, NoteType.EnumMemberValueSpecificClassBody_JavaSource);
				}
				else if (isLambdaInEnumConst)
				{
					ConversionNotes.Write(result, NoteType.EnumMemberLambdaInConstructorCall_JavaSource);
				}
				CommentConverter.ConvertToComment(ref statement);
				result.Append("\r\n" + statement);
			}
			else
			{
				// a line may hold several constants ("RED(1), GREEN(2);")
				foreach (string part in Brackets.SplitOutside(statement.TrimEnd(new char[]{',', ';', ' '}), ',', false))
				{
					string constant = part.Trim();
					// "RED(1)" yields name "RED" and arguments "1". The declaration is built as
					// Java text and run through MainPass, so the arguments get the normal
					// expression conversion. The name string and InnerEnum value are passed ahead
					// of the source arguments to match the parameters that
					// AddEnumConstructorParameters inserts.
					if (TextHelper.EndsWithChar(constant, ')'))
					{
						foundConstantWithCtorArgs = true;
						int closeIndex = constant.Length - 1;
						int openIndex = BracketHelper.FindMatchingOpenParen(constant, closeIndex);
						string arguments = BracketHelper.GetTextBetween(constant, openIndex, closeIndex);
						string constantName = constant.Substring(0, openIndex).Trim();
						constants.Add(constantName);
						string declaration = ConversionPasses.MainPass("public static final " + type + " " + constantName + " = New " + type + "(\"" + constantName + "\", InnerEnum." + constantName + ", " + arguments + ");", true, false, null, false, "");
						result.Append("\r\n" + indent + declaration.Trim());
					}
					else
					{
						constants.Add(constant);
						// A constant without arguments, such as GREEN, becomes "Public Shared
						// ReadOnly GREEN As New Color("GREEN", InnerEnum.GREEN)", using the
						// generated two-parameter constructor.
						result.Append("\r\n" + indent + "Public Shared ReadOnly " + constant + " As New " + type + "(\"" + constant + "\", InnerEnum." + constant + ")");
					}
				}
				if (statementEndingComment.Length > 0)
				{
					result.Append(" " + App.CommentMarker + statementEndingComment);
					statementEndingComment = "";
				}
			}
			// The infrastructure is written right after the line that ends the list, so it
			// includes only the constants collected up to that point.
			if (endsConstantList)
			{
				WriteEnumInfrastructure(result, indent, context);
			}
		}

		private void WriteEnumInfrastructure(StringBuilder result, string indent, ConversionPasses.ConversionState context)
		{
			// Registers the generic collections import that the generated List(Of ...) needs.
			context.Imports.RequireGenericCollections();
			result.Append("\r\n");
			result.Append("\r\n" + indent + "Private Shared ReadOnly valueList As New List(Of " + type + ")()");
			if (!hasStaticInitialization)
			{
				result.Append("\r\n");
				result.Append("\r\n" + indent + "Shared Sub New()");
				WriteValueListAdditions(result, indent);
				result.Append("\r\n" + indent + "End Sub");
			}
			result.Append("\r\n");
			result.Append("\r\n" + indent + "Public Enum InnerEnum");
			for (int i = 0; i < constants.Count; i++)
			{
				result.Append("\r\n" + indent + Indentation.Step + constants[i]);
			}
			result.Append("\r\n" + indent + "End Enum");
			result.Append("\r\n");
			result.Append("\r\n" + indent + "Public ReadOnly innerEnumValue As InnerEnum");
			result.Append("\r\n" + indent + "Private ReadOnly nameValue As String");
			result.Append("\r\n" + indent + "Private ReadOnly ordinalValue As Integer");
			// Each instance construction takes the next value of this shared counter, so ordinals
			// follow construction order, starting at 0.
			result.Append("\r\n" + indent + "Private Shared nextOrdinal As Integer = 0");
			if (!foundConstantWithCtorArgs)
			{
				result.Append("\r\n");
				result.Append("\r\n" + indent + "Private Sub New(ByVal name As String, ByVal thisInnerEnumValue As InnerEnum)");
				WriteInstanceInitialization(result, indent);
				result.Append("\r\n" + indent + "End Sub");
			}
		}

		public void AddEnumConstructorParameters(ref string header)
		{
			// Inserts the name and inner-value parameters after the first '(', so "Sub New(ByVal x
			// As Integer)" becomes "Sub New(ByVal name As String, ByVal thisInnerEnumValue As
			// InnerEnum, ByVal x As Integer)". Empty parentheses get no trailing comma, and a
			// header without '(' is left unchanged.
			int openIndex = header.IndexOf('(');
			if (openIndex > -1)
			{
				if (StringFunctions.NextNonSpaceChar(header, openIndex + 1) == ')')
				{
					header = header.Insert(openIndex + 1, "ByVal name As String, ByVal thisInnerEnumValue As InnerEnum");
					return;
				}
				header = header.Insert(openIndex + 1, "ByVal name As String, ByVal thisInnerEnumValue As InnerEnum, ");
			}
		}

		public void WriteConstructorInitialization(string line, StringBuilder result, ConversionPasses.ConversionState context)
		{
			result.Append("\r\n");
			// A static constructor receives the valueList additions, while an instance constructor
			// receives the name, ordinal and inner-value assignments, with indentation taken from
			// the given line.
			if (context.IsStaticConstructor)
			{
				WriteValueListAdditions(result, StringFunctions.GetIndentation(line));
				return;
			}
			WriteInstanceInitialization(result, StringFunctions.GetIndentation(line));
		}

		private void WriteInstanceInitialization(StringBuilder result, string indent)
		{
			string bodyIndent = indent + Indentation.Step;
			result.Append("\r\n" + bodyIndent + "nameValue = name");
			result.Append("\r\n" + bodyIndent + "ordinalValue = nextOrdinal");
			result.Append("\r\n" + bodyIndent + "nextOrdinal += 1");
			result.Append("\r\n" + bodyIndent + "innerEnumValue = thisInnerEnumValue");
		}

		private void WriteValueListAdditions(StringBuilder result, string indent)
		{
			string bodyIndent = indent + Indentation.Step;
			foreach (string constant in constants)
			{
				result.Append("\r\n" + bodyIndent + "valueList.Add(" + constant + ")");
			}
		}

		private void WriteStandardEnumMembers(StringBuilder result, string line)
		{
			// Members are indented one step deeper than the line passed in.
			string indent = StringFunctions.GetIndentation(line) + Indentation.Step;
			if (!foundValues)
			{
				result.Append("\r\n");
				result.Append("\r\n" + indent + "Public Shared Function values() As " + type + "()");
				result.Append("\r\n" + indent + Indentation.Step + "Return valueList.ToArray()");
				result.Append("\r\n" + indent + "End Function");
			}
			if (!foundOrdinal)
			{
				result.Append("\r\n");
				result.Append("\r\n" + indent + "Public Function ordinal() As Integer");
				result.Append("\r\n" + indent + Indentation.Step + "Return ordinalValue");
				result.Append("\r\n" + indent + "End Function");
			}
			if (!foundToString)
			{
				result.Append("\r\n");
				result.Append("\r\n" + indent + "Public Overrides Function ToString() As String");
				result.Append("\r\n" + indent + Indentation.Step + "Return nameValue");
				result.Append("\r\n" + indent + "End Function");
			}
			result.Append("\r\n");
			// The = and <> operators are always generated and compare innerEnumValue, so two
			// instances built for the same constant compare equal.
			result.Append("\r\n" + indent + "Public Shared Operator =(ByVal one As " + type + ", ByVal two As " + type + ") As Boolean");
			result.Append("\r\n" + indent + Indentation.Step + "Return one.innerEnumValue = two.innerEnumValue");
			result.Append("\r\n" + indent + "End Operator");
			result.Append("\r\n");
			result.Append("\r\n" + indent + "Public Shared Operator <>(ByVal one As " + type + ", ByVal two As " + type + ") As Boolean");
			result.Append("\r\n" + indent + Indentation.Step + "Return one.innerEnumValue <> two.innerEnumValue");
			result.Append("\r\n" + indent + "End Operator");
			if (!foundValueOf)
			{
				result.Append("\r\n");
				// valueOf searches valueList linearly by name and throws ArgumentException when no
				// constant matches; a constant left out of valueList can never be found.
				result.Append("\r\n" + indent + "Public Shared Function valueOf(ByVal name As String) As " + type);
				result.Append("\r\n" + indent + Indentation.Step + "For Each enumInstance As " + type + " In " + type + ".valueList");
				result.Append("\r\n" + indent + Indentation.Step + Indentation.Step + "If enumInstance.nameValue = name Then");
				result.Append("\r\n" + indent + Indentation.Step + Indentation.Step + Indentation.Step + "Return enumInstance");
				result.Append("\r\n" + indent + Indentation.Step + Indentation.Step + "End If");
				result.Append("\r\n" + indent + Indentation.Step + "Next");
				result.Append("\r\n" + indent + Indentation.Step + "Throw New System.ArgumentException(name)");
				result.Append("\r\n" + indent + "End Function");
			}
		}
	}
}
