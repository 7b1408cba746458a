internal static partial class JavaLibraryConversion
{
	/// <summary>
	/// Turns Java BigDecimal.valueOf calls and the TEN, ZERO and ONE constants into decimal text.
	/// Fully qualified spellings are handed to _g2568 before the short ones, so each constant is
	/// matched in both forms.
	/// </summary>
	private static void _g1953 (ref string code)
	{
		// Every pattern below contains a '.', so text without one cannot match and is returned as
		// it stands.
		if (code.IndexOf('.') == -1)
			return;
		// This step folds the java.math prefix into the short form first, so the loop below only
		// has to look for one spelling.
		code = _g2525._g2568(code, "java.math.BigDecimal.valueOf", "BigDecimal.valueOf", true, true);
		int i = -1;
		// The search resumes at i + 1 after each step. A call whose closing parenthesis is not
		// found is skipped rather than looped on. For example, "BigDecimal.valueOf(5)" at i = 0
		// has its '(' at 18 and ')' at 20, so the span 1 + 20 - 0 = 21 covers the whole call and
		// becomes "5".
		while ((i = _g2525._g2572(code, "BigDecimal.valueOf(", i + 1, true)) > -1)
		{
			int parenthesesOpen = code.IndexOf('(', i);
			int parenthesesClose = _g153.Copyright_LorriVik_g161(code, parenthesesOpen);
			if (parenthesesClose > -1)
			{
				string argument = _g153._g159(code, parenthesesOpen, parenthesesClose);
				// The call is rewritten only when its argument is non-empty and _g2570 on ','
				// yields a single piece. Calls with more than one comma-separated argument stay
				// untouched.
				if (argument.Length > 0 && _g2525._g2570(argument, ',', false).Length == 1)
					code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, argument);
			}
		}
		// The _g13 branch emits C# text, where TEN becomes the decimal literal 10M. The other
		// branch writes plain 10 and the capitalised Decimal type name.
		if (App._g13)
		{
			code = _g2525._g2568(code, "java.math.BigDecimal.TEN", "10M", true, true);
			code = _g2525._g2568(code, "BigDecimal.TEN", "10M", true, true);
			code = _g2525._g2568(code, "java.math.BigDecimal.ZERO", "decimal.Zero", true, true);
			code = _g2525._g2568(code, "BigDecimal.ZERO", "decimal.Zero", true, true);
			code = _g2525._g2568(code, "java.math.BigDecimal.ONE", "decimal.One", true, true);
			code = _g2525._g2568(code, "BigDecimal.ONE", "decimal.One", true, true);
		}
		else
		{
			code = _g2525._g2568(code, "java.math.BigDecimal.TEN", "10", true, true);
			code = _g2525._g2568(code, "BigDecimal.TEN", "10", true, true);
			code = _g2525._g2568(code, "java.math.BigDecimal.ZERO", "Decimal.Zero", true, true);
			code = _g2525._g2568(code, "BigDecimal.ZERO", "Decimal.Zero", true, true);
			code = _g2525._g2568(code, "java.math.BigDecimal.ONE", "Decimal.One", true, true);
			code = _g2525._g2568(code, "BigDecimal.ONE", "Decimal.One", true, true);
		}
	}
	
	/// <summary>
	/// Rewrites Java date and time usage (LocalDateTime, Month, DayOfWeek and Calendar) into
	/// System.DateTime, System.DayOfWeek and month numbers. The Month, DayOfWeek and Calendar
	/// groups run only when a probe with _g2493._g2502 finds their prefix, which avoids dozens of
	/// passes over text that has none.
	/// </summary>
	private static void _g1954 (ref string code)
	{
		if (code.IndexOf('.') == -1)
			return;
		
		// Under _g15 the method name arrives as "@of(", so that spelling is matched instead of
		// "of(". Both branches map the factory call to the same constructor text prefixed with
		// _g2082._g2119.
		if (App._g15)
		{
			code = _g2525._g2568(code, "java.time.LocalDateTime.@of(", _g2082._g2119 + " DateTime(", true, true);
			code = _g2525._g2568(code, "LocalDateTime.@of(", _g2082._g2119 + " DateTime(", true, true);
		}
		else
		{
			code = _g2525._g2568(code, "java.time.LocalDateTime.of(", _g2082._g2119 + " DateTime(", true, true);
			code = _g2525._g2568(code, "LocalDateTime.of(", _g2082._g2119 + " DateTime(", true, true);
		}
		code = _g2525._g2568(code, "java.time.LocalDateTime.now()", "System.DateTime.Now", true, true);
		code = _g2525._g2568(code, "LocalDateTime.now()", "System.DateTime.Now", true, true);
		// Each System.DateTime.Now produced above is passed to a Variable built for
		// java.time.LocalDateTime. i2 marks the end of the matched text.
		int i = -1;
		while ((i = _g2525._g2572(code, "System.DateTime.Now", i + 1, true)) > -1)
		{
			// A set App._g69 stops the method here, leaving the MIN/MAX, Month, DayOfWeek and
			// Calendar steps undone.
			if (App._g69)
				return;
			
			int i2 = i + "System.DateTime.Now".Length;
			// _g3819 takes i and i2 by reference. The next search starts after whatever i it
			// leaves, so changes it makes to code are not searched again from the old position.
			new Variable("java.time.LocalDateTime", _g3857._g3863("java.time.LocalDateTime"), "", "", new ConversionObject())._g3819(ref code, "", ref i, ref i2, "");
		}
		
		code = _g2525._g2568(code, "java.time.LocalDateTime.MIN", "System.DateTime.MinValue", true, true);
		code = _g2525._g2568(code, "LocalDateTime.MIN", "System.DateTime.MinValue", true, true);
		code = _g2525._g2568(code, "java.time.LocalDateTime.MAX", "System.DateTime.MaxValue", true, true);
		code = _g2525._g2568(code, "LocalDateTime.MAX", "System.DateTime.MaxValue", true, true);
		
		// Java Month constants become the plain numbers 1 to 12. The java.time.Month prefix is cut
		// first so that the qualified form also reaches the short patterns below.
		if (_g2493._g2502(code, "Month.") > -1)
		{
			code = _g2525._g2568(code, "java.time.Month", "Month", true, true);
			code = _g2525._g2568(code, "Month.JANUARY", "1", true, true);
			code = _g2525._g2568(code, "Month.FEBRUARY", "2", true, true);
			code = _g2525._g2568(code, "Month.MARCH", "3", true, true);
			code = _g2525._g2568(code, "Month.APRIL", "4", true, true);
			code = _g2525._g2568(code, "Month.MAY", "5", true, true);
			code = _g2525._g2568(code, "Month.JUNE", "6", true, true);
			code = _g2525._g2568(code, "Month.JULY", "7", true, true);
			code = _g2525._g2568(code, "Month.AUGUST", "8", true, true);
			code = _g2525._g2568(code, "Month.SEPTEMBER", "9", true, true);
			code = _g2525._g2568(code, "Month.OCTOBER", "10", true, true);
			code = _g2525._g2568(code, "Month.NOVEMBER", "11", true, true);
			code = _g2525._g2568(code, "Month.DECEMBER", "12", true, true);
		}
		if (_g2493._g2502(code, "DayOfWeek.") > -1)
		{
			// The java.time prefix is renamed to System.DayOfWeek first. That is why the constant
			// patterns below look for text with the System prefix.
			code = _g2525._g2568(code, "java.time.DayOfWeek", "System.DayOfWeek", true, true);
			code = _g2525._g2568(code, "System.DayOfWeek.SUNDAY", "System.DayOfWeek.Sunday", true, true);
			code = _g2525._g2568(code, "System.DayOfWeek.MONDAY", "System.DayOfWeek.Monday", true, true);
			code = _g2525._g2568(code, "System.DayOfWeek.TUESDAY", "System.DayOfWeek.Tuesday", true, true);
			code = _g2525._g2568(code, "System.DayOfWeek.WEDNESDAY", "System.DayOfWeek.Wednesday", true, true);
			code = _g2525._g2568(code, "System.DayOfWeek.THURSDAY", "System.DayOfWeek.Thursday", true, true);
			code = _g2525._g2568(code, "System.DayOfWeek.FRIDAY", "System.DayOfWeek.Friday", true, true);
			code = _g2525._g2568(code, "System.DayOfWeek.SATURDAY", "System.DayOfWeek.Saturday", true, true);
		}
		
		if (_g2493._g2502(code, "Calendar.") > -1)
		{
			// The getTime() chains must come before the bare getInstance() patterns. Otherwise the
			// shorter pattern would match inside "Calendar.getInstance().getTime()" and leave
			// ".getTime()" behind.
			code = _g2525._g2568(code, "java.util.Calendar.getInstance().getTime()", _g2082._g2119 + " DateTimeFromDate()", true, true);
			code = _g2525._g2568(code, "Calendar.getInstance().getTime()", _g2082._g2119 + " DateTimeFromDate()", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.getInstance()", _g2082._g2119 + " DateTimeFromCalendar()", true, true);
			code = _g2525._g2568(code, "Calendar.getInstance()", _g2082._g2119 + " DateTimeFromCalendar()", true, true);
			
			// Calendar month constants map to 1 to 12, the same numbers used for Month above.
			code = _g2525._g2568(code, "java.util.Calendar.JANUARY", "1", true, true);
			code = _g2525._g2568(code, "Calendar.JANUARY", "1", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.FEBRUARY", "2", true, true);
			code = _g2525._g2568(code, "Calendar.FEBRUARY", "2", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.MARCH", "3", true, true);
			code = _g2525._g2568(code, "Calendar.MARCH", "3", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.APRIL", "4", true, true);
			code = _g2525._g2568(code, "Calendar.APRIL", "4", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.MAY", "5", true, true);
			code = _g2525._g2568(code, "Calendar.MAY", "5", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.JUNE", "6", true, true);
			code = _g2525._g2568(code, "Calendar.JUNE", "6", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.JULY", "7", true, true);
			code = _g2525._g2568(code, "Calendar.JULY", "7", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.AUGUST", "8", true, true);
			code = _g2525._g2568(code, "Calendar.AUGUST", "8", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.SEPTEMBER", "9", true, true);
			code = _g2525._g2568(code, "Calendar.SEPTEMBER", "9", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.OCTOBER", "10", true, true);
			code = _g2525._g2568(code, "Calendar.OCTOBER", "10", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.NOVEMBER", "11", true, true);
			code = _g2525._g2568(code, "Calendar.NOVEMBER", "11", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.DECEMBER", "12", true, true);
			code = _g2525._g2568(code, "Calendar.DECEMBER", "12", true, true);
			
			// Calendar weekday constants map onto System.DayOfWeek members, in both qualified and
			// short spellings.
			code = _g2525._g2568(code, "java.util.Calendar.MONDAY", "System.DayOfWeek.Monday", true, true);
			code = _g2525._g2568(code, "Calendar.MONDAY", "System.DayOfWeek.Monday", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.TUESDAY", "System.DayOfWeek.Tuesday", true, true);
			code = _g2525._g2568(code, "Calendar.TUESDAY", "System.DayOfWeek.Tuesday", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.WEDNESDAY", "System.DayOfWeek.Wednesday", true, true);
			code = _g2525._g2568(code, "Calendar.WEDNESDAY", "System.DayOfWeek.Wednesday", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.THURSDAY", "System.DayOfWeek.Thursday", true, true);
			code = _g2525._g2568(code, "Calendar.THURSDAY", "System.DayOfWeek.Thursday", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.FRIDAY", "System.DayOfWeek.Friday", true, true);
			code = _g2525._g2568(code, "Calendar.FRIDAY", "System.DayOfWeek.Friday", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.SATURDAY", "System.DayOfWeek.Saturday", true, true);
			code = _g2525._g2568(code, "Calendar.SATURDAY", "System.DayOfWeek.Saturday", true, true);
			code = _g2525._g2568(code, "java.util.Calendar.SUNDAY", "System.DayOfWeek.Sunday", true, true);
			code = _g2525._g2568(code, "Calendar.SUNDAY", "System.DayOfWeek.Sunday", true, true);
		}
	}
	
	/// <summary>
	/// Rewrites construction of java.util.Date, with no arguments or with 0, into DateTime text for
	/// the output language. When neither App._g15 nor App._g13 is set, nothing changes. No '.'
	/// check is made here, because "new Date()" contains none.
	/// </summary>
	private static void _g1955 (ref string code)
	{
		if (UserTypes.DeclaredTypeNames.Contains("Date")) // the code's own Date, or java.util.Date omitted from conversion
			return;
		// The _g15 branch matches Visual Basic spellings ("New", "@Date") and passes false as the
		// last _g2568 argument, where the _g13 branch passes true.
		if (App._g15)
		{
			code = _g2525._g2568(code, "New java.util.@Date()", "System.DateTime.Now", true, false);
			code = _g2525._g2568(code, "New @Date()", "System.DateTime.Now", true, false);
			code = _g2525._g2568(code, "New java.util.@Date(0)", _g2082._g2119 + " DateTimeFromDate()", true, false);
			code = _g2525._g2568(code, "New @Date(0)", _g2082._g2119 + " DateTimeFromDate()", true, false);
		}
		else if (App._g13)
		{
			code = _g2525._g2568(code, "new java.util.Date()", "System.DateTime.Now", true, true);
			code = _g2525._g2568(code, "new Date()", "System.DateTime.Now", true, true);
			code = _g2525._g2568(code, "new java.util.Date(0)", "new DateTimeFromDate()", true, true);
			code = _g2525._g2568(code, "new Date(0)", "new DateTimeFromDate()", true, true);
		}
	}
	private static void _g1957(ref string code)
	{
		for (System.Collections.Generic.List<string>.Enumerator enumerator = Copyright_LorriVik_g1956.GetEnumerator(); enumerator.MoveNext();)
		{
			string method = enumerator.Current;
			int i = -1;
			while ((i = _g2525._g2572(code, method + "(", i + 1, true)) > -1)
			{
				// A set App._g69 returns at once, so later names in the list are not processed.
				if (App._g69)
					return;
				
				int parenthesesOpen = code.IndexOf('(', i);
				int parenthesesClose = _g153.Copyright_LorriVik_g161(code, parenthesesOpen);
				if (parenthesesClose > -1)
				{
					string arg = _g153._g159(code, parenthesesOpen, parenthesesClose);
					if (arg.Length > 0 && _g2525._g2570(arg, ',', false).Length == 1)
					{
						// When _g2695._g2770 accepts the argument, it is wrapped in parentheses so
						// ToString applies to all of it. For example, "m(a + b)" becomes "(a +
						// b).ToString("x")" instead of "a + b.ToString("x")".
						if (_g2695._g2770(arg))
							code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, "(" + arg + ").ToString(\"x\")");
						else
							code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, arg + ".ToString(\"x\")");
					}
				}
			}
		}
	}
	private static void _g1958(ref string code)
	{
		if (code.IndexOf('.') == -1)
			return;
		
		code = _g2525._g2568(code, "java.time.LocalDateTime.parse", "System.DateTime.Parse", true, true);
		code = _g2525._g2568(code, "LocalDateTime.parse", "System.DateTime.Parse", true, true);
		
		if (App._g15)
		{
			code = _g2525._g2568(code, "java.util.@Date.parse", "System.DateTime.Parse", true, true);
			code = _g2525._g2568(code, "@Date.parse", "System.DateTime.Parse", true, true);
		}
		else if (App._g13)
		{
			code = _g2525._g2568(code, "java.util.Date.parse", "System.DateTime.Parse", true, true);
			code = _g2525._g2568(code, "Date.parse", "System.DateTime.Parse", true, true);
		}
	}
	/// <summary>
	/// Rewrites String.valueOf(x) with a single argument into a string constructor or a ToString
	/// call. The qualified java.lang form is folded into the short one first, so the loop handles
	/// both.
	/// </summary>
	private static void _g1959(ref string code)
	{
		if (code.IndexOf('.') == -1)
			return;
		
		code = _g2525._g2568(code, "java.lang.String.valueOf", "String.valueOf", true, true);
		int i = -1;
		while ((i = _g2525._g2572(code, "String.valueOf(", i + 1, true)) > -1)
		{
			if (App._g69)
				return;
			
			int parenthesesOpen = code.IndexOf('(', i);
			int parenthesesClose = _g153.Copyright_LorriVik_g161(code, parenthesesOpen);
			if (parenthesesClose > -1)
			{
				string argument = _g153._g159(code, parenthesesOpen, parenthesesClose);
				if (argument.Length > 0 && _g2525._g2570(argument, ',', false).Length == 1)
				{
					string variableName = null;
					string variableType = null;
					string variableValue = null;
					// A string constructor is used only when _g2638 succeeds with a non-empty
					// value and _g3022 classifies its type as PrimitiveType.Char. If neither _g13
					// nor _g15 is set, that call is left unchanged.
					if (Copyright_LorriVik_g2951._g2638(argument, out variableType, out variableName, out variableValue, false, false) && variableValue.Length > 0 && Copyright_LorriVik_g2951._g3022(variableType) == PrimitiveType.Char)
					{
						if (App._g13)
							code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, "new string(" + argument + ")");
						else if (App._g15)
							code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, "New String(" + argument + ")");
					}
					else if (_g2695._g2770(argument))
						code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, "(" + argument + ").ToString()");
					else
						code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, argument + ".ToString()");
					
				}
			}
		}
	}
	
	private static void _g1960(ref string code, bool convertLengthToLength)
	{
		if (code.IndexOf('.') == -1)
			return;
		
		int i = -1;
		while ((i = _g2525._g2572(code, "EnumSet.allOf(", i + 1, true)) > -1)
		{
			if (App._g69)
				return;
			
			int parenthesesOpen = code.IndexOf('(', i);
			int parenthesesClose = _g153.Copyright_LorriVik_g161(code, parenthesesOpen);
			if (parenthesesClose > -1)
			{
				string argument = _g153._g159(code, parenthesesOpen, parenthesesClose);
				// Only arguments ending in ".class" are converted. Cutting at the last '.' keeps
				// the type name, so "EnumSet.allOf(Color.class)" becomes "Color.values()".
				if (_g2493._g2499(argument, ".class"))
				{
					int indexOfDot = argument.LastIndexOf('.');
					string enumName = argument.Substring(0, indexOfDot);
					code = _g2525.Copyright_LorriVik_g2566(code, i, 1 + parenthesesClose - i, enumName + ".values()");
				}
			}
		}
		
		i = -1;
		while ((i = _g2525.Copyright_LorriVik_g2571(code, "values()", i + 1, false, true)) > -1)
		{
			if (App._g69)
				return;
			
			if (Copyright_LorriVik_g1656._g1664(code, i))
			{
				// i - 2 skips the one character just before "values()" to read the name ending
				// there. Names that SymbolTable._g3689._g2635 does not accept are left alone.
				string enumName = Copyright_LorriVik_g1656._g1663(code, i - 2);
				if (enumName.Length > 0 && SymbolTable._g3689._g2635(enumName))
				{
					int indexOfValues = i + "values()".Length;
					// ".length" after the call is changed first, while indexOfValues still points
					// just past "values()". The rewrite below changes the text before that offset.
					if (indexOfValues < code.Length && _g2525._g2549(code, indexOfValues, ".length", false, false, true))
					{
						code = _g2525.Copyright_LorriVik_g2566(code, indexOfValues, ".length".Length, ".Length");
					}
					
					if (!Options._g2038._g2064 || !SymbolTable._g3689.Copyright_LorriVik_g3856(enumName))
					{
						int indexOfEnum = _g2493._g2504(code, enumName, i);
						// The first ')' after i is the one closing "values()". So "Color.values()"
						// becomes "(Color[])Enum.GetValues(typeof(Color))" in the _g13 output,
						// with the cast giving a typed array.
						int indexOfCloseParentheses = code.IndexOf(')', i);
						
						if (App._g15)
							code = _g2525.Copyright_LorriVik_g2566(code, indexOfEnum, 1 + indexOfCloseParentheses - indexOfEnum, "System.Enum.GetValues(GetType(" + enumName + "))");
						else if (App._g13)
							code = _g2525.Copyright_LorriVik_g2566(code, indexOfEnum, 1 + indexOfCloseParentheses - indexOfEnum, "(" + enumName + "[])Enum.GetValues(typeof(" + enumName + "))");
					}
				}
			}
			else if (convertLengthToLength)
			{
				// For values() calls that _g1664 rejects, only ".length" is changed to ".Length",
				// and only when the caller asks for it.
				int indexOfValues = i + "values()".Length;
				if (indexOfValues < code.Length && _g2525._g2549(code, indexOfValues, ".length", false, false, true))
				{
					code = _g2525.Copyright_LorriVik_g2566(code, indexOfValues, ".length".Length, ".Length");
				}
			}
		}
		
		
		i = -1;
		while ((i = _g2525.Copyright_LorriVik_g2571(code, "forValue(", i + 1, false, true)) > -1)
		{
			if (App._g69)
				return;
			
			if (Copyright_LorriVik_g1656._g1664(code, i))
			{
				int parenthesesOpen = code.IndexOf('(', i);
				int parenthesesClose = _g153.Copyright_LorriVik_g161(code, parenthesesOpen);
				// Only forValue(x) immediately followed by ".name()" is converted. If no closing
				// parenthesis is found, the check starts at index 0.
				if (_g2525._g2549(code, parenthesesClose + 1, ".name()", false, true, true))
				{
					string enumName = Copyright_LorriVik_g1656._g1663(code, i - 2);
					if (enumName.Length > 0 && SymbolTable._g3689._g2635(enumName))
					{
						if (!Options._g2038._g2064 || !SymbolTable._g3689.Copyright_LorriVik_g3856(enumName))
						{
							string argument = _g153._g159(code, parenthesesOpen, parenthesesClose);
							if (argument.Length > 0 && _g2525._g2570(argument, ',', false).Length == 1)
							{
								int indexOfEnum = _g2493._g2504(code, enumName, i);
								// This ')' closes "name()", so the replaced span takes in
								// ".name()" as well. "E.forValue(x).name()" becomes
								// "Enum.GetName(typeof(E), x)" under _g13.
								int indexOfCloseParentheses = code.IndexOf(')', parenthesesClose + 1);
								
								if (App._g15)
									code = _g2525.Copyright_LorriVik_g2566(code, indexOfEnum, 1 + indexOfCloseParentheses - indexOfEnum, "System.Enum.GetName(GetType(" + enumName + "), " + argument + ")");
								else if (App._g13)
									code = _g2525.Copyright_LorriVik_g2566(code, indexOfEnum, 1 + indexOfCloseParentheses - indexOfEnum, "Enum.GetName(typeof(" + enumName + "), " + argument + ")");
							}
						}
					}
				}
			}
		}
		
		i = -1;
		while ((i = _g2525.Copyright_LorriVik_g2571(code, "valueOf(", i + 1, false, true)) > -1)
		{
			if (App._g69)
				return;
			
			if (Copyright_LorriVik_g1656._g1664(code, i))
			{
				// The _g2635 check on the name keeps calls such as String.valueOf, which _g1959
				// handles, out of this pass when the name is not accepted.
				string enumName = Copyright_LorriVik_g1656._g1663(code, i - 2);
				if (enumName.Length > 0 && SymbolTable._g3689._g2635(enumName))
				{
					if (!Options._g2038._g2064 || !SymbolTable._g3689.Copyright_LorriVik_g3856(enumName))
					{
						int indexOfEnum = _g2493._g2504(code, enumName, i);
						int indexOfOpenParentheses = code.IndexOf('(', i);
						int indexOfCloseParentheses = _g153.Copyright_LorriVik_g161(code, indexOfOpenParentheses);
						// An unclosed valueOf ends this last pass and with it the method.
						if (indexOfCloseParentheses == -1)
							break;
						string text = _g153._g159(code, indexOfOpenParentheses, indexOfCloseParentheses);
						if (text.Length != 0 && _g2525._g2570(text, ',', false).Length == 1)
						{
							// A single argument is required. Under _g13, "Color.valueOf(s)"
							// becomes "(Color)Enum.Parse(typeof(Color), s)", with the cast turning
							// the object result back into the enum.
							if (App._g15)
								code = _g2525.Copyright_LorriVik_g2566(code, indexOfEnum, 1 + indexOfCloseParentheses - indexOfEnum, "System.Enum.Parse(GetType(" + enumName + "), " + text + ")");
							else if (App._g13)
								code = _g2525.Copyright_LorriVik_g2566(code, indexOfEnum, 1 + indexOfCloseParentheses - indexOfEnum, "(" + enumName + ")Enum.Parse(typeof(" + enumName + "), " + text + ")");
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Maps the SIZE, MAX_VALUE, MIN_VALUE, infinity and isInfinite/isNaN members of Java's boxed
	/// numeric classes to .NET members. Java Byte becomes sbyte because Java's byte is signed. SIZE
	/// is given in bits as the type's size in bytes times 8.
	/// </summary>
	private static void Copyright_LorriVik_g1961(ref string code)
	{
		if (code.IndexOf('.') == -1)
			return;
		
		if (App._g13)
		{
			code = _g2525._g2568(code, "Byte.SIZE", "(sizeof(sbyte) * 8)", true, true);
			code = _g2525._g2568(code, "Byte.MAX_VALUE", "sbyte.MaxValue", true, true);
			code = _g2525._g2568(code, "Byte.MIN_VALUE", "sbyte.MinValue", true, true);
			code = _g2525._g2568(code, "Character.SIZE", "(sizeof(char) * 8)", true, true);
			code = _g2525._g2568(code, "Character.MAX_VALUE", "char.MaxValue", true, true);
			code = _g2525._g2568(code, "Character.MIN_VALUE", "char.MinValue", true, true);
			code = _g2525._g2568(code, "Double.SIZE", "(sizeof(double) * 8)", true, true);
			code = _g2525._g2568(code, "Double.MAX_VALUE", "double.MaxValue", true, true);
			// Java's Double.MIN_VALUE is the smallest positive double, which matches
			// double.Epsilon rather than double.MinValue, the most negative value. Float follows
			// the same rule.
			code = _g2525._g2568(code, "Double.MIN_VALUE", "double.Epsilon", true, true);
			code = _g2525._g2568(code, "Double.POSITIVE_INFINITY", "double.PositiveInfinity", true, true);
			code = _g2525._g2568(code, "Double.NEGATIVE_INFINITY", "double.NegativeInfinity", true, true);
			code = _g2525._g2568(code, "Double.isInfinite", "double.IsInfinity", true, true);
			code = _g2525._g2568(code, "Double.isNaN", "double.IsNaN", true, true);
			code = _g2525._g2568(code, "Float.SIZE", "(sizeof(float) * 8)", true, true);
			code = _g2525._g2568(code, "Float.MAX_VALUE", "float.MaxValue", true, true);
			code = _g2525._g2568(code, "Float.MIN_VALUE", "float.Epsilon", true, true);
			code = _g2525._g2568(code, "Float.POSITIVE_INFINITY", "float.PositiveInfinity", true, true);
			code = _g2525._g2568(code, "Float.NEGATIVE_INFINITY", "float.NegativeInfinity", true, true);
			code = _g2525._g2568(code, "Float.isInfinite", "float.IsInfinity", true, true);
			code = _g2525._g2568(code, "Float.isNaN", "float.IsNaN", true, true);
			code = _g2525._g2568(code, "Integer.SIZE", "(sizeof(int) * 8)", true, true);
			code = _g2525._g2568(code, "Integer.MAX_VALUE", "int.MaxValue", true, true);
			code = _g2525._g2568(code, "Integer.MIN_VALUE", "int.MinValue", true, true);
			code = _g2525._g2568(code, "Long.SIZE", "(sizeof(long) * 8)", true, true);
			code = _g2525._g2568(code, "Long.MAX_VALUE", "long.MaxValue", true, true);
			code = _g2525._g2568(code, "Long.MIN_VALUE", "long.MinValue", true, true);
			code = _g2525._g2568(code, "Short.SIZE", "(sizeof(short) * 8)", true, true);
			code = _g2525._g2568(code, "Short.MAX_VALUE", "short.MaxValue", true, true);
			code = _g2525._g2568(code, "Short.MIN_VALUE", "short.MinValue", true, true);
		}
		else if (App._g15)
		{
			// Visual Basic has no sizeof, so the size comes from Len of a new value of the type,
			// times 8.
			code = _g2525._g2568(code, "Byte.SIZE", "(Len(New SByte()) * 8)", true, true);
			code = _g2525._g2568(code, "Byte.MAX_VALUE", "SByte.MaxValue", true, true);
			code = _g2525._g2568(code, "Byte.MIN_VALUE", "SByte.MinValue", true, true);
			code = _g2525._g2568(code, "Character.SIZE", "(Len(New Char()) * 8)", true, true);
			code = _g2525._g2568(code, "Character.MAX_VALUE", "Char.MaxValue", true, true);
			code = _g2525._g2568(code, "Character.MIN_VALUE", "Char.MinValue", true, true);
			code = _g2525._g2568(code, "Double.SIZE", "(Len(New Double()) * 8)", true, true);
			code = _g2525._g2568(code, "Double.MAX_VALUE", "Double.MaxValue", true, true);
			code = _g2525._g2568(code, "Double.MIN_VALUE", "Double.Epsilon", true, true);
			code = _g2525._g2568(code, "Double.POSITIVE_INFINITY", "Double.PositiveInfinity", true, true);
			code = _g2525._g2568(code, "Double.NEGATIVE_INFINITY", "Double.NegativeInfinity", true, true);
			code = _g2525._g2568(code, "Double.isInfinite", "Double.IsInfinity", true, true);
			code = _g2525._g2568(code, "Double.isNaN", "Double.IsNaN", true, true);
			code = _g2525._g2568(code, "Float.SIZE", "(Len(New Single()) * 8)", true, true);
			code = _g2525._g2568(code, "Float.MAX_VALUE", "Single.MaxValue", true, true);
			code = _g2525._g2568(code, "Float.MIN_VALUE", "Single.Epsilon", true, true);
			code = _g2525._g2568(code, "Float.POSITIVE_INFINITY", "Single.PositiveInfinity", true, true);
			code = _g2525._g2568(code, "Float.NEGATIVE_INFINITY", "Single.NegativeInfinity", true, true);
			code = _g2525._g2568(code, "Float.isInfinite", "Single.IsInfinity", true, true);
			code = _g2525._g2568(code, "Float.isNaN", "Single.IsNaN", true, true);
			code = _g2525._g2568(code, "Integer.SIZE", "(Len(New Integer()) * 8)", true, true);
			code = _g2525._g2568(code, "Integer.MAX_VALUE", "Integer.MaxValue", true, true);
			code = _g2525._g2568(code, "Integer.MIN_VALUE", "Integer.MinValue", true, true);
			code = _g2525._g2568(code, "Long.SIZE", "(Len(New Long()) * 8)", true, true);
			code = _g2525._g2568(code, "Long.MAX_VALUE", "Long.MaxValue", true, true);
			code = _g2525._g2568(code, "Long.MIN_VALUE", "Long.MinValue", true, true);
			code = _g2525._g2568(code, "Short.SIZE", "(Len(New Short()) * 8)", true, true);
			code = _g2525._g2568(code, "Short.MAX_VALUE", "Short.MaxValue", true, true);
			code = _g2525._g2568(code, "Short.MIN_VALUE", "Short.MinValue", true, true);
		}
	}
	
	/// <summary>
	/// Rewrites Java Thread.sleep and Thread.currentThread() to System.Threading.Thread members.
	/// Unqualified calls are included only when context._g900 is set.
	/// </summary>
	private static void _g1962(ref string code, MathSymbols context)
	{
		if (code.IndexOf('.') == -1)
			return;
		
		if (context._g900)
		{
			// These prefixing steps run before the Thread.* lines below, so the text they produce
			// is also seen by those lines.
			code = _g2525._g2568(code, "sleep", "System.Threading.Thread.sleep", true, true);
			code = _g2525._g2568(code, "currentThread()", "System.Threading.Thread.currentThread()", true, true);
		}
		code = _g2525._g2568(code, "Thread.sleep", "System.Threading.Thread.Sleep", true, true);
		// The trailing "()" is dropped because CurrentThread is a property in .NET, not a method.
		code = _g2525._g2568(code, "Thread.currentThread()", "System.Threading.Thread.CurrentThread", true, true);
	}
}
