
static partial class _g1873
{
	/// <summary>
	/// Rewrites Java array calls in the expression text into .NET forms, working through the string
	/// in place. Some calls are simple prefix swaps; Array.set and Arrays.equals have their
	/// argument lists split and rebuilt. Every pattern below contains a '.', so text without one is
	/// returned unchanged at once.
	/// </summary>
	static void ConvertArrayMethods(ref string expression)
	{
	if (expression.IndexOf('.') == -1)
	{
		return;
	}

	// Each qualified form is mapped before its shorter bare form, for example
	// java.lang.reflect.Array.newInstance before Array.newInstance, so the bare pattern does not
	// act on the tail of the qualified one.
	expression = _g2548._g2590(expression, "System.arraycopy", "System.Array.Copy", true, true);
	expression = _g2548._g2590(expression, "java.lang.reflect.Array.newInstance", "System.Array.CreateInstance", true, true);
	expression = _g2548._g2590(expression, "Array.newInstance", "System.Array.CreateInstance", true, true);

	// The qualified java.lang.reflect.Array.set is first reduced to the bare name, so the single
	// loop below handles both spellings.
	expression = _g2548._g2590(expression, "java.lang.reflect.Array.set", "Array.set", true, true);
	// The search restarts one past the previous hit. This works because the replacement text no
	// longer contains "Array.set(".
	int indexOfArraySetMethod = -1;
	while ((indexOfArraySetMethod = _g2548._g2594(expression, "Array.set(", indexOfArraySetMethod + 1, true)) > -1)
	{
		// When App._g79 is set, the method returns at once and leaves the expression partly
		// converted.
		if (App._g79)
		{
			return;
		}

		int beginParamIndex = expression.IndexOf('(', indexOfArraySetMethod);
		// The returned closing index is -1 when no close is found. That call is then left alone
		// and the search moves on.
		int endParamIndex = Copyright_LorriVik_g136._g144(expression, beginParamIndex);
		if (endParamIndex > -1)
		{
			string parameters = Copyright_LorriVik_g136._g142(expression, beginParamIndex, endParamIndex);
			if (parameters.Length > 0)
			{
				var parts = _g2548._g2592(parameters, ',', false);
				if (parts.Length == 3)
				{
					string part1 = parts[0].Trim();
					string part2 = parts[1].Trim();
					string part3 = parts[2].Trim();

					// Java's set(array, index, value) becomes SetValue(value, index), so the last
					// two arguments swap places. Example: "Array.set(a,1,x)" has '(' at 9 and ')'
					// at 15, so 1 + 15 - 0 = 16 characters are replaced, giving
					// "((System.Array)a).SetValue(x, 1)". Calls that do not have exactly three
					// top-level arguments are skipped.
					expression = _g2548._g2588(expression, indexOfArraySetMethod, 1 + endParamIndex - indexOfArraySetMethod, "((System.Array)" + part1 + ").SetValue(" + part3 + ", " + part2 + ")");
				}
			}
		}
	}

	// This flag records that any helper-backed mapping (fill, copyOf or copyOfRange) was emitted,
	// so the ArrayHelper class is registered once at the end.
	var @fillMethodWasReplaced = false;
	// Bare "Arrays" is qualified only when this check on the name pair holds, so that every
	// pattern below, all written with java.util.Arrays, also catches the short form.
	if (TypeInference.Copyright_LorriVik_g3146("Arrays","java.util.Arrays"))
	{
		expression = _g2548._g2590(expression, "Arrays", "java.util.Arrays", true, true);
	}

	if (_g2548._g2594(expression, "java.util.Arrays.fill", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "java.util.Arrays.fill", JavaToVBHelperClasses.ArrayHelperClassName + ".Fill", true, true);
		@fillMethodWasReplaced = true;
	}

	expression = _g2548._g2590(expression, "java.util.Arrays.sort", "System.Array.Sort", true, true);

	expression = _g2548._g2590(expression, "java.util.Arrays.binarySearch", "System.Array.BinarySearch", true, true);

	// Arrays.equals(a, b) becomes a.SequenceEqual(b). Only two-argument calls are rewritten, and
	// the side call _g509._g519() runs before each rewrite.
	int indexOfEqualsMethod = - 1;
	while ((indexOfEqualsMethod = _g2548._g2594(expression, "java.util.Arrays.equals(", indexOfEqualsMethod + 1, true)) > -1)
	{
		if (App._g79)
		{
			return;
		}

		int beginParamIndex = expression.IndexOf('(', indexOfEqualsMethod);
		int endParamIndex = Copyright_LorriVik_g136._g144(expression, beginParamIndex);
		if (endParamIndex > -1)
		{
			string parameters = Copyright_LorriVik_g136._g142(expression, beginParamIndex, endParamIndex);
			if (parameters.Length > 0)
			{
				var params_Renamed = _g2548._g2592(parameters, ',', false);
				if (params_Renamed.Length == 2)
				{
					string param1 = params_Renamed[0].Trim();
					string param2 = params_Renamed[1].Trim();
					_g509._g519();
					expression = _g2548._g2588(expression, indexOfEqualsMethod, 1 + endParamIndex - indexOfEqualsMethod, param1 + ".SequenceEqual(" + param2 + ")");
				}
			}
		}
	}

	// copyOf and copyOfRange map to methods of the same helper class, so both set the shared flag.
	if (_g2548._g2594(expression, "java.util.Arrays.copyOf", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "java.util.Arrays.copyOf", JavaToVBHelperClasses.ArrayHelperClassName + ".CopyOf", true, true);
		@fillMethodWasReplaced = true;
	}

	if (_g2548._g2594(expression, "java.util.Arrays.copyOfRange", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "java.util.Arrays.copyOfRange", JavaToVBHelperClasses.ArrayHelperClassName + ".CopyOfRange", true, true);
		@fillMethodWasReplaced = true;
	}

	// Registration happens after all replacements, and only if one of them needed the helper.
	if (@fillMethodWasReplaced)
	{
		JavaToVBConverter._g3705._g3714(JavaToVBConverter._g3704.ArrayHelper);
	}
	}

