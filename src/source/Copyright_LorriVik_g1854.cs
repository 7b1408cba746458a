using MapType = JavaToVBConverter._g3958;
/// <summary>
/// This class is used to convert calls to some miscellaneous Java library methods.
/// </summary>
internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Converts references to the <c>System.arraycopy</c>, <c>java.lang.reflect.Array</c> and <c>java.util.Arrays</c> methods from the Java source code.
    /// </summary>
    private static void ConvertArrays(ref string code)
    {
        // Every name searched for below contains a dot, so text without any '.' is returned
        // unchanged at once.
        if (code.IndexOf('.') == -1)
            return;
        
        // System.arraycopy
        code = _g2525._g2568(code, "System.arraycopy", "System.Array.Copy", true, true);
        
        // Array.newInstance
        code = _g2525._g2568(code, "java.lang.reflect.Array.newInstance", "System.Array.CreateInstance", true, true);
        code = _g2525._g2568(code, "Array.newInstance", "System.Array.CreateInstance", true, true);
        
        // Array.set
        code = _g2525._g2568(code, "java.lang.reflect.Array.set", "Array.set", true, true);
        // The qualified java.lang.reflect.Array.set was shortened just above, so this loop only
        // searches for "Array.set(". Each search restarts one character past the previous match,
        // so a call that isn't rewritten is skipped rather than found again.
        int setIndex = -1;
        while ((setIndex = _g2525._g2572(code, "Array.set(", setIndex + 1, true)) > -1)
        {
            // When App._g69 is set the pass returns at once and keeps whatever rewrites were
            // already made to code.
            if (App._g69)
                return;
            
            int openParen = code.IndexOf('(', setIndex);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            
            if (closeParen > -1)
            {
                string arguments = _g153._g159(code, openParen, closeParen);
                if (arguments.Length > 0)
                {
                    string[] argumentList = _g2525._g2570(arguments, ',', false);
                    // Only a three-argument call is rewritten; any other count leaves the text
                    // alone.
                    if (argumentList.Length == 3)
                    {
                        string array = argumentList[0].Trim();
                        string index = argumentList[1].Trim();
                        string value = argumentList[2].Trim();
                        
                        // Java passes array, index, value while System.Array.SetValue takes value
                        // and then index, so the last two arguments swap. Example: "Array.set(a,
                        // i, v)" at setIndex 0 has its '(' at 9 and ')' at 17, so 1 + 17 - 0 = 18
                        // characters, the whole call, become "((System.Array)a).SetValue(v, i)".
                        code = _g2525.Copyright_LorriVik_g2566(code, setIndex, 1 + closeParen - setIndex, "((System.Array)" + array + ").SetValue(" + value + ", " + index + ")");
                    }
                }
            }
        }
        
        // Records whether fill, copyOf or copyOfRange was seen, so the array helper is registered
        // once at the end instead of per call.
        bool needsArrayHelper = false;
        
        // Arrays.toString
        if (Copyright_LorriVik_g2951._g3052("Arrays", "java.util.Arrays"))
            code = _g2525._g2568(code, "Arrays", "java.util.Arrays", true, true);
        // When the _g3052 check above passes, short Arrays references were widened to
        // java.util.Arrays, so this pass and the later Arrays passes only search for the qualified
        // spelling.
        int toStringIndex = -1;
        while ((toStringIndex = _g2525._g2572(code, "java.util.Arrays.toString(", toStringIndex + 1, true)) > -1)
        {
            int openParen = code.IndexOf('(', toStringIndex);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            if (closeParen > -1)
            {
                string argument = _g153._g159(code, openParen, closeParen);
                string variableName, variableModifiers, variableType;
                // The call is rewritten only when it has exactly one argument, _g2638 accepts that
                // argument and yields a non-empty type, and that type text contains no "[[";
                // otherwise it stays as written.
                if (argument.Length > 0 && _g2525._g2570(argument, ',', false).Length == 1 && Copyright_LorriVik_g2951._g2638(argument, out variableName, out variableModifiers, out variableType, false, false) && variableType.Length > 0 && _g2493._g2502(variableType, "[[") == -1)
                {
                    // App._g13 selects the lowercase string keyword; any other setting selects the
                    // capitalized String.
                    string stringKeyword = App._g13 ? "string" : "String";

                    // Under App._g13, "java.util.Arrays.toString(arr)" becomes "[" +
                    // string.Join(", ", arr) + "]", which gives the bracketed, comma-and-space
                    // separated form Java prints.
                    code = _g2525.Copyright_LorriVik_g2566(code, toStringIndex, 1 + closeParen - toStringIndex, "\"[\" + " + stringKeyword + ".Join(\", \", " + argument + ") + \"]\"");
                }
            }
        }
        
        // Arrays.fill
        if (_g2525._g2572(code, "java.util.Arrays.fill", 0, true) > -1)
        {
            // Arrays.fill maps to the Fill method of the generated array helper, so the flag is
            // set to have that helper emitted.
            code = _g2525._g2568(code, "java.util.Arrays.fill", JavaToVBHelperClasses.ArrayHelperClassName + ".Fill", true, true);
            needsArrayHelper = true;
        }
        
        // Arrays.sort
        code = _g2525._g2568(code, "java.util.Arrays.sort", "System.Array.Sort", true, true);
        
        // Arrays.binarySearch
        code = _g2525._g2568(code, "java.util.Arrays.binarySearch", "System.Array.BinarySearch", true, true);
        
        // Arrays.equals
        int equalsIndex = -1;
        while ((equalsIndex = _g2525._g2572(code, "java.util.Arrays.equals(", equalsIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;
            
            int openParen = code.IndexOf('(', equalsIndex);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            
            if (closeParen > -1)
            {
                string arguments = _g153._g159(code, openParen, closeParen);
                if (arguments.Length > 0)
                {
                    string[] argumentList = _g2525._g2570(arguments, ',', false);
                    // Only two-argument calls are rewritten: "java.util.Arrays.equals(a, b)"
                    // becomes "a.SequenceEqual(b)". Calls with other counts are passed over.
                    if (argumentList.Length == 2)
                    {
                        _g504._g514();
                        code = _g2525.Copyright_LorriVik_g2566(code, equalsIndex, 1 + closeParen - equalsIndex, argumentList[0].Trim() + ".SequenceEqual(" + argumentList[1].Trim() + ")");
                    }
                }
            }
        }
        
        // Arrays.copyOf
        if (_g2525._g2572(code, "java.util.Arrays.copyOf", 0, true) > -1)
        {
            code = _g2525._g2568(code, "java.util.Arrays.copyOf", JavaToVBHelperClasses.ArrayHelperClassName + ".CopyOf", true, true);
            needsArrayHelper = true;
        }
        
        // Arrays.copyOfRange
        if (_g2525._g2572(code, "java.util.Arrays.copyOfRange", 0, true) > -1)
        {
            // Like fill and copyOf, copyOfRange maps to a method of the array helper and sets the
            // flag.
            code = _g2525._g2568(code, "java.util.Arrays.copyOfRange", JavaToVBHelperClasses.ArrayHelperClassName + ".CopyOfRange", true, true);
            needsArrayHelper = true;
        }
        
        // The helper is registered at most once per call of this method, after all array passes
        // have run.
        if (needsArrayHelper)
            _g3617._g3625(HelperClass.ArrayHelper);
    }
    
    /// <summary>
    /// Wraps a comparator lambda in a call to <c>Comparer.Create</c>.
    /// </summary>
    public static bool ConvertComparatorLambda(ref string code, string GenericKeyword, string Suffix)
    {
        // Under App._g13 the text counts as a lambda when the parenthesis opened at index 0 is
        // closed and "->" follows it. Otherwise the text counts only with App._g15 and when the
        // _g2497 check against "Function(" passes.
        if (App._g13)
        {
            if (_g2493._g2495(code, '('))
            {
                int closeParen = _g153.Copyright_LorriVik_g161(code, 0);
                // The closeParen + 1 < code.Length test makes sure there is text after the
                // parenthesis to test for "->".
                if (closeParen > -1 && closeParen + 1 < code.Length && _g2525._g2549(code, closeParen + 1, "->", true, true, true))
                {
                    // Example: "(a, b) -> a - b" with Suffix "<int>" becomes
                    // "System.Collections.Generic.Comparer<int>.Create((a, b) -> a - b)" and true
                    // is returned.
                    code = "System.Collections.Generic.Comparer" + Suffix + ".Create(" + code + ")";
                    return true;
                }
            }
        }
        else
        {
            if (App._g15 && _g2493._g2497(code, "Function("))
            {
                code = "System.Collections.Generic.Comparer" + Suffix + ".Create(" + code + ")";
                return true;
            }
        }
        // False means code is unchanged, including when neither App._g13 nor App._g15 is set.
        return false;
    }
    
    /// <summary>
    /// Converts calls to miscellaneous Java library methods in the given code.
    /// </summary>
    /// <param name="code">The code to convert.</param>
    /// <param name="staticImports">The static imports in effect.</param>
    /// <param name="flag">A value passed on to the first conversion step.</param>
    public static void ConvertMiscellaneousCalls(ref string code, MathSymbols staticImports, bool flag)
    {
        // The passes below run in a fixed order on the same string, and flag reaches only this
        // first step.
        _g1960(ref code, flag);
        
        // String.format(...) --> String.Format(...)
        ConvertStringFormat(ref code);
        _g1959(ref code);
        _g1945(ref code, staticImports);
        Copyright_LorriVik_g1961(ref code);
        _g1957(ref code);
        
        // console input and output
        ConvertSystemIn(ref code, staticImports);
        // System.in is handled before System.out; both first widen statically imported in, out and
        // err names to System.* when the matching staticImports flags are set.
        ConvertSystemOut(ref code, staticImports);
        
        // current time
        ConvertCurrentTimeMillis(ref code);
        
        // memory related
        MethodCallConverter._g2260(ref code, "java.lang.Runtime.getRuntime().exit", "System.Environment.Exit", 1);
        // Both Runtime exit spellings, and System.exit below, end up as System.Environment.Exit.
        MethodCallConverter._g2260(ref code, "Runtime.getRuntime().exit", "System.Environment.Exit", 1);
        // These calls take no arguments, so the whole text including "()" is replaced as one
        // literal.
        code = _g2525._g2568(code, "System.gc()", "System.GC.Collect()", true, true);
        code = _g2525._g2568(code, "System.runFinalization()", "System.GC.WaitForPendingFinalizers()", true, true);
        
        // line separator
        code = _g2525._g2568(code, "System.lineSeparator()", "System.Environment.NewLine", true, true);
        
        // environment variables
        MethodCallConverter._g2260(ref code, "System.getenv", "System.Environment.GetEnvironmentVariable", 1);
        
        // program termination
        MethodCallConverter._g2260(ref code, "System.exit", "System.Environment.Exit", 1);
        if (App._g15)
        {
            // With App._g15 the exit name may carry a leading '@', so those spellings are mapped
            // as well.
            MethodCallConverter._g2260(ref code, "System.@exit", "System.Environment.Exit", 1);
            MethodCallConverter._g2260(ref code, "Runtime.getRuntime().@exit", "System.Environment.Exit", 1);
        }
        
        Copyright_LorriVik_g1951(ref code, staticImports);
        Copyright_LorriVik_g1946(ref code);
        
        // Optional
        ConvertOptional(ref code);
        
        _g1952(ref code);
        _g1953(ref code);
        _g1955(ref code);
        _g1954(ref code);
        
        // Date and Calendar placeholders
        ConvertDateTimePlaceholders(ref code);
        
        _g1958(ref code);
        
        // Double and Float
        ConvertDoubleAndFloat(ref code);
        
        _g1962(ref code, staticImports);
        
        // Arrays
        ConvertArrays(ref code);
        
        // empty collections
        ConvertEmptyCollections(ref code);
        
        // UUID
        code = _g2525._g2568(code, "java.util.UUID.fromString", "System.Guid.Parse", true, true);
        
        // The short UUID names are only touched when the _g3052 check for UUID against
        // java.util.UUID passes; the qualified names are always mapped.
        if (Copyright_LorriVik_g2951._g3052("UUID", "java.util.UUID"))
            code = _g2525._g2568(code, "UUID.fromString", "System.Guid.Parse", true, true);
        code = _g2525._g2568(code, "java.util.UUID.randomUUID()", "System.Guid.NewGuid()", true, true);
        if (Copyright_LorriVik_g2951._g3052("UUID", "java.util.UUID"))
            code = _g2525._g2568(code, "UUID.randomUUID()", "System.Guid.NewGuid()", true, true);
        
        // BitSet
        int offset = -1;
        // Only the method name is replaced and the argument list is kept:
        // "java.util.BitSet.valueOf(bytes)" becomes "new System.Collections.BitArray(bytes)".
        while ((offset = _g2525._g2572(code, "java.util.BitSet.valueOf(", offset + 1, true)) > -1)
        {
            code = _g2525.Copyright_LorriVik_g2566(code, offset, "java.util.BitSet.valueOf".Length, "new System.Collections.BitArray");
        }
        
        // The short BitSet form is handled only when the _g3052 check passes, and offset is reset
        // so that search starts again from the beginning.
        if (Copyright_LorriVik_g2951._g3052("BitSet", "java.util.BitSet"))
        {
            offset = -1;
            while ((offset = _g2525._g2572(code, "BitSet.valueOf(", offset + 1, true)) > -1)
            {
                code = _g2525.Copyright_LorriVik_g2566(code, offset, "BitSet.valueOf".Length, "new System.Collections.BitArray");
            }
        }
    }
    
    /// <summary>
    /// Resolves the <c>DateTimeFromDate</c> and <c>DateTimeFromCalendar</c> placeholders created for Java dates and calendars.
    /// </summary>
    private static void ConvertDateTimePlaceholders(ref string code)
    {
        // DateTimeFromDate
        int dateIndex = -1;
        // Each placeholder is the text of _g2082._g2119, a space and "DateTimeFromDate()". The
        // position passed to _g2004 is dateIndex plus the length of _g2119 plus one for the space,
        // which is where "DateTimeFromDate()" begins. dateIndex is passed by ref, so _g2004 can
        // move where the next search starts.
        while ((dateIndex = _g2525._g2572(code, _g2082._g2119 + " DateTimeFromDate()", dateIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;
            
            // The App._g15 spelling escapes Date with '@'. When neither flag is set, the
            // placeholder stays for the cleanup after the loops.
            if (App._g15)
                _g2004(ref code, "java.util.@Date", ref dateIndex, dateIndex + _g2082._g2119.Length + 1);
            else if (App._g13)
                _g2004(ref code, "java.util.Date", ref dateIndex, dateIndex + _g2082._g2119.Length + 1);
        }
        
        // DateTimeFromCalendar
        int calendarIndex = -1;
        while ((calendarIndex = _g2525._g2572(code, _g2082._g2119 + " DateTimeFromCalendar()", calendarIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;
            
            // Calendar is passed in one spelling for every setting. Placeholders of either kind
            // still present after both loops become _g2119 followed by " DateTime()".
            _g2004(ref code, "java.util.Calendar", ref calendarIndex, calendarIndex + _g2082._g2119.Length + 1);
        }
        
        // remove the remaining "DateTimeFromDate" placeholders
        code = _g2525._g2568(code, _g2082._g2119 + " DateTimeFromDate()", _g2082._g2119 + " DateTime()", true, true);
        
        // remove the remaining "DateTimeFromCalendar" placeholders
        code = _g2525._g2568(code, _g2082._g2119 + " DateTimeFromCalendar()", _g2082._g2119 + " DateTime()", true, true);
    }
    
    /// <summary>
    /// Converts calls to methods of the <c>Optional</c> class from the Java source code.
    /// </summary>
    private static void ConvertOptional(ref string code)
    {
        // Optional.of
        if (App._g15)
            code = _g2525._g2568(code, "java.util.@Optional.@of", "Optional.of", true, true);
        else if (App._g13)
            code = _g2525._g2568(code, "java.util.Optional.of", "Optional.of", true, true);
        
        // Optional.empty
        if (App._g15)
        {
            // Optional.empty() in either spelling becomes the value of _g2082._g2125.
            code = _g2525._g2568(code, "java.util.@Optional.empty()", _g2082._g2125, true, true);
            code = _g2525._g2568(code, "Optional.empty()", _g2082._g2125, true, true);
        }
        else if (App._g13)
        {
            code = _g2525._g2568(code, "java.util.Optional.empty()", _g2082._g2125, true, true);
            code = _g2525._g2568(code, "Optional.empty()", _g2082._g2125, true, true);
        }

        // Optional.of(...)
        int offset = -1;
        // The qualified Optional.of was shortened above, so this loop sees every "Optional.of("
        // call.
        while ((offset = _g2525._g2572(code, "Optional.of(", offset + 1, true)) > -1)
        {
            if (App._g69)
                return;
            
            int openParen = code.IndexOf('(', offset);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            // An unclosed parenthesis stops the whole pass rather than moving on to the next
            // match.
            if (closeParen == -1)
                break;
            string argument = _g153._g159(code, openParen, closeParen);
            // Only one-argument calls are unwrapped; calls with no argument or several arguments
            // stay as written.
            if (argument.Length > 0 && _g2525._g2570(argument, ',', false).Length == 1)
            {
                // The wrapper is dropped and only the argument is kept. The argument is put in
                // parentheses when the character _g2589 reports before the call is not '=' and
                // _g2695._g2770 accepts it. Otherwise it goes in bare, so "x = Optional.of(a)"
                // becomes "x = a" when _g2589 reports '='.
                if (_g2525._g2589(code, offset - 1) != '=' && _g2695._g2770(argument))
                    code = _g2525.Copyright_LorriVik_g2566(code, offset, 1 + closeParen - offset, "(" + argument + ")");
                else
                    code = _g2525.Copyright_LorriVik_g2566(code, offset, 1 + closeParen - offset, argument);
            }
        }
    }
    
    /// <summary>
    /// Converts the empty collection methods of the <c>Collections</c> class from the Java source code
    /// into calls to <c>Enumerable.Empty</c>.
    /// </summary>
    private static void ConvertEmptyCollections(ref string code)
    {
        // Every pattern below needs both a dot and an opening parenthesis, so text lacking either
        // is left unchanged.
        if (code.IndexOf('.') == -1 || code.IndexOf('(') == -1)
            return;
        
        // For each name in _g1968, the short Collections form is qualified first, so only the
        // java.util.Collections spelling has to be searched.
        foreach (string methodName in _g1968)
        {
            code = _g2525._g2568(code, "Collections." + methodName, "java.util.Collections." + methodName, true, true);
            
            int offset = -1;
            if (App._g15)
            {
                // Under App._g15 only calls written with a "(Of " type argument are matched, and
                // under App._g13 only calls with '<'. Calls without a type argument are not
                // rewritten here.
                while ((offset = _g2525._g2572(code, "java.util.Collections." + methodName + "(Of ", offset + 1, true)) > -1)
                {
                    if (App._g69)
                        return;
                    
                    int nameEnd = offset + "java.util.Collections.".Length + methodName.Length;
                    // nameEnd - offset is the length of "java.util.Collections." plus the method
                    // name, so only the name is swapped and the type argument and parentheses
                    // stay. With method name m, "java.util.Collections.m<T>()" becomes
                    // "System.Linq.Enumerable.Empty<T>()".
                    code = _g2525.Copyright_LorriVik_g2566(code, offset, nameEnd - offset, "System.Linq.Enumerable.Empty");
                }
            }
            else if (App._g13)
            {
                while ((offset = _g2525._g2572(code, "java.util.Collections." + methodName + "<", offset + 1, true)) > -1)
                {
                    if (App._g69)
                        return;
                    
                    int nameEnd = offset + "java.util.Collections.".Length + methodName.Length;
                    code = _g2525.Copyright_LorriVik_g2566(code, offset, nameEnd - offset, "System.Linq.Enumerable.Empty");
                }
            }
        }
    }
    
    /// <summary>
    /// Convert the Java methods that generate random numbers.
    /// </summary>
    /// <param name="code">The result of the last conversion process.</param>
    /// <param name="startIndex">The position at which to look for the method call.</param>
    public static void ConvertRandomMethods(ref string code, int startIndex)
    {
        // A start index at or past the end of code leaves code unchanged.
        if (startIndex < code.Length)
        {
            // The mappings are tried in order, and the first one that reports success ends the
            // method, so at most one call is converted per invocation. nextInt is tried with the
            // last argument 0 and then with 1.
            if (MethodCallConverter.Copyright_LorriVik_g2251(ref code, startIndex, "nextInt", "Next", 0))
                return;
            if (MethodCallConverter.Copyright_LorriVik_g2251(ref code, startIndex, "nextInt", "Next", 1))
                return;
            if (MethodCallConverter.Copyright_LorriVik_g2251(ref code, startIndex, "nextDouble", "NextDouble", 0))
                return;
            MethodCallConverter.Copyright_LorriVik_g2251(ref code, startIndex, "nextBytes", "NextBytes", 1);
        }
    }

    /// <summary>
    /// Converts usages of <c>System.currentTimeMillis</c> from the Java source code.
    /// </summary>
    private static void ConvertCurrentTimeMillis(ref string code)
    {
        // currentTimeMillis
        int offset = -1;
        while ((offset = _g2525._g2572(code, "System.currentTimeMillis()", offset + 1, true)) > -1)
        {
            if (App._g69)
                return;
            
            // A call is skipped when the _g2550 check for ".setTimeInMillis(" at offset - 1
            // passes. At offset 0 the check is not made and the call is converted.
            if (offset <= 0 || !_g2525._g2550(code, offset - 1, ".setTimeInMillis(", false, true, true))
            {
                // The DateTime helper is registered for every call that is converted.
                _g3617._g3625(HelperClass.DateTimeHelper);

                // Only "System.currentTimeMillis" is replaced, so the "()" stays and the result
                // calls the helper method named by CurrentUnixTimeMillisMethodName.
                code = _g2525.Copyright_LorriVik_g2566(code, offset, "System.currentTimeMillis".Length, JavaToVBHelperClasses.DateTimeHelperClassName + "." + JavaToVBHelperClasses.CurrentUnixTimeMillisMethodName);
            }
        }
    }
    
    /// <summary>
    /// Converts calls to methods of the <c>Double</c> and <c>Float</c> classes of the Java source code
    /// to calls to analogous methods in .NET.
    /// </summary>
    private static void ConvertDoubleAndFloat(ref string code)
    {
        // Double.doubleToLongBits
        code = _g2525._g2568(code, "java.lang.Double.doubleToLongBits", "System.BitConverter.DoubleToInt64Bits", true, true);
        code = _g2525._g2568(code, "Double.doubleToLongBits", "System.BitConverter.DoubleToInt64Bits", true, true);
        
        // Double.compare(...)
        int doubleIndex = -1;
        // Double.compare(a, b) with exactly two arguments becomes "a.CompareTo(b)", which, like
        // the Java call, returns a negative, zero or positive result; other argument counts stay
        // as written.
        while ((doubleIndex = _g2525._g2572(code, "Double.compare(", doubleIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;

            int openParen = code.IndexOf('(', doubleIndex);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            if (closeParen > -1)
            {
                string[] strings = _g2525._g2570(_g153._g159(code, openParen, closeParen), ',', false);
                if (strings.Length == 2)
                {
                    code = _g2525.Copyright_LorriVik_g2566(code, doubleIndex, 1 + closeParen - doubleIndex, strings[0].Trim() + ".CompareTo(" + strings[1].Trim() + ")");
                }
            }
        }
        
        // Float.compare(...)
        int floatIndex = -1;
        // Float.compare is handled in the same way as Double.compare.
        while ((floatIndex = _g2525._g2572(code, "Float.compare(", floatIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;

            int openParen = code.IndexOf('(', floatIndex);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            if (closeParen > -1)
            {
                string[] strings = _g2525._g2570(_g153._g159(code, openParen, closeParen), ',', false);
                if (strings.Length == 2)
                {
                    code = _g2525.Copyright_LorriVik_g2566(code, floatIndex, 1 + closeParen - floatIndex, strings[0].Trim() + ".CompareTo(" + strings[1].Trim() + ")");
                }
            }
        }
    }
    
    /// <summary>
    /// Converts usages of <c>System.out</c> and <c>System.err</c>.
    /// </summary>
    private static void ConvertSystemOut(ref string code, MathSymbols staticImports)
    {
        // With the _g893 or _g895 static-import flag set, bare out calls, also those escaped with
        // '@', are widened to System.out so that the mappings below catch them.
        if (staticImports._g893 || staticImports._g895)
        {
            code = _g2525._g2568(code, "out.format", "System.out.format", false, true);
            code = _g2525._g2568(code, "out.print", "System.out.print", false, true);
            code = _g2525._g2568(code, "out.println", "System.out.println", false, true);
            code = _g2525._g2568(code, "@out.format", "System.out.format", false, true);
            code = _g2525._g2568(code, "@out.print", "System.out.print", false, true);
            code = _g2525._g2568(code, "@out.println", "System.out.println", false, true);
        }
        
        if (staticImports._g893 || staticImports.Copyright_LorriVik_g896)
        {
            code = _g2525._g2568(code, "err.print", "System.err.print", false, true);
            code = _g2525._g2568(code, "err.println", "System.err.println", false, true);
        }
        
        // print maps to Write and println to WriteLine, for out on System.Console and for err on
        // System.Console.Error.
        if (_g2525._g2572(code, "System.out.print", 0, true) > -1)
            code = _g2525._g2568(code, "System.out.print", "System.Console.Write", true, true);
        
        if (_g2525._g2572(code, "System.err.print", 0, true) > -1)
            code = _g2525._g2568(code, "System.err.print", "System.Console.Error.Write", true, true);
        
        if (_g2525._g2572(code, "System.out.println", 0, true) > -1)
            code = _g2525._g2568(code, "System.out.println", "System.Console.WriteLine", true, true);
        
        // The printf and format calls are left for ConvertPrintf, which runs last.
        if (_g2525._g2572(code, "System.err.println", 0, true) > -1)
            code = _g2525._g2568(code, "System.err.println", "System.Console.Error.WriteLine", true, true);
        
        // System.out.format
        ConvertPrintf(ref code, staticImports);
    }
    
    /// <summary>
    /// Converts usages of <c>System.in</c>.
    /// </summary>
    private static void ConvertSystemIn(ref string code, MathSymbols staticImports)
    {
        // With _g893 or _g894 set, bare in.read and @in.read are widened, so the single mapping to
        // System.Console.Read covers them.
        if (staticImports._g893 || staticImports._g894)
        {
            code = _g2525._g2568(code, "in.read", "System.in.read", false, true);
            code = _g2525._g2568(code, "@in.read", "System.in.read", false, true);
        }
        
        if (_g2525._g2572(code, "System.in.read", 0, true) > -1)
            code = _g2525._g2568(code, "System.in.read", "System.Console.Read", true, true);
    }
    
    /// <summary>
    /// Converts <code>out.printf</code>/<code>System.out.printf</code>/<code>System.out.format</code> to <code>Console.Write</code>.
    /// </summary>
    /// <param name="resultString">The result of the conversion process.</param>
    /// <returns><code>true</code> if the call was converted; otherwise <code>false</code>.</returns>
    private static bool ConvertPrintf(ref string resultString, MathSymbols staticImports)
    {
        // Replace any variation of System.out.format with System.out.printf so the below logic only has to be concerned with one method name.
        resultString = _g2525._g2568(resultString, "System.out.format", "System.out.printf", false, true);
        // printf is widened under the same flags as out in ConvertSystemOut.
        if (staticImports._g893 || staticImports._g895)
        {
            resultString = _g2525._g2568(resultString, "out.printf", "System.out.printf", false, true);
            resultString = _g2525._g2568(resultString, "@out.printf", "System.out.printf", false, true);
        }
        
        // Only the first System.out.printf in the string is examined; there is no loop.
        int offset = _g2525._g2572(resultString, "System.out.printf", 0, true);
        if (offset > -1)
        {
            bool isStatementStart = _g2525._g2549(resultString, 0, "System.out.printf", true, false, true);
            bool isAssignment = false;
            
            if (!isStatementStart && _g2525._g2589(resultString, offset - 1) == '=')
            {
                int index = _g2493._g2504(resultString, "=", offset);
                
                if (Copyright_LorriVik_g1656.Copyright_LorriVik_g1661(resultString.Substring(0, index).Trim()) || _g2695._g2765(resultString))
                    isAssignment = true;
            }
            
            // The name must be followed, as _g2587 reports, by '('; otherwise false is returned
            // and nothing changes.
            if ((isStatementStart || isAssignment) && _g2525._g2587(resultString, offset + "System.out.printf".Length) == '(')
            {
                int openParen = resultString.IndexOf('(', offset);
                int closeParen = _g153.Copyright_LorriVik_g161(resultString, openParen);
                if (closeParen == -1)
                    return false;
                string arguments = _g153._g159(resultString, openParen, closeParen);
                if (arguments.Length == 0)
                    return false;
                string[] strings = _g2525._g2570(arguments, ',', false);
                
                // A single argument is written out as is, so only the name is replaced with
                // System.Console.Write.
                if (strings.Length == 1)
                {
                    resultString = _g2525.Copyright_LorriVik_g2566(resultString, offset, "System.out.printf".Length, "System.Console.Write");
                    // For an assignment the result is whatever _g2543 returns, followed by the
                    // text from offset, which begins with the renamed call.
                    if (isAssignment)
                        resultString = _g2525._g2543(resultString) + resultString.Substring(offset);
                    return true;
                }
                else
                {
                    string formatStr = strings[0].Trim();
                    if (formatStr.Length == 0)
                        return false;
                    
                    // With several arguments the first one must pass the _g2497 check against a
                    // double quote; otherwise the call is left unchanged and false is returned.
                    if (!_g2493._g2497(formatStr, "\""))
                        return false;

                    string formatStr2 = ConvertFormatString(formatStr);

                    // The converted format replaces the original format text before the name is
                    // renamed. The format argument sits after offset, so offset still marks the
                    // name for the rename.
                    resultString = _g2525._g2567(resultString, formatStr, formatStr2, false, false, true);

                    resultString = _g2525.Copyright_LorriVik_g2566(resultString, offset, "System.out.printf".Length, "System.Console.Write");
                    if (isAssignment)
                        resultString = _g2525._g2543(resultString) + resultString.Substring(offset);
                    return true;
                }
            }
            
            return false;
        }
        return false;
    }

    /// <summary>
    /// Converts calls to the <c>String.format</c> method from the Java source code.
    /// </summary>
    private static void ConvertStringFormat(ref string code)
    {
        int offset = -1;
        while ((offset = _g2525._g2572(code, "String.format", offset + 1, true)) > -1)
        {
            if (App._g69)
                return;
            
            // Only "String.format" directly followed by '(' is handled; other matches are skipped.
            if (_g2525._g2587(code, offset + "String.format".Length) == '(')
            {
                int openParen = code.IndexOf('(', offset);
                int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
                // An unclosed parenthesis ends the pass, while an empty argument list or a first
                // argument that fails the quote check only skips this match.
                if (closeParen == -1)
                    return;
                string arguments = _g153._g159(code, openParen, closeParen);
                if (arguments.Length == 0)
                    continue;
                string[] strings = _g2525._g2570(arguments, ',', false);
                if (strings.Length == 1)
                {
                    // App._g15 gets "String.Format" and any other setting "string.Format". Both
                    // have the same length as "String.format", so the search positions stay
                    // aligned.
                    if (App._g15)
                        code = _g2525.Copyright_LorriVik_g2566(code, offset, "String.format".Length, "String.Format");
                    else
                        code = _g2525.Copyright_LorriVik_g2566(code, offset, "String.format".Length, "string.Format");
                }
                else
                {
                    string formatStr = strings[0].Trim();
                    if (formatStr.Length == 0)
                        continue;

                    if (!_g2493._g2497(formatStr, "\""))
                        continue;

                    string formatStr2 = ConvertFormatString(formatStr);

                    // The format argument is rewritten before the method name, in the same order
                    // as in ConvertPrintf.
                    code = _g2525._g2567(code, formatStr, formatStr2, false, false, true);

                    if (App._g15)
                        code = _g2525.Copyright_LorriVik_g2566(code, offset, "String.format".Length, "String.Format");
                    else
                        code = _g2525.Copyright_LorriVik_g2566(code, offset, "String.format".Length, "string.Format");
                }
            }
        }
    }
    
    private static string ConvertFormatString(string formatStr)
    {
        string newFormatStr = formatStr;
        // Doubling braces keeps literal '{' and '}' from being read as format items. It happens
        // before any item is inserted, so the braces of the new items stay single: "{x}" becomes
        // "{{x}}".
        newFormatStr = newFormatStr.Replace("{", "{{");
        newFormatStr = newFormatStr.Replace("}", "}}");
        
        int paramIndex = 1;
        int offset = -1;
        // Each scan resumes one past the last '%'. Inserted items contain no '%', so they are
        // never rescanned.
        while ((offset = newFormatStr.IndexOf('%', offset + 1)) > -1)
        {
            // When App._g69 is set, an empty string is returned.
            if (App._g69)
                return "";

            // A '%' as the last character is left as it is.
            if (offset + 1 < newFormatStr.Length)
            {
                // "%%" becomes a single '%', and the next scan starts after it, so it is not read
                // as a specifier.
                if (newFormatStr[offset + 1] == '%')
                    newFormatStr = newFormatStr.Remove(offset + 1, 1);
                else
                {
                    // Keeps the text as it was before this specifier is extracted, for the early
                    // return below.
                    string resultString = newFormatStr;

                    int specifierEnd;
                    bool leftJustify;
                    int argumentIndex;
                    string width, precision;
                    bool zeroPadded;
                    char conversion;
                    // paramIndex is passed as the running argument number; it starts at 1 and
                    // rises by one for each converted specifier.
                    extraPartExtraction.Copyright_LorriVik_g1776(ref newFormatStr, offset, paramIndex, out specifierEnd, out leftJustify, out argumentIndex, out width, out precision, out zeroPadded, out conversion);

                    char dotNetSpecifier;
                    bool isStringSpecifier = false;
                    // 'd' and 'f' become 'D' and 'F', and e, E, g, G, x and X carry over
                    // unchanged. 's', 'c' and an empty conversion get no .NET format letter, and
                    // 's' also marks the item as a string.
                    switch (conversion)
                    {
                        case '\0':
                            dotNetSpecifier = '\0';
                            break;
                        case 'd':
                            dotNetSpecifier = 'D';
                            break;
                        case 'f':
                            dotNetSpecifier = 'F';
                            break;
                        case 's':
                            dotNetSpecifier = '\0';
                            isStringSpecifier = true;
                            break;
                        case 'c':
                            dotNetSpecifier = '\0';
                            break;
                        case 'e':
                        case 'E':
                        case 'g':
                        case 'G':
                        case 'x':
                        case 'X':
                            dotNetSpecifier = conversion;
                            break;
                        default:
                            ConversionNotes._g2213(ConversionIssue.JavaFormatSpecifierCannotBeConverted);
                            // Any other conversion records JavaFormatSpecifierCannotBeConverted
                            // and returns the text as it was before this specifier. Earlier items
                            // stay converted, while this specifier and later ones keep their Java
                            // form.
                            return resultString;
                    }
                    
                    // {index,width:specifierprecision}
                    
                    string newFormatSpecifier = "{" + (argumentIndex - 1).ToString();
                    
                    // argumentIndex counts from 1, so the item index is one less. Without zero
                    // padding the width follows a comma and is negative when left-justified. When
                    // the extraction reports argumentIndex 1, leftJustify and width "10" for 's',
                    // the item is "{0,-10}".
                    if (width.Length > 0 && !zeroPadded)
                    {
                        newFormatSpecifier += ",";
                        if (leftJustify)
                            newFormatSpecifier += "-";
                        newFormatSpecifier += width;
                    }
                    
                    if (dotNetSpecifier != '\0')
                        newFormatSpecifier += ":" + dotNetSpecifier;
                    
                    // Precision follows the format letter: 'f' with precision "2" and
                    // argumentIndex 1 gives "{0:F2}". Without a letter a ':' is added first. For
                    // 's', where Java's precision is a maximum length, precision is dropped with a
                    // note.
                    if (precision.Length > 0)
                    {
                        if (isStringSpecifier)
                            ConversionNotes._g2213(ConversionIssue.DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth);
                        else
                        {
                            if (dotNetSpecifier == '\0')
                                newFormatSpecifier += ":";
                            newFormatSpecifier += precision;
                        }
                    }
                    
                    // Zero padding puts the width after the format as a digit count instead of as
                    // alignment: 'd' with width "5" and argumentIndex 1 gives "{0:D5}".
                    if (width.Length > 0 && zeroPadded)
                    {
                        if (leftJustify)
                            newFormatSpecifier += "-";
                        newFormatSpecifier += width;
                    }
                    
                    newFormatSpecifier += "}";
                    
                    // specifierEnd is the index of the specifier's last character, so 1 +
                    // specifierEnd - offset covers the whole specifier starting at the '%'.
                    newFormatStr = _g2525.Copyright_LorriVik_g2566(newFormatStr, offset, 1 + specifierEnd - offset, newFormatSpecifier);
                    
                    paramIndex++;
                }
            }
        }
        return newFormatStr;
    }

    /// <summary>
    /// Converts calls to <c>newInstance</c> into calls to <c>Invoke</c>.
    /// </summary>
    public static void ConvertNewInstance(ref string code, int start, int offset)
    {
        // Hands offset to _g2250 with "newInstance(" as the text to find and "Invoke(" as its
        // replacement.
        MethodCallConverter._g2250(ref code, offset, "newInstance(", "Invoke(");
    }

	/// <summary>
	/// Turns an Arrays.asList or List.of expression into collection-initializer text for
	/// collectionType and typeParameters. It returns true when expression was replaced, and false
	/// when expression is left only respelled by the normalising steps at the top.
	/// </summary>
	public static bool Copyright_LorriVik_g1981(ref string expression, string collectionType, string typeParameters)
	{
	expression = _g2548._g2590(expression, "java.util.Arrays.asList", "Arrays.asList", true, true);
	// App._g18 and App._g20 select the output flavour. Under _g20 the '@'-escaped "of" spellings
	// are unescaped first, including any bare "@of".
	if (App._g18)
	{
		expression = _g2548._g2590(expression, "java.util.List.of", "List.of", true, true);
	}
	else if (App._g20)
	{
		expression = _g2548._g2590(expression, "java.util.List.@of", "List.of", true, true);
		expression = _g2548._g2590(expression, "List.@of", "List.of", true, true);
		expression = _g2548._g2590(expression, "@of", "of", true, true);
	}

	// When _g2719._g2797 accepts expression, it is first transformed by _g2798.
	if (_g2719._g2797(expression))
	{
		expression = _g2719._g2798(expression);
	}

	string constVals = "";
	// constVals is set when _g2520 accepts one of the call names for expression itself. It is also
	// set when expression passes the App._g63-plus-space check, ends in ')', and the text after
	// the index _g149 finds from the last character matches a call name; constVals is then the
	// part _g142 takes from that index to the end.
	if (Copyright_LorriVik_g2516._g2520(expression, "Arrays.asList(") || Copyright_LorriVik_g2516._g2520(expression, "asList("))
	{
		constVals = expression;
	}
	else if (Copyright_LorriVik_g2516._g2520(expression, "List.of(") || Copyright_LorriVik_g2516._g2520(expression, "of("))
	{
		constVals = expression;
	}
	else if (Copyright_LorriVik_g2516._g2520(expression, App._g63 + " ") && Copyright_LorriVik_g2516._g2519(expression, ')'))
	{
		int index = Copyright_LorriVik_g136._g149(expression, expression.Length - 1);
		if (index > -1)
		{
			if (_g2548.Copyright_LorriVik_g2571(expression, index + 1, "Arrays.asList(", true, true, true) || _g2548.Copyright_LorriVik_g2571(expression, index + 1, "asList(", true, true, true))
			{
				constVals = Copyright_LorriVik_g136._g142(expression, index, expression.Length - 1);
			}
			else if (_g2548.Copyright_LorriVik_g2571(expression, index + 1, "List.of(", true, true, true) || _g2548.Copyright_LorriVik_g2571(expression, index + 1, "of(", true, true, true))
			{
				constVals = Copyright_LorriVik_g136._g142(expression, index, expression.Length - 1);
			}
		}
	}

	// An empty constVals means no form was recognised, and the method returns false.
	if (constVals.Length > 0)
	{
		int indexOfOpenParen = constVals.IndexOf('(');
		int endParamsIndex = Copyright_LorriVik_g136._g144(constVals, indexOfOpenParen);
		if (endParamsIndex > -1)
		{
			// parameters is the text _g142 takes between the first '(' of constVals and the
			// parenthesis _g144 pairs with it.
			string parameters = Copyright_LorriVik_g136._g142(constVals, indexOfOpenParen, endParamsIndex);

			string strippedType, strippedTypeArguments, strippedSuffix;
			// _g2760 splits the cleaned type parameters into a type, its type arguments and a
			// suffix. Both the element type and an ArrayList spelling are built from these parts.
			_g2719._g2760(_g1657._g1673(typeParameters), out strippedType, out strippedTypeArguments, out strippedSuffix);

			string arrayListSubstitute = "ArrayList" + strippedTypeArguments + strippedSuffix;

			string mappedType = "";
			// When Options._g1802._g1804 is set, the stripped type goes through MapType._g3964
			// first.
			if (Options._g1802._g1804)
			{
				mappedType = MapType._g3964(strippedType) + strippedTypeArguments + strippedSuffix;
			}
			else
			{
				mappedType = strippedType + strippedTypeArguments + strippedSuffix;
			}

			int tmpIndex = -1;
			// tmpIndex is set to the length of the first of four texts that _g2520 accepts for
			// parameters: App._g63 and a space followed by the mapped type or the ArrayList form,
			// either one bare or wrapped in System.Nullable(Of ...). It stays -1 if none is
			// accepted.
			if (Copyright_LorriVik_g2516._g2520(parameters, App._g63 + " " + mappedType))
			{
				tmpIndex = (App._g63 + " " + mappedType).Length;
			}
			else if (Copyright_LorriVik_g2516._g2520(parameters, App._g63 + " " + arrayListSubstitute))
			{
				tmpIndex = (App._g63 + " " + arrayListSubstitute).Length;
			}
			else if (Copyright_LorriVik_g2516._g2520(parameters, App._g63 + " System.Nullable(Of " + mappedType + ")"))
			{
				tmpIndex = (App._g63 + " System.Nullable(Of " + mappedType + ")").Length;
			}
			else if (Copyright_LorriVik_g2516._g2520(parameters, App._g63 + " System.Nullable(Of " + arrayListSubstitute + ")"))
			{
				tmpIndex = (App._g63 + " System.Nullable(Of " + arrayListSubstitute + ")").Length;
			}

			string replacementList;
			// An IList target is built as System.Collections.Generic.List; any other collection
			// type is used as given.
			if (collectionType == "System.Collections.Generic.IList")
			{
				replacementList = "System.Collections.Generic.List";
			}
			else
			{
				replacementList = collectionType;
			}

			int indexOfBracket = 0;
			// A '[' right after the accepted prefix means parameters is one array creation, which
			// is handled separately from a plain argument list.
			if (tmpIndex > -1 && tmpIndex < parameters.Length && _g2548._g2609(parameters, tmpIndex) == '[')
			{
				indexOfBracket = parameters.IndexOf('[', tmpIndex);
				int indexOfEndBracket = Copyright_LorriVik_g136._g164(parameters, indexOfBracket);
				if (indexOfEndBracket > -1)
				{
					// If the brackets end parameters, the array is passed whole: App._g63, a
					// space, the list type, typeParameters and "(" + parameters + ")".
					if (indexOfEndBracket + 1 == parameters.Length)
					{
						expression = App._g63 + " " + replacementList + typeParameters + "(" + parameters + ")";
						return true;
					}
					else if (indexOfEndBracket + 1 < parameters.Length && _g2548._g2609(parameters, indexOfEndBracket + 1) == '{')
					{
						// If a brace block follows the brackets and its closing brace ends
						// parameters, its contents become the initializer, written "{...}" under
						// _g18 and "From {...}" under _g20. Any other text after the brackets
						// matches neither case, and the method returns false.
						int indexOfBeginCurly = parameters.IndexOf('{', indexOfEndBracket + 1);
						if (Copyright_LorriVik_g136._g144(parameters, indexOfBeginCurly) == parameters.Length - 1)
						{
							string vals = Copyright_LorriVik_g136._g142(parameters, indexOfBeginCurly, parameters.Length - 1);
							if (App._g18)
							{
								expression = App._g63 + " " + replacementList + typeParameters + " {" + vals + "}";
							}
							else if (App._g20)
							{
								expression = App._g63 + " " + replacementList + typeParameters + " From {" + vals + "}";
							}
							return true;
						}
					}
				}
			}
			else
			{
				// Otherwise the arguments are listed directly. When typeParameters is generic and
				// its first type argument, as taken by _g142, is System.Collections.Generic.List,
				// each argument is converted recursively with the inner list type, so nested
				// asList calls become nested initializers.
				if ((App._g18 && Copyright_LorriVik_g2516._g2518(typeParameters, '<')) || (App._g20 && Copyright_LorriVik_g2516._g2520(typeParameters, "(Of ")))
				{
					string oldTypeParam = Copyright_LorriVik_g136._g142(typeParameters,0);
					if ((App._g18 && Copyright_LorriVik_g2516._g2520(oldTypeParam, "System.Collections.Generic.List<")) || (App._g20 && Copyright_LorriVik_g2516._g2520(oldTypeParam, "Of System.Collections.Generic.List(Of ")))
					{
						if (App._g20)
						{
							// Under _g20 the leading "Of " is cut so _g2760 sees the plain List
							// type.
							oldTypeParam = oldTypeParam.Substring("Of ".Length);
						}
						string innerListType;
						string innerTypeParameters;
						string innerSuffix;
						_g2719._g2760(oldTypeParam, out innerListType, out innerTypeParameters, out innerSuffix);
						var argsArray = _g2548._g2592(parameters, ',', false);
						string argsList = "";
						for (int x = 0; x < argsArray.Length; x++)
						{
							if (x > 0)
							{
								argsList += ", ";
							}
							string arg = argsArray[x].Trim();
							Copyright_LorriVik_g1981(ref arg, innerListType, innerTypeParameters);
							argsList += arg;
						}
						parameters = argsList;
					}
				}

				// Example: with App._g18, parameters "1, 2, 3", collectionType
				// System.Collections.Generic.IList and typeParameters "<int>", expression becomes
				// App._g63 + " System.Collections.Generic.List<int> {1, 2, 3}".
				if (App._g18)
				{
					expression = App._g63 + " " + replacementList + typeParameters + " {" + parameters + "}";
				}
				else if (App._g20)
				{
					expression = App._g63 + " " + replacementList + typeParameters + " From {" + parameters + "}";
				}
				return true;
			}
		}
	}
	return false;
	}

	/// <summary>
	/// Builds dictionary-initializer text for dictionaryType and typeParameters from a
	/// Map.ofEntries or Map.of expression, trying ofEntries first. It returns true when expression
	/// was replaced.
	/// </summary>
	public static bool _g1982(ref string expression, string dictionaryType, string typeParameters)
	{
	expression = _g2548._g2590(expression, "java.util.Map.ofEntries", "Map.ofEntries", true, true);
	expression = _g2548._g2590(expression, "java.util.Map.entry", "Map.entry", true, true);

	string constVals = "";
	if (Copyright_LorriVik_g2516._g2520(expression, "Map.ofEntries(") || Copyright_LorriVik_g2516._g2520(expression, "ofEntries("))
	{
		constVals = expression;
	}
	else if (Copyright_LorriVik_g2516._g2520(expression, App._g63 + " ") && Copyright_LorriVik_g2516._g2519(expression, ')'))
	{
		int index = Copyright_LorriVik_g136._g149(expression, expression.Length - 1);
		if (index > -1)
		{
			if (_g2548.Copyright_LorriVik_g2571(expression, index + 1, "Map.ofEntries(", true, true, true) || _g2548.Copyright_LorriVik_g2571(expression, index + 1, "ofEntries(", true, true, true))
			{
				constVals = Copyright_LorriVik_g136._g142(expression, index, expression.Length - 1);
			}
		}
	}

	if (constVals.Length > 0)
	{
		int indexOfOpenParen = constVals.IndexOf('(');
		int endParamsIndex = Copyright_LorriVik_g136._g144(constVals, indexOfOpenParen);
		if (endParamsIndex > -1)
		{
			string parameters = Copyright_LorriVik_g136._g142(constVals, indexOfOpenParen, endParamsIndex);

			// An empty argument list falls through to the Map.of handling below.
			if (parameters.Length > 0)
			{
				var braceEntries = _g2548._g2592(parameters, ',', false);
				var entries = "";

				for (int x = 0; x < braceEntries.Length; x++)
				{
					var entry = braceEntries[x].Trim();
					// Every argument must be a Map.entry or entry call with exactly two arguments.
					// Any other argument, or an unclosed parenthesis, returns false for the whole
					// expression without trying Map.of.
					if (Copyright_LorriVik_g2516._g2520(entry, "Map.entry(") || Copyright_LorriVik_g2516._g2520(entry, "entry("))
					{
						int index = entry.IndexOf('(');
						int endIndex = Copyright_LorriVik_g136._g144(entry, index);
						if (endIndex == -1)
						{
							return false;
						}
						string parametersInEntry = Copyright_LorriVik_g136._g142(entry, index, endIndex);
						if (parametersInEntry.Length == 0 || _g2548._g2592(parametersInEntry, ',', false).Length != 2)
						{
							return false;
						}
						if (x > 0)
						{
							entries += ", ";
						}
						// Each entry becomes a braced pair, and the pairs are joined with ", ":
						// Map.entry("a", 1) gives {"a", 1}.
						entries += @"{" + parametersInEntry + @"}";
					}
					else
					{
						return false;
					}
				}

				string keyValuePairReplacementType;
				// An IDictionary target is built as System.Collections.Generic.Dictionary; any
				// other type is used as given.
				if (dictionaryType == "System.Collections.Generic.IDictionary")
				{
					keyValuePairReplacementType = "System.Collections.Generic.Dictionary";
				}
				else
				{
					keyValuePairReplacementType = dictionaryType;
				}

				if (App._g18)
				{
					expression = App._g63 + " " + keyValuePairReplacementType + typeParameters + " { " + entries + " }";
				}
				else if (App._g20)
				{
					expression = App._g63 + " " + keyValuePairReplacementType + typeParameters + " From { " + entries + " }";
				}
				return true;
			}
		}
	}

	// The Map.of spellings are normalised only here, after the ofEntries attempt, with '@' escapes
	// removed under _g20.
	if (App._g18)
	{
		expression = _g2548._g2590(expression, "java.util.Map.of", "Map.of", true, true);
	}
	else if (App._g20)
	{
		expression = _g2548._g2590(expression, "java.util.Map.@of", "Map.of", true, true);
		expression = _g2548._g2590(expression, "Map.@of", "Map.of", true, true);
		expression = _g2548._g2590(expression, "@of", "of", true, true);
	}

	// Resetting constVals keeps an ofEntries match that fell through from being reused here.
	constVals = "";
	if (Copyright_LorriVik_g2516._g2520(expression, "Map.of(") || Copyright_LorriVik_g2516._g2520(expression, "of("))
	{
		constVals = expression;
	}
	else if (Copyright_LorriVik_g2516._g2520(expression, App._g63 + " ") && Copyright_LorriVik_g2516._g2519(expression, ')'))
	{
		int index = Copyright_LorriVik_g136._g149(expression, expression.Length - 1);
		if (index > -1)
		{
			if (_g2548.Copyright_LorriVik_g2571(expression, index + 1, "Map.of(", true, true, true) || _g2548.Copyright_LorriVik_g2571(expression, index + 1, "of(", true, true, true))
			{
				constVals = Copyright_LorriVik_g136._g142(expression, index, expression.Length - 1);
			}
		}
	}

	if (constVals.Length > 0)
	{
		int indexOfOpenParen = constVals.IndexOf('(');
		int endParamsIndex = Copyright_LorriVik_g136._g144(constVals, indexOfOpenParen);
		if (endParamsIndex > -1)
		{
			string parameters = Copyright_LorriVik_g136._g142(constVals, indexOfOpenParen, endParamsIndex);

			if (parameters.Length > 0)
			{
				var entries = _g2548._g2592(parameters, ',', false);
				// Map.of alternates keys and values, so an odd count can't be paired and returns
				// false.
				if (entries.Length % 2 != 0)
				{
					return false;
				}

				var keyValuePairs = "";

				// Arguments are taken two at a time: Map.of("a", 1, "b", 2) yields {"a", 1}, {"b",
				// 2}.
				for (int x = 0; x < entries.Length; x+=2)
				{
					var part1 = entries[x].Trim();
					var part2 = entries[x + 1].Trim();
					if (x > 0)
					{
						keyValuePairs += ", ";
					}
					keyValuePairs += @"{" + part1 + @", " + part2 + @"}";
				}

				if (App._g18)
				{
					// As with ofEntries, IDictionary becomes Dictionary, and _g20 output puts From
					// before the braces.
					expression = App._g63 + " " + (dictionaryType == "System.Collections.Generic.IDictionary" ? "System.Collections.Generic.Dictionary" : dictionaryType) + typeParameters + " { " + keyValuePairs + " }";
				}
				else if (App._g20)
				{
					expression = App._g63 + " " + (dictionaryType == "System.Collections.Generic.IDictionary" ? "System.Collections.Generic.Dictionary" : dictionaryType) + typeParameters + " From { " + keyValuePairs + " }";
				}
				return true;
			}
		}
	}

	// False also covers an empty Map.of() argument list and an unclosed parenthesis.
	return false;
	}
}
