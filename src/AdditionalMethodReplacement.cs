/*
 * Rewrites Java collection calls found in one line of source text into .NET collection calls, in
 * C# form when App.AddKeyword is set and in VB.NET form when App.VBnetKeyword is set. Each
 * rewriter takes the line by ref, the variable name, and two positions: SearchStart, where the
 * variable starts, and ParseLen, just past it, where the ".method(" text begins. Each tries a
 * fixed sequence of patterns and usually returns after the first rewrite that applies, so the
 * order of the checks decides which mapping wins. Some rewrites also register helper program
 * files, helper usage or imports that the generated code relies on. ReplaceCollectionViewType
 * adjusts declared types instead, using the map types recorded in VariableTypeRegistry.Current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JavaToVBConverter
{
	internal static partial class AdditionalMethodReplacement
	{
		/// <summary>
		/// Maps Java HashMap/Hashtable members onto dictionary members. CsharpNoDoubleColonOperator
		/// selects a second set of targets: isEmpty becomes IsEmpty, putIfAbsent becomes GetOrAdd,
		/// add becomes TryAdd, and containsValue is only given an import. The method returns after
		/// the first check that reports a rewrite. The last step, the put handler, runs only when
		/// nothing earlier matched.
		/// </summary>
		public static void ReplaceHashMapMethods(ref string FinishedLine, string CsharpVarName, ref int SearchStart, ref int ParseLen, bool ContainsMethodParams, bool isClassDefinition, bool CsharpNoDoubleColonOperator)
		{

		if (CsharpNoDoubleColonOperator)
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "isEmpty()", "IsEmpty"))
			{
				return;
			}
		}
		else
		{
			// isEmpty() becomes the comparison "Count == 0". The negation helper then gets
			// SearchStart and ParseLen by ref, so it can handle a preceding "!" and keep both
			// positions in step with any text it adds.
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "isEmpty()", "Count == 0"))
			{
				ConditionHelper.PutNegativeConditionInParentheses(ref FinishedLine, ref SearchStart, ref ParseLen);
				return;
			}
		}

		if (CsharpNoDoubleColonOperator)
		{
			if (DotNetToJavaStringHelper.ReplaceMethodNameWithParamCount(ref FinishedLine, ParseLen, "putIfAbsent", "GetOrAdd", 2))
			{
				return;
			}
		}
		else
		{
			// With no GetOrAdd target, putIfAbsent is expanded into a guarded Add. This branch
			// does not return, so the rewritten line still passes through the later checks at the
			// same ParseLen.
			if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".putIfAbsent(", false, true, true))
			{
				// The expansion replaces the whole line, so it is only attempted when nothing but
				// whitespace comes before the variable, that is, when the call starts the
				// statement.
				if (SearchStart == 0 || (FinishedLine.Substring(0, SearchStart)).Trim().Length == 0)
				{
					int ParamOpenParenIndex = FinishedLine.IndexOf('(', ParseLen);
					int ParamCloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, ParamOpenParenIndex);
					if (ParamCloseParenIndex > -1)
					{
						string MethodParams = ParseTools.GetParamsAsString(FinishedLine, ParamOpenParenIndex, ParamCloseParenIndex);
						if (MethodParams.Length > 0)
						{
							string[] MethodParamArray = StringFunctions.SplitMethodParams(MethodParams, ',', false);
							if (MethodParamArray.Length == 2)
							{
								string KeyParam = MethodParamArray[0].Trim();
								string ValueParam = MethodParamArray[1].Trim();

								if (App.AddKeyword)
								{
									// The new line is the original indentation plus the generated
									// statement. For example, "    m.putIfAbsent(k, v);" becomes "
									// if (!m.ContainsKey(k)) m.Add(k, v);". Text after the call's
									// closing parenthesis is not carried over.
									FinishedLine = StringFunctions.GetPrecedingWhiteSpace(FinishedLine) + "if (!" + CsharpVarName + ".ContainsKey(" + KeyParam + ")) " + CsharpVarName + ".Add(" + KeyParam + ", " + ValueParam + ");";
								}
								else if (App.VBnetKeyword)
								{
									FinishedLine = StringFunctions.GetPrecedingWhiteSpace(FinishedLine) + "If Not " + CsharpVarName + ".ContainsKey(" + KeyParam + ") : " + CsharpVarName + ".Add(" + KeyParam + ", " + ValueParam + ")";
								}
							}
						}
					}
				}
			}
		}

		// Java's size() method becomes the Count property, so the parentheses are dropped along
		// with the name.
		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "size()", "Count"))
		{
			return;
		}

		if (CsharpNoDoubleColonOperator)
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "add", "TryAdd"))
			{
				return;
			}
		}
		else
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "add", "Add"))
			{
				return;
			}
		}

		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "clear", "Clear"))
		{
			return;
		}

		// Java Hashtable.contains tests values rather than keys, hence the mapping to
		// ContainsValue.
		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "contains", "ContainsValue"))
		{
			return;
		}

		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "remove", "Remove"))
		{
			return;
		}

		// putAll is rewritten only when it has exactly one argument. The new name comes from
		// JavaToVBHelperClasses, so the HashMap helper file is queued to supply it.
		if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".putAll(", false, true, true) && DotNetToJavaStringHelper.ReplaceMethodNameWithParamCount(ref FinishedLine, ParseLen, "putAll", JavaToVBHelperClasses.HashMapPutAllHelperMethodName, 1))
		{
			ProgramFilesToBeAddedOrUpdated.AddProgram(VBconversionHelperProgramFile.HashMapHelper);
			return;
		}

		if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".entrySet()", false, true, true))
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "entrySet()", JavaToVBHelperClasses.HashMapEntrySetHelperMethodName + "()"))
			{
				ProgramFilesToBeAddedOrUpdated.AddProgram(VBconversionHelperProgramFile.HashMapHelper);
				return;
			}
		}

		// Inside a class definition without method parameters, containsKey maps to Contains;
		// everywhere else it maps to ContainsKey.
		if (isClassDefinition && !ContainsMethodParams)
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "containsKey(", "Contains("))
			{
				return;
			}
		}
		else
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "containsKey(", "ContainsKey("))
			{
				return;
			}
		}

		if (CsharpNoDoubleColonOperator)
		{
			// Under this flag the containsValue text is left unchanged, and only the import is
			// recorded.
			if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".containsValue(", false, true, true))
			{
				MiscFunctions.AddImport(ImportFunctions.NoDoNetDictionaryContainsValueMethod_JavaToDotNet);
				return;
			}
		}
		else
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "containsValue(", "ContainsValue("))
			{
				return;
			}
		}

		// After values() becomes Values, the iterator rewriter gets the phrase "m.Values" and a
		// local position just past ".Values", so a chained call such as "m.values().iterator()"
		// can be handled. The caller's ParseLen is not moved.
		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "values()", "Values"))
		{
			string ReplaceEnumeratorMethodPhrase = CsharpVarName + ".Values";
			int NewParseLen = ParseLen + ".Values".Length;
			ReplaceIteratorMethod(ref FinishedLine, ReplaceEnumeratorMethodPhrase, ref SearchStart, ref NewParseLen);
			return;
		}

		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "keySet()", "Keys"))
		{
			string ReplaceEnumeratorMethodPhrase = CsharpVarName + ".Keys";
			int NewParseLen = ParseLen + ".Keys".Length;
			ReplaceIteratorMethod(ref FinishedLine, ReplaceEnumeratorMethodPhrase, ref SearchStart, ref NewParseLen);
			return;
		}

		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "elements()", "Values.GetEnumerator()"))
		{
			return;
		}

		if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "keys()", "Keys.GetEnumerator()"))
		{
			return;
		}

		// When the option is on, get maps to the null-returning helper GetValueOrNull, and the
		// helper file is registered. Otherwise the generic get handler at the next step is tried.
		if (Options.Default.MapGetConvertedNullSafe && DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "get", "GetValueOrNull"))
		{
			ProgramFilesToBeAddedOrUpdated.AddProgram(VBconversionHelperProgramFile.HashMapHelper);
			return;
		}

		if (DotNetToJavaStringHelper.ReplaceHashTableOrMapGetMethod(ref FinishedLine, CsharpVarName, SearchStart, "get"))
		{
			return;
		}

		if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".getOrDefault(", false, true, true))
		{
			if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "getOrDefault", JavaToVBHelperClasses.HashMapGetOrDefaultHelperMethodName))
			{
				ProgramFilesToBeAddedOrUpdated.AddProgram(VBconversionHelperProgramFile.HashMapHelper);
				return;
			}
		}

		// This is the final fallback for put, and its result is not needed because nothing follows
		// it.
		DotNetToJavaStringHelper.ReplaceSimplePutMethod(ref FinishedLine, CsharpVarName, "put");
	}

		/// <summary>
		/// Maps Java Vector/ArrayList members onto List members. VectorTypeParameter is the
		/// type-argument text including its brackets, e.g. "&lt;String&gt;", because it is appended
		/// directly after "List". AfterEqualsSign enables the rewrites that cast the variable to a
		/// concrete List type.
		/// </summary>
		public static void ReplaceVectorMethods(ref string FinishedLine, string CsharpVarName, ref int SearchStart, ref int ParseLen, string VectorTypeParameter, bool AfterEqualsSign)
		{
				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "forEach(", "ForEach("))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "trimToSize()", "TrimExcess()"))
				{
					return;
				}

				// toArray is rewritten only when its argument is an array creation ("new ...").
				// The whole span from the dot to the closing parenthesis is replaced.
				if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".toArray(", false, true, true))
				{
					int ParamOpenParenIndex = FinishedLine.IndexOf('(', ParseLen);
					int ParamCloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, ParamOpenParenIndex);
					if (ParamCloseParenIndex > -1)
					{
						string MethodParams = ParseTools.GetParamsAsString(FinishedLine, ParamOpenParenIndex, ParamCloseParenIndex);
						if (MethodParams.Length > 0)
						{
							if (App.VBnetKeyword ? IgnoreCaseStringFunctions.StartsWith(MethodParams, "new ") || IgnoreCaseStringFunctions.StartsWith(MethodParams, "New ") : IgnoreCaseStringFunctions.StartsWith(MethodParams, "new "))
							{
								if (VectorTypeParameter.Length > 0)
								{
									// The ToArray edit at ParseLen is made before the cast is
									// inserted at SearchStart. Doing the later position first
									// keeps ParseLen and ParamCloseParenIndex valid for this edit.
									FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, 1 + ParamCloseParenIndex - ParseLen, ".ToArray()");

									if (AfterEqualsSign)
									{
										if (App.AddKeyword)
										{
											// C# example with "<String>": "x = v.toArray(new
											// String[0])" becomes "x =
											// ((System.Collections.Generic.List<String>)v).ToArray()".
											string DotNetListType = "(System.Collections.Generic.List" + VectorTypeParameter + ")";
											FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, SearchStart, CsharpVarName.Length, "(" + DotNetListType + CsharpVarName + ")");
											// Both positions are shifted by the "(" plus the cast
											// text, so SearchStart again points at the variable
											// and ParseLen just past it, at the inserted ")".
											SearchStart += 1 + DotNetListType.Length;
											ParseLen += 1 + DotNetListType.Length;
										}
										else if (App.VBnetKeyword)
										{
											FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, SearchStart, CsharpVarName.Length, "CType(" + CsharpVarName + ", System.Collections.Generic.List" + VectorTypeParameter + ")");
											SearchStart += "CType(".Length;
											ParseLen += "CType(".Length;
										}
									}
								}
								else
								{
									// Without a type parameter, the text after "new " is converted
									// to a .NET type name and passed to ToArray as a Type
									// argument: typeof in C#, GetType in VB.
									string DotNetTypeArrayName = TypeNameFunctions.ChangeNamespaceForDotNet(MethodParams.Substring("new ".Length).Trim(), 0);
									if (App.AddKeyword)
									{
										FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, 1 + ParamCloseParenIndex - ParseLen, ".ToArray(typeof(" + DotNetTypeArrayName + "))");
									}
									else if (App.VBnetKeyword)
									{
										FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, 1 + ParamCloseParenIndex - ParseLen, ".ToArray(GetType(" + DotNetTypeArrayName + "))");
									}
								}

								return;
							}
						}
					}
				}

				// Java add(element) maps to Add. Java add(index, element) has the same argument
				// order as List.Insert, so only the name changes.
				if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".add(", false, true, true))
				{
					int ParamOpenParenIndex = FinishedLine.IndexOf('(', ParseLen);
					string MethodParams = ParseTools.GetParamsAsString(FinishedLine, ParamOpenParenIndex);
					if (MethodParams.Length > 0)
					{
						string[] MethodParamArray = StringFunctions.SplitMethodParams(MethodParams, ',', false);
						if (MethodParamArray.Length == 1)
						{
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".add".Length, ".Add");
							return;
						}
						else
						{
							if (MethodParamArray.Length == 2)
							{
								FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".add".Length, ".Insert");
							}
						}
					}
					// The method returns whenever ".add(" is present, even if the argument count
					// matched neither case and nothing was changed.
					return;
				}

				// When the specific patterns above do not match, the shared helpers are tried in
				// this order: stack-style members, iterators, ensureCapacity as a Capacity
				// property, set through the put handler, and get through the get handler.
				if (ReplaceArrayListStack(ref FinishedLine, CsharpVarName, VectorTypeParameter, ref SearchStart, ref ParseLen))
				{
					return;
				}

				if (ReplaceIteratorMethod(ref FinishedLine, CsharpVarName, ref SearchStart, ref ParseLen))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceSetterWithProperty(ref FinishedLine, CsharpVarName, "ensureCapacity", "Capacity"))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceSimplePutMethod(ref FinishedLine, CsharpVarName, "set"))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceHashTableOrMapGetMethod(ref FinishedLine, CsharpVarName, SearchStart, "get"))
				{
					return;
				}

				// addAll is handled in two ways. After an equals sign, with a known type
				// parameter, the variable is also cast to List; otherwise only the name and the
				// argument types are converted.
				if (AfterEqualsSign && VectorTypeParameter.Length > 0)
				{
					if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".addAll(", false, true, true))
					{
						FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".addAll".Length, ".AddRange");
    
						int OpenparenIndex = FinishedLine.IndexOf('(', ParseLen);
						int CloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, OpenparenIndex);
						string MethodParams = ParseTools.GetParamsAsString(FinishedLine, OpenparenIndex, CloseParenIndex);

						ConvertGenericTypeToDotNet(ref MethodParams, "System.Collections.Generic.IList", VectorTypeParameter);

						// The argument text is replaced with its converted form, which can change
						// the line length. The closing parenthesis is therefore searched again
						// below before it is used.
						FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, OpenparenIndex + 1, CloseParenIndex - OpenparenIndex - 1, MethodParams);

						CloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, OpenparenIndex);

						if (App.AddKeyword)
						{
							// A Java diamond construction "new java.util.ArrayList<>()" as the
							// argument is replaced with an explicit List of the vector's type
							// parameter. The comparison ignores case by lowering both sides.
							if (IgnoreCaseStringFunctions.ConvertToLower(MethodParams) == IgnoreCaseStringFunctions.ConvertToLower("new java.util.ArrayList<>()"))
							{
								FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, OpenparenIndex + 1, CloseParenIndex - OpenparenIndex - 1, "new System.Collections.Generic.List" + VectorTypeParameter + "()");
							}

							string DotNetListType = "(System.Collections.Generic.List" + VectorTypeParameter + ")";
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, SearchStart, CsharpVarName.Length, "(" + DotNetListType + CsharpVarName + ")");
							SearchStart += 1 + DotNetListType.Length;
							ParseLen += 1 + DotNetListType.Length;
						}
						else if (App.VBnetKeyword)
						{
							if (IgnoreCaseStringFunctions.ConvertToLower(MethodParams) == IgnoreCaseStringFunctions.ConvertToLower("New java.util.ArrayList<>()"))
							{
								FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, OpenparenIndex + 1, CloseParenIndex - OpenparenIndex - 1, "New System.Collections.Generic.List" + VectorTypeParameter + "()");
							}

							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, SearchStart, CsharpVarName.Length, "CType(" + CsharpVarName + ", System.Collections.Generic.List" + VectorTypeParameter + ")");
							SearchStart += "CType(".Length;
							ParseLen += "CType(".Length;
						}
    
						return;
					}
				}
				else
				{
					// Here the argument types are converted toward List rather than IList, and the
					// variable is not cast.
					if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "addAll", "AddRange"))
					{
						int OpenparenIndex = FinishedLine.IndexOf('(', ParseLen);
						int CloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, OpenparenIndex);
						string MethodParams = ParseTools.GetParamsAsString(FinishedLine, OpenparenIndex, CloseParenIndex);
						ConvertGenericTypeToDotNet(ref MethodParams, "System.Collections.Generic.List", VectorTypeParameter);
						
						FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, OpenparenIndex + 1, CloseParenIndex - OpenparenIndex - 1, MethodParams);

						return;
					}
				}
    
				// Java removeRange(from, to) takes an exclusive end index, while .NET RemoveRange
				// takes a start and a count. For example, removeRange(2, 5) removes indexes 2 to
				// 4, which is RemoveRange with start 2 and count 3.
				if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".removeRange(", false, true, true))
				{
					int OpenparenIndex = FinishedLine.IndexOf('(', ParseLen);
					string MethodParams = ParseTools.GetParamsAsString(FinishedLine, OpenparenIndex);
					if (MethodParams.Length > 0)
					{
						string[] MethodParamArray = StringFunctions.SplitMethodParams(MethodParams, ',', false);
						if (MethodParamArray.Length == 2)
						{
							string FromIndex = MethodParamArray[0].Trim();
							string ToIndex = MethodParamArray[1].Trim();
							bool declaration;
							// The out value "declaration" is not used here; only the count
							// expression goes into the new arguments.
							string CountExpr = MathTasks.SubtractWhenBothIntegerLiteralsAreInParentheses(FromIndex, ToIndex, out declaration);
    
							string revisedMethodParams = FromIndex + ", " + CountExpr;
							int ParamCloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, OpenparenIndex);
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, OpenparenIndex + 1, ParamCloseParenIndex - OpenparenIndex - 1, revisedMethodParams);
    
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".removeRange".Length, ".RemoveRange");
						}
					}

					return;
				}

				// Two subList forms are rewritten: "v.subList(a, b).clear()" becomes a RemoveRange
				// call, and "new ArrayList<>(v.subList(a, b))" becomes "v.GetRange(a, count)".
				// List.GetRange already returns a new list, so the wrapping constructor is
				// dropped. This block does not return, so control continues to the element checks
				// below.
				if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".subList(", false, true, true))
				{
					int OpenparenIndex = FinishedLine.IndexOf('(', ParseLen);
					int CloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, OpenparenIndex);
					if (CloseParenIndex > -1)
					{
						string MethodParams = ParseTools.GetParamsAsString(FinishedLine, OpenparenIndex, CloseParenIndex);
						if (MethodParams.Length > 0)
						{
							string[] MethodParamArray = StringFunctions.SplitMethodParams(MethodParams, ',', false);
							if (MethodParamArray.Length == 2)
							{
								if (CloseParenIndex + 1 < FinishedLine.Length)
								{
									if (StringFunctions.SubstringAtIndexEquals(FinishedLine, CloseParenIndex + 1, ".clear()", false, true, true))
									{
										// This finds the first ")" after the subList call, which
										// belongs to "clear()". The replacement therefore spans
										// from the dot before subList through the end of the clear
										// call.
										int MethodCallCloserParenIndex = FinishedLine.IndexOf(')', CloseParenIndex + 1);

										string FromIndex = MethodParamArray[0].Trim();
										string ToIndex = MethodParamArray[1].Trim();
										bool declaration;
										string CountExpr = MathTasks.SubtractWhenBothIntegerLiteralsAreInParentheses(FromIndex, ToIndex, out declaration);
										string revisedMethodParams = FromIndex + ", " + CountExpr;
    
										FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, 1 + MethodCallCloserParenIndex - ParseLen, ".RemoveRange(" + revisedMethodParams + ")");
									}
									else
									{
										// The copy-constructor form requires that the character
										// right after subList's ")" is another ")", which closes
										// the constructor call, and that the variable is not at
										// the start of the line.
										if (SearchStart > 0 && StringFunctions.GetCharAtIndex(FinishedLine, CloseParenIndex + 1) == ')')
										{
											int DotMethodCallCloseParenIndex = FinishedLine.IndexOf(')', CloseParenIndex + 1);
    
											// The text before the variable is lowered and must end
											// with the new keyword plus "ArrayList" or
											// "java.util.ArrayList", followed by either an empty
											// type argument or the vector's own type argument, and
											// then "(".
											string LeftSideOfMethodCall = IgnoreCaseStringFunctions.ConvertToLower(FinishedLine.Substring(0, SearchStart));
											if (App.AddKeyword)
											{
												if (IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "ArrayList<>(") || IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "java.util.ArrayList<>(") || IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "ArrayList" + IgnoreCaseStringFunctions.ConvertToLower(VectorTypeParameter) + "(") || IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "java.util.ArrayList" + IgnoreCaseStringFunctions.ConvertToLower(VectorTypeParameter) + "("))
												{
													int MethodCallStringStart = IgnoreCaseStringFunctions.GetIndexOfFirstIgnoreCase(FinishedLine, App.NewKeyword, SearchStart);
    
													string FromIndex = MethodParamArray[0].Trim();
													string ToIndex = MethodParamArray[1].Trim();
													bool declaration;
													string CountExpr = MathTasks.SubtractWhenBothIntegerLiteralsAreInParentheses(FromIndex, ToIndex, out declaration);
													string revisedMethodParams = FromIndex + ", " + CountExpr;
    
													// Everything from the located new keyword through
													// the constructor's closing parenthesis is replaced
													// by the GetRange call on the variable.
													FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, MethodCallStringStart, 1 + DotMethodCallCloseParenIndex - MethodCallStringStart, CsharpVarName + ".GetRange(" + revisedMethodParams + ")");
													// The variable has moved left to where the
													// constructor began. SearchStart and ParseLen are
													// reset so the caller keeps bracketing the variable.
													SearchStart = MethodCallStringStart;
													ParseLen = SearchStart + CsharpVarName.Length;
												}
											}
											else if (App.VBnetKeyword)
											{
												if (IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "ArrayList(Of)(") || IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "java.util.ArrayList(Of)(") || IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "ArrayList" + IgnoreCaseStringFunctions.ConvertToLower(VectorTypeParameter) + "(") || IgnoreCaseStringFunctions.EndsWith(LeftSideOfMethodCall, App.NewKeyword + "java.util.ArrayList" + IgnoreCaseStringFunctions.ConvertToLower(VectorTypeParameter) + "("))
												{
													int MethodCallStringStart = IgnoreCaseStringFunctions.GetIndexOfFirstIgnoreCase(FinishedLine, App.NewKeyword, SearchStart);
    
													string FromIndex = MethodParamArray[0].Trim();
													string ToIndex = MethodParamArray[1].Trim();
													bool declaration;
													string CountExpr = MathTasks.SubtractWhenBothIntegerLiteralsAreInParentheses(FromIndex, ToIndex, out declaration);
													string revisedMethodParams = FromIndex + ", " + CountExpr;
    
													FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, MethodCallStringStart, 1 + DotMethodCallCloseParenIndex - MethodCallStringStart, CsharpVarName + ".GetRange(" + revisedMethodParams + ")");
													SearchStart = MethodCallStringStart;
													ParseLen = SearchStart + CsharpVarName.Length;
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// firstElement and lastElement become index expressions. VB indexes with
				// parentheses and C# with brackets, e.g. "v.lastElement()" becomes "v[v.Count -
				// 1]" in C#.
				if (ParseLen < FinishedLine.Length)
				{
					if (StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".firstElement()", false, true, true))
					{
						if (App.VBnetKeyword)
						{
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".firstElement()".Length, "(0)");
							return;
						}
						FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".firstElement()".Length, "[0]");
						return;
					}

					if (StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".lastElement()", false, true, true))
					{
						if (App.VBnetKeyword)
						{
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".lastElement()".Length, "(" + CsharpVarName + ".Count - 1)");
							return;
						}
						FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".lastElement()".Length, "[" + CsharpVarName + ".Count - 1]");
						return;
					}
				}

				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "elements()", "GetEnumerator()"))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "addElement", "Add"))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "copyInto", "CopyTo"))
				{
					return;
				}

				// Java setElementAt(element, index) puts the element first. The arguments are
				// swapped to (index, element), and the call then falls through to the put handler
				// below, which receives the reordered call.
				if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".setElementAt(", false, true, true))
				{
					int OpenparenIndex = FinishedLine.IndexOf('(', ParseLen);
					string MethodParams = ParseTools.GetParamsAsString(FinishedLine, OpenparenIndex);
					if (MethodParams.Length > 0)
					{
						string[] MethodParamArray = StringFunctions.SplitMethodParams(MethodParams, ',', false);
						if (MethodParamArray.Length == 2)
						{
							string ElementParam = MethodParamArray[0].Trim();
							string revisedMethodParams = MethodParamArray[1].Trim() + ", " + ElementParam;
							int ParamCloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, OpenparenIndex);
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, OpenparenIndex + 1, ParamCloseParenIndex - OpenparenIndex - 1, revisedMethodParams);
						}
					}
				}

				if (DotNetToJavaStringHelper.ReplaceSimplePutMethod(ref FinishedLine, CsharpVarName, "setElementAt"))
				{
					return;
				}

				// The Vector read accessor elementAt goes through the same handler as get.
				if (DotNetToJavaStringHelper.ReplaceHashTableOrMapGetMethod(ref FinishedLine, CsharpVarName, SearchStart, "elementAt"))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "removeAllElements", "Clear"))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "removeElement", "Remove"))
				{
					return;
				}

				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "removeElementAt", "RemoveAt"))
				{
					return;
				}

				// List has no SetSize member, so the call is mapped to a helper, and the List
				// helper file is queued.
				if (DotNetToJavaStringHelper.ReplaceMethodName(ref FinishedLine, ParseLen, "setSize", "SetSize"))
				{
					ProgramFilesToBeAddedOrUpdated.AddProgram(VBconversionHelperProgramFile.ListHelper);
					return;
				}

				// insertElementAt(element, index) is rewritten to Insert(index, element). The
				// arguments are rewritten first, while OpenparenIndex is still valid, because the
				// name change that follows makes the line shorter.
				if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".insertElementAt(", false, true, true))
				{
					int OpenparenIndex = FinishedLine.IndexOf('(', ParseLen);
					string MethodParams = ParseTools.GetParamsAsString(FinishedLine, OpenparenIndex);
					if (MethodParams.Length > 0)
					{
						string[] MethodParamArray = StringFunctions.SplitMethodParams(MethodParams, ',', false);
						if (MethodParamArray.Length == 2)
						{
							string ElementParam = MethodParamArray[0].Trim();
							string revisedMethodParams = MethodParamArray[1].Trim() + ", " + ElementParam;
							int ParamCloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, OpenparenIndex);
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, OpenparenIndex + 1, ParamCloseParenIndex - OpenparenIndex - 1, revisedMethodParams);
							FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, ".insertElementAt".Length, ".Insert");
						}
					}
					return;
				}
			}

	/// <summary>
	/// Replaces a toArray call whose argument is an array creation with a parameterless ToArray(),
	/// and records use of the keys/values array helper. Returns true only when this rewrite was
	/// made.
	/// </summary>
	private static bool ReplaceToArrayMethod(ref string FinishedLine, string CsharpVarName, ref int SearchStart, ref int ParseLen)
	{
		if (ParseLen < FinishedLine.Length && StringFunctions.SubstringAtIndexEquals(FinishedLine, ParseLen, ".toArray(", false, true, true))
		{
			int ParamOpenParenIndex = FinishedLine.IndexOf('(', ParseLen);
			int ParamCloseParenIndex = ParseTools.GetPositionOfCloseParenToken(FinishedLine, ParamOpenParenIndex);
			if (ParamCloseParenIndex > -1)
			{
				string MethodParams = ParseTools.GetParamsAsString(FinishedLine, ParamOpenParenIndex, ParamCloseParenIndex);
				if (MethodParams.Length > 0)
				{
					if (App.VBnetKeyword ? IgnoreCaseStringFunctions.StartsWith(MethodParams, "new ") || IgnoreCaseStringFunctions.StartsWith(MethodParams, "New ") : IgnoreCaseStringFunctions.StartsWith(MethodParams, "new "))
					{
						FinishedLine = StringFunctions.ChangeStringPart(FinishedLine, ParseLen, 1 + ParamCloseParenIndex - ParseLen, ".ToArray()");
						HelperMethodUsage.AddArrayOfKeysOrValuesHelper();
						return true;
					}
				}
			}
		}
		return false;
	}

		/// <summary>
		/// Adjusts a declared .NET type when the declaration is initialized from a map view.
		/// ICollection/HashSet initialized from keySet() or values() becomes the map's nested
		/// KeyCollection or ValueCollection type. An enumerator over Map.Entry initialized from
		/// iterator() or listIterator() becomes the map's Enumerator type. If the map's type cannot
		/// be found, all three arguments are left unchanged.
		/// </summary>
		public static void ReplaceCollectionViewType(ref string DotNetType, ref string TypeParameter, ref string InitializerExpression)
		{
			if (DotNetType == "System.Collections.Generic.ICollection" || DotNetType == "System.Collections.Generic.HashSet")
			{
				if (InitializerExpression.Length > 0)
				{
					// keySet() is looked for before values(). The first one whose map variable has
					// a registered type decides the result.
					int KeySetIndex = IgnoreCaseStringFunctions.IndexOf(InitializerExpression, ".keySet()");
					if (KeySetIndex > -1)
					{
						string MapVarName = TypeNameFunctions.GetLastIdentifier(InitializerExpression.Substring(0, KeySetIndex), -1);
						if (MapVarName.Length > 0)
						{
							string MapType, MapTypeParameter, MapTypeRemainder;
							VariableTypeRegistry.Current.GetTypeParts(MapVarName, out MapType, out MapTypeParameter, out MapTypeRemainder);
							if (MapType.Length > 0)
							{
								// The nested type already carries the map's type arguments, so
								// TypeParameter is cleared. For example, a map registered as
								// System.Collections.Generic.Dictionary with "<String, Integer>"
								// gives "System.Collections.Generic.Dictionary<String,
								// Integer>.KeyCollection".
								DotNetType = MapType + MapTypeParameter + ".KeyCollection";
								TypeParameter = "";
								return;
							}
						}
					}

					int ValuesIndex = IgnoreCaseStringFunctions.IndexOf(InitializerExpression, ".values()");
					if (ValuesIndex > -1)
					{
						string MapVarName = TypeNameFunctions.GetLastIdentifier(InitializerExpression.Substring(0, ValuesIndex), -1);
						if (MapVarName.Length > 0)
						{
							string MapType, MapTypeParameter, MapTypeRemainder;
							VariableTypeRegistry.Current.GetTypeParts(MapVarName, out MapType, out MapTypeParameter, out MapTypeRemainder);
							if (MapType.Length > 0)
							{
								DotNetType = MapType + MapTypeParameter + ".ValueCollection";
								TypeParameter = "";
								return;
							}
						}
					}
				}
			}
			else if (DotNetType == "System.Collections.Generic.IEnumerator" || DotNetType == "System.Collections.Generic.IEnumerator" || DotNetType == "System.Collections.IEnumerator")
			{
				// The type-argument opener is built for the output language, so a VB type reads
				// "(Of Map.Entry(Of ..." where a C# type reads "<Map.Entry<...".
				string TypeParameterOpener;
				if (App.VBnetKeyword)
				{
					TypeParameterOpener = "(Of ";
				}
				else
				{
					TypeParameterOpener = "<";
				}

				if (IgnoreCaseStringFunctions.StartsWith(TypeParameter, TypeParameterOpener + "Map.Entry" + TypeParameterOpener) || IgnoreCaseStringFunctions.StartsWith(TypeParameter, TypeParameterOpener + "java.util.Map.Entry" + TypeParameterOpener))
				{
					if (InitializerExpression.Length > 0)
					{
						// listIterator() is searched for only when iterator() does not occur in
						// the initializer.
						int IteratorIndex = IgnoreCaseStringFunctions.IndexOf(InitializerExpression, ".iterator()");
						if (IteratorIndex == -1)
						{
							IteratorIndex = IgnoreCaseStringFunctions.IndexOf(InitializerExpression, ".listIterator()");
						}

						if (IteratorIndex > -1)
						{
							string MapVarName = TypeNameFunctions.GetLastIdentifier(InitializerExpression.Substring(0, IteratorIndex), -1);
							if (MapVarName.Length > 0)
							{
								string MapType, MapTypeParameter, MapTypeRemainder;
								VariableTypeRegistry.Current.GetTypeParts(MapVarName, out MapType, out MapTypeParameter, out MapTypeRemainder);
								if (MapType.Length > 0)
								{
									// The map variable's registered type and type parameter, with
									// ".Enumerator" appended, replace the interface type, and the
									// separate type parameter is cleared.
									DotNetType = MapType + MapTypeParameter + ".Enumerator";
									TypeParameter = "";
									return;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Rewrites HashSet calls and reports whether a rewrite was made, unlike the void rewriters
		/// above.
		/// </summary>
		public static bool ReplaceHashSetMethods(ref string FinishedLine, string CsharpVarName, ref int SearchStart, ref int ParseLen)
		{
			// equals with exactly one argument becomes SetEquals, which compares the sets by their
			// contents.
			if (DotNetToJavaStringHelper.ReplaceMethodNameWithParamCount(ref FinishedLine, ParseLen, "equals", "SetEquals", 1))
			{
				return true;
			}

			// The iterator rewriter gets the same positions by ref, so any shift it makes is
			// visible to the caller.
			if (ReplaceIteratorMethod(ref FinishedLine, CsharpVarName, ref SearchStart, ref ParseLen))
			{
				return true;
			}

			return false;
		}
	}
}