	/// <summary>
	/// Wraps a comparison lambda in System.Collections.Generic.Comparer&lt;...&gt;.Create(...) and
	/// returns true when it did so, or false with the expression unchanged. Under App._g18 the text
	/// must pass the '(' check, its first parenthesized group must close, and "-&gt;" must follow
	/// that close. Example: "(a, b) -&gt; a - b" with typeParameters "&lt;T&gt;" becomes
	/// "System.Collections.Generic.Comparer&lt;T&gt;.Create((a, b) -&gt; a - b)". Under App._g20
	/// the text must pass the "Function(" check instead.
	/// </summary>
	public static bool _g1983(ref string expression, string comparerType, string typeParameters)
	{
	if (App._g18)
	{
		if (Copyright_LorriVik_g2516._g2518(expression, '('))
		{
			int closeParen = Copyright_LorriVik_g136._g144(expression, 0);
			// The bound check keeps the "->" test from reading past the end when the group closes
			// on the last character.
			if (closeParen > -1 && closeParen + 1 < expression.Length && _g2548.Copyright_LorriVik_g2571(expression, closeParen + 1, "->", true, true, true))
			{
				expression = @"System.Collections.Generic.Comparer" + typeParameters + ".Create(" + expression + ")";
				return true;
			}
		}
	}
	else if (App._g20 && Copyright_LorriVik_g2516._g2520(expression, "Function("))
	{
		expression = @"System.Collections.Generic.Comparer" + typeParameters + ".Create(" + expression + ")";
		return true;
	}
	return false;
	}

