/*
 * Converts an enum body into a class when its values are built with constructor arguments and the
 * ConvertEnumConstructors option is on. Otherwise it keeps the enum as an enum, comments out the
 * fields and abstract methods, and adds advisories. AnalyzeInnerEnumHeader chooses the mode from
 * the header, AnalyzeLine is then called once for each body line, and EndInnerEnum appends the
 * generated helper members and clears the state. All state lives in instance fields (the value
 * names, the type name, the generate flags), so one instance handles one enum at a time, and the
 * calls must come in the order header, lines, end.
 */
using System;
using System.Collections.Generic;
using System.Text;

/*
This class is used to convert Java enum types with constructors into equivalent VB code.
*/
	internal class InnerEnumConversion
	{
		/// <summary>
		/// Reported by the type registry. When true, the enum has its own shared constructor, so
		/// valueList is filled there through AppendConstructorAssignments instead of in a generated
		/// Shared Sub New.
		/// </summary>
		private bool HasStaticConstructor;
		/// <summary>
		/// Passed by reference as valuesEnded. It becomes true once a value line ends with ';', and
		/// after that lines are classified as members rather than enum values.
		/// </summary>
		private bool DeclareValues;
		/// <summary>
		/// True when the registry reports that this enum was constructed with parameters.
		/// </summary>
		private bool AppendEnumConstructor;
		/// <summary>
		/// Set when any value carries constructor arguments. Those values call the enum's own
		/// constructor with name and InnerEnum parameters inserted, so the generated two-argument
		/// constructor is left out.
		/// </summary>
		private bool RenameValues;
		/// <summary>
		/// These four flags mean the enum already declares a member of that name.
		/// AppendMemberFunctions then skips generating its own copy.
		/// </summary>
		private bool GenerateToString;
		private bool GenerateValueOf;
		private bool GenerateOrdinal;
		private bool GenerateValues;
		/// <summary>
		/// True only when class conversion is both needed and enabled by the option. AnalyzeLine
		/// passes it as skipOutput, so value lines are emitted by the footer code instead.
		/// </summary>
		public bool IsInnerEnumConstructor {get; private set;}

		/// <summary>
		/// Clears only the name and two flags. EndInnerEnum clears the remaining per-enum state
		/// itself.
		/// </summary>
		public void Reset()
		{
			this.EnumTypeName = "";
			this.AppendEnumConstructor = false;
			this.DeclareValues = false;
		}

		/// <summary>
		/// The generated functions use EnumTypeName, so they must be appended before Reset empties
		/// it.
		/// </summary>
		public void EndInnerEnum(StringBuilder tempSB, string tempStr)
		{
			AppendMemberFunctions(tempSB, tempStr);
			Reset();
			this.IsInnerEnumConstructor = false;
			this.RenameValues = false;
			this.HasStaticConstructor = false;
			this.GenerateToString = false;
			this.GenerateOrdinal = false;
			this.GenerateValueOf = false;
			this.GenerateValues = false;
			this.EnumValues.Clear();
			this.InterfaceName = "";
		}

		/// <summary>
		/// For example, a header "static enum Planet implements Shape&lt;X&gt;" loses the static
		/// modifier, records "Planet" as EnumTypeName, and is then converted either to a class
		/// header or to an enum header.
		/// </summary>
		public void AnalyzeInnerEnumHeader(ref string tempStr, ConvertedType.TypeContext outerTypeContext, ref CodeConstructTypes codeConstruct)
		{
			tempStr = StringFunctions.ReplaceWholeWord(tempStr, JavaKeywords.STATIC + " ", "", false, true);
			DeclarationConversion.ConvertModifiers(ref tempStr, true);
			tempStr = StringFunctions.ReplaceKeyword(tempStr, JavaKeywords.ENUM, VBKeywords.ENUM, false, false, true);
			string tempTypeName = NameExtraction.GetTypeName(tempStr);
			this.EnumTypeName = tempTypeName;
			DeclarationConversion.ConvertTypeHeader(ref tempStr);

			// At top level the enclosing type name is empty, and the registry key is just the enum
			// name. Nested, it becomes "Outer.Planet".
			string tempClassName = TypeTracker.Instance.CurrentTypeName;
			string tempFullyQualifiedClassName;
			if(tempClassName.Length > 0)
				tempFullyQualifiedClassName = tempClassName + "."  + tempTypeName;
			else
				tempFullyQualifiedClassName = tempTypeName;

			bool existsPartial;
		    // The same call also reports whether a partial declaration exists and whether the enum
		    // has a shared constructor.
		    this.AppendEnumConstructor = RegisteredTypes.Instance.WasConstructedWithParameters(tempFullyQualifiedClassName, out existsPartial, out this.HasStaticConstructor);

			if(this.AppendEnumConstructor && Options.CurrentOptions.ConvertEnumConstructors)
			{
				this.IsInnerEnumConstructor = true;
				// A ClassBlock context makes the following lines be handled as class members. The
				// enum is also registered as a type so later member lookups find it.
				outerTypeContext.ContextStack.Push(new StatementContext(ContextTypes.ClassBlock, StringFunctions.GetLeadingWhiteSpace(tempStr), outerTypeContext));
				TypeTracker.Instance.AddInformation(tempTypeName, null, null, TypeTypes.EnumType, true, false, false, new List<string>(), new HashSet<ClassInfoAccess>());

				// An existing partial declaration forces Partial Class, since the class must merge
				// with the other part. Otherwise the class is NotInheritable.
				if(existsPartial)
					tempStr = StringFunctions.ReplaceWholeWord(tempStr, VBKeywords.ENUM, VBKeywords.PARTIAL + " " + VBKeywords.CLASS, false, true);
				else
					tempStr = StringFunctions.ReplaceWholeWord(tempStr, VBKeywords.ENUM, VBKeywords.NOT_INHERITABLE + " " + VBKeywords.CLASS, false, true);
				outerTypeContext.InnerEnumBody.Indent();

				int implementsLocation = StringFunctions.IndexOfWord(tempStr, JavaKeywords.IMPLEMENTS, 0, true);
				if(implementsLocation > -1)
				{
					// Everything after the implements keyword is kept, with generic brackets
					// rewritten, so "Shape<X>" becomes "Shape(Of X)". The method branches below
					// use it to build Implements clauses.
					this.InterfaceName = tempStr.Substring(implementsLocation + JavaKeywords.IMPLEMENTS.Length).Trim().Replace("<", "(Of ").Replace('>',')');
					tempStr = StringFunctions.ReplaceAt(tempStr, implementsLocation, JavaKeywords.IMPLEMENTS.Length, VBKeywords.IMPLEMENTS);
				}
				codeConstruct = CodeConstructTypes.ClassHeader;
			}
			else
			{
				// In enum mode the implements clause and everything after it are cut from the
				// header, and an EnumBlock context is pushed.
				int implementsLocation = StringFunctions.IndexOfWord(tempStr, JavaKeywords.IMPLEMENTS, 0, true);
				if(implementsLocation > -1)
					tempStr = tempStr.Substring(0, implementsLocation).TrimEnd((char[])null);
				outerTypeContext.ContextStack.Push(new StatementContext(ContextTypes.EnumBlock, StringFunctions.GetLeadingWhiteSpace(tempStr), outerTypeContext));
			}
		}

		/// <summary>
		/// Called once per body line. Results come back through the ref parameters:
		/// tempLineConverted says output was written to tempSB, and tempInnerDollarSignProcessed
		/// says tempStr has already been handled.
		/// </summary>
		public void AnalyzeLine(ref string tempStr, ConvertedType.TypeContext outerTypeContext, List<string> tempAttributesAndModifiers, int j, StringBuilder tempSB, ref string enumComment, ref string tempOutputLine, ref bool tempLineConverted, ref bool tempInnerDollarSignProcessed)
		{
			if(false == outerTypeContext.ForceIgnoringThisTypeDuplication)
			{
				CodeConstructTypes codeConstruct;
				bool isMemberValueSpecificClassBody, isLambdaInInnerEnumConstructor;
				// In class mode IsInnerEnumConstructor is true, so the helper classifies the line
				// without writing value lines. DeclareValues is updated in place as the value list
				// ends.
				AnalyzeLineInsideConstructorContext(ref tempStr, tempSB, tempAttributesAndModifiers, j, enumComment, this.IsInnerEnumConstructor, ref tempOutputLine, out tempLineConverted, out tempInnerDollarSignProcessed, out codeConstruct, out isMemberValueSpecificClassBody, out isLambdaInInnerEnumConstructor, ref this.DeclareValues);

				if(this.AppendEnumConstructor)
				{
					if(this.IsInnerEnumConstructor)
					{
						// A value line in class mode becomes an instance field through the footer
						// code. Value lines with a class body or a lambda argument are routed
						// there too.
						if(codeConstruct == CodeConstructTypes.Other && (tempLineConverted || isMemberValueSpecificClassBody || isLambdaInInnerEnumConstructor))
						{
							AppendEnumConstructorFooter(tempStr, tempSB, isMemberValueSpecificClassBody, isLambdaInInnerEnumConstructor, ref tempOutputLine);
							tempLineConverted = true;
							return;
						}
						// Fields declared after the values are converted as ordinary class fields
						// of the current type.
						if(codeConstruct == CodeConstructTypes.FieldDeclaration)
						{
							bool tempFieldConverted;
							DeclarationConversion.ConvertFieldDeclaration(ref tempStr, TypeTracker.Instance.CurrentType(), false, TypeTracker.Instance.CurrentTypeParameters, tempAttributesAndModifiers, "", out tempFieldConverted, null, null);
							DeclarationConversion.FinishStatement(ref tempStr, false);
							RegisteredTypes.Instance.ProcessFieldDeclaration(ref tempStr, TypeTracker.Instance.CurrentType(), true, outerTypeContext);
							return;
						}
						if(codeConstruct == CodeConstructTypes.AbstractMethodHeader)
						{
							TypeTracker.Instance.BeginMember(StringFunctions.JoinLines(tempAttributesAndModifiers, j));
							ContextTypes tempContextType;
							string tempReturnType, tempMethodName;
							bool tempIsFunction;
							int tempParameterCount;
							MemberSignature tempSignature;
							DeclarationConversion.ConvertAbstractMethodHeader(ref tempStr, out tempContextType, TypeTracker.Instance.CurrentType(), false, out tempReturnType, TypeTracker.Instance.CurrentMethodTypeParameters, false, out tempMethodName, outerTypeContext.ImplementsInterface, out tempIsFunction, out tempParameterCount, out tempSignature);
							TypeTracker.Instance.EndMember();
							// When the type implements the interface, Overrides is dropped and an
							// explicit clause such as "Implements Shape(Of X).area" is appended.
							if(outerTypeContext.ImplementsInterface && this.InterfaceName.Length > 0 && tempMethodName.Length > 0)
							{
								tempStr = StringFunctions.ReplaceWholeWord(tempStr, VBKeywords.OVERRIDES + " ", "", false, true);
								tempStr = tempStr + " Implements " + this.InterfaceName + "." + tempMethodName;
							}
							DeclarationConversion.FinishStatement(ref tempStr, false);
							tempInnerDollarSignProcessed = true;
							return;
						}
						if(codeConstruct == CodeConstructTypes.MethodHeader)
						{
							string tempMethodName = NameExtraction.GetMethodName(tempStr);
							ConvertedType.ConvertMethodHeader(ref tempStr, outerTypeContext, tempAttributesAndModifiers, j, ref tempOutputLine);
							DeclarationConversion.FinishStatement(ref tempStr, false);
							if(outerTypeContext.ImplementsInterface && this.InterfaceName.Length > 0 && tempMethodName.Length > 0)
							{
								tempStr = StringFunctions.ReplaceWholeWord(tempStr, VBKeywords.OVERRIDES + " ", "", false, true);
								tempStr = tempStr + " Implements " + this.InterfaceName + "." + tempMethodName;
							}
							// Members the enum writes itself are noted, so the generated versions
							// are not duplicated. A static values or valueOf sets the matching
							// flag. toString is renamed to ToString, since the generated override
							// uses that name.
							if(StringFunctions.IndexOfWord(tempStr, JavaKeywords.STATIC, 0, true) > -1)
							{
								if(StringFunctions.IndexOfWord(tempStr, "values", 0, true) > -1)
									this.GenerateValues = true;
								else if(StringFunctions.IndexOfWord(tempStr, "valueOf", 0, true) > -1)
									this.GenerateValueOf = true;
							}
							else if(StringFunctions.IndexOfWord(tempStr, "toString", 0, true) > -1)
							{
								tempStr = StringFunctions.ReplaceWholeWord(tempStr, "toString", "ToString", false, true);
								this.GenerateToString = true;
							}
							else if(StringFunctions.IndexOfWord(tempStr, "ToString", 0, true) > -1)
								this.GenerateToString = true;
							else if(StringFunctions.IndexOfWord(tempStr, "ordinal", 0, true) > -1)
								this.GenerateOrdinal = true;
							tempInnerDollarSignProcessed = true;
							return;
						}
					}
					else
					{
						// Enum mode keeps only the values. Fields and abstract methods are
						// commented out with an advisory, while method headers are consolidated
						// and flagged.
						if(codeConstruct == CodeConstructTypes.FieldDeclaration)
						{
							Advisories.Add(ConversionAdvisory.EnumField);
							tempStr = CommentHelper.CommentOut(tempStr);
							tempInnerDollarSignProcessed = true;
						}
						else if(codeConstruct == CodeConstructTypes.MethodHeader)
						{
							Advisories.Add(ConversionAdvisory.EnumMethod);
							HeaderConversion.ConsolidateHeader(ref tempStr, tempAttributesAndModifiers, j);
							tempInnerDollarSignProcessed = true;
						}
						else if(codeConstruct == CodeConstructTypes.AbstractMethodHeader)
						{
							Advisories.Add(ConversionAdvisory.EnumMethod);
							tempStr = CommentHelper.CommentOut(tempStr);
							tempInnerDollarSignProcessed = true;
						}

						// Values with their own class body or a lambda argument cannot become enum
						// members, so the line is commented out with its advisory.
						if(isMemberValueSpecificClassBody || isLambdaInInnerEnumConstructor)
						{
							if(isMemberValueSpecificClassBody)
							{
								Advisories.Add(ConversionAdvisory.EnumMemberValueSpecificClassBody);
								tempStr = CommentHelper.CommentOut(tempStr);
							}
							else if(isLambdaInInnerEnumConstructor)
							{
								Advisories.Add(ConversionAdvisory.EnumMemberLambdaInConstructorCall);
								tempStr = CommentHelper.CommentOut(tempStr);
							}
							tempInnerDollarSignProcessed = true;
						}

						// Enum mode value lines: "A(3)," is trimmed to "A(3)", and "3" parses as
						// an integer, so no advisory is added. An argument such as "x, y" fails to
						// parse, adds the advisory, and has its trailing ';' removed.
						if(codeConstruct == CodeConstructTypes.Other)
						{
							string tempValue = tempStr.TrimEnd(',', ';', ' ');
							if(CharArray.EndsWithChar(tempValue, ')'))
							{
								int closeParenLocation = tempValue.Length - 1;
								int openParenLocation = Parentheses.MatchingLeftParen(tempValue, closeParenLocation);
								int tempOrdinal;
								if(!int.TryParse(Parentheses.Between(tempValue, openParenLocation, closeParenLocation), out tempOrdinal))
								{
									Advisories.Add(ConversionAdvisory.NonOrdinalEnumValueConstruction);
									tempStr = tempStr.TrimEnd(';', ' ');
								}
							}
							tempInnerDollarSignProcessed = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Classifies one line and, when skipOutput is false, writes enum value lines to tempSB.
		/// The converted flag set at the end is what lets AnalyzeLine's class mode recognise a
		/// value line.
		/// </summary>
		private void AnalyzeLineInsideConstructorContext(ref string tempStr, StringBuilder tempSB, List<string> tempCurrentStatementAry, int tempValuesIndex, string tempLineCleanup, bool skipOutput, ref string trailingComment, out bool converted, out bool found, out CodeConstructTypes codeConstruct, out bool isMemberValueSpecificClassBody, out bool isLambdaInInnerEnumConstructor, ref bool valuesEnded)
		{
			converted = false;
			found = false;
		    codeConstruct = CodeConstructTypes.Other;
			isMemberValueSpecificClassBody = false;
		    isLambdaInInnerEnumConstructor = false;

			// Blank lines and lone braces return with every output at its default: Other and
			// false.
			if(tempStr.Trim().Length > 0 && tempStr.Trim() != "{" && tempStr.Trim() != "}")
			{
				if(!valuesEnded)
				{
					// While the value list is open, a brace marks a value with its own class body.
					// An arrow marks a lambda argument, but only when the line ends with ");" or
					// "),", and otherwise it is also treated as a class body. The line is returned
					// unconverted, and a trailing ';' closes the value list.
					if(StringFunctions.IndexOfCode(tempStr, '{', 0) > -1 || StringFunctions.IndexOfCode(tempStr, "->", 0, true, true) > -1)
					{
						if(StringFunctions.IndexOfCode(tempStr, "->", 0, true, true) > -1 && (CharArray.HasEndingSubstring(tempStr, ");") || CharArray.HasEndingSubstring(tempStr, "),")))
							isLambdaInInnerEnumConstructor = true;
						else
							isMemberValueSpecificClassBody = true;

						if(CharArray.EndsWithChar(tempStr, ';'))
							valuesEnded = true;
						return;
					}
				}

                string[] tmpArray;
			    bool initStat;
			    // Splits the statement into the pieces in tmpArray and classifies it. Whether
			    // values have ended affects how a line is read.
			    ConversionBuffer.AnalyzeTypes(ref tempStr, tempCurrentStatementAry, tempValuesIndex, out tmpArray, out initStat, out codeConstruct, valuesEnded);

				if(initStat)
				{
					found = true;
					return;
				}

				// After the value list has closed, unclassified lines are left for the caller as
				// they are.
				if(codeConstruct == CodeConstructTypes.Other && valuesEnded)
					return;

				if(codeConstruct == CodeConstructTypes.RecordHeader)
				{
					Advisories.Add(ConversionAdvisory.RecordsNotConverted);
					HeaderConversion.ConsolidateHeader(ref tempStr, tempCurrentStatementAry, tempValuesIndex);
					found = true;
					return;
				}

				// The pending enum comment is written at the line's indentation before the values.
				// A " _" continuation is added when implicit line continuation is off.
				string tJLS = StringFunctions.GetLeadingWhiteSpace(tempStr);
				if(tempLineCleanup.Length > 0)
				{
					tempSB.Append(Environment.NewLine + tJLS + tempLineCleanup);
					if(!Options.VBOptions.ImplicitLineContinuation)
						tempSB.Append(" _");
				}
				// A piece ending in ';' is the last value. Comments embedded with the "@@" marker
				// are split off into tempInitSetup and written on their own line before the value.
				for(int j = 0; j < tmpArray.Length; j++)
				{
					if(CharArray.EndsWithChar(tmpArray[j], ';'))
						valuesEnded = true;
					string tempLine = tmpArray[j].Trim().TrimEnd(';', ' ');
					if(tempLine.Length == 0)
						continue;
					string tempInitSetup, tempName;
					if(CharArray.HasBeginningSubstring(tempLine, "@@"))
					{
						bool tempIsMultiline;
						bool commentIsJavaDocComment;
						ConversionBuffer.RemoveComment(ref tempLine, out tempInitSetup, out tempIsMultiline, out commentIsJavaDocComment);
					}
					else
						tempInitSetup = "";
					ExpressionConversion.CleanJavaInitialization(ref tempLine);
					ExpressionConversion.ConvertExpression(ref tempLine, null, -1, true);
					tempName = Identifiers.GetIdentifier(tempLine, 0);
					// An argument list becomes an explicit member value, so "RED(1)" is written as
					// "RED = 1". A character construction is wrapped in AscW so the member gets an
					// integer.
					if(CharArray.EndsWithChar(tempLine, ')'))
					{
						int leftParenLoc = Parentheses.MatchingLeftParen(tempLine, tempLine.Length-1);
						if(leftParenLoc > -1)
						{
							string tempPossibleChar = Parentheses.Between(tempLine, leftParenLoc, tempLine.Length-1);
							if(StringFunctions.StringIsCharConstruction(tempPossibleChar))
								tempLine = tempName + " = AscW(" + tempPossibleChar + ")";
							else
								tempLine = tempName + " = " + tempPossibleChar;
						}
					}

					if(!skipOutput)
					{
						if(tempInitSetup.Length > 0)
						{
							tempSB.Append(Environment.NewLine + tJLS + tempInitSetup);
							if(!Options.VBOptions.ImplicitLineContinuation)
								tempSB.Append(" _");
						}
						tempSB.Append(Environment.NewLine + tJLS + tempLine);
					}
				}
				if(!skipOutput && trailingComment.Length > 0)
				{
					tempSB.Append(" " + CommentHelper.COMMENT + trailingComment);
					trailingComment = "";
				}
				converted = true;
			}
		}

		/// <summary>
		/// Emits class-mode output for one value line. When the line ends with ';', it also emits
		/// the closing members, because that value is the last.
		/// </summary>
		private void AppendEnumConstructorFooter(string tempStr, StringBuilder tempSB, bool directdecorationcalltype, bool lambdaincall, ref string trailingComment)
		{
			bool valueIsTerminated = CharArray.EndsWithChar(tempStr, ';');
			string tJLS = StringFunctions.GetLeadingWhiteSpace(tempStr);

			// Class-body and lambda values are still listed in InnerEnum. The value line itself is
			// written commented out after an advisory, so no shared instance is created for it.
			if(directdecorationcalltype || lambdaincall)
			{
				string tempName = Identifiers.GetIdentifier(tempStr, 0);
				EnumValues.Add(tempName);

				if(directdecorationcalltype)
					Advisories.AppendAdvisory(tempSB, ConversionAdvisory.EnumMemberValueSpecificClassBody);
				else if(lambdaincall)
					Advisories.AppendAdvisory(tempSB, ConversionAdvisory.EnumMemberLambdaInConstructorCall);

				JavaComments.EndCommentsToEmptySpace(ref tempStr);
				tempSB.Append(Environment.NewLine + CommentHelper.COMMENTED_LINE_PREFIX + tempStr);
			}
			else
			{
				// For example, "MERCURY(3.3e23, 2.4e6)," yields args "3.3e23, 2.4e6" and name
				// "MERCURY". It is then converted as "public static final Planet MERCURY = New
				// Planet("MERCURY", InnerEnum.MERCURY, 3.3e23, 2.4e6);".
				tempStr = tempStr.TrimEnd(',', ';', ' ');
				if(CharArray.EndsWithChar(tempStr, ')'))
				{
					RenameValues = true;
					int tempLen = tempStr.Length-1;
					int matchingParen = Parentheses.MatchingLeftParen(tempStr, tempLen);
					string tempStr2 = Parentheses.Between(tempStr, matchingParen, tempLen);
					string tempStr3 = tempStr.Substring(0, matchingParen).Trim();
					EnumValues.Add(tempStr3);
                    string tempField = ConvertedType.GenerateField("public static final " + EnumTypeName + " " + tempStr3 + " = New " + EnumTypeName + "(\"" + tempStr3 + "\", InnerEnum." + tempStr3 + ", " + tempStr2 + ");", false, null, false);
					tempSB.Append(Environment.NewLine + tJLS + tempField.Trim());
				}
				else
				{
					// A plain value "RED" becomes "Public Shared ReadOnly RED As New Color("RED",
					// InnerEnum.RED)", which uses the generated two-argument constructor.
					string tempValue = tempStr.Trim();
					EnumValues.Add(tempValue);
					tempSB.Append(Environment.NewLine + tJLS + "Public Shared ReadOnly " + tempValue + " As New " + EnumTypeName + "(\"" + tempValue + "\", InnerEnum." + tempValue + ")");
				}

				if(trailingComment.Length > 0)
				{
					tempSB.Append(" " + CommentHelper.COMMENT + trailingComment);
					trailingComment = "";
				}
			}
			if(valueIsTerminated)
				AppendClosingEnumConstructorStatements(tempSB, tJLS);
		}

		/// <summary>
		/// Writes the valueList field, a Shared Sub New filling it (unless the enum has its own
		/// shared constructor), the InnerEnum listing, the backing fields and the ordinal counter.
		/// It adds a private two-argument constructor only when no value had arguments.
		/// </summary>
		private void AppendClosingEnumConstructorStatements(StringBuilder tempSB, string tJLS)
		{
			tempSB.Append(Environment.NewLine);
			tempSB.Append(Environment.NewLine + tJLS + "Private Shared ReadOnly valueList As New List(Of " + EnumTypeName + ")()");
			if(false == HasStaticConstructor)
			{
				tempSB.Append(Environment.NewLine);
				tempSB.Append(Environment.NewLine + tJLS + "Shared Sub New()");
				AppendValueDeclarations(tempSB, tJLS);
				tempSB.Append(Environment.NewLine + tJLS + "End Sub");
			}
			tempSB.Append(Environment.NewLine);
			tempSB.Append(Environment.NewLine + tJLS + "Public Enum InnerEnum");
			// InnerEnum members follow EnumValues in source order, including values whose line was
			// commented out.
			for(int k = 0; k < EnumValues.Count; k++)
				tempSB.Append(Environment.NewLine + tJLS + Javas.INDENT_VALUE + EnumValues[k]);
			tempSB.Append(Environment.NewLine + tJLS + "End Enum");
			tempSB.Append(Environment.NewLine);
			tempSB.Append(Environment.NewLine + tJLS + "Public ReadOnly innerEnumValue As InnerEnum");
			tempSB.Append(Environment.NewLine + tJLS + "Private ReadOnly nameValue As String");
			tempSB.Append(Environment.NewLine + tJLS + "Private ReadOnly ordinalValue As Integer");
			tempSB.Append(Environment.NewLine + tJLS + "Private Shared nextOrdinal As Integer = 0");
			if(false == RenameValues)
			{
				tempSB.Append(Environment.NewLine);
				tempSB.Append(Environment.NewLine + tJLS + "Private Sub New(ByVal name As String, ByVal thisInnerEnumValue As InnerEnum)");
				AppendStructureConstructorAssignments(tempSB, tJLS);
				tempSB.Append(Environment.NewLine + tJLS + "End Sub");
			}
		}

		/// <summary>
		/// Prepends the name and InnerEnum parameters to the first parameter list of a constructor
		/// header. "Sub New(ByVal m As Double)" gains both plus a comma, "Sub New()" gains them
		/// without a comma, and a header with no '(' is unchanged.
		/// </summary>
		public void ModifyLastSubstitutedEnumConstructorParameter(ref string last)
		{
			int tempLoc = last.IndexOf('(');

			if(tempLoc > -1)
			{
				if(StringFunctions.FirstNonWhiteSpaceChar(last, tempLoc+1) == ')')
					last = last.Insert(tempLoc+1, "ByVal name As String, ByVal thisInnerEnumValue As InnerEnum");
				else
					last = last.Insert(tempLoc+1, "ByVal name As String, ByVal thisInnerEnumValue As InnerEnum, ");
			}
		}

		/// <summary>
		/// Inside the enum's own shared constructor this adds the valueList registrations. In an
		/// instance constructor it adds the name, ordinal and InnerEnum assignments.
		/// </summary>
		public void AppendConstructorAssignments(string tempStr, StringBuilder tempSB, ConvertedType.TypeContext outerTypeContext)
		{
			tempSB.Append(Environment.NewLine);
			if(outerTypeContext.InStaticConstructor)
				AppendValueDeclarations(tempSB, StringFunctions.GetLeadingWhiteSpace(tempStr));
			else
				AppendStructureConstructorAssignments(tempSB, StringFunctions.GetLeadingWhiteSpace(tempStr));
		}

		/// <summary>
		/// The ordinal is read from the shared counter before it is incremented, so the first
		/// instance constructed gets 0, the second 1, and so on.
		/// </summary>
		private void AppendStructureConstructorAssignments(StringBuilder mySB, string tabSpaces)
		{
			mySB.Append(Environment.NewLine + tabSpaces + Javas.INDENT_VALUE + "nameValue = name");
			mySB.Append(Environment.NewLine + tabSpaces + Javas.INDENT_VALUE + "ordinalValue = nextOrdinal");
			mySB.Append(Environment.NewLine + tabSpaces + Javas.INDENT_VALUE + "nextOrdinal += 1");
			mySB.Append(Environment.NewLine + tabSpaces + Javas.INDENT_VALUE + "innerEnumValue = thisInnerEnumValue");
		}

		/// <summary>
		/// Registers every collected value name in valueList, in the order of EnumValues.
		/// </summary>
		private void AppendValueDeclarations(StringBuilder mySB, string tabSpaces)
		{
			foreach (var tempEnumMember in EnumValues)
				mySB.Append(Environment.NewLine + tabSpaces + Javas.INDENT_VALUE + "valueList.Add(" + tempEnumMember + ")");
		}

		/// <summary>
		/// Members are indented one level deeper than the given whitespace. values, ordinal,
		/// ToString and valueOf are generated only when the enum did not declare them, while = and
		/// &lt;&gt; are always generated and compare innerEnumValue.
		/// </summary>
		private void AppendMemberFunctions(StringBuilder tempSB, string tabSpaces)
		{
			string tempIndentValue = StringFunctions.GetLeadingWhiteSpace(tabSpaces) + Javas.INDENT_VALUE;

			if(!GenerateValues)
			{
				tempSB.Append(Environment.NewLine);

				tempSB.Append(Environment.NewLine + tempIndentValue + "Public Shared Function values() As " + EnumTypeName + "()");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "Return valueList.ToArray()");
				tempSB.Append(Environment.NewLine + tempIndentValue + "End Function");
			}
			if (!this.GenerateOrdinal)
			{
				tempSB.Append(Environment.NewLine);

				tempSB.Append(Environment.NewLine + tempIndentValue + "Public Function ordinal() As Integer");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "Return ordinalValue");
				tempSB.Append(Environment.NewLine + tempIndentValue + "End Function");
			}
			if (!GenerateToString)
			{
				tempSB.Append(Environment.NewLine);

				tempSB.Append(Environment.NewLine + tempIndentValue + "Public Overrides Function ToString() As String");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "Return nameValue");
				tempSB.Append(Environment.NewLine + tempIndentValue + "End Function");
			}

			tempSB.Append(Environment.NewLine);

			tempSB.Append(Environment.NewLine + tempIndentValue + "Public Shared Operator =(ByVal one As " + EnumTypeName + ", ByVal two As " + EnumTypeName + ") As Boolean");
			tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "Return one.innerEnumValue = two.innerEnumValue");
			tempSB.Append(Environment.NewLine + tempIndentValue + "End Operator");

			tempSB.Append(Environment.NewLine);

			tempSB.Append(Environment.NewLine + tempIndentValue + "Public Shared Operator <>(ByVal one As " + EnumTypeName + ", ByVal two As " + EnumTypeName + ") As Boolean");
			tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "Return one.innerEnumValue <> two.innerEnumValue");
			tempSB.Append(Environment.NewLine + tempIndentValue + "End Operator");

			// The generated valueOf searches valueList linearly by name and throws
			// ArgumentException when no instance matches.
			if(!GenerateValueOf)
			{
				tempSB.Append(Environment.NewLine);
				tempSB.Append(Environment.NewLine + tempIndentValue + "Public Shared Function valueOf(ByVal name As String) As " + EnumTypeName);
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "For Each enumInstance As " + EnumTypeName + " In " + EnumTypeName + ".valueList");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + Javas.INDENT_VALUE + "If enumInstance.nameValue = name Then");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + Javas.INDENT_VALUE + Javas.INDENT_VALUE + "Return enumInstance");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + Javas.INDENT_VALUE + "End If");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "Next");
				tempSB.Append(Environment.NewLine + tempIndentValue + Javas.INDENT_VALUE + "Throw New System.ArgumentException(name)");
				tempSB.Append(Environment.NewLine + tempIndentValue + "End Function");
			}
		}

		/// <summary>
		/// Set from the header and used in every generated declaration. Reset clears it only after
		/// the member functions have been appended.
		/// </summary>
		private string EnumTypeName = "";
		/// <summary>
		/// Empty unless the header had an implements clause. While empty, no Implements clause is
		/// appended to methods.
		/// </summary>
		private string InterfaceName = "";
		/// <summary>
		/// Value names collected in source order across AnalyzeLine calls, and cleared by
		/// EndInnerEnum.
		/// </summary>
		private readonly List<string> EnumValues = new List<string>();
	}
