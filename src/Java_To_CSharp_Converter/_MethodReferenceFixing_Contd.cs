internal static partial class JavaLibraryConversion
{
	/// <summary>
	/// Decides from the text around one occurrence of an argument, spanning argStartIndex to
	/// argEndIndex in code, whether to append ".Value" to it, and edits code in place. It returns
	/// true only when ".Value" was inserted. The increment, decrement and compound-assignment
	/// rewrites further down also change code, but they fall through to the final return false.
	/// argEndIndex must not exceed code.Length, since string.Insert throws past the end.
	/// </summary>
	public static bool _g2009(ref string code, PrimitiveType argType, string argName, int argStartIndex, int argEndIndex)
	{
		// argListLastIndex stays equal to argEndIndex. It is both the insertion point for ".Value"
		// and the start of every replaced span, and it is never reread after code has been edited.
		int argListLastIndex = argEndIndex;
		// The screening below only runs when text follows the argument; an argument that ends the
		// text goes straight to the type checks.
		if (argEndIndex < code.Length)
		{
			// TrimStart with an empty array strips leading white space, so "n  == m" is tested as
			// "== m".
			string charAfterRemainderOfArg = code.Substring(argEndIndex).TrimStart(System.Array.Empty<char>()); //from the parameter to the end of the expression
			// A remainder that passes the _g2497 test against ".Value" leaves the argument
			// unchanged and reports false.
			if (_g2493._g2497(charAfterRemainderOfArg, ".Value"))
			{
				return false;
			}
			// Equality and inequality tests after the argument end the method with no edit,
			// whatever argType is.
			if (_g2493._g2497(charAfterRemainderOfArg, "==") || _g2493._g2497(charAfterRemainderOfArg, "!="))
			{
				return false;
			}
			// Both conditions must hold: the _g2495 test against '.' and _g1687._g1702 on the same
			// trimmed remainder.
			if (_g2493._g2495(charAfterRemainderOfArg, '.') && _g1687._g1702(charAfterRemainderOfArg))
			{
				return false;
			}
		}
		// Boolean arguments are only unwrapped next to && or ||: to their left, to the left of a
		// leading '!', or to their right.
		if (argType == PrimitiveType.Boolean) //only nullable types need to change
		{
			// This guard keeps argStartIndex - 1 from going negative when the argument opens the
			// text.
			if (argStartIndex > 0)
			{
				// _g2550 is tried from the character just before the argument, first for && and
				// then for ||. Either match inserts ".Value" right after the argument and returns
				// true.
				if (_g2525._g2550(code, argStartIndex - 1, "&&", true, true, true) || _g2525._g2550(code, argStartIndex - 1, "||", true, true, true))
				{
					code = code.Insert(argListLastIndex, ".Value");
					return true;
				}
				else if (_g2525._g2589(code, argStartIndex - 1) == '!')
				{
					// LastIndexOf searches backward from argStartIndex - 1, so it finds the
					// nearest '!' before the argument. In "a && !flag" this is the '!' directly
					// before flag.
					int indexofNotSign = code.LastIndexOf('!', argStartIndex - 1);
					// The '!' must sit above position zero so that indexofNotSign - 1 is a valid
					// index. A '!' at the very start falls through to the right-hand check.
					if (indexofNotSign > 0)
					{
						// Worked case: in "a && !flag", an && found before the '!' inserts
						// ".Value" after flag, giving "a && !flag.Value".
						if (_g2525._g2550(code, indexofNotSign - 1, "&&", true, true, true) || _g2525._g2550(code, indexofNotSign - 1, "||", true, true, true))
						{
							code = code.Insert(argListLastIndex, ".Value");
							return true;
						}
					}
				}
			}
			// This is the right-hand side check, with _g2549 tried at argListLastIndex. The length
			// test keeps that index inside code, and the whole check is reached only for Boolean
			// arguments.
			if (argListLastIndex < code.Length && (_g2525._g2549(code, argListLastIndex, "&&", true, true, true) || _g2525._g2549(code, argListLastIndex, "||", true, true, true)))
			{
				code = code.Insert(argListLastIndex, ".Value");
				return true;
			}
		}
		else if (Copyright_LorriVik_g2951.Copyright_LorriVik_g3016(argType)) //only nullable types need to change
		{
			// Operators to the left of the argument are inspected only when the argument does not
			// start the text.
			if (argStartIndex > 0)
			{
				// textBeforeArgStarted is everything before the argument with trailing white space
				// removed, so "total + n" is examined as "total +".
				string textBeforeArgStarted = code.Substring(0, argStartIndex).TrimEnd(System.Array.Empty<char>());
				// The '+' case is tested first and apart from the others, because only an addition
				// can be string concatenation. The other operators insert ".Value" with no further
				// test.
				if (_g2493.Copyright_LorriVik_g2496(textBeforeArgStarted, '+'))
				{
					//only use ".Value" if it is addition since the others auto unbox the Number instance, but addition does not.
					//ANOTHER REASON ONLY ADDITION NEEDS ".Value":
					//Addition can be for adding Strings which is why
					//we do not want to always convert to ".Value"
					//for calculations.  Number instances not allowed
					//with subtraction, multiplication, or division
					string textBeforePlus = _g2695._g2760(textBeforeArgStarted, textBeforeArgStarted.Length - 1, OperandOptions.None);
					if (textBeforePlus.Length == 0 || !Copyright_LorriVik_g2951._g2999(textBeforePlus))
					{
						// The insert lands directly after the argument, so "s + n" becomes "s +
						// n.Value".
						code = code.Insert(argListLastIndex, ".Value");
						return true;
					}
				}
				else if (_g2493.Copyright_LorriVik_g2496(textBeforeArgStarted, '-') || _g2493.Copyright_LorriVik_g2496(textBeforeArgStarted, '*') || _g2493.Copyright_LorriVik_g2496(textBeforeArgStarted, '/') ||
					(_g2493.Copyright_LorriVik_g2496(textBeforeArgStarted, '&') && !_g2493._g2499(textBeforeArgStarted, "&&")) || (_g2493.Copyright_LorriVik_g2496(textBeforeArgStarted, '|') && !_g2493._g2499(textBeforeArgStarted, "||")))
				{
					//ANOTHER REASON ONLY ADDITION NEEDS ".Value" HERE.  See above comment.
					code = code.Insert(argListLastIndex, ".Value");
					// Reached for -, * and /, and for a single & or |. The _g2499 tests for "&&"
					// and "||" keep logical operators out, so a numeric argument after && is not
					// unwrapped on this side.
					return true;
				}
			}
			// Reached only when nothing on the left returned. The bound check keeps Substring from
			// failing when the argument ends the text.
			if (argListLastIndex < code.Length)
			{
				// Leading white space is trimmed, so "n ++" and "n++" are both seen as starting
				// with "++".
				string textAfterArgEnded = (code.Substring(argListLastIndex)).TrimStart(System.Array.Empty<char>());
				// Order matters here. "++" and "+=" are tested before a bare '+', "--" and "-="
				// before '-', and "&=" and "|=" before '&' and '|', because each two-character
				// operator also starts with the single one.
				if (_g2493._g2497(textAfterArgEnded, "++"))
				{
					// endIndex is the position just past "++", found by searching from
					// argListLastIndex. In "n++;" with n at 0, argListLastIndex is 1, "++" sits at
					// 1 and endIndex is 3, so the two characters starting at 1 are replaced to
					// give "n = n.Value + 1;".
					int endIndex = _g2493._g2502(code, "++", argListLastIndex) + "++".Length;
					// The increment is rewritten as a plain assignment that reads through
					// ".Value". argName is spliced in as both the target and the source.
					code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, endIndex - argListLastIndex, " = " + argName + ".Value + 1");
				}
				else if (_g2493._g2497(textAfterArgEnded, "--"))
				{
					// This mirrors the increment: "n--;" becomes "n = n.Value - 1;". No return
					// follows, so the method still reports false.
					int endIndex = _g2493._g2502(code, "--", argListLastIndex) + "--".Length;
					code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, endIndex - argListLastIndex, " = " + argName + ".Value - 1");
				}
				else if (_g2493._g2497(textAfterArgEnded, "+="))
				{
					// endIndex lands just past "+=", where the right-hand operand begins.
					int endIndex = _g2493._g2502(code, "+=", argListLastIndex) + "+=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						// wholeExprEndIndex is the end of that operand in code. For "n += 5;":
						// "+=" is at 2, endIndex is 4, "5" is at 5 and wholeExprEndIndex is 6. The
						// span " += 5", 5 characters from position 1, is replaced to give "n =
						// n.Value + 5;".
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						// The operand text is copied unchanged after the operator that follows
						// ".Value".
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value + " + operand2Text);
					}
				}
				else if (_g2493._g2497(textAfterArgEnded, "-="))
				{
					// Same steps as "+=", with " - " written after ".Value"; "n -= 2;" becomes "n
					// = n.Value - 2;".
					int endIndex = _g2493._g2502(code, "-=", argListLastIndex) + "-=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value - " + operand2Text);
					}
				}
				else if (_g2493._g2497(textAfterArgEnded, "*="))
				{
					// Same steps, with multiplication: "n *= k;" becomes "n = n.Value * k;".
					int endIndex = _g2493._g2502(code, "*=", argListLastIndex) + "*=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value * " + operand2Text);
					}
				}
				else if (_g2493._g2497(textAfterArgEnded, "/="))
				{
					// Same steps, with division after ".Value".
					int endIndex = _g2493._g2502(code, "/=", argListLastIndex) + "/=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value / " + operand2Text);
					}
				}
				else if (_g2493._g2497(textAfterArgEnded, "%="))
				{
					// Same steps, with the remainder operator after ".Value".
					int endIndex = _g2493._g2502(code, "%=", argListLastIndex) + "%=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value % " + operand2Text);
					}
				}
				else if (_g2493._g2497(textAfterArgEnded, "|="))
				{
					// "|=" is caught here, before the single '|' test further down can see it.
					int endIndex = _g2493._g2502(code, "|=", argListLastIndex) + "|=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value | " + operand2Text);
					}
				}
				else if (_g2493._g2497(textAfterArgEnded, "&="))
				{
					// "&=" is caught here, before the single '&' test further down can see it.
					int endIndex = _g2493._g2502(code, "&=", argListLastIndex) + "&=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value & " + operand2Text);
					}
				}
				else if (_g2493._g2497(textAfterArgEnded, "^="))
				{
					// Same steps, with "^" after ".Value".
					int endIndex = _g2493._g2502(code, "^=", argListLastIndex) + "^=".Length;
					string operand2Text = _g2695.Copyright_LorriVik_g2761(code, endIndex, OperandOptions.None);
					if (operand2Text.Length > 0)
					{
						int wholeExprEndIndex = _g2493._g2502(code, operand2Text, endIndex) + operand2Text.Length;
						code = _g2525.Copyright_LorriVik_g2566(code, argListLastIndex, wholeExprEndIndex - argListLastIndex, " = " + argName + ".Value ^ " + operand2Text);
					}
				}
				else if (_g2493._g2495(textAfterArgEnded, '+'))
				{
					//only use ".Value" if it is addition since the others auto unbox the Number instance, but addition does not.
					//ANOTHER REASON ONLY ADDITION NEEDS ".Value":
					//Addition can be for adding Strings which is why
					//we do not want to always convert to ".Value"
					//for calculations.  Number instances not allowed
					//with subtraction, multiplication, or division
					string textAfterPlus = _g2695.Copyright_LorriVik_g2761(textAfterArgEnded, 0, OperandOptions.None);
					if (textAfterPlus.Length == 0 || !Copyright_LorriVik_g2951._g2999(textAfterPlus))
					{
						// For example, "n + 1" becomes "n.Value + 1" when the operand read there
						// fails _g2999.
						code = code.Insert(argListLastIndex, ".Value");
						return true;
					}
				}
				else if (_g2493._g2495(textAfterArgEnded, '-') || _g2493._g2495(textAfterArgEnded, '*') || _g2493._g2495(textAfterArgEnded, '/') || (_g2493._g2495(textAfterArgEnded, '&') && !_g2493._g2497(textAfterArgEnded, "&&")) ||
					(_g2493._g2495(textAfterArgEnded, '|') && !_g2493._g2497(textAfterArgEnded, "||")))
				{
					//ANOTHER REASON ONLY ADDITION NEEDS ".Value" HERE.  See above comment.
					code = code.Insert(argListLastIndex, ".Value");
					// This mirrors the left-hand list: -, * and /, plus a single & or | that is
					// not part of && or ||.
					return true;
				}
			}
		}
		// Reached when no rule inserted ".Value". That includes the increment, decrement and
		// compound-assignment rewrites, and any argument with no matching context.
		return false;
	}
	/// <summary>
	/// Rewrites java.util.function interface names in code as System.Action, System.Func or
	/// System.Predicate forms, one interface after another, updating code in place. Names with a
	/// fixed mapping are swapped by _g2568. Generic interfaces whose C# form repeats or reorders
	/// the Java type arguments are found one occurrence at a time with _g2572 and rebuilt from the
	/// text between their angle brackets. If App._g69 is set inside any of these loops, the method
	/// returns at once and leaves the remaining interfaces unconverted.
	/// </summary>
	public static void _g2010(ref string code)
	{
		// isWildcardImport gates every short-name rewrite. It holds when _g875._g889 holds for
		// "java.util.function", or when both App._g3 and Options._g1779._g1787 are set. When it is
		// false, only fully qualified names are touched.
		bool isWildcardImport = _g875._g889("java.util.function") || (App._g3 && Options._g1779._g1787);

		// Each interface is handled qualified name first and short name second, so the short-name
		// pass only sees names the qualified pass left behind.
		code = _g2525._g2568(code, "java.util.function.Consumer", "System.Action", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "Consumer", "System.Action", true, true);
		}

		// BiConsumer maps to the bare System.Action name. Any type arguments written after the
		// name are not part of the match, so they stay attached to the new name.
		code = _g2525._g2568(code, "java.util.function.BiConsumer", "System.Action", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "BiConsumer", "System.Action", true, true);
		}

		// Primitive consumers carry their fixed argument type in the replacement, so IntConsumer
		// becomes System.Action<int>.
		code = _g2525._g2568(code, "java.util.function.IntConsumer", "System.Action<int>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntConsumer", "System.Action<int>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.DoubleConsumer", "System.Action<double>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoubleConsumer", "System.Action<double>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.LongConsumer", "System.Action<long>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongConsumer", "System.Action<long>", true, true);
		}

		if (isWildcardImport)
		{
			// A short generic name is first expanded to its qualified form, so the single
			// bracket-matching loop below handles both spellings.
			code = _g2525._g2568(code, "ObjIntConsumer", "java.util.function.ObjIntConsumer", true, true);
		}
		//handle with type parameter before type parameter
		int objIntConsumerIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		// Starting from -1 makes the first search begin at 0, and each later search starts one
		// past the previous match. The replacement text begins with "System.", so the same spot
		// cannot match again.
		while ((objIntConsumerIndex = _g2525._g2572(code, "java.util.function.ObjIntConsumer<", objIntConsumerIndex + 1, true)) > -1)
		{
			// App._g69 is checked on every match, and when it is set the return leaves the whole
			// method, not just this loop.
			if (App._g69)
			{
				return;
			}
			// The searched text ends in '<', so this IndexOf finds the bracket at the end of the
			// match.
			int indexOfLeftAngleBracket = code.IndexOf('<', objIntConsumerIndex);
			// indexOfMatch is the closing bracket that _g153._g183 pairs with this '<'. A result
			// of -1 leaves the occurrence as it is, and the loop moves on past it.
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// The replaced length runs from the start of the name to the closing bracket
				// inclusive. For "java.util.function.ObjIntConsumer<String>" at 0, '<' is at 33
				// and '>' at 40, so 41 characters are replaced. With typeParameter "String", the
				// result is "System.Action<String, int>".
				code = _g2525.Copyright_LorriVik_g2566(code, objIntConsumerIndex, 1 + indexOfMatch - objIntConsumerIndex, "System.Action<" + typeParameter + ", int>");
			}
		}
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ObjDoubleConsumer", "java.util.function.ObjDoubleConsumer", true, true);
		}
		//handle with type parameter before type parameter
		int objDoubleConsumerIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((objDoubleConsumerIndex = _g2525._g2572(code, "java.util.function.ObjDoubleConsumer<", objDoubleConsumerIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', objDoubleConsumerIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// Same loop as for ObjIntConsumer, with double appended after the extracted type
				// argument.
				code = _g2525.Copyright_LorriVik_g2566(code, objDoubleConsumerIndex, 1 + indexOfMatch - objDoubleConsumerIndex, "System.Action<" + typeParameter + ", double>");
			}
		}
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ObjLongConsumer", "java.util.function.ObjLongConsumer", true, true);
		}
		//handle with type parameter before type parameter
		int objLongConsumerIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((objLongConsumerIndex = _g2525._g2572(code, "java.util.function.ObjLongConsumer<", objLongConsumerIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', objLongConsumerIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// Same loop again, with long appended after the extracted type argument.
				code = _g2525.Copyright_LorriVik_g2566(code, objLongConsumerIndex, 1 + indexOfMatch - objLongConsumerIndex, "System.Action<" + typeParameter + ", long>");
			}
		}

		// The type arguments after Predicate stay attached to System.Predicate.
		code = _g2525._g2568(code, "java.util.function.Predicate", "System.Predicate", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "Predicate", "System.Predicate", true, true);
		}

		// The qualified IntPredicate becomes a Func with a boolean result, while the short name in
		// the next step becomes System.Predicate<int>.
		code = _g2525._g2568(code, "java.util.function.IntPredicate", "System.Func<int, boolean>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntPredicate", "System.Predicate<int>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.DoublePredicate", "System.Func<double, boolean>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoublePredicate", "System.Predicate<double>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.LongPredicate", "System.Func<long, boolean>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongPredicate", "System.Predicate<long>", true, true);
		}

		if (isWildcardImport)
		{
			// BiPredicate has no fixed mapping; both spellings go through the bracket loop below.
			code = _g2525._g2568(code, "BiPredicate", "java.util.function.BiPredicate", true, true);
		}
		//handle with type parameter before type parameter
		int biPredicateIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((biPredicateIndex = _g2525._g2572(code, "java.util.function.BiPredicate<", biPredicateIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', biPredicateIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// The whole argument list is kept and boolean is appended as the result, so
				// "BiPredicate<A, B>" becomes "System.Func<A, B, boolean>" when typeParameter is
				// "A, B".
				code = _g2525.Copyright_LorriVik_g2566(code, biPredicateIndex, 1 + indexOfMatch - biPredicateIndex, "System.Func<" + typeParameter + ", boolean>");
			}
		}

		// Supplier maps to the bare System.Func name, and any type arguments after it stay in
		// place.
		code = _g2525._g2568(code, "java.util.function.Supplier", "System.Func", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "Supplier", "System.Func", true, true);
		}

		// The primitive suppliers have a fixed result type, so they need no bracket matching.
		code = _g2525._g2568(code, "java.util.function.BooleanSupplier", "System.Func<boolean>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "BooleanSupplier", "System.Func<boolean>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.IntSupplier", "System.Func<int>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntSupplier", "System.Func<int>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.DoubleSupplier", "System.Func<double>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoubleSupplier", "System.Func<double>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.LongSupplier", "System.Func<long>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongSupplier", "System.Func<long>", true, true);
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "BinaryOperator", "java.util.function.BinaryOperator", true, true);
		}
		//handle with type parameter before type parameter
		int binaryOperatorIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((binaryOperatorIndex = _g2525._g2572(code, "java.util.function.BinaryOperator<", binaryOperatorIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', binaryOperatorIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// The single type argument is written three times, so "BinaryOperator<T>" becomes
				// "System.Func<T, T, T>".
				code = _g2525.Copyright_LorriVik_g2566(code, binaryOperatorIndex, 1 + indexOfMatch - binaryOperatorIndex, "System.Func<" + typeParameter + ", " + typeParameter + ", " + typeParameter + ">");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "UnaryOperator", "java.util.function.UnaryOperator", true, true);
		}
		//handle with type parameter before type parameter
		int unaryOperatorIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((unaryOperatorIndex = _g2525._g2572(code, "java.util.function.UnaryOperator<", unaryOperatorIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', unaryOperatorIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// UnaryOperator writes its type argument twice, so "UnaryOperator<T>" becomes
				// "System.Func<T, T>".
				code = _g2525.Copyright_LorriVik_g2566(code, unaryOperatorIndex, 1 + indexOfMatch - unaryOperatorIndex, "System.Func<" + typeParameter + ", " + typeParameter + ">");
			}
		}

		// The primitive operators have fixed argument lists and are swapped directly.
		code = _g2525._g2568(code, "java.util.function.DoubleBinaryOperator", "System.Func<double, double, double>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoubleBinaryOperator", "System.Func<double, double, double>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.DoubleUnaryOperator", "System.Func<double, double>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoubleUnaryOperator", "System.Func<double, double>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.IntBinaryOperator", "System.Func<int, int, int>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntBinaryOperator", "System.Func<int, int, int>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.IntUnaryOperator", "System.Func<int, int>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntUnaryOperator", "System.Func<int, int>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.LongBinaryOperator", "System.Func<long, long, long>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongBinaryOperator", "System.Func<long, long, long>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.LongUnaryOperator", "System.Func<long, long>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongUnaryOperator", "System.Func<long, long>", true, true);
		}

		// Which spelling of Function is matched depends on App._g13 and App._g15. App._g13 is
		// checked first, and when neither is set Function is not converted.
		if (App._g13)
		{
			code = _g2525._g2568(code, "java.util.function.Function", "System.Func", true, true);
			if (isWildcardImport)
			{
				code = _g2525._g2568(code, "Function", "System.Func", true, true);
			}
		}
		else if (App._g15)
		{
			// In this branch the name is matched with a leading '@'.
			code = _g2525._g2568(code, "java.util.function.@Function", "System.Func", true, true);
			if (isWildcardImport)
			{
				code = _g2525._g2568(code, "@Function", "System.Func", true, true);
			}
		}

		// BiFunction maps to the bare System.Func name, keeping the type arguments that follow it.
		code = _g2525._g2568(code, "java.util.function.BiFunction", "System.Func", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "BiFunction", "System.Func", true, true);
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntFunction", "java.util.function.IntFunction", true, true);
		}
		//handle with type parameter before type parameter
		int intFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((intFunctionIndex = _g2525._g2572(code, "java.util.function.IntFunction<", intFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', intFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// IntFunction places int before the extracted type argument, so "IntFunction<R>"
				// becomes "System.Func<int, R>".
				code = _g2525.Copyright_LorriVik_g2566(code, intFunctionIndex, 1 + indexOfMatch - intFunctionIndex, "System.Func<int, " + typeParameter + ">");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoubleFunction", "java.util.function.DoubleFunction", true, true);
		}
		//handle with type parameter before type parameter
		int doubleFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((doubleFunctionIndex = _g2525._g2572(code, "java.util.function.DoubleFunction<", doubleFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', doubleFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// Same shape as IntFunction, with double as the first type argument.
				code = _g2525.Copyright_LorriVik_g2566(code, doubleFunctionIndex, 1 + indexOfMatch - doubleFunctionIndex, "System.Func<double, " + typeParameter + ">");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongFunction", "java.util.function.LongFunction", true, true);
		}
		//handle with type parameter before type parameter
		int longFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((longFunctionIndex = _g2525._g2572(code, "java.util.function.LongFunction<", longFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', longFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// Same shape, with long as the first type argument.
				code = _g2525.Copyright_LorriVik_g2566(code, longFunctionIndex, 1 + indexOfMatch - longFunctionIndex, "System.Func<long, " + typeParameter + ">");
			}
		}

		// The primitive-to-primitive functions become two-argument Funcs with fixed types, so no
		// bracket matching is needed.
		code = _g2525._g2568(code, "java.util.function.DoubleToIntFunction", "System.Func<double, int>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoubleToIntFunction", "System.Func<double, int>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.DoubleToLongFunction", "System.Func<double, long>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "DoubleToLongFunction", "System.Func<double, long>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.IntToDoubleFunction", "System.Func<int, double>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntToDoubleFunction", "System.Func<int, double>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.IntToLongFunction", "System.Func<int, long>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "IntToLongFunction", "System.Func<int, long>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.LongToDoubleFunction", "System.Func<long, double>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongToDoubleFunction", "System.Func<long, double>", true, true);
		}

		code = _g2525._g2568(code, "java.util.function.LongToIntFunction", "System.Func<long, int>", true, true);
		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "LongToIntFunction", "System.Func<long, int>", true, true);
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ToDoubleBiFunction", "java.util.function.ToDoubleBiFunction", true, true);
		}
		//handle with type parameter before type parameter
		int toDoubleBiFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((toDoubleBiFunctionIndex = _g2525._g2572(code, "java.util.function.ToDoubleBiFunction<", toDoubleBiFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', toDoubleBiFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				code = _g2525.Copyright_LorriVik_g2566(code, toDoubleBiFunctionIndex, 1 + indexOfMatch - toDoubleBiFunctionIndex, "System.Func<" + typeParameter + ", double>");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ToDoubleFunction", "java.util.function.ToDoubleFunction", true, true);
		}
		//handle with type parameter before type parameter
		int toDoubleFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((toDoubleFunctionIndex = _g2525._g2572(code, "java.util.function.ToDoubleFunction<", toDoubleFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', toDoubleFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				code = _g2525.Copyright_LorriVik_g2566(code, toDoubleFunctionIndex, 1 + indexOfMatch - toDoubleFunctionIndex, "System.Func<" + typeParameter + ", double>");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ToIntBiFunction", "java.util.function.ToIntBiFunction", true, true);
		}
		//handle with type parameter before type parameter
		int toIntBiFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((toIntBiFunctionIndex = _g2525._g2572(code, "java.util.function.ToIntBiFunction<", toIntBiFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', toIntBiFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				code = _g2525.Copyright_LorriVik_g2566(code, toIntBiFunctionIndex, 1 + indexOfMatch - toIntBiFunctionIndex, "System.Func<" + typeParameter + ", int>");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ToIntFunction", "java.util.function.ToIntFunction", true, true);
		}
		//handle with type parameter before type parameter
		int toIntFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((toIntFunctionIndex = _g2525._g2572(code, "java.util.function.ToIntFunction<", toIntFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', toIntFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// Same rebuild, with int appended after the single type argument.
				code = _g2525.Copyright_LorriVik_g2566(code, toIntFunctionIndex, 1 + indexOfMatch - toIntFunctionIndex, "System.Func<" + typeParameter + ", int>");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ToLongBiFunction", "java.util.function.ToLongBiFunction", true, true);
		}
		//handle with type parameter before type parameter
		int toLongBiFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((toLongBiFunctionIndex = _g2525._g2572(code, "java.util.function.ToLongBiFunction<", toLongBiFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', toLongBiFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// Same rebuild, with long appended after the type arguments.
				code = _g2525.Copyright_LorriVik_g2566(code, toLongBiFunctionIndex, 1 + indexOfMatch - toLongBiFunctionIndex, "System.Func<" + typeParameter + ", long>");
			}
		}

		if (isWildcardImport)
		{
			code = _g2525._g2568(code, "ToLongFunction", "java.util.function.ToLongFunction", true, true);
		}
		//handle with type parameter before type parameter
		int toLongFunctionIndex = -1; //outside of loop just in case no match with indexof in loop - important to remain at -1
		while ((toLongFunctionIndex = _g2525._g2572(code, "java.util.function.ToLongFunction<", toLongFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}
			int indexOfLeftAngleBracket = code.IndexOf('<', toLongFunctionIndex);
			int indexOfMatch = _g153._g183(code, indexOfLeftAngleBracket);
			if (indexOfMatch > -1)
			{
				string typeParameter = _g153._g159(code, indexOfLeftAngleBracket, indexOfMatch);
				// This is the last interface handled. Any occurrence whose '<' has no matching
				// bracket is still left in its qualified Java form.
				code = _g2525.Copyright_LorriVik_g2566(code, toLongFunctionIndex, 1 + indexOfMatch - toLongFunctionIndex, "System.Func<" + typeParameter + ", long>");
			}
		}
	}
}