	/// <summary>
	/// Runs the full chain of library-call conversions over one expression, in a fixed order. Each
	/// step takes the output of the one before, so moving a step can change what later patterns
	/// see. For example, console calls are qualified and mapped here before the array and
	/// collection steps run.
	/// </summary>
	public static void _g1984(ref string expression, _g907 imports, bool option)
	{
		_g1977(ref expression, option);
		_g1995(ref expression);
		Copyright_LorriVik_g1976(ref expression);
		_g1962(ref expression, imports);

		_g1978(ref expression);
		_g1974(ref expression);
		ConvertConsoleInput(ref expression, imports);
		ConvertConsoleOutput(ref expression, imports);
		ConvertCurrentTimeMillis(ref expression);
		// The final 1 is passed the same way for every exit and getenv mapping. The Runtime form
		// is listed before System.exit.
		_g2262.Copyright_LorriVik_g2276(ref expression, "java.lang.Runtime.getRuntime().exit", "System.Environment.Exit", 1);
		_g2262.Copyright_LorriVik_g2276(ref expression, "Runtime.getRuntime().exit", "System.Environment.Exit", 1);
		expression = _g2548._g2590(expression, "System.gc()", "System.GC.Collect()", true, true);
		expression = _g2548._g2590(expression, "System.runFinalization()", "System.GC.WaitForPendingFinalizers()", true, true);
		expression = _g2548._g2590(expression, "System.lineSeparator()", "System.Environment.NewLine", true, true);
		_g2262.Copyright_LorriVik_g2276(ref expression, "System.getenv", "System.Environment.GetEnvironmentVariable", 1);
		_g2262.Copyright_LorriVik_g2276(ref expression, "System.exit", "System.Environment.Exit", 1);
		// Under App._g20 names may arrive '@'-escaped, so the escaped exit spellings are mapped as
		// well.
		if (App._g20)
		{
			_g2262.Copyright_LorriVik_g2276(ref expression, "System.@exit", "System.Environment.Exit", 1);
			_g2262.Copyright_LorriVik_g2276(ref expression, "Runtime.getRuntime().@exit", "System.Environment.Exit", 1);
		}
		_g1968(ref expression, imports);
		_g1963(ref expression);
		ConvertOptionalMethods(ref expression);
		_g1969(ref expression);
		_g1970(ref expression);
		_g1972(ref expression);
		Copyright_LorriVik_g1971(ref expression);
		ConvertDateTimeConstructors(ref expression);
		_g1975(ref expression);
		ConvertDoubleMethods(ref expression);
		_g1979(ref expression, imports);
		ConvertArrayMethods(ref expression);
		ConvertCollectionsMethods(ref expression);
		// The qualified UUID form is handled unconditionally. The bare "UUID." form is mapped only
		// when the type check below ties it to java.util.UUID.
		expression = _g2548._g2590(expression, "java.util.UUID.fromString", "System.Guid.Parse", true, true);
		if (TypeInference.Copyright_LorriVik_g3146("UUID","java.util.UUID"))
		{
			expression = _g2548._g2590(expression, "UUID.fromString", "System.Guid.Parse", true, true);
		}
		// Only the method name is replaced; the '(' stays. So "java.util.BitSet.valueOf(x)"
		// becomes "new System.Collections.BitArray(x)".
		int indexOfUtilBitSetValueOf = -1;
		while ((indexOfUtilBitSetValueOf = _g2548._g2594(expression, "java.util.BitSet.valueOf(", indexOfUtilBitSetValueOf + 1, true)) > -1)
		{
			expression = _g2548._g2588(expression, indexOfUtilBitSetValueOf, "java.util.BitSet.valueOf".Length, "new System.Collections.BitArray");
		}

		// Bare BitSet.valueOf is converted only when the name check ties BitSet to
		// java.util.BitSet, using the same name-only replacement.
		if (TypeInference.Copyright_LorriVik_g3146("BitSet","java.util.BitSet"))
		{
			indexOfUtilBitSetValueOf = -1;
			while ((indexOfUtilBitSetValueOf = _g2548._g2594(expression, "BitSet.valueOf(", indexOfUtilBitSetValueOf + 1, true)) > -1)
			{
				expression = _g2548._g2588(expression, indexOfUtilBitSetValueOf, "BitSet.valueOf".Length, "new System.Collections.BitArray");
			}
		}
	}

	/// <summary>
	/// Resolves the placeholder calls "&lt;App._g63&gt; DateTimeFromDate()" and
	/// "...FromCalendar()". Each hit is passed to _g2023 with the Java type name and a position
	/// just past App._g63 and its space. The index goes in by ref so _g2023 can move where the next
	/// search starts.
	/// </summary>
	static void ConvertDateTimeConstructors(ref string expression)
	{
	int fromDateIndex = -1;
	while ((fromDateIndex = _g2548._g2594(expression, App._g63 + " DateTimeFromDate()", fromDateIndex + 1, true)) > -1)
	{
		if (App._g79)
		{
			return;
		}
		if (App._g20)
		{
			// Under App._g20 the Date type name is passed in its '@'-escaped spelling; under
			// App._g18 it is passed unescaped.
			_g2023(ref expression, "java.util.@Date", ref fromDateIndex, fromDateIndex + App._g63.Length + 1);
		}
		else if (App._g18)
		{
			_g2023(ref expression, "java.util.Date", ref fromDateIndex, fromDateIndex + App._g63.Length + 1);
		}
	}

	int fromCalendarIndex = -1;
	while ((fromCalendarIndex = _g2548._g2594(expression, App._g63 + " DateTimeFromCalendar()", fromCalendarIndex + 1, true)) > -1)
	{
		if (App._g79)
		{
			return;
		}
		_g2023(ref expression, "java.util.Calendar", ref fromCalendarIndex, fromCalendarIndex + App._g63.Length + 1);
	}

	// Any markers still present after the loops are collapsed to the plain "<App._g63> DateTime()"
	// form.
	expression = _g2548._g2590(expression, App._g63 + " DateTimeFromDate()", App._g63 + " DateTime()", true, true);
	expression = _g2548._g2590(expression, App._g63 + " DateTimeFromCalendar()", App._g63 + " DateTime()", true, true);
	}

