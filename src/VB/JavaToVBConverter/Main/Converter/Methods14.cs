/*
 * Rewrites calls on Java library objects in one line of converted source into their .NET forms,
 * spelled for C# or VB by App.TargetIsCSharp and App.TargetIsVB. Each method gets the line by ref
 * and the index of the member access after the receiver. It tries a fixed list of Java members in
 * order and stops at the first rewrite that a MethodConversion helper reports as done, so the
 * order of checks decides which pattern wins. Some methods first insert ".Value" when a nullable
 * option is on and move the index past it. Several then pass the edited text to
 * convertGenericCollectionUpdateMethods, and some only record a ConversionNotes entry.
 */
namespace JavaToVBConverter
{
	internal static partial class ConversionUtility
	{
		/// <summary>
		/// Rewrites reflection members called on a type value. i is where the receiver token
		/// (prevToken) starts and afterMethodNameIndex is just past it. Both are ref parameters,
		/// but only the newInstance rewrite updates them.
		/// </summary>
		public static void typeClassMethodsToVB(ref string @output, string prevToken, ref int i, ref int afterMethodNameIndex)
		{
			// The all-members binding flags for the getDeclared* forms, joined with "|" for C# and
			// "Or" for VB.
			string none;
			if (App.TargetIsCSharp)
			{
				none = "System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance";
			}
			else
			{
				none = "System.Reflection.BindingFlags.DeclaredOnly Or System.Reflection.BindingFlags.Public Or System.Reflection.BindingFlags.NonPublic Or System.Reflection.BindingFlags.Static Or System.Reflection.BindingFlags.Instance";
			}

			// Only the newInstance rewrite changes text in front of afterMethodNameIndex, so it is
			// checked first and fixes i and afterMethodNameIndex itself.
			if (afterMethodNameIndex < @output.Length && extStr.wordAt(@output, afterMethodNameIndex, ".newInstance()", false, true, true))
			{
				// Replaces the span from the receiver through ".newInstance()" with an Activator
				// call. For example, with "x = Foo.newInstance();", i = 4 and afterMethodNameIndex
				// = 7, the length is 7 + 14 - 4 = 17, which gives "x =
				// System.Activator.CreateInstance(Foo);".
				@output = extStr.stringInsert(@output, i, afterMethodNameIndex + ".newInstance()".Length - i, "System.Activator.CreateInstance(" + prevToken + ")");
				// Searches on from the end of "System.Activator.CreateInstance" (31 characters, so
				// index 35 in the example) to find the receiver inside the new parentheses. That
				// gives i = 36 and afterMethodNameIndex = 39, so the caller keeps working on the
				// receiver.
				i = StringUtil.indexOfWord(@output, prevToken, i + "System.Activator.CreateInstance".Length);
				afterMethodNameIndex = i + prevToken.Length;
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getField(", "GetField("))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getFields(", "GetFields("))
			{
				return;
			}
			// Java's declared-only lookups become the plain .NET call with the all-members flags,
			// so DeclaredOnly plus both visibilities and both static and instance members stand in
			// for them.
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDeclaredFields()", "GetFields(" + none + ")"))
			{
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getMethod(", "GetMethod("))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getMethods(", "GetMethods("))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDeclaredMethods()", "GetMethods(" + none + ")"))
			{
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getConstructor(", "GetConstructor("))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getConstructors(", "GetConstructors("))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDeclaredConstructors()", "GetConstructors(" + none + ")"))
			{
				return;
			}

			// After the rewrite to a property, a String-typed JavaType is given the index just
			// past ".Name", so tryConvertVariableDeclaration continues from the end of the new
			// member with a String value.
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getSimpleName()", "Name"))
			{
				int nameEnd = afterMethodNameIndex + ".Name".Length;

				JavaType tempObject = new JavaType("String", "String", "", "", new JavaTypeArguments());
				tempObject.tryConvertVariableDeclaration(ref @output, "", ref i, ref nameEnd, "");

				return;
			}

			// getName and getCanonicalName both map to FullName. Each records its own
			// ConversionNotes issue, and the String follow-up is the same as for Name.
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getName()", "FullName"))
			{
				ConversionNotes.Add(ConversionIssue.TypeFullNameNotEquivalentToJavaClassName);
				int fullNameEnd = afterMethodNameIndex + ".FullName".Length;
				JavaType tempObject2 = new JavaType("String", "String", "", "", new JavaTypeArguments());
				tempObject2.tryConvertVariableDeclaration(ref @output, "", ref i, ref fullNameEnd, "");
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getCanonicalName()", "FullName"))
			{
				ConversionNotes.Add(ConversionIssue.TypeFullNameNotEquivalentToJavaClassCanonicalName);
				int canonicalNameEnd = afterMethodNameIndex + ".FullName".Length;
				JavaType tempObject3 = new JavaType("String", "String", "", "", new JavaTypeArguments());
				tempObject3.tryConvertVariableDeclaration(ref @output, "", ref i, ref canonicalNameEnd, "");
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getSuperclass()", "BaseType"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDeclaringClass()", "DeclaringType"))
			{
				return;
			}

			// Unlike tryConvertMethod, these entries pass a name without parentheses and a
			// trailing count of 0 to PrefixHandled.
			if (MethodConversion.PrefixHandled(ref @output, afterMethodNameIndex, "getComponentType", "GetElementType", 0))
			{
				return;
			}

			if (MethodConversion.PrefixHandled(ref @output, afterMethodNameIndex, "getClasses", "GetNestedTypes", 0))
			{
				return;
			}
			// The nested-types flags are written as short BindingFlags names, with "|" for C# and
			// "Or" for VB, so only one of these two checks can apply per target.
			if (App.TargetIsCSharp)
			{
				if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDeclaredClasses()", "GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)"))
				{
					return;
				}
			}
			if (App.TargetIsVB)
			{
				if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDeclaredClasses()", "GetNestedTypes(BindingFlags.Public Or BindingFlags.NonPublic)"))
				{
					return;
				}
			}

			if (MethodConversion.PrefixHandled(ref @output, afterMethodNameIndex, "getInterfaces", "GetInterfaces", 0))
			{
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "isArray()", "IsArray"))
			{
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "isAssignableFrom(", "IsAssignableFrom("))
			{
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "isEnum()", "IsEnum"))
			{
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "isInstance(", "IsInstanceOfType("))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "isInterface()", "IsInterface"))
			{
				return;
			}

			// Last candidate, so its result is not needed. If nothing matched, the line is left as
			// it was.
			MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "isPrimitive()", "IsPrimitive");
		}

		/// <summary>
		/// Maps thread members to their .NET names, in order, at processedIndex. The first match
		/// returns.
		/// </summary>
		public static void threadClassMethodsToVB(ref string @output, int processedIndex)
		{
			if (MethodConversion.tryConvertMethod(ref @output, processedIndex, "isAlive()", "IsAlive"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, processedIndex, "join(", "Join("))
			{
				return;
			}
			if (MethodConversion.PrefixHandled(ref @output, processedIndex, "interrupt", "Interrupt", 0))
			{
				return;
			}
			if (MethodConversion.PrefixHandled(ref @output, processedIndex, "suspend", "Suspend", 0))
			{
				return;
			}
			if (MethodConversion.PrefixHandled(ref @output, processedIndex, "resume", "Resume", 0))
			{
				return;
			}

			// The "@"-prefixed spellings of resume and stop are also tried, but only for a VB
			// target.
			if (App.TargetIsVB)
			{
				if (MethodConversion.PrefixHandled(ref @output, processedIndex, "@resume", "Resume", 0))
				{
					return;
				}
			}

			// Java's stop is mapped to Abort.
			if (MethodConversion.PrefixHandled(ref @output, processedIndex, "stop", "Abort", 0))
			{
				return;
			}

			if (App.TargetIsVB)
			{
				if (MethodConversion.PrefixHandled(ref @output, processedIndex, "@stop", "Abort", 0))
				{
					return;
				}
			}

			MethodConversion.PrefixHandled(ref @output, processedIndex, "start", "Start", 0);
		}

		/// <summary>
		/// Rewrites StringBuilder members at i, the index of the member access. prefix is the
		/// receiver text, and processedIndex is passed on to convertGenericCollectionUpdateMethods
		/// after rewrites that update the builder.
		/// </summary>
		public static void stringBuilderClassMethodsToVB(ref string @output, string prefix, int processedIndex, int i)
		{
			if (i < @output.Length && extStr.wordAt(@output, i, ".setLength(", false, true, true))
			{
				MethodConversion.convertSetterToProperty(ref @output, prefix, "setLength", "Length");
				return;
			}
			// substring is tried with 1 and then with 2 as PrefixHandled's last argument.
			if (MethodConversion.PrefixHandled(ref @output, i, "substring", "Substring", 1))
			{
				return;
			}
			if (MethodConversion.PrefixHandled(ref @output, i, "substring", "Substring", 2))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, i, "length()", "Length"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, i, "capacity()", "Capacity"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, i, "ensureCapacity", "EnsureCapacity"))
			{
				return;
			}
			// indexOf is rewritten to go through ToString() before calling IndexOf.
			if (MethodConversion.tryConvertMethod(ref @output, i, "indexOf", "ToString().IndexOf"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, i, "insert", "Insert"))
			{
				convertGenericCollectionUpdateMethods(ref @output, "java.lang.StringBuilder", ref processedIndex, i);
				return;
			}
			// No rewrite is made for reverse; only a ConversionNotes entry marks it, and the call
			// is left as written.
			if (i < @output.Length && extStr.wordAt(@output, i, ".reverse(", false, true, true))
			{
				ConversionNotes.Add(ConversionIssue.NoDoNetStringBuilderReverse);
				return;
			}
			// The exact call append("\r\n") must be tested before the general append, or it would
			// become Append("\r\n") instead of AppendLine().
			if (MethodConversion.tryConvertMethod(ref @output, i, "append(\"\\r\\n\")", "AppendLine()"))
			{
				convertGenericCollectionUpdateMethods(ref @output, "java.lang.StringBuilder", ref processedIndex, i);
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, i, "append", "Append"))
			{
				convertGenericCollectionUpdateMethods(ref @output, "java.lang.StringBuilder", ref processedIndex, i);
				return;
			}
			if (MethodConversion.convertSetCharAt(ref @output, prefix, "setCharAt"))
			{
				return;
			}

			// For VB, charAt becomes the Chars member through PrefixHandled. For C#,
			// convertArrayOrStringCharAt handles it.
			if (App.TargetIsVB)
			{
				if (MethodConversion.PrefixHandled(ref @output, i, "charAt", "Chars", 1))
				{
					return;
				}
			}
			else if (App.TargetIsCSharp && MethodConversion.convertArrayOrStringCharAt(ref @output, prefix, processedIndex, "charAt"))
			{
				return;
			}

			// Java replace(start, end, str) becomes Remove(start, length).Insert(start, str). The
			// code acts only when the call has exactly three comma-separated arguments; otherwise
			// it returns with the text unchanged.
			if (i < @output.Length && extStr.wordAt(@output, i, ".replace(", false, true, true))
			{

				int s = @output.IndexOf('(', i);
				string range = ParenUtility.getArguments(@output, s);
				if (range.Length > 0)
				{
					string[] arguments = extStr.split(range, ',', false);
					if (arguments.Length == 3)
					{
						string length;
						NumTypes n, n2;
						// The length is end minus start. With two int literals it is folded, so
						// replace(2, 5, s) gives ".Remove(2, 3).Insert(2, s)". With a start of "0"
						// it is the end text itself, and otherwise it is the expression "end -
						// start".
						if (NumericLiterals.IsNumericLiteral(arguments[0].Trim(), out n) && n == NumTypes.Int && NumericLiterals.IsNumericLiteral(arguments[1].Trim(), out n2) && n2 == NumTypes.Int)
						{
							length = (NumericLiterals.ParseInt(arguments[1].Trim()) - NumericLiterals.ParseInt(arguments[0].Trim())).ToString();
						}
						else if (arguments[0].Trim() == "0")
						{
							length = arguments[1].Trim();
						}
						else
						{
							length = arguments[1].Trim() + " - " + arguments[0].Trim();
						}

						int j = ParenUtility.positionOfClosingParen(@output, s);
						string toStr = ".Remove(" + arguments[0].Trim() + ", " + length + ").Insert(" + arguments[0].Trim() + ", " + arguments[2].Trim() + ")";
						// Replaces everything from the dot through the closing parenthesis of the
						// Java call.
						@output = extStr.stringInsert(@output, i, 1 + j - i, toStr);

						// The edit moved the text, so the first "(" after i is now the Remove
						// parenthesis. 1 + j is the index just past ".Remove(...)", where
						// ".Insert" begins, and it is passed on as the position.
						s = @output.IndexOf('(', i);
						j = ParenUtility.positionOfClosingParen(@output, s);
						convertGenericCollectionUpdateMethods(ref @output, "java.lang.StringBuilder", ref processedIndex, 1 + j);
					}
				}
				return;
			}

			// delete(start, end) uses the same length rule as replace but produces only
			// ".Remove(start, length)", and it needs exactly two arguments. For example, delete(1,
			// 4) gives ".Remove(1, 3)".
			if (i < @output.Length && extStr.wordAt(@output, i, ".delete(", false, true, true))
			{

				int s = @output.IndexOf('(', i);
				string range = ParenUtility.getArguments(@output, s);
				if (range.Length > 0)
				{
					string[] arguments = extStr.split(range, ',', false);
					if (arguments.Length == 2)
					{
						string length;
						NumTypes n, n2;
						if (NumericLiterals.IsNumericLiteral(arguments[0].Trim(), out n) && n == NumTypes.Int && NumericLiterals.IsNumericLiteral(arguments[1].Trim(), out n2) && n2 == NumTypes.Int)
						{
							length = (NumericLiterals.ParseInt(arguments[1].Trim()) - NumericLiterals.ParseInt(arguments[0].Trim())).ToString();
						}
						else if (arguments[0].Trim() == "0")
						{
							length = arguments[1].Trim();
						}
						else
						{
							length = arguments[1].Trim() + " - " + arguments[0].Trim();
						}

						int j = ParenUtility.positionOfClosingParen(@output, s);
						@output = extStr.stringInsert(@output, i, 1 + j - i, ".Remove(" + arguments[0].Trim() + ", " + length + ")");

						convertGenericCollectionUpdateMethods(ref @output, "java.lang.StringBuilder", ref processedIndex, i);
					}
				}
				return;
			}
			// deleteCharAt(k) becomes ".Remove(k, 1)" and needs exactly one argument. It is the
			// last candidate, and no follow-up conversion is run.
			if (i < @output.Length && extStr.wordAt(@output, i, ".deleteCharAt(", false, true, true))
			{

				int s = @output.IndexOf('(', i);
				string range = ParenUtility.getArguments(@output, s);
				if (range.Length > 0)
				{
					string[] arguments = extStr.split(range, ',', false);
					if (arguments.Length == 1)
					{
						string length = arguments[0].Trim() + ", 1";

						int j = ParenUtility.positionOfClosingParen(@output, s);
						@output = extStr.stringInsert(@output, i, 1 + j - i, ".Remove(" + length + ")");
					}
				}
				return;
			}
		}

		/// <summary>
		/// Rewrites compareTo on a comparable value. If afterMethodNameIndex does not point at a
		/// dot, nothing changes.
		/// </summary>
		public static void comparableClassMethodsToVB(ref string @output, string prefix, ref int processedIndex, ref int afterMethodNameIndex)
		{
			int methodIndex;
			if (afterMethodNameIndex < @output.Length && @output[afterMethodNameIndex] == '.')
			{
				// With the NullableValueTypes option, ".Value" is inserted unless it is already
				// there, and the method index moves past it. For example, "a.compareTo(b)" becomes
				// "a.Value.compareTo(b)" before CompareTo is applied.
				if (Options.Current.NullableValueTypes && !extStr.wordAt(@output, afterMethodNameIndex, ".Value", false, false, true))
				{
					@output = @output.Insert(afterMethodNameIndex, ".Value");
					methodIndex = afterMethodNameIndex + ".Value".Length;
				}
				else
				{
					methodIndex = afterMethodNameIndex;
				}
			}
			else
			{
				return;
			}

			MethodConversion.PrefixHandled(ref @output, methodIndex, "compareTo", "CompareTo", 1);
		}

		/// <summary>
		/// countDown maps to Signal, and getCount() maps to the CurrentCount property.
		/// </summary>
		public static void countDownLatchClassMethodsToVB(ref string @output, string prefix, ref int processedIndex, ref int i)
		{
			if (MethodConversion.PrefixHandled(ref @output, i, "countDown", "Signal", 0))
			{
				return;
			}
			MethodConversion.tryConvertMethod(ref @output, i, "getCount()", "CurrentCount");
		}

		/// <summary>
		/// Rewrites BitSet members by reading the member name after the dot and switching on it.
		/// </summary>
		public static void bitSetClassMethodsToVB(ref string @output, string prefix, ref int processedIndex, ref int afterMethodNameIndex)
		{
			// Needs a dot at afterMethodNameIndex with at least one character after it, so that
			// nameIndex points at a member name.
			if (afterMethodNameIndex >= @output.Length - 1 || @output[afterMethodNameIndex] != '.')
			{
				return;
			}

			int nameIndex = afterMethodNameIndex + 1;
			string word = StringHelperClass.SubstringTokenAt(@output, nameIndex);
			if (word.Length == 0)
			{
				return;
			}

			switch (word)
			{
				case "and":
				case "or":
				case "xor":
				case "@and":
				case "@or":
				case "@xor":
				{
					// The bitwise combinators are rewritten only when the line begins with
					// "prefix.word(", the call has one argument, and its closing parenthesis is
					// the last character once trailing semicolons are removed.
					if (extStr.wordAt(@output, 0, prefix + "." + word + "(", true, true, true))
					{
						int openParenIndex = @output.IndexOf('(', afterMethodNameIndex);
						int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
						if (closeParenIndex > -1)
						{
							string args = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
							if (args.Length > 0 && extStr.split(args, ',', false).Length == 1 && closeParenIndex == @output.TrimEnd(';').Length - 1)
							{
								// The whole line is rebuilt from its leading whitespace. For
								// example, "    bits.@and(other)" becomes "    bits.And(other)",
								// with ";" added back for C#.
								@output = extStr.leadingWhitespace(@output) + prefix + "." + extStr.pascalCase(word.TrimStart('@')) + "(" + args + ")";
								if (App.TargetIsCSharp)
								{
									@output += ";";
								}
								// The line was rebuilt, so processedIndex is found again from the
								// receiver's position, and afterMethodNameIndex is set just past
								// the receiver.
								processedIndex = extStr.indexOfProcessed(@output, prefix, 0, true);
								afterMethodNameIndex = processedIndex + prefix.Length;
							}
						}
					}
					return;
				}

				case "clear":
				{
					int openParenIndex = @output.IndexOf('(', afterMethodNameIndex);
					int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
					if (closeParenIndex > -1)
					{
						string args = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
						// clear() with no arguments clears every bit with SetAll. clear(k) becomes
						// Set(k, false) over the span from the member name through ")". Other
						// argument counts are left alone.
						if (args.Length == 0)
						{
							if (App.TargetIsVB)
							{
								MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "clear()", "SetAll(False)");
							}
							else
							{
								MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "clear()", "SetAll(false)");
							}
						}
						else if (extStr.split(args, ',', false).Length == 1)
						{
							if (App.TargetIsVB)
							{
								@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "Set(" + args + ", False)");
							}
							else
							{
								@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "Set(" + args + ", false)");
							}
						}
					}
					return;
				}

				case "flip":
				{
					int openParenIndex = @output.IndexOf('(', afterMethodNameIndex);
					int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
					if (closeParenIndex > -1)
					{
						string args = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
						if (args.Length > 0)
						{
							// flip(k) becomes Set(k, not Get(k)), with the receiver repeated
							// inside. Only the exact range "0, prefix.size()" becomes Not(). Any
							// other range is left unchanged.
							string[] argsArr = extStr.split(args, ',', false);
							if (argsArr.Length == 1)
							{
								if (App.TargetIsVB)
								{
									@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "Set(" + args + ", Not " + prefix + ".Get(" + args + "))");
								}
								else
								{
									@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "Set(" + args + ", ! " + prefix + ".Get(" + args + "))");
								}
							}
							else if (argsArr.Length == 2 && "0" == argsArr[0].Trim() && prefix + ".size()" == argsArr[1].Trim())
							{
								@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "Not()");
							}
						}
					}
					return;
				}

				case "get":
					MethodConversion.PrefixHandled(ref @output, afterMethodNameIndex, "get", "Get", 1);
					return;

				case "set":
				{
					int openParenIndex = @output.IndexOf('(', afterMethodNameIndex);
					int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
					if (closeParenIndex > -1)
					{
						string args = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
						if (args.Length > 0)
						{
							string[] argsArr = extStr.split(args, ',', false);
							// set(k) becomes Set(k, true), and set(k, v) only has its name
							// renamed. set(0, prefix.size(), true), with the Java true keyword,
							// becomes SetAll(true). Other forms are left as written.
							if (argsArr.Length == 1)
							{
								if (App.TargetIsVB)
								{
									@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "Set(" + args + ", True)");
								}
								else
								{
									@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "Set(" + args + ", true)");
								}
							}
							else if (argsArr.Length == 2)
							{
								MethodConversion.PrefixHandled(ref @output, afterMethodNameIndex, "set", "Set", 2);
							}
							else if (argsArr.Length == 3 && "0" == argsArr[0].Trim() && prefix + ".size()" == argsArr[1].Trim() && Keywords.JavaTrue == argsArr[2].Trim())
							{
								if (App.TargetIsVB)
								{
									@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "SetAll(True)");
								}
								else
								{
									@output = extStr.stringInsert(@output, nameIndex, 1 + closeParenIndex - nameIndex, "SetAll(true)");
								}
							}
						}
					}
					return;
				}

				// size() becomes the Count property.
				case "size":
					MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "size()", "Count");
					return;
			}
		}

		/// <summary>
		/// Map entry accessors become the Key and Value properties.
		/// </summary>
		public static void mapEntryClassMethodsToVB(ref string @output, int i)
		{
			if (MethodConversion.tryConvertMethod(ref @output, i, "getKey()", "Key"))
			{
				return;
			}
			MethodConversion.tryConvertMethod(ref @output, i, "getValue()", "Value");
		}

		/// <summary>
		/// Rewrites LocalDateTime members. If NullableDates is on, ".Value" is inserted first, in
		/// the same way as for comparables, and afterMethodNameIndex moves past it.
		/// </summary>
		public static void localDateTimeClassMethodsToVB(ref string @output, string prefix, int processedIndex, int i)
		{
			int afterMethodNameIndex;
			if (i < @output.Length && @output[i] == '.')
			{
				if (Options.Current.NullableDates && !extStr.wordAt(@output, i, ".Value", false, false, true))
				{
					@output = @output.Insert(i, ".Value");
					afterMethodNameIndex = i + ".Value".Length;
				}
				else
				{
					afterMethodNameIndex = i;
				}
			}
			else
			{
				return;
			}

			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getYear()", "Year"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getMonthValue()", "Month"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDayOfWeek()", "DayOfWeek"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDayOfYear()", "DayOfYear"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getDayOfMonth()", "Day"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getHour()", "Hour"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getMinute()", "Minute"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, afterMethodNameIndex, "getSecond()", "Second"))
			{
				return;
			}

			// Each unit name in COLLECTION_PLUS_UPDATE_METHODS is tried as plus<unit> and then
			// minus<unit>. Both become Add<unit>, and the minus form also has its argument
			// negated.
			foreach (string unit in COLLECTION_PLUS_UPDATE_METHODS)
			{
				if (MethodConversion.PrefixHandled(ref @output, afterMethodNameIndex, "plus" + unit, "Add" + unit, 1))
				{
					convertGenericCollectionUpdateMethods(ref @output, "java.time.LocalDateTime", ref processedIndex, afterMethodNameIndex);
					return;
				}
				else if (MethodConversion.PrefixHandled(ref @output, afterMethodNameIndex, "minus" + unit, "Add" + unit, 1))
				{
					//revise current parameter to use arithmetic minus
					int openParenIndex = @output.IndexOf('(', afterMethodNameIndex);
					if (openParenIndex > -1)
					{
						int position = ParenUtility.positionOfClosingParen(@output, openParenIndex);
						if (position > -1)
						{
							string arg = ParenUtility.getArguments(@output, openParenIndex, position);
							string newArg;
							// A numeric literal gets a leading minus, an argument that
							// isMathOperator accepts is wrapped in parentheses, and anything else
							// is multiplied by -1. For example, minusDays(x) becomes AddDays(-1 *
							// x), and minusDays(3) becomes AddDays(-3).
							if (NumericLiterals.IsNumericLiteral(arg, out _))
							{
								newArg = "-" + arg;
							}
							else if (Utility.isMathOperator(arg))
							{
								newArg = "-1 * (" + arg + ")";
							}
							else
							{
								newArg = "-1 * " + arg;
							}
							// Only the text between the parentheses is replaced, so the member
							// name already rewritten by PrefixHandled stays as it is.
							@output = extStr.stringInsert(@output, openParenIndex + 1, position - openParenIndex - 1, newArg);

							convertGenericCollectionUpdateMethods(ref @output, "java.time.LocalDateTime", ref processedIndex, afterMethodNameIndex);
						}
					}
					return;
				}
			}

			// A compareTo call is rewritten only when it is followed by a comparison with zero.
			// For example, "a.compareTo(b) < 0" becomes "a < b". An operator with no match, such
			// as "!=", leaves the text unchanged.
			if (extStr.wordAt(@output, afterMethodNameIndex, ".compareTo(", false, false, true))
			{
				int openParenIndex = @output.IndexOf('(', i);
				int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
				if (closeParenIndex > -1 && closeParenIndex + 1 < @output.Length)
				{
					string arg = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
					if (extStr.split(arg, ',', false).Length == 1)
					{
						//look for a valid comparison operator after the method call
						string followingContents = @output.Substring(closeParenIndex + 1).TrimStart(null);
						string op = "";
						char firstChar = extStr.firstCharacterFrom(@output, closeParenIndex + 1);
						if (firstChar == '<')
						{
							if (StringUtil.startsWith(followingContents, "<= 0") || StringUtil.startsWith(followingContents, "<=0"))
							{
								op = "<=";
							}
							else if (StringUtil.startsWith(followingContents, "< 0") || StringUtil.startsWith(followingContents, "<0"))
							{
								op = "<";
							}
						}
						else if (firstChar == '>')
						{
							if (StringUtil.startsWith(followingContents, ">= 0") || StringUtil.startsWith(followingContents, ">=0"))
							{
								op = ">=";
							}
							else if (StringUtil.startsWith(followingContents, "> 0") || StringUtil.startsWith(followingContents, ">0"))
							{
								op = ">";
							}
						}
						else if (firstChar == '=')
						{
							if (StringUtil.startsWith(followingContents, "== 0") || StringUtil.startsWith(followingContents, "==0"))
							{
								op = "==";
							}
						}

						//convert to ==/>/</>=/<= comparison
						if (op.Length > 0)
						{
							// The replacement runs from processedIndex through the first "0" after
							// the call. It writes prefix, the operator and the argument, so any
							// inserted ".Value" goes away together with the rest of the call.
							int lastZeroIndex = @output.IndexOf('0', closeParenIndex + 1) + 1;
							@output = extStr.stringInsert(@output, processedIndex, lastZeroIndex - processedIndex, prefix + " " + op + " " + arg);
						}
					}
				}
				return;
			}
		}

		// java.util.Date's times count milliseconds from this moment
		private const string UnixEpoch = "New DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)";

		/// <summary>
		/// Rewrites java.util.Date members at i, inserting ".Value" first under NullableDates as
		/// the other date and comparable methods do.
		/// </summary>
		public static void dateClassMethodsToVB(ref string @output, int i)
		{
			int methodIndex;
			if (i < @output.Length && @output[i] == '.')
			{
				// setTime is left out of the ".Value" insertion because it becomes an assignment
				// to the receiver itself.
				if (Options.Current.NullableDates && !extStr.wordAt(@output, i, ".Value", false, false, true) && !extStr.wordAt(@output, i, ".setTime(", false, true, true))
				{
					@output = @output.Insert(i, ".Value");
					methodIndex = i + ".Value".Length;
				}
				else
				{
					methodIndex = i;
				}
			}
			else
			{
				return;
			}

			// after(x) and before(x) become the operators " > x" and " < x" directly after the
			// receiver.
			if (extStr.wordAt(@output, methodIndex, ".after(", false, true, true))
			{
				int openParenIndex = @output.IndexOf('(', methodIndex);
				int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
				string arg = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
				@output = extStr.stringInsert(@output, methodIndex, 1 + closeParenIndex - methodIndex, " > " + arg);
				return;
			}
			if (extStr.wordAt(@output, methodIndex, ".before(", false, true, true))
			{
				int openParenIndex = @output.IndexOf('(', methodIndex);
				int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
				string arg = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
				@output = extStr.stringInsert(@output, methodIndex, 1 + closeParenIndex - methodIndex, " < " + arg);
				return;
			}
			if (extStr.wordAt(@output, methodIndex, ".getTime()", false, true, true))
			{
				// Date milliseconds are found by measuring UTC time from the epoch.
				@output = extStr.stringInsert(@output, methodIndex, ".getTime()".Length, ".ToUniversalTime().Subtract(" + UnixEpoch + ").TotalMilliseconds");
				return;
			}
			// setTime(ms) becomes "= epoch.AddMilliseconds(ms).ToLocalTime()". For example,
			// "d.setTime(ms)" becomes "d = New DateTime(1970, 1, 1, 0, 0, 0,
			// DateTimeKind.Utc).AddMilliseconds(ms).ToLocalTime()".
			if (extStr.wordAt(@output, methodIndex, ".setTime(", false, true, true))
			{
				int openParenIndex = @output.IndexOf('(', methodIndex);
				int closeParenIndex = ParenUtility.positionOfClosingParen(@output, openParenIndex);
				if (closeParenIndex > -1)
				{
					string arg = ParenUtility.getArguments(@output, openParenIndex, closeParenIndex);
					if (arg.Length > 0 && extStr.split(arg, ',', false).Length == 1)
					{
						// The suffix is appended at the closing parenthesis before the front is
						// replaced. Because the later position is edited first, methodIndex is
						// still valid; doing it the other way round would leave closeParenIndex
						// pointing at the wrong character.
						@output = extStr.stringInsert(@output, closeParenIndex + 1, 0, ".ToLocalTime()");
						@output = extStr.stringInsert(@output, methodIndex, ".setTime".Length, " = " + UnixEpoch + ".AddMilliseconds");
					}
				}
				return;
			}

			// Java Date counts years from 1900, so 1900 is subtracted from the .NET Year.
			if (MethodConversion.tryConvertMethod(ref @output, methodIndex, "getYear()", "Year - 1900"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, methodIndex, "getDate()", "Day"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, methodIndex, "getHours()", "Hour"))
			{
				return;
			}
			if (MethodConversion.tryConvertMethod(ref @output, methodIndex, "getMinutes()", "Minute"))
			{
				return;
			}
			MethodConversion.tryConvertMethod(ref @output, methodIndex, "getSeconds()", "Second");
		}
	}
}
