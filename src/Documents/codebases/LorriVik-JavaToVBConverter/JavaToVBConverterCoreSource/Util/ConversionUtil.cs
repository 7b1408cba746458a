/*
 * Rewrites single lines of Java, C# or C++ source, often already part-converted, into Visual Basic
 * text: operators, casts, literals and escapes, string concatenation, ternaries, increments, array
 * creation, attributes and several statement forms. Most methods take the line by ref and walk it
 * with a search offset, re-reading positions after each edit because replacements change its
 * length; most scanning loops return early when App.CancelConversion is set. Branches follow the
 * App source-language flags and Options.Current. Some methods also edit the caller's list of
 * lines, inserting statements after lineIndex and advancing it, or overwriting lines with "ignore"
 * so they are dropped.
 */
using System.Collections.Generic;
using System.Text;

static class ConversionUtil
{
    /// <summary>
    /// FixComparativeConditionalExpressions writes this over the separator colon of each ternary
    /// that is not the leftmost in the original line, so later separator searches on that line no
    /// longer find those colons; ReplaceAll turns it back into ":" in the generated #If and #Else
    /// branch lines.
    /// </summary>
    public const string CONDITIONAL_COMPILATION_FLAG_PREFIX = "VBTargetTempConditionalFlag_";

    /// <summary>
    /// HandleConcatenationOfNullString writes this text in place of a '+' concatenation operator
    /// next to a string constant; nothing in this class turns it back into an operator.
    /// </summary>
    public const string TEMP_AMPERSAND_COMMENT = "ConverterTempAmpersand";

    /// <summary>
    /// ConvertAttribute removes this exact text, trailing space included, when the rewritten
    /// attribute line begins with it.
    /// </summary>
    public const string ATTRIBUTE_TEMP_PREFIX = "foo = New ";

    /// <summary>
    /// Target dialect flag: true after InitializeForVB6 and false after InitializeForVBNet; the
    /// field starts false, so ConvertingToVB6 reads false until InitializeForVB6 has run.
    /// </summary>
    static bool _convertingToVB6;
    public static bool ConvertingToVB6 => _convertingToVB6;

    public static void InitializeForVBNet()
    {
        _convertingToVB6 = false;
    }

    public static void InitializeForVB6()
    {
        _convertingToVB6 = true;
    }