	/// <summary>
	/// Unwraps Java Optional. Optional.empty() becomes the null keyword, and Optional.of(x) becomes
	/// just x. Under App._g20 the patterns carry '@' escapes. Fully qualified of-calls are reduced
	/// to the bare "Optional.of" first, so the loop needs only one pattern.
	/// </summary>
	static void ConvertOptionalMethods(ref string expression)
	{
	if (App._g20)
	{
		expression = _g2548._g2590(expression, "java.util.@Optional.@of", "Optional.of", true, true);
		expression = _g2548._g2590(expression, "java.util.@Optional.empty()", App.NullKeyword, true, true);
		expression = _g2548._g2590(expression, "@Optional.empty()", App.NullKeyword, true, true);
	}
	else if (App._g18)
	{
		expression = _g2548._g2590(expression, "java.util.Optional.of", "Optional.of", true, true);
		expression = _g2548._g2590(expression, "java.util.Optional.empty()", App.NullKeyword, true, true);
		expression = _g2548._g2590(expression, "Optional.empty()", App.NullKeyword, true, true);
	}

	// Each matched call is replaced by its argument, so the next search from index + 1 does not
	// meet the same text again.
	int indexOfOptionalOf = -1;
	while ((indexOfOptionalOf = _g2548._g2594(expression, "Optional.of(", indexOfOptionalOf + 1, true)) > -1)
	{
		if (App._g79)
		{
			return;
		}
		int beginParamsIndex = expression.IndexOf('(', indexOfOptionalOf);
		int endParamsIndex = Copyright_LorriVik_g136._g144(expression, beginParamsIndex);
		// An unclosed call stops the whole loop rather than skipping ahead.
		if (endParamsIndex == -1)
		{
			break;
		}
		string parameters = Copyright_LorriVik_g136._g142(expression, beginParamsIndex, endParamsIndex);
		if (parameters.Length > 0 && _g2548._g2592(parameters, ',', false).Length == 1)
		{
			// Only single-argument calls are rewritten. The argument is wrapped in parentheses
			// when the character before the call is not '=' and _g2799 accepts it. Example: "x +
			// Optional.of(a + b)" can become "x + (a + b)", while after '=' the bare "a + b" is
			// kept.
			if (_g2548.Copyright_LorriVik_g2611(expression, indexOfOptionalOf - 1) != '=' && _g2719._g2799(parameters))
			{
				expression = _g2548._g2588(expression, indexOfOptionalOf, 1 + endParamsIndex - indexOfOptionalOf, "(" + parameters + ")");
			}
			else
			{
				expression = _g2548._g2588(expression, indexOfOptionalOf, 1 + endParamsIndex - indexOfOptionalOf, parameters);
			}
		}
	}
	}

