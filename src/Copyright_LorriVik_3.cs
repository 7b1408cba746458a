internal static partial class JavaLibraryConversion
{
	/// <summary>
	/// Tries a fixed order of rewrites on the list occurrence that ends at endIndex and returns
	/// true as soon as one of the helper rewrites or a Collections form claims it. The remove
	/// handling edits code but does not return, so control continues into the Collections.reverse
	/// and Collections.sort checks. Only the Collections branches move startIndex and endIndex; the
	/// member rewrites leave them as passed.
	/// </summary>
	private static bool ConvertListMethod(ref string code, string variableName, string typeArguments, ref int startIndex, ref int endIndex)
	{
		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "indexOf", "IndexOf"))
		{
			return true;
		}
		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "lastIndexOf", "LastIndexOf"))
		{
			return true;
		}
		if (Copyright_LorriVik_g2256.Copyright_LorriVik_g2261(ref code, endIndex, "equals", "SequenceEqual", 1))
		{
			_g509._g519();
			_g2194.Copyright_LorriVik_g2216(_g329.ListEqualsNotIdenticalToSequenceEqual_JavaToDotNet);
			return true;
		}

		if (Copyright_LorriVik_g2256.Copyright_LorriVik_g2261(ref code, endIndex, "sort", "Sort", 1))
		{
			return true;
		}

		// Java's List.remove is overloaded by index and by element, so this branch picks RemoveAt
		// or Remove from the argument. It is taken only when the argument list is non-empty and
		// splits into exactly one part on commas. An empty argument list, or two or more
		// arguments, leaves the call untouched.
		if (endIndex < code.Length && _g2542._g2565(code, endIndex, ".remove(", false, true, true))
		{
			int index = code.IndexOf('(', endIndex);
			string inParens = Copyright_LorriVik_g136._g142(code, index);
			if (inParens.Length > 0 && _g2542.Copyright_LorriVik_g2586(inParens, ',', false).Length == 1)
			{
				if (typeArguments.Length > 0)
				{
					// The element type is normalized before it is compared with the literal C# and
					// VB spellings of nullable int, short and long.
					string genericArgs = _g2510.Copyright_LorriVik_g2511(typeArguments);

					// A nullable integer element type makes an integer argument ambiguous between
					// an index and an element, so the argument itself is examined further. The
					// _g18 branch compares against C# angle-bracket spellings and the _g20 branch
					// against VB "(Of ...)" spellings.
					if ((global::App._g18 && (genericArgs == "<Nullable<int>>" || genericArgs == "<Nullable<short>>" || genericArgs == "<Nullable<long>>")) || (global::App._g20 && (genericArgs == _g2510.Copyright_LorriVik_g2511("(Of Nullable(Of Integer))") || genericArgs == _g2510.Copyright_LorriVik_g2511("(Of Nullable(Of Short))") || genericArgs == _g2510.Copyright_LorriVik_g2511("(Of Nullable(Of Long))"))))
					{
						// An argument starting with Convert.To, System.Convert.To, or the App._g63
						// text followed by a space is given Remove.
						if (_g2510._g2514(inParens, "Convert.To") || _g2510._g2514(inParens, "System.Convert.To") || _g2510._g2514(inParens, global::App._g63 + " "))
						{
							// Only ".remove".Length characters (7) from endIndex are replaced, so
							// the argument list and its parentheses stay exactly as written.
							code = _g2542._g2582(code, endIndex, ".remove".Length, ".Remove");
						}
						else
						{
							string argumentType, prefix, suffix;
							// When a type is found for the argument but a prefix or suffix is also
							// reported, Remove is chosen. With neither, only an int, short or long
							// type (Integer, Short or Long for VB) selects RemoveAt. For example,
							// list.remove(i) with an int i on a List<Nullable<int>> becomes
							// list.RemoveAt(i).
							if (_g2974._g2657(inParens, out argumentType, out prefix, out suffix, false, false))
							{
								if (prefix.Length > 0 || suffix.Length > 0)
								{
									code = _g2542._g2582(code, endIndex, ".remove".Length, ".Remove");
								}
								else
								{
									if (global::App._g18)
									{
										if (argumentType == "int" || argumentType == "short" || argumentType == "long")
										{
											code = _g2542._g2582(code, endIndex, ".remove".Length, ".RemoveAt");
										}
										else
										{
											code = _g2542._g2582(code, endIndex, ".remove".Length, ".Remove");
										}
									}
									else
									{
										if (global::App._g20)
										{
											if (argumentType == "Integer" || argumentType == "Short" || argumentType == "Long")
											{
												code = _g2542._g2582(code, endIndex, ".remove".Length, ".RemoveAt");
											}
											else
											{
												code = _g2542._g2582(code, endIndex, ".remove".Length, ".Remove");
											}
										}
									}
								}
							}
							else
							{
								// If no type can be found for the argument, the text keeps its
								// Java ".remove" spelling and only the message is recorded.
								_g2194.Copyright_LorriVik_g2216(_g329.CannotDetermineWhichOverloadOfRemoveMethodIsUsed_JavaToDotNet);
							}
						}
					}
					else
					{
						// For any other element type, the single check on the argument decides
						// between RemoveAt and Remove. The same check is used below when no type
						// arguments are known.
						if (_g2974.Copyright_LorriVik_g3091(inParens))
						{
							code = _g2542._g2582(code, endIndex, ".remove".Length, ".RemoveAt");
						}
						else
						{
							code = _g2542._g2582(code, endIndex, ".remove".Length, ".Remove");
						}
					}
				}
				else
				{
					if (_g2974.Copyright_LorriVik_g3091(inParens))
					{
						code = _g2542._g2582(code, endIndex, ".remove".Length, ".RemoveAt");
					}
					else
					{
						code = _g2542._g2582(code, endIndex, ".remove".Length, ".Remove");
					}
				}
			}
		}

		// Rewrites Collections.reverse(x), with or without the java.util qualifier, into
		// x.Reverse(). It requires the text before the variable to end with the call's opening
		// parenthesis.
		if (startIndex > 0 && _g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "Collections.reverse(", false, true, true))
		{
			int startSectionIndex = code.LastIndexOf('(', startIndex);
			int endSectionIndex = Copyright_LorriVik_g136._g144(code, startSectionIndex);
			// The text between the matched parentheses must equal variableName exactly, so an
			// argument such as x.subList(0, 2) is not rewritten. A -1 result means no matching
			// closing parenthesis was found.
			if (endSectionIndex > -1 && Copyright_LorriVik_g136._g142(code, startSectionIndex, endSectionIndex) == variableName)
			{
				int collectionsIndex;
				// For the qualified form, the replaced span starts at "java" so that the whole
				// qualifier disappears with the call.
				if (_g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "java.util.Collections.reverse(", false, true, true))
				{
					collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "java", startIndex);
				}
				else
				{
					collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "Collections", startIndex);
				}
				// The span runs from the start of the call through the closing parenthesis. For
				// example, with "Collections.reverse(xs)" at 0, '(' is at 19 and ')' at 22, so 23
				// characters become "xs.Reverse()".
				code = _g2542._g2582(code, collectionsIndex, 1 + endSectionIndex - collectionsIndex, variableName + ".Reverse()");
				// The indexes are recomputed by searching for variableName from the start of the
				// replaced span, so the caller's indexes point at the variable inside the
				// rewritten text.
				startIndex = _g2542._g2588(code, variableName, collectionsIndex, true);
				endIndex = startIndex + variableName.Length;
				return true;
			}
		}

		// Rewrites Collections.sort with the list alone or the list plus a comparator. The first
		// argument must be exactly the variable, and calls with three or more arguments are left
		// as they are.
		if (startIndex > 0 && _g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "Collections.sort(", false, true, true))
		{
			int startSectionIndex = code.LastIndexOf('(', startIndex);
			int endSectionIndex = Copyright_LorriVik_g136._g144(code, startSectionIndex);
			if (endSectionIndex > -1)
			{
				string[] args = _g2542.Copyright_LorriVik_g2586(Copyright_LorriVik_g136._g142(code, startSectionIndex, endSectionIndex), ',', false);
				if (args.Length == 1 || args.Length == 2)
				{
					if (args[0].Trim() == variableName)
					{
						int collectionsIndex;
						if (_g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "java.util.Collections.sort(", false, true, true))
						{
							collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "java", startIndex);
						}
						else
						{
							collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "Collections", startIndex);
						}
						if (args.Length == 1)
						{
							code = _g2542._g2582(code, collectionsIndex, 1 + endSectionIndex - collectionsIndex, variableName + ".Sort()");
						}
						else
						{
							// In this case the converted Sort overload is Sort(Comparison).
							code = _g2542._g2582(code, collectionsIndex, 1 + endSectionIndex - collectionsIndex, variableName + ".Sort(" + args[1].Trim() + ")");
						}
						startIndex = _g2542._g2588(code, variableName, collectionsIndex, true);
						endIndex = startIndex + variableName.Length;
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Tries each rewrite in turn on the collection occurrence ending at endIndex and returns true
	/// at the first one that applies. Only the Collections.min and Collections.max forms reposition
	/// startIndex and endIndex.
	/// </summary>
	public static bool ConvertCollectionMethod(ref string code, string variableName, ref int startIndex, ref int endIndex)
	{
		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "toArray()", "ToArray()"))
		{
			return true;
		}
		if (_g2012(ref code, variableName, ref startIndex, ref endIndex))
		{
			return true;
		}
		// isEmpty() becomes the comparison "Count == 0", after which a further call may adjust
		// code and both indexes.
		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "isEmpty()", "Count == 0"))
		{
			_g337.Copyright_LorriVik_g366(ref code, ref startIndex, ref endIndex);
			return true;
		}
		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "size()", "Count"))
		{
			return true;
		}

		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "add", "Add"))
		{
			return true;
		}
		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "clear", "Clear"))
		{
			return true;
		}
		if (Copyright_LorriVik_g2256._g2260(ref code, endIndex, "contains", "Contains"))
		{
			return true;
		}

		// For retainAll, removeAll and containsAll, the literal text with its opening parenthesis
		// is checked first, and only then is the call renamed to the helper method name. A success
		// also registers CollectionHelper with the converter.
		if (endIndex < code.Length)
		{
			if (_g2542._g2565(code, endIndex, ".retainAll(", false, true, true) && Copyright_LorriVik_g2256.Copyright_LorriVik_g2261(ref code, endIndex, "retainAll", JavaToVBHelperClasses.CollectionRetainAllHelperMethodName, 1))
			{
				JavaToVBConverter._g3697.Copyright_LorriVik_g3706(JavaToVBConverter.Copyright_LorriVik_g3696.CollectionHelper);
				return true;
			}
			if (_g2542._g2565(code, endIndex, ".removeAll(", false, true, true) && Copyright_LorriVik_g2256.Copyright_LorriVik_g2261(ref code, endIndex, "removeAll", JavaToVBHelperClasses.CollectionRemoveAllHelperMethodName, 1))
			{
				JavaToVBConverter._g3697.Copyright_LorriVik_g3706(JavaToVBConverter.Copyright_LorriVik_g3696.CollectionHelper);
				return true;
			}
			if (_g2542._g2565(code, endIndex, ".containsAll(", false, true, true) && Copyright_LorriVik_g2256.Copyright_LorriVik_g2261(ref code, endIndex, "containsAll", JavaToVBHelperClasses.CollectionContainsAllHelperMethodName, 1))
			{
				JavaToVBConverter._g3697.Copyright_LorriVik_g3706(JavaToVBConverter.Copyright_LorriVik_g3696.CollectionHelper);
				return true;
			}
		}

		// Collections.min(x) and Collections.max(x) become x.Min() and x.Max(). The overloads that
		// also take a comparator are not matched, because the parenthesized text "x, cmp" differs
		// from variableName.
		if (startIndex > 0 && _g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "Collections.min(", false, true, true))
		{
			int startSectionIndex = code.LastIndexOf('(', startIndex);
			int endSectionIndex = Copyright_LorriVik_g136._g144(code, startSectionIndex);
			if (endSectionIndex > -1 && Copyright_LorriVik_g136._g142(code, startSectionIndex, endSectionIndex) == variableName)
			{
				int collectionsIndex;
				if (_g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "java.util.Collections.min(", false, true, true))
				{
					collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "java", startIndex);
				}
				else
				{
					collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "Collections", startIndex);
				}
				// The replaced length counts from the start of "Collections" or "java" through the
				// closing parenthesis, following the same arithmetic as the reverse case.
				code = _g2542._g2582(code, collectionsIndex, 1 + endSectionIndex - collectionsIndex, variableName + ".Min()");
				startIndex = _g2542._g2588(code, variableName, collectionsIndex, true);
				endIndex = startIndex + variableName.Length;
				return true;
			}
		}
		if (startIndex > 0 && _g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "Collections.max(", false, true, true))
		{
			int startSectionIndex = code.LastIndexOf('(', startIndex);
			int endSectionIndex = Copyright_LorriVik_g136._g144(code, startSectionIndex);
			if (endSectionIndex > -1 && Copyright_LorriVik_g136._g142(code, startSectionIndex, endSectionIndex) == variableName)
			{
				int collectionsIndex;
				if (_g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "java.util.Collections.max(", false, true, true))
				{
					collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "java", startIndex);
				}
				else
				{
					collectionsIndex = _g2510.Copyright_LorriVik_g2521(code, "Collections", startIndex);
				}
				code = _g2542._g2582(code, collectionsIndex, 1 + endSectionIndex - collectionsIndex, variableName + ".Max()");
				startIndex = _g2542._g2588(code, variableName, collectionsIndex, true);
				endIndex = startIndex + variableName.Length;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Finds the first '(' at or after startIndex and its matching ')'. It then runs a new
	/// converter for typeName over the code that starts just after that parenthesis. When either
	/// parenthesis is missing, code and position are left unchanged.
	/// </summary>
	private static void ConvertExpressionAfterCall(ref string code, string typeName, ref int position, int startIndex)
	{
		int openingParenIndex = code.IndexOf('(', startIndex);
		if (openingParenIndex > -1)
		{
			int closingParenIndex = Copyright_LorriVik_g136._g144(code, openingParenIndex);
			if (closingParenIndex > -1)
			{
				int beginningOfExpression = closingParenIndex + 1;

				// The converter gets empty strings for its other text arguments and a fresh _g770
				// instance, so no state is shared with earlier conversions.
				JavaToVBConverter._g3855 converter = new JavaToVBConverter._g3855(typeName, JavaToVBConverter._g3950.Copyright_LorriVik_g3956(typeName), "", "", new _g770());
				converter._g3908(ref code, "", ref position, ref beginningOfExpression, "");
			}
		}
	}

	/// <summary>
	/// Turns a Java multi-catch type list such as "IOException | SQLException e" into one catch of
	/// Exception filtered by type. With _g18 it emits "catch (Exception e) when (e is IOException
	/// || e is SQLException)". With _g20 it emits "Catch e As Exception When TypeOf e Is
	/// IOException OrElse TypeOf e Is SQLException". If neither flag is set, line is unchanged.
	/// </summary>
	public static void ConvertMultiCatch(ref string line, string caughtTypes)
	{
		string[] exceptions = _g2542.Copyright_LorriVik_g2586(caughtTypes, '|', false);

		// This stays empty until the first piece that contains a space supplies a variable name.
		// Pieces without a variable are accepted alongside it.
		string exceptionVariable = "";
		bool allExceptionsSharePart2 = true;
		System.Collections.Generic.List<string> caughtExceptions = new System.Collections.Generic.List<string>();
		for (int exceptionIndex = 0; exceptionIndex < exceptions.Length; exceptionIndex++)
		{
			string currentException = exceptions[exceptionIndex].Trim();

			string vbException;
			// Multi-catch allows for a variable at the end of the caught exceptions:
			int index = currentException.IndexOf(' ');
			if (index > -1)
			{
				string currentExceptionVariable = currentException.Substring(index).Trim();
				if (exceptionVariable.Length == 0)
				{
					exceptionVariable = currentExceptionVariable;
				}
				else if (currentExceptionVariable != exceptionVariable)
				{
					// Two different variable names end the scan. The partly filled list is then
					// ignored and only the message is recorded.
					allExceptionsSharePart2 = false;
					break;
				}

				vbException = currentException.Substring(0, index).Trim();
			}
			else
			{
				vbException = currentException;
			}

			caughtExceptions.Add(vbException);
		}

		if (allExceptionsSharePart2)
		{
			if (exceptionVariable.Length == 0)
			{
				// With no variable named in any piece, "ex" is used both in the catch clause and
				// in every type test.
				exceptionVariable = "ex";
			}
			string whenExpression = "";
			for (int i = 0; i < caughtExceptions.Count; i++)
			{
				if (i > 0)
				{
					if (global::App._g18)
					{
						whenExpression += " || ";
					}
					else if (global::App._g20)
					{
						whenExpression += " OrElse ";
					}
				}

				if (global::App._g18)
				{
					whenExpression += exceptionVariable + " is " + caughtExceptions[i];
				}
				else if (global::App._g20)
				{
					whenExpression += "TypeOf " + exceptionVariable + " Is " + caughtExceptions[i];
				}
			}

			if (global::App._g18)
			{
				// Whatever _g2560 returns for the old line is kept in front, and the rest of the
				// line is replaced by the generated catch clause.
				line = _g2542._g2560(line) + "catch (Exception " + exceptionVariable + ") when (" + whenExpression + ")";
				return;
			}
			else if (global::App._g20)
			{
				line = _g2542._g2560(line) + "Catch " + exceptionVariable + " As Exception When " + whenExpression;
				return;
			}
		}
		else
		{
			_g2194.Copyright_LorriVik_g2216(_g329.MultiCatch_JavaToDotNet);
		}
	}

	/// <summary>
	/// Rewrites members used on an Optional-like or nullable variable. compareTo and the float or
	/// double isNaN and isInfinite forms return at the first rewrite that applies. The accessor
	/// chain below changes at most one member per call and never moves startIndex or endIndex.
	/// </summary>
	public static void ConvertOptionalMember(ref string code, string typeName, string variableName, ref int startIndex, ref int endIndex)
	{
		if (Copyright_LorriVik_g2256.Copyright_LorriVik_g2261(ref code, endIndex, "compareTo", "Value.CompareTo", 1))
		{
			return;
		}

		// The numeric family is chosen by substring match on typeName: "float" or "double" for C#
		// output, "Single" or "Double" for VB output.
		if ((global::App._g18 && typeName.Contains("float")) || (global::App._g20 && typeName.Contains("Single")))
		{

			if (Copyright_LorriVik_g2256.Copyright_LorriVik_g2271(ref code, "isNaN", "float.IsNaN"))
			{
				return;
			}

			if (Copyright_LorriVik_g2256.Copyright_LorriVik_g2271(ref code, "isInfinite", "float.IsInfinity"))
			{
				return;
			}
		}
		else if ((global::App._g18 && typeName.Contains("double")) || (global::App._g20 && typeName.Contains("Double")))
		{
			if (Copyright_LorriVik_g2256.Copyright_LorriVik_g2271(ref code, "isNaN", "double.IsNaN"))
			{
				return;
			}
			if (Copyright_LorriVik_g2256.Copyright_LorriVik_g2271(ref code, "isInfinite", "double.IsInfinity"))
			{
				return;
			}
		}

		if (endIndex < code.Length)
		{
			if (_g2542._g2565(code, endIndex, ".isPresent()", false, true, true))
			{
				code = _g2542._g2582(code, endIndex, ".isPresent()".Length, ".HasValue");
			}
			else if (_g2542._g2565(code, endIndex, ".isEmpty()", false, true, true))
			{
				// isEmpty replaces the variable and the call together, starting at startIndex, so
				// that the negation lands in front. For example, "opt.isEmpty()" becomes " !
				// opt.HasValue".
				code = _g2542._g2582(code, startIndex, variableName.Length + ".isEmpty()".Length, " ! " + variableName + ".HasValue");
			}
			else if (_g2542._g2565(code, endIndex, ".get()", false, true, true))
			{
				code = _g2542._g2582(code, endIndex, ".get()".Length, ".Value");
			}
			else if (_g2542._g2565(code, endIndex, ".getAsInt()", false, true, true))
			{
				code = _g2542._g2582(code, endIndex, ".getAsInt()".Length, ".Value");
			}
			else if (_g2542._g2565(code, endIndex, ".getAsLong()", false, true, true))
			{
				code = _g2542._g2582(code, endIndex, ".getAsLong()".Length, ".Value");
			}
			else if (_g2542._g2565(code, endIndex, ".getAsDouble()", false, true, true))
			{
				code = _g2542._g2582(code, endIndex, ".getAsDouble()".Length, ".Value");
			}
			else if (global::App._g20 && _g2542._g2565(code, endIndex, ".@orElse(", false, true, true))
			{
				code = _g2542._g2582(code, endIndex, ".@orElse(".Length, ".GetValueOrDefault(");
			}
			else if (global::App._g18 && _g2542._g2565(code, endIndex, ".orElse(", false, true, true))
			{
				code = _g2542._g2582(code, endIndex, ".orElse(".Length, ".GetValueOrDefault(");
			}
		}
	}

	/// <summary>
	/// Replaces Optional type names with System.Nullable, in VB or C# spelling depending on the
	/// output flag. A generic Optional is replaced only when its type argument passes _g3112;
	/// otherwise it stays. The scan stops at once if App._g79 becomes set.
	/// </summary>
	public static void ConvertOptionalTypes(ref string code)
	{
		if (global::App._g20)
		{
			code = _g2542._g2584(code, "java.util.@Optional", "@Optional", true, true);
			int optionalTypeIndex = -1;
			// Each search resumes one character after the last match, so a replaced occurrence is
			// never revisited unless the new text contains the search word again.
			while ((optionalTypeIndex = _g2542._g2588(code, "@Optional", optionalTypeIndex + 1, true)) > -1)
			{
				if (global::App._g79)
				{
					return;
				}

				int optionalTypeEndIndex = optionalTypeIndex + "@Optional".Length;
				// Only an Optional followed by "(Of " is rewritten. The whole span from the type
				// name through the matching ')' becomes System.Nullable(Of ...).
				if (optionalTypeEndIndex < code.Length && _g2542._g2565(code, optionalTypeEndIndex, "(Of ", true, true, true))
				{
					int openGenericIndex = code.IndexOf('(', optionalTypeEndIndex);

					int closeParenIndex = Copyright_LorriVik_g136._g144(code, openGenericIndex);
					if (closeParenIndex > -1)
					{
						string genericArgs = _g1652._g1667(code.Substring(openGenericIndex, 1 + closeParenIndex - openGenericIndex));

						if (_g2974._g3112(genericArgs))
						{
							code = _g2542._g2582(code, optionalTypeIndex, 1 + closeParenIndex - optionalTypeIndex, "System.Nullable(Of " + genericArgs + ")");
						}
					}
				}
			}

			// OptionalInt, OptionalLong, and OptionalDouble don't require the Of part after it, so do them separately.
			code = _g2542._g2584(code, "OptionalInt", "System.Nullable(Of Integer)", true, true);
			code = _g2542._g2584(code, "java.util.OptionalInt", "System.Nullable(Of Integer)", true, true);
			code = _g2542._g2584(code, "OptionalLong", "System.Nullable(Of Long)", true, true);
			code = _g2542._g2584(code, "java.util.OptionalLong", "System.Nullable(Of Long)", true, true);
			code = _g2542._g2584(code, "OptionalDouble", "System.Nullable(Of Double)", true, true);
			code = _g2542._g2584(code, "java.util.OptionalDouble", "System.Nullable(Of Double)", true, true);
		}
		else if (global::App._g18)
		{
			// Handle "java.util." first so "Optional" doesn't partially replace it.
			code = _g2542._g2584(code, "java.util.Optional", "Optional", true, true);

			int optionalTypeIndex = -1;
			while ((optionalTypeIndex = _g2542._g2588(code, "Optional", optionalTypeIndex + 1, true)) > -1)
			{
				if (global::App._g79)
				{
					return;
				}

				int optionalTypeEndIndex = optionalTypeIndex + "Optional".Length;
				// Only an Optional whose following character, as reported by _g2603, is '<' is
				// handled. The matching '>' is found by _g165, and a -1 result leaves the text
				// alone.
				if (optionalTypeEndIndex < code.Length && _g2542._g2603(code, optionalTypeEndIndex) == '<')
				{
					int openGenericIndex = code.IndexOf('<', optionalTypeEndIndex);

					int closeAngleBracketIndex = Copyright_LorriVik_g136._g165(code, openGenericIndex);
					if (closeAngleBracketIndex > -1)
					{
						string genericArgs = _g1652._g1667(code.Substring(openGenericIndex, 1 + closeAngleBracketIndex - openGenericIndex));

						if (_g2974._g3112(genericArgs))
						{
							// The replaced span runs from the start of "Optional" through the
							// closing angle bracket.
							code = _g2542._g2582(code, optionalTypeIndex, 1 + closeAngleBracketIndex - optionalTypeIndex, "System.Nullable<" + genericArgs + ">");
						}
					}
				}
			}

			// OptionalInt, OptionalLong, and OptionalDouble don't require the <> part after it, so do them separately.
			code = _g2542._g2584(code, "OptionalInt", "System.Nullable<int>", true, true);
			code = _g2542._g2584(code, "java.util.OptionalInt", "System.Nullable<int>", true, true);
			code = _g2542._g2584(code, "OptionalLong", "System.Nullable<long>", true, true);
			code = _g2542._g2584(code, "java.util.OptionalLong", "System.Nullable<long>", true, true);
			code = _g2542._g2584(code, "OptionalDouble", "System.Nullable<double>", true, true);
			code = _g2542._g2584(code, "java.util.OptionalDouble", "System.Nullable<double>", true, true);
		}
	}

	/// <summary>
	/// Decides whether to insert ".Value" right after the nullable occurrence at
	/// startIndex..endIndex, and returns true only when it inserts it. Insertion at endIndex leaves
	/// startIndex valid, but the text after it shifts by six characters.
	/// </summary>
	public static bool AppendNullableValue(ref string code, _g183 type, int startIndex, int endIndex)
	{
		if (endIndex < code.Length)
		{
			string followingText = code.Substring(endIndex).TrimStart(new char[0]);
			if (_g2510._g2514(followingText, ".Value"))
			{
				return false;
			}
			if (_g2510._g2514(followingText, "==") || _g2510._g2514(followingText, "!=")) // Reason: Nullable types can always be compared with "==" and "!=".
			{
				return false;
			}
			if (_g2510._g2514(followingText, "+=") || _g2510._g2514(followingText, "-=") || _g2510._g2514(followingText, "*=") || _g2510._g2514(followingText, "/=") || _g2510._g2514(followingText, "%=") || _g2510._g2514(followingText, "&=") || _g2510._g2514(followingText, "|=") || _g2510._g2514(followingText, "^=")) // Reason: Nullable types can always stand alone before "+=", "-=", "*=", "/=", "%=", "&=", "|=", or "^=".
			{
				return false;
			}
			// A following member access accepted by _g1713._g1727 also needs no ".Value".
			if (_g2510._g2512(followingText, '.') && _g1713._g1727(followingText))
			{
				return false;
			}
		}
		// A Boolean nullable gets ".Value" when it is an operand of && or ||. That includes the
		// negated form, so "a || !flag" becomes "a || !flag.Value".
		if (type == _g183.Boolean)
		{
			if (startIndex > 0)
			{
				if (_g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "&&", true, true, true) || _g2542.Copyright_LorriVik_g2566(code, startIndex - 1, "||", true, true, true))
				{
					code = code.Insert(endIndex, ".Value");
					return true;
				}
				if (_g2542._g2605(code, startIndex - 1) == '!')
				{
					// The '!' found here must itself follow && or ||. A negation at the very start
					// of code (index 0) is not treated as part of a logical expression.
					int index = code.LastIndexOf('!', startIndex - 1);
					if (index > 0)
					{
						if (_g2542.Copyright_LorriVik_g2566(code, index - 1, "&&", true, true, true) || _g2542.Copyright_LorriVik_g2566(code, index - 1, "||", true, true, true))
						{
							code = code.Insert(endIndex, ".Value");
							return true;
						}
					}
				}
			}
			if (endIndex < code.Length)
			{
				if (_g2542._g2565(code, endIndex, "&&", true, true, true) || _g2542._g2565(code, endIndex, "||", true, true, true))
				{
					code = code.Insert(endIndex, ".Value");
					return true;
				}
			}
		}
		else if (_g2974._g3104(type))
		{
			if (startIndex > 0)
			{
				string precedingText = code.Substring(0, startIndex).TrimEnd(new char[0]);
				// '+' is handled on its own: the type of the other operand is looked up, and
				// ".Value" is added only when no type is found or the type fails _g3088.
				if (_g2510._g2513(precedingText, '+'))
				{
					string operandType = _g2713._g2782(precedingText, precedingText.Length - 1, Copyright_LorriVik_g2711.None);
					if (operandType.Length == 0 || !_g2974._g3088(operandType))
					{
						code = code.Insert(endIndex, ".Value");
						return true;
					}
				}
				else if (_g2510._g2513(precedingText, '-') || _g2510._g2513(precedingText, '*') || _g2510._g2513(precedingText, '/') || (_g2510._g2513(precedingText, '&') && !_g2510.Copyright_LorriVik_g2516(precedingText, "&&")) || (_g2510._g2513(precedingText, '|') && !_g2510.Copyright_LorriVik_g2516(precedingText, "||")))
				{
					code = code.Insert(endIndex, ".Value");
					return true;
				}
			}

			if (endIndex < code.Length)
			{
				string nextText = code.Substring(endIndex).TrimStart(new char[0]);
				// The following-side checks mirror the preceding-side ones, using the text after
				// endIndex with leading whitespace trimmed.
				if (_g2510._g2512(nextText, '+'))
				{
					string operandType = _g2713._g2783(nextText, 0, Copyright_LorriVik_g2711.None);
					if (operandType.Length == 0 || !_g2974._g3088(operandType))
					{
						code = code.Insert(endIndex, ".Value");
						return true;
					}
				}
				else if (_g2510._g2512(nextText, '-') || _g2510._g2512(nextText, '*') || _g2510._g2512(nextText, '/') || (_g2510._g2512(nextText, '&') && !_g2510._g2514(nextText, "&&")) || (_g2510._g2512(nextText, '|') && !_g2510._g2514(nextText, "||")))
				{
					code = code.Insert(endIndex, ".Value");
					return true;
				}
			}
		}

		return false;
	}
}
