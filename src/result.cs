/*
 * Rewrites one line of Java source text in place, turning Java library calls on a named variable
 * into .NET forms for date/calendar values, exceptions, strings, and linked-list-style
 * collections. Each public converter receives the line by ref plus the variable's name and its
 * start and end offsets. It inspects the text that begins at the variable's end offset and splices
 * replacement text over the matched span. Most branches return after the first match, so the order
 * of checks decides which rewrite wins. App._g13 selects C#-style output (brackets, '!'), and
 * App._g15 selects a form using 'Not', parenthesized indexing and no trailing semicolons.
 */
using System;
using System.Linq;

internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Converts calls on a date or calendar variable. A bare '.getTime()' is dropped outright. Any
    /// other member requires a '.' right after the variable, and memberIndex is set to that
    /// member's dot. Then at most one conversion runs: to ticks, comparison, assignment,
    /// arithmetic, field read or field set. Lines with no '.' after the variable, and members that
    /// no branch recognizes, come back unchanged.
    /// </summary>
    public static void _g1989(ref string line, string variableName, ref int variableStartIndex, ref int variableEndIndex)
    {

        // The length guard keeps the lookup from starting past the end of the line. For example,
        // "d.getTime() > x" becomes "d > x", so the variable itself stands for the time value.
        if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".getTime()", false, true, true)) // handles DateTime getTime
        {
            line = line.Remove(variableEndIndex, ".getTime()".Length);
            return;
        }

        int memberIndex;
        // Without a dot right after the variable there is no member call to convert, so the method
        // leaves the line as it is.
        if (variableEndIndex < line.Length && line[variableEndIndex] == '.')
        {
            // '.Value' is inserted only when the option flag is set and the member is not already
            // '.Value'. It is also skipped for the set-family members, because those branches
            // replace the member with " = ..." and need the bare variable on the left of the
            // assignment.
            if (Options._g2038._g2070 && ! _g2525._g2549(line, variableEndIndex, ".Value", false, false, true) && ! _g2525._g2549(line, variableEndIndex, ".set", false, false, true) && ! _g2525._g2549(line, variableEndIndex, ".setTime", false, false, true) && ! _g2525._g2549(line, variableEndIndex, ".setTimeInMillis", false, false, true))
            {
                line = line.Insert(variableEndIndex, ".Value");
                // Worked example: for "d.getYear" with variableEndIndex 1, the insert gives
                // "d.Value.getYear". memberIndex becomes 1 + 6 = 7, the dot before getYear, so
                // later checks look past the inserted text.
                memberIndex = variableEndIndex + ".Value".Length;
            }
            else
            {
                memberIndex = variableEndIndex;
            }
        }
        else
            return;

        // If this rewrite succeeds, none of the comparison or field branches below are tried.
        if (MethodCallConverter._g2250(ref line, memberIndex, "getTimeInMillis()", "Ticks"))
            return;

        // Every span replaced below runs from memberIndex through the closing ')', so its length
        // is 1 + close - memberIndex. For "a.after(b)", memberIndex is 1 and close is 9, giving
        // length 9. ".after(b)" becomes " > b", so the line reads "a > b".
        if (_g2525._g2549(line, memberIndex, ".after(", false, true, true)) // handles DateTime after
        {
            int methodCallOpenParenIndex = line.IndexOf('(', memberIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
            // A result of -1 means no closing parenthesis was found; the line is then left
            // untouched rather than spliced with a bad length.
            if (methodCallCloseParenIndex > -1)
            {
                string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                line = _g2525.Copyright_LorriVik_g2566(line, memberIndex, 1 + methodCallCloseParenIndex - memberIndex, " > " + argument);
            }
        }
        else if (_g2525._g2549(line, memberIndex, ".before(", false, true, true)) // handles DateTime before
        {
            int methodCallOpenParenIndex = line.IndexOf('(', memberIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
            if (methodCallCloseParenIndex > -1)
            {
                string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                line = _g2525.Copyright_LorriVik_g2566(line, memberIndex, 1 + methodCallCloseParenIndex - memberIndex, " < " + argument);
            }
        }
        else if (_g2525._g2549(line, memberIndex, ".setTime(", false, true, true)) // handles DateTime setTime
        {
            int methodCallOpenParenIndex = line.IndexOf('(', memberIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
            if (methodCallCloseParenIndex > -1)
            {
                string argumentText = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                // Only a single, non-empty argument is converted. Just ".setTime" is replaced, and
                // the original parenthesized argument stays in place, so "d.setTime(x)" becomes "d
                // = new DateTime(x)".
                if (argumentText.Length > 0 && _g2525._g2570(argumentText, ',', false).Length == 1)
                {
                    line = _g2525.Copyright_LorriVik_g2566(line, memberIndex, ".setTime".Length, " = new DateTime");
                }
            }
        }
        else if (_g2525._g2549(line, memberIndex, ".setTimeInMillis(System.currentTimeMillis())", false, true, true)) // handles GregorianCalendar setTimeInMillis(System.currentTimeMillis())
        {
            // The search finds "())", the empty call parentheses followed by the outer ')'. Adding
            // 2 lands on that outer ')', so the whole call from memberIndex through it is
            // replaced, giving "c = DateTime.Now".
            int endParenIndex = _g2493._g2502(line, "())", memberIndex) + 2;
            line = _g2525.Copyright_LorriVik_g2566(line, memberIndex, 1 + endParenIndex - memberIndex, " = DateTime.Now");
        }
        else if (_g2525._g2549(line, 0, variableName + ".add(", true, false, true)) // handles GregorianCalendar add
        {
            int methodCallOpenParenIndex = line.IndexOf('(', memberIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
            if (methodCallCloseParenIndex > -1)
            {
                string argumentText = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                if (argumentText.Length > 0)
                {
                    string[] methods = _g2525._g2570(argumentText, ',', false);

                    // Only the two-argument form (field, amount) is handled; any other argument
                    // count leaves the line unchanged.
                    if (methods.Length == 2)
                    {
                        string dateTimeMethodName = "";

                        string fieldNumberText = methods[0].Trim();

                        // Each target field is accepted as a fully qualified constant, a short
                        // 'Calendar.' constant, or the integer literal listed beside it. DATE,
                        // DAY_OF_MONTH and DAY_OF_YEAR all map to AddDays. Any other text leaves
                        // dateTimeMethodName empty, so no rewrite happens.
                        switch (fieldNumberText)
                        {
                            case "java.util.Calendar.YEAR":
                            case "Calendar.YEAR":
                            case "1":
                                dateTimeMethodName = "AddYears";
                                break;
                            case "java.util.Calendar.MONTH":
                            case "Calendar.MONTH":
                            case "2":
                                dateTimeMethodName = "AddMonths";
                                break;
                            case "java.util.Calendar.DATE":
                            case "Calendar.DATE":
                            case "java.util.Calendar.DAY_OF_MONTH":
                            case "Calendar.DAY_OF_MONTH":
                            case "5":
                            case "java.util.Calendar.DAY_OF_YEAR":
                            case "Calendar.DAY_OF_YEAR":
                            case "6":
                                dateTimeMethodName = "AddDays";
                                break;
                            case "java.util.Calendar.HOUR_OF_DAY":
                            case "Calendar.HOUR_OF_DAY":
                            case "11":
                                dateTimeMethodName = "AddHours";
                                break;
                            case "java.util.Calendar.MINUTE":
                            case "Calendar.MINUTE":
                            case "12":
                                dateTimeMethodName = "AddMinutes";
                                break;
                            case "java.util.Calendar.SECOND":
                            case "Calendar.SECOND":
                            case "13":
                                dateTimeMethodName = "AddSeconds";
                                break;
                            case "java.util.Calendar.MILLISECOND":
                            case "Calendar.MILLISECOND":
                            case "14":
                                dateTimeMethodName = "AddMilliseconds";
                                break;
                        }

                        if (dateTimeMethodName.Length > 0)
                        {
                            // .NET DateTime Add methods return a new value rather than changing
                            // the receiver, so the call becomes an assignment back to the
                            // variable. "c.add(Calendar.MONTH, 3)" becomes "c = c.AddMonths(3)",
                            // with the amount trimmed.
                            line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, variableName + " = " + variableName + "." + dateTimeMethodName + "(" + methods[1].Trim() + ")");
                        }
                    }
                }
            }
        }
        else if (_g2525._g2549(line, memberIndex, ".get(", false, true, true)) // handles GregorianCalendar get
        {
            int methodCallOpenParenIndex = line.IndexOf('(', memberIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
            if (methodCallCloseParenIndex > -1)
            {
                string fieldName = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                // A field read takes exactly one non-empty argument; a comma-separated list is
                // left as it is.
                if (fieldName.Length > 0 && _g2525._g2570(fieldName, ',', false).Length == 1)
                {
                    string dateTimeMethodName = "";

                    // DAY_OF_WEEK (or 7) and DAY_OF_YEAR (or 6) map to separate properties. DATE
                    // and DAY_OF_MONTH (or 5) both map to Day. Unlike the add branch, the argument
                    // text is compared without an explicit Trim.
                    switch (fieldName)
                    {
                        case "java.util.Calendar.YEAR":
                        case "Calendar.YEAR":
                        case "1":
                            dateTimeMethodName = "Year";
                            break;
                        case "java.util.Calendar.MONTH":
                        case "Calendar.MONTH":
                        case "2":
                            dateTimeMethodName = "Month";
                            break;
                        case "java.util.Calendar.DAY_OF_WEEK":
                        case "Calendar.DAY_OF_WEEK":
                        case "7":
                            dateTimeMethodName = "DayOfWeek";
                            break;
                        case "java.util.Calendar.DAY_OF_YEAR":
                        case "Calendar.DAY_OF_YEAR":
                        case "6":
                            dateTimeMethodName = "DayOfYear";
                            break;
                        case "java.util.Calendar.DATE":
                        case "Calendar.DATE":
                        case "java.util.Calendar.DAY_OF_MONTH":
                        case "Calendar.DAY_OF_MONTH":
                        case "5":
                            dateTimeMethodName = "Day";
                            break;
                        case "java.util.Calendar.HOUR_OF_DAY":
                        case "Calendar.HOUR_OF_DAY":
                        case "11":
                            dateTimeMethodName = "Hour";
                            break;
                        case "java.util.Calendar.MINUTE":
                        case "Calendar.MINUTE":
                        case "12":
                            dateTimeMethodName = "Minute";
                            break;
                        case "java.util.Calendar.SECOND":
                        case "Calendar.SECOND":
                        case "13":
                            dateTimeMethodName = "Second";
                            break;
                        case "java.util.Calendar.MILLISECOND":
                        case "Calendar.MILLISECOND":
                        case "14":
                            dateTimeMethodName = "Millisecond";
                            break;
                    }

                    if (dateTimeMethodName.Length > 0)
                    {
                        // The whole call becomes a property access: "c.get(Calendar.YEAR)" becomes
                        // "c.Year".
                        line = _g2525.Copyright_LorriVik_g2566(line, memberIndex, 1 + methodCallCloseParenIndex - memberIndex, "." + dateTimeMethodName);
                    }
                }
            }
        }
        else if (_g2525._g2549(line, memberIndex, ".set(", false, true, true)) // handles GregorianCalendar set
        {
            int methodCallOpenParenIndex = line.IndexOf('(', memberIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
            if (methodCallCloseParenIndex > -1)
            {
                string argumentText = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                if (argumentText.Length > 0)
                {
                    string[] args = _g2525._g2570(argumentText, ',', false);

                    // Only 3, 5 or 6 arguments are turned into a constructor call. Other counts,
                    // such as a two-argument field set, are left unchanged.
                    if (args.Length == 3 || args.Length == 5 || args.Length == 6)
                    {
                        if (args.Length == 5)
                        {
                            // With five values (year, month, day, hour, minute), a zero seconds
                            // value is appended. This gives the six-value form used by the
                            // six-argument case.
                            argumentText += ", 0"; // add seconds = 0
                        }
                        // The call is replaced by an assignment. The value returned by
                        // _g2082._g2119 is placed before " DateTime(", so "c.set(y, m, d)" becomes
                        // "c = <that value> DateTime(y, m, d)".
                        line = _g2525.Copyright_LorriVik_g2566(line, memberIndex, 1 + methodCallCloseParenIndex - memberIndex, " = " + _g2082._g2119 + " DateTime(" + argumentText + ")");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts exception members. getMessage and getCause become Message and InnerException, and a
    /// whole-statement printStackTrace becomes two console writes.
    /// </summary>
    public static void _g1990(ref string line, string variableName, ref int variableStartIndex, ref int variableEndIndex)
    {
        // check for getMessage BEFORE getCause, since this may contain getMessage of getCause
        if (MethodCallConverter._g2250(ref line, variableEndIndex, "getMessage()", "Message"))
            return;

        // The result is not checked because the line may now read "e.InnerException.getMessage()"
        // or "e.InnerException.getCause()". The next two checks rewrite that second link, so
        // "e.getCause().getMessage()" ends as "e.InnerException.Message".
        MethodCallConverter._g2250(ref line, variableEndIndex, "getCause()", "InnerException");

        if (MethodCallConverter._g2250(ref line, variableEndIndex, "InnerException.getMessage()", "InnerException.Message"))
            return;

        if (MethodCallConverter._g2250(ref line, variableEndIndex, "InnerException.getCause()", "InnerException.InnerException"))
            return;

        // This only fires when the trimmed line, minus trailing semicolons, is exactly the
        // printStackTrace call, so calls inside larger expressions are not expanded.
        if (line.Trim().TrimEnd(new char[]{';'}) == variableName + ".printStackTrace()")
        {
            string precedingWhiteSpace = _g2525._g2543(line);

            // The statement becomes two lines joined by "\r\n". The first writes ToString(), the
            // second writes the StackTrace property, and each is prefixed by the whitespace
            // returned from _g2543. Semicolons are omitted when App._g15 is set.
            line = precedingWhiteSpace + "System.Console.WriteLine(" + variableName + ".ToString())" + (App._g15 ? "" : ";") + "\r\n" + precedingWhiteSpace + "System.Console.Write(" + variableName + ".StackTrace)" + (App._g15 ? "" : ";");
            // The line was rebuilt, so the variable's offsets are found again from the start. This
            // lets the caller keep working with positions that match the new text.
            variableStartIndex = _g2525._g2572(line, variableName, 0, true);
            variableEndIndex = variableStartIndex + variableName.Length;
        }
    }

    /// <summary>
    /// Converts calls and operators on a string variable. The first chain only runs when text
    /// follows the variable, and almost every branch in it returns. A second chain then handles
    /// length, insert, contains, replace, charAt, isEmpty and split. That second chain also runs
    /// when no text follows the variable, and when a first-chain branch matched but did not return.
    /// </summary>
    public static void Copyright_LorriVik_g1991(ref string line, string variableName, ref int variableStartIndex, ref int variableEndIndex)
    {
        if (variableEndIndex < line.Length)
        {
            // Reference comparison is kept explicit. Worked example: for "s == t", equalsSignIndex
            // is 2 and the operand is "t". Searching from 4 finds 't' at 5, so valueEndIndex is 6.
            // The span 0..6 becomes "string.ReferenceEquals(s, t)".
            if (_g2525._g2549(line, variableEndIndex, "==", true, true, true))
            {
                int equalsSignIndex = line.IndexOf('=', variableEndIndex);
                string valueToCompareTo = _g2695.Copyright_LorriVik_g2761(line, equalsSignIndex + 1, OperandOptions.None).Trim();

                if (valueToCompareTo.Length > 0)
                {
                    int valueEndIndex = _g2493._g2502(line, valueToCompareTo, equalsSignIndex + 2) + valueToCompareTo.Length;
                    if (App._g13)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, valueEndIndex - variableStartIndex, "string.ReferenceEquals(" + variableName + ", " + valueToCompareTo + ")");
                    }
                    else if (App._g15)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, valueEndIndex - variableStartIndex, "String.ReferenceEquals(" + variableName + ", " + valueToCompareTo + ")");
                    }
                }
                // The method returns even when neither output flag is set or no operand was found.
                // A '==' after a string therefore never reaches the method-call conversions.
                return;
            }
            else if (_g2525._g2549(line, variableEndIndex, "!=", true, true, true))
            {
                // Same steps as '==' with '!' as the anchor. The search for the operand's end
                // starts two characters past '!', so it skips the "!=".
                int exclamationSignIndex = line.IndexOf('!', variableEndIndex);
                string valueToNotCompareTo = _g2695.Copyright_LorriVik_g2761(line, exclamationSignIndex + 1, OperandOptions.None).Trim();

                if (valueToNotCompareTo.Length > 0)
                {
                    int valueEndIndex = _g2493._g2502(line, valueToNotCompareTo, exclamationSignIndex + 2) + valueToNotCompareTo.Length;
                    if (App._g13)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, valueEndIndex - variableStartIndex, "!string.ReferenceEquals(" + variableName + ", " + valueToNotCompareTo + ")");
                    }
                    else if (App._g15)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, valueEndIndex - variableStartIndex, "Not String.ReferenceEquals(" + variableName + ", " + valueToNotCompareTo + ")");
                    }
                }
                return;
            }
            else if (MethodCallConverter._g2250(ref line, variableEndIndex, "toUpperCase(java.util.Locale.ROOT)", "ToUpperInvariant()"))
            {
                return;
            }
            else if (MethodCallConverter._g2250(ref line, variableEndIndex, "toUpperCase(Locale.ROOT)", "ToUpperInvariant()"))
            {
                return;
            }
            else if (MethodCallConverter._g2250(ref line, variableEndIndex, "toLowerCase(java.util.Locale.ROOT)", "ToLowerInvariant()"))
            {
                return;
            }
            else if (MethodCallConverter._g2250(ref line, variableEndIndex, "toLowerCase(Locale.ROOT)", "ToLowerInvariant()"))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "endsWith", "EndsWith", 1))
            {
                _g1992(ref line, variableEndIndex, "endsWith");
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "startsWith", "StartsWith", 1))
            {
                _g1992(ref line, variableEndIndex, "startsWith");
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "indexOf", "IndexOf", 1) || MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "indexOf", "IndexOf", 2))
            {
                _g1992(ref line, variableEndIndex, "indexOf");
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "lastIndexOf", "LastIndexOf", 1) || MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "lastIndexOf", "LastIndexOf", 2))
            {
                _g1992(ref line, variableEndIndex, "lastIndexOf");
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "toCharArray", "ToCharArray", 0))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "toLowerCase", "ToLower", 0))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "toLowerCase", "ToLower", 1))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "toUpperCase", "ToUpper", 0))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "toUpperCase", "ToUpper", 1))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "trim", "Trim", 0))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "strip", "Trim", 0))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "stripLeading", "TrimStart", 0))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "stripTrailing", "TrimEnd", 0))
            {
                return;
            }
            else if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".isBlank()", false, true, true))
            {
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".isBlank()".Length, ".Trim().Length == 0");
                _g354._g383(ref line, ref variableStartIndex, ref variableEndIndex);
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "substring", "Substring", 1))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "substring", "Substring", 2))
            {
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "startsWith", "StartsWith", 2) || MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "getBytes", "GetBytes", 0))
            {
                _g3617._g3625(HelperClass.StringHelper);
                return;
            }
            else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "getBytes", "GetBytes", 1))
            {
                int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
                int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
                if (methodCallCloseParenIndex > -1)
                {
                    string argumentText = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                    string newArgumentText = _g1948(argumentText);
                    line = _g2525.Copyright_LorriVik_g2566(line, methodCallOpenParenIndex + 1, methodCallCloseParenIndex - methodCallOpenParenIndex - 1, newArgumentText);
                    _g3617._g3625(HelperClass.StringHelper);
                    return;
                }
            }
            else if (_g2525._g2549(line, variableEndIndex, ".compareTo(", false, false, true))
            {
                int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
                int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
                if (methodCallCloseParenIndex > -1)
                {
                    string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                    if (_g2525._g2570(argument, ',', false).Length == 1)
                    {
                        if (App._g15)
                        {
                            line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, "String.CompareOrdinal(" + variableName + ", " + argument + ")");
                        }
                        else
                        {
                            line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, "string.CompareOrdinal(" + variableName + ", " + argument + ")");
                        }
                    }
                }
                return;
            }
            else if (_g2525._g2549(line, variableEndIndex, ".codePointAt(", false, true, true))
            {
                int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
                int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
                if (methodCallCloseParenIndex > -1)
                {
                    string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                    line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, "char.ConvertToUtf32(" + variableName + ", " + argument + ")");
                }
                return;
            }
            else if (_g2525._g2549(line, variableEndIndex, ".getChars(", false, true, true))
            {
                int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
                int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);

                if (methodCallCloseParenIndex > -1)
                {
                    string argumentText = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                    string[] args = _g2525._g2570(argumentText, ',', false);

                    if (args.Length == 4)
                    {
                        string firstIndex = args[0].Trim();
                        string secondIndex = args[1].Trim();
                        string count;
                        PrimitiveType firstIndexType;
                        PrimitiveType secondIndexType;

                        // When both source indexes are int literals, the count is folded:
                        // "getChars(2, 5, buf, 0)" gives ".CopyTo(2, buf, 0, 3)". Otherwise the
                        // count stays an expression, such as "b - a".
                        if (_g2270._g2274(firstIndex, out firstIndexType) && firstIndexType == PrimitiveType.Int && _g2270._g2274(secondIndex, out secondIndexType) && secondIndexType == PrimitiveType.Int)
                        {
                            count = (_g2270._g2297(secondIndex) - _g2270._g2297(firstIndex)).ToString();
                        }
                        else
                        {
                            count = secondIndex + " - " + firstIndex;
                        }

                        string targetArray = args[2].Trim();
                        string targetIndex = args[3].Trim();

                        string arguments = firstIndex + ", " + targetArray + ", " + targetIndex + ", " + count;

                        // Only the member part from the dot onward is replaced, so the variable
                        // name before it stays as written.
                        line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, 1 + methodCallCloseParenIndex - variableEndIndex, ".CopyTo(" + arguments + ")");
                        return;
                    }
                }
            }
            else if (_g2525._g2549(line, variableEndIndex, ".concat(", false, true, true))
            {
                int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
                int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
                if (methodCallCloseParenIndex > -1)
                {
                    string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                    if (_g2525._g2570(argument, ',', false).Length == 1)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, "(" + variableName + " + " + argument + ")");
                    }
                }
                return;
            }
            else if (_g2525._g2549(line, variableEndIndex, ".equalsIgnoreCase(", false, true, true))
            {
                int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
                int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
                if (methodCallCloseParenIndex > -1)
                {
                    string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                    if (_g2525._g2570(argument, ',', false).Length == 1)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, variableName + ".Equals(" + argument + ", System.StringComparison.OrdinalIgnoreCase)");
                    }
                }
                return;
            }
            else if (_g2525._g2549(line, variableEndIndex, ".compareToIgnoreCase(", false, true, true))
            {
                int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
                int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
                if (methodCallCloseParenIndex > -1)
                {
                    string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                    if (_g2525._g2570(argument, ',', false).Length == 1)
                    {
                        if (App._g15)
                        {
                            line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, "String.Compare(" + variableName + ", " + argument + ", System.StringComparison.OrdinalIgnoreCase)");
                        }
                        else
                        {
                            line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, "string.Compare(" + variableName + ", " + argument + ", System.StringComparison.OrdinalIgnoreCase)");
                        }
                    }
                }
                return;
            }
        }

        // The second chain is reached when no text follows the variable, or when a first-chain
        // branch matched without returning. Some of its branches do not return, but the method
        // ends after the chain anyway.
        if (MethodCallConverter._g2250(ref line, variableEndIndex, "length()", "Length"))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "insert", "Insert"))
        {
            _g2004(ref line, "java.lang.String", ref variableStartIndex, variableEndIndex);
        }
        else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "contains", "Contains", 1))
        {
            return;
        }
        else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "replace", "Replace", 2))
        {
            _g2004(ref line, "java.lang.String", ref variableStartIndex, variableEndIndex);
        }
        else if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".replaceAll(", false, true, true))
        {
            _g2004(ref line, "java.lang.String", ref variableStartIndex, variableEndIndex);
        }
        else if (App._g15 && MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "charAt", "Chars", 1))
        {
            return;
        }
        else if (!App._g15 && App._g13 && MethodCallConverter._g2263(ref line, variableName, variableStartIndex, "charAt"))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "isEmpty()", "Length == 0"))
        {
            _g354._g383(ref line, ref variableStartIndex, ref variableEndIndex);
        }
        else if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".split(", false, true, true))
        {
            int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);

            if (methodCallCloseParenIndex == -1)
            {
                return;
            }

            string argumentText = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
            string[] args = _g2525._g2570(argumentText, ',', false);
            bool removeEmptyEntries = false;
            bool entryCountSpecified = false;

            // This follows Java's split limit rules. With no limit, or a limit of 0, trailing
            // empty strings are dropped, so removeEmptyEntries is set. A limit whose text starts
            // with '-' keeps all entries. Any other limit matches neither flag and is left
            // unconverted.
            if (args.Length == 1)
            {
                removeEmptyEntries = true;
            }
            else if (args.Length == 2)
            {
                if (args[1].Trim() == "0")
                {
                    removeEmptyEntries = true;
                }
                else if (_g2525._g2549(args[1], 0, '-', true))
                {
                    entryCountSpecified = true;
                }
            }

            if (removeEmptyEntries || entryCountSpecified)
            {
                string regexPattern = args[0].Trim();

                string removeEmptyEntriesText;

                // The boolean is written as "True"/"False" under App._g15 and lowercased to
                // "true"/"false" otherwise. For example, "s.split(",", -1)" becomes "s.Split(",",
                // false)".
                if (App._g15)
                {
                    removeEmptyEntriesText = removeEmptyEntries.ToString();
                }
                else
                {
                    removeEmptyEntriesText = removeEmptyEntries.ToString().ToLower();
                }

                line = _g2525.Copyright_LorriVik_g2566(line, variableStartIndex, 1 + methodCallCloseParenIndex - variableStartIndex, variableName + ".Split(" + regexPattern + ", " + removeEmptyEntriesText + ")");
                // The variable's offsets are found again from its old start, because the rewritten
                // call changed the line's length after it.
                variableStartIndex = _g2525._g2572(line, variableName, variableStartIndex, true);
                variableEndIndex = variableStartIndex + variableName.Length;

                _g3617._g3625(HelperClass.StringHelper);

            }
        }
    }

    /// <summary>
    /// If the option flag is set, this appends ", System.StringComparison.Ordinal" just before the
    /// closing parenthesis of the call found after memberIndex. "s.EndsWith(t)" becomes
    /// "s.EndsWith(t, System.StringComparison.Ordinal)". Empty argument lists are skipped.
    /// </summary>
    private static void _g1992(ref string line, int memberIndex, string javaMethodName)
    {
        if (Options._g2038._g2054)
        {
            int methodCallOpenParenIndex = line.IndexOf('(', memberIndex);

            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);

            if (methodCallCloseParenIndex > -1)
            {
                string argumentText = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);

                if (argumentText.Length > 0)
                {
                    string[] args = _g2525._g2570(argumentText, ',', false);
                    if (args.Length > 0)
                    {
                        bool argIsString = true;
                        // For indexOf and lastIndexOf, the comparison argument is added only when
                        // the trimmed first argument is classified as PrimitiveType.String.
                        // startsWith and endsWith always get it.
                        if (javaMethodName == "indexOf" || javaMethodName == "lastIndexOf")
                        {
                            if (Copyright_LorriVik_g2951.Copyright_LorriVik_g3031(args[0].Trim()) != PrimitiveType.String)
                            {
                                argIsString = false;
                            }
                        }

                        if (argIsString)
                        {
                            line = line.Insert(methodCallCloseParenIndex, ", System.StringComparison.Ordinal");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// _g2003 gets the first try. Only if it reports no conversion is a 'remove' call renamed to
    /// 'Remove'.
    /// </summary>
    public static void _g1993(ref string line, string variableName, ref int variableStartIndex, ref int variableEndIndex)
    {
        if (_g2003(ref line, variableName, ref variableStartIndex, ref variableEndIndex))
            return;

        MethodCallConverter._g2250(ref line, variableEndIndex, "remove", "Remove");
    }

    /// <summary>
    /// Converts calls on a queue, stack or deque variable to linked-list members. The order of
    /// checks matters. Zero-argument remove() is tried before the one-argument remove(x) branch,
    /// which only records a conversion note. An add call does not return, so _g2002 and then _g2003
    /// still run. _g2002 receives variableType, and a true result from it skips _g2003.
    /// </summary>
    public static void _g1994(ref string line, string variableName, ref int variableStartIndex, ref int variableEndIndex, string variableType)
    {
        if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".get(", false, true, true))
        {
            int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
            int methodCallCloseParenIndex = _g153.Copyright_LorriVik_g161(line, methodCallOpenParenIndex);
            if (methodCallCloseParenIndex > -1)
            {
                string argument = _g153._g159(line, methodCallOpenParenIndex, methodCallCloseParenIndex);
                // Positional get needs a non-empty index. _g504._g514() is called before the
                // rewrite. "q.get(i)" becomes "q.ToList()[i]", or "q.ToList()(i)" under App._g15.
                if (argument.Length > 0)
                {
                    _g504._g514();
                    if (App._g13)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, 1 + methodCallCloseParenIndex - variableEndIndex, ".ToList()[" + argument + "]");
                    }
                    else if (App._g15)
                    {
                        line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, 1 + methodCallCloseParenIndex - variableEndIndex, ".ToList()(" + argument + ")");
                    }
                }
            }
            // The method returns after any '.get(' match, even one without a closing parenthesis,
            // so the later collection checks never see it.
            return;
        }

        // Queue forms act at opposite ends: offer adds to the end, while poll, peek and element
        // act on the front. This keeps FIFO order.
        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "poll", "RemoveFirst", 0))
        {
            return;
        }
        else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "remove", "RemoveFirst", 0))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "offer(", "AddLast("))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "peek()", "First.Value"))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "element()", "First.Value"))
        {
            return;
        }
        else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "pop", "RemoveFirst", 0))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "push(", "AddFirst("))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "offerLast(", "AddLast("))
        {
            return;
        }
        else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "pollFirst", "RemoveFirst", 0))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "peekFirst()", "First.Value"))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "addFirst(", "AddFirst("))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "addLast(", "AddLast("))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "getFirst()", "First.Value"))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "getLast()", "Last.Value"))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "removeFirst(", "RemoveFirst("))
        {
            return;
        }
        else if (MethodCallConverter._g2250(ref line, variableEndIndex, "removeLast(", "RemoveLast("))
        {
            return;
        }
        else if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "descendingIterator", "GetReverse().GetEnumerator", 0))
        {
            return;
        }
        else if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".remove(", false, true, true))
        {
            ConversionNotes._g2213(ConversionIssue.NoDoNetLinkedListRemoveMethod);
            return;
        }
        else if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".add(", false, true, true))
        {
            int methodCallOpenParenIndex = line.IndexOf('(', variableEndIndex);
            string arguments = _g153._g158(line, methodCallOpenParenIndex);
            if (arguments.Length > 0)
            {
                string[] args = _g2525._g2570(arguments, ',', false);
                if (args.Length == 1)
                {
                    line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".add".Length, ".AddLast");
                }
                else if (args.Length == 2)
                {
                    ConversionNotes._g2213(ConversionIssue.NoDoNetLinkedListTwoParameterAddMethod);
                }
            }
        }

        // Only reached when no earlier branch returned. If _g2002 reports a conversion, _g2003 is
        // skipped.
        if (_g2002(ref line, variableName, variableType, ref variableStartIndex, ref variableEndIndex))
            return;

        _g2003(ref line, variableName, ref variableStartIndex, ref variableEndIndex);
    }
}