	/// <summary>
	/// Returns the text unchanged when it lacks either a '.' or a '('.
	/// </summary>
	static void ConvertCollectionsMethods(ref string expression)
	{
	if (expression.IndexOf('.') == -1 || expression.IndexOf('(') == -1)
	{
		return;
	}

	// For each name N in _g1987, bare "Collections.N" is qualified first. Then the prefix
	// "java.util.Collections.N" is swapped for System.Linq.Enumerable.Empty while the generic
	// argument list stays. Example: "java.util.Collections.N<T>()" becomes
	// "System.Linq.Enumerable.Empty<T>()".
	foreach (string collectionMethod in _g1987)
	{
		expression = _g2548._g2590(expression, "Collections." + collectionMethod, @"java.util.Collections." + collectionMethod, true, true);
		int indexOfExpressionDotExprMethod = -1;
		if (App._g20)
		{
			while ((indexOfExpressionDotExprMethod = _g2548._g2594(expression, @"java.util.Collections." + collectionMethod + @"(Of ", indexOfExpressionDotExprMethod + 1, true)) > -1)
			{
				if (App._g79)
				{
					return;
				}

				// This offset marks where the "<" or "(Of " begins, so only the qualified name, of
				// length 22 + N.Length, is replaced.
				int indexOfArgument = indexOfExpressionDotExprMethod + "java.util.Collections.".Length + collectionMethod.Length;
				expression = _g2548._g2588(expression, indexOfExpressionDotExprMethod, indexOfArgument - indexOfExpressionDotExprMethod, "System.Linq.Enumerable.Empty");
			}
		}
		else if (App._g18)
		{
			while ((indexOfExpressionDotExprMethod = _g2548._g2594(expression, @"java.util.Collections." + collectionMethod + @"<", indexOfExpressionDotExprMethod + 1, true)) > -1)
			{
				if (App._g79)
				{
					return;
				}

				int indexOfArgument = indexOfExpressionDotExprMethod + "java.util.Collections.".Length + collectionMethod.Length;
				expression = _g2548._g2588(expression, indexOfExpressionDotExprMethod, indexOfArgument - indexOfExpressionDotExprMethod, "System.Linq.Enumerable.Empty");
			}
		}
	}
	}

	/// <summary>
	/// Maps Random-style calls found at startIndex. nextInt is tried with 0 and then with 1 as the
	/// last argument, then nextDouble, then nextBytes. The first attempt that returns true ends the
	/// method. An out-of-range startIndex does nothing.
	/// </summary>
	public static void _g1989(ref string expression, int startIndex)
	{
	if (startIndex < expression.Length)
	{
		if (_g2262._g2267(ref expression, startIndex, "nextInt", "Next", 0))
		{
			return;
		}
		else if (_g2262._g2267(ref expression, startIndex, "nextInt", "Next", 1))
		{
			return;
		}
		else if (_g2262._g2267(ref expression, startIndex, "nextDouble", "NextDouble", 0))
		{
			return;
		}
		_g2262._g2267(ref expression, startIndex, "nextBytes", "NextBytes", 1);
	}
	}

	/// <summary>
	/// Maps System.currentTimeMillis() to the DateTimeHelper method that returns Unix milliseconds,
	/// registering the helper class each time it is used.
	/// </summary>
	static void ConvertCurrentTimeMillis(ref string expression)
	{
	int indexOfCurrentTimeMillis = -1;
	while ((indexOfCurrentTimeMillis = _g2548._g2594(expression, "System.currentTimeMillis()", indexOfCurrentTimeMillis + 1, true)) > -1)
	{
		if (App._g79)
		{
			return;
		}
		// A call sitting directly inside ".setTimeInMillis(" is left unchanged. A match at index 0
		// has nothing before it and is always converted.
		if (indexOfCurrentTimeMillis <= 0 || !_g2548._g2572(expression, indexOfCurrentTimeMillis-1, ".setTimeInMillis(", false, true, true))
		{
			JavaToVBConverter._g3705._g3714(JavaToVBConverter._g3704.DateTimeHelper);
			// Only the name is replaced, so the trailing "()" stays and the helper member is
			// called with no arguments.
			expression = _g2548._g2588(expression, indexOfCurrentTimeMillis, "System.currentTimeMillis".Length, JavaToVBHelperClasses.DateTimeHelperClassName + "." + JavaToVBHelperClasses.CurrentUnixTimeMillisMethodName);
		}
	}
	}