    /// <summary>
    /// Returns true when a line ending in a call names a method that looks like a setter, one of a
    /// fixed list of mutating or output methods, or, for C#, takes arguments whose text mentions
    /// both sender and args. Names starting with "Set" or "set" pass for any source language; C#
    /// names are checked against the upper-case list and Java names against the lower-case one. C++
    /// input and others only pass through the Set prefix. Example: "list.Add(x)" from C# gives the
    /// name "Add" and returns true.
    /// </summary>
    public static bool IsPossibleEventAssignment(string line)
    {
        if (StringExt.EndsWithChar(line, ')'))
        {
            // IndexOfStartOfBracketSection walks back from the final ')' to its matching '('; -1
            // means the brackets do not balance and the line is rejected.
            int lastParenIndex = StringUtil.IndexOfStartOfBracketSection(line, line.Length - 1);
            if (lastParenIndex > -1)
            {
                // NameBefore reads the identifier that ends just before the '('; an empty result
                // means no name precedes the bracket, so there is nothing to test.
                string methodName = NameUtil.NameBefore(line, lastParenIndex - 1);
                if (methodName.Length == 0)
                    return false;

                // Both capitalisations are accepted, covering lower-camel-case setters such as
                // setName as well as SetName.
                if (StringExt.StartsWithText(methodName, "Set") || StringExt.StartsWithText(methodName, "set"))
                    return true;

                // The C# branch returns in every case, so a C# line never reaches the Java list
                // below.
                if (App.FromCSharp)
                {
                    // The argument text is matched with plain substring tests, so any argument
                    // text containing both words passes, for example longer names that merely
                    // include them.
                    string parameters = StringUtil.StringContentsInBrackets(line, lastParenIndex);
                    if (parameters.Contains("sender") && parameters.Contains("args"))
                        return true;

                    switch (methodName)
                    {
                        case "Add":
                        case "AddRange":
                        case "Clear":
                        case "CopyTo":
                        case "Insert":
                        case "InsertRange":
                        case "Sort":
                        case "RemoveAt":
                        case "Reset":
                        case "WriteLine":
                        case "Write":
                        case "Log":
                            return true;
                        default:
                            return false;
                    }
                }

                // Java names are lower-camel-case, hence the separate list; println and print
                // stand where WriteLine and Write appear for C#.
                if (App.FromJava)
                {
                    switch (methodName)
                    {
                        case "add":
                        case "addRange":
                        case "clear":
                        case "copyTo":
                        case "insert":
                        case "insertRange":
                        case "sort":
                        case "removeAt":
                        case "reset":
                        case "println":
                        case "print":
                        case "log":
                            return true;
                        default:
                            return false;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Membership test against vbStringConstants; a HashSet&lt;string&gt; built without a comparer
    /// compares case-sensitively, so a differently capitalised name is not recognised.
    /// </summary>
    public static bool IsVBStringConstant(string name)
    {
        return vbStringConstants.Contains(name);
    }

    /// <summary>
    /// Returns the Visual Basic literal used to initialise a variable of the given primitive type;
    /// the type characters D, R and F make the zero a Decimal, Double or Single, and every
    /// non-primitive or unlisted type gets Nothing.
    /// </summary>
    public static string GetDefaultValueForVariableDeclaration(PrimitiveTypesEnum type)
    {
        switch (type)
        {
            case PrimitiveTypesEnum.Boolean:
                return "False";
            case PrimitiveTypesEnum.Char:
                return "ControlChars.NullChar";
            case PrimitiveTypesEnum.Int:
            case PrimitiveTypesEnum.Long:
            case PrimitiveTypesEnum.Short:
            case PrimitiveTypesEnum.Byte:
            case PrimitiveTypesEnum.SByte:
            case PrimitiveTypesEnum.UnsignedInt:
            case PrimitiveTypesEnum.UnsignedLong:
            case PrimitiveTypesEnum.UnsignedShort:
                return "0";
            case PrimitiveTypesEnum.Decimal:
                return "0D";
            case PrimitiveTypesEnum.Double:
                return "0R";
            case PrimitiveTypesEnum.Float:
                return "0F";
            // DateTime has no zero literal, so its minimum value is used as the default.
            case PrimitiveTypesEnum.Date:
                return "System.DateTime.MinValue";
            default:
                return VBKeywords.Nothing;
        }
    }

    /// <summary>
    /// When Options.Current.UseAsNewSyntax is on, rewrites a declaration such as "Dim x As List(Of
    /// Integer) = New List(Of Integer)()" into "Dim x As New List(Of Integer)()". For each "= New"
    /// the type text after New is isolated, including any "(Of ...)" part and a nested name after
    /// it but not the constructor arguments, and the line is only rewritten when that exact type
    /// text appears after " As " just before the '='. The span from the matching As to the end of
    /// the type text is replaced, so the constructor arguments that follow are kept.
    /// </summary>
    public static void MakeNewClassAccessWork(ref string line)
    {
        if (Options.Current.UseAsNewSyntax)
        {
            int offset = -1;
            // Each pass searches from one past the previous "= New" match.
            while ((offset = MaskedStringUtil.IndexOf(line, "= New", offset + 1, false, true)) > -1)
            {
                if (App.CancelConversion)
                    return;

                // Offset just past "New": "= " is 2 characters and "New" 3, so for "x = New Foo"
                // with offset on '=' the name search starts at the space before Foo.
                int classNameOffset = offset + "= ".Length + "New".Length;
                string className = NameUtil.NameAfter(line, classNameOffset);
                if (className.Length > 0)
                {
                    string classNameAndParams;
                    int indexAfterClassNameAndParams;
                    // The name is located again so its exact start is known even when several
                    // spaces follow New.
                    int indexOfClassName = StringExt.IndexOfText(line, className, classNameOffset);
                    int indexAfterClassName = indexOfClassName + className.Length;

                    // A '(' straight after the name is either a generic "(Of ...)" list or the
                    // constructor's argument list; the two are told apart below.
                    if (MaskedStringUtil.NextChar(line, indexAfterClassName) == '(')
                    {
                        int parensOffset = line.IndexOf('(', indexAfterClassName);
                        // Generic type: the whole "(Of ...)" group belongs to the type text, and
                        // whatever follows it decides where that text ends.
                        if (MaskedStringUtil.MatchesAt(line, parensOffset, "(Of ", false, true, true))
                        {
                            // An unbalanced "(Of" group leaves the rest of the line untouched: the
                            // method returns.
                            int closingAngleBracket = StringUtil.IndexOfEndOfBracketSection(line, parensOffset);
                            if (closingAngleBracket > -1)
                            {
                                char charAfterClosingAngleBracket = MaskedStringUtil.NextChar(line, closingAngleBracket + 1);
                                // "Foo(Of T)(args)": the type text ends before the argument list,
                                // which stays in the line.
                                if (charAfterClosingAngleBracket == '(')
                                {
                                    parensOffset = line.IndexOf('(', closingAngleBracket + 1);
                                    classNameAndParams = line.Substring(indexOfClassName, (parensOffset - indexOfClassName)).TrimEnd();
                                    indexAfterClassNameAndParams = parensOffset;
                                }
                                else if (charAfterClosingAngleBracket == '.')
                                {
                                    // "Outer(Of T).Inner": the nested name read after the period
                                    // is added to the type text.
                                    int periodIndex = line.IndexOf('.', closingAngleBracket + 1);
                                    string restOfName = ExpressionMethods.TokenAfter(line, periodIndex, TokenOptions.UnaryOps);
                                    if (StringExt.EndsWithText(restOfName, "()")) // ignore possible parameters
                                        restOfName = restOfName.Substring(0, restOfName.Length - "()".Length);
                                    // endOfName is the index just after the nested name: the
                                    // period's index plus one plus the name's length.
                                    int endOfName = periodIndex + restOfName.Length + 1;
                                    classNameAndParams = line.Substring(indexOfClassName, endOfName - indexOfClassName);
                                    indexAfterClassNameAndParams = endOfName;
                                }
                                else
                                {
                                    // "Foo(Of T)" with nothing after it: the type text runs
                                    // through the closing bracket, inclusive.
                                    classNameAndParams = line.Substring(indexOfClassName, (1 + closingAngleBracket - indexOfClassName));
                                    indexAfterClassNameAndParams = closingAngleBracket + 1;
                                }
                            }
                            else
                                return;
                        }
                        else
                        {
                            // Non-generic "Foo(args)": the type text is the name, trimmed, and the
                            // arguments begin at the '('.
                            classNameAndParams = line.Substring(indexOfClassName, parensOffset - indexOfClassName).TrimEnd();
                            indexAfterClassNameAndParams = parensOffset;
                        }
                    }
                    else
                    {
                        // No bracket follows: the bare name is the whole type text.
                        classNameAndParams = className;
                        indexAfterClassNameAndParams = indexAfterClassName;
                    }

                    // Only checked when CompactDeclarations is off; then a '{' after the argument
                    // list makes the method stop handling the line altogether, including any later
                    // "= New" on it.
                    if (!Options.Current.CompactDeclarations && indexAfterClassNameAndParams < line.Length)
                    {
                        if (MaskedStringUtil.NextChar(line, indexAfterClassNameAndParams) == '(')
                        {
                            int parensOffset = line.IndexOf('(', indexAfterClassNameAndParams);
                            int closingParensOffset = StringUtil.IndexOfEndOfBracketSection(line, parensOffset);
                            if (closingParensOffset > -1 && closingParensOffset + 1 < line.Length && MaskedStringUtil.NextChar(line, closingParensOffset + 1) == '{') // anonymous class
                                return;
                        }
                    }

                    // A '{' directly after the type text is an initializer, so the As New form is
                    // not used; the end-of-line test comes first so NextChar is never asked to
                    // look past the end.
                    if (indexAfterClassNameAndParams == line.Length || MaskedStringUtil.NextChar(line, indexAfterClassNameAndParams) != '{')
                    {
                        // The declared type must match the created type exactly, preceded by a
                        // space, right before the '='; "Dim x As Base = New Derived()" is left as
                        // is, since "As New" would change the declared type.
                        if (MaskedStringUtil.MatchesBefore(line, offset - 1, " " + VBKeywords.As + " " + classNameAndParams, true, true, true)
                            && !MaskedStringUtil.MatchesBefore(line, offset - 1, "? " + VBKeywords.As + " " + classNameAndParams, true, true, true))  // don't modify ternaries
                        {
                            // The As keyword to replace must share the bracket group of the "=
                            // New", so an As inside an earlier parameter list or call on the same
                            // line is passed over.
                            int enclosingBracketStart = StringUtil.EnclosingBracketStart(line, offset);

                            int asOffset = offset;
                            // Walks backwards over As occurrences from the "= New" until one has
                            // the same enclosing bracket start.
                            while ((asOffset = MaskedStringUtil.LastIndexOfWord(line, VBKeywords.As, asOffset - 1, true)) > -1)
                            {
                                if (App.CancelConversion)
                                    return;

                                if (StringUtil.EnclosingBracketStart(line, asOffset) == enclosingBracketStart)
                                    break;
                            }

                            // Replaces "As Type = New Type" (from As to the end of the type text)
                            // with "As New Type"; text after it stays, so "Dim x As Foo = New
                            // Foo(1)" becomes "Dim x As New Foo(1)".
                            line = MaskedStringUtil.ReplaceSubstring(line, asOffset, indexAfterClassNameAndParams - asOffset, VBKeywords.As + " New " + classNameAndParams);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns a '+' next to a string constant, whose name spans constantStart to constantEnd, into
    /// the TEMP_AMPERSAND_COMMENT text: first a '+' after the constant, then a '+' before it. The
    /// first edit lies after the constant, so its start and end stay valid for the second step; the
    /// second edit shifts the constant, so the refs are recomputed afterwards.
    /// </summary>
    public static void HandleConcatenationOfNullString(ref string line, string constantName, ref int constantStart, ref int constantEnd)
    {
        // A following " +" is changed only when the text before the constant is not exactly the
        // Return keyword, so "Return vbCrLf + x" keeps this '+'.
        if (constantEnd < line.Length && MaskedStringUtil.MatchesAt(line, constantEnd, " +", false, true, true)
            && line.Substring(0, constantStart).Trim() != VBKeywords.Return)
        {
            // IndexOf finds the first '+' at or after the constant's end, which is the one
            // MatchesAt just found after the space.
            int concatOffset = line.IndexOf('+', constantEnd);
            if (App.FromCpp)
            {
                // In C++ a "++" after the constant is an increment, not a concatenation, so it is
                // left.
                if (line[concatOffset + 1] != '+')
                    line = MaskedStringUtil.ReplaceSubstring(line, concatOffset, 1, TEMP_AMPERSAND_COMMENT);
            }
            else
                line = MaskedStringUtil.ReplaceSubstring(line, concatOffset, 1, TEMP_AMPERSAND_COMMENT);
        }

        // A constant followed by '.' is the target of a member access and is skipped.
        if (MaskedStringUtil.PreviousChar(line, constantStart - 1) == '+') // string concatenation operator
        {
            if (constantEnd == line.Length || !MaskedStringUtil.MatchesAt(line, constantEnd, '.', true))
            {
                // if ++ operator then skip this
                if (App.FromCpp && MaskedStringUtil.MatchesBefore(line, constantStart - 1, "++", true, false, true))
                    return;

                // LastIndexOf from the constant's start finds the '+' PreviousChar just saw; the
                // marker is padded with a space on each side.
                int concatOffset = line.LastIndexOf('+', constantStart);
                line = MaskedStringUtil.ReplaceSubstring(line, concatOffset, 1, " " + TEMP_AMPERSAND_COMMENT + " ");

                // The padding can leave doubled spaces beside existing ones; RemoveDoubleSpaces is
                // run twice on the result.
                MaskedStringUtil.RemoveDoubleSpaces(ref line);
                MaskedStringUtil.RemoveDoubleSpaces(ref line);

                // The line changed length before the constant, so its position is searched for
                // again as a whole word from the old operator position; the end follows from the
                // name's length.
                constantStart = MaskedStringUtil.IndexOfWord(line, constantName, concatOffset, true);
                constantEnd = constantStart + constantName.Length;
            }
        }
    }

    /// <summary>
    /// True when the line contains one of the vb or ControlChars constants as a word. A substring
    /// test on "vb" picks the list: a line containing "vb" anywhere is searched only for
    /// vbStringConstants; otherwise the ControlChars list is searched only if "ControlChars."
    /// appears.
    /// </summary>
    public static bool OpeningStringLiteralQuoteIsInLine(string line)
    {
        if (line.Contains("vb"))
        {
            foreach (string constant in vbStringConstants)
            {
                if (MaskedStringUtil.IndexOfWord(line, constant, 0, true) > -1)
                    return true;
            }
        }
        else if (MaskedStringUtil.IndexOfWord(line, "ControlChars.", 0, true) > -1)
        {
            foreach (string constant in controlCharsConstants)
            {
                if (MaskedStringUtil.IndexOfWord(line, constant, 0, true) > -1)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Characters which, when right before the operand, make ConvertNullComparison leave the
    /// comparison unchanged.
    /// </summary>
    static readonly HashSet<char> operatorCharacters = new HashSet<char>() { '+', '-', '!', '~', '*', '/', '%', '<', '>' };

    /// <summary>
    /// The vb-prefixed names GetCharacterConstant returns in VB mode, the vbCrLf used for "\r\n",
    /// and vbNewLine; read by IsVBStringConstant, OpeningStringLiteralQuoteIsInLine and
    /// ConvertStringConcatenation.
    /// </summary>
    static readonly HashSet<string> vbStringConstants = new HashSet<string>() {
            "vbTab", "vbVerticalTab", "vbFormFeed", "vbBack", "vbNullChar",
            "vbCr", "vbLf", "vbNewLine", "vbCrLf" };

    /// <summary>
    /// The ControlChars names GetCharacterConstant returns in its other mode, plus CrLf and
    /// NewLine; ConvertStringConcatenation uses them to find '+' operators that join strings.
    /// </summary>
    static readonly List<string> controlCharsConstants = new List<string>() { "ControlChars.CrLf", "ControlChars.Lf", "ControlChars.Back",
            "ControlChars.Tab", "ControlChars.Cr", "ControlChars.VerticalTab", "ControlChars.FormFeed",
            "ControlChars.NullChar", "ControlChars.NewLine" };

    /// <summary>
    /// Changes '/' into VB's integer division operator '\' when both operands are known integer
    /// types, since VB's '/' always yields a floating result. Operands are the tokens before and
    /// after the slash; for "/=" the right one is read after the '='. When either type cannot be
    /// resolved a PossibleIntegerDivision note is added and the slash is kept. Example: with a and
    /// b both Integer, "q = a / b" becomes "q = a \ b" and "a /= b" becomes "a \= b".
    /// </summary>
    public static void ConvertIntegerDivision(ref string line)
    {
        int divisionIndex = -1;
        // The replacement keeps the line length, so searching from divisionIndex + 1 stays
        // aligned.
        while ((divisionIndex = MaskedStringUtil.IndexOf(line, '/', divisionIndex + 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            string left = ExpressionMethods.TokenBefore(line, divisionIndex, TokenOptions.None).Trim();
            if (left.Length == 0)
                continue;

            string leftType, leftTypeArguments, leftArraySuffix;
            if (!TypeUtil.TryGetVariableType(left, out leftType, out leftTypeArguments, out leftArraySuffix, false, false))
            {
                // An unresolved type is reported rather than guessed; one note is added per such
                // slash.
                ConversionNotes.Add(WarningKind.PossibleIntegerDivision);
                continue;
            }
            // A known non-integer type such as Double means ordinary division, which '/' already
            // gives.
            if (!TypeUtil.IsIntegerType(leftType))
                continue;

            string right;
            // In "/=" the character after '/' is '=', so the right operand is read after it;
            // otherwise TokenAfter would start at the '='.
            if (divisionIndex + 1 < line.Length && line[divisionIndex + 1] == '=')
                right = ExpressionMethods.TokenAfter(line, divisionIndex + 1, TokenOptions.None).Trim();
            else
                right = ExpressionMethods.TokenAfter(line, divisionIndex, TokenOptions.None).Trim();
            if (right.Length == 0)
                continue;

            string rightType, rightTypeArguments, rightArraySuffix;
            if (!TypeUtil.TryGetVariableType(right, out rightType, out rightTypeArguments, out rightArraySuffix, false, false))
            {
                ConversionNotes.Add(WarningKind.PossibleIntegerDivision);
                continue;
            }
            if (!TypeUtil.IsIntegerType(rightType))
                continue;

            // Only the single character changes, so "/=" becomes "\=".
            line = MaskedStringUtil.ReplaceSubstring(line, divisionIndex, 1, "\\");
        }
    }

    /// <summary>
    /// Maps the letter of a C-style escape (r, n, b, t, v, f, 0, a) to a Visual Basic constant:
    /// vb-prefixed names when useVBConstants is true, ControlChars members otherwise. '\a' has no
    /// named constant in either set, so both return ChrW(7). Any other letter returns an empty
    /// string, which callers take as no mapping and leave the escape as written.
    /// </summary>
    private static string GetCharacterConstant(char escapeLetter, bool useVBConstants)
    {
        if (useVBConstants)
        {
            switch (escapeLetter)
            {
                case 'r':
                    return "vbCr";
                case 'n':
                    return "vbLf";
                case 'b':
                    return "vbBack";
                case 't':
                    return "vbTab";
                case 'v':
                    return "vbVerticalTab";
                case 'f':
                    return "vbFormFeed";
                case '0':
                    return "vbNullChar";
                case 'a':
                    return "ChrW(7)";
                default:
                    return "";
            }
        }

        // Reached only when useVBConstants is false, because every case of the first switch
        // returns.
        switch (escapeLetter)
        {
            case 'r':
                return "ControlChars.Cr";
            case 'n':
                return "ControlChars.Lf";
            case 'b':
                return "ControlChars.Back";
            case 't':
                return "ControlChars.Tab";
            case 'v':
                return "ControlChars.VerticalTab";
            case 'f':
                return "ControlChars.FormFeed";
            case '0':
                return "ControlChars.NullChar";
            case 'a':
                return "ChrW(7)";
            default:
                return "";
        }
    }

    /// <summary>
    /// Rewrites C-style ternaries "c ? a : b" into VB If(c, a, b). Question marks are handled from
    /// the right end leftwards, so a ternary further right is converted before one to its left. If
    /// a branch needs conditional compilation and allowInlineIf is false, line is restored from
    /// App.CurrentOriginalLine and the leftmost ternary is instead expanded into #If and #Else
    /// lines returned through nextLines, each branch being the whole original line with the ternary
    /// replaced by that branch.
    /// </summary>
    public static void FixComparativeConditionalExpressions(ref string line, ref List<string> nextLines, bool allowInlineIf)
    {
        if (MaskedStringUtil.IndexOf(line, '?', 0) == -1)
            return;

        bool requiresConditionalCompilation = false;
        // Kept unconverted so the second pass can work on the source text if the inline form is
        // given up.
        string originalLine = App.CurrentOriginalLine;

        int questionMarkOffset = line.Length;
        // The questionMarkOffset > 0 test stops the loop before LastIndexOf could be asked to
        // search from -1; each search starts one before the last '?' found.
        while (questionMarkOffset > 0 && (questionMarkOffset = MaskedStringUtil.LastIndexOf(line, '?', questionMarkOffset - 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            // A '?' immediately followed by ')' is not treated as a ternary and is skipped.
            if (questionMarkOffset + 1 >= line.Length || MaskedStringUtil.NextChar(line, questionMarkOffset + 1) != ')')
            {
                int conditionStartIndex;
                ExpressionMethods.IdentifyConditionStart(line, questionMarkOffset, true, out conditionStartIndex);

                // A condition found to start with "New " is not treated as a ternary condition;
                // this '?' is skipped.
                if (MaskedStringUtil.MatchesAt(line, conditionStartIndex, "New ", true, false, true))
                    continue;

                // A condition starting at or after the '?' means none was found, and the whole
                // method stops.
                if (conditionStartIndex >= questionMarkOffset)
                    return;

                // IdentifySeparator gives the ':' paired with this '?', or -1, in which case the
                // method stops with the line as converted so far.
                int separatorColonOffset = ExpressionMethods.IdentifySeparator(line, questionMarkOffset);
                if (separatorColonOffset > -1)
                {
                    int endConditionalOffset;
                    // endConditionalOffset is the last index of the false branch, inclusive, which
                    // is why the lengths below add one.
                    ExpressionMethods.IdentifyConditionalEnd(line, separatorColonOffset, out endConditionalOffset);

                    if (endConditionalOffset > separatorColonOffset)
                    {
                        // Condition text up to the '?', with one layer of surrounding parentheses
                        // removed so If((a > b), ...) is not produced.
                        string conditionBeforeQ = line.Substring(conditionStartIndex, questionMarkOffset - conditionStartIndex).Trim();
                        conditionBeforeQ = ExpressionMethods.RemoveEnclosingParentheses(conditionBeforeQ);

                        // terminal1 lies strictly between '?' and ':'; terminal2 runs from after
                        // ':' through endConditionalOffset inclusive.
                        string terminal1 = line.Substring(questionMarkOffset + 1, separatorColonOffset - questionMarkOffset - 1).Trim();
                        string terminal2 = line.Substring(separatorColonOffset + 1, endConditionalOffset - separatorColonOffset).Trim();
                        // Once a branch needs conditional compilation and inline If is not
                        // allowed, the partial result is discarded: line goes back to the original
                        // text and the loop ends.
                        if (ExpressionMethods.RequiresConditionalCompilation(terminal1) || ExpressionMethods.RequiresConditionalCompilation(terminal2))
                        {
                            requiresConditionalCompilation = true;
                            if (!allowInlineIf)
                            {
                                line = originalLine;
                                break;
                            }
                        }

                        // Example: in "x = a > b ? a : b", with the condition starting at a, the
                        // span from there through the last b becomes "If(a > b, a, b)".
                        line = MaskedStringUtil.ReplaceSubstring(line, conditionStartIndex, 1 + endConditionalOffset - conditionStartIndex,
                            VBKeywords.If + "(" + conditionBeforeQ + ", " + terminal1 + ", " + terminal2 + ")");
                    }
                }
                else
                    return;
            }
        }

        // Second pass, reached only after the inline form was abandoned; it works on originalLine,
        // again from right to left.
        if (requiresConditionalCompilation && !allowInlineIf)
        {
            // The #If and #Else lines get the original line's indentation; the branch lines carry
            // TempMarkers.LinePrefix instead.
            string indentation = MaskedStringUtil.GetIndentation(originalLine);

            questionMarkOffset = originalLine.Length;
            while (questionMarkOffset > 0 && (questionMarkOffset = MaskedStringUtil.LastIndexOf(originalLine, '?', questionMarkOffset - 1)) > -1)
            {
                if (App.CancelConversion)
                    return;

                int conditionStartIndex;
                ExpressionMethods.IdentifyConditionStart(originalLine, questionMarkOffset, true, out conditionStartIndex);

                // "New T?" form: if the type name after New is immediately followed by this very
                // '?', it is not a ternary and is skipped.
                if (MaskedStringUtil.MatchesAt(originalLine, conditionStartIndex, "New ", true, false, true))
                {
                    string typeName = NameUtil.NameAfter(originalLine.Substring(conditionStartIndex).TrimStart(), 0);
                    int typeNameIndex = StringExt.IndexOfText(originalLine, typeName, conditionStartIndex);
                    // IndexOf from the type name confirms that the '?' right after the name is the
                    // one being examined.
                    if (MaskedStringUtil.NextChar(originalLine, typeNameIndex + typeName.Length) == '?' && originalLine.IndexOf('?', typeNameIndex) == questionMarkOffset)
                        continue;
                }

                if (conditionStartIndex >= questionMarkOffset)
                    return;

                int separatorColonOffset = ExpressionMethods.IdentifySeparator(originalLine, questionMarkOffset);
                if (separatorColonOffset > -1)
                {
                    int endConditionalOffset;
                    ExpressionMethods.IdentifyConditionalEnd(originalLine, separatorColonOffset, out endConditionalOffset);

                    if (endConditionalOffset > separatorColonOffset)
                    {
                        // Only the leftmost ternary, with no other '?' before it, is expanded; the
                        // others reach the colon replacement below instead.
                        if (questionMarkOffset > 0 && MaskedStringUtil.LastIndexOf(originalLine, '?', questionMarkOffset - 1) == -1)
                        {
                            // Condition, true part and false part each lose one layer of enclosing
                            // parentheses.
                            string condition = originalLine.Substring(conditionStartIndex, questionMarkOffset - conditionStartIndex).Trim();
                            condition = ExpressionMethods.RemoveEnclosingParentheses(condition);
                            string whenTrue = originalLine.Substring(questionMarkOffset + 1, separatorColonOffset - questionMarkOffset - 1).Trim();
                            whenTrue = ExpressionMethods.RemoveEnclosingParentheses(whenTrue);
                            string whenFalse = originalLine.Substring(separatorColonOffset + 1, endConditionalOffset - separatorColonOffset).Trim();
                            whenFalse = ExpressionMethods.RemoveEnclosingParentheses(whenFalse);

                            // Each branch line is the whole original line with the ternary span
                            // replaced by that branch: "x = c ? 1 : 2;" gives "x = 1;" and "x =
                            // 2;".
                            string trueLine = MaskedStringUtil.ReplaceSubstring(originalLine, conditionStartIndex, 1 + endConditionalOffset - conditionStartIndex, whenTrue);
                            string falseLine = MaskedStringUtil.ReplaceSubstring(originalLine, conditionStartIndex, 1 + endConditionalOffset - conditionStartIndex, whenFalse);
                            // Colons hidden by earlier iterations are restored in both branch
                            // lines.
                            trueLine = MaskedStringUtil.ReplaceAll(trueLine, CONDITIONAL_COMPILATION_FLAG_PREFIX, ":", true, true, true);
                            falseLine = MaskedStringUtil.ReplaceAll(falseLine, CONDITIONAL_COMPILATION_FLAG_PREFIX, ":", true, true, true);

                            // Each branch line gets a trailing ';' if it lacks one, so it reads as
                            // a complete source statement.
                            if (!StringExt.EndsWithChar(falseLine, ';'))
                                falseLine += ";";

                            // nextLines is replaced, not appended to; each Insert(0, ...) puts its
                            // line first, so the final order is the #If line with the condition,
                            // the true line, the #Else line, the false line. No #End If line is
                            // added here.
                            nextLines = new List<string>();
                            nextLines.Insert(0, TempMarkers.LinePrefix + falseLine);
                            nextLines.Insert(0, indentation + Keywords.ElseDirective);

                            if (!StringExt.EndsWithChar(trueLine, ';'))
                                trueLine += ";";

                            nextLines.Insert(0, TempMarkers.LinePrefix + trueLine);
                            nextLines.Insert(0, indentation + Keywords.IfDirective + " (" + condition + ")");
                            return;
                        }

                        // A non-leftmost ternary's colon is replaced by the marker; the edit lies
                        // right of every '?' still to be scanned, so their offsets stay valid.
                        originalLine = MaskedStringUtil.ReplaceSubstring(originalLine, separatorColonOffset, 1, CONDITIONAL_COMPILATION_FLAG_PREFIX);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inserts extra statements after lines[lineIndex], incrementing lineIndex before each insert
    /// so they keep their order and lineIndex ends on the last. For a declaration, line is cut to
    /// the text before '=' (e.g. "Dim x As Integer") and each extra line with an '=' outside round
    /// brackets is rewritten to assign the declared variable, so "tmp = a + b" becomes "x = a + b".
    /// Entries of additionalLines are changed in place; a null list does nothing.
    /// </summary>
    public static void InsertAdditionalLines(ref string line, string originalLine, List<string> additionalLines, bool isDeclaration, List<string> lines, ref int lineIndex)
    {
        if (additionalLines == null)
            return;

        string variableName = "";
        if (isDeclaration)
        {
            // The declaration is read from originalLine, not from line; without an '=' line is not
            // cut and the variable name stays empty.
            int equalsIndex = originalLine.IndexOf('=');
            if (equalsIndex > -1)
            {
                line = originalLine.Substring(0, equalsIndex).TrimEnd();
                int asIndex = StringExt.IndexOfText(line, " As ");
                // The variable is the identifier just before " As ".
                variableName = NameUtil.NameBefore(line, asIndex - 1);
            }
        }

        for (int i = 0; i < additionalLines.Count; i++)
        {
            if (isDeclaration)
            {
                int equalsIndex = additionalLines[i].IndexOf('=');
                // Only the first '=' of each extra line is examined; one inside round brackets
                // leaves that line unchanged.
                if (equalsIndex > -1 && !StringUtil.IsInsideBrackets(additionalLines[i], equalsIndex, BracketKind.Round))
                    additionalLines[i] = MaskedStringUtil.GetIndentation(additionalLines[i]) + variableName + " = " + additionalLines[i].Substring(equalsIndex + 1).TrimStart();
            }

            // Incrementing before Insert places each line directly after the previous insertion.
            lineIndex++;
            lines.Insert(lineIndex, additionalLines[i]);
        }
    }

    /// <summary>
    /// Converts character and string literals in a fixed order: the double-quote character literal,
    /// written '\"' or '"', becomes VB's """"c first, before the escape pass can treat its
    /// backslash or quote as string content; then backslash escapes inside string literals; then
    /// the remaining single-quoted character literals.
    /// </summary>
    public static void ConvertCharAndStringLiterals(ref string line)
    {
        line = MaskedStringUtil.ReplaceAll(line, "'\\\"'", "\"\"\"\"c", true, false, true);
        line = MaskedStringUtil.ReplaceAll(line, "'\"'", "\"\"\"\"c", true, false, true);
        ConvertStringEscapes(ref line);
        ConvertCharLiterals(ref line);
    }

    /// <summary>
    /// Hex prefixes become &amp;H and binary prefixes &amp;B for any source language;
    /// NumberUtil.FixNumericLiterals then runs only for Java or C++ input.
    /// </summary>
    public static void ConvertNumericLiterals(ref string line)
    {
        ConvertHexLiterals(ref line);
        ConvertBinaryLiterals(ref line);
        if (App.FromJava || App.FromCpp)
            NumberUtil.FixNumericLiterals(ref line);
    }

    /// <summary>
    /// Rewrites single-quoted character literals into VB form. A quote past the source comment
    /// start, or at the end of the line, stops the method. A backslash after the quote marks an
    /// escape: octal escapes (Java, C++) become ChrW(&amp;O...), one-letter escapes become a quoted
    /// char or a ControlChars constant, and longer hex escapes become a constant or
    /// ChrW(&amp;H...). An unescaped 'x' becomes "x"c. Example: 'a' becomes "a"c and '\n' becomes
    /// ControlChars.Lf.
    /// </summary>
    internal static void ConvertCharLiterals(ref string line)
    {
        int quoteIndex = -1;
        while ((quoteIndex = MaskedStringUtil.IndexOf(line, "'", quoteIndex + 1, true, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            // The comment position is found again on every pass because earlier replacements shift
            // it.
            int commentIndex = MaskedStringUtil.IndexOf(line, CommentUtil.SourceCommentStart, 0, false, true);
            if (commentIndex > -1 && quoteIndex > commentIndex)
                return;

            // A quote as the last character cannot open a literal; scanning stops.
            if (quoteIndex == line.Length - 1)
                return;

            if (line[quoteIndex + 1] == '\\')
            {
                if (App.FromJava || App.FromCpp)
                {
                    // In Java and C++ an octal digit after the backslash starts an octal escape.
                    if (quoteIndex + 2 < line.Length && NumberUtil.IsOctalDigit(line[quoteIndex + 2]))
                    {
                        // The exact literal '\0' is kept out of this branch so it reaches the
                        // one-letter mapping below and becomes ControlChars.NullChar; '\0'
                        // followed by more digits takes the octal path.
                        if (quoteIndex + 3 >= line.Length || line[quoteIndex + 2] != '0' || line[quoteIndex + 3] != '\'')
                        {
                            // The span is the quote, the backslash, the digits and the closing
                            // quote, hence 3 plus the digit count: '\101' covers 6 characters.
                            string octalDigits = NumberUtil.ReadOctalDigits(line, quoteIndex + 2);
                            line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 3 + octalDigits.Length, "ChrW(&O" + octalDigits + ")");
                            // In C++ an L before the quote marks a wide character literal; ChrW
                            // already yields a Char, so the prefix is removed.
                            if (App.FromCpp && quoteIndex > 0 && line[quoteIndex - 1] == 'L')
                                line = line.Remove(quoteIndex - 1, 1);
                            continue;
                        }
                    }
                }

                // A closing quote three places after the opening one means a one-letter escape
                // such as '\t'; the four characters quote, backslash, letter, quote are replaced
                // together.
                if (line.Length > quoteIndex + 3 && line[quoteIndex + 3] == '\'')
                {
                    char escapeLetter = line[quoteIndex + 2];
                    if (escapeLetter == '\\')
                    {
                        // '\\' becomes "\"c: VB string literals have no escapes, so the backslash
                        // is written as itself.
                        line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 4, "\"\\\"c");
                        quoteIndex += 4;
                    }
                    else if (escapeLetter == '\'')
                    {
                        line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 4, "\"'\"c");
                        quoteIndex += 4;
                    }
                    else if (escapeLetter == '"')
                    {
                        // '\"' becomes """"c: inside a VB literal a quote is doubled.
                        line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 4, "\"\"\"\"c");
                        quoteIndex += 5;
                    }
                    else
                    {
                        // An unmapped letter leaves the literal as written; the search then
                        // continues from the next character.
                        string constant = GetCharacterConstant(escapeLetter, false);
                        if (constant.Length > 0)
                        {
                            // Removing the C++ wide prefix shifts everything left by one, so
                            // quoteIndex moves back to stay on the quote.
                            if (App.FromCpp && quoteIndex > 0 && line[quoteIndex - 1] == 'L')
                            {
                                line = line.Remove(quoteIndex - 1, 1);
                                quoteIndex--;
                            }
                            // quoteIndex moves past the inserted constant so the scan does not
                            // re-read it.
                            line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 4, constant);
                            quoteIndex += constant.Length;
                        }
                    }
                }
                else if (line.Length > quoteIndex + 4 && (line[quoteIndex + 2] == 'u' || (!App.CSharpSyntax && line[quoteIndex + 2] == '0' || (!App.JavaSyntax && line[quoteIndex + 2] == 'x' || line[quoteIndex + 2] == 'U'))))
                {
                    // Longer hex escapes, led by u and by the other letters accepted by the
                    // source-syntax test above; hexDigits holds the digits after the escape
                    // letter, bounded per language by ReadHexDigits.
                    bool replaced = false;
                    string hexDigits = ReadHexDigits(line, quoteIndex + 3);
                    // Exactly four digits may name a character with a constant: GetEscapeLetter
                    // turns them into an escape letter, and the eight characters quote, backslash,
                    // u, four digits, quote are replaced.
                    if (hexDigits.Length == 4)
                    {
                        string constant = GetCharacterConstant(ParseUtil.GetEscapeLetter(line.Substring(quoteIndex + 3, 4)), false);
                        if (constant.Length > 0)
                        {
                            line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 8, constant);
                            replaced = true;
                        }
                    }
                    // Otherwise the literal becomes ChrW(&H digits), covering quote, backslash,
                    // letter, digits and closing quote, 4 plus the digit count.
                    if (!replaced)
                        line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 4 + hexDigits.Length, "ChrW(&H" + hexDigits + ")");
                }
            }
            else if (line.Length > quoteIndex + 2 && line[quoteIndex + 2] == '\'')
            {
                // Plain one-character literal: the closing quote sits two characters after the
                // opening one.
                if (line[quoteIndex + 1] == '"')
                {
                    // '"' becomes """"c, five characters long, so quoteIndex skips past it.
                    line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 3, "\"\"\"\"c");
                    quoteIndex += 5;
                }
                else
                {
                    // Two edits: the opening quote becomes '"', then the closing quote at
                    // quoteIndex + 2 becomes "\"c", so 'a' gives "a"c.
                    line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex, 1, "\"");
                    line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex + 2, 1, "\"c");
                    quoteIndex += 4;
                }
            }
        }
    }

    /// <summary>
    /// Reports whether a For loop limit may change inside the loop body. Literals never change. For
    /// member limits such as items.Count, items.Length, or .size() and .length in Java and C++, the
    /// object before the member is tracked; otherwise the whole limit. A limit that is not then a
    /// plain identifier is assumed changeable. Lines after lineIndex are scanned until BlockTracker
    /// reports the block's end; a line starting with "name." (or "name-&gt;" in C++), the name as a
    /// bare argument, or an assignment to it returns true.
    /// </summary>
    public static bool IsLoopLimitModified(List<string> lines, string limit, int lineIndex)
    {
        if (ExpressionMethods.IsLiteral(limit))
            return false;

        // Member suffixes are tried in order and the first one found is used.
        int memberIndex = MaskedStringUtil.IndexOf(limit, ".Count", 0, false, true);
        if (memberIndex == -1)
            memberIndex = MaskedStringUtil.IndexOf(limit, ".Length", 0, false, true);
        if (memberIndex == -1)
            memberIndex = MaskedStringUtil.IndexOf(limit, ".GetUpperBound", 0, false, true);
        if (memberIndex == -1)
            memberIndex = MaskedStringUtil.IndexOf(limit, ".GetLength", 0, false, true);

        if (App.FromCpp)
        {
            if (memberIndex == -1)
                memberIndex = MaskedStringUtil.IndexOf(limit, "->Count", 0, false, true);
            if (memberIndex == -1)
                memberIndex = MaskedStringUtil.IndexOf(limit, "->Length", 0, false, true);
            if (memberIndex == -1)
                memberIndex = MaskedStringUtil.IndexOf(limit, "->GetUpperBound", 0, false, true);
            if (memberIndex == -1)
                memberIndex = MaskedStringUtil.IndexOf(limit, "->GetLength", 0, false, true);
        }

        if (App.FromCpp || App.FromJava)
        {
            if (memberIndex == -1)
                memberIndex = MaskedStringUtil.IndexOf(limit, ".size()", 0, false, true);
            if (memberIndex == -1)
                memberIndex = MaskedStringUtil.IndexOf(limit, ".length", 0, false, true);
            if (memberIndex == -1)
                memberIndex = MaskedStringUtil.IndexOf(limit, ".getLength()", 0, false, true);
        }

        string variable;
        if (memberIndex > -1)
            variable = ExpressionMethods.TokenBefore(limit, memberIndex, TokenOptions.None).Trim();
        else
            variable = limit;

        // Anything more complex than an identifier, such as a call or an indexer, is assumed
        // changeable.
        if (!NameUtil.IsIdentifier(variable))
            return true;

        // The scan stops on the first line for which ProcessLine returns true with blockEnded set.
        BlockTracker tracker = new BlockTracker();
        for (int i = lineIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            // Blank and comment-only lines are skipped, and trailing comments are stripped so a
            // name inside a comment is not counted.
            if (trimmedLine.Length == 0 || StringExt.StartsWithText(trimmedLine, CommentUtil.CommentMarker))
                continue;

            string comment;
            CommentUtil.RemoveTrailingComment(ref trimmedLine, out comment);

            bool blockEnded;
            if (tracker.ProcessLine(trimmedLine, out blockEnded) && blockEnded)
                break;

            int variableIndex = MaskedStringUtil.IndexOfWord(trimmedLine, variable, 0, true);
            if (variableIndex > -1)
            {
                // A statement beginning with "name." calls or sets a member of the tracked object,
                // which may change its size.
                if (StringExt.StartsWithText(trimmedLine, variable + ".") || App.FromCpp && StringExt.StartsWithText(trimmedLine, variable + "->"))
                    return true;

                // Inside round brackets, the name standing alone as an argument (between '(' or
                // ',' and ',' or ')') is treated as possibly changed by the callee.
                if (StringUtil.IsInsideBrackets(trimmedLine, variableIndex, BracketKind.Round))
                {
                    char previous = MaskedStringUtil.PreviousChar(trimmedLine, variableIndex - 1);
                    if (previous == '(' || previous == ',')
                    {
                        char next = MaskedStringUtil.NextChar(trimmedLine, variableIndex + variable.Length);
                        if (next == ',' || next == ')')
                            return true;
                    }
                }
                else if (trimmedLine.IndexOf('=') > -1)
                {
                    // Whitespace is removed first so "n = 1", "n=1" and "n += 1" all match the
                    // prefixes; a line that only reads n, such as "x = n", does not.
                    string compactLine = StringExt.RemoveWhitespace(trimmedLine);
                    if (MaskedStringUtil.MatchesAt(compactLine, 0, variable + "=", false, false, true)
                        || MaskedStringUtil.MatchesAt(compactLine, 0, variable + "+=", false, false, true)
                        || MaskedStringUtil.MatchesAt(compactLine, 0, variable + "-=", false, false, true)
                        || MaskedStringUtil.MatchesAt(compactLine, 0, variable + "*=", false, false, true)
                        || MaskedStringUtil.MatchesAt(compactLine, 0, variable + "/=", false, false, true))
                        return true;
                }
            }
        }

        // Reaching the block end without a match means the limit is treated as unchanged.
        return false;
    }

    /// <summary>
    /// Replaces '+' after calls to each method in TypeUtil.StringReturningMethods with VB's
    /// '&amp;'. The six patterns cover an optional space before "()" and zero or one space after
    /// '+', always producing "Name() &amp; ", so "s.Trim()+x" becomes "s.Trim() &amp; x".
    /// </summary>
    public static void ConvertStringMethodConcatenation(ref string line)
    {
        // Nothing to do unless the line has both a '+' and an empty argument list.
        if (line.IndexOf('+') > -1 && line.Contains("()"))
        {
            foreach (string method in TypeUtil.StringReturningMethods)
            {
                line = MaskedStringUtil.ReplaceAll(line, method + "() + ", method + "() & ", true, false, true);
                line = MaskedStringUtil.ReplaceAll(line, method + " () + ", method + "() & ", true, false, true);
                line = MaskedStringUtil.ReplaceAll(line, method + "()+ ", method + "() & ", true, false, true);
                line = MaskedStringUtil.ReplaceAll(line, method + " ()+ ", method + "() & ", true, false, true);
                line = MaskedStringUtil.ReplaceAll(line, method + "()+", method + "() & ", true, false, true);
                line = MaskedStringUtil.ReplaceAll(line, method + " ()+", method + "() & ", true, false, true);
            }
        }
    }

    /// <summary>
    /// Converts '+' used for string concatenation into '&amp;', in stages: operators beside vb and
    /// ControlChars constants and Environment.NewLine; "+=" with a string literal on the right; '+'
    /// before a parenthesised or plain string literal; and '+' after a closing quote or after a
    /// char literal already joined with '&amp;'. Spaced and unspaced variants are listed separately
    /// and all produce single-spaced " &amp; ", so "a+vbCrLf" becomes "a &amp; vbCrLf".
    /// </summary>
    public static void ConvertStringConcatenation(ref string line)
    {
        // Every step below looks for '+', so a line without one is left at once.
        if (line.IndexOf('+') == -1)
            return;

        // For each constant the spaced forms are replaced before the unspaced ones, so the shorter
        // patterns only match what remains.
        foreach (string constant in vbStringConstants)
        {
            line = MaskedStringUtil.ReplaceAll(line, constant + " + ", constant + " & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, constant + "+ ", constant + " & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, constant + "+", constant + " & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " + " + constant, " & " + constant, true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " +" + constant, " & " + constant, true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, "+" + constant, " & " + constant, true, false, true);
        }

        foreach (string constant in controlCharsConstants)
        {
            line = MaskedStringUtil.ReplaceAll(line, constant + " + ", constant + " & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, constant + "+ ", constant + " & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, constant + "+", constant + " & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " + " + constant, " & " + constant, true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " +" + constant, " & " + constant, true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, "+" + constant, " & " + constant, true, false, true);
        }

        // Environment.NewLine is handled like the constants, in both its short and
        // System-qualified spelling on the right-hand side.
        if (line.Contains("Environment.NewLine"))
        {
            line = MaskedStringUtil.ReplaceAll(line, "Environment.NewLine + ", "Environment.NewLine & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, "Environment.NewLine+ ", "Environment.NewLine & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, "Environment.NewLine+", "Environment.NewLine & ", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " + Environment.NewLine", " & Environment.NewLine", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " +Environment.NewLine", " & Environment.NewLine", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, "+Environment.NewLine", " & Environment.NewLine", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " + System.Environment.NewLine", " & System.Environment.NewLine", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, " +System.Environment.NewLine", " & System.Environment.NewLine", true, false, true);
            line = MaskedStringUtil.ReplaceAll(line, "+System.Environment.NewLine", " & System.Environment.NewLine", true, false, true);
        }

        // A compound append of a string literal becomes VB's "&=", with spacing normalised.
        line = MaskedStringUtil.ReplaceAll(line, " += \"", " &= \"", false, false, true);
        line = MaskedStringUtil.ReplaceAll(line, "+= \"", " &= \"", false, false, true);
        line = MaskedStringUtil.ReplaceAll(line, " +=\"", " &= \"", false, false, true);
        line = MaskedStringUtil.ReplaceAll(line, "+=\"", " &= \"", false, false, true);

        // '+' before "(\"": a bracketed expression beginning with a string literal. The '+'
        // becomes '&' unless a '.' follows the closing bracket, where a member of the bracketed
        // value is used.
        int parenIndex = -1;
        while ((parenIndex = MaskedStringUtil.IndexOf(line, "+ (\"", parenIndex + 1, false, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            int openIndex = line.IndexOf('(', parenIndex);
            int closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
            if (closeIndex > -1)
            {
                if (closeIndex + 1 >= line.Length || MaskedStringUtil.NextChar(line, closeIndex + 1) != '.')
                {
                    line = MaskedStringUtil.ReplaceSubstring(line, parenIndex, 1, "&");
                    // '&' must be set off by a space; inserting one shifts the operator right, so
                    // the index follows it.
                    if (line[parenIndex - 1] != ' ')
                    {
                        line = line.Insert(parenIndex, " ");
                        parenIndex++;
                    }
                }
            }

            // The next search starts where EndOfStringLiteral says the literal after the operator
            // ends; -1 ends this pass.
            parenIndex = MaskedStringUtil.EndOfStringLiteral(line, parenIndex + 2);
            if (parenIndex == -1)
                break;
        }

        // '+' followed by a space and a string literal is always a concatenation; it becomes '&'
        // with a leading space ensured.
        int plusIndex = -1;
        while ((plusIndex = MaskedStringUtil.IndexOf(line, "+ \"", plusIndex + 1, false, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            line = MaskedStringUtil.ReplaceSubstring(line, plusIndex, 1, "&");
            if (line[plusIndex - 1] != ' ')
            {
                line = line.Insert(plusIndex, " ");
                plusIndex++;
            }

            plusIndex = MaskedStringUtil.EndOfStringLiteral(line, plusIndex + 2);
            if (plusIndex == -1)
                break;
        }

        // "+\"" has no space after the operator, so "& " is written to add one.
        plusIndex = -1;
        while ((plusIndex = MaskedStringUtil.IndexOf(line, "+\"", plusIndex + 1, false, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            line = MaskedStringUtil.ReplaceSubstring(line, plusIndex, 1, "& ");
            if (line[plusIndex - 1] != ' ')
            {
                line = line.Insert(plusIndex, " ");
                plusIndex++;
            }

            plusIndex = MaskedStringUtil.EndOfStringLiteral(line, plusIndex + 2);
            if (plusIndex == -1)
                break;
        }

        // '+' right after a closing quote is replaced only when IsInsideString reports the '+'
        // itself outside a string literal.
        int quoteIndex = -1;
        while ((quoteIndex = StringExt.IndexOfText(line, "\" + ", quoteIndex + 1)) > -1)
        {
            int operatorIndex = line.IndexOf('+', quoteIndex + 1);
            if (!MaskedStringUtil.IsInsideString(line, operatorIndex))
                line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex, 1, "&");
        }

        // After a char literal ("x"c) the '+' changes only when that literal itself follows '&',
        // so it already sits in a concatenation; LastIndexOf from two characters before the
        // closing quote finds the literal's opening quote.
        quoteIndex = -1;
        while ((quoteIndex = StringExt.IndexOfText(line, "\"c + ", quoteIndex + 1)) > -1)
        {
            int operatorIndex = line.IndexOf('+', quoteIndex + 1);
            if (!MaskedStringUtil.IsInsideString(line, operatorIndex) && MaskedStringUtil.PreviousChar(line, line.LastIndexOf('"', quoteIndex - 2) - 1) == '&')
                line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex, 1, "&");
        }

        // The remaining spacing variants after a closing quote are normalised to " & ", each only
        // when the operator lies outside a string.
        quoteIndex = -1;
        while ((quoteIndex = StringExt.IndexOfText(line, "\"+ ", quoteIndex + 1)) > -1)
        {
            if (!MaskedStringUtil.IsInsideString(line, quoteIndex + 1))
                line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex + 1, 2, " & ");
        }

        quoteIndex = -1;
        while ((quoteIndex = StringExt.IndexOfText(line, "\" +", quoteIndex + 1)) > -1)
        {
            if (!MaskedStringUtil.IsInsideString(line, quoteIndex + 2))
                line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex + 1, 2, " & ");
        }

        quoteIndex = -1;
        while ((quoteIndex = StringExt.IndexOfText(line, "\"+", quoteIndex + 1)) > -1)
        {
            if (!MaskedStringUtil.IsInsideString(line, quoteIndex + 1))
                line = MaskedStringUtil.ReplaceSubstring(line, quoteIndex + 1, 1, " & ");
        }
    }

    /// <summary>
    /// A string literal followed directly by '(' gets the Chars property inserted between them, so
    /// "abc"(1) becomes "abc".Chars(1). IsInsideString on the '(' confirms the quote before it
    /// closes a literal; the next search starts one past the quote.
    /// </summary>
    public static void ConvertStringLiteralIndexers(ref string line)
    {
        int index = -1;
        while ((index = StringExt.IndexOfText(line, "\"(", index + 1)) > -1)
        {
            if (!MaskedStringUtil.IsInsideString(line, index + 1))
                line = line.Insert(index + 1, ".Chars");
        }
    }

    /// <summary>
    /// Replaces backslash escapes inside string literals with VB constructs, splicing constants in
    /// through ReplaceEscapeSequence: "\r\n" becomes vbCrLf, octal escapes (Java, C++) and unmapped
    /// hex escapes become ChrW(...).ToString(), \\ and \' become the plain character, \" becomes
    /// "", and one-letter escapes such as \t become vbTab. Backslashes outside string literals are
    /// skipped. Example: "a\tb" becomes "a" + vbTab + "b".
    /// </summary>
    private static void ConvertStringEscapes(ref string line)
    {
        int backslashIndex = -1;
        // The > 0 test also ends the loop on a backslash at index 0, which cannot be inside a
        // literal; the first test keeps the search start within the line.
        while (backslashIndex + 1 < line.Length && (backslashIndex = StringExt.IndexOfText(line, "\\", backslashIndex + 1)) > 0)
        {
            if (App.CancelConversion)
                return;

            // A backslash as the last character has no escape letter after it.
            if (line.Length < backslashIndex + 2)
                return;

            if (!MaskedStringUtil.IsInsideStringLiteral(line, backslashIndex))
                continue;

            // The pair \r\n is recognised before a lone \r, so it becomes one vbCrLf rather than
            // vbCr and vbLf.
            if (line.Length > backslashIndex + 3 && line.Substring(backslashIndex, 4) == "\\r\\n")
            {
                ReplaceEscapeSequence(ref line, ref backslashIndex, 4, "vbCrLf");
                continue;
            }

            if (App.FromJava || App.FromCpp)
            {
                if (NumberUtil.IsOctalDigit(line[backslashIndex + 1]))
                {
                    string octalDigits = NumberUtil.ReadOctalDigits(line, backslashIndex + 1);
                    // The span is the backslash plus the octal digits.
                    ReplaceEscapeSequence(ref line, ref backslashIndex, 1 + octalDigits.Length, "ChrW(&O" + octalDigits + ").ToString()");
                    continue;
                }
            }

            if (line[backslashIndex + 1] == 'u' || !App.JavaSyntax && (line[backslashIndex + 1] == 'x' || line[backslashIndex + 1] == 'U'))
            {
                if (line.Length > backslashIndex + 2)
                {
                    bool replaced = false;
                    string hexDigits = ReadHexDigits(line, backslashIndex + 2);
                    // Four digits that GetEscapeLetter maps to a letter are replaced by that
                    // letter, keeping the backslash; backslashIndex steps back so the next search
                    // finds the same backslash and handles it as a one-letter escape.
                    if (hexDigits.Length == 4)
                    {
                        char escapeLetter = ParseUtil.GetEscapeLetter(line.Substring(backslashIndex + 2, 4));
                        if (escapeLetter != '\0')
                        {
                            line = MaskedStringUtil.ReplaceSubstring(line, backslashIndex + 1, 5, escapeLetter.ToString());
                            backslashIndex--;
                            replaced = true;
                        }
                    }
                    // Other hex escapes are replaced, backslash through last digit (2 plus the
                    // digit count), by a ChrW call; ToString turns the Char into a String inside
                    // the spliced expression.
                    if (!replaced)
                        ReplaceEscapeSequence(ref line, ref backslashIndex, 2 + hexDigits.Length, "ChrW(&H" + hexDigits + ").ToString()");
                }
            }
            else
            {
                // VB string literals have no escape sequences: a backslash is written as itself
                // and a quote is doubled, and these replacements stay inside the literal.
                char escapeLetter = line[backslashIndex + 1];
                if (escapeLetter == '\\')
                    line = MaskedStringUtil.ReplaceSubstring(line, backslashIndex, 2, "\\");
                else if (escapeLetter == '\'')
                    line = MaskedStringUtil.ReplaceSubstring(line, backslashIndex, 2, "'");
                else if (escapeLetter == '"')
                    line = MaskedStringUtil.ReplaceSubstring(line, backslashIndex, 2, "\"\"");
                else
                {
                    // Letters with no mapping are left as written.
                    string constant = GetCharacterConstant(escapeLetter, true);
                    if (constant.Length > 0)
                        ReplaceEscapeSequence(ref line, ref backslashIndex, 2, constant);
                }
            }
        }
    }

    /// <summary>
    /// Cuts a string literal at an escape and splices a replacement expression in; index is the
    /// backslash and length the escape's length. If the escape directly follows the opening quote,
    /// that quote is removed instead of closing the literal with `" + `; likewise a closing quote
    /// right after the escape is removed instead of reopening with ` + "`. Example: "a\tb" gives
    /// "a" + vbTab + "b", while "\t" gives vbTab alone. index moves back by ref when the leading
    /// quote is removed.
    /// </summary>
    private static void ReplaceEscapeSequence(ref string line, ref int index, int length, string replacement)
    {
        string prefix = "";
        if (index > 0)
        {
            // A quote before the escape that is itself preceded by a quote is half of a doubled
            // quote inside the literal, not the opening quote, so the literal is closed normally.
            if (line[index - 1] == '"' && (index < 2 || line[index - 2] != '"'))
            {
                line = line.Remove(index - 1, 1);
                index--;
            }
            else
                prefix = "\" + ";
        }

        string suffix = "";
        // The suffix is only considered when text follows the escape; an escape at the very end of
        // the line gets none.
        if (line.Length > index + length)
        {
            if (line[index + length] == '"')
                line = line.Remove(index + length, 1);
            else
                suffix = " + \"";
        }

        line = MaskedStringUtil.ReplaceSubstring(line, index, length, prefix + replacement + suffix);
    }

    private static string ReadHexDigits(string text, int start)
    {
        if (App.CSharpSyntax)
        {
            // In C# the escape letter decides the limit, so it is read from the character before
            // start.
            char escapeLetter = text[start - 1];
            for (int i = start; i < text.Length; i++)
            {
                if ((escapeLetter == 'u' || escapeLetter == 'x') && i == start + 4)
                    return text.Substring(start, 4);

                if (escapeLetter == 'U' && i == start + 8)
                    return text.Substring(start, 8);

                if (NumberUtil.HexDigits.IndexOf(text[i]) == -1)
                    return text.Substring(start, i - start);
            }
            // The text ended inside the digits, so everything from start is returned.
            return text.Substring(start);
        }

        if (App.CppSyntax)
        {
            for (int i = start; i < text.Length; i++)
            {
                if (NumberUtil.HexDigits.IndexOf(text[i]) == -1)
                    return text.Substring(start, i - start);
            }
            return text.Substring(start);
        }

        if (App.JavaSyntax)
        {
            for (int i = start; i < text.Length; i++)
            {
                if (i == start + 4)
                    return text.Substring(start, 4);

                if (NumberUtil.HexDigits.IndexOf(text[i]) == -1)
                    return text.Substring(start, i - start);
            }
            return text.Substring(start);
        }

        return "";
    }

    /// <summary>
    /// Converts C-family logical and bitwise operators into VB keywords: '^' and '^=' into Xor,
    /// "&amp;&amp;" and "||" into AndAlso and OrElse, single '&amp;', "&amp;=", '|', "|=" into And
    /// and Or, and '!' and '~' into Not, adding parentheses where VB's precedence would regroup the
    /// expression. Compound assignments expand to "= target op", so "a ^= b" becomes "a = a Xor b".
    /// </summary>
    public static void ConvertOperators(ref string line)
    {
        int caretIndex = -1;
        while ((caretIndex = MaskedStringUtil.IndexOf(line, '^', caretIndex + 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            // In C#, a '^' right after '.' or '[' is not exclusive-or (arr[^1] indexes from the
            // end) and is left.
            if (App.FromCSharp && caretIndex > 0)
            {
                char previous = MaskedStringUtil.PreviousChar(line, caretIndex - 1);
                if (previous == '.' || previous == '[')
                    continue;
            }

            if (caretIndex + 1 < line.Length && line[caretIndex + 1] == '=')
            {
                // In C++ an operator overload declaration, found by "Operator" before the '^=',
                // ends the method for this line.
                if (App.CppSyntax && MaskedStringUtil.LastIndexOf(line, "Operator", caretIndex, true) > -1)
                    return;

                // TokenBefore gives the assignment target, which is repeated after the '='.
                string target = ExpressionMethods.TokenBefore(line, caretIndex, TokenOptions.None).Trim();
                line = MaskedStringUtil.ReplaceSubstring(line, caretIndex, "^=".Length, " = " + target + " " + VBKeywords.Xor + " ");
                MaskedStringUtil.RemoveDoubleSpaces(ref line);
            }
            else
            {
                // A binary '^' may need grouping: in C it binds tighter than &&, || and |, but
                // VB's Xor binds looser than AndAlso, OrElse and Or, so "a && b ^ c" must become
                // "a && (b Xor c)".
                if (MaskedStringUtil.LastIndexOfWord(line, "Operator", caretIndex, true) == -1)
                {
                    string left = ExpressionMethods.TokenBefore(line, caretIndex, TokenOptions.None).Trim();
                    if (left.Length > 0)
                    {
                        // The left operand is located again as its last occurrence before the
                        // caret; an operand at index 0 needs no grouping and is skipped.
                        int leftIndex = StringExt.LastIndexOfText(line, left, caretIndex);
                        if (leftIndex > 0)
                        {
                            string beforeLeft = line.Substring(0, leftIndex).TrimEnd();
                            bool needsParentheses = StringExt.EndsWithText(beforeLeft, "&&") || StringExt.EndsWithText(beforeLeft, "||") || StringExt.EndsWithChar(beforeLeft, '|');
                            string right = ExpressionMethods.TokenAfter(line, caretIndex, TokenOptions.None).Trim();
                            int rightEnd = StringExt.IndexOfText(line, right, caretIndex) + right.Length;
                            // The right side is only checked when the left did not already require
                            // grouping.
                            if (!needsParentheses && rightEnd < line.Length)
                            {
                                string afterRight = line.Substring(rightEnd).TrimStart();
                                needsParentheses = StringExt.StartsWithText(afterRight, "&&") || StringExt.StartsWithText(afterRight, "||") || StringExt.StartsWithChar(afterRight, '|');
                            }
                            if (needsParentheses)
                            {
                                // ')' is inserted first because it lies right of the left operand;
                                // inserting '(' before leftIndex then moves the caret one place,
                                // hence caretIndex++.
                                line = line.Insert(rightEnd, ")");
                                line = line.Insert(leftIndex, "(");
                                caretIndex++;
                            }
                        }
                    }
                }
                line = MaskedStringUtil.ReplaceSubstring(line, caretIndex, 1, " " + VBKeywords.Xor + " ");
            }
        }

        // Replaced before the single '&' and '|' passes so those never split a doubled operator
        // into two And or Or keywords.
        line = MaskedStringUtil.ReplaceAll(line, "&&", " " + VBKeywords.AndAlso + " ", true, false, true);
        line = MaskedStringUtil.ReplaceAll(line, "||", " " + VBKeywords.OrElse + " ", true, false, true);

        int ampersandIndex = -1;
        while ((ampersandIndex = MaskedStringUtil.IndexOf(line, '&', ampersandIndex + 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            if (ampersandIndex > 0)
            {
                char previous = MaskedStringUtil.PreviousChar(line, ampersandIndex - 1);
                // A '&' not preceded by an identifier character, digit, ')', ']' or '"' is taken
                // as unary and skipped.
                if (!NameUtil.IsLetter(previous) && !char.IsDigit(previous) && previous != '_' && previous != ')' && previous != ']' && previous != '"')
                    continue;
            }

            // In C++ a '&' ending the line is left as it is.
            if (App.CppSyntax && ampersandIndex == line.Length - 1)
                continue;

            // "&H" is a VB hex literal prefix and must not become And.
            if (ampersandIndex + 1 < line.Length && line[ampersandIndex + 1] == 'H')
                continue;

            if (ampersandIndex + 1 < line.Length && line[ampersandIndex + 1] == '=')
            {
                if (App.CppSyntax && MaskedStringUtil.LastIndexOf(line, "Operator", ampersandIndex, true) > -1)
                    return;

                // The target is only used when found again before the operator; a space is added
                // after And when the value follows "&=" without one, so "flags &= mask" becomes
                // "flags = flags And mask".
                string target = ExpressionMethods.TokenBefore(line, ampersandIndex, TokenOptions.None);
                if (MaskedStringUtil.LastIndexOf(line, target, ampersandIndex, true) > -1)
                {
                    string space;
                    if (ampersandIndex + 2 < line.Length && line[ampersandIndex + 2] != ' ')
                        space = " ";
                    else
                        space = "";
                    line = MaskedStringUtil.ReplaceSubstring(line, ampersandIndex, 2, "= " + target + " " + VBKeywords.And + space);
                }
            }
            else
                line = MaskedStringUtil.ReplaceSubstring(line, ampersandIndex, 1, " " + VBKeywords.And + " ");
        }

        // '|' mirrors the '&' handling without the unary checks: "|=" expands to "= target Or",
        // any other '|' becomes " Or ".
        int pipeIndex = -1;
        while ((pipeIndex = MaskedStringUtil.IndexOf(line, '|', pipeIndex + 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            if (pipeIndex + 1 < line.Length && line[pipeIndex + 1] == '=')
            {
                if (App.CppSyntax && MaskedStringUtil.LastIndexOf(line, "Operator", pipeIndex, true) > -1)
                    return;

                string target = ExpressionMethods.TokenBefore(line, pipeIndex, TokenOptions.None);
                if (MaskedStringUtil.LastIndexOf(line, target, pipeIndex, true) > -1)
                {
                    string space;
                    if (pipeIndex + 2 < line.Length && line[pipeIndex + 2] != ' ')
                        space = " ";
                    else
                        space = "";
                    line = MaskedStringUtil.ReplaceSubstring(line, pipeIndex, 2, "= " + target + " " + VBKeywords.Or + space);
                }
            }
            else
                line = MaskedStringUtil.ReplaceSubstring(line, pipeIndex, 1, " " + VBKeywords.Or + " ");
        }

        // '!' and '~' both become Not, which VB uses for logical and bitwise negation alike.
        foreach (string notOperator in new string[] { "!", "~" })
        {
            // A space after the operator is removed first so "! x" and "!x" are handled alike.
            line = MaskedStringUtil.ReplaceAll(line, notOperator + " ", notOperator, true, false, true);

            int notIndex = -1;
            while ((notIndex = MaskedStringUtil.IndexOfWord(line, notOperator, notIndex + 1, true)) > -1)
            {
                if (App.CancelConversion)
                    return;

                // Outside Java, an operator declaration gets Not as its operator name and the
                // method returns at once, leaving later operators on the line unchanged.
                if (!App.JavaSyntax && MaskedStringUtil.LastIndexOfWord(line, "Operator", notIndex, true) > -1)
                {
                    line = MaskedStringUtil.ReplaceSubstring(line, notIndex, 1, "Not");
                    return;
                }

                // The operand is the token after the operator; with none, the operator is left and
                // the scan moves on.
                string operand = ExpressionMethods.TokenAfter(line, notIndex, TokenOptions.None);
                if (operand.Length == 0)
                    continue;

                int operandEnd = StringExt.IndexOfText(line, operand, notIndex + 1) + operand.Length;

                // The operand is wrapped in parentheses unless the text on both sides makes the
                // grouping plain.
                bool parenthesizeForBefore = true;
                if (notIndex > 0)
                {
                    // An opening bracket, comma or ')' before the operator needs no grouping on
                    // that side.
                    char previous = MaskedStringUtil.PreviousChar(line, notIndex - 1);
                    if (previous == '(' || previous == '[' || previous == ',' || previous == '{' || previous == ')')
                        parenthesizeForBefore = false;
                    else if (previous == '=')
                    {
                        // After an assignment '=' no grouping is needed; after "==" or "!=" it is,
                        // since VB's Not binds more loosely than comparisons, so "a == !b" gives
                        // "a == (Not b)".
                        int equalsIndex = line.LastIndexOf('=', notIndex - 1);
                        char beforeEquals = MaskedStringUtil.PreviousChar(line, equalsIndex - 1);
                        if (beforeEquals != '=' && beforeEquals != '!')
                            parenthesizeForBefore = false;
                    }
                    else
                    {
                        // A logical keyword, If, ElseIf, While, Return or any reserved word before
                        // the operator also makes grouping unnecessary.
                        string wordBefore = NameUtil.WordBefore(line, notIndex - 1);
                        if (wordBefore.Length > 0)
                        {
                            switch (wordBefore)
                            {
                                case "AndAlso":
                                case "OrElse":
                                case "And":
                                case "Or":
                                case "Xor":
                                case "If":
                                case "ElseIf":
                                case "While":
                                case "Return":
                                    parenthesizeForBefore = false;
                                    break;
                                default:
                                    if (ReservedWords.IsReservedWord(wordBefore))
                                        parenthesizeForBefore = false;
                                    break;
                            }
                        }
                    }
                }

                bool parenthesizeForAfter = true;
                if (!parenthesizeForBefore)
                {
                    // The right side is only examined when the left needed nothing: a '(' right
                    // after the operator, the line's end, a closing bracket or comma, a logical
                    // keyword, Then or another reserved word after the operand leaves it
                    // ungrouped.
                    if (MaskedStringUtil.NextChar(line, notIndex + 1) == '(')
                        parenthesizeForAfter = false;
                    else if (operand.Length > 0)
                    {
                        if (operandEnd == line.Length)
                            parenthesizeForAfter = false;
                        else
                        {
                            char next = MaskedStringUtil.NextChar(line, operandEnd);
                            if (next == ')' || next == ']' || next == ',' || next == '}')
                                parenthesizeForAfter = false;
                            else
                            {
                                string wordAfter = NameUtil.NameAfter(line, operandEnd);
                                if (wordAfter.Length > 0)
                                {
                                    if (wordAfter == "AndAlso" || wordAfter == "OrElse" || wordAfter == "And" || wordAfter == "Or" || wordAfter == "Xor" || wordAfter == "Then")
                                        parenthesizeForAfter = false;
                                    else if (ReservedWords.IsReservedWord(wordAfter))
                                        parenthesizeForAfter = false;
                                }
                            }
                        }
                    }
                }

                // Example: after the earlier passes "ok = a AndAlso !b" has AndAlso before and the
                // line end after, so it becomes "ok = a AndAlso Not b".
                if (parenthesizeForBefore || parenthesizeForAfter)
                {
                    // The operand's whole span is replaced by "(Not operand)", trimmed; if it
                    // cannot be located only the operator becomes "Not ".
                    if (operandEnd > 0 && operand.Length > 0)
                        line = MaskedStringUtil.ReplaceSubstring(line, notIndex, operandEnd - notIndex, "(Not " + operand.Trim() + ")");
                    else
                        line = MaskedStringUtil.ReplaceSubstring(line, notIndex, 1, "Not ");
                }
                else
                    line = MaskedStringUtil.ReplaceSubstring(line, notIndex, 1, "Not ");
            }
        }

        // Padding around the inserted keywords can leave double spaces, collapsed once here.
        MaskedStringUtil.RemoveDoubleSpaces(ref line);
    }

    /// <summary>
    /// Pulls C-style assignments used inside expressions into separate statements, since in a VB
    /// expression '=' compares. Handled forms: "(a = b).Member", an assignment in round brackets,
    /// "Select Case x = expr", chained "a = b = c" and "Return x = y". Each extracted statement is
    /// inserted before or after the line with an ExtractedAssignmentWithinExpression note; forms it
    /// cannot extract, such as those inside square brackets, add an AssignmentsWithinExpressions
    /// note. A plain "x = y" line is left unchanged.
    /// </summary>
    public static void ExtractAssignmentsWithinExpressions(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, ref bool declarationsAdded)
    {
        bool assignmentWithinExpression = false;

        // "(target = value)" at the line start followed by '.' or '[': the assignment is emitted
        // before the line and the group is replaced by value, so "(a = b).Run()" becomes "a = b"
        // then "b.Run()".
        if (line.IndexOf('=') > -1 && MaskedStringUtil.MatchesAt(line, 0, '(', true))
        {
            int openIndex = line.IndexOf('(');
            int closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
            if (closeIndex > -1 && closeIndex < line.Length - 1)
            {
                char charAfter = MaskedStringUtil.NextChar(line, closeIndex + 1);
                if (charAfter == '.' || charAfter == '[')
                {
                    int equalsIndex = line.IndexOf('=');
                    // The first '=' must be inside the brackets and be a lone '=', not part of
                    // "==" or "!=".
                    if (equalsIndex < closeIndex && line[equalsIndex + 1] != '=' && line[equalsIndex - 1] != '!')
                    {
                        string target = line.Substring(openIndex + 1, equalsIndex - openIndex - 1).Trim();
                        string value = line.Substring(equalsIndex + 1, closeIndex - equalsIndex - 1).Trim();
                        if (NameUtil.IsIdentifier(target) && NameUtil.IsIdentifier(value))
                        {
                            string assignment = target + " = " + value;
                            LineContext context = ExpressionMethods.CreateLineContext(line);
                            assignment = LineConverter.ConvertStatement(assignment, true, null, false);
                            ExpressionMethods.InsertStatementBefore(ref line, context, output, assignment, lines, lineIndex, ref declarationsAdded, assignment, "");
                            line = MaskedStringUtil.GetIndentation(line) + value + line.Substring(closeIndex + 1);
                            ConversionNotes.Add(WarningKind.ExtractedAssignmentWithinExpression);
                            return;
                        }
                    }
                }
            }
        }

        bool assignmentFound = false;
        int index = line.Length;
        int assignmentIndex = -1;
        // Scans '=' signs from right to left; assignmentFound records that a plain assignment was
        // seen to the right, and assignmentIndex where it starts, which identifies chained
        // assignments.
        while (index > 0 && (index = MaskedStringUtil.LastIndexOf(line, '=', index - 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            char charBefore = '\0';
            if (index > 0)
            {
                // For "==" both characters are skipped: index moves onto the first '=' and the
                // next search starts before it.
                if (line.Substring(index - 1, 2) == "==")
                {
                    index--;
                    continue;
                }

                // ":=", "<=", ">=" and "!=" are not assignments; in C++ "[=" and ",=" are skipped
                // too.
                charBefore = MaskedStringUtil.PreviousChar(line, index - 1);
                if (charBefore == ':' || charBefore == '<' || charBefore == '>')
                    continue;

                if (charBefore == '!' || App.CppSyntax && (charBefore == '[' || charBefore == ','))
                    continue;
            }

            // C# "=>" and any '=' inside braces are skipped; in C++ also any '=' inside braces.
            if (App.CSharpSyntax && ((line.Length > index + 1 && line[index + 1] == '>') || StringUtil.IsInsideBrackets(line, index, BracketKind.Curly)))
                continue;

            if (App.CppSyntax && StringUtil.IsInsideBrackets(line, index, BracketKind.Curly))
                continue;

            // In C# a line containing an inline Function( or Sub( has every '=' skipped.
            if (App.CSharpSyntax)
            {
                if (MaskedStringUtil.IndexOfWord(line, VBKeywords.Function + "(", 0, true) > -1 || MaskedStringUtil.IndexOfWord(line, VBKeywords.Sub + "(", 0, true) > -1)
                {
                    assignmentWithinExpression = false;
                    continue;
                }
            }

            // C# query syntax: on a line containing From but not starting with it, an '=' left of
            // an already found assignment counts as embedded, unless it follows Let, is followed
            // by "(From", Group or From, or From opens a collection initializer "From {".
            if (App.CSharpSyntax && MaskedStringUtil.IndexOfWord(line, "From", 0, true) > -1 && !MaskedStringUtil.MatchesAt(line, 0, "From", true, false, true))
            {
                if (!MaskedStringUtil.MatchesAt(line, index + 1, "(From", true, true, true))
                {
                    string nextWord = NameUtil.NameAfter(line, index + 1);
                    if (nextWord != "Group" && nextWord != "From")
                    {
                        int fromIndex = MaskedStringUtil.IndexOfWord(line, "From", 0, true);
                        if (MaskedStringUtil.NextChar(line, fromIndex + "From".Length) != '{')
                        {
                            string wordBefore = NameUtil.WordBefore(line, index - 1);
                            if (wordBefore.Length > 0)
                            {
                                int wordIndex = StringExt.LastIndexOfText(line, wordBefore, index);
                                if (NameUtil.WordBefore(line, wordIndex - 1) != "Let" && assignmentFound)
                                    assignmentWithinExpression = true;
                            }
                            else if (assignmentFound)
                                assignmentWithinExpression = true;
                        }
                    }
                }
            }
            else if (StringUtil.IsInsideBrackets(line, index, BracketKind.Square))
                assignmentWithinExpression = true;
            else if (StringUtil.IsInsideBrackets(line, index, BracketKind.Round))
            {
                // Round-bracket case: when the text between the enclosing '(' and the '=' is a
                // simple target, the assignment is moved out of the brackets.
                int openIndex = StringUtil.IndexOfEnclosingBracket(line, index, BracketKind.Round);
                if (openIndex > -1)
                {
                    int closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
                    if (closeIndex > -1)
                    {
                        string target = line.Substring(openIndex + 1, index - openIndex - 1).Trim();
                        if (!ExpressionMethods.IsComplexExpression(target))
                        {
                            // The bracketed assignment is converted on its own and may come back
                            // as several lines, each inserted before the current line.
                            string assignment = StringUtil.TrimmedContentsInBrackets(line, openIndex, closeIndex);
                            LineContext context = ExpressionMethods.CreateLineContext(line);
                            assignment = LineConverter.ConvertStatement(assignment, true, null, false);
                            foreach (string assignmentLine in new List<string>(MaskedStringUtil.SplitLines(assignment)))
                            {
                                string statement = assignmentLine.TrimEnd('\r');
                                ExpressionMethods.InsertStatementBefore(ref line, context, output, statement, lines, lineIndex, ref declarationsAdded, assignment, "");
                            }

                            string wordBefore = NameUtil.WordBefore(line, openIndex - 1);
                            // The group stays bracketed after ')' or a word that is not a type
                            // keyword, a call or indexer: "Foo(x = 5)" becomes "Foo(x)" after "x =
                            // 5" is inserted; otherwise the brackets are dropped.
                            if (MaskedStringUtil.PreviousChar(line, openIndex - 1) == ')' || wordBefore.Length > 0 && !ReservedWords.IsTypeKeyword(wordBefore))
                            {
                                if (closeIndex + 1 < line.Length)
                                    line = line.Substring(0, openIndex) + "(" + target + ")" + line.Substring(closeIndex + 1);
                                else
                                    line = line.Substring(0, openIndex) + "(" + target + ")";
                            }
                            else if (closeIndex + 1 < line.Length)
                                line = line.Substring(0, openIndex) + target + line.Substring(closeIndex + 1);
                            else
                                line = line.Substring(0, openIndex) + target;

                            if (App.CancelConversion)
                                return;

                            // The rewritten line may hold further embedded assignments, so the
                            // method runs again on it before returning.
                            ExtractAssignmentsWithinExpressions(ref line, output, lines, ref lineIndex, ref declarationsAdded);
                            ConversionNotes.Add(WarningKind.ExtractedAssignmentWithinExpression);
                            return;
                        }
                    }
                }
                // A bracketed assignment with a complex target is only reported.
                assignmentWithinExpression = true;
            }
            else if (MaskedStringUtil.MatchesAt(line, 0, VBKeywords.SelectCase, true, true, true))
            {
                // The selector is the text between Select Case and the '='; a simple one is
                // assigned first, so "Select Case x = Next()" becomes "x = Next()" then "Select
                // Case x".
                string selector = line.Substring(0, index).Trim().Substring(VBKeywords.SelectCase.Length).Trim();
                if (!ExpressionMethods.IsComplexExpression(selector))
                {
                    string assignment = selector + " = " + line.Substring(index + 1).TrimStart();
                    LineContext context = ExpressionMethods.CreateLineContext(line);
                    assignment = LineConverter.ConvertStatement(assignment, true, null, false);
                    ExpressionMethods.InsertStatementBefore(ref line, context, output, assignment, lines, lineIndex, ref declarationsAdded, assignment, "");
                    line = MaskedStringUtil.GetIndentation(line) + "Select Case " + selector;
                    ConversionNotes.Add(WarningKind.ExtractedAssignmentWithinExpression);
                    return;
                }
                assignmentWithinExpression = true;
            }
            else if (assignmentFound)
            {
                // Chained assignment: this '=' lies left of one already seen; declarations with
                // several comma-separated declarators are only reported.
                string firstWord = NameUtil.FirstWordAt(line, 0);
                bool isDeclaration = firstWord == VBKeywords.Dim || firstWord == VBKeywords.Const || firstWord == VBKeywords.Static
                    || firstWord == VBKeywords.ReadOnly || firstWord == VBKeywords.Public || firstWord == VBKeywords.Protected
                    || firstWord == VBKeywords.Friend || firstWord == VBKeywords.Private || firstWord == VBKeywords.Shared;
                if (!(isDeclaration && MaskedStringUtil.SplitOutsideBrackets(line, ',', false).Length > 1))
                {
                    if (lines != null)
                    {
                        // Example: in "a = b = 5" the right '=' was recorded first; here the
                        // operand is "b", the line becomes "b = 5" and "a = b" is inserted after
                        // it. The inserted assignment is dropped when both its sides are equal.
                        string operand = ExpressionMethods.TokenAfter(line, index, TokenOptions.None);
                        if (operand.Length > 0)
                        {
                            int operandIndex = MaskedStringUtil.IndexOf(line, operand, index, false, true);
                            if (operandIndex > -1)
                            {
                                string assignment = line.Substring(0, assignmentIndex).Trim();
                                string rest = line.Substring(operandIndex).Trim();
                                line = MaskedStringUtil.GetIndentation(line) + rest;
                                int equalsIndex = assignment.IndexOf('=');
                                if (equalsIndex > -1 && assignment.Substring(0, equalsIndex).Trim() != assignment.Substring(equalsIndex + 1).Trim())
                                {
                                    bool added = false;
                                    LineContext context = ExpressionMethods.CreateLineContext(line);
                                    // InsertStatementAfter is used because the extracted
                                    // assignment reads the variable set by the current line.
                                    ExpressionMethods.InsertStatementAfter(ref line, context, lines, lineIndex, assignment, ref added, true);
                                }
                                ConversionNotes.Add(WarningKind.ExtractedAssignmentWithinExpression);
                                return;
                            }
                        }
                    }
                    assignmentWithinExpression = true;
                }
            }
            else if (MaskedStringUtil.IndexOf(line, "Operator", 0, false, true) == -1)
            {
                // First plain assignment seen from the right; for compound operators such as "+="
                // the recorded index is the operator character, so text before it excludes the
                // operator.
                assignmentFound = true;
                if (charBefore == '+' || charBefore == '-' || charBefore == '*' || charBefore == '/' || charBefore == '%' || charBefore == '&' || charBefore == '|')
                    assignmentIndex = index - 1;
                else
                    assignmentIndex = index;
            }
        }

        // "Return x = y": the assignment and then "Return x" are inserted after the current line,
        // which becomes "ignore" so it is dropped; lineIndex ends on the Return line.
        if (assignmentIndex > -1 && MaskedStringUtil.MatchesAt(line, 0, VBKeywords.Return + " ", true, true, true))
        {
            string returnLine = line.Substring(0, assignmentIndex).TrimEnd();
            // The assignment line is the line without its leading Return keyword, keeping the
            // indentation.
            string assignmentLine = MaskedStringUtil.GetIndentation(line) + line.TrimStart().Substring(Keywords.Return.Length).TrimStart();
            lineIndex++;
            lines.Insert(lineIndex, assignmentLine);
            lineIndex++;
            lines.Insert(lineIndex, returnLine);
            line = "ignore";
            return;
        }

        // Reached only when nothing was extracted.
        if (assignmentWithinExpression)
            ConversionNotes.Add(WarningKind.AssignmentsWithinExpressions);
    }

    /// <summary>
    /// Converts C-style casts "(Type)expr" into VB conversion calls chosen by GetCastExpression.
    /// Each '(' is tried with ParseUtil.TryParseCast; after a replacement the scan resumes at the
    /// '(' of the inserted call, so casts nested in the operand are converted too. When the cast
    /// sits just inside a leading '(', that outer pair is removed, so "((Foo)x).Bar()" loses its
    /// outer brackets around the new call.
    /// </summary>
    public static void ConvertCasts(ref string line, List<string> lines, int lineIndex, bool isCharContext)
    {
        int openIndex = -1;
        while ((openIndex = MaskedStringUtil.IndexOf(line, '(', openIndex + 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            int closeIndex;
            string castType, castExpression;
            if (ParseUtil.TryParseCast(ref line, openIndex, out closeIndex, out castType, out castExpression))
            {
                // expressionEnd is taken before trimming: closeIndex plus the untrimmed operand
                // length marks where the operand ends in the line.
                int expressionEnd = closeIndex + castExpression.Length;
                castExpression = castExpression.Trim();
                castExpression = ExpressionMethods.RemoveEnclosingParentheses(castExpression);

                if (App.CppSyntax)
                {
                    // C++: when the operand starts with "([&", only the cast's bracket group is
                    // removed.
                    if (StringExt.StartsWithText(castExpression, "([&"))
                    {
                        line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                        continue;
                    }
                }
                else if (castExpression.Trim().Length == 0 && expressionEnd + 1 < line.Length)
                {
                    // In C# and Java, an empty operand followed by "=>" or "->" makes the parsed
                    // bracket group be removed instead of converted.
                    string afterCast = line.Substring(expressionEnd + 1).TrimStart();
                    if (App.CSharpSyntax && StringExt.StartsWithText(afterCast, "=>") || App.JavaSyntax && StringExt.StartsWithText(afterCast, "->"))
                    {
                        line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                        continue;
                    }
                }

                bool castAtStart = false;
                // The cast's '(' is the second character after the whitespace count and the line
                // starts with '(': the extra outer bracket pair is removed after the replacement.
                if (openIndex == 1 + line.Length - line.Trim().Length && MaskedStringUtil.MatchesAt(line, 0, '(', true))
                    castAtStart = true;

                string replacement = GetCastExpression(castType, castExpression, isCharContext);
                // "Not(" would join the keyword to the call, so a space is inserted and both
                // indices move.
                if (MaskedStringUtil.LastIndexOf(line, VBKeywords.Not, openIndex, true) == openIndex - 3)
                {
                    line = line.Insert(openIndex, " ");
                    openIndex++;
                    expressionEnd++;
                }

                // Everything from the cast's '(' through the end of its operand is replaced by the
                // conversion call.
                line = MaskedStringUtil.ReplaceSubstring(line, openIndex, 1 + expressionEnd - openIndex, replacement);
                // Moving openIndex to the call's own '(' makes the next search start inside its
                // arguments.
                openIndex += replacement.IndexOf('(');

                if (castAtStart)
                {
                    // The outer bracket is the first non-blank character; its closing partner is
                    // removed first so the start index stays valid.
                    int startIndex = line.Length - line.Trim().Length;
                    int endIndex = StringUtil.IndexOfEndOfBracketSection(line, startIndex);
                    line = line.Remove(endIndex, 1);
                    line = line.Remove(startIndex, 1);
                    openIndex--;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the VB conversion for casting expression to castType. Object on either side, or
    /// Nothing, uses DirectCast. Integral targets from a Char, a char-typed value, an indexed
    /// string or in char context use AscW. Otherwise the type's conversion function is used, CChar
    /// becoming ChrW for numeric sources and integral conversions from floating or unknown sources
    /// wrapping System.Math.Truncate, because VB's CInt and its relatives round where C-style casts
    /// truncate. Related reference types use DirectCast, the rest CType. Empty input returns an
    /// empty string.
    /// </summary>
    public static string GetCastExpression(string castType, string expression, bool isCharContext)
    {
        if (expression.Length == 0 || castType.Length == 0)
            return "";

        if (expression == VBKeywords.Nothing)
            return "DirectCast(" + expression + ", " + castType + ")";

        string expressionType, expressionTypeArguments, expressionArraySuffix;
        // typeKnown is kept separately because the Truncate decision below treats an unresolved
        // type like a floating one.
        bool typeKnown = TypeUtil.TryGetVariableType(expression, out expressionType, out expressionTypeArguments, out expressionArraySuffix, false, false);
        PrimitiveTypesEnum expressionPrimitiveType;
        if (expressionType.Length > 0)
            expressionPrimitiveType = TypeUtil.GetPrimitiveType(expressionType);
        else
            expressionPrimitiveType = PrimitiveTypesEnum.None;
        // Generic parameter count of the expression's type, used by the inheritance lookups.
        int expressionTypeParameterCount = expressionTypeArguments.Length > 0 ? GenericUtil.CountTypeParameters(expressionTypeArguments) : 0;

        if (expressionPrimitiveType == PrimitiveTypesEnum.Object)
            return "DirectCast(" + expression + ", " + castType + ")";

        PrimitiveTypesEnum targetType = TypeUtil.GetPrimitiveType(castType);
        if (targetType == PrimitiveTypesEnum.Object)
            return "DirectCast(" + expression + ", " + castType + ")";

        string conversionFunction = "";
        if (TypeUtil.IsIntegerType(targetType))
        {
            // An integral cast of a character yields its code, which VB gets with AscW.
            if (expressionPrimitiveType == PrimitiveTypesEnum.Char)
                conversionFunction = "AscW";
            else if (expressionType.Length > 0)
            {
                if (TypeUtil.IsCharType(expressionType, expressionTypeArguments))
                    conversionFunction = "AscW";
                else if (expressionPrimitiveType == PrimitiveTypesEnum.String)
                {
                    // A String-typed expression counts as a character when the caller says so or
                    // it ends in an indexer ']'.
                    if (isCharContext)
                        conversionFunction = "AscW";
                    else if (StringExt.EndsWithChar(expression, ']'))
                        conversionFunction = "AscW";
                }
            }
        }

        if (conversionFunction.Length == 0)
            conversionFunction = GetConversionFunction(castType);

        if (conversionFunction.Length > 0)
        {
            // Converting a number to Char takes ChrW in VB, so numeric sources (literals in any
            // base, numeric types, AscW results) switch CChar to ChrW.
            if (conversionFunction == "CChar")
            {
                if (MaskedStringUtil.IndexOfWord(expression, "AscW(", 0, true) > -1)
                    conversionFunction = "ChrW";
                else if (NumberUtil.IsIntegerLiteral(expression))
                    conversionFunction = "ChrW";
                else if (NumberUtil.IsHexLiteral(expression))
                    conversionFunction = "ChrW";
                else if (NumberUtil.IsOctalLiteral(expression))
                    conversionFunction = "ChrW";
                else if (NumberUtil.IsBinaryLiteral(expression))
                    conversionFunction = "ChrW";
                else if (expressionType.Length > 0 && TypeUtil.IsNumericType(NameUtil.NameAfter(expressionType, 0), expressionTypeArguments))
                    conversionFunction = "ChrW";
            }

            // Expressions starting with '&' and char-context casts get the plain call without
            // truncation.
            if (!StringExt.StartsWithChar(expression, '&') && !isCharContext)
            {
                if (conversionFunction == "CSByte" || conversionFunction == "CShort" || conversionFunction == "CInt" || conversionFunction == "CLng"
                    || conversionFunction == "CByte" || conversionFunction == "CUShort" || conversionFunction == "CUInt" || conversionFunction == "CULng")
                {
                    // From C# or C++, IntPtr and UIntPtr targets skip the truncation logic.
                    if (!App.FromCSharp && !App.FromCpp || targetType != PrimitiveTypesEnum.IntPtr)
                    {
                        if (!App.FromCSharp && !App.FromCpp || targetType != PrimitiveTypesEnum.UIntPtr)
                        {
                            if (App.CppSyntax)
                            {
                                // In C++ syntax, "Handle" and "Me->Handle" are converted with
                                // ToInt32() instead.
                                if (expression == "Handle" || expression == "Me->Handle")
                                    return expression + ".ToInt32()";
                            }

                            // Example: (int)d with d known as Double gives
                            // CInt(System.Math.Truncate(d)); with d known as Long it gives
                            // CInt(d). An unresolved type is wrapped too.
                            if (!typeKnown || expressionPrimitiveType == PrimitiveTypesEnum.Double || expressionPrimitiveType == PrimitiveTypesEnum.Float || expressionPrimitiveType == PrimitiveTypesEnum.Decimal)
                                return conversionFunction + "(System.Math.Truncate(" + expression + "))";

                            return conversionFunction + "(" + expression + ")";
                        }
                    }
                }
            }

            return conversionFunction + "(" + expression + ")";
        }

        // Reached only when no conversion function applies; unsigned targets from C# or C++ still
        // get their VB functions.
        if (App.FromCSharp || App.FromCpp)
        {
            if (targetType == PrimitiveTypesEnum.UnsignedShort)
                return "CUShort(" + expression + ")";
            if (targetType == PrimitiveTypesEnum.UnsignedInt)
                return "CUInt(" + expression + ")";
            if (targetType == PrimitiveTypesEnum.UnsignedLong)
                return "CULng(" + expression + ")";
        }

        // Target mapped to the enum's default value: interfaces and inheritance in either
        // direction, looked up in TypeDatabase, use DirectCast.
        if (targetType == default(PrimitiveTypesEnum))
        {
            if (TypeDatabase.Instance.IsInterface(castType, 0))
                return "DirectCast(" + expression + ", " + castType + ")";

            if (expressionType.Length > 0 && TypeDatabase.Instance.IsInterface(expressionType, 0))
                return "DirectCast(" + expression + ", " + castType + ")";

            string baseTypeName, typeArguments, typeSuffix;
            // The cast type is split into base name and type arguments so the lookups use the bare
            // name and the parameter count.
            ExpressionMethods.ParseTypeName(castType, out baseTypeName, out typeArguments, out typeSuffix);
            // With App.LogUnknownTypes set, each cast target reaching this point is logged by its
            // base name, whether or not the database knows it.
            if (App.LogUnknownTypes)
                UnknownTypeLog.Add(baseTypeName);

            if (expressionType.Length > 0 && TypeDatabase.Instance.InheritsFrom(expressionType, expressionTypeParameterCount, baseTypeName, GenericUtil.CountTypeParameters(typeArguments)))
                return "DirectCast(" + expression + ", " + castType + ")";

            if (baseTypeName.Length > 0)
            {
                int typeParameterCount = typeArguments.Length > 0 ? GenericUtil.CountTypeParameters(typeArguments) : 0;
                if (TypeDatabase.Instance.InheritsFrom(baseTypeName, typeParameterCount, expressionType, expressionTypeParameterCount))
                    return "DirectCast(" + expression + ", " + castType + ")";
            }
        }

        if (App.FromJava)
            return "CType(" + expression + ", " + castType + ")";

        // Outside Java, trailing '*' and spaces are trimmed, so a C++ pointer type "Foo *" becomes
        // "Foo".
        return "CType(" + expression + ", " + castType.TrimEnd('*', ' ') + ")";
    }

    /// <summary>
    /// Classifies the "++" or "--" at operatorIndex: prefix when the next non-blank text starts an
    /// identifier that is not a keyword, postfix otherwise (line end, a keyword, or punctuation).
    /// Example: in "++i" the text after is "i", so prefix; in "i++;" it is ";", so postfix.
    /// </summary>
    private static void DeterminePrefixOrPostfix(string line, int operatorIndex, out bool isPrefix, out bool isPostfix)
    {
        if (operatorIndex + 2 >= line.Length)
        {
            isPostfix = true;
            isPrefix = false;
            return;
        }

        string afterOperator = line.Substring(operatorIndex + 2).Trim();
        if (afterOperator.Length > 0 && NameUtil.IsIdentifierStart(afterOperator[0]))
        {
            if (ReservedWords.IsKeyword(NameUtil.NameAfter(afterOperator, 0)))
            {
                isPrefix = false;
                isPostfix = true;
                return;
            }

            isPrefix = true;
            isPostfix = false;
            return;
        }

        isPostfix = true;
        isPrefix = false;
    }

    /// <summary>
    /// Rewrites "++" and "--" into "+= 1" and "-= 1", in place or as statements inserted around the
    /// line. First a bracketed "(x += 1)" or "(x -= 1)" becomes "++x" or "--x" so it takes the
    /// prefix path: "Foo(i += 1)" becomes "Foo(++i)", and "(i += 1)" becomes "++i". Then every
    /// "++", then every "--", is classified by DeterminePrefixOrPostfix and handed to the matching
    /// converter; declarationsAdded is passed through the prefix path to InsertStatementBefore.
    /// </summary>
    public static void ConvertIncrementDecrement(ref string line, List<string> lines, int lineIndex, StringBuilder output, out bool declarationsAdded)
    {
        declarationsAdded = false;

        foreach (string operatorSymbol in new string[] { "+", "-" })
        {
            int assignmentIndex = -1;
            while ((assignmentIndex = MaskedStringUtil.IndexOf(line, operatorSymbol + "=", assignmentIndex + 1, false, true)) > -1)
            {
                if (App.CancelConversion)
                    return;

                int afterOperator = assignmentIndex + (operatorSymbol + "=").Length;
                // Only "+= 1" or "-= 1" directly followed by ')' qualifies; IndexOf finds the '1'
                // NextChar just saw.
                if (afterOperator < line.Length && MaskedStringUtil.NextChar(line, afterOperator) == '1')
                {
                    int oneIndex = line.IndexOf('1', assignmentIndex);
                    if (oneIndex + 1 < line.Length && MaskedStringUtil.NextChar(line, oneIndex + 1) == ')')
                    {
                        int closeIndex = line.IndexOf(')', assignmentIndex);
                        int openIndex = StringUtil.IndexOfStartOfBracketSection(line, closeIndex);
                        if (openIndex > -1)
                        {
                            string variable = line.Substring(openIndex + 1, assignmentIndex - openIndex - 1).Trim();
                            if (NameUtil.IsIdentifier(variable))
                            {
                                // An identifier character before '(' means the bracket is an
                                // argument list, so it stays and only its contents are replaced.
                                if (openIndex > 0 && NameUtil.IsIdentifierChar(line[openIndex - 1]))
                                    line = MaskedStringUtil.ReplaceSubstring(line, openIndex + 1, closeIndex - openIndex - 1, operatorSymbol + operatorSymbol + variable);
                                else
                                    line = MaskedStringUtil.ReplaceSubstring(line, openIndex, 1 + closeIndex - openIndex, operatorSymbol + operatorSymbol + variable);
                            }
                        }
                    }
                }
            }
        }

        int incrementIndex = -1;
        while ((incrementIndex = MaskedStringUtil.IndexOf(line, "++", incrementIndex + 1, false, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            // In C++ a "++" after '*', or after a pointer variable that is itself preceded by '*',
            // is left alone.
            if (App.FromCpp && incrementIndex > 0)
            {
                if (MaskedStringUtil.PreviousChar(line, incrementIndex - 1) == '*')
                    continue;

                string wordBefore = NameUtil.WordBefore(line, incrementIndex - 1);
                if (wordBefore.Length > 0 && TypeDatabase.Instance.IsPointerVariable(wordBefore))
                {
                    int wordIndex = StringExt.LastIndexOfText(line, wordBefore, incrementIndex - 1);
                    if (wordIndex > 0 && MaskedStringUtil.PreviousChar(line, wordIndex - 1) == '*')
                        continue;
                }
            }

            bool isPrefix, isPostfix;
            DeterminePrefixOrPostfix(line, incrementIndex, out isPrefix, out isPostfix);
            if (isPrefix)
                ConvertPrefixOperator(ref line, incrementIndex, '+', lines, lineIndex, output, ref declarationsAdded);
            else if (isPostfix)
                ConvertPostfixOperator(ref line, incrementIndex, '+', lines, lineIndex);
        }

        // Collapses a doubled space before "+= 1" that the rewrites can leave.
        line = MaskedStringUtil.ReplaceAll(line, "  += 1", " += 1", true, false, true);

        int decrementIndex = -1;
        while ((decrementIndex = MaskedStringUtil.IndexOf(line, "--", decrementIndex + 1, false, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            if (App.FromCpp && decrementIndex > 0)
            {
                if (MaskedStringUtil.PreviousChar(line, decrementIndex - 1) == '*')
                    continue;

                string wordBefore = NameUtil.WordBefore(line, decrementIndex - 1);
                if (wordBefore.Length > 0 && TypeDatabase.Instance.IsPointerVariable(wordBefore))
                {
                    int wordIndex = StringExt.LastIndexOfText(line, wordBefore, decrementIndex - 1);
                    if (wordIndex > 0 && MaskedStringUtil.PreviousChar(line, wordIndex - 1) == '*')
                        continue;
                }
            }

            bool isPrefix, isPostfix;
            DeterminePrefixOrPostfix(line, decrementIndex, out isPrefix, out isPostfix);
            if (isPrefix)
                ConvertPrefixOperator(ref line, decrementIndex, '-', lines, lineIndex, output, ref declarationsAdded);
            else if (isPostfix)
                ConvertPostfixOperator(ref line, decrementIndex, '-', lines, lineIndex);
        }

        line = MaskedStringUtil.ReplaceAll(line, "  -= 1", " -= 1", true, false, true);
    }

    /// <summary>
    /// Handles "++x" or "--x". With &amp;&amp; or || before it only a note is added, since the
    /// increment would depend on short-circuiting. A line holding only the increment becomes "x +=
    /// 1"; in a For header " += 1" goes after the variable. Otherwise, when the line ends in "=
    /// ++x" or this is the variable's first whole-word use on the line, the operator is removed and
    /// "x += 1" is converted and inserted before the line: "y = ++x" becomes "x += 1" then "y = x".
    /// Other cases only add a note.
    /// </summary>
    private static void ConvertPrefixOperator(ref string line, int operatorIndex, char operatorSymbol, List<string> lines, int lineIndex, StringBuilder output, ref bool declarationsAdded)
    {
        if (operatorIndex > 0)
        {
            string beforeOperator = line.Substring(0, operatorIndex).TrimEnd();
            if (beforeOperator.Contains("&&") || beforeOperator.Contains("||"))
            {
                ConversionNotes.Add(WarningKind.AssignmentsWithinExpressions);
                return;
            }
        }

        string variable = ExpressionMethods.TokenAfter(line, operatorIndex + 1, TokenOptions.None).Trim();
        if (variable.Length > 0)
        {
            string trimmedLine = line.TrimStart();
            string doubledOperator = operatorSymbol.ToString() + operatorSymbol.ToString();
            // Whitespace is ignored here, so "++ x" alone on a line also matches.
            if (doubledOperator + StringExt.RemoveWhitespace(variable) == StringExt.RemoveWhitespace(trimmedLine))
            {
                line = MaskedStringUtil.GetIndentation(line) + variable + " " + operatorSymbol + "= 1";
                return;
            }

            if (MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.For, false, false, true))
            {
                int variableIndex = StringExt.IndexOfText(line, variable, operatorIndex);
                if (variableIndex > -1)
                {
                    // The text is inserted after the variable first, then the two operator
                    // characters before it are removed, so operatorIndex is still correct for the
                    // removal.
                    line = line.Insert(variableIndex + variable.Length, " " + operatorSymbol + "= 1");
                    line = line.Remove(operatorIndex, 2);
                    return;
                }
            }
            else
            {
                bool extract = false;
                if (StringExt.EndsWithText(StringExt.RemoveWhitespace(trimmedLine), doubledOperator + variable) && MaskedStringUtil.PreviousChar(line, operatorIndex - 1) == '=')
                    extract = true;
                else
                {
                    int variableIndex = StringExt.IndexOfText(line, variable, operatorIndex);
                    if (variableIndex > -1)
                    {
                        // If the variable appears earlier on the line, incrementing before the
                        // statement would change that earlier read, so extraction is refused with
                        // a note.
                        if (MaskedStringUtil.IndexOfWord(line, variable, 0, true) == variableIndex)
                            extract = true;
                        else
                            ConversionNotes.Add(WarningKind.AssignmentsWithinExpressions);
                    }
                }

                if (extract)
                {
                    line = line.Remove(operatorIndex, 2);
                    string statement = variable + " " + operatorSymbol + "= 1";
                    LineContext context = ExpressionMethods.CreateLineContext(line);
                    statement = LineConverter.ConvertStatement(statement, true, null, false);
                    ExpressionMethods.InsertStatementBefore(ref line, context, output, statement, lines, lineIndex, ref declarationsAdded, statement, "");
                    ConversionNotes.Add(WarningKind.ExtractedAssignmentWithinExpression);
                }
            }
        }
    }

    /// <summary>
    /// Handles "x++" or "x--". Short-circuit context only adds a note. Alone on a line or in a For
    /// header, the operator is replaced in place by " += 1" or " -= 1". Otherwise, when lines is
    /// given, the operator is removed and "x += 1;" is inserted after the line, so the statement
    /// still reads the old value: "y = x++" becomes "y = x" then the increment. Loop While and
    /// Select Case lines, and a later use of the variable on the line, get a note instead.
    /// </summary>
    private static void ConvertPostfixOperator(ref string line, int operatorIndex, char operatorSymbol, List<string> lines, int lineIndex)
    {
        if (operatorIndex > 0)
        {
            string beforeOperator = line.Substring(0, operatorIndex).TrimEnd();
            if (beforeOperator.Contains("&&") || beforeOperator.Contains("||"))
            {
                ConversionNotes.Add(WarningKind.AssignmentsWithinExpressions);
                return;
            }
        }

        string variable = ExpressionMethods.TokenBefore(line, operatorIndex, TokenOptions.None).Trim();
        if (variable.Length > 0)
        {
            string trimmedLine = line.TrimStart();
            string doubledOperator = operatorSymbol.ToString() + operatorSymbol.ToString();
            if (StringExt.RemoveWhitespace(variable) + doubledOperator == StringExt.RemoveWhitespace(trimmedLine))
            {
                line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex, 2, " " + operatorSymbol + "= 1");
                return;
            }

            if (MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.For, false, false, true))
            {
                line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex, 2, " " + operatorSymbol + "= 1");
                return;
            }

            if (lines != null)
            {
                bool extract = false;
                int variableIndex = MaskedStringUtil.LastIndexOf(line, variable, operatorIndex, true);
                // "y = x++": the variable is preceded by '=' and the line ends with it and the
                // operator.
                if (variableIndex > 0 && StringExt.EndsWithText(StringExt.RemoveWhitespace(trimmedLine), variable + doubledOperator) && MaskedStringUtil.PreviousChar(line, variableIndex - 1) == '=')
                    extract = true;
                else if (MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.LoopWhile, false, false, true) || MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.SelectCase, false, false, true))
                    ConversionNotes.Add(WarningKind.AssignmentsWithinExpressions);
                else if (variableIndex > -1)
                {
                    // A later use of the variable would expect the incremented value, so moving
                    // the increment after the line is refused.
                    if (MaskedStringUtil.IndexOfWord(line, variable, variableIndex + variable.Length, true) == -1)
                        extract = true;
                    else
                        ConversionNotes.Add(WarningKind.AssignmentsWithinExpressions);
                }

                if (extract)
                {
                    line = line.Remove(operatorIndex, 2);
                    bool added = false;
                    LineContext context = ExpressionMethods.CreateLineContext(line);
                    // The inserted statement keeps a source-style ';'.
                    ExpressionMethods.InsertStatementAfter(ref line, context, lines, lineIndex, variable + " " + operatorSymbol + "= 1;", ref added, true);
                    ConversionNotes.Add(WarningKind.ExtractedAssignmentWithinExpression);
                }
            }
        }
    }

    /// <summary>
    /// Turns "switch (x)" into Select Case followed by x: the keyword is replaced, a space is
    /// ensured before '(', then the closing bracket and the opening one are removed.
    /// </summary>
    public static void ConvertSwitchStatement(ref string line)
    {
        line = MaskedStringUtil.ReplaceAll(line, Keywords.Switch, VBKeywords.SelectCase, false, false, true);
        int openIndex = line.IndexOf('(');
        if (line[openIndex - 1] != ' ')
        {
            line = line.Insert(openIndex, " ");
            openIndex++;
        }

        // The ')' is removed before the '(' so openIndex still points at the opening bracket.
        int closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
        line = line.Remove(closeIndex, 1);
        if (line[openIndex - 1] == ' ')
        {
            line = line.Remove(openIndex, 1);
            return;
        }

        line = MaskedStringUtil.ReplaceSubstring(line, openIndex, 1, " ");
    }

    /// <summary>
    /// Wraps a char literal or char-valued operand, spanning literalStart to literalEnd, in AscW
    /// where it takes part in arithmetic or numeric comparison, since VB has no arithmetic on Char.
    /// A whole-line "c += 1" or "c -= 1" becomes "c = ChrW(AscW(c) + 1)" or its minus form.
    /// Otherwise the operator before, then if undecided the one after, is checked: subtraction,
    /// '^', shifts, bitwise '&amp;' and '|', For ... To bounds, '+' with a non-string other side
    /// and comparisons with a numeric side all qualify. The refs move to the literal inside the new
    /// call.
    /// </summary>
    public static void WrapCharLiteralInAscW(ref string line, string charLiteral, ref int literalStart, ref int literalEnd)
    {
        string compactLine = StringExt.RemoveWhitespace(line);
        if (compactLine == StringExt.RemoveWhitespace(charLiteral) + "+=1")
        {
            line = MaskedStringUtil.GetIndentation(line) + charLiteral + " = ChrW(AscW(" + charLiteral + ") + 1)";
            return;
        }
        if (compactLine == StringExt.RemoveWhitespace(charLiteral) + "-=1")
        {
            line = MaskedStringUtil.GetIndentation(line) + charLiteral + " = ChrW(AscW(" + charLiteral + ") - 1)";
            return;
        }

        bool needsAscW = false;
        if (literalStart > 0)
        {
            if (MaskedStringUtil.MatchesAt(line, 0, "For ", true, true, true) && MaskedStringUtil.MatchesBefore(line, literalStart - 1, " To", true, true, true))
                needsAscW = true;
            else
            {
                char previous = MaskedStringUtil.PreviousChar(line, literalStart - 1);
                switch (previous)
                {
                    case '=':
                    {
                        // previous is '=', so this finds the '=' just before the literal; the
                        // character before it tells "==" and "!=" from "+=", "-=", "&=" and "|=".
                        int operatorIndex = line.LastIndexOf(previous, literalStart);
                        if (operatorIndex > 0)
                        {
                            char beforeOperator = line[operatorIndex - 1];
                            if (beforeOperator == '=' || beforeOperator == '!')
                            {
                                string operand = ExpressionMethods.TokenBefore(line, operatorIndex - 1, TokenOptions.None);
                                string operandType, operandTypeArguments, operandArraySuffix;
                                if (TypeUtil.IsNumericExpression(operand))
                                    needsAscW = true;
                                else if (TypeUtil.TryGetVariableType(operand, out operandType, out operandTypeArguments, out operandArraySuffix, false, false) && TypeUtil.IsNumericType(operandType, operandTypeArguments))
                                    needsAscW = true;
                            }
                            else if (beforeOperator == '+')
                            {
                                // "+=" with the literal counts as arithmetic when the target is
                                // not a String; a '.' after the literal means a member of it is
                                // used instead.
                                if (!(literalEnd < line.Length && MaskedStringUtil.MatchesAt(line, literalEnd, '.', true)))
                                {
                                    int plusIndex = line.LastIndexOf('+', literalStart);
                                    string target = line.Substring(0, plusIndex).Trim();
                                    if (target.Length > 0 && TypeUtil.GetExpressionType(target) != PrimitiveTypesEnum.String)
                                        needsAscW = true;
                                }
                            }
                            else if (beforeOperator == '-')
                            {
                                if (!(literalEnd < line.Length && MaskedStringUtil.MatchesAt(line, literalEnd, '.', true)))
                                    needsAscW = true;
                            }
                            else if (beforeOperator == '&')
                            {
                                // A single '&' before '=' is a bitwise compound assignment; the
                                // character before it must not be another '&'.
                                int ampersandIndex = line.LastIndexOf('&', literalStart);
                                if (ampersandIndex > 0 && line[ampersandIndex - 1] != '&')
                                    needsAscW = true;
                            }
                            else if (beforeOperator == '|')
                            {
                                int pipeIndex = line.LastIndexOf('|', literalStart);
                                if (pipeIndex > 0 && line[pipeIndex - 1] != '|')
                                    needsAscW = true;
                            }
                        }
                        break;
                    }
                    // '+' before the literal is arithmetic unless the left operand is a String or
                    // the literal is followed by '.'.
                    case '+':
                    {
                        if (!(literalEnd < line.Length && MaskedStringUtil.MatchesAt(line, literalEnd, '.', true)))
                        {
                            int operatorIndex = line.LastIndexOf(previous, literalStart);
                            string operand = ExpressionMethods.TokenBefore(line, operatorIndex, TokenOptions.None).Trim();
                            if (operand.Length > 0 && TypeUtil.GetExpressionType(operand) != PrimitiveTypesEnum.String)
                                needsAscW = true;
                        }
                        break;
                    }
                    case '-':
                        if (!(literalEnd < line.Length && MaskedStringUtil.MatchesAt(line, literalEnd, '.', true)))
                            needsAscW = true;
                        break;
                    case '&':
                    {
                        int operatorIndex = line.LastIndexOf('&', literalStart);
                        if (operatorIndex > 0 && line[operatorIndex - 1] != '&')
                            needsAscW = true;
                        break;
                    }
                    case '|':
                    {
                        int operatorIndex = line.LastIndexOf('|', literalStart);
                        if (operatorIndex > 0 && line[operatorIndex - 1] != '|')
                            needsAscW = true;
                        break;
                    }
                    // '^' is never string concatenation, so the code is always needed.
                    case '^':
                        needsAscW = true;
                        break;
                    // "<<" or ">>" is a shift; a single '<' or '>' is a comparison that needs AscW
                    // only when the other operand is numeric.
                    case '<':
                    case '>':
                    {
                        int operatorIndex = line.LastIndexOf(previous, literalStart);
                        if (operatorIndex > 0 && line[operatorIndex - 1] == previous)
                            needsAscW = true;
                        else
                        {
                            operatorIndex = line.LastIndexOf(previous, literalStart);
                            string operand = ExpressionMethods.TokenBefore(line, operatorIndex, TokenOptions.None);
                            string operandType, operandTypeArguments, operandArraySuffix;
                            if (TypeUtil.IsNumericExpression(operand))
                                needsAscW = true;
                            else if (TypeUtil.TryGetVariableType(operand, out operandType, out operandTypeArguments, out operandArraySuffix, false, false) && TypeUtil.IsNumericType(operandType, operandTypeArguments))
                                needsAscW = true;
                        }
                        break;
                    }
                }
            }

            // The operator after the literal is checked only when the one before did not decide.
            if (!needsAscW && literalEnd < line.Length)
            {
                if (MaskedStringUtil.MatchesAt(line, 0, "For ", true, true, true) && MaskedStringUtil.MatchesAt(line, literalEnd, "To ", true, true, true))
                    needsAscW = true;
                else
                {
                    char next = MaskedStringUtil.NextChar(line, literalEnd);
                    switch (next)
                    {
                        case '!':
                        case '=':
                        {
                            // "==" or "!=" after the literal: a digit or '&' right after the
                            // operator, or a numeric operand, needs AscW.
                            int operatorIndex = line.IndexOf(next, literalStart);
                            if (operatorIndex < line.Length - 1 && line[operatorIndex + 1] == '=')
                            {
                                char afterOperator = MaskedStringUtil.NextChar(line, operatorIndex + 2);
                                if (afterOperator == '&' || char.IsDigit(afterOperator))
                                    needsAscW = true;
                                else
                                {
                                    string operand = ExpressionMethods.TokenAfter(line, operatorIndex + 1, TokenOptions.None);
                                    if (operand.Length > 0)
                                    {
                                        string operandType, operandTypeArguments, operandArraySuffix;
                                        if (TypeUtil.IsNumericExpression(operand))
                                            needsAscW = true;
                                        else if (TypeUtil.TryGetVariableType(operand, out operandType, out operandTypeArguments, out operandArraySuffix, false, false) && TypeUtil.IsNumericType(operandType, operandTypeArguments))
                                            needsAscW = true;
                                    }
                                }
                            }
                            break;
                        }
                        case '+':
                        {
                            int operatorIndex = line.IndexOf(next, literalStart);
                            string operand = ExpressionMethods.TokenAfter(line, operatorIndex, TokenOptions.None).Trim();
                            if (operand.Length > 0 && TypeUtil.GetExpressionType(operand) != PrimitiveTypesEnum.String)
                                needsAscW = true;
                            break;
                        }
                        // Subtraction from a char literal always needs its code.
                        case '-':
                            needsAscW = true;
                            break;
                        case '&':
                        {
                            int operatorIndex = line.IndexOf('&', literalStart);
                            if (operatorIndex < line.Length - 1 && line[operatorIndex + 1] != '&')
                                needsAscW = true;
                            break;
                        }
                        case '|':
                        {
                            int operatorIndex = line.IndexOf('|', literalStart);
                            if (operatorIndex < line.Length - 1 && line[operatorIndex + 1] != '|')
                                needsAscW = true;
                            break;
                        }
                        case '^':
                            needsAscW = true;
                            break;
                        case '<':
                        case '>':
                        {
                            int operatorIndex = line.IndexOf(next, literalStart);
                            // "<<" or ">>" after the literal is a shift; otherwise a comparison
                            // "<", ">", "<=" or ">=", whose operand starts after one or two
                            // operator characters.
                            if (operatorIndex < line.Length - 1 && line[operatorIndex + 1] == next)
                                needsAscW = true;
                            else
                            {
                                char afterOperator = MaskedStringUtil.NextChar(line, operatorIndex + 1);
                                if (afterOperator == '&' || char.IsDigit(afterOperator))
                                    needsAscW = true;
                                else
                                {
                                    int operatorLength;
                                    if (afterOperator == '=')
                                        operatorLength = 2;
                                    else
                                        operatorLength = 1;
                                    // TokenAfter is given the operator's last character, hence
                                    // operatorLength - 1.
                                    string operand = ExpressionMethods.TokenAfter(line, operatorIndex + (operatorLength - 1), TokenOptions.None);
                                    if (operand.Length > 0)
                                    {
                                        string operandType, operandTypeArguments, operandArraySuffix;
                                        if (TypeUtil.IsNumericExpression(operand))
                                            needsAscW = true;
                                        else if (TypeUtil.TryGetVariableType(operand, out operandType, out operandTypeArguments, out operandArraySuffix, false, false) && TypeUtil.IsNumericType(operandType, operandTypeArguments))
                                            needsAscW = true;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }

            if (needsAscW)
            {
                // ')' is added after the literal first so literalStart stays valid for inserting
                // "AscW("; the literal then starts five characters later, the length of "AscW(".
                if (literalEnd == line.Length)
                    line = line + ")";
                else
                    line = line.Insert(literalEnd, ")");

                line = line.Insert(literalStart, "AscW(");
                literalStart += "AscW(".Length;
                literalEnd = literalStart + charLiteral.Length;
            }
        }
    }

    /// <summary>
    /// Converts the closing "while (cond)" of a do-while loop into the LoopWhile keyword followed
    /// by the condition without its brackets; when the closing brace is on this line it is consumed
    /// with the keyword. The trailing comment, if any, and a blank line when
    /// Options.Current.BlankLineAfterLoops is set are appended to output, not to line.
    /// </summary>
    public static void ConvertDoWhileEnd(ref string line, bool closingBraceOnSameLine, string comment, StringBuilder output)
    {
        if (closingBraceOnSameLine)
        {
            line = MaskedStringUtil.ReplaceAll(line, "} " + Keywords.While, VBKeywords.LoopWhile, false, false, true);
            line = MaskedStringUtil.ReplaceAll(line, "}" + Keywords.While, VBKeywords.LoopWhile, false, false, true);
        }
        else
            line = MaskedStringUtil.ReplaceAll(line, Keywords.While, VBKeywords.LoopWhile, false, false, true);

        int openIndex = line.IndexOf('(');
        if (line[openIndex - 1] != ' ')
        {
            line = line.Insert(openIndex, " ");
            openIndex++;
        }

        // The closing bracket is removed before the opening one so openIndex stays valid.
        int closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
        line = line.Remove(closeIndex, 1);
        line = line.Remove(openIndex, 1);

        if (comment.Length > 0)
            output.Append(comment);

        if (Options.Current.BlankLineAfterLoops)
            output.Append("\r\n");
    }

    /// <summary>
    /// Appends text to result as one or more new lines, each starting with a line break, the given
    /// indentation and TempMarkers.LinePrefix; each line's leading blanks and trailing '\r' are
    /// removed.
    /// </summary>
    public static void AppendLines(string text, ref string result, string indentation)
    {
        if (text.Contains("\r\n"))
        {
            foreach (string textLine in MaskedStringUtil.SplitLines(text))
            {
                string trimmedLine = textLine.TrimEnd('\r');
                result = result + "\r\n" + indentation + TempMarkers.LinePrefix + trimmedLine.TrimStart();
            }
            return;
        }

        result = result + "\r\n" + indentation + TempMarkers.LinePrefix + text.TrimStart();
    }

    /// <summary>
    /// ".ToString()[i]" becomes ".ToString().Chars[i]"; a space before '[' is removed first so both
    /// spellings match. The replaced text no longer matches the search pattern, so each occurrence
    /// is handled once.
    /// </summary>
    public static void ConvertToStringIndexer(ref string line)
    {
        line = MaskedStringUtil.ReplaceAll(line, ".ToString() [", ".ToString()[", true, false, true);
        int index = -1;
        while ((index = MaskedStringUtil.IndexOf(line, ".ToString()[", index + 1, false, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            int bracketIndex = index + ".ToString()".Length;
            // Only done when the bracket has a matching close.
            if (StringUtil.IndexOfEndOfBracketSection(line, bracketIndex) > -1)
                line = MaskedStringUtil.ReplaceSubstring(line, bracketIndex, 1, ".Chars[");
        }
    }

    /// <summary>
    /// Splits "Name(Of T, U)" into "Name", returned, and "(Of T, U)" in typeArguments; a name
    /// without "(Of" is returned unchanged with isGeneric false and empty arguments.
    /// </summary>
    public static string SplitGenericName(string name, out bool isGeneric, out string typeArguments)
    {
        int ofIndex = MaskedStringUtil.IndexOf(name, "(Of", 0, false, true);
        if (ofIndex > -1)
        {
            isGeneric = true;
            typeArguments = name.Substring(ofIndex).Trim();
            return name.Substring(0, ofIndex).Trim();
        }

        isGeneric = false;
        typeArguments = "";
        return name;
    }

    /// <summary>
    /// True when the trimmed line begins with Protected, Public, Friend or Private followed by a
    /// space.
    /// </summary>
    public static bool StartsWithAccessModifier(string line)
    {
        string trimmedLine = line.Trim();
        return MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.Protected + " ", false, false, true)
            || MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.Public + " ", false, false, true)
            || MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.Friend + " ", false, false, true)
            || MaskedStringUtil.MatchesAt(trimmedLine, 0, VBKeywords.Private + " ", false, false, true);
    }

    /// <summary>
    /// True when the line contains one of the four access keywords as a word; for non-C# input a
    /// keyword directly followed by '(' does not count.
    /// </summary>
    public static bool ContainsAccessModifier(string line)
    {
        if (App.FromCSharp)
        {
            return MaskedStringUtil.IndexOfWord(line, "Public", 0, true) > -1 || MaskedStringUtil.IndexOfWord(line, "Protected", 0, true) > -1
                || MaskedStringUtil.IndexOfWord(line, "Friend", 0, true) > -1 || MaskedStringUtil.IndexOfWord(line, "Private", 0, true) > -1;
        }

        int publicIndex = MaskedStringUtil.IndexOfWord(line, "Public", 0, true);
        if (publicIndex > -1 && MaskedStringUtil.NextChar(line, publicIndex + "Public".Length) != '(')
            return true;

        int protectedIndex = MaskedStringUtil.IndexOfWord(line, "Protected", 0, true);
        if (protectedIndex > -1 && MaskedStringUtil.NextChar(line, protectedIndex + "Protected".Length) != '(')
            return true;

        int friendIndex = MaskedStringUtil.IndexOfWord(line, "Friend", 0, true);
        if (friendIndex > -1 && MaskedStringUtil.NextChar(line, friendIndex + "Friend".Length) != '(')
            return true;

        int privateIndex = MaskedStringUtil.IndexOfWord(line, "Private", 0, true);
        if (privateIndex > -1 && MaskedStringUtil.NextChar(line, privateIndex + "Private".Length) != '(')
            return true;

        return false;
    }

    /// <summary>
    /// Rewrites one comparison between operand, spanning operandStart to operandEnd, and another
    /// value, for the given operator. The operand may be on the left ("operand == other") or the
    /// right ("other == operand"). The operator is replaced by replacement (such as Is or IsNot)
    /// or, when that is empty and methodName is set, the comparison becomes
    /// "left.methodName(right)"; for "!=" with a replacement other than IsNot, Not is put in front.
    /// Value types, structures and an operand after an operator character leave the comparison as
    /// it was.
    /// </summary>
    public static void ConvertNullComparison(ref string line, string operand, string comparisonOperator, string replacement, string methodName, string memberName, ref int operandStart, ref int operandEnd)
    {
        int operatorLength = comparisonOperator.Length;
        string originalLine = line;
        bool changed = false;
        int originalStart = operandStart;
        int originalEnd = operandEnd;
        // The finally block undoes everything when no replacement happened: spaces inserted before
        // an early return are discarded and the refs restored. A return after changed is set keeps
        // the edits.
        try
        {
            if (operandEnd < line.Length && MaskedStringUtil.MatchesAt(line, operandEnd, comparisonOperator, true, true, true))
            {
                int operatorIndex = StringExt.IndexOfText(line, comparisonOperator, operandEnd);
                // Spaces are ensured on both sides of the operator; the methodName path relies on
                // them when it replaces four characters, space, two-character operator, space.
                if (line[operatorIndex - 1] != ' ')
                {
                    line = line.Insert(operatorIndex, " ");
                    operatorIndex++;
                }
                if (operatorIndex < line.Length - operatorLength && line[operatorIndex + operatorLength] != ' ')
                    line = line.Insert(operatorIndex + operatorLength, " ");

                string other = ExpressionMethods.TokenAfter(line, operatorIndex + operatorLength - 1, TokenOptions.None).Trim();
                if (other.Length == 0)
                    return;

                string otherType, otherTypeArguments, otherArraySuffix;
                // A value-typed other operand (no type arguments, not an array) cannot be compared
                // with Is, so nothing changes.
                if (TypeUtil.TryGetVariableType(other, out otherType, out otherTypeArguments, out otherArraySuffix, false, false)
                    && otherTypeArguments.Length == 0 && otherArraySuffix.Length == 0 && ValueTypeUtil.IsValueType(otherType))
                    return;

                if (operandStart > 0)
                {
                    char previous = MaskedStringUtil.PreviousChar(line, operandStart - 1);
                    if (operatorCharacters.Contains(previous))
                        return;
                }

                string expressionType = ExpressionMethods.GetTypeOfExpression(other);
                if (expressionType.Length > 0 && TypeDatabase.Instance.IsStructure(expressionType))
                    return;

                changed = true;
                // Example: "x == y" with replacement Is gives "x Is y".
                if (replacement.Length > 0)
                    line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex, operatorLength, replacement);
                else if (methodName.Length > 0)
                {
                    // The right side gets its ')' first, since it lies after the operator and
                    // editing it leaves operatorIndex valid; then " == " becomes ".methodName(",
                    // so "a == b" gives "a.Equals(b)" for methodName Equals.
                    int otherIndex = StringExt.IndexOfText(line, other, operatorIndex);
                    line = MaskedStringUtil.ReplaceSubstring(line, otherIndex, other.Length, other + ")");
                    line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex - 1, 4, "." + methodName + "(");
                }

                // Not goes before the operand; start and end move by the length of the Not keyword
                // plus its space.
                if (comparisonOperator == "!=" && replacement != VBKeywords.IsNot)
                {
                    string negatedOperand = VBKeywords.Not + " " + operand;
                    int shift = VBKeywords.Not.Length + 1;
                    line = MaskedStringUtil.ReplaceSubstring(line, operandStart, operand.Length, negatedOperand);
                    operandStart += shift;
                    operandEnd += shift;
                }
            }

            // Operand on the right of the operator.
            if (MaskedStringUtil.MatchesBefore(line, operandStart - 1, comparisonOperator, true, true, true))
            {
                int operatorIndex = StringExt.LastIndexOfText(line, comparisonOperator, operandStart);

                // An operand followed by '.' or '[' is part of a larger expression and is left.
                if (operandEnd < line.Length)
                {
                    char next = MaskedStringUtil.NextChar(line, operandEnd);
                    if (next == '.' || next == '[')
                        return;
                }

                if (operatorIndex > 0 && line[operatorIndex - 1] != ' ')
                {
                    line = line.Insert(operatorIndex, " ");
                    operatorIndex++;
                    operandStart++;
                    operandEnd++;
                }

                string other = ExpressionMethods.TokenBefore(line, operatorIndex - 1, TokenOptions.None).Trim();
                string otherType, otherTypeArguments, otherArraySuffix;
                if (TypeUtil.TryGetVariableType(other, out otherType, out otherTypeArguments, out otherArraySuffix, false, false)
                    && otherTypeArguments.Length == 0 && otherArraySuffix.Length == 0 && ValueTypeUtil.IsValueType(otherType))
                    return;

                int castEnd;
                string castType, castExpression;
                // A cast to a value type on the other side also rules out Is.
                if (StringExt.StartsWithChar(other, '(') && ParseUtil.TryParseCast(ref other, 0, out castEnd, out castType, out castExpression)
                    && ValueTypeUtil.IsValueType(ValueTypeUtil.NormalizeTypeName(castType)))
                    return;

                if (line[operatorIndex + operatorLength] != ' ')
                {
                    line = line.Insert(operatorIndex + operatorLength, " ");
                    operandStart++;
                    operandEnd++;
                }

                changed = true;
                if (replacement.Length > 0)
                {
                    line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex, operatorLength, replacement);
                    int shift;
                    // The refs move by the length difference: "!=" to IsNot moves the operand
                    // three places right, "==" to Is leaves it in place.
                    if (replacement.Length > operatorLength)
                        shift = replacement.Length - operatorLength;
                    else
                        shift = operatorLength - replacement.Length;
                    operandStart += shift;
                    operandEnd += shift;
                }
                else if (methodName.Length > 0)
                {
                    int operandIndex = StringExt.IndexOfText(line, operand, operatorIndex);
                    line = MaskedStringUtil.ReplaceSubstring(line, operandIndex, operand.Length, operand + ")");
                    operandStart++;
                    operandEnd++;
                    line = MaskedStringUtil.ReplaceSubstring(line, operatorIndex - 1, 4, "." + methodName + "(");
                    // Replacing four characters with ".methodName(" changes the length by
                    // methodName.Length - 2.
                    int shift = methodName.Length - 2;
                    operandStart += shift;
                    operandEnd += shift;
                }

                if (comparisonOperator == "!=")
                {
                    // For "!=" with an operand other than Nothing, a structure on the other side
                    // stops here; the operator change above is kept because changed is already
                    // set.
                    if (operand != VBKeywords.Nothing)
                    {
                        string expressionType = ExpressionMethods.GetTypeOfExpression(other);
                        if (expressionType.Length > 0 && TypeDatabase.Instance.IsStructure(expressionType))
                            return;
                    }

                    if (replacement != VBKeywords.IsNot)
                    {
                        // Not goes before the other operand, which lies left of the operator, so
                        // the operand moves by the inserted length.
                        int otherIndex = MaskedStringUtil.LastIndexOf(line, other, operatorIndex, true);
                        line = MaskedStringUtil.ReplaceSubstring(line, otherIndex, other.Length, VBKeywords.Not + " " + other);
                        int shift = VBKeywords.Not.Length + 1;
                        operandStart += shift;
                        operandEnd += shift;
                    }
                }
            }
        }
        finally
        {
            if (!changed)
            {
                line = originalLine;
                operandStart = originalStart;
                operandEnd = originalEnd;
            }
        }
    }

    /// <summary>
    /// Applies ConvertNullComparison for "==" with Is and then "!=" with IsNot; a line with neither
    /// operator is left at once. Example: with operand Nothing, "x != Nothing" gives "x IsNot
    /// Nothing".
    /// </summary>
    public static void ConvertNullComparisons(ref string line, string operand, string memberName, ref int operandStart, ref int operandEnd)
    {
        if (StringExt.IndexOfText(line, "==") == -1 && StringExt.IndexOfText(line, "!=") == -1)
            return;

        ConvertNullComparison(ref line, operand, "==", VBKeywords.Is, "", memberName, ref operandStart, ref operandEnd);
        ConvertNullComparison(ref line, operand, "!=", VBKeywords.IsNot, "", memberName, ref operandStart, ref operandEnd);
    }

    /// <summary>
    /// True when the name at index is immediately followed by a ')' closing a CType, DirectCast or
    /// TryCast call, as for Foo in "CType(x, Foo)".
    /// </summary>
    public static bool IsLastArgumentOfCast(string line, string name, int index)
    {
        if (line.Length > index + name.Length && line.Substring(index + name.Length, 1) == ")")
        {
            int openIndex = StringUtil.IndexOfStartOfBracketSection(line, index + name.Length);
            string functionName = NameUtil.NameBefore(line, openIndex - 1);
            if (functionName == "CType" || functionName == "DirectCast" || functionName == "TryCast")
                return true;
        }

        return false;
    }

    /// <summary>
    /// True when lines[lineIndex] ends a block that sits between #Else and #End If: the next
    /// non-blank line is "#End If", the line before the block start is the #Else directive, and the
    /// line before that is "#If" or "#Else". endIfIndex always receives the next non-blank line's
    /// index, whatever the result.
    /// </summary>
    public static bool IsInConditionalCompilationBlock(List<string> lines, int lineIndex, out int endIfIndex)
    {
        endIfIndex = ExpressionMethods.NextNonBlankLine(lines, lineIndex + 1);
        if (endIfIndex > -1 && MaskedStringUtil.MatchesAt(lines[endIfIndex], 0, "#End If", true, true, true))
        {
            int blockStart = ParseUtil.FindBlockStart(lines, lineIndex);
            if (blockStart > -1)
            {
                int elseIndex = ExpressionMethods.PreviousNonBlankLine(lines, blockStart - 1);
                if (elseIndex > -1 && MaskedStringUtil.MatchesAt(lines[elseIndex], 0, Keywords.ElseDirective, true, true, false))
                {
                    int directiveIndex = ExpressionMethods.PreviousNonBlankLine(lines, elseIndex - 1);
                    if (directiveIndex > -1)
                    {
                        if (MaskedStringUtil.MatchesAt(lines[directiveIndex], 0, "#If", true, true, true) || MaskedStringUtil.MatchesAt(lines[directiveIndex], 0, "#Else", true, true, true))
                            return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Rewrites C-style "0X" hex prefixes as VB "&amp;H" and strips leading zeros from the digits,
    /// keeping a zero that is the last digit or is followed by a type suffix letter (I, L, S, U).
    /// Example: "x = 0X00FF" becomes "x = &amp;HFF". A prefix preceded by a letter, digit or '_' is
    /// part of a name and left.
    /// </summary>
    private static void ConvertHexLiterals(ref string line)
    {
        int prefixIndex = -1;
        while ((prefixIndex = MaskedStringUtil.IndexOf(line, "0X", prefixIndex + 1, true, false)) > -1)
        {
            if (App.CancelConversion)
                return;

            // A prefix at index 0 is skipped; the next search starts one place further.
            if (prefixIndex == 0)
                continue;

            // "0X" as the last two characters has no digits, and the method ends.
            if (prefixIndex + 1 == line.Length - 1)
                return;

            if (prefixIndex <= 0 || !NameUtil.IsLetter(line[prefixIndex - 1]) && !char.IsDigit(line[prefixIndex - 1]) && line[prefixIndex - 1] != '_')
            {
                line = MaskedStringUtil.ReplaceSubstring(line, prefixIndex, 2, "&H");
                // After a removal i stays on the same position (the i-- cancels the loop's i++),
                // so a run of zeros is removed one at a time.
                for (int i = prefixIndex + 2; i < line.Length; i++)
                {
                    if (line[i] != '0')
                        break;

                    if (i + 1 < line.Length)
                    {
                        if (NameUtil.IsLetter(line[i + 1]) || char.IsDigit(line[i + 1]))
                        {
                            char nextUpper = char.ToUpper(line[i + 1]);
                            if (nextUpper == 'I' || nextUpper == 'L' || nextUpper == 'S' || nextUpper == 'U')
                                continue;

                            line = line.Remove(i, 1);
                            i--;
                        }
                    }
                }

                // A space separates a preceding '&' so "&&H" is not formed.
                if (prefixIndex > 0 && line[prefixIndex - 1] == '&')
                    line = line.Insert(prefixIndex, " ");
            }
        }
    }

    /// <summary>
    /// Binary prefixes: "0b" becomes "&amp;B" unless part of a name; zeros are kept.
    /// </summary>
    private static void ConvertBinaryLiterals(ref string line)
    {
        int prefixIndex = -1;
        while ((prefixIndex = MaskedStringUtil.IndexOf(line, "0b", prefixIndex + 1, true, false)) > -1)
        {
            if (App.CancelConversion)
                return;

            if (prefixIndex == 0)
                continue;

            if (prefixIndex + 1 == line.Length - 1)
                return;

            if (prefixIndex <= 0 || !NameUtil.IsLetter(line[prefixIndex - 1]) && !char.IsDigit(line[prefixIndex - 1]) && line[prefixIndex - 1] != '_')
            {
                line = MaskedStringUtil.ReplaceSubstring(line, prefixIndex, 2, "&B");
                if (prefixIndex > 0 && line[prefixIndex - 1] == '&')
                    line = line.Insert(prefixIndex, " ");
            }
        }
    }

    /// <summary>
    /// Appends a type suffix, in the source language's notation, to long hex literals whose first
    /// digit is 8 to F: C# U, L or UL; C++ U, LL or ULL; Java L for UnsignedInt and Long types.
    /// Only literals of ten or more characters whose NumberUtil type reports no overflow are
    /// considered, and one already followed by L or U is left. With stopAtIntegerConversion in C#
    /// input, processing ends at the first literal inside a "CInt(" call.
    /// </summary>
    public static void AddHexLiteralSuffixes(ref string line, bool stopAtIntegerConversion = false)
    {
        int prefixIndex = -1;
        while ((prefixIndex = MaskedStringUtil.IndexOf(line, "&H", prefixIndex + 1, true, false)) > -1)
        {
            if (App.CancelConversion)
                return;

            if (prefixIndex + 2 >= line.Length)
                continue;

            if (App.FromCSharp)
            {
                if (stopAtIntegerConversion && MaskedStringUtil.MatchesBefore(line, prefixIndex - 1, "CInt(", true, true, true))
                    break;
            }

            // Literals whose first digit is below 8 get no suffix and the search moves on.
            string firstDigit = line[prefixIndex + 2].ToString().ToUpper();
            switch (firstDigit)
            {
                case "8":
                case "9":
                case "A":
                case "B":
                case "C":
                case "D":
                case "E":
                case "F":
                    break;
                default:
                    continue;
            }

            // The length is measured from the '&' of "&H", so 10 means eight hex digits.
            int literalLength = NumberUtil.HexLiteralLength(line.Substring(prefixIndex));
            if (literalLength >= 10)
            {
                bool overflow;
                PrimitiveTypesEnum literalType = NumberUtil.GetHexLiteralType(line.Substring(prefixIndex, literalLength), out overflow);
                if (!overflow)
                {
                    string suffix = "";
                    if (App.FromCSharp)
                    {
                        switch (literalType)
                        {
                            case PrimitiveTypesEnum.UnsignedInt:
                                suffix = "U";
                                break;
                            case PrimitiveTypesEnum.Long:
                                suffix = "L";
                                break;
                            case PrimitiveTypesEnum.UnsignedLong:
                                suffix = "UL";
                                break;
                        }
                    }
                    else if (App.FromCpp)
                    {
                        switch (literalType)
                        {
                            case PrimitiveTypesEnum.UnsignedInt:
                                suffix = "U";
                                break;
                            case PrimitiveTypesEnum.Long:
                                suffix = "LL";
                                break;
                            case PrimitiveTypesEnum.UnsignedLong:
                                suffix = "ULL";
                                break;
                        }
                    }
                    else if (App.FromJava)
                    {
                        if (literalType == PrimitiveTypesEnum.UnsignedInt || literalType == PrimitiveTypesEnum.Long)
                            suffix = "L";
                    }

                    if (suffix.Length > 0)
                    {
                        // A literal ending the line gets the suffix appended; otherwise it is
                        // inserted after the literal unless L or U is already there.
                        if (prefixIndex + literalLength == line.Length)
                            line = line + suffix;
                        else if (char.ToUpper(line[prefixIndex + literalLength]) != 'L' && char.ToUpper(line[prefixIndex + literalLength]) != 'U')
                            line = line.Insert(prefixIndex + literalLength, suffix);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites "using (declarations)" into VB Using followed by the converted resource list
    /// without brackets. Each comma-separated declaration is converted by
    /// LineConverter.ConvertStatement with the leading "Dim " dropped; a bare name is kept as is;
    /// an assignment to an existing variable goes into extraDeclarations as its own indented line
    /// and only its name stays in the list. In C# the previous declaration's type is prefixed to
    /// each later declarator that is not a bare name, so "using (Foo a = ..., b = ...)" gives b the
    /// type Foo.
    /// </summary>
    public static void ConvertUsingStatement(ref string line, out string extraDeclarations)
    {
        extraDeclarations = "";
        line = MaskedStringUtil.ReplaceAll(line, "using", "Using", false, false, true);
        int openIndex = line.IndexOf('(');
        if (openIndex > -1)
        {
            int closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
            if (closeIndex > -1)
            {
                string resources = "";
                string[] declarations = MaskedStringUtil.SplitOutsideBrackets(StringUtil.StringContentsInBrackets(line, openIndex, closeIndex), ',', false);
                string previousType = "";
                for (int i = 0; i < declarations.Length; i++)
                {
                    string declaration = declarations[i].Trim();
                    string resource = "";
                    string firstName = NameUtil.NameAfter(declaration, 0);
                    // A declaration equal to its first name is a plain variable reference.
                    if (declaration == firstName)
                        resource = declaration;
                    else
                    {
                        if (App.CSharpSyntax && previousType.Length > 0)
                            declaration = previousType + " " + declaration;

                        resource = LineConverter.ConvertStatement(declaration, true, null, false).TrimStart();
                        if (MaskedStringUtil.MatchesAt(resource, 0, VBKeywords.Dim, false, false, true))
                        {
                            // Substring(4) drops the Dim keyword and its space from the converted
                            // declaration.
                            resource = resource.Substring(4);
                            // The type, with a following "(Of ...)" group when present, is
                            // remembered for later declarators.
                            if (StringExt.StartsWithText(declaration, firstName + "(Of "))
                            {
                                int genericOpen = declaration.IndexOf('(');
                                int genericClose = StringUtil.IndexOfEndOfBracketSection(declaration, genericOpen);
                                if (genericClose > -1)
                                    previousType = firstName + declaration.Substring(genericOpen, 1 + genericClose - genericOpen);
                                else
                                    previousType = firstName;
                            }
                            else
                                previousType = firstName;
                        }
                        else if (StringExt.StartsWithText(StringExt.RemoveWhitespace(declaration), firstName + "="))
                        {
                            // "x = expr" converts to an assignment, not a declaration; it goes to
                            // extraDeclarations with the using line's indentation, and the list
                            // keeps the name before '='.
                            extraDeclarations = extraDeclarations + "\r\n" + MaskedStringUtil.GetIndentation(line) + resource;
                            int equalsIndex = resource.IndexOf('=');
                            resource = resource.Substring(0, equalsIndex).Trim();
                        }
                    }

                    if (i == 0)
                        resources = resource;
                    else
                        resources = resources + ", " + resource;
                }

                // The whole bracketed list is replaced, and a space is ensured between Using and
                // the first resource.
                line = MaskedStringUtil.ReplaceSubstring(line, openIndex, 1 + closeIndex - openIndex, resources);
                if (line[openIndex - 1] != ' ')
                    line = line.Insert(openIndex, " ");
            }
        }
    }

    /// <summary>
    /// Removes empty argument lists after New: "New Foo()" becomes "New Foo" and "New List(Of T)()"
    /// becomes "New List(Of T)". An empty list followed by '{' is kept, and a New immediately
    /// preceded by Sub, a constructor declaration, stops the method.
    /// </summary>
    public static void RemoveEmptyConstructorParentheses(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;

        int newIndex = -1;
        while ((newIndex = MaskedStringUtil.IndexOfWord(line, VBKeywords.New, newIndex + 1, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            if (MaskedStringUtil.MatchesBefore(line, newIndex - 1, VBKeywords.Sub, true, true, true))
                return;

            int afterNew = newIndex + VBKeywords.New.Length;
            string typeName = NameUtil.NameAfter(line, afterNew);
            int afterTypeName = StringExt.IndexOfText(line, typeName, afterNew) + typeName.Length;
            if (MaskedStringUtil.NextChar(line, afterTypeName) == '(')
            {
                int argumentsOpen = -1;
                int openIndex = line.IndexOf('(', afterTypeName);
                // For a generic type the "(Of ...)" group belongs to the name and the argument
                // list, if any, follows it; an unbalanced group is skipped.
                if (MaskedStringUtil.MatchesAt(line, openIndex, "(Of ", false, true, true))
                {
                    int genericClose = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
                    if (genericClose == -1)
                        continue;

                    if (MaskedStringUtil.NextChar(line, genericClose + 1) == '(')
                        argumentsOpen = line.IndexOf('(', genericClose + 1);
                }
                else
                    argumentsOpen = openIndex;

                if (argumentsOpen > -1 && MaskedStringUtil.NextChar(line, argumentsOpen + 1) == ')')
                {
                    int argumentsClose = line.IndexOf(')', argumentsOpen + 1);
                    // The empty pair is removed unless an initializer brace follows.
                    if (argumentsClose + 1 == line.Length || MaskedStringUtil.NextChar(line, argumentsClose + 1) != '{')
                        line = line.Remove(argumentsOpen, 1 + argumentsClose - argumentsOpen);
                }
            }
        }
    }

    /// <summary>
    /// Collapses "If cond Then" with exactly one statement before "End If": statementIndex receives
    /// that statement's line, every other line from after the If through the End If, blank ones
    /// included, becomes "ignore", and pendingComment moves into movedComment. If the next line is
    /// Else, ElseIf or End If, or the line after the statement is not End If, nothing changes.
    /// </summary>
    public static void CollapseSingleStatementIf(string line, List<string> lines, int lineIndex, ref int statementIndex, ref string pendingComment, out string movedComment)
    {
        movedComment = "";
        if (MaskedStringUtil.MatchesAt(line, 0, "If ", true, true, true) && StringExt.EndsWithText(line, " Then"))
        {
            int statementLine = ExpressionMethods.NextNonBlankLine(lines, lineIndex + 1);
            if (statementLine > -1)
            {
                string statement = lines[statementLine].Trim();
                if (statement != "Else" && !StringExt.StartsWithText(statement, "ElseIf") && !StringExt.StartsWithText(statement, "End If"))
                {
                    int endIfLine = ExpressionMethods.NextNonBlankLine(lines, statementLine + 1);
                    if (endIfLine > -1 && lines[endIfLine].Trim() == "End If")
                    {
                        statementIndex = statementLine;
                        for (int i = lineIndex + 1; i <= endIfLine; i++)
                        {
                            if (i != statementLine)
                                lines[i] = "ignore";
                        }
                        movedComment = pendingComment;
                        pendingComment = "";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a statement that begins with "New Type" or "(New Type", which VB does not accept as
    /// a statement. A construction whose argument list ends the statement is assigned to a
    /// temporary, "Dim &lt;temp&gt; As Foo = New Foo(1)", with the name from
    /// TempMarkers.TempVariableName; one followed by more, such as a method call, is prefixed with
    /// Call.
    /// </summary>
    public static void ConvertStandaloneNew(ref string line)
    {
        if (MaskedStringUtil.MatchesAt(line, 0, "(" + VBKeywords.New + " ", true, false, true) || MaskedStringUtil.MatchesAt(line, 0, VBKeywords.New + " ", true, false, true))
        {
            int newIndex = MaskedStringUtil.IndexOf(line, VBKeywords.New, 0, false, true);
            char afterNew = MaskedStringUtil.NextChar(line, newIndex + VBKeywords.New.Length);
            if (afterNew == '(' || afterNew == '=')
                return;

            string typeName = NameUtil.NameAfter(line, newIndex + VBKeywords.New.Length + 1);
            if (typeName.Length == 0)
                return;

            int typeNameIndex = StringExt.IndexOfText(line, typeName, newIndex + VBKeywords.New.Length + 1);
            char afterTypeName = MaskedStringUtil.NextChar(line, typeNameIndex + typeName.Length);
            // A type followed by '{' gets Call in front, and the method then returns because '{'
            // is not '('.
            if (afterTypeName == '{')
                line = MaskedStringUtil.GetIndentation(line) + "Call " + line.TrimStart();

            if (afterTypeName != '(')
                return;

            int openIndex = line.IndexOf('(', newIndex);
            if (openIndex == -1)
                return;

            int argumentsOpen;
            if (MaskedStringUtil.MatchesAt(line, openIndex, "(Of ", false, true, true))
            {
                int genericClose = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
                // "New Foo(Of T)" without arguments gets "()" so the construction has an argument
                // list to end on.
                if (MaskedStringUtil.NextChar(line, genericClose + 1) != '(')
                    line = line.Insert(genericClose + 1, "()");
                argumentsOpen = line.IndexOf('(', genericClose + 1);
                // The temporary's declared type includes the generic arguments.
                typeName += line.Substring(openIndex, 1 + genericClose - openIndex);
            }
            else
                argumentsOpen = openIndex;

            int argumentsClose = StringUtil.IndexOfEndOfBracketSection(line, argumentsOpen);
            // The construction is the whole statement when its argument list closes the line or is
            // followed by ';'.
            if (argumentsClose == line.Length - 1 || MaskedStringUtil.NextChar(line, argumentsClose + 1) == ';')
            {
                string tempVariableName = TempMarkers.TempVariableName;
                line = MaskedStringUtil.GetIndentation(line) + VBKeywords.Dim + " " + tempVariableName + " " + VBKeywords.As + " " + typeName + " = " + line.TrimStart();
                return;
            }

            line = MaskedStringUtil.GetIndentation(line) + "Call " + line.TrimStart();
        }
    }

    /// <summary>
    /// Prefixes an unqualified member variable at memberIndex with typeName in a shared context or
    /// for a shared member, or with Me otherwise, adds a dot, and moves memberIndex past both.
    /// Returns false, changing nothing, when a qualifier is already present or TypeDatabase does
    /// not know the name as a member variable.
    /// </summary>
    public static bool QualifyMemberAccess(ref string line, string memberName, string qualifier, ref int memberIndex, bool isShared, bool inSharedContext, string typeName, out string prefix)
    {
        prefix = "";
        if (qualifier.Length > 0)
            return false;

        if (TypeDatabase.Instance.IsMemberVariable(memberName))
        {
            if (isShared || inSharedContext)
                prefix = typeName;
            else
                prefix = VBKeywords.Me;

            line = line.Insert(memberIndex, prefix + ".");
            memberIndex += prefix.Length + 1;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Wraps expression in AscW( ) when TypeUtil reports it as a Char variable and returns true;
    /// empty text is never wrapped.
    /// </summary>
    public static bool WrapCharInAscW(ref string expression)
    {
        if (expression.Length > 0 && TypeUtil.IsCharVariable(expression))
        {
            expression = "AscW(" + expression + ")";
            return true;
        }

        return false;
    }

    /// <summary>
    /// Finds each four-character VB char literal such as "a"c and passes it to
    /// WrapCharLiteralInAscW. quoteIndex is passed by ref, so after a wrap it points at the literal
    /// inside the new AscW call, and the search continues from the end of that literal.
    /// </summary>
    public static void ConvertCharLiteralArithmetic(ref string line)
    {
        int quoteIndex = -1;
        while ((quoteIndex = MaskedStringUtil.IndexOf(line, "\"", quoteIndex + 1, false, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            // Fewer than four characters from the quote cannot hold a char literal, so the scan
            // ends.
            if (line.Length <= quoteIndex + 3)
                break;

            if (MaskedStringUtil.IsCharLiteral(line.Substring(quoteIndex, 4)))
            {
                string charLiteral = line.Substring(quoteIndex, 4);
                int literalEnd = quoteIndex + charLiteral.Length;
                WrapCharLiteralInAscW(ref line, charLiteral, ref quoteIndex, ref literalEnd);
            }

            quoteIndex = MaskedStringUtil.EndOfStringLiteral(line, quoteIndex);
            if (quoteIndex == -1)
                break;
        }
    }

    /// <summary>
    /// Inside each [...] group, wraps Char-typed index expressions in AscW, so "counts[c]" becomes
    /// "counts[AscW(c)]" when c is a Char variable; each comma-separated index is checked on its
    /// own. A group after a name whose type arguments start with "(Of Char" or "(Of System.Char" is
    /// left unchanged.
    /// </summary>
    public static void ConvertCharIndexes(ref string line)
    {
        int openIndex = -1;
        while ((openIndex = MaskedStringUtil.IndexOf(line, '[', openIndex + 1)) > -1)
        {
            if (App.CancelConversion)
                return;

            int closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
            string indexes = StringUtil.TrimmedContentsInBrackets(line, openIndex, closeIndex);
            // Empty brackets and brackets with no name before them are skipped.
            if (indexes.Length == 0)
                continue;

            string arrayName = NameUtil.WordBefore(line, openIndex - 1);
            if (arrayName.Length == 0)
                continue;

            string arrayType, arrayTypeArguments, arraySuffix;
            // True unless the name has a resolved type whose type arguments begin with Char.
            if (!TypeUtil.TryGetVariableType(arrayName, out arrayType, out arrayTypeArguments, out arraySuffix, false, false) || arrayTypeArguments.Length <= 0
                || !StringExt.StartsWithText(arrayTypeArguments, "(Of Char") && !StringExt.StartsWithText(arrayTypeArguments, "(Of System.Char"))
            {
                string[] indexParts = MaskedStringUtil.SplitOutsideBrackets(indexes, ',', false);
                string convertedIndexes = "";
                bool changed = false;
                for (int i = 0; i < indexParts.Length; i++)
                {
                    if (i > 0)
                        convertedIndexes += ", ";

                    string indexPart = indexParts[i].Trim();
                    if (WrapCharInAscW(ref indexPart))
                        changed = true;

                    convertedIndexes += indexPart;
                }

                if (changed)
                    line = MaskedStringUtil.ReplaceSubstring(line, openIndex + 1, closeIndex - openIndex - 1, convertedIndexes);
            }
        }
    }

    /// <summary>
    /// Maps a type name to its VB conversion function through TypeUtil.GetPrimitiveType; unmapped
    /// types return an empty string. C++ "::" qualifiers are turned into dots first.
    /// </summary>
    private static string GetConversionFunction(string typeName)
    {
        if (App.FromCpp)
            typeName = typeName.Replace("::", ".");

        switch (TypeUtil.GetPrimitiveType(typeName))
        {
            case PrimitiveTypesEnum.Int:
                return "CInt";
            case PrimitiveTypesEnum.UnsignedInt:
                return "CUInt";
            case PrimitiveTypesEnum.Long:
                return "CLng";
            case PrimitiveTypesEnum.UnsignedLong:
                return "CULng";
            case PrimitiveTypesEnum.Short:
                return "CShort";
            case PrimitiveTypesEnum.UnsignedShort:
                return "CUShort";
            case PrimitiveTypesEnum.Boolean:
                return "CBool";
            case PrimitiveTypesEnum.String:
                return "CStr";
            case PrimitiveTypesEnum.Double:
                return "CDbl";
            case PrimitiveTypesEnum.Decimal:
                return "CDec";
            case PrimitiveTypesEnum.Float:
                return "CSng";
            case PrimitiveTypesEnum.Char:
                return "CChar";
            case PrimitiveTypesEnum.Date:
                return "CDate";
            case PrimitiveTypesEnum.Byte:
                // Java's byte is signed, so it maps to CSByte.
                if (App.FromJava)
                    return "CSByte";
                return "CByte";
            case PrimitiveTypesEnum.SByte:
                return "CSByte";
            case PrimitiveTypesEnum.Object:
                return "CObj";
            default:
                return "";
        }
    }

    /// <summary>
    /// Converts '%' into VB's Mod. A "t %= v" statement becomes "t = t Mod v", built from the whole
    /// line, unless '&lt;' precedes it or, outside Java, the line contains "operator". Every
    /// remaining '%' then becomes " Mod ", spaced forms first, so "a % b", "a %b", "a% b" and "a%b"
    /// all give "a Mod b".
    /// </summary>
    public static void ConvertModulus(ref string line)
    {
        if (line.IndexOf('%') == -1)
            return;

        if (App.JavaSyntax || MaskedStringUtil.IndexOf(line, "operator", 0, false, false) == -1)
        {
            int assignmentIndex = MaskedStringUtil.IndexOf(line, "%=", 0, false, true);
            // "<%=" is not a modulus assignment and is left.
            if (assignmentIndex > -1 && MaskedStringUtil.PreviousChar(line, assignmentIndex - 1) != '<')
            {
                string target = line.Substring(0, assignmentIndex).Trim();
                string value = line.Substring(assignmentIndex + 2).Trim();
                // Everything before "%=" is the target and everything after it the value.
                line = MaskedStringUtil.GetIndentation(line) + target + " = " + target + " Mod " + value;
            }
        }

        line = MaskedStringUtil.ReplaceAll(line, " % ", " Mod ", true, false, true);
        line = MaskedStringUtil.ReplaceAll(line, " %", " Mod ", true, false, true);
        line = MaskedStringUtil.ReplaceAll(line, "% ", " Mod ", true, false, true);
        line = MaskedStringUtil.ReplaceAll(line, "%", " Mod ", true, false, true);
    }

    /// <summary>
    /// Moves the Case lines of a block to before lines[lineIndex]. BlockTracker starts at depth 1;
    /// from the first depth-1 line that starts with the Case keyword, every later non-blank,
    /// non-comment line up to the block end is copied out and its original set to "ignore". The
    /// copies are inserted at lineIndex in their original order, pushing the current line down.
    /// Returns true when anything moved.
    /// </summary>
    public static bool MoveCaseLinesBeforeBlock(List<string> lines, int lineIndex)
    {
        BlockTracker tracker = new BlockTracker(1);
        List<string> movedLines = new List<string>();
        bool moving = false;
        for (int i = lineIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || StringExt.StartsWithText(trimmedLine, CommentUtil.CommentMarker))
                continue;

            string comment;
            CommentUtil.RemoveTrailingComment(ref trimmedLine, out comment);

            bool blockEnded;
            if (tracker.ProcessLine(trimmedLine, out blockEnded) && blockEnded)
                break;

            if (tracker.Depth == 1 && MaskedStringUtil.MatchesAt(trimmedLine, 0, Keywords.Case, false, false, true))
                moving = true;

            if (moving)
            {
                movedLines.Add(lines[i]);
                lines[i] = "ignore";
            }
        }

        if (movedLines.Count > 0)
        {
            // Starting one before lineIndex and incrementing before each Insert keeps the moved
            // lines in order, the first landing at lineIndex.
            int insertIndex = lineIndex - 1;
            for (int i = 0; i < movedLines.Count; i++)
            {
                insertIndex++;
                lines.Insert(insertIndex, movedLines[i]);
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets consecutive Case lines after lineIndex to "ignore", passing over blank and comment
    /// lines; the first other line ends the run.
    /// </summary>
    public static void IgnoreFollowingCaseLines(List<string> lines, int lineIndex)
    {
        for (int i = lineIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || StringExt.StartsWithText(trimmedLine, CommentUtil.CommentMarker))
                continue;

            if (!MaskedStringUtil.MatchesAt(trimmedLine, 0, Keywords.Case, false, false, true))
                break;

            lines[i] = "ignore";
        }
    }

    /// <summary>
    /// Converts array creation "New T[n]" into VB's upper-bound form "New T[n-1]{}": literal sizes
    /// are computed directly (10 gives 9, 0 gives an empty bound) and other sizes go through
    /// NumberUtil.SubtractOne. An empty initializer "{}" is added when none follows. With
    /// CompactDeclarations on, "Dim a As T[] = New T[...]" is shortened to "Dim a As T[] = {...}"
    /// when an initializer existed, or to "Dim a As T[bounds]" when "{}" was added and
    /// KeepArraySizeDeclarations is off.
    /// </summary>
    public static void ConvertArrayCreation(ref string line)
    {
        int newIndex = -1;
        while ((newIndex = MaskedStringUtil.IndexOfWord(line, "New ", newIndex + 1, true)) > -1)
        {
            if (App.CancelConversion)
                return;

            // Text after "New " — the + 1 skips the space.
            string afterNew = line.Substring(newIndex + "New".Length + 1);
            string typeName = NameUtil.NameAfter(afterNew, 0);
            // isAssignment records whether New is the right side of an '=', which the initializer
            // and compact steps require.
            bool isAssignment = MaskedStringUtil.PreviousChar(line, newIndex - 1) == '=';

            int afterTypeName;
            // For a generic type the "(Of ...)" group is skipped to find where the type name ends
            // within afterNew.
            if (StringExt.StartsWithText(StringExt.RemoveWhitespace(afterNew), typeName + "(Of"))
            {
                int genericOpen = StringExt.IndexOfText(afterNew, "(Of ");
                int genericClose = StringUtil.IndexOfEndOfBracketSection(afterNew, genericOpen);
                if (genericClose > -1)
                    afterTypeName = genericClose + 1;
                else
                    afterTypeName = typeName.Length;
            }
            else
                afterTypeName = typeName.Length;

            if (MaskedStringUtil.MatchesAt(afterNew, afterTypeName, '[', true) || MaskedStringUtil.MatchesAt(afterNew, afterTypeName, " [", true, true, true))
            {
                bool initializerAdded = false;
                bool hasInitializer = false;
                int bracketIndex = line.IndexOf('[', newIndex);
                string sizes = StringUtil.StringContentsInBrackets(line, bracketIndex);
                string upperBounds = "";

                // Empty brackets, as in "New T[] {...}", keep their shape; for an assignment they
                // count as having an initializer.
                if (sizes.Trim().Length == 0)
                {
                    if (isAssignment)
                        hasInitializer = true;
                }
                else
                {
                    // IndexOfEndOfBracketGroup finds the end of the bracket group after the sizes,
                    // where an initializer would start.
                    int bracketsEnd = StringUtil.IndexOfEndOfBracketGroup(line, bracketIndex);
                    if (bracketsEnd + 1 == line.Length)
                    {
                        line = line + "{}";
                        if (isAssignment)
                            initializerAdded = true;
                    }
                    else if (MaskedStringUtil.NextChar(line, bracketsEnd + 1) == '{')
                    {
                        if (isAssignment)
                            hasInitializer = true;
                    }
                    else
                        line = line.Insert(bracketsEnd + 1, "{}");

                    // Each dimension is handled separately: "[3, 4]" becomes "[2, 3]".
                    string[] sizeParts = MaskedStringUtil.SplitOutsideBrackets(sizes, ',', false);
                    for (int i = 0; i < sizeParts.Length; i++)
                    {
                        string size = sizeParts[i].Trim();
                        string upperBound;
                        PrimitiveTypesEnum literalType;
                        bool isLiteral = NumberUtil.IsNumericLiteral(size, out literalType);
                        if (isLiteral && literalType == PrimitiveTypesEnum.Int)
                        {
                            int bound = NumberUtil.ParseInt(size) - 1;
                            // A size of 0 gives -1, written as an empty bound.
                            if (bound == -1)
                                upperBound = "";
                            else
                                upperBound = bound.ToString();
                        }
                        else if (isLiteral && literalType == PrimitiveTypesEnum.Long)
                        {
                            long bound = NumberUtil.ParseLong(size) - 1L;
                            if (bound == -1L)
                                upperBound = "";
                            else
                                upperBound = bound.ToString();
                        }
                        else if (size.Length > 0)
                            upperBound = NumberUtil.SubtractOne(size);
                        else
                            upperBound = "";

                        if (i == 0)
                            upperBounds = upperBound;
                        else
                            upperBounds = upperBounds + ", " + upperBound;
                    }

                    // The sizes text inside the original brackets is replaced by the bounds.
                    line = MaskedStringUtil.ReplaceSubstring(line, bracketIndex + 1, sizes.Length, upperBounds);
                }

                if ((initializerAdded || hasInitializer) && Options.Current.CompactDeclarations)
                {
                    string firstWord = NameUtil.NameAfter(line, 0);
                    if (firstWord == VBKeywords.Dim || firstWord == VBKeywords.Static || ContainsAccessModifier(line))
                    {
                        int equalsIndex = line.LastIndexOf('=', newIndex);
                        // The declared type must appear as "As T" before the '=' for the compact
                        // form.
                        if (MaskedStringUtil.IndexOfWord(line.Substring(0, equalsIndex), VBKeywords.As + " " + typeName, 0, true) > -1)
                        {
                            if (hasInitializer)
                            {
                                // Removes "New T[...]" between '=' and '{', keeping one space:
                                // "Dim a As Integer[] = New Integer[] {1, 2}" becomes "Dim a As
                                // Integer[] = {1, 2}".
                                int braceIndex = MaskedStringUtil.IndexOf(line, '{', equalsIndex);
                                if (braceIndex > -1)
                                    line = line.Remove(equalsIndex + 1, braceIndex - equalsIndex - 1).Insert(equalsIndex + 1, " ");
                            }
                            else if (initializerAdded && !Options.Current.KeepArraySizeDeclarations)
                            {
                                // The declaration's own brackets must come before New; the right
                                // side is cut off and the bounds move into them: "Dim a As
                                // Integer[] = New Integer[10]" becomes "Dim a As Integer[9]".
                                int declarationBracket = line.IndexOf('[');
                                if (declarationBracket > -1 && declarationBracket < newIndex)
                                {
                                    line = line.Substring(0, equalsIndex).TrimEnd();
                                    int declarationBracketEnd = StringUtil.IndexOfEndOfBracketSection(line, declarationBracket);
                                    // An empty bound means zero length, written -1; all-empty
                                    // multi-dimensional bounds ", " become "-1, -1".
                                    if (upperBounds.Length == 0)
                                        upperBounds = "-1";
                                    else if (upperBounds.Trim(',', ' ').Length == 0)
                                    {
                                        upperBounds = upperBounds.Replace(",", "-1,");
                                        upperBounds += "-1";
                                    }
                                    line = MaskedStringUtil.ReplaceSubstring(line, declarationBracket + 1, declarationBracketEnd - declarationBracket - 1, upperBounds);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills typeParameterNames with the names in an "(Of ...)" list, dropping In and Out variance
    /// keywords and " As ..." constraints: "(Of In T, Out U As Class)" gives T and U. The list is
    /// cleared first, so text not in that form leaves it empty.
    /// </summary>
    public static void GetTypeParameterNames(string typeArguments, List<string> typeParameterNames)
    {
        typeParameterNames.Clear();
        if (StringExt.StartsWithText(typeArguments, "(Of ") && StringExt.EndsWithChar(typeArguments, ')'))
        {
            typeArguments = typeArguments.Substring("(Of ".Length);
            typeArguments = typeArguments.Substring(0, typeArguments.Length - 1);
            string[] parameters = MaskedStringUtil.SplitOutsideBrackets(typeArguments, ',', false);
            for (int i = 0; i < parameters.Length; i++)
            {
                string parameter = parameters[i].Trim();
                if (StringExt.StartsWithText(parameter, "In "))
                    parameter = parameter.Substring("In ".Length);
                else if (StringExt.StartsWithText(parameter, "Out "))
                    parameter = parameter.Substring("Out ".Length);

                int asIndex = StringExt.IndexOfText(parameter, " As ");
                if (asIndex > -1)
                    parameter = parameter.Substring(0, asIndex).TrimEnd();

                typeParameterNames.Add(parameter.Trim());
            }
        }
    }

    /// <summary>
    /// Converts an attribute's arguments to VB: arguments containing '=' and all after the first
    /// such one become named arguments written with ":=", the rest stay positional, and the named
    /// ones are put after the positional ones inside the brackets. An "Assembly:" target is split
    /// off and put back as "Assembly: ". ATTRIBUTE_TEMP_PREFIX is stripped from the line start; the
    /// "Attribute" suffix and "()" appended around that step are taken off again. An unbalanced
    /// bracket leaves the line unchanged.
    /// </summary>
    public static void ConvertAttribute(ref string line)
    {
        string namedArguments = "";
        int openIndex = line.IndexOf('(');
        int closeIndex;
        string target;
        bool attributeSuffixAdded, parenthesesAdded;

        if (openIndex > -1)
        {
            closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
            if (closeIndex > -1)
            {
                string arguments = StringUtil.TrimmedContentsInBrackets(line, openIndex, closeIndex);
                if (arguments.Length > 0)
                {
                    string[] argumentParts = MaskedStringUtil.SplitOutsideBrackets(arguments, ',', false);
                    line = line.Substring(0, openIndex);
                    string positionalArguments = "";
                    bool namedArgumentFound = false;
                    for (int i = 0; i < argumentParts.Length; i++)
                    {
                        string argument = argumentParts[i].Trim();
                        // Once a named argument is seen, every later argument is treated as named
                        // too.
                        if (namedArgumentFound || MaskedStringUtil.IndexOf(argument, '=', 0) > -1)
                        {
                            if (namedArguments.Length > 0)
                                namedArguments += ", ";
                            argument = MaskedStringUtil.ReplaceAll(argument, "=", ":=", false, false, true);
                            namedArguments += argument;
                            namedArgumentFound = true;
                        }
                        else
                        {
                            if (positionalArguments.Length > 0)
                                positionalArguments += ", ";
                            positionalArguments += argument;
                        }
                    }
                    // The line now holds the name and positional arguments only; the named ones
                    // are added back at the end.
                    line = line + "(" + positionalArguments + ")";
                }
            }
            else
                return;
        }

        // An assembly target prefix is kept aside while the name is processed.
        if (StringExt.StartsWithText(line, "Assembly:"))
        {
            int colonIndex = line.IndexOf(':');
            target = line.Substring(0, colonIndex);
            line = line.Substring(colonIndex + 1).TrimStart();
        }
        else
            target = "";

        // attributeSuffixAdded and parenthesesAdded record what is appended here so it can be
        // taken off after the prefix strip.
        attributeSuffixAdded = false;
        openIndex = line.IndexOf('(');
        if (openIndex == -1)
        {
            parenthesesAdded = true;
            if (!StringExt.EndsWithText(line, "Attribute"))
            {
                attributeSuffixAdded = true;
                line = line + "Attribute";
            }
            line = line + "()";
        }
        else
        {
            parenthesesAdded = false;
            string attributeName = line.Substring(0, openIndex).TrimEnd();
            if (!StringExt.EndsWithText(attributeName, "Attribute"))
            {
                attributeSuffixAdded = true;
                line = attributeName + "Attribute" + line.Substring(openIndex);
            }
        }

        if (StringExt.StartsWithText(line, ATTRIBUTE_TEMP_PREFIX))
            line = line.Substring(ATTRIBUTE_TEMP_PREFIX.Length);

        openIndex = line.IndexOf('(');
        if (openIndex > -1)
        {
            // The suffix is removed only when it was added above; a name already ending in
            // "Attribute" keeps it.
            if (attributeSuffixAdded)
            {
                string attributeName = line.Substring(0, openIndex).TrimEnd();
                if (StringExt.EndsWithText(attributeName, "Attribute"))
                    line = attributeName.Substring(0, attributeName.Length - "Attribute".Length) + line.Substring(openIndex);
            }

            if (parenthesesAdded && StringExt.EndsWithText(line, "()"))
                line = line.Substring(0, line.Length - "()".Length);

            if (namedArguments.Length > 0)
            {
                openIndex = line.IndexOf('(');
                closeIndex = StringUtil.IndexOfEndOfBracketSection(line, openIndex);
                if (closeIndex > -1)
                {
                    // With no positional arguments the named ones go straight after '(': "Foo(Bar
                    // = 2)" gives "Foo(Bar := 2)"; otherwise after ", ": "Foo(1, Bar = 2)" gives
                    // "Foo(1, Bar := 2)".
                    if (MaskedStringUtil.PreviousChar(line, closeIndex - 1) == '(')
                        line = line.Insert(closeIndex, namedArguments);
                    else
                        line = line.Insert(closeIndex, ", " + namedArguments);
                }
            }
        }

        // The target goes back in front with a colon and a space.
        line = (target.Length > 0 ? target + ": " : "") + line;
    }
}
