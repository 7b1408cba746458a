/*
 * Rewrites single Java source lines into Visual Basic text, one construct at a time: declarations,
 * method headers, generics, casts, lambdas, loops, catch clauses, keywords and operators. Each
 * public method takes the line by reference and rewrites it with text searches. Many of them also
 * read or update the shared state in Symbols.Current, TypeContext.Current and Options, and add
 * entries to Warnings. Several steps depend on earlier ones: the header, catch and parameter
 * converters look for the "(Of" text and the wildcard marker that ConvertGenerics writes, so
 * generics must be converted first. ConvertFieldDeclaration runs once as a prescan that only
 * registers fields, and again for the real output.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class Util
{
	/// <summary>
	/// Adds the VB Overloads modifier when the base type of the type being converted has a method
	/// with this name. A line that already carries Shadows or Overrides is returned unchanged.
	/// </summary>
	public static void AddOverloadsModifier(ref string line, string methodName, BlockKind kind)
	{
		if (CodeText.IndexOfWord(line, VbKeywords.Shadows, 0, true) > -1)
		{
			return;
		}
		if (CodeText.IndexOfWord(line, VbKeywords.Overrides, 0, true) > -1)
		{
			return;
		}
		bool overloadsBaseMethod = false;
		// An empty base type name means no base type is known, so the symbol lookup is skipped and
		// the line stays unchanged.
		string baseTypeName = TypeContext.Current.BaseTypeName;
		if (baseTypeName.Length > 0 && Symbols.Current.BaseTypeHasMethod(baseTypeName, methodName))
		{
			overloadsBaseMethod = true;
		}
		if (overloadsBaseMethod)
		{
			// Overloads goes straight after an existing Overridable keyword, for example "Public
			// Overridable Function Foo()" becomes "Public Overridable Overloads Function Foo()".
			// The method returns so that Overloads is not added a second time before Function.
			if (CodeText.IndexOfWord(line, VbKeywords.Overridable, 0, true) > -1)
			{
				line = CodeText.ReplaceWord(line, VbKeywords.Overridable + " ", VbKeywords.Overridable + " " + VbKeywords.Overloads + " ", false, true);
				return;
			}
			if (CodeText.IndexOfWord(line, VbKeywords.NotOverridable, 0, true) > -1)
			{
				line = CodeText.ReplaceWord(line, VbKeywords.NotOverridable + " ", VbKeywords.NotOverridable + " " + VbKeywords.Overloads + " ", false, true);
				return;
			}
			// With no Overridable or NotOverridable keyword, Overloads goes in front of the Sub or
			// Function keyword. Any other block kind leaves the line as it is.
			string blockKeyword;
			switch (kind)
			{
				case BlockKind.SubBlock:
					blockKeyword = VbKeywords.Sub;
					break;
				case BlockKind.FunctionBlock:
					blockKeyword = VbKeywords.Function;
					break;
				default:
					return;
			}
			line = CodeText.ReplaceWord(line, blockKeyword + " ", VbKeywords.Overloads + " " + blockKeyword + " ", false, true);
		}
	}

	/// <summary>
	/// Finds every whole-word Nothing, then every whole-word Me, and hands each one to
	/// ExpressionRules.ConvertReference along with the name of the current type. The start and end
	/// indices are passed by reference so the helper can move them past any text it rewrote.
	/// </summary>
	public static void ConvertNothingAndMeReferences(ref string line)
	{
		string typeName = TypeContext.Current.CurrentTypeName();
		int nothingIndex = -1;
		// Each search starts one character after the last match. This keeps the loop moving
		// forward even when ConvertReference leaves the index where it was.
		while ((nothingIndex = CodeText.IndexOfWord(line, VbKeywords.Nothing, nothingIndex + 1, true)) > -1)
		{
			if (App.Cancelled)
			{
				return;
			}
			int nothingEnd = nothingIndex + VbKeywords.Nothing.Length;
			ExpressionRules.ConvertReference(ref line, VbKeywords.Nothing, typeName, ref nothingIndex, ref nothingEnd);
		}
		// Me is handled in a second pass, after every Nothing has been processed. Its index starts
		// again at -1 because the first pass may have changed the line's length.
		int meIndex = -1;
		while ((meIndex = CodeText.IndexOfWord(line, "Me", meIndex + 1, true)) > -1)
		{
			if (App.Cancelled)
			{
				return;
			}
			int meEnd = meIndex + "Me".Length;
			ExpressionRules.ConvertReference(ref line, "Me", typeName, ref meIndex, ref meEnd);
		}
	}

	/// <summary>
	/// Rewrites calls to cast functions through CallConverter. The first pass handles
	/// single-argument conversion functions. The second pass handles two-argument CType and
	/// DirectCast, whose second argument names the target type.
	/// </summary>
	public static void ConvertCastFunctions(ref string line)
	{
		// A line with no opening parenthesis cannot contain a call, so it is left alone.
		if (line.IndexOf('(') == -1)
		{
			return;
		}
		// The function names come from CastFunctions plus the qualified Convert.ToXxx names in
		// CastFunctionNames, so both the short and the qualified forms are matched.
		List<string> functionNames = new List<string>();
		CastFunctions.AddNames(functionNames);
		functionNames.AddRange(CastFunctionNames);
		foreach (string functionName in functionNames)
		{
			int position = -1;
			// The search text includes the "(" so that only calls match. A bare use of the name,
			// or a longer identifier that starts with it, is skipped.
			while ((position = CodeText.IndexOfWord(line, functionName + "(", position + 1, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				// A call wrapped in its own parentheses, such as "(CInt(x)).ToString", has those
				// outer parentheses removed first. position is moved back to match.
				if (position > 0 && CodeText.CharBefore(line, position - 1) == '(')
				{
					RemoveEnclosingParentheses(ref line, ref position);
				}
				int openParen = line.IndexOf('(', position);
				int closeParen = Brackets.MatchingClose(line, openParen);
				// When the call's parentheses do not balance, or the call's closing parenthesis is
				// the last character of the line, the search for this function name stops and the
				// next name is tried.
				if (closeParen == -1 || closeParen == line.Length - 1)
				{
					break;
				}
				int afterCall = closeParen + 1;
				string arguments = Brackets.Inner(line, openParen, closeParen);
				// Only a call with exactly one top-level argument is converted. For example,
				// "CInt(a)" is rewritten but "CInt(a, b)" is left as it is.
				if (arguments.Length != 0 && CodeText.SplitTopLevel(arguments, ',', false).Length == 1)
				{
					string vbType;
					// A name containing a dot, such as Convert.ToInt32, has its target type looked
					// up through the qualified table. Other names use the plain table.
					if (functionName.IndexOf('.') > -1)
					{
						vbType = CastFunctions.TypeOfQualified(functionName);
					}
					else
					{
						vbType = CastFunctions.TypeOf(functionName);
					}
					// The source and target type are the same here, and both the generic and array
					// parts are empty, because the function name alone fixes the target type. The
					// span from position up to afterCall is what gets replaced.
					CallConverter converter = new CallConverter(vbType, vbType, "", "", new ConversionObject());
					converter.Replace(ref line, "", ref position, ref afterCall, "");
				}
			}
		}
		// CType and DirectCast are searched as bare words, and the "(" is checked separately on
		// the next line.
		foreach (string castName in new string[] {"CType", "DirectCast"})
		{
			int position = -1;
			while ((position = CodeText.IndexOfWord(line, castName, position + 1, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				if (CodeText.CharAfter(line, position + castName.Length) == '(')
				{
					if (position > 0 && CodeText.CharBefore(line, position - 1) == '(')
					{
						RemoveEnclosingParentheses(ref line, ref position);
					}
					int openParen = line.IndexOf('(', position);
					int closeParen = Brackets.MatchingClose(line, openParen);
					if (closeParen == -1 || closeParen == line.Length - 1)
					{
						break;
					}
					int afterCall = closeParen + 1;
					string arguments = Brackets.Inner(line, openParen, closeParen);
					if (arguments.Length != 0)
					{
						string[] castArguments = CodeText.SplitTopLevel(arguments, ',', false);
						// Only the two-argument form (expression, type) is rewritten. Any other
						// argument count leaves the call as written.
						if (castArguments.Length == 2)
						{
							string javaType, genericPart, arrayPart;
							// Square brackets in the type argument become round ones before the
							// type is split into its name, generic part and array part. For
							// example, "String[]" yields the name "String" and the array part
							// "()".
							Expressions.SplitType(CodeText.ReplaceCode(CodeText.ReplaceCode(castArguments[1].Trim(), "[", "(", true, false, true), "]", ")", true, false, true), out javaType, out genericPart, out arrayPart);
							CastFunctions.AdjustSuffixes(ref genericPart, ref arrayPart);
							// The name that was split out is treated as a Java type name and
							// mapped to its VB name. The CallConverter receives both names
							// together with the adjusted suffixes.
							string vbType = TypeMapping.ToVb(javaType);
							CallConverter converter = new CallConverter(javaType, vbType, genericPart, arrayPart, new ConversionObject());
							converter.Replace(ref line, "", ref position, ref afterCall, "");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes a pair of parentheses that wraps a call exactly, as in "(CInt(x)).ToString()" →
	/// "CInt(x).ToString()". Nothing changes unless the outer parenthesis closes immediately after
	/// the call, and a '.', '[' or '(' follows it.
	/// </summary>
	private static void RemoveEnclosingParentheses(ref string line, ref int position)
	{
		int callOpen = line.IndexOf('(', position);
		int callClose = Brackets.MatchingClose(line, callOpen);
		if (callClose > -1)
		{
			// outerOpen is the nearest '(' at or before position. This is the parenthesis that may
			// be enclosing the call.
			int outerOpen = line.LastIndexOf('(', position);
			int outerClose = Brackets.MatchingClose(line, outerOpen);
			if (outerClose == callClose + 1)
			{
				char next = CodeText.CharAfter(line, outerClose + 1);
				// The removal is done only when a member access, an index or a call follows the
				// outer parentheses. In other places the parentheses are left in place.
				if (next == '.' || next == '[' || next == '(')
				{
					// When the outer '(' follows an identifier, it is an argument list, as in
					// "foo(CInt(x)).y", and it is kept. The exception is an identifier that is
					// really a keyword, as in "Return (CInt(x)).y", which is treated like an
					// operator.
					char previous = CodeText.CharBefore(line, outerOpen - 1);
					bool afterIdentifier = Identifiers.IsIdentifierChar(previous);
					if (afterIdentifier && Keywords.EndsWithKeyword(line.Substring(0, outerOpen).Trim()))
					{
						afterIdentifier = false;
					}
					// A digit, ')' or '>' before the outer '(' also means the parentheses belong
					// to something else, so they are kept.
					if (!afterIdentifier && !char.IsDigit(previous) && previous != ')' && previous != '>')
					{
						// The closing parenthesis is removed first so that outerOpen still points
						// to the right character. position moves back one because the call now
						// starts one character earlier.
						line = line.Remove(outerClose, 1);
						line = line.Remove(outerOpen, 1);
						position--;
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts a Java field declaration into VB field or property text. When prescan is true it
	/// only registers the fields and their getter-based property names in Symbols.Current. The main
	/// pass writes the final line and, for a getter/setter pair, may replace the field with an
	/// auto-property.
	/// </summary>
	public static void ConvertFieldDeclaration(ref string line, string typeName, bool prescan, List<MemberSymbol> baseFields, List<string> typeLines, string propertyOwner, out bool declarationFlag, Dictionary<string, string> firstReplacements, Dictionary<string, string> secondReplacements)
	{
		// Fields with no access modifier get Friend, which matches Java's package-private access.
		// This is done first so that the Public test below sees the VB keyword.
		ConvertAccessModifiers(ref line, true);
		bool isPublic = CodeText.IndexOfWord(line, VbKeywords.Public + " ", 0, true) > -1;
		// Inside a restricted outer type, Public is dropped (during the prescan) or changed to
		// Friend (in the main pass). Lines carrying the public marker and members of anonymous
		// types are left alone.
		if (isPublic && Options.Conversion.FriendInRestrictedTypes && TypeContext.Current.RestrictedOuterType.Length > 0 && CodeText.IndexOfWord(line, Markers.PublicMarker, 0, true) == -1 && Ordinal.IndexOf(typeName, NameMarkers.Anonymous) == -1)
		{
			if (prescan)
			{
				line = CodeText.ReplaceWord(line, VbKeywords.Public + " ", "", false, true);
			}
			else
			{
				line = CodeText.ReplaceWord(line, VbKeywords.Public, VbKeywords.Friend, false, true);
			}
		}
		bool isStatic = CodeText.IndexOfWord(line, JavaKeywords.Static, 0, true) > -1;
		bool isFinal = CodeText.IndexOfWord(line, JavaKeywords.Final, 0, true) > -1;
		// A static final field with an initializer becomes Const, except when its type is
		// System.Nullable. A static final field with no initializer stays Shared ReadOnly.
		bool isConstant = isStatic & isFinal && line.IndexOf('=') > -1 && Ordinal.IndexOf(line, "System.Nullable") == -1;
		if (isStatic & isFinal)
		{
			// "final static" is put into the order "static final" first, so that the Const
			// replacement on the next step matches either order.
			line = CodeText.ReplaceWord(line, JavaKeywords.Final + " " + JavaKeywords.Static, JavaKeywords.Static + " " + JavaKeywords.Final, false, true);
		}
		if (isConstant)
		{
			line = CodeText.ReplaceWord(line, JavaKeywords.Static + " " + JavaKeywords.Final, VbKeywords.Const, false, true);
		}
		else
		{
			// Fields that are not constants get the modifiers mapped one by one: static becomes
			// Shared and final becomes ReadOnly.
			if (isStatic)
			{
				line = CodeText.ReplaceWord(line, JavaKeywords.Static, VbKeywords.Shared, false, true);
			}
			if (isFinal)
			{
				line = CodeText.ReplaceWord(line, JavaKeywords.Final, VbKeywords.ReadOnly, false, true);
			}
		}
		string modifiers, vbType, arraySuffix;
		List<string> names;
		bool hasInitializers;
		List<string> initializers;
		string genericSuffix;
		List<string> nameArraySuffixes;
		bool hasNameArraySuffixes;
		string javaType;
		bool isVar;
		// TryParse breaks the declaration into its modifiers, type, names and per-name
		// initializers and array suffixes. When it fails, the line keeps only the modifier
		// rewrites made above.
		if (Declarations.TryParse(line, true, out modifiers, out vbType, out arraySuffix, out names, out hasInitializers, out initializers, out genericSuffix, out declarationFlag, out nameArraySuffixes, out hasNameArraySuffixes, out javaType, out isVar))
		{
			// When several names carry their own array suffixes, for example "int a[], b;", each
			// name becomes a separate VB statement instead of sharing one As clause.
			bool separateDeclarations = hasNameArraySuffixes && names.Count > 1;
			// The line is cut back to its indentation and then rebuilt name by name from the
			// parsed parts.
			line = CodeText.Indentation(line);
			for (int index = 0; index < names.Count; index++)
			{
				// isConst is copied for each name because a single name can be downgraded from
				// Const to Shared ReadOnly without affecting the others.
				bool isConst = isConstant;
				string nameArraySuffix;
				if (hasNameArraySuffixes)
				{
					nameArraySuffix = nameArraySuffixes[index];
				}
				else
				{
					nameArraySuffix = arraySuffix;
				}
				string propertyName;
				bool hasSetter;
				string propertyAccess;
				bool isOverridable;
				// The modifiers are written once for the first name. With separate declarations
				// they are written again for every name, after a " : " statement separator.
				if (index == 0 | separateDeclarations)
				{
					string initializer = initializers[index];
					// The array initializer helper may change the type, the generic suffix and the
					// initializer text together. The adjusted initializer is stored back for use
					// below.
					TypeConversion.AdjustArrayInitializer(ref vbType, ref genericSuffix, ref initializer);
					initializers[index] = initializer;
					bool hidesBaseField = false;
					// Shadows is worked out only in the main pass, for a name that matches a
					// non-private field of a base type.
					if (baseFields != null && !prescan)
					{
						foreach (MemberSymbol baseField in baseFields)
						{
							if (!baseField.IsPrivate && baseField.Name == names[index])
							{
								hidesBaseField = true;
							}
						}
					}
					// For a Const, Shadows is placed in front of Const. For other fields it is
					// appended after the modifiers.
					if (hidesBaseField)
					{
						if (isConst)
						{
							modifiers = CodeText.ReplaceWord(modifiers, VbKeywords.Const, VbKeywords.Shadows + " " + VbKeywords.Const, false, true);
						}
						else
						{
							modifiers = modifiers + " " + VbKeywords.Shadows;
						}
					}
					line = line + (index == 0 ? "" : " : ") + modifiers;
					// Const is kept only when there is no array suffix, the value is a constant
					// expression, and the value is not inferred to be a structure type. Otherwise
					// the field becomes Shared ReadOnly.
					if (isConst)
					{
						int equalsIndex = initializer.IndexOf('=');
						if (equalsIndex > -1)
						{
							string value = initializer.Substring(equalsIndex + 1).Trim();
							if (nameArraySuffix.Length > 0 || !Expressions.IsConstantExpression(value))
							{
								line = CodeText.ReplaceWord(line, VbKeywords.Const, VbKeywords.Shared + " " + VbKeywords.ReadOnly, false, true);
								isConst = false;
							}
							else
							{
								string valueType, valueGeneric, valueArray;
								if (TypeInference.TryInfer(value, out valueType, out valueGeneric, out valueArray, false, false) && valueGeneric.Length == 0 && valueArray.Length == 0 && Symbols.Current.IsStructureType(valueType))
								{
									line = CodeText.ReplaceWord(line, VbKeywords.Const, VbKeywords.Shared + " " + VbKeywords.ReadOnly, false, true);
									isConst = false;
								}
							}
						}
					}
				}
				// The names get their own As clause when there are initializers or a generic
				// suffix, or when the names are separate declarations. Otherwise only the names
				// are written here, and a single shared As clause is added after the loop.
				if ((hasInitializers || genericSuffix.Length > 0) | separateDeclarations)
				{
					if (initializers[index].Length > 0)
					{
						// ArraySuffixOnType decides where the array suffix goes: on the type ("a
						// As Integer()") or on the name ("a() As Integer").
						if (Options.Vb.ArraySuffixOnType)
						{
							line = line + " " + names[index] + " " + VbKeywords.As + " " + vbType + genericSuffix + nameArraySuffix + initializers[index];
						}
						else
						{
							line = line + " " + names[index] + nameArraySuffix + " " + VbKeywords.As + " " + vbType + genericSuffix + initializers[index];
						}
					}
					else if (Options.Vb.ArraySuffixOnType)
					{
						line = line + " " + names[index] + " " + VbKeywords.As + " " + vbType + genericSuffix + nameArraySuffix;
					}
					else
					{
						line = line + " " + names[index] + nameArraySuffix + " " + VbKeywords.As + " " + vbType + genericSuffix;
					}
				}
				else
				{
					line = line + " " + names[index];
					if (!Options.Vb.ArraySuffixOnType)
					{
						line = line + nameArraySuffix;
					}
				}
				// Names that share one statement are separated by commas. The last name has no
				// comma after it.
				if (index < names.Count - 1 && !separateDeclarations)
				{
					line = line + ",";
				}
				propertyName = "";
				hasSetter = false;
				propertyAccess = "";
				isOverridable = false;
				// A public field declared alone can become a property when the type contains a
				// getter of the form "return name;" whose body is a single line.
				if (Options.Conversion.GettersToProperties && CodeText.IndexOfWord(line, VbKeywords.Public + " ", 0, true) > -1 && initializers.Count == 1)
				{
					string propertySuffix = "";
					string candidateName = "";
					// The getter is found by its shape. A "return name" line must have a '}' on
					// the next code line and a '{' on the previous one. The code line before that
					// '{' is the header.
					for (int lineIndex = 0; lineIndex < typeLines.Count; lineIndex++)
					{
						if (Ordinal.IndexOf(typeLines[lineIndex], names[index]) > -1 && typeLines[lineIndex].Trim().TrimEnd(new char[] {';', ' '}) == JavaKeywords.Return + " " + names[index])
						{
							int closeIndex = Expressions.NextCodeLine(typeLines, lineIndex + 1);
							if (closeIndex > -1 && CodeText.StartsWithAt(typeLines[closeIndex], 0, '}', true))
							{
								int openIndex = Expressions.PreviousCodeLine(typeLines, lineIndex - 1);
								if (openIndex > -1 && CodeText.StartsWithAt(typeLines[openIndex], 0, '{', true))
								{
									int headerIndex = Expressions.PreviousCodeLine(typeLines, openIndex - 1);
									if (headerIndex > -1)
									{
										bool isBooleanGetter = false;
										string header = typeLines[headerIndex];
										// The same name replacements that were applied to the
										// declaration are applied to the header, so that its type
										// text can be compared with javaType.
										if (firstReplacements != null)
										{
											Symbols.Current.ApplyReplacements(ref header, firstReplacements);
										}
										if (secondReplacements != null)
										{
											Symbols.Current.ApplyReplacements(ref header, secondReplacements);
										}
										if (!prescan)
										{
											// the main pass's declaration has had its type names converted (TypeReplacements.ReplaceTypes): the header's are too
											TypeReplacements.ReplaceTypes(ref header, false);
										}
										// The header must contain "<type> get", or, when
										// IsGettersToProperties is on, "<type> is". The is form
										// marks a Boolean-style accessor.
										int getterIndex = Ordinal.IndexOf(header, javaType + " get");
										if (getterIndex == -1 && Options.Conversion.IsGettersToProperties)
										{
											isBooleanGetter = true;
											getterIndex = Ordinal.IndexOf(header, javaType + " is");
										}
										// The header must end with "()", so accessors that take
										// parameters are never turned into properties.
										if (getterIndex > -1 && Ordinal.EndsWith(header.TrimEnd(), "()"))
										{
											// Worked example: for javaType "int" and the header
											// "public int getCount()", getterName is "getCount"
											// and propertySuffix is "Count".
											int nameStart = getterIndex + javaType.Length;
											int parenIndex = header.IndexOf('(', nameStart);
											string getterName = header.Substring(nameStart, parenIndex - nameStart).Trim();
											string getterPrefix = isBooleanGetter ? "is" : "get";
											if (getterName.Length <= getterPrefix.Length)
											{
												break;
											}
											propertySuffix = getterName.Substring(getterPrefix.Length);
											// The suffix must begin with an uppercase letter. This
											// rejects names such as "getaway", where "get" is not
											// a prefix.
											if (!char.IsUpper(propertySuffix[0]))
											{
												break;
											}
											// Each break below leaves the whole typeLines scan, so
											// the first matching getter decides the result.
											propertyAccess = CombineAccess(header, propertyAccess);
											candidateName = TypeConversion.PropertyNameFromAccessor(getterName, isBooleanGetter ? AccessorPrefix.Is : AccessorPrefix.Get);
											// The property is Overridable when the getter is not
											// final, the same way Java methods are virtual unless
											// declared final.
											isOverridable = CodeText.IndexOfWord(header, JavaKeywords.Final, 0, true) == -1;
											// During the prescan the candidate name is only
											// recorded. It is registered with its owner in the
											// main pass.
											if (prescan)
											{
												break;
											}
											TypeConversion.RegisterProperty(candidateName, propertyOwner);
											break;
										}
									}
								}
							}
						}
					}
					// The setter search uses the same suffix. For example "Count" looks for "void
					// setCount" and expects a body that is a single "count = ..." line followed by
					// '}'.
					if (candidateName.Length > 0)
					{
						bool setterFound = false;
						bool setterIsSimple = true;
						for (int lineIndex = 0; lineIndex < typeLines.Count; lineIndex++)
						{
							if (Ordinal.IndexOf(typeLines[lineIndex], "void set" + propertySuffix) > -1)
							{
								setterFound = true;
								int openIndex = Expressions.NextCodeLine(typeLines, lineIndex + 1);
								if (openIndex > -1 && CodeText.StartsWithAt(typeLines[openIndex], 0, '{', true))
								{
									int bodyIndex = Expressions.NextCodeLine(typeLines, openIndex + 1);
									if (bodyIndex > -1)
									{
										if (CodeText.StartsWithAt(typeLines[bodyIndex], 0, names[index] + " =", true, true, true) || CodeText.StartsWithAt(typeLines[bodyIndex], 0, names[index] + "=", true, true, true))
										{
											int closeIndex = Expressions.NextCodeLine(typeLines, bodyIndex + 1);
											if (closeIndex > -1 && CodeText.StartsWithAt(typeLines[closeIndex], 0, '}', true))
											{
												hasSetter = true;
												propertyAccess = CombineAccess(typeLines[lineIndex], propertyAccess);
												// When the getter already made the property
												// Overridable, that result stands. Otherwise the
												// property is Overridable only if the setter is not
												// final.
												if (isOverridable)
												{
													break;
												}
												isOverridable = CodeText.IndexOfWord(typeLines[lineIndex], JavaKeywords.Final, 0, true) == -1;
												break;
											}
										}
									}
								}
								// A setter with any other shape makes the field stay a field,
								// because turning it into an auto-property would lose that
								// setter's body.
								setterIsSimple = false;
								break;
							}
						}
						// With no setter the result is a ReadOnly property. With a simple setter
						// it is a read-write property.
						if (!setterFound || setterFound & setterIsSimple)
						{
							propertyName = candidateName;
						}
					}
				}
				// The prescan records the access both after and before the restricted-type
				// rewrite. stillPublic reflects the current line, and isPublic reflects the Java
				// declaration.
				if (prescan)
				{
					bool stillPublic = CodeText.IndexOfWord(line, VbKeywords.Public + " ", 0, true) > -1;
					Symbols.Current.RegisterField(names[index], stillPublic, isPublic, typeName, vbType, isConst, isStatic, genericSuffix, nameArraySuffix, javaType, propertyName);
					if (isStatic)
					{
						// Static fields are also recorded in the field usage tracker, with a flag
						// that says whether they are arrays.
						FieldUsageTracker fieldUsage = Symbols.Current.FieldUsage;
						if (fieldUsage != null)
						{
							fieldUsage.Add(names[index], nameArraySuffix.Length > 0, CodeOrigin.UserCode);
						}
					}
				}
				else
				{
					// A property line replaces the whole declaration, and the method returns at
					// once. For example, a read-only overridable property gives "Public ReadOnly
					// Overridable Property Count As <type>", followed by any initializer.
					if (propertyName.Length > 0)
					{
						line = CodeText.Indentation(line) + propertyAccess + " " + (hasSetter ? "" : "ReadOnly ") + (isOverridable ? VbKeywords.Overridable + " " : "") + "Property " + propertyName + " " + VbKeywords.As + " " + vbType + genericSuffix + nameArraySuffix;
						if (initializers[index].Length > 0)
						{
							line = line + " " + initializers[index].TrimStart();
						}
						return;
					}
					string memberType;
					MemberKind memberKind;
					// The member kind that was recorded for this name is written back through
					// SetMemberKind. Names that were never recorded, or whose kind is None, are
					// skipped.
					if (Symbols.Current.TryGetMember(names[index], out memberType, out memberKind) && memberKind != MemberKind.None)
					{
						Symbols.Current.SetMemberKind(names[index], false, memberKind);
					}
				}
			}
			// Declarations that share one As clause get it here, after all the names. For example,
			// "private int a, b;" becomes "Private a, b As <VB int>", with the array suffix after
			// the type when ArraySuffixOnType is set.
			if (!hasInitializers && genericSuffix.Length <= 0 && !separateDeclarations)
			{
				line = line + " " + VbKeywords.As + " " + vbType;
				if (Options.Vb.ArraySuffixOnType)
				{
					line = line + arraySuffix;
				}
			}
		}
	}

	/// <summary>
	/// Returns the text inside a lambda's parentheses. Untyped parameters such as "x, y" are
	/// returned unchanged. Typed parameters go through ConvertParameterList with ByVal removed.
	/// </summary>
	private static string ConvertLambdaParameters(string line, int parenIndex, JavaToVBConverter.ConversionPasses.ConversionState state, bool useDepth)
	{
		string parameters = Brackets.InnerText(line, parenIndex);
		int count;
		string result;
		if (parameters.Length > 0)
		{
			bool untyped = false;
			foreach (string parameter in CodeText.SplitTopLevel(parameters, ',', false))
			{
				// A parameter with no space in it has no type, so the whole list is returned as
				// written.
				if (!parameter.Trim().Contains(" "))
				{
					untyped = true;
					break;
				}
			}
			if (untyped)
			{
				result = parameters;
			}
			else
			{
				string typeParameters;
				// With useDepth, the parameters are registered one block deeper than the current
				// block stack, which is the scope of the lambda body. Otherwise the depth passed
				// is -1.
				result = ConvertParameterList(parameters, true, out count, "", false, out typeParameters, null, false, true, useDepth ? state.Blocks.Count + 1 : -1);
				result = CodeText.ReplaceWord(result, VbKeywords.ByVal + " ", "", true, true);
			}
		}
		else
		{
			result = "";
		}
		return result;
	}

	/// <summary>
	/// Converts a Java parameter list into VB parameters, for example "int a, String... rest" →
	/// "ByVal a As &lt;int&gt;, ParamArray ByVal rest As &lt;String&gt;()". Wildcard generics
	/// become new method type parameters (T1, T2 and so on), returned in typeParameters. When
	/// signatureParts is given, it also collects the Java signature used for interface matching.
	/// </summary>
	public static string ConvertParameterList(string parameterList, bool registerVariables, out int count, string methodName, bool isFunction, out string typeParameters, List<string> signatureParts, bool isConstructor, bool useDepth, int depth)
	{
		string result = "";
		string[] parameters = CodeText.SplitTopLevel(parameterList, ',', false);
		count = parameters.Length;
		typeParameters = "";
		int wildcardCount = 0;
		for (int index = 0; index < count; index++)
		{
			string parameter = parameters[index].Trim();
			string name, type, arraySuffix, genericSuffix, javaType;
			bool isVarArgs, isFinal;
			Modifiers.ParseParameter(ref parameter, out name, out type, out arraySuffix, out genericSuffix, out javaType, out isVarArgs, out isFinal);
			// Java final parameters have no VB counterpart, so only a warning is added.
			if (isFinal)
			{
				Warnings.Add(WarningKind.FinalParameter);
			}
			string passing;
			if (Options.Vb.OmitByVal)
			{
				passing = "";
			}
			else
			{
				passing = VbKeywords.ByVal;
			}
			// A varargs parameter becomes ParamArray, placed in front of ByVal when ByVal is not
			// omitted.
			if (isVarArgs)
			{
				if (passing.Length > 0)
				{
					passing = VbKeywords.ParamArray + " " + passing;
				}
				else
				{
					passing = VbKeywords.ParamArray;
				}
			}
			// Each signature part is the Java type plus its array suffix, with a backtick added
			// when the type is generic. ConvertMethodHeader compares these parts with the
			// interface method signatures.
			if (signatureParts != null)
			{
				signatureParts.Add(javaType + arraySuffix + (genericSuffix.Length > 0 ? "`" : ""));
			}
			string converted;
			// The wildcard marker is the text that ConvertGenerics writes in place of "?".
			if (genericSuffix.Length > 0 && genericSuffix.Contains("JavaToDotNetGenericWildcard"))
			{
				// In a constructor the "As" bound after a wildcard is dropped with a warning,
				// because the wildcard cannot become a constructor type parameter.
				if (isConstructor && Ordinal.IndexOf(genericSuffix, "JavaToDotNetGenericWildcard As ") > -1)
				{
					Warnings.Add(WarningKind.WildcardGenericsInConstructorParametersSimplified);
					genericSuffix = genericSuffix.Replace("JavaToDotNetGenericWildcard As ", "");
				}
				string typeArguments = "";
				string rebuiltSuffix = "";
				int copiedIndex = 0;
				int wildcardIndex = -1;
				// Worked example: for "(Of JavaToDotNetGenericWildcard As Number)", wildcardCount
				// becomes 1, declaration is "T1 As Number", typeParameters is "T1 As Number", and
				// the suffix is rebuilt as "(Of T1)".
				while ((wildcardIndex = Ordinal.IndexOf(genericSuffix, "JavaToDotNetGenericWildcard", wildcardIndex + 1)) > -1)
				{
					wildcardCount++;
					// wildcardCount is shared across every parameter in the list, so a second
					// wildcard anywhere in the list becomes T2 rather than another T1.
					string typeParameter = "T" + wildcardCount.ToString();
					TypeContext.Current.AddGenericParameter(typeParameter);
					string declaration = typeParameter;
					int asIndex = CodeText.IndexOfWord(genericSuffix, VbKeywords.As, wildcardIndex, true);
					// A bound exists only when "As" comes right after the marker and one space.
					if (asIndex == wildcardIndex + "JavaToDotNetGenericWildcard ".Length)
					{
						string constraint;
						string rest = genericSuffix.Substring(asIndex);
						int constraintEnd = 0;
						int nesting = 0;
						// The bound runs up to the first ',' or ')' at nesting level zero. '(' and
						// '{' nesting is tracked, so a bound such as "As {A, B}" or "As List(Of
						// X)" is read whole.
						while (constraintEnd < rest.Length && (nesting > 0 || (rest[constraintEnd] != ',' && rest[constraintEnd] != ')')))
						{
							if (rest[constraintEnd] == '(' || rest[constraintEnd] == '{')
							{
								nesting++;
							}
							else if (rest[constraintEnd] == ')' || rest[constraintEnd] == '}')
							{
								nesting--;
							}
							constraintEnd++;
						}
						constraint = rest.Substring(0, constraintEnd).TrimEnd();
						declaration = declaration + " " + constraint;
					}
					// Constructors cannot declare their own type parameters, so the wildcard is
					// only reported with a warning. The argument is still replaced by its Tn name
					// in the suffix.
					if (isConstructor)
					{
						Warnings.Add(WarningKind.WildcardGenericsInConstructorParameters);
					}
					else if (typeParameters.Length == 0)
					{
						typeParameters = declaration;
					}
					else
					{
						typeParameters = typeParameters + ", " + declaration;
					}
					if (typeArguments.Length > 0)
					{
						typeArguments += ", ";
					}
					typeArguments += typeParameter;
					// copiedIndex skips the marker and its bound. The bound's length is
					// declaration.Length - typeParameter.Length, so in the example it skips " As
					// Number" and stops at the closing ")".
					if (wildcardIndex >= copiedIndex)
					{
						rebuiltSuffix += genericSuffix.Substring(copiedIndex, wildcardIndex - copiedIndex) + typeParameter;
						copiedIndex = wildcardIndex + "JavaToDotNetGenericWildcard".Length + declaration.Length - typeParameter.Length;
					}
				}
				if (typeArguments.Length > 0)
				{
					genericSuffix = rebuiltSuffix + genericSuffix.Substring(copiedIndex);
				}
			}
			// ArraySuffixOnType decides whether the array suffix follows the type or the parameter
			// name.
			if (Options.Vb.ArraySuffixOnType)
			{
				converted = (passing.Length > 0 ? passing + " " : "") + name + " " + VbKeywords.As + " " + type + genericSuffix + arraySuffix;
			}
			else
			{
				converted = (passing.Length > 0 ? passing + " " : "") + name + arraySuffix + " " + VbKeywords.As + " " + type + genericSuffix;
			}
			// A registered parameter may come back from the symbol table with a new name. That new
			// name then replaces the original in the converted text.
			if (registerVariables)
			{
				VariableInfo variable = Symbols.Current.AddVariable(name, true, type, useDepth ? depth : 0, false, genericSuffix, arraySuffix, methodName, isFunction, javaType);
				if (variable != null && variable.RenamedName.Length > 0)
				{
					converted = CodeText.ReplaceWord(converted, name, variable.RenamedName, false, true);
				}
			}
			if (index == 0)
			{
				result = converted;
			}
			else
			{
				result = result + ", " + converted;
			}
		}
		return result;
	}

	/// <summary>
	/// Combines the access of a getter or setter header with the access found so far, to get the
	/// property's access. Worked example: a public getter gives "Public", and a protected setter
	/// then gives "Protected Friend". Private wins whenever either accessor is private.
	/// </summary>
	private static string CombineAccess(string javaLine, string currentAccess)
	{
		if (currentAccess == VbKeywords.Private)
		{
			return currentAccess;
		}
		string access = Modifiers.AccessModifierOf(javaLine);
		// Java with no access modifier means package access, which is returned as Friend.
		if (access.Length == 0)
		{
			return VbKeywords.Friend;
		}
		if (access == JavaKeywords.Private)
		{
			return VbKeywords.Private;
		}
		// Once the access is Protected Friend, it is not changed back to Public. Once it is
		// Friend, a public accessor does not widen it.
		if (currentAccess != VbKeywords.Protected + " " + VbKeywords.Friend)
		{
			if (access == JavaKeywords.Protected)
			{
				return VbKeywords.Protected + " " + VbKeywords.Friend;
			}
			if (currentAccess != VbKeywords.Friend && access == JavaKeywords.Public)
			{
				return VbKeywords.Public;
			}
		}
		return currentAccess;
	}

	/// <summary>
	/// Converts a Java local variable declaration into Dim or Const, registering each name at the
	/// current block depth. When a name is declared without an initializer, or with " = Nothing",
	/// the next assignment to it in the following lines may be adjusted to match the array
	/// initializer rules.
	/// </summary>
	public static void ConvertLocalDeclaration(ref string line, JavaToVBConverter.ConversionPasses.ConversionState state, List<string> lines, ref int lineIndex)
	{
		bool isConstant;
		string modifiers, vbType, arraySuffix;
		List<string> names;
		bool hasInitializers;
		List<string> initializers;
		string genericSuffix;
		bool declarationFlag;
		List<string> nameArraySuffixes;
		bool hasNameArraySuffixes;
		string javaType;
		bool isVar;
		if (CodeText.IndexOfWord(line, JavaKeywords.Final, 0, true) > -1)
		{
			isConstant = true;
			bool structureValue = false;
			// A final local becomes Const only when its single initializer is a constant
			// expression that is not inferred to be a structure type. When the text after the
			// first '=' splits into several top-level parts, that check is skipped and the local
			// stays marked constant.
			int equalsIndex = CodeText.IndexOfCode(line, '=', 0);
			if (equalsIndex > -1)
			{
				string value = line.Substring(equalsIndex + 1).Trim().TrimEnd(new char[] {';', ' '});
				if (CodeText.SplitTopLevel(value, ',', false).Length == 1)
				{
					if (!Expressions.IsConstantExpression(value))
					{
						isConstant = false;
					}
					else
					{
						string valueType, valueGeneric, valueArray;
						if (TypeInference.TryInfer(value, out valueType, out valueGeneric, out valueArray, false, false) && valueGeneric.Length == 0 && valueArray.Length == 0 && Symbols.Current.IsStructureType(valueType))
						{
							isConstant = false;
							structureValue = true;
						}
					}
				}
			}
			else
			{
				// A final local with no initializer cannot be a VB Const, so it is declared with
				// Dim.
				isConstant = false;
			}
			// When final is dropped, a warning is added, except for structure values. Those are
			// rejected only because Const cannot hold them.
			if (!isConstant)
			{
				line = CodeText.ReplaceWord(line, JavaKeywords.Final + " ", "", false, true);
				if (!structureValue)
				{
					Warnings.Add(WarningKind.OriginalVariableMarkedFinal);
				}
			}
		}
		else
		{
			isConstant = false;
		}
		if (isConstant)
		{
			line = CodeText.ReplaceWord(line, JavaKeywords.Final, VbKeywords.Const, false, true);
		}
		if (Declarations.TryParse(line, false, out modifiers, out vbType, out arraySuffix, out names, out hasInitializers, out initializers, out genericSuffix, out declarationFlag, out nameArraySuffixes, out hasNameArraySuffixes, out javaType, out isVar))
		{
			bool separateDeclarations = hasNameArraySuffixes && names.Count > 1;
			line = CodeText.Indentation(line);
			for (int index = 0; index < names.Count; index++)
			{
				string nameArraySuffix;
				if (hasNameArraySuffixes)
				{
					nameArraySuffix = nameArraySuffixes[index];
				}
				else
				{
					nameArraySuffix = arraySuffix;
				}
				// With NullableValueTypes on, a System.Nullable local cannot be Const, so the
				// keyword goes back to Dim.
				if (isConstant && Options.Conversion.NullableValueTypes && javaType == "System.Nullable")
				{
					line = CodeText.ReplaceWord(line, VbKeywords.Const, VbKeywords.Dim, false, true);
					isConstant = false;
				}
				if (index == 0 | separateDeclarations)
				{
					string initializer = initializers[index];
					string nothingInitializer = " = Nothing";
					// A missing initializer, or " = Nothing", sends the search forward for the
					// next line that starts with "name=" or "name =". That later assignment is
					// then treated as the value for the array initializer rules.
					bool isNothing = initializer == nothingInitializer;
					int assignmentIndex = -1;
					string value;
					if (initializer.Length > 0 && !isNothing)
					{
						value = initializer;
					}
					else
					{
						string[] assignmentStarts = new string[] {names[index] + "=", names[index] + " ="};
						if (Lines.FindStartingWith(lines, assignmentStarts, lineIndex + 1, false, true, out assignmentIndex, false))
						{
							int equalsIndex = lines[assignmentIndex].IndexOf('=');
							value = lines[assignmentIndex].Substring(equalsIndex).TrimEnd();
						}
						else if (isNothing)
						{
							value = nothingInitializer;
						}
						else
						{
							value = "";
						}
					}
					// The initializer adjustment may change the type and generic suffix as well as
					// the value, so it runs before the type text is written.
					TypeConversion.AdjustArrayInitializer(ref vbType, ref genericSuffix, ref value);
					// A value taken from a later assignment is written back into that later line,
					// from its '=' onward. The declaration keeps its own initializer.
					if (assignmentIndex > -1)
					{
						int equalsIndex = lines[assignmentIndex].IndexOf('=');
						lines[assignmentIndex] = lines[assignmentIndex].Substring(0, equalsIndex) + value;
					}
					else
					{
						initializer = value;
					}
					initializers[index] = initializer;
					// Modifiers that begin with Const stand on their own. Any other modifiers get
					// Dim in front of them. With no modifiers, the declaration is just Dim.
					if (modifiers.Length > 0)
					{
						if (CodeText.StartsWithAt(modifiers, 0, VbKeywords.Const, false, false, true))
						{
							line = line + (index == 0 ? "" : " : ") + modifiers;
						}
						else
						{
							line = line + (index == 0 ? "" : " : ") + VbKeywords.Dim + " " + modifiers;
						}
					}
					else
					{
						line = line + (index == 0 ? "" : " : ") + VbKeywords.Dim;
					}
				}
				if ((hasInitializers || genericSuffix.Length > 0) | separateDeclarations)
				{
					// A var declaration gets no As clause, which leaves the type to VB's type
					// inference.
					if (isVar)
					{
						line = line + " " + names[index];
					}
					else if (Options.Vb.ArraySuffixOnType)
					{
						line = line + " " + names[index] + " " + VbKeywords.As + " " + vbType + genericSuffix + nameArraySuffix;
					}
					else
					{
						line = line + " " + names[index] + nameArraySuffix + " " + VbKeywords.As + " " + vbType + genericSuffix;
					}
					if (initializers[index].Length > 0)
					{
						line = line + initializers[index];
					}
				}
				else
				{
					line = line + " " + names[index];
					if (!Options.Vb.ArraySuffixOnType)
					{
						line = line + nameArraySuffix;
					}
				}
				if (index < names.Count - 1 && !separateDeclarations)
				{
					line = line + ",";
				}
				// Each name is registered at state.Blocks.Count, the current nesting depth. It
				// counts as belonging to a function when the method has a return type name.
				Symbols.Current.AddVariable(names[index], false, vbType, state.Blocks.Count, isConstant, genericSuffix, nameArraySuffix, state.MethodName, state.ReturnTypeName.Length > 0, javaType);
			}
			// Names without initializers or generics share one As clause, added after the whole
			// name list.
			if (!hasInitializers && genericSuffix.Length <= 0 && !separateDeclarations)
			{
				line = line + " " + VbKeywords.As + " " + vbType;
				if (Options.Vb.ArraySuffixOnType)
				{
					line = line + arraySuffix;
				}
			}
		}
	}

	/// <summary>
	/// Maps Java access keywords to VB ones: private → Private, protected → Protected Friend (Java
	/// protected also grants package access), public → Public. With addFriend, a line with no
	/// access modifier gets Friend.
	/// </summary>
	public static void ConvertAccessModifiers(ref string line, bool addFriend)
	{
		if (!Modifiers.HasAccessModifier(line))
		{
			if (addFriend)
			{
				line = CodeText.Indentation(line) + VbKeywords.Friend + " " + line.Trim();
			}
		}
		else
		{
			line = CodeText.ReplaceWord(line, JavaKeywords.Private, VbKeywords.Private, false, true);
			line = CodeText.ReplaceWord(line, JavaKeywords.Protected, VbKeywords.Protected + " " + VbKeywords.Friend, false, true);
			line = CodeText.ReplaceWord(line, JavaKeywords.Public, VbKeywords.Public, false, true);
		}
	}

	/// <summary>
	/// Converts a Java method or constructor header into a VB Sub or Function line. The outputs
	/// report the block kind, return type, name, parameter count and whether the method was
	/// synchronized. Method type parameters and wildcard parameters are merged into one "(Of ...)"
	/// list after the name. Overrides and an Implements clause are added when they apply.
	/// </summary>
	public static void ConvertMethodHeader(ref string line, out BlockKind blockKind, string typeName, bool isInterface, out string returnType, List<string> implementedInterfaces, bool registerParameters, out string methodName, bool isOverride, out bool isSynchronized, out int parameterCount, out ReturnTypeInfo returnTypeInfo)
	{
		methodName = "";
		returnType = "";
		blockKind = BlockKind.SubBlock;
		parameterCount = 0;
		returnTypeInfo = null;
		bool isConstructor = false;
		List<string> signatureParts = new List<string>();
		// strictfp has no VB meaning, so it is removed with a warning.
		if (CodeText.IndexOfWord(line, "strictfp ", 0, true) > -1)
		{
			line = CodeText.ReplaceWord(line, "strictfp ", "", false, true);
			Warnings.Add(WarningKind.Strictfp);
		}
		// synchronized is removed and reported through isSynchronized, so the caller can handle
		// the body.
		if (CodeText.IndexOfWord(line, "synchronized", 0, true) > -1)
		{
			line = CodeText.ReplaceWord(line, "synchronized ", "", false, true);
			isSynchronized = true;
		}
		else
		{
			isSynchronized = false;
		}
		// Everything from "throws" onward is cut off, because VB methods do not declare checked
		// exceptions.
		int throwsIndex = CodeText.IndexOfCode(line, JavaKeywords.Throws, 0, false, true);
		if (throwsIndex > -1)
		{
			line = line.Substring(0, throwsIndex).TrimEnd();
			Warnings.Add(WarningKind.MethodThrowsClause);
		}
		// A static void main outside an interface is renamed Main, the entry point name used in
		// VB.
		if (!isInterface && CodeText.IndexOfCode(line, JavaKeywords.Static + " " + JavaKeywords.Void + " main", 0, false, true) > -1)
		{
			line = CodeText.ReplaceWord(line, "main", "Main", false, true);
		}
		string javaReturnType = "";
		// A "(Of" after the parameter list belongs to a parameter type, so it is not treated as a
		// method type parameter list.
		int parameterListIndex = Declarations.IndexOfParameterList(line);
		int genericIndex = CodeText.IndexOfCode(line, "(Of", 0, false, true);
		if (parameterListIndex > -1 && genericIndex > parameterListIndex)
		{
			genericIndex = -1;
		}
		string typeParameters, returnGeneric, indentation;
		if (genericIndex > -1)
		{
			// When the "(Of" that was found lies inside round brackets, the search steps back to
			// earlier "(Of" occurrences until one is outside them, or none remain.
			while (Brackets.IsWithin(line, genericIndex, BracketKind.Round))
			{
				int previousIndex = CodeText.LastIndexOfWord(line, "(Of", genericIndex, true);
				if (previousIndex <= -1)
				{
					break;
				}
				genericIndex = previousIndex;
			}
		}
		typeParameters = "";
		if (genericIndex > -1)
		{
			int genericEnd = Brackets.MatchingClose(line, genericIndex);
			// The "(Of ...)" is the method's own type parameter list only when just modifiers come
			// before it, as in "public (Of T) T foo()". It is moved out of the header and added
			// back after the method name.
			if (Modifiers.ContainsOnlyModifiers(line.Substring(0, genericIndex).Trim()))
			{
				typeParameters = line.Substring(genericIndex, 1 + genericEnd - genericIndex);
				// the method's own type parameters, for the renaming rules (AddGenericParameter's renaming of one named like the
				// class's would reach the body only, not this header)
				foreach (string typeParameter in GenericParameters.ParseArguments(typeParameters))
				{
					TypeContext.Current.MethodTypeParameters.Add(Identifiers.IdentifierAt(typeParameter, 0));
				}
				// When the list is cut out, one of the two spaces around it is dropped, and a
				// space is put back when the text before it would otherwise run into the next
				// word.
				if (genericEnd != line.Length - 1)
				{
					if (line[genericEnd + 1] == ' ')
					{
						if (genericIndex <= 0 || line[genericIndex - 1] != ' ')
						{
							line = line.Remove(genericEnd + 1, 1);
						}
					}
					line = line.Substring(0, genericIndex) + line.Substring(genericEnd + 1);
					if (genericIndex > 0 && line[genericIndex - 1] != ' ')
					{
						line = line.Insert(genericIndex, " ");
					}
				}
				else
				{
					line = line.Substring(0, genericIndex);
				}
				// The spaces are tidied and the parameter list is found again, because the header
				// has become shorter.
				CodeText.TidySpaces(ref line);
				parameterListIndex = Declarations.IndexOfParameterList(line);
			}
		}
		// abstract becomes MustOverride and static becomes Shared before access is worked out. The
		// Main and constructor checks below look for Shared.
		line = CodeText.ReplaceWord(line, JavaKeywords.Abstract, VbKeywords.MustOverride, false, true);
		line = CodeText.ReplaceWord(line, JavaKeywords.Static, VbKeywords.Shared, false, true);
		if (!isInterface)
		{
			bool addFriend;
			// No Friend is added to a shared void Main, or to a shared header where the type's own
			// name appears before the parameter list. Every other header without an access
			// modifier gets Friend.
			if (CodeText.IndexOfWord(line, "Main", 0, true) > -1 && CodeText.IndexOfWord(line, VbKeywords.Shared, 0, true) > -1 && CodeText.IndexOfWord(line, JavaKeywords.Void, 0, true) > -1)
			{
				addFriend = false;
			}
			else if (typeName.Length > 0)
			{
				int typeNameIndex = CodeText.IndexOfCode(line, typeName, 0, false, true);
				if (typeNameIndex > -1 && typeNameIndex < parameterListIndex)
				{
					if (CodeText.IndexOfWord(line, VbKeywords.Shared, 0, true) > -1)
					{
						addFriend = false;
					}
					else
					{
						addFriend = true;
					}
				}
				else
				{
					addFriend = true;
				}
			}
			else
			{
				addFriend = true;
			}
			ConvertAccessModifiers(ref line, addFriend);
			// Inside a restricted outer type, Public methods become Friend. Anonymous type members
			// are left alone.
			if (Options.Conversion.FriendInRestrictedTypes && TypeContext.Current.RestrictedOuterType.Length > 0 && Ordinal.IndexOf(typeName, NameMarkers.Anonymous) == -1)
			{
				line = CodeText.ReplaceWord(line, VbKeywords.Public, VbKeywords.Friend, false, true);
			}
		}
		// The next "(Of" before the parameter list is now the return type's generic part. It is
		// cut out into returnGeneric and added back after "As".
		genericIndex = CodeText.IndexOfCode(line, "(Of", 0, false, true);
		if (parameterListIndex > -1 && genericIndex > parameterListIndex)
		{
			genericIndex = -1;
		}
		returnGeneric = "";
		if (genericIndex > -1)
		{
			int genericEnd = Brackets.MatchingClose(line, genericIndex);
			// A member access after the generic part, as in "Map(Of K, V).Entry", keeps the whole
			// nested name in returnGeneric.
			if (CodeText.CharAfter(line, genericEnd + 1) == '.')
			{
				int dotIndex = line.IndexOf('.', genericEnd + 1);
				string member = Expressions.ExpressionAfter(line, dotIndex, ExpressionBoundary.UnaryOps);
				int memberEnd = dotIndex + member.Length + 1;
				returnGeneric = line.Substring(genericIndex, memberEnd - genericIndex);
				line = line.Substring(0, genericIndex) + line.Substring(memberEnd);
			}
			else
			{
				// A space is inserted after the generic part when none follows it, and
				// parameterListIndex is moved by one to match.
				if (genericEnd + 1 < line.Length && line[genericEnd + 1] != ' ')
				{
					line = line.Insert(genericEnd + 1, " ");
					if (parameterListIndex > -1)
					{
						parameterListIndex++;
					}
				}
				returnGeneric = line.Substring(genericIndex, 1 + genericEnd - genericIndex);
				line = line.Substring(0, genericIndex) + line.Substring(genericEnd + 1);
			}
		}
		indentation = CodeText.Indentation(line);
		// The parameter list is now the first '(' in the code, so the method name is the last word
		// before it.
		parameterListIndex = CodeText.IndexOfCode(line, '(', 0);
		if (parameterListIndex > -1)
		{
			string beforeParameters = line.Substring(0, parameterListIndex).Trim();
			methodName = Identifiers.LastWord(beforeParameters, -1);
			bool constructorOutsideClass = false;
			int wordCount = CodeText.SplitTopLevel(beforeParameters, ' ', false).Length;
			string beforeName, modifierText, parametersText, parameters;
			// With no enclosing type name, a header of one to three words may be a constructor
			// written outside its class. Such a header is reported with a warning and converted as
			// a constructor.
			if (typeName.Length == 0 && wordCount <= 3)
			{
				if (wordCount == 3)
				{
					// With three words, the constructor form is one whose header carries "Friend
					// Shared". That is reduced to Shared.
					if (CodeText.IndexOfWord(line, VbKeywords.Friend + " " + VbKeywords.Shared, 0, true) > -1)
					{
						constructorOutsideClass = true;
						line = CodeText.ReplaceWord(line, VbKeywords.Friend + " " + VbKeywords.Shared, VbKeywords.Shared, false, true);
						parameterListIndex = CodeText.IndexOfCode(line, '(', 0);
					}
				}
				else if (wordCount == 2)
				{
					int sharedIndex = CodeText.IndexOfWord(line, VbKeywords.Shared, 0, true);
					if (ExpressionRules.LooksLikeConstructor(line) || sharedIndex > -1 && sharedIndex < parameterListIndex)
					{
						constructorOutsideClass = true;
					}
				}
				else if (wordCount == 1)
				{
					constructorOutsideClass = true;
				}
				if (constructorOutsideClass)
				{
					Warnings.Add(WarningKind.ConstructorDeclaredOutsideOfClass);
				}
			}
			// Inside a class, a constructor is a header whose name equals the type name and which
			// has no void. Its name becomes New.
			if (constructorOutsideClass || methodName == typeName && CodeText.IndexOfWord(line, JavaKeywords.Void, 0, true) == -1)
			{
				isConstructor = true;
				string constructorName = VbKeywords.New;
				line = CodeText.ReplaceCode(line, methodName, constructorName, false, false, true);
				methodName = constructorName;
				parameterListIndex = CodeText.IndexOfCode(line, '(', 0);
				beforeParameters = line.Substring(0, parameterListIndex).Trim();
			}
			// beforeName is what comes before the method name. The return type is its last type
			// name, and what remains before that is the modifier text.
			beforeName = beforeParameters.Substring(0, beforeParameters.Length - methodName.Length).Trim();
			if (isConstructor)
			{
				javaReturnType = "";
			}
			else
			{
				javaReturnType = Statements.LastTypeName(beforeName);
			}
			modifierText = beforeName.Substring(0, beforeName.Length - javaReturnType.Length).Trim();
			parametersText = "";
			parameters = Brackets.Inner(line, parameterListIndex);
			if (parameters.Length > 0)
			{
				string wildcardParameters;
				// The parameters are registered with the method name. They count as belonging to a
				// function unless the header is a constructor or returns void.
				parametersText = ConvertParameterList(parameters, registerParameters, out parameterCount, methodName, !isConstructor && javaReturnType != JavaKeywords.Void, out wildcardParameters, signatureParts, isConstructor, false, -1);
				if (wildcardParameters.Length > 0)
				{
					// Wildcard type parameters are added into an existing "(Of ...)" list just
					// before its ")", or become a new list. For example, "(Of T)" plus "T1 As
					// Number" gives "(Of T, T1 As Number)".
					if (typeParameters.Length > 0)
					{
						typeParameters = typeParameters.Substring(0, typeParameters.Length - 1) + ", " + wildcardParameters + ")";
					}
					else
					{
						typeParameters = "(Of " + wildcardParameters + ")";
					}
				}
			}
			// Constructors and void methods become Sub. Everything else becomes Function with an
			// As clause.
			if (isConstructor || javaReturnType == JavaKeywords.Void)
			{
				blockKind = BlockKind.SubBlock;
				line = indentation + (modifierText.Length > 0 ? modifierText + " " : "") + VbKeywords.Sub + " " + methodName + typeParameters + "(" + parametersText + ")";
			}
			else
			{
				string baseReturnType, arrayPart, vbReturnType;
				// An array return type such as "int[]" is split into the base type "int" and the
				// array part "[]", so that only the base type is mapped to VB.
				if (Ordinal.EndsWith(javaReturnType, ']'))
				{
					int rankStart = Brackets.ArrayRankStart(javaReturnType, javaReturnType.Length - 1);
					arrayPart = javaReturnType.Substring(rankStart);
					baseReturnType = javaReturnType.Substring(0, rankStart).TrimEnd();
				}
				else
				{
					arrayPart = "";
					baseReturnType = javaReturnType;
				}
				vbReturnType = TypeMapping.ToVb(baseReturnType);
				// With NullableValueTypes, a return type that is a simple enum or, unless
				// NullableOnlyBoxed is set, a structure type becomes System.Nullable(Of type). For
				// example, Color gives "As System.Nullable(Of Color)".
				if (returnGeneric.Length == 0 && Options.Conversion.NullableValueTypes)
				{
					if (Symbols.Current.IsSimpleEnum(baseReturnType) || !Options.Conversion.NullableOnlyBoxed && Symbols.Current.IsStructureType(baseReturnType))
					{
						returnGeneric = "(Of " + baseReturnType + ")";
						vbReturnType = "System.Nullable";
					}
				}
				returnType = vbReturnType + returnGeneric + arrayPart;
				blockKind = BlockKind.FunctionBlock;
				line = indentation + (modifierText.Length > 0 ? modifierText + " " : "") + VbKeywords.Function + " " + methodName + typeParameters + "(" + parametersText + ") " + VbKeywords.As + " " + returnType;
				// returnTypeInfo is set only for Function headers. For Sub headers and
				// constructors it stays null.
				returnTypeInfo = new ReturnTypeInfo(vbReturnType, returnGeneric, arrayPart);
			}
		}
		// For an override, Overrides goes in front of the Sub or Function keyword.
		if (isOverride)
		{
			if (blockKind == BlockKind.SubBlock)
			{
				line = CodeText.ReplaceWord(line, VbKeywords.Sub, VbKeywords.Overrides + " " + VbKeywords.Sub, false, true);
			}
			else if (blockKind == BlockKind.FunctionBlock)
			{
				line = CodeText.ReplaceWord(line, VbKeywords.Function, VbKeywords.Overrides + " " + VbKeywords.Function, false, true);
			}
		}
		// Each implemented interface is searched for a method with the same name, parameter count
		// and signature. Every match adds "Interface.Method" to one Implements clause.
		if (!isConstructor && implementedInterfaces != null)
		{
			bool hasImplements = false;
			string implementsClause = "";
			foreach (string interfaceName in implementedInterfaces)
			{
				string typeArgument;
				bool isGenericInterface;
				string interfaceTypeArguments;
				string plainInterfaceName = ExpressionRules.ParseInterfaceName(interfaceName, out isGenericInterface, out interfaceTypeArguments);
				string signature, returnSignature, implementedMember;
				bool found;
				string implementedMethodName;
				int typeArgumentCount;
				// For a generic interface, the text inside its type argument list is mapped to VB.
				// Signature parts that equal that argument, or end with it after a dot, are
				// matched as "T".
				if (isGenericInterface)
				{
					string argumentName, argumentGeneric, argumentArray;
					Expressions.SplitType(Brackets.Inner(interfaceTypeArguments, 0), out argumentName, out argumentGeneric, out argumentArray);
					typeArgument = TypeMapping.ToVb(argumentName) + argumentGeneric + argumentArray;
				}
				else
				{
					typeArgument = "";
				}
				signature = "";
				foreach (string part in signatureParts)
				{
					if (isGenericInterface && typeArgument.Length > 0)
					{
						if (part == typeArgument || Ordinal.EndsWith(typeArgument, "." + part))
						{
							signature += "T";
						}
						else
						{
							signature += part;
						}
					}
					else
					{
						signature += part;
					}
				}
				// The return signature is the Java return type, with a backtick added when the
				// return type is generic, the same form used for the parameter parts.
				returnSignature = javaReturnType;
				if (returnGeneric.Length > 0)
				{
					returnSignature += "`";
				}
				implementedMember = "";
				implementedMethodName = methodName;
				// The interface is looked up together with its type argument count, so a generic
				// and a non-generic interface of the same name are kept apart.
				typeArgumentCount = interfaceTypeArguments.Length > 0 ? Generics.CountTypeArguments(interfaceTypeArguments) : 0;
				if (Symbols.Current.HasInterface(plainInterfaceName, typeArgumentCount))
				{
					found = Symbols.Current.TryFindImplementingInterface(plainInterfaceName, typeArgumentCount, implementedMethodName, parameterCount, signature, returnSignature, out implementedMember, false);
				}
				else
				{
					found = false;
				}
				// memberKey is the implemented member without its generics, plus this interface's
				// type arguments. It is used to avoid listing the same member twice.
				if (found)
				{
					string memberKey;
					if (isGenericInterface)
					{
						memberKey = Expressions.WithoutGenerics(implementedMember) + interfaceTypeArguments;
						implementedMember += interfaceTypeArguments;
					}
					else
					{
						memberKey = Expressions.WithoutGenerics(implementedMember);
					}
					if (Ordinal.IndexOf(implementsClause, memberKey + "." + implementedMethodName) == -1)
					{
						// When the member found contains the interface name exactly as written in
						// the type header, that written name is used in the clause.
						if (Ordinal.IndexOf(implementedMember, interfaceName) > -1)
						{
							implementedMember = interfaceName;
						}
						if (hasImplements)
						{
							implementsClause = implementsClause + ", " + implementedMember + "." + implementedMethodName;
						}
						else
						{
							implementsClause = " " + VbKeywords.Implements + " " + implementedMember + "." + implementedMethodName;
							hasImplements = true;
						}
					}
				}
			}
			if (implementsClause.Length > 0)
			{
				line = line + implementsClause;
			}
		}
		// With NonPublicAsPrivate, a non-shared method that is not public, and does not belong to
		// an interface, becomes Private.
		if (Options.Conversion.NonPublicAsPrivate && !isInterface && CodeText.IndexOfWord(line, VbKeywords.Shared, 0, true) == -1 && CodeText.IndexOfWord(line, VbKeywords.Public, 0, true) == -1)
		{
			line = CodeText.ReplaceWord(line, VbKeywords.Protected + " " + VbKeywords.Friend, VbKeywords.Private, false, true);
			line = CodeText.ReplaceWord(line, VbKeywords.Friend, VbKeywords.Private, false, true);
		}
	}

	/// <summary>
	/// Converts a Java catch header such as "catch (IOException e)" into "Catch e As IOException",
	/// registering the variable one level deeper than depth. Multi-catch headers that use '|' are
	/// handed to TypeConversion.ConvertMultiCatch.
	/// </summary>
	public static void ConvertCatchHeader(ref string line, int depth)
	{
		line = CodeText.ReplaceWord(line, JavaKeywords.Catch, VbKeywords.Catch, false, true);
		int openParen = line.IndexOf('(');
		if (openParen > -1)
		{
			int closeParen = Brackets.MatchingClose(line, openParen);
			if (closeParen == -1)
			{
				return;
			}
			string parameter = Brackets.Inner(line, openParen, closeParen);
			if (parameter.IndexOf('|') > -1)
			{
				TypeConversion.ConvertMultiCatch(ref line, parameter);
				return;
			}
			// final on a catch parameter is removed with a warning.
			if (Ordinal.StartsWith(parameter, JavaKeywords.Final + " "))
			{
				parameter = parameter.Substring(JavaKeywords.Final.Length + 1);
				Warnings.Add(WarningKind.FinalCatchParameter);
			}
			// A parameter without a space has no variable name and is not rewritten, but its
			// parentheses are still removed below.
			int spaceIndex = parameter.IndexOf(' ');
			if (spaceIndex > -1)
			{
				string exceptionType, genericPart;
				int genericIndex = Ordinal.IndexOf(parameter, "(Of ");
				string variableName, declaration;
				// A generic exception type keeps its "(Of ...)" part after the type name. An
				// unbalanced generic part leaves the header as it is.
				if (genericIndex > -1)
				{
					exceptionType = parameter.Substring(0, genericIndex);
					int genericEnd = Brackets.MatchingClose(parameter, genericIndex);
					if (genericEnd > -1)
					{
						genericPart = parameter.Substring(genericIndex, 1 + genericEnd - genericIndex);
					}
					else
					{
						return;
					}
				}
				else
				{
					exceptionType = parameter.Substring(0, spaceIndex);
					genericPart = "";
				}
				variableName = Identifiers.IdentifierBefore(parameter, -1);
				declaration = variableName + " " + VbKeywords.As + " " + exceptionType + genericPart;
				line = CodeText.ReplaceRange(line, openParen + 1, closeParen - openParen - 1, declaration);
				Symbols.Current.AddVariable(variableName, false, exceptionType, depth + 1, false, genericPart, "", "", false, exceptionType);
			}
			// The closing parenthesis is found again because the declaration text has changed in
			// length. It is removed, and the opening one is dropped after a space or replaced by a
			// space.
			closeParen = Brackets.MatchingClose(line, openParen);
			line = line.Remove(closeParen, 1);
			if (line[openParen - 1] == ' ')
			{
				line = line.Remove(openParen, 1);
				return;
			}
			line = CodeText.ReplaceRange(line, openParen, 1, " ");
		}
	}

	/// <summary>
	/// Handles statements made of a single keyword or a brace. It rewrites the keyword, sets a flag
	/// that tells the caller which kind of statement it was, and reports handled as true. Anything
	/// else comes back with handled false and the line unchanged.
	/// </summary>
	public static void ConvertSimpleStatement(ref string line, bool skipKeywords, Stack<Block> blocks, out bool handled, out bool isTry, out bool isFinally, out bool isElse, out bool isDo, out bool isOpenBrace, out bool isCloseBrace, out bool isSwitchBreak, out bool isContinue)
	{
		// The statement is compared without its trailing ';' and spaces. For example, "break;" is
		// compared as "break".
		string statement = line.TrimEnd(new char[] {';', ' '}).Trim();
		handled = true;
		isTry = false;
		isFinally = false;
		isElse = false;
		isDo = false;
		isOpenBrace = false;
		isCloseBrace = false;
		isSwitchBreak = false;
		isContinue = false;
		if (statement == "{")
		{
			isOpenBrace = true;
			return;
		}
		if (statement == "}")
		{
			isCloseBrace = true;
			return;
		}
		// With skipKeywords set, only braces are recognised.
		if (skipKeywords)
		{
			handled = false;
			return;
		}
		if (statement == JavaKeywords.Else)
		{
			line = CodeText.ReplaceCode(line, JavaKeywords.Else, VbKeywords.Else, false, false, true);
			isElse = true;
			return;
		}
		// A bare Return is already VB and needs no change.
		if (statement == VbKeywords.Return)
		{
			return;
		}
		if (statement == JavaKeywords.Continue)
		{
			isContinue = true;
			string replacement = "";
			// continue becomes Continue For or Continue Do, according to the innermost loop block.
			// With no such loop, the text is left unchanged.
			Block loop = OtherContextMisc.GetInnermostLoopBlock(blocks);
			if (loop != null)
			{
				switch (loop.Kind)
				{
					case BlockKind.ForBlock:
						replacement = VbKeywords.ContinueFor;
						break;
					case BlockKind.WhileBlock:
					case BlockKind.DoWhileBlock:
						replacement = VbKeywords.ContinueDo;
						break;
				}
			}
			if (replacement.Length > 0)
			{
				line = CodeText.ReplaceCode(line, JavaKeywords.Continue, replacement, false, false, true);
			}
			return;
		}
		if (statement == JavaKeywords.Try)
		{
			line = CodeText.ReplaceCode(line, JavaKeywords.Try, VbKeywords.Try, false, false, true);
			isTry = true;
			return;
		}
		if (statement == JavaKeywords.Finally)
		{
			line = CodeText.ReplaceCode(line, JavaKeywords.Finally, VbKeywords.Finally, false, false, true);
			isFinally = true;
			return;
		}
		if (statement == JavaKeywords.Do)
		{
			line = CodeText.ReplaceCode(line, JavaKeywords.Do, VbKeywords.Do, false, false, true);
			isDo = true;
			return;
		}
		if (statement == JavaKeywords.Throw)
		{
			line = CodeText.ReplaceCode(line, JavaKeywords.Throw, VbKeywords.Throw, false, false, true);
			return;
		}
		if (statement == JavaKeywords.Break)
		{
			string replacement = "";
			// break becomes Exit For or Exit Do for loops. Inside a switch it is only flagged,
			// because VB Select Case branches do not fall through.
			Block target = OtherContextMisc.GetInnermostBreakableBlock(blocks);
			if (target != null)
			{
				switch (target.Kind)
				{
					case BlockKind.ForBlock:
						replacement = VbKeywords.ExitFor;
						break;
					case BlockKind.WhileBlock:
					case BlockKind.DoWhileBlock:
						replacement = VbKeywords.ExitDo;
						break;
					case BlockKind.SwitchBlock:
						isSwitchBreak = true;
						break;
				}
			}
			if (replacement.Length > 0)
			{
				line = CodeText.ReplaceCode(line, JavaKeywords.Break, replacement, false, false, true);
			}
			return;
		}
		// Statements that were not recognised are reported as not handled, so that the caller goes
		// on to the other converters.
		handled = false;
	}

	/// <summary>
	/// Rewrites Java angle-bracket generics into VB "(Of ...)" lists, for example "&lt;T extends
	/// Number &amp; Runnable&gt;" → "(Of T As {Number, Runnable})". With NullableValueTypes, enum
	/// and structure type arguments are also wrapped in System.Nullable wherever they appear on the
	/// line.
	/// </summary>
	public static void ConvertGenerics(ref string line)
	{
		List<string> nullableTypes;
		if (Options.Conversion.NullableValueTypes)
		{
			nullableTypes = new List<string>();
		}
		else
		{
			nullableTypes = null;
		}
		int openIndex = -1;
		// '<' is searched only in code. Each new search starts one past the previous '<', so
		// nested generics are handled one after another.
		while ((openIndex = CodeText.IndexOfCode(line, '<', openIndex + 1)) > -1)
		{
			if (App.Cancelled)
			{
				return;
			}
			// When the next character is another '<', the search skips past it. The two characters
			// are not treated as the start of a generic.
			if (line[openIndex + 1] == '<')
			{
				openIndex++;
			}
			else
			{
				int closeIndex;
				// When no matching '>' is found, the '<' is treated as a comparison and left
				// alone.
				if ((closeIndex = Brackets.MatchingCloseAngle(line, openIndex)) > -1)
				{
					string content = Brackets.InnerText(line, openIndex);
					string converted = "(Of ";
					if (content.Trim().Length > 0)
					{
						bool notGeneric = false;
						// "?" becomes the wildcard marker that ConvertParameterList reads later.
						// Square brackets become round ones, and the close index is found again
						// because the content may have changed length.
						string arguments = content.Replace("?", "JavaToDotNetGenericWildcard");
						arguments = CodeText.ReplaceCode(arguments, "[", "(", true, false, true);
						arguments = CodeText.ReplaceCode(arguments, "]", ")", true, false, true);
						line = CodeText.ReplaceRange(line, openIndex + 1, content.Length, arguments);
						closeIndex = Brackets.MatchingCloseAngle(line, openIndex);
						string[] typeArguments = CodeText.SplitTopLevel(arguments, ',', false);
						for (int index = 0; index < typeArguments.Length; index++)
						{
							string constraint = "";
							string firstName = Identifiers.QualifiedNameAt(typeArguments[index], 0);
							// A lower bound "X super Y" cannot be written in VB, so only X is kept
							// and a warning is added.
							if (CodeText.StartsWithAt(typeArguments[index], 0, firstName + " " + JavaKeywords.Super, true, true, true))
							{
								Warnings.Add(WarningKind.GenericSuperConstraint);
								typeArguments[index] = firstName;
							}
							// While type recording is on, the first name in each argument is
							// recorded.
							if (App.RecordingTypes)
							{
								TypeRecorder.Record(firstName);
							}
							if (firstName != typeArguments[index].Trim())
							{
								// An argument such as "a(b)c", where text follows the parentheses,
								// means the angle brackets are a comparison. The whole match is
								// then skipped.
								if (Ordinal.StartsWith(Ordinal.RemoveSpaces(typeArguments[index]), firstName + "("))
								{
									int parenIndex = typeArguments[index].IndexOf('(');
									if (Brackets.ClosingParen(typeArguments[index], parenIndex) != typeArguments[index].TrimEnd().Length - 1)
									{
										notGeneric = true;
										break;
									}
								}
								else if (CodeText.StartsWithAt(typeArguments[index], 0, firstName + " " + JavaKeywords.Extends, true, true, true))
								{
									// Bounds are joined by '&' in Java. One bound gives "As X",
									// and several give "As {X, Y}".
									int extendsIndex = CodeText.IndexOfWord(typeArguments[index], JavaKeywords.Extends, 0, true);
									string[] bounds = CodeText.SplitTopLevel(typeArguments[index].Substring(extendsIndex + JavaKeywords.Extends.Length).Trim(), '&', false);
									string boundList = "";
									for (int boundIndex = 0; boundIndex < bounds.Length; boundIndex++)
									{
										if (boundIndex > 0)
										{
											boundList += ", ";
										}
										boundList += bounds[boundIndex].Trim();
									}
									if (bounds.Length == 1)
									{
										constraint = " " + VbKeywords.As + " " + boundList;
									}
									else
									{
										constraint = " " + VbKeywords.As + " {" + boundList + "}";
									}
									typeArguments[index] = typeArguments[index].Substring(0, extendsIndex).Trim();
								}
								else if (!Ordinal.StartsWith(Ordinal.RemoveSpaces(typeArguments[index]), firstName + "<") && !CodeText.StartsWithAt(typeArguments[index], 0, firstName + " " + VbKeywords.As + " ", true, true, true))
								{
									// Any other extra text after the name means the angle brackets
									// are comparisons, except for a nested generic or a bound that
									// was already converted.
									notGeneric = true;
									break;
								}
							}
							if (index > 0)
							{
								converted += ", ";
							}
							// Simple enum types, and structure types unless NullableOnlyBoxed is
							// set, are collected once each. The wrapping is done only after the
							// whole line has been scanned.
							if (Options.Conversion.NullableValueTypes)
							{
								if (Symbols.Current.IsSimpleEnum(typeArguments[index].Trim()) || !Options.Conversion.NullableOnlyBoxed && Symbols.Current.IsStructureType(typeArguments[index].Trim()))
								{
									if (!nullableTypes.Contains(typeArguments[index].Trim()))
									{
										nullableTypes.Add(typeArguments[index].Trim());
									}
								}
							}
							converted += typeArguments[index].Trim();
							converted += constraint;
						}
						// A comparison is skipped without building "(Of". The '?' and bracket
						// substitutions already made to the angle-bracket content remain.
						if (notGeneric)
						{
							continue;
						}
					}
					// An empty "<>" becomes "(Of )".
					converted += ")";
					line = CodeText.ReplaceRange(line, openIndex, 1 + closeIndex - openIndex, converted);
				}
			}
		}
		// Each collected type is replaced everywhere on the line as a whole word, not just inside
		// the generic lists.
		if (Options.Conversion.NullableValueTypes && nullableTypes.Count > 0)
		{
			foreach (string nullableType in nullableTypes)
			{
				line = CodeText.ReplaceWord(line, nullableType, "System.Nullable(Of " + nullableType + ")", true, true);
			}
		}
	}

	/// <summary>
	/// Rewrites "x instanceof T" as "TypeOf x Is T". A pattern variable, as in "o instanceof String
	/// s", is removed with a warning when it cannot be supported. When it can, a Boolean test
	/// statement and a conditional cast declaring the variable are inserted before the line, and
	/// the test variable takes the place of the whole pattern.
	/// </summary>
	public static void ConvertInstanceOf(ref string line, StringBuilder output, List<string> lines, int lineIndex, JavaToVBConverter.ConversionPasses.ConversionState state)
	{
		int position = line.Length;
		// The scan runs from the end of the line towards its start, and each search begins before
		// the previous match.
		while (position > 0 && (position = CodeText.LastIndexOfWord(line, "instanceof", position - 1, true)) > -1)
		{
			if (App.Cancelled)
			{
				return;
			}
			int afterOperator = position + "instanceof".Length;
			// The type is the expression right after the operator.
			string typeText = Expressions.ExpressionAfter(line, afterOperator, ExpressionBoundary.None);
			if (typeText.Length != 0)
			{
				if (App.RecordingTypes)
				{
					TypeRecorder.Record(typeText.Trim());
				}
				int typeIndex = Ordinal.IndexOf(line, typeText, afterOperator);
				string operand = Expressions.ExpressionBefore(line, position, ExpressionBoundary.None);
				int afterType = typeIndex + typeText.Length;
				if (afterType < line.Length)
				{
					// An identifier right after the type, which is not a Java or VB keyword, is a
					// pattern variable.
					string patternVariable = Identifiers.IdentifierAt(line, afterType);
					if (patternVariable.Length > 0 && !Keywords.IsKeyword(patternVariable) && !Keywords.IsVBKeyword(patternVariable))
					{
						if (state != null && lines != null && lineIndex > -1)
						{
							string trimmedOperand = Expressions.ExpressionBefore(line, position, ExpressionBoundary.None).Trim();
							// Inserted statements need the conversion state and line list, and are
							// not used in While headers, where the condition is evaluated again on
							// every iteration.
							if (trimmedOperand.Length > 0 && !CodeText.StartsWithAt(line, 0, VbKeywords.While, true, true, true))
							{
								LineBlockKind lineBlock = Expressions.BlockKindOf(line);
								string testVariable = Placeholders.PatternTest;
								// The test statement is written in Java and run through MainPass,
								// so that the normal rules convert it.
								string testDeclaration = JavaToVBConverter.ConversionPasses.MainPass("boolean " + testVariable + " = " + operand.Trim() + " instanceof " + typeText.Trim(), true, false, state, true, "");
								bool openedBlock = false;
								Expressions.InsertStatement(ref line, lineBlock, output, testDeclaration, lines, lineIndex, ref openedBlock, "", "");
								// When the insertion opened a new block, the current block ends
								// its header and opens its body, and an If block is pushed. This
								// keeps the block stack in step with the text that was written.
								if (openedBlock)
								{
									state.Blocks.Peek().EndHeader();
									state.Blocks.Peek().OpenBody();
									state.Blocks.Push(new Block(BlockKind.IfBlock, CodeText.Indentation(line), null));
								}
								lineBlock = LineBlockKind.NoBlock;
								// The cast declaration assigns the cast operand when the test
								// passed and Nothing when it did not, so the pattern variable
								// always has a value.
								string castDeclaration = JavaToVBConverter.ConversionPasses.MainPass(typeText + " " + patternVariable + " = " + testVariable + " ? (" + typeText.Trim() + ")" + trimmedOperand + " : Nothing;", true, false, state, true, "");
								Expressions.InsertStatement(ref line, lineBlock, output, castDeclaration, lines, lineIndex, ref openedBlock, "", "");
								// The span from the operand to the end of the pattern variable is
								// replaced by the test variable. The operator rewrite below is
								// then skipped for this match.
								int replaceStart = Ordinal.LastIndexOf(line, operand.Trim(), position);
								int replaceEnd = Ordinal.IndexOf(line, patternVariable, afterType) + patternVariable.Length;
								line = CodeText.ReplaceRange(line, replaceStart, replaceEnd - replaceStart, testVariable);
								string javaName, genericPart, arrayPart;
								Expressions.SplitType(typeText, out javaName, out genericPart, out arrayPart);
								string vbType = TypeMapping.ToVb(javaName);
								Symbols.Current.AddVariable(patternVariable, false, vbType, state.Blocks.Count, false, genericPart, arrayPart, state.MethodName, state.ReturnTypeName.Length > 0, javaName);
								continue;
							}
						}
						// Without the state needed to insert statements, only a warning is added
						// and the variable name is removed.
						Warnings.Add(WarningKind.InstanceOfOperatorPatternVariable);
						line = line.Remove(afterType, Ordinal.IndexOf(line, patternVariable, afterType) + patternVariable.Length - afterType);
					}
				}
				// The operator becomes Is, and "TypeOf " goes in front of the operand, whose text
				// length reaches back to its start.
				line = CodeText.ReplaceRange(line, position, "instanceof".Length, "Is");
				line = line.Insert(position - operand.Length, VbKeywords.TypeOf + " ");
			}
		}
	}

	/// <summary>
	/// Tries to turn a Java for header into a VB For ... To ... Step loop. When the initializer,
	/// condition or update does not fit the simple counting form, notConvertible is set and the
	/// line is left unchanged. Worked example: "for (int i = 0; i &lt; n; i += 2)" gives counter i,
	/// start 0, limit Bounds.MinusOne("n") and step "2".
	/// </summary>
	public static void ConvertForToForNext(ref string line, List<string> lines, int lineIndex, int depth, bool checkBound, out string counter, out bool notConvertible, out string renamedCounter)
	{
		counter = "";
		notConvertible = false;
		renamedCounter = "";
		string initializer, condition, update;
		Statements.SplitForHeader(line, out initializer, out condition, out update);
		if (initializer.Length == 0)
		{
			notConvertible = true;
			return;
		}
		char[] comparisonChars = new char[] {'<', '>'};
		char[] bitwiseChars = new char[] {'&', '|', '^'};
		// The condition must use < or > and must not use &, | or ^. Compound conditions cannot be
		// written as a To limit.
		if (condition.Length == 0 || condition.IndexOfAny(bitwiseChars) > -1 || condition.IndexOfAny(comparisonChars) == -1)
		{
			notConvertible = true;
			return;
		}
		string counterType, startValue;
		bool ascending;
		string limit, step, compactUpdate, forStatement;
		// With checkBound, a bound that changes inside the loop body makes the loop not
		// convertible, because a VB For evaluates its To limit only once.
		if (checkBound)
		{
			string bound = "";
			int operatorIndex = CodeText.IndexOfCode(condition, "<=", 0, false, true);
			if (operatorIndex > -1)
			{
				bound = condition.Substring(operatorIndex + 2).Trim();
			}
			else
			{
				operatorIndex = CodeText.IndexOfCode(condition, '<', 0);
				if (operatorIndex > -1)
				{
					bound = condition.Substring(operatorIndex + 1).Trim();
				}
				else
				{
					operatorIndex = CodeText.IndexOfCode(condition, ">=", 0, false, true);
					if (operatorIndex > -1)
					{
						bound = condition.Substring(operatorIndex + 2).Trim();
					}
					else
					{
						operatorIndex = CodeText.IndexOfCode(condition, '>', 0);
						if (operatorIndex > -1)
						{
							bound = condition.Substring(operatorIndex + 1).Trim();
						}
					}
				}
			}
			if (bound.Length > 0 && ExpressionRules.IsModifiedInLoop(lines, bound, lineIndex))
			{
				notConvertible = true;
				return;
			}
		}
		// The initializer must be a single assignment with one '='. Several variables, or chained
		// assignments, are not convertible.
		if (CodeText.SplitTopLevel(initializer, ',', false).Length > 1 || CodeText.CountCode(initializer, '=') > 1)
		{
			notConvertible = true;
			return;
		}
		if (initializer.IndexOf('=') == -1)
		{
			notConvertible = true;
			return;
		}
		Statements.SplitAssignment(initializer, true, out counter, out counterType, out startValue);
		// Counters of Date type are not converted.
		if (TypeInference.Classify(counterType) == BasicType.Date)
		{
			notConvertible = true;
			return;
		}
		ascending = true;
		limit = "";
		// The counter must be on the left side of the comparison. "<" and "<=" mean the loop
		// counts up.
		if (CodeText.StartsWithAt(condition, 0, counter + " <", false, true, true) || CodeText.StartsWithAt(condition, 0, counter + "<", false, true, true))
		{
			ascending = true;
			int lessIndex = condition.IndexOf('<');
			if (condition[lessIndex + 1] == '=')
			{
				limit = condition.Substring(lessIndex + 2).Trim();
			}
			else
			{
				// VB's To limit is inclusive, so a strict "<" bound is passed to Bounds.MinusOne,
				// and "<=" keeps its bound as written.
				limit = Bounds.MinusOne(condition.Substring(lessIndex + 1).Trim());
			}
		}
		else if (CodeText.StartsWithAt(condition, 0, counter + " >", false, true, true) || CodeText.StartsWithAt(condition, 0, counter + ">", false, true, true))
		{
			ascending = false;
			int greaterIndex = condition.IndexOf('>');
			if (condition[greaterIndex + 1] == '=')
			{
				limit = condition.Substring(greaterIndex + 2).Trim();
			}
			else
			{
				// A strict ">" bound is passed to Bounds.PlusOne for the same reason, and ">="
				// keeps its bound.
				limit = Bounds.PlusOne(condition.Substring(greaterIndex + 1).Trim());
			}
		}
		else
		{
			notConvertible = true;
			return;
		}
		step = "";
		compactUpdate = Ordinal.RemoveSpaces(update);
		if (update.Length == 0)
		{
			notConvertible = true;
			return;
		}
		if (CodeText.SplitTopLevel(update, ',', false).Length > 1)
		{
			notConvertible = true;
			return;
		}
		// Steps of exactly one are recognised in their ++, --, "=i+1" and "+=1" forms, compared
		// with the spaces removed. The step direction must agree with the comparison direction.
		if (ascending && (compactUpdate == counter + "++" || compactUpdate == "++" + counter || compactUpdate == counter + "=" + counter + "+1" || compactUpdate == counter + "+=1"))
		{
			step = "+1";
		}
		else if (!ascending && (compactUpdate == counter + "--" || compactUpdate == "--" + counter || compactUpdate == counter + "=" + counter + "-1" || compactUpdate == counter + "-=1"))
		{
			step = "-1";
		}
		else if (ascending && CodeText.StartsWithAt(compactUpdate, 0, counter + "+=", false, true, true))
		{
			// Other steps are taken from the text after "+=" or "+". For counting down, "-" is put
			// in front, so "i -= 2" gives "Step -2".
			int operatorIndex = Ordinal.IndexOf(update, "+=");
			step = update.Substring(operatorIndex + 2).Trim();
		}
		else if (ascending && CodeText.StartsWithAt(compactUpdate, 0, counter + "=" + counter + "+", false, true, true))
		{
			int plusIndex = update.IndexOf('+');
			step = update.Substring(plusIndex + 1).Trim();
		}
		else if (!ascending && CodeText.StartsWithAt(compactUpdate, 0, counter + "-=", false, true, true))
		{
			int operatorIndex = Ordinal.IndexOf(update, "-=");
			step = "-" + update.Substring(operatorIndex + 2).Trim();
		}
		else if (!ascending && CodeText.StartsWithAt(compactUpdate, 0, counter + "=" + counter + "-", false, true, true))
		{
			int minusIndex = update.IndexOf('-');
			step = "-" + update.Substring(minusIndex + 1).Trim();
		}
		else
		{
			notConvertible = true;
			return;
		}
		// A counter declared in the header is registered one level deeper than depth, unless it is
		// already declared, and gets "As type" in the For line. A rename from the symbol table is
		// reported through renamedCounter.
		if (counterType.Length > 0)
		{
			counterType = counterType.Replace('[', '(').Replace(']', ')');
			string javaName, genericPart, arrayPart;
			Expressions.SplitType(counterType, out javaName, out genericPart, out arrayPart);
			string vbType = TypeMapping.ToVb(javaName);
			if (!Symbols.Current.IsDeclared(counter))
			{
				VariableInfo variable = Symbols.Current.AddVariable(counter, false, vbType, depth + 1, false, genericPart, arrayPart, "", false, counterType);
				if (variable != null && variable.RenamedName.Length > 0)
				{
					renamedCounter = variable.RenamedName;
				}
			}
			forStatement = VbKeywords.For + " " + counter + " " + VbKeywords.As + " " + vbType + genericPart + arrayPart + " = " + startValue + " " + VbKeywords.To + " " + limit;
		}
		else
		{
			forStatement = VbKeywords.For + " " + counter + " = " + startValue + " " + VbKeywords.To + " " + limit;
		}
		// A step of "+1" is left out, because it is VB's default step.
		if (step != "+1")
		{
			forStatement = forStatement + " " + VbKeywords.Step + " " + step;
		}
		line = CodeText.Indentation(line) + forStatement;
	}

	/// <summary>
	/// Converts a Java for header into a While loop when it cannot become For...Next. The
	/// initializer statements are converted and written to output ahead of the loop. The update
	/// statements are returned for the caller to place at the end of the body. An empty condition
	/// gives "While True".
	/// </summary>
	public static void ConvertForToWhile(ref string line, StringBuilder output, int depth, JavaToVBConverter.ConversionPasses.ConversionState state, out string updateStatements)
	{
		string initializer, condition, update;
		Statements.SplitForHeader(line, out initializer, out condition, out update);
		string indentation = CodeText.Indentation(line);
		if (initializer.Length > 0)
		{
			string declarations = "";
			string declaredType = "";
			// Worked example: "int i = 0, j = 10" gives the statements "int i = 0;" and "int j =
			// 10;". The declared type comes from the first part and is repeated for the later
			// ones.
			string[] parts = CodeText.SplitTopLevel(initializer, ',', false);
			string convertedDeclarations;
			for (int index = 0; index < parts.Length; index++)
			{
				string name, type, value;
				Statements.SplitAssignment(parts[index], index == 0, out name, out type, out value);
				if (index == 0 && type.Length > 0)
				{
					declaredType = type;
				}
				// A name that is already declared in the symbol table gets a plain assignment and
				// no new declaration.
				if (declaredType.Length > 0 && Symbols.Current.IsDeclared(name))
				{
					declarations = declarations + "\r\n" + indentation + name + " = " + value + ";";
				}
				else
				{
					// The declared type is split into its array part, its "(Of" generic part and
					// its name, so that the variable is registered with its mapped VB type at
					// depth.
					if (declaredType.Length > 0)
					{
						string elementType, arrayPart, javaName, genericPart;
						int genericIndex;
						string vbType;
						if (Ordinal.EndsWith(declaredType, ']'))
						{
							int lastIndex = declaredType.Length - 1;
							int rankStart = Brackets.ArrayRankStart(declaredType, lastIndex);
							arrayPart = declaredType.Substring(rankStart, 1 + lastIndex - rankStart);
							elementType = declaredType.Substring(0, rankStart).TrimEnd();
						}
						else
						{
							arrayPart = "";
							elementType = declaredType;
						}
						genericIndex = Ordinal.IndexOf(elementType, "(Of ");
						if (genericIndex > -1)
						{
							genericPart = elementType.Substring(genericIndex);
							javaName = elementType.Substring(0, genericIndex).TrimEnd();
						}
						else
						{
							genericPart = "";
							javaName = elementType;
						}
						vbType = TypeMapping.ToVb(javaName);
						Symbols.Current.AddVariable(name, false, vbType, depth, false, genericPart, arrayPart, "", false, javaName);
					}
					if (declaredType.Length > 0 && index > 0)
					{
						declarations = declarations + "\r\n" + indentation + declaredType + " " + parts[index].Trim() + ";";
					}
					else
					{
						declarations = declarations + "\r\n" + indentation + parts[index].Trim() + ";";
					}
				}
			}
			// All the initializer statements are converted together through MainPass, then the
			// symbol table's name fixes are applied before the result is appended.
			convertedDeclarations = JavaToVBConverter.ConversionPasses.MainPass(declarations, true, false, null, true, "");
			SymbolTable.Current.ApplyNameFixes(ref convertedDeclarations);
			output.Append("\r\n" + convertedDeclarations);
		}
		updateStatements = "";
		if (update.Length > 0)
		{
			// Each comma-separated update is converted on its own, first through the increment
			// rewrite and then through MainPass. Each is given the inserted-statement placeholder.
			foreach (string updatePart in CodeText.SplitTopLevel(update, ',', false))
			{
				string statement = updatePart.Trim() + ";";
				List<string> extraLines = null;
				ExpressionRules.ConvertIncrement(ref statement, ref extraLines, false);
				updateStatements = updateStatements + "\r\n" + indentation + Placeholders.InsertedStatement + JavaToVBConverter.ConversionPasses.MainPass(statement, true, false, null, true, "");
			}
		}
		if (condition.Length == 0)
		{
			line = indentation + VbKeywords.While + " True";
			return;
		}
		line = indentation + VbKeywords.While + " " + condition;
	}

	/// <summary>
	/// Rewrites "for (Type x : items)" as "For Each x As Type In items". The loop variable is
	/// registered one level deeper than depth. For var loops over keySet(), values(), entrySet(),
	/// an Iterable or an array, the element type is inferred.
	/// </summary>
	public static void ConvertForEachHeader(ref string line, int depth, out string variableName, out string renamedVariable)
	{
		renamedVariable = "";
		int forIndex = CodeText.IndexOfCode(line, JavaKeywords.For, 0, false, true);
		int colonIndex = CodeText.IndexOfWord(line, ":", forIndex, true);
		// The collection is the text after ':' without its final character, which is the header's
		// closing ')'.
		string collectionPart = line.Substring(colonIndex + 1).Trim();
		string collection = collectionPart.Substring(0, collectionPart.Length - 1);
		line = CodeText.RemoveLast(line, ')');
		int openParen = line.IndexOf('(');
		// The opening parenthesis is removed when a space comes before it. Otherwise it becomes a
		// space, so that "for(" becomes "for ".
		if (line[openParen - 1] == ' ')
		{
			line = line.Remove(openParen, 1);
		}
		else
		{
			line = CodeText.ReplaceCode(line, "(", " ", false, false, true);
		}
		colonIndex = CodeText.IndexOfWord(line, ":", forIndex, true);
		line = CodeText.ReplaceRange(line, colonIndex, 1, " " + VbKeywords.In + " ");
		int declarationStart = forIndex + JavaKeywords.For.Length + 1;
		string declaration = line.Substring(declarationStart, colonIndex - declarationStart).Trim();
		string modifiers, vbType, arraySuffix;
		List<string> names;
		bool hasInitializers;
		List<string> initializers;
		string genericSuffix;
		bool declarationFlag;
		List<string> nameArraySuffixes;
		bool hasNameArraySuffixes;
		string javaType;
		bool isVar;
		// Only the first parsed name is used. When the declaration cannot be parsed, variableName
		// is empty and the line keeps only the parenthesis and In rewrites.
		if (Declarations.TryParse(declaration, false, out modifiers, out vbType, out arraySuffix, out names, out hasInitializers, out initializers, out genericSuffix, out declarationFlag, out nameArraySuffixes, out hasNameArraySuffixes, out javaType, out isVar))
		{
			variableName = names[0];
		}
		else
		{
			variableName = "";
			return;
		}
		if (isVar)
		{
			string inferredType, inferredGeneric, inferredArray;
			// For var loops, keySet() takes the map's first type argument, values() takes its
			// second, and entrySet() becomes KeyValuePair with the map's full generic suffix.
			if (Ordinal.EndsWith(collection, ".keySet()"))
			{
				if (TypeInference.TryInfer(collection.Substring(0, collection.Length - ".keySet()".Length), out inferredType, out inferredGeneric, out inferredArray, false, true))
				{
					javaType = Generics.TypeArgumentAt(inferredGeneric, 0);
					vbType = TypeMapping.ToVb(javaType);
				}
			}
			else if (Ordinal.EndsWith(collection, ".values()"))
			{
				if (TypeInference.TryInfer(collection.Substring(0, collection.Length - ".values()".Length), out inferredType, out inferredGeneric, out inferredArray, false, true))
				{
					javaType = Generics.TypeArgumentAt(inferredGeneric, 1);
					vbType = TypeMapping.ToVb(javaType);
				}
			}
			else if (Ordinal.EndsWith(collection, ".entrySet()"))
			{
				if (TypeInference.TryInfer(collection.Substring(0, collection.Length - ".entrySet()".Length), out inferredType, out inferredGeneric, out inferredArray, false, true))
				{
					javaType = "java.util.Map.Entry";
					vbType = "System.Collections.Generic.KeyValuePair";
					genericSuffix = inferredGeneric;
				}
			}
			else
			{
				string collectionType, collectionGeneric, collectionArray;
				if (TypeInference.TryInfer(collection, out collectionType, out collectionGeneric, out collectionArray, false, true))
				{
					// An Iterable(Of X) gives X. Any other collection takes the type inferred for
					// "collection[0]", which is its element type.
					if (collectionGeneric.Length > 0 && (collectionType == "Iterable" || collectionType == "java.lang.Iterable"))
					{
						Expressions.SplitType(Generics.FirstTypeArgument(collectionGeneric), out inferredType, out inferredGeneric, out inferredArray);
						javaType = inferredType;
						vbType = TypeMapping.ToVb(javaType);
						genericSuffix = inferredGeneric;
						arraySuffix = inferredArray;
					}
					else if (TypeInference.TryInfer(collection + "[0]", out inferredType, out inferredGeneric, out inferredArray, false, true))
					{
						javaType = inferredType;
						vbType = TypeMapping.ToVb(javaType);
						genericSuffix = inferredGeneric;
						arraySuffix = inferredArray;
					}
				}
			}
		}
		if (!Symbols.Current.IsDeclared(variableName))
		{
			VariableInfo variable = Symbols.Current.AddVariable(variableName, false, vbType, depth + 1, false, genericSuffix, arraySuffix, "", false, javaType);
			if (variable != null && variable.RenamedName.Length > 0)
			{
				renamedVariable = variable.RenamedName;
			}
		}
		// A var loop variable is written without an As clause, so VB infers its type. Otherwise
		// the type and its suffixes follow the name.
		if (isVar)
		{
			line = CodeText.ReplaceRange(line, declarationStart, declaration.Length, variableName);
		}
		else
		{
			string typedVariable = variableName + " " + VbKeywords.As + " " + vbType + arraySuffix;
			if (genericSuffix.Length > 0)
			{
				typedVariable += genericSuffix;
			}
			line = CodeText.ReplaceRange(line, declarationStart, declaration.Length, typedVariable);
		}
		line = CodeText.ReplaceCode(line, JavaKeywords.For, VbKeywords.ForEach, false, false, true);
	}

	/// <summary>
	/// Rewrites "synchronized (lock)" as "SyncLock lock". The closing parenthesis is removed, and
	/// the opening one is dropped or replaced by a space, as in ConvertCatchHeader.
	/// </summary>
	public static void ConvertSynchronized(ref string line)
	{
		line = CodeText.ReplaceWord(line, "synchronized", VbKeywords.SyncLock, false, true);
		int openParen = line.IndexOf('(');
		if (openParen > -1)
		{
			int closeParen = Brackets.MatchingClose(line, openParen);
			if (closeParen > -1)
			{
				line = line.Remove(closeParen, 1);
				if (line[openParen - 1] == ' ')
				{
					line = line.Remove(openParen, 1);
					return;
				}
				line = CodeText.ReplaceRange(line, openParen, 1, " ");
			}
		}
	}

	public static void ConvertTypeNames(ref string line, bool inDeclaration)
	{
		// Type names are converted first, and then the special type mappings are applied to the
		// result.
		TypeConversion.ConvertTypeNames(ref line, inDeclaration);
		line = TypeMapping.ConvertSpecialTypes(line);
	}

	/// <summary>
	/// Converts the header of a block lambda, a line ending with "-&gt;", into "Function(...)" or
	/// "Sub(...)". A bare parameter such as "x -&gt;" is first wrapped as "(x)". Returns false when
	/// the parameter parentheses do not balance or the line does not end with an arrow.
	/// </summary>
	public static bool ConvertLambdaHeader(ref string line, bool isFunction, JavaToVBConverter.ConversionPasses.ConversionState state)
	{
		if (Ordinal.EndsWith(line, "->"))
		{
			int arrowIndex = Ordinal.LastIndexOf(line, "->");
			int openParen, closeParen;
			if (CodeText.CharBefore(line, arrowIndex - 1) == ')')
			{
				closeParen = line.LastIndexOf(')', arrowIndex - 1);
				openParen = Brackets.MatchingOpen(line, closeParen);
				if (openParen == -1)
				{
					return false;
				}
			}
			else
			{
				string parameter = Identifiers.IdentifierBefore(line, arrowIndex - 1);
				int parameterIndex = Ordinal.LastIndexOf(line, parameter, arrowIndex);
				line = CodeText.ReplaceRange(line, parameterIndex, parameter.Length, "(" + parameter + ")");
				openParen = parameterIndex;
				closeParen = line.IndexOf(')', openParen + 1);
			}
			if (closeParen > -1)
			{
				string parameters = ConvertLambdaParameters(line, openParen, state, true);
				// The header is cut at the parameter list, which also drops the arrow. Everything
				// before the lambda is kept.
				line = line.Substring(0, openParen) + (isFunction ? VbKeywords.Function : VbKeywords.Sub) + "(" + parameters + ")";
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Converts expression lambdas, such as "x -&gt; x * 2" → "Function(x) x * 2". Sub is chosen
	/// when the body has no value: an increment, a void call, a statement expression or an
	/// assignment. Otherwise the lambda is a Function.
	/// </summary>
	public static void ConvertLambdas(ref string line, JavaToVBConverter.ConversionPasses.ConversionState state)
	{
		int arrowIndex = -1;
		while ((arrowIndex = CodeText.IndexOfWord(line, "->", arrowIndex + 1, true)) > -1)
		{
			if (App.Cancelled)
			{
				return;
			}
			int bodyStart = arrowIndex + "->".Length;
			// An arrow with nothing after it is a block lambda header, which ConvertLambdaHeader
			// handles, so this method stops there.
			if (bodyStart == line.Length || line.Substring(bodyStart).Trim().Length == 0)
			{
				return;
			}
			string lambdaKeyword = "";
			string body = Expressions.ExpressionAfter(line, bodyStart - 1, ExpressionBoundary.None).Trim();
			if (body.Length > 0)
			{
				// A body that reads "Return" begins a returning statement, so the lambda must be a
				// Function.
				if (body == "Return")
				{
					lambdaKeyword = VbKeywords.Function;
				}
				else if (Ordinal.EndsWith(body, "++") || Ordinal.EndsWith(body, "--"))
				{
					lambdaKeyword = VbKeywords.Sub;
				}
				else if (Ordinal.StartsWith(body, VbKeywords.New + " "))
				{
					// For a body of the form "New X(...).member", the kind depends on the member
					// call. A body with no parentheses becomes a Function.
					int openParen = body.IndexOf('(');
					if (openParen > -1)
					{
						int closeParen = Brackets.MatchingClose(body, openParen);
						if (closeParen > -1 && closeParen < body.Length - 1 && body[closeParen + 1] == '.')
						{
							string memberCall = body.Substring(closeParen + 2);
							if (Symbols.Current.IsVoidMethodCall(memberCall))
							{
								lambdaKeyword = VbKeywords.Sub;
							}
							else if (ExpressionRules.IsStatementExpression(memberCall))
							{
								lambdaKeyword = VbKeywords.Sub;
							}
						}
					}
					else
					{
						lambdaKeyword = VbKeywords.Function;
					}
				}
				else if (Symbols.Current.IsVoidMethodCall(body))
				{
					lambdaKeyword = VbKeywords.Sub;
				}
				else if (ExpressionRules.IsStatementExpression(body))
				{
					lambdaKeyword = VbKeywords.Sub;
				}
				// When no rule matched, the lambda is a Function, unless an assignment or compound
				// assignment follows the body expression, as in "x -> total += x". That makes it a
				// Sub. "==" is a comparison and does not count.
				if (lambdaKeyword.Length == 0)
				{
					lambdaKeyword = VbKeywords.Function;
					string rest = line.Substring(bodyStart).Trim();
					if (rest.Length > body.Length)
					{
						string afterBody = rest.Substring(body.Length).TrimStart();
						if (afterBody.IndexOf('=') > -1)
						{
							if (Ordinal.StartsWith(afterBody, "+=") || Ordinal.StartsWith(afterBody, "-=") || Ordinal.StartsWith(afterBody, "*=") || Ordinal.StartsWith(afterBody, "/="))
							{
								lambdaKeyword = VbKeywords.Sub;
							}
							else if (Ordinal.StartsWith(afterBody, '=') && !Ordinal.StartsWith(afterBody, "=="))
							{
								lambdaKeyword = VbKeywords.Sub;
							}
						}
					}
				}
			}
			else
			{
				lambdaKeyword = VbKeywords.Function;
			}
			if (CodeText.CharBefore(line, arrowIndex - 1) == ')')
			{
				int closeParen = line.LastIndexOf(')', arrowIndex);
				int openParen = Brackets.MatchingOpen(line, closeParen);
				if (openParen > -1)
				{
					string parameters = ConvertLambdaParameters(line, openParen, state, false);
					// The span from the opening parenthesis through the two arrow characters
					// becomes "Sub(params) " or "Function(params) ".
					line = CodeText.ReplaceRange(line, openParen, 2 + arrowIndex - openParen, lambdaKeyword + "(" + parameters + ") ");
					// Inside an argument list, a ';' left before ')' or ',' is removed, because a
					// Java statement lambda body ends with one.
					if (Brackets.IsWithin(line, arrowIndex, BracketKind.Round))
					{
						line = CodeText.ReplaceCode(line, ";)", ")", false, false, true);
						line = CodeText.ReplaceCode(line, "; )", ")", false, false, true);
						line = CodeText.ReplaceCode(line, ";,", ",", false, false, true);
						line = CodeText.ReplaceCode(line, "; ,", ",", false, false, true);
					}
					CodeText.TidySpaces(ref line);
				}
			}
			else
			{
				// A single bare parameter such as "x ->" is wrapped into "Function(x) " the same
				// way.
				string parameter = Identifiers.IdentifierBefore(line, arrowIndex - 1);
				if (parameter.Length > 0)
				{
					int parameterIndex = Ordinal.LastIndexOf(line, parameter, arrowIndex);
					line = CodeText.ReplaceRange(line, parameterIndex, 2 + arrowIndex - parameterIndex, lambdaKeyword + "(" + parameter.Trim() + ") ");
					if (Brackets.IsWithin(line, arrowIndex, BracketKind.Round))
					{
						line = CodeText.ReplaceCode(line, ";)", ")", false, false, true);
						line = CodeText.ReplaceCode(line, "; )", ")", false, false, true);
					}
					CodeText.TidySpaces(ref line);
				}
			}
		}
	}

	/// <summary>
	/// Rewrites "New Type(args)" and "New Type(Of ...)(args)" through CallConverter. A New followed
	/// by '(' or '=', or a type not followed by an argument list, is skipped.
	/// </summary>
	public static void ConvertObjectCreations(ref string line)
	{
		int newIndex = -1;
		while ((newIndex = CodeText.IndexOfWord(line, VbKeywords.New, newIndex + 1, true)) > -1)
		{
			if (App.Cancelled)
			{
				return;
			}
			int afterNew = newIndex + VbKeywords.New.Length;
			if (afterNew != line.Length)
			{
				char next = CodeText.CharAfter(line, afterNew);
				if (next == '(' || next == '=')
				{
					continue;
				}
				string typeName = Identifiers.IdentifierAt(line, afterNew + 1);
				if (typeName.Length != 0)
				{
					int firstParen = line.IndexOf('(', newIndex);
					if (firstParen != -1)
					{
						string genericPart;
						int argumentsParen;
						int typeIndex = Ordinal.IndexOf(line, typeName, afterNew + 1);
						int expressionStart, expressionEnd;
						// For a generic type, the argument list must come right after the "(Of
						// ...)" part. That part is passed to the converter as the generic suffix.
						if (CodeText.StartsWithAt(line, typeIndex + typeName.Length, "(Of ", true, true, true))
						{
							int genericIndex = Ordinal.IndexOf(line, "(Of ", typeIndex + typeName.Length);
							int genericEnd = Brackets.MatchingClose(line, genericIndex);
							if (CodeText.CharAfter(line, genericEnd + 1) != '(')
							{
								continue;
							}
							argumentsParen = line.IndexOf('(', genericEnd + 1);
							genericPart = line.Substring(genericIndex, 1 + genericEnd - genericIndex);
						}
						else
						{
							if (CodeText.CharAfter(line, typeIndex + typeName.Length) != '(')
							{
								continue;
							}
							argumentsParen = firstParen;
							genericPart = "";
						}
						// The creation expression's full bounds are worked out first. The
						// converter replaces the text from expressionStart up to one past
						// expressionEnd.
						if (Expressions.TryGetCreationBounds(ref line, ref newIndex, ref argumentsParen, out expressionStart, out expressionEnd))
						{
							string vbType = TypeMapping.ToVb(typeName);
							CallConverter converter = new CallConverter(typeName, vbType, genericPart, "", new ConversionObject());
							int afterExpression = expressionEnd + 1;
							converter.Replace(ref line, "", ref expressionStart, ref afterExpression, "");
						}
					}
				}
			}
		}
	}

	public static void ReplaceKeywords(ref string line)
	{
		// Replaces each Java keyword in KeywordMap, such as this, null or super, with its VB word.
		// RestoreKeywords does the reverse mapping.
		foreach (string javaWord in KeywordMap.Keys)
		{
			line = CodeText.ReplaceWord(line, javaWord, KeywordMap[javaWord], true, true);
		}
	}

	public static void RestoreKeywords(ref string line)
	{
		foreach (KeyValuePair<string, string> pair in KeywordMap)
		{
			line = CodeText.ReplaceWord(line, pair.Value, pair.Key, true, true);
		}
	}

	/// <summary>
	/// Rewrites comparison and logical operators. Assignments may be pulled out of expressions
	/// first, except in method headers.
	/// </summary>
	public static void ConvertOperators(ref string line, LineKind lineKind, StringBuilder output, List<string> lines, ref int lineIndex, out bool handled)
	{
		handled = false;
		// A line that starts with "foo = New " skips the assignment extraction and the equality
		// rewrites. Only the logical operators are converted for it.
		if (!Ordinal.StartsWith(line, "foo = New "))
		{
			if (lineKind != LineKind.MethodHeader && lineKind != LineKind.AbstractMethodHeader)
			{
				ExpressionRules.ExtractAssignments(ref line, output, lines, ref lineIndex, ref handled);
				// When the extraction sets the line to "ignore", the method returns without any
				// operator rewriting.
				if (line == "ignore")
				{
					return;
				}
			}
			// "!=" is rewritten before "==", so that neither rewrite touches the other's output.
			// Both are done only in code, not inside strings.
			line = CodeText.ReplaceCode(line, "!=", "<>", true, false, true);
			line = CodeText.ReplaceCode(line, "==", "=", true, false, true);
		}
		ExpressionRules.ConvertLogicalOperators(ref line);
	}

	public static void MakeMembersPrivate(ref string line)
	{
		// With AllMembersPrivate, every access keyword becomes Private. Protected Friend is
		// replaced first, so that its Friend is not changed on its own.
		if (Options.Conversion.AllMembersPrivate)
		{
			line = CodeText.ReplaceWord(line, VbKeywords.Protected + " " + VbKeywords.Friend, VbKeywords.Private, false, true);
			line = CodeText.ReplaceWord(line, VbKeywords.Friend, VbKeywords.Private, false, true);
			line = CodeText.ReplaceWord(line, VbKeywords.Public, VbKeywords.Private, false, true);
		}
	}

	/// <summary>
	/// The qualified Convert methods are also treated as single-argument cast functions. Their
	/// target types are looked up with the qualified form in ConvertCastFunctions.
	/// </summary>
	private static readonly List<string> CastFunctionNames = new List<string>() {"Convert.ToInt32", "Convert.ToUInt32", "Convert.ToInt64", "Convert.ToUInt64", "Convert.ToInt16", "Convert.ToUInt16", "Convert.ToBoolean", "Convert.ToString", "Convert.ToDouble", "Convert.ToSingle", "Convert.ToChar", "Convert.ToDateTime", "Convert.ToByte", "Convert.ToSByte", "Convert.ToDecimal"};

	/// <summary>
	/// Maps Java keywords to VB words. ReplaceKeywords uses it forward, and RestoreKeywords uses it
	/// from value back to key.
	/// </summary>
	private static readonly Dictionary<string, string> KeywordMap = new Dictionary<string, string>()
	{
		{ "this", "Me" },
		{ JavaKeywords.Null, VbKeywords.Nothing },
		{ JavaKeywords.Super, VbKeywords.MyBase },
		{ JavaKeywords.New, VbKeywords.New },
		{ JavaKeywords.True, "True" },
		{ JavaKeywords.False, "False" },
		{ JavaKeywords.Return, VbKeywords.Return }
	};
}