	/// <summary>
	/// Maps doubleToLongBits to BitConverter.DoubleToInt64Bits. Double.compare(a, b) and
	/// Float.compare(a, b) become a.CompareTo(b).
	/// </summary>
	static void ConvertDoubleMethods(ref string expression)
	{
	expression = _g2548._g2590(expression, "java.lang.Double.doubleToLongBits", "System.BitConverter.DoubleToInt64Bits", true, true);
	expression = _g2548._g2590(expression, "Double.doubleToLongBits", "System.BitConverter.DoubleToInt64Bits", true, true);

	int indexOfDoubleCompareMethod = -1;
	while ((indexOfDoubleCompareMethod = _g2548._g2594(expression, "Double.compare(", indexOfDoubleCompareMethod + 1, true)) > -1)
	{
		if (App._g79)
		{
			return;
		}

		int beginParamsIndex = expression.IndexOf('(', indexOfDoubleCompareMethod);
		int endParamsIndex = Copyright_LorriVik_g136._g144(expression, beginParamsIndex);
		if (endParamsIndex > -1)
		{
			var parameters = Copyright_LorriVik_g136._g142(expression, beginParamsIndex, endParamsIndex);
			var arguments = _g2548._g2592(parameters, ',', false);
			if (arguments.Length == 2)
			{
				// Only calls with exactly two top-level arguments are rewritten. Example:
				// "Double.compare(x, y)" becomes "x.CompareTo(y)".
				expression = _g2548._g2588(expression, indexOfDoubleCompareMethod, 1 + endParamsIndex - indexOfDoubleCompareMethod, arguments[0].Trim() + ".CompareTo(" + arguments[1].Trim() + ")");
			}
		}
	}

	int indexOfFloatCompareMethod = -1;
	while ((indexOfFloatCompareMethod = _g2548._g2594(expression, "Float.compare(", indexOfFloatCompareMethod + 1, true)) > -1)
	{
		if (App._g79)
		{
			return;
		}

		int beginParamsIndex = expression.IndexOf('(', indexOfFloatCompareMethod);
		int endParamsIndex = Copyright_LorriVik_g136._g144(expression, beginParamsIndex);
		if (endParamsIndex > -1)
		{
			var parameters = Copyright_LorriVik_g136._g142(expression, beginParamsIndex, endParamsIndex);
			var arguments = _g2548._g2592(parameters, ',', false);
			if (arguments.Length == 2)
			{
				expression = _g2548._g2588(expression, indexOfFloatCompareMethod, 1 + endParamsIndex - indexOfFloatCompareMethod, arguments[0].Trim() + ".CompareTo(" + arguments[1].Trim() + ")");
			}
		}
	}
	}

	/// <summary>
	/// Bare "out."/"err." calls are first qualified with "System." when the import flags allow,
	/// including '@'-escaped spellings. Then System.out/err print calls are mapped to
	/// Console.Write, Console.Error.Write and their WriteLine forms.
	/// </summary>
	static void ConvertConsoleOutput(ref string expression, _g907 imports)
	{
	// Bare out calls are qualified when either _g908 or _g910 is set; bare err calls are qualified
	// when _g908 or the second err flag is set.
	if (imports._g908 || imports._g910)
	{
		expression = _g2548._g2590(expression, "out.format", "System.out.format", false, true);
		expression = _g2548._g2590(expression, "out.print", "System.out.print", false, true);
		expression = _g2548._g2590(expression, "out.println", "System.out.println", false, true);

		expression = _g2548._g2590(expression, "@out.format", "System.out.format", false, true);
		expression = _g2548._g2590(expression, "@out.print", "System.out.print", false, true);
		expression = _g2548._g2590(expression, "@out.println", "System.out.println", false, true);
	}

	if (imports._g908 || imports.Copyright_LorriVik_g911)
	{
		expression = _g2548._g2590(expression, "err.print", "System.err.print", false, true);
		expression = _g2548._g2590(expression, "err.println", "System.err.println", false, true);
	}

	// Each mapping runs only after a search confirms that its qualified pattern is present.
	if (_g2548._g2594(expression, "System.out.print", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "System.out.print", "System.Console.Write", true, true);
	}

	if (_g2548._g2594(expression, "System.err.print", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "System.err.print", "System.Console.Error.Write", true, true);
	}

	if (_g2548._g2594(expression, "System.out.println", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "System.out.println", "System.Console.WriteLine", true, true);
	}

	if (_g2548._g2594(expression, "System.err.println", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "System.err.println", "System.Console.Error.WriteLine", true, true);
	}

	// _g1994 runs last, on the already-mapped console text.
	_g1994(ref expression, imports);
	}

	/// <summary>
	/// Qualifies bare "in.read" when either import flag is set, then maps System.in.read to
	/// System.Console.Read.
	/// </summary>
	static void ConvertConsoleInput(ref string expression, _g907 imports)
	{
	if (imports._g908 || imports._g909)
	{
		expression = _g2548._g2590(expression, "in.read", "System.in.read", false, true);
		expression = _g2548._g2590(expression, "@in.read", "System.in.read", false, true);
	}

	// Only the name is replaced, so the argument list of the read call carries over to
	// Console.Read.
	if (_g2548._g2594(expression, "System.in.read", 0, true) > -1)
	{
		expression = _g2548._g2590(expression, "System.in.read", "System.Console.Read", true, true);
	}
	}
}
