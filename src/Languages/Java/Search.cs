/*
 * Helpers that rewrite pieces of Java declarations and statements into C# or VB text, with each
 * method branching on App.targetIsCSharp and App.targetIsVB. Most take a line or header by ref and
 * edit it in place by splicing at positions: find a match, locate its bracket partner, replace or
 * insert, then resume the search just past the match. Others parse a declaration and report its
 * parts through out parameters. The methods here do not call one another. They share the global
 * App values (App.newKeyword, App.quit) and write side results into ConversionWarnings, the
 * RectangularArrays registry, and lists or builders owned by the caller. Several scanning loops
 * return early once App.quit is set.
 */
using System;
using System.Collections.Generic;
using System.Text;

/*
 * This class holds Java-specific utility methods.
 */
static partial class Search
{
    /*
     * This method adds Nullable(Of ...) around Nullable declarations.
     */
    public static void AddNullableToDeclaration(ref string vbDecl)
    {
        // possible Nullable simple data types

        foreach (SimpleDataType dataType in DataTypeTables.SearchAndReplace.SimpleDataTypes)
        {
            // This check only decides whether a table entry is examined; the passes below do the
            // actual matching and may change nothing.
            if (StringSearch.IndexOfOrdinal(vbDecl, dataType.JavaName) > -1)
            {
                string NullableStart;
                string NullableEnd;

                // For a type name T the wrappers give System.Nullable<T> for C# and
                // System.Nullable(Of T) for VB.
                if (App.targetIsCSharp)
                {
                    NullableStart = "System.Nullable<";
                    NullableEnd = ">";
                }
                else
                {
                    NullableStart = "System.Nullable(Of ";
                    NullableEnd = ")";
                }

                // The plain name is wrapped only when the table treats it as distinct from its
                // nullable variant; the variant itself is handled further down regardless of this
                // test.
                if (ExpressionUtil.IsDistinctType(dataType.JavaName, dataType.NullableVariant))
                {
                    if (App.targetIsCSharp) // C#
                    {
                        int searchPos = -1;
                        // The C# pass looks for the name directly after an opening parenthesis, as
                        // in a cast; occurrences that follow typeof are excluded by the
                        // neighborhood check.
                        while ((searchPos = JavaSource.IndexOfInQuotableLine(vbDecl, "(" + dataType.JavaName, searchPos + 1, false, true)) > -1)
                        {
                            if (!JavaSource.EqualsIgnoreCaseInNeighborhood(vbDecl, searchPos - 1, "typeof", true, false, true))
                            {
                                int closeParenPos = Brackets.IndexOfClosing(vbDecl, searchPos);
                                if (closeParenPos > -1)
                                {
                                    // openParenPos is the index just past the type name. If the
                                    // text between it and the matching close bracket contains '[',
                                    // ']', ',' or a space, the parenthesis holds more than the
                                    // bare type and that occurrence is skipped. Example: in "(T)x"
                                    // with name T, searchPos is 0, the close is at 2 and the name
                                    // ends at 2, so the name is wrapped to
                                    // "(System.Nullable<T>)x"; in "(T[])x" the between text is
                                    // "[]" and nothing changes.
                                    int openParenPos = searchPos + ("(" + dataType.JavaName).Length;
                                    if (closeParenPos > openParenPos)
                                    {
                                        string between = vbDecl.Substring(openParenPos, closeParenPos - openParenPos).Trim();
                                        if (between.Length > 0 && JavaSource.ContainsAnyChar(between, "[], "))
                                        {
                                            continue;
                                        }
                                    }

                                    // The splice starts at searchPos + 1 so the '(' is kept; the
                                    // next search begins one past searchPos, inside the already
                                    // wrapped text.
                                    vbDecl = JavaSource.ReplaceAtDesignatedPos(vbDecl, searchPos + 1, dataType.JavaName.Length, NullableStart + dataType.JavaName + NullableEnd);
                                }
                            }
                        }
                    }
                    else if (App.targetIsVB) // VB
                    {
                        int searchPos = -1;
                        // The VB pass matches whole words and takes the first ')' after the name
                        // rather than a matched bracket. It wraps only when the name is followed
                        // directly by that ')', or by text without '[', ']', ',' or spaces, and
                        // the matching '(' is preceded by CType. Example: "CType(x, T)" becomes
                        // "CType(x, System.Nullable(Of T))".
                        while ((searchPos = JavaSource.IndexOfWordInCodeLine(vbDecl, dataType.JavaName, searchPos + 1, true)) > -1)
                        {
                            int closeParenPos = vbDecl.IndexOf(')', searchPos);
                            if (closeParenPos > -1)
                            {
                                int openParenPos = searchPos + dataType.JavaName.Length;
                                string between = vbDecl.Substring(openParenPos, closeParenPos - openParenPos);
                                if (between.Length <= 0 || !JavaSource.ContainsAnyChar(between, "[], "))
                                {
                                    int moveBack = Brackets.IndexOfOpening(vbDecl, closeParenPos);
                                    if (moveBack > -1 && JavaSource.EqualsIgnoreCaseInNeighborhood(vbDecl, moveBack - 1, "CType", true, false, true))
                                        vbDecl = JavaSource.ReplaceAtDesignatedPos(vbDecl, searchPos, dataType.JavaName.Length, NullableStart + dataType.JavaName + NullableEnd);
                                }
                            }
                        }
                    }

                    // Object creation of the form "<new keyword> T(" is rewritten to construct the
                    // wrapped type, for example "new System.Nullable<T>(" when targeting C#.
                    vbDecl = JavaSource.ReplaceWordsInLine(vbDecl, App.newKeyword + " " + dataType.JavaName + "(", App.newKeyword + " " + NullableStart + dataType.JavaName + NullableEnd + "(", true, true);
                }

                // The nullable variant gets the same cast or CType pass and the same constructor
                // rewrite, without the distinctness test above.
                if (App.targetIsCSharp) // C#
                {
                    int searchPos = -1;
                    while ((searchPos = JavaSource.IndexOfInQuotableLine(vbDecl, "(" + dataType.NullableVariant, searchPos + 1, false, true)) > -1)
                    {
                        if (!JavaSource.EqualsIgnoreCaseInNeighborhood(vbDecl, searchPos - 1, "typeof", true, false, true))
                        {
                            int closeParenPos = Brackets.IndexOfClosing(vbDecl, searchPos);
                            if (closeParenPos > -1)
                            {
                                int openParenPos = searchPos + ("(" + dataType.NullableVariant).Length;
                                if (closeParenPos > openParenPos)
                                {
                                    string between = vbDecl.Substring(openParenPos, closeParenPos - openParenPos).Trim();
                                    if (between.Length > 0 && JavaSource.ContainsAnyChar(between, "[], "))
                                    {
                                        continue;
                                    }
                                }

                                vbDecl = JavaSource.ReplaceAtDesignatedPos(vbDecl, searchPos + 1, dataType.NullableVariant.Length, NullableStart + dataType.NullableVariant + NullableEnd);
                            }
                        }
                    }
                }
                else if (App.targetIsVB) // VB
                {
                    int searchPos = -1;
                    while ((searchPos = JavaSource.IndexOfWordInCodeLine(vbDecl, dataType.NullableVariant, searchPos + 1, true)) > -1)
                    {
                        int closeParenPos = vbDecl.IndexOf(')', searchPos);
                        if (closeParenPos > -1)
                        {
                            int openParenPos = searchPos + dataType.NullableVariant.Length;
                            string between = vbDecl.Substring(openParenPos, closeParenPos - openParenPos);
                            if (between.Length <= 0 || !JavaSource.ContainsAnyChar(between, "[], "))
                            {
                                int moveBack = Brackets.IndexOfOpening(vbDecl, closeParenPos);
                                if (moveBack > -1 && JavaSource.EqualsIgnoreCaseInNeighborhood(vbDecl, moveBack - 1, "CType", true, false, true))
                                    vbDecl = JavaSource.ReplaceAtDesignatedPos(vbDecl, searchPos, dataType.NullableVariant.Length, NullableStart + dataType.NullableVariant + NullableEnd);
                            }
                        }
                    }
                }

                vbDecl = JavaSource.ReplaceWordsInLine(vbDecl, App.newKeyword + " " + dataType.NullableVariant + "(", App.newKeyword + " " + NullableStart + dataType.NullableVariant + NullableEnd + "(", true, true);
            }
        }
    }

    /*
     * This method inserts a name into a sorted list of names.  Longer items go before shorter items.
     */
    public static void InsertNameIntoSortedStringList(List<string> list, string name)
    {
        // Duplicates are ignored. Otherwise the name goes in front of the first entry that is
        // strictly shorter, or at the end if there is none, so equal-length names stay in arrival
        // order and the list stays in descending length only if it already was. Example: inserting
        // "abc" into ["abcd", "ab"] stops at index 1 and gives ["abcd", "abc", "ab"].
        if (!list.Contains(name))
        {
            // An empty list needs its own branch because the loop below appends only from inside
            // its body, which never runs for zero items.
            if (list.Count == 0)
            {
                list.Add(name);
            }
            else
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (name.Length > list[i].Length)
                    {
                        list.Insert(i, name);
                        break;
                    }
                    else if (i == list.Count - 1)
                    {
                        list.Add(name);
                        break;
                    }
                }
            }
        }
    }

    /*
     * This method gets the details of a parameter declaration, including variable-length arguments.
     */
    public static bool GetParameterDeclarationDetails(ref string javaDecl, out string name, out string type,
                                                      out string brackets, out string typeArguments,
                                                      out string javaType, out bool isVarArgs, out bool isFinal)
    {
        // All out values start empty or false, so the early false return further down leaves them
        // defined.
        name = "";
        type = "";
        brackets = "";
        typeArguments = "";
        javaType = "";
        isVarArgs = false;
        isFinal = false;

        string comments;
        bool hasStartComment;
        bool hasEndComment;
        // Comments are cut out of javaDecl first so they cannot be read as part of the type or
        // name; the extracted text and flags are not used further in this method.
        CommentUtil.ExtractComments(ref javaDecl, out comments, out hasStartComment, out hasEndComment);

        // final is recorded and then removed, so the text that is split afterwards holds only the
        // type and the name.
        if (JavaSource.IndexOfWordInCodeLine(javaDecl, JavaKeywords.Final, 0, true) > -1)
        {
            isFinal = true;
            javaDecl = JavaSource.ReplaceWordsInLine(javaDecl, JavaKeywords.Final, "", false, true);
        }

        javaDecl = javaDecl.Trim();

        string declRest;
        string afterName;

        // Varargs path. Example: "String... args" gives name "args", brackets "[]" and javaType
        // "String"; "int[]... m" gives brackets "[][]", since the ellipsis adds one array level in
        // front of any brackets already on the type.
        if (javaDecl.Contains("..."))
        {
            int ellipsisPos = StringSearch.IndexOfOrdinal(javaDecl, "...");
            string typePart = javaDecl.Substring(0, ellipsisPos).Trim();
            name = javaDecl.Substring(ellipsisPos + "...".Length).Trim();
            isVarArgs = true;

            string typeWithoutBrackets;
            int typeArgsPos;
            if (StringSearch.EndsWithChar(typePart, ']'))
            {
                int bracketStartPos = Brackets.IndexOfBracketGroupStart(typePart, typePart.Length - 1);
                string typeBrackets = typePart.Substring(bracketStartPos);
                typeWithoutBrackets = typePart.Substring(0, bracketStartPos).TrimEnd();
                brackets = "[]" + typeBrackets;
            }
            else
            {
                brackets = "[]";
                typeWithoutBrackets = typePart;
            }

            // Type arguments are taken from the whole typePart: javaType is the text before '<',
            // and typeArguments runs through the matching '>' inclusive, staying empty if no match
            // is found. For VB text the same is done with an "(Of ...)" group and its closing
            // parenthesis.
            typeArgsPos = typePart.IndexOf('<');
            if (typeArgsPos > -1)
            {
                javaType = typePart.Substring(0, typeArgsPos).TrimEnd();
                int closeAnglePos = Brackets.IndexOfCloseAngle(typePart, typeArgsPos);
                if (closeAnglePos > -1)
                    typeArguments = typePart.Substring(typeArgsPos, 1 + closeAnglePos - typeArgsPos);
            }
            else if (App.targetIsVB)
            {
                typeArgsPos = StringSearch.IndexOfOrdinal(typePart, "(Of ");
                if (typeArgsPos > -1)
                {
                    javaType = typePart.Substring(0, typeArgsPos).TrimEnd();
                    int closeParenPos = Brackets.IndexOfClosing(typePart, typeArgsPos);
                    if (closeParenPos > -1)
                        typeArguments = typePart.Substring(typeArgsPos, 1 + closeParenPos - typeArgsPos);
                }
                else
                    javaType = typeWithoutBrackets;
            }
            else if (App.targetIsCSharp)
                javaType = typeWithoutBrackets;

            // This path returns before SplitDeclaration is called, so type comes only from
            // ConvertTypeName on javaType.
            type = JavaToVBConverter.TypeConverter.ConvertTypeName(javaType);
            return true;
        }

        JavaToVBConverter.TypeConverter.SplitDeclaration(javaDecl, out javaType, out type, out typeArguments, out brackets, out declRest);
        declRest = declRest.Trim();

        // An empty name means the declaration could not be read; false is returned with the out
        // values set so far.
        name = WordUtil.GetNameOnRight(declRest, 0);
        if (name.Length == 0)
            return false;

        afterName = declRest.Trim().Substring(name.Length);
        // Java allows brackets after the name, as in "int x[]". When they are present they replace
        // the brackets reported for the type, so "int x[]" yields brackets "[]".
        if (JavaSource.NextNonWhiteSpaceStartsWith(afterName, 0, '[', true))
        {
            afterName = afterName.TrimStart();
            int closeBracketPos = Brackets.IndexOfCloseBracket(afterName, 0);
            if (closeBracketPos > -1)
                brackets = afterName.Substring(0, closeBracketPos + 1);
        }

        return true;
    }

    /*
     * This method searches in the passed type declaration for details.
     * Out parameters are set to show the specified details of the declaration.
     */
    public static bool GetVariableDeclarationDetails(string javaDecl, bool isJava, out string modifiers,
                                                     out string type, out string arrayBrackets,
                                                     out List<string> names, out bool hasInitialValues,
                                                     out List<string> initialValues, out string typeArguments,
                                                     out bool isTransient, out List<string> nameBrackets,
                                                     out bool hasNameBrackets, out string originalType, out bool isVar)
    {
        // The names, initialValues and nameBrackets lists are filled in step, with one entry per
        // declarator.
        modifiers = "";
        type = "";
        arrayBrackets = "";
        names = new List<string>();
        initialValues = new List<string>();
        nameBrackets = new List<string>();
        hasNameBrackets = false;
        hasInitialValues = false;
        typeArguments = "";
        isTransient = false;
        originalType = "";
        isVar = false;

        javaDecl = javaDecl.Trim();

        bool isConst = false;
        string declRest;
        string[] multiDeclArray;

        // get modifiers
        if (isJava)
        {
            // Leading words are peeled off one at a time. Each pass takes the text up to the first
            // space; if it is a recognized modifier it is appended to modifiers and removed, and
            // the search restarts at 0 on the shortened text. The first unrecognized word ends the
            // loop and is taken as the start of the type. The comparisons use TargetKeywords
            // values, and const also sets isConst.
            int spacePos = -1;
            while ((spacePos = JavaSource.IndexOfInQuotableLine(javaDecl, ' ', 0)) > -1)
            {
                if (App.quit) // can get stuck here in very large files
                    return false;

                string modifier = javaDecl.Substring(0, spacePos);
                bool gotModifier = false;
                if (modifier == TargetKeywords.Public || modifier == TargetKeywords.Private || modifier == TargetKeywords.Internal || modifier == TargetKeywords.Protected || modifier == TargetKeywords.Static || modifier == TargetKeywords.ReadOnly)
                {
                    gotModifier = true;
                }
                else if (modifier == TargetKeywords.Const)
                {
                    gotModifier = true;
                    isConst = true;
                }
                if (gotModifier)
                {
                    if (modifiers.Length == 0)
                        modifiers = modifier;
                    else
                        modifiers += " " + modifier;
                    javaDecl = javaDecl.Substring(modifier.Length + 1);
                }
                else if (JavaToVBConverter.ModifierRules.HasNoVBEquivalent(modifier))
                {
                    ConversionWarnings.AddNote(WarningType.ToDo, "There is no VB equivalent to '" + modifier + "':");
                    ConversionWarnings.EndNote();
                    javaDecl = javaDecl.Substring(modifier.Length + 1);
                }
                else if (modifier == "transient")
                {
                    // transient is recognized only on this Java branch; it is removed and reported
                    // through isTransient.
                    isTransient = true;
                    javaDecl = javaDecl.Substring(modifier.Length + 1);
                }
                else
                    break;
            }
        }
        else
        {
            // For non-Java input only the target's const keyword is collected as a modifier (lower
            // case for C#, "Const" for VB). Any other word stops the loop unless it has no
            // equivalent.
            int spacePos = -1;
            while ((spacePos = JavaSource.IndexOfInQuotableLine(javaDecl, ' ', 0)) > -1)
            {
                if (App.quit) // can get stuck here in very large files
                    return false;

                string modifier = javaDecl.Substring(0, spacePos);
                bool gotModifier = false;
                if ((App.targetIsCSharp && modifier == "const") || (App.targetIsVB && modifier == "Const"))
                {
                    gotModifier = true;
                    isConst = true;
                }
                if (gotModifier)
                {
                    if (modifiers.Length == 0)
                        modifiers = modifier;
                    else
                        modifiers += " " + modifier;
                    javaDecl = javaDecl.Substring(modifier.Length + 1);
                }
                else if (JavaToVBConverter.ModifierRules.HasNoVBEquivalent(modifier))
                {
                    ConversionWarnings.AddNote(WarningType.ToDo, "There is no VB equivalent to '" + modifier + "':");
                    ConversionWarnings.EndNote();
                    javaDecl = javaDecl.Substring(modifier.Length + 1);
                }
                else
                    break;
            }
        }

        // get the type name and the rest from the passed declaration
        JavaToVBConverter.TypeConverter.SplitDeclaration(javaDecl, out originalType, out type, out typeArguments, out arrayBrackets, out declRest);

        // var is detected only for non-Java input, so isVar stays false when isJava is set.
        if (!isJava && originalType == "var")
            isVar = true;

        // A var declaration is treated as a single declarator, so commas in its initializer never
        // split it. Otherwise the rest is split on commas outside quotes and parentheses; for
        // example "a, b = f(1, 2)" gives "a" and "b = f(1, 2)".
        if (isVar)
            multiDeclArray = new string[] { declRest };
        else
            multiDeclArray = JavaSource.SplitOnOutsideCharWhileIgnoringCharInQuotesAndParens(declRest, ',', false);

        // loop through all the comma separated declarations
        for (int m = 0; m < multiDeclArray.Length; m++)
        {
            string javaDeclMultiParts = multiDeclArray[m].Trim();

            // get the name
            string name = WordUtil.GetNameOnRight(javaDeclMultiParts, 0);
            // On an unreadable declarator false is returned, and the entries already added for
            // earlier declarators remain in the lists.
            if (name.Length == 0)
                return false;

            names.Add(name);

            // eqAndOrBrackets is whatever follows the name: optional brackets, then an optional "=
            // value".
            string eqAndOrBrackets = javaDeclMultiParts.Trim().Substring(name.Length);

            if (isVar && !isJava)
            {
                // The type of a var declaration is recovered from a new-object initializer when
                // there is one; otherwise type becomes "var". Example: for "x = new Foo()",
                // originalType becomes "Foo" and type becomes its converted name.
                if (JavaSource.NextNonWhiteSpaceStartsWith(eqAndOrBrackets, 0, '=', true))
                {
                    int equalPos = eqAndOrBrackets.IndexOf('=');

                    string newType, newTypeArgs, newBrackets;
                    if (ExpressionUtil.IsNewObject(eqAndOrBrackets.Substring(equalPos + 1).Trim().TrimEnd(new char[] { ';' }), out newType, out newTypeArgs, out newBrackets, false, true))
                    {
                        originalType = newType;
                        type = JavaToVBConverter.TypeConverter.ConvertTypeName(newType);
                        typeArguments = newTypeArgs;
                        arrayBrackets = newBrackets;
                    }
                    else
                        type = "var";
                }
                else
                    type = "var";

                // For var the initial value is stored even when there is no '=', so
                // hasInitialValues is set for every var declaration. Stored values keep the
                // leading '=' and lose trailing ';' characters.
                initialValues.Add(eqAndOrBrackets.TrimEnd(new char[] { ';' }));
                hasInitialValues = true;
            }
            else
            {
                // extract any brackets after the name
                if (JavaSource.NextNonWhiteSpaceStartsWith(eqAndOrBrackets, 0, '[', true))
                {
                    // Brackets after a name are recorded for that declarator and also overwrite
                    // arrayBrackets, which then drives the array-initializer rewrite below; "" is
                    // stored otherwise so nameBrackets stays index-aligned with names.
                    eqAndOrBrackets = eqAndOrBrackets.TrimStart();
                    int closeBracketPos = Brackets.IndexOfCloseBracket(eqAndOrBrackets, 0);
                    if (closeBracketPos > -1)
                    {
                        string brackets = eqAndOrBrackets.Substring(0, closeBracketPos + 1);
                        eqAndOrBrackets = eqAndOrBrackets.Substring(closeBracketPos + 1);
                        nameBrackets.Add(brackets);
                        hasNameBrackets = true;
                        arrayBrackets = brackets;
                    }
                    else
                        nameBrackets.Add("");
                }
                else
                    nameBrackets.Add("");

                // convert the initVal too if any
                if (JavaSource.NextNonWhiteSpaceStartsWith(eqAndOrBrackets, 0, '=', true))
                {
                    // An empty type-argument list in the initializer is filled from the declared
                    // type. Example: when typeArguments is "<String>", "= new ArrayList<>()"
                    // becomes "= new ArrayList<String>()".
                    if (typeArguments.Length > 0)
                    {
                        if (App.targetIsCSharp)
                        {
                            eqAndOrBrackets = JavaSource.ReplaceInCodeLine(eqAndOrBrackets, "<>", typeArguments, false, false, true);
                            eqAndOrBrackets = JavaSource.ReplaceInCodeLine(eqAndOrBrackets, "< >", typeArguments, false, false, true);
                        }
                        else if (App.targetIsVB)
                            eqAndOrBrackets = JavaSource.ReplaceInCodeLine(eqAndOrBrackets, "(Of )", typeArguments, false, false, true);
                    }

                    int equalPos = eqAndOrBrackets.IndexOf('=');

                    if (arrayBrackets.Length > 0)
                    {
                        // then this is an array declaration with an init val
                        if (JavaSource.GetNextNonWhiteSpaceChar(eqAndOrBrackets, equalPos + 1) == '{')
                        {
                            int openBracePos = eqAndOrBrackets.IndexOf('{', equalPos + 1);

                            eqAndOrBrackets = eqAndOrBrackets.Insert(openBracePos, App.newKeyword + " " + type + typeArguments + arrayBrackets + " ");
                        }
                    }
                    else
                    {
                        char firstInitValCh = JavaSource.GetNextNonWhiteSpaceChar(eqAndOrBrackets, equalPos + 1);
                        // A '[...]' initializer on a non-array becomes a collection initializer.
                        // Both bracket characters are replaced in place before the prefix is
                        // inserted, so closeBracketPos, found on the unshifted text, still points
                        // at ']'. Example for C#: "= [1, 2]" with typeArguments "<int>" becomes "=
                        // new System.Collections.Generic.List<int>() {1, 2}". For VB the prefix is
                        // added only when type is exactly System.Collections.Generic.List.
                        if (firstInitValCh == '[')
                        {
                            int openBracketPos = eqAndOrBrackets.IndexOf('[');
                            int closeBracketPos = Brackets.IndexOfClosing(eqAndOrBrackets, openBracketPos);
                            if (closeBracketPos > -1)
                            {
                                eqAndOrBrackets = JavaSource.ReplaceAtDesignatedPos(eqAndOrBrackets, openBracketPos, 1, "{");
                                eqAndOrBrackets = JavaSource.ReplaceAtDesignatedPos(eqAndOrBrackets, closeBracketPos, 1, "}");

                                if (App.targetIsCSharp)
                                    eqAndOrBrackets = eqAndOrBrackets.Insert(openBracketPos, "new System.Collections.Generic.List" + typeArguments + "() ");
                                else if (App.targetIsVB && type == "System.Collections.Generic.List")
                                    eqAndOrBrackets = eqAndOrBrackets.Insert(openBracketPos, "New System.Collections.Generic.List" + typeArguments + "() From ");
                            }
                        }
                        else if (firstInitValCh == '{')
                        {
                            // A '{key: value, ...}' initializer becomes a dictionary initializer
                            // of "{key, value}" pairs, with each item split at its last ':'. If
                            // any item lacks a ':' the text is left unchanged. Example for C#: "=
                            // {"a": 1, "b": 2}" becomes "= new Dictionary<...>() {{"a", 1}, {"b",
                            // 2}}".
                            int openBracePos = eqAndOrBrackets.IndexOf('{');
                            int closeBracePos = Brackets.IndexOfClosing(eqAndOrBrackets, openBracePos);
                            if (closeBracePos > -1)
                            {
                                string eqAndStaticList = Brackets.GetTextBetween(eqAndOrBrackets, openBracePos, closeBracePos);
                                if (eqAndStaticList.Length > 0)
                                {
                                    string initStaticList = "";
                                    string[] initStringArr = JavaSource.SplitOnOutsideCharWhileIgnoringCharInQuotesAndParens(eqAndStaticList, ',', false);
                                    bool bracketExprFound = false;
                                    foreach (string s in initStringArr)
                                    {
                                        int commaPos = s.LastIndexOf(':');
                                        if (commaPos == -1)
                                        {
                                            bracketExprFound = true;
                                            break;
                                        }
                                        if (initStaticList.Length > 0)
                                            initStaticList += ", ";
                                        initStaticList += "{" + s.Substring(0, commaPos).Trim() + ", " + s.Substring(commaPos + 1).Trim() + "}";
                                    }

                                    // The brace contents are replaced before the prefix is
                                    // inserted, so openBracePos is still valid for the insertion.
                                    if (!bracketExprFound)
                                        eqAndOrBrackets = JavaSource.ReplaceAtDesignatedPos(eqAndOrBrackets, openBracePos + 1, closeBracePos - openBracePos - 1, initStaticList);

                                    if (App.targetIsCSharp)
                                    {
                                        if (!bracketExprFound)
                                            eqAndOrBrackets = eqAndOrBrackets.Insert(openBracePos, "new Dictionary" + typeArguments + "() ");
                                    }
                                    else if (App.targetIsVB)
                                    {
                                        if (!bracketExprFound)
                                            eqAndOrBrackets = eqAndOrBrackets.Insert(openBracePos, "New Dictionary" + typeArguments + "() From ");
                                    }
                                }
                            }
                        }
                    }

                    // Stored values include the leading '=' and, after the rewrites above, any
                    // inserted creation expression.
                    initialValues.Add(eqAndOrBrackets.TrimEnd(new char[] { ';' }));
                    hasInitialValues = true;
                }
                else
                    initialValues.Add("");
            }
        }

        // For a const whose type is System.Nullable with type arguments, type and originalType are
        // replaced by NullableTypes.ToShortForm of those arguments, and typeArguments is cleared.
        if (isConst && type == "System.Nullable" && typeArguments.Length > 0)
        {
            originalType = NullableTypes.ToShortForm(typeArguments);
            type = originalType;
            typeArguments = "";
        }

        return true;
    }

    /*
     * This method converts a try-with-resources header.  If the try block has catch or finally clauses,
     * the resource statement is placed inside a new try block.
     */
    public static void ConvertTryWithResources(ref string commentsAndHeader, List<string> javaCode, int startLinePos,
                                               StringBuilder resourceStatements, out bool replacedMethod)
    {
        replacedMethod = false;

        // Only headers that, ignoring whitespace, start with the try keyword immediately followed
        // by '(' are converted; anything else leaves the header and replacedMethod untouched.
        if (StringSearch.StartsWithOrdinal(StringSearch.RemoveWhiteSpace(commentsAndHeader), JavaKeywords.Try + "("))
        {
            int openParenPos = commentsAndHeader.IndexOf('(');
            int closeParenPos = Brackets.IndexOfClosing(commentsAndHeader, openParenPos);
            if (closeParenPos == -1)
                return;

            string strArg = Brackets.GetTextBetween(commentsAndHeader, openParenPos, closeParenPos);
            // Resources are separated on ';' outside quotes and parentheses and rejoined with ", "
            // inside one using header. Example: "A a = f(); B b = g()" becomes "A a = f(), B b =
            // g()". A single resource is used as found, without trimming.
            string[] strArgArray = JavaSource.SplitOnOutsideCharWhileIgnoringCharInQuotesAndParens(strArg, ';', false);
            string strMethodToBeReplaced = JavaKeywords.Using + " (";
            string whiteSpaceIndent;
            string extraStatements;
            int tryOpenLinePos;
            int tryCloseLinePos;
            int tryEndLinePos;
            bool hasCatch;
            bool hasFinally;

            if (strArgArray.Length > 1)
            {
                for (int i = 0; i < strArgArray.Length; ++i)
                {
                    if (i > 0)
                        strMethodToBeReplaced += ", ";

                    string sTemp = strArgArray[i].Trim();
                    strMethodToBeReplaced += sTemp;
                }
            }
            else
                strMethodToBeReplaced += strArg;

            strMethodToBeReplaced += ")";

            whiteSpaceIndent = JavaSource.GetLineIndent(commentsAndHeader);
            // ResourceStatements.Convert may rewrite the using text. Any extra statements it
            // returns are appended to the caller's builder on a new line, at the header's
            // indentation.
            ResourceStatements.Convert(ref strMethodToBeReplaced, out extraStatements);

            if (extraStatements.Length > 0)
                resourceStatements.Append("\r\n" + whiteSpaceIndent + extraStatements);

            // With a catch or finally clause the header stays a plain try, and the using statement
            // with its own braces is inserted inside the try body.
            SourceInfo.GetTryBlockPositions(javaCode, startLinePos, out tryOpenLinePos, out tryCloseLinePos, out tryEndLinePos, out hasCatch, out hasFinally);
            if (hasCatch | hasFinally)
            {
                replacedMethod = false;

                if (App.targetIsVB)
                    commentsAndHeader = whiteSpaceIndent + "Try";
                else if (App.targetIsCSharp)
                    commentsAndHeader = whiteSpaceIndent + "try";

                // the inserted lines are converted later: they take the unconverted line's indentation (a package block adds its unit then)
                whiteSpaceIndent = JavaSource.GetLineIndent(javaCode[startLinePos]);
                // The closing brace is inserted first, at the higher index, so it lands at its
                // intended line before the two insertions at tryOpenLinePos + 1 push it down.
                // Inserting the using line last at that same index places it above the '{', giving
                // using line, '{', then the original body.
                javaCode.Insert(tryCloseLinePos, whiteSpaceIndent + Formatting.Indent + "}");
                javaCode.Insert(tryOpenLinePos + 1, whiteSpaceIndent + Formatting.Indent + "{");
                javaCode.Insert(tryOpenLinePos + 1, whiteSpaceIndent + Formatting.Indent + strMethodToBeReplaced);

                // The loop adds one indent unit to each non-empty line from the first line after
                // the inserted '{' through the shifted tryCloseLinePos.
                tryCloseLinePos += 3; // newly added lines inserted above
                for (int i = tryOpenLinePos + 3; i <= tryCloseLinePos; i++)
                {
                    if (javaCode[i].Length > 0)
                        javaCode[i] = Formatting.Indent + javaCode[i];
                }

                return;
            }

            // Without catch or finally the try header itself becomes the using statement, and
            // replacedMethod tells the caller so.
            replacedMethod = true;
            commentsAndHeader = whiteSpaceIndent + strMethodToBeReplaced;
        }
    }

    /*
     * This method converts an interface header and extracts the extended interfaces, leaving out Serializable.
     */
    public static void ConvertInterfaceHeader(ref string header, out string baseInterfaces)
    {
        baseInterfaces = "";

        // final and static are removed together with their trailing space.
        header = JavaSource.ReplaceWordsInLine(header, JavaKeywords.Final + " ", "", false, true);
        header = JavaSource.ReplaceWordsInLine(header, JavaKeywords.Static + " ", "", false, true);

        int extendsPos = JavaSource.IndexOfWordInCodeLine(header, JavaKeywords.Extends, 0, true);
        if (extendsPos > -1)
        {
            // An extends inside angle brackets, as in "<T extends X>", is a type bound and not the
            // interface list, so it is left in place.
            if (!Brackets.IsInsidePair(header, extendsPos, PairKind.Angle))
            {
                baseInterfaces = header.Substring(extendsPos + JavaKeywords.Extends.Length).Trim();
                header = header.Substring(0, extendsPos).TrimEnd();

                // Example: "interface A extends B, java.io.Serializable" leaves header "interface
                // A" and baseInterfaces "B"; the list is only rebuilt when "Serializable" appears
                // somewhere in it.
                if (StringSearch.IndexOfOrdinal(baseInterfaces, "Serializable") > -1)
                {
                    string[] baseArray = JavaSource.SplitOnOutsideCharWhileIgnoringCharInQuotesAndParens(baseInterfaces, ',', false);
                    string remaining = "";
                    for (int i = 0; i < baseArray.Length; i++)
                    {
                        string baseName = baseArray[i].Trim();
                        if (baseName != "Serializable" && baseName != "java.io.Serializable")
                        {
                            if (remaining.Length > 0)
                                remaining += ", ";
                            remaining += baseName;
                        }
                    }

                    baseInterfaces = remaining;
                }
            }
        }

        // Modifiers are converted only after the extends list has been cut off; for VB the
        // interface keyword is then capitalized.
        MemberConversion.ConvertModifiers(ref header, true);

        if (App.targetIsVB)
            header = JavaSource.ReplaceWordsInLine(header, "interface", "Interface", false, true);
    }

    /*
     * This method converts a class header and extracts the base class and the implemented interfaces.
     */
    public static void ConvertClassHeader(ref string header, string className, List<string> interfaces, out string baseClass,
                                          out bool isSerializable, out bool isFinal, out bool isStatic)
    {
        baseClass = "";
        isSerializable = false;

        // isStatic is read before static is stripped, and the word is kept when the header
        // contains "static partial ".
        isStatic = JavaSource.IndexOfWordInCodeLine(header, JavaKeywords.Static, 0, true) > -1;
        header = JavaSource.ReplaceWordsInLine(header, "strictfp ", "", false, true);

        if (isStatic && JavaSource.IndexOfWordInCodeLine(header, "static partial ", 0, true) == -1)
            header = JavaSource.ReplaceWordsInLine(header, JavaKeywords.Static + " ", "", false, true);

        int implementsPos = JavaSource.IndexOfWordInCodeLine(header, JavaKeywords.Implements, 0, true);
        int extendsPos;
        if (implementsPos > -1)
        {
            // implements is handled and cut off first, so the extends text taken below does not
            // include the interface list. Example: "class A extends B implements C, Serializable"
            // adds "C" to interfaces, sets isSerializable, and leaves "class A extends B" for the
            // extends step. Entries are appended to the caller's list, which is not cleared here.
            if (!Brackets.IsInsidePair(header, implementsPos, PairKind.Angle))
            {
                string[] interfaceArray = JavaSource.SplitOnOutsideCharWhileIgnoringCharInQuotesAndParens(header.Substring(implementsPos + JavaKeywords.Implements.Length).Trim(), ',', false);
                for (int i = 0; i < interfaceArray.Length; i++)
                {
                    if (interfaceArray[i].Trim() == "Serializable" || interfaceArray[i].Trim() == "java.io.Serializable")
                        isSerializable = true;
                    else
                        interfaces.Add(interfaceArray[i].Trim());
                }

                header = header.Substring(0, implementsPos).TrimEnd();
            }
        }

        extendsPos = JavaSource.IndexOfWordInCodeLine(header, JavaKeywords.Extends, 0, true);
        if (extendsPos > -1)
        {
            if (!Brackets.IsInsidePair(header, extendsPos, PairKind.Angle))
            {
                string baseType = header.Substring(extendsPos + JavaKeywords.Extends.Length).Trim();
                // The base type goes through the general expression converter, and the header is
                // truncated before extends.
                baseClass = ExpressionConverter.ConvertExpression(baseType, -1, OperandOptions.None);
                header = header.Substring(0, extendsPos).TrimEnd();
            }
        }

        // isFinal is read before ConvertModifiers and the keyword replacements below run.
        isFinal = JavaSource.IndexOfWordInCodeLine(header, JavaKeywords.Final, 0, true) > -1;

        MemberConversion.ConvertModifiers(ref header, true);

        header = JavaSource.ReplaceWordsInLine(header, JavaKeywords.Class, TargetKeywords.Class, false, true);
        header = JavaSource.ReplaceWordsInLine(header, JavaKeywords.Abstract, TargetKeywords.Abstract, false, true);
        header = JavaSource.ReplaceWordsInLine(header, JavaKeywords.Final, TargetKeywords.Sealed, false, true);
    }

    /*
     * This method converts name() calls on enum variables to ToString().
     */
    public static void ConvertEnumNameCalls(ref string commentsAndLine)
    {
        int searchPos = -1;

        // Only ".name" is replaced, so "()" is kept. Example: "c.name()" becomes "c.ToString()"
        // when c is a known enum variable. The search resumes one past the match.
        while ((searchPos = JavaSource.IndexOfInQuotableLine(commentsAndLine, ".name()", searchPos + 1, false, true)) > -1)
        {
            if (App.quit) // can get stuck here in very large files
                return;

            if (SourceInfo.IsEnumVariableName(WordUtil.GetWordOnLeft(commentsAndLine, searchPos - 1)))
                commentsAndLine = JavaSource.ReplaceAtDesignatedPos(commentsAndLine, searchPos, ".name".Length, ".ToString");
        }
    }

    /*
     * This method converts the creation of multi-dimensional arrays.
     */
    public static void ConvertMultiDimensionalArrayCreation(ref string commentsAndLine)
    {
        int searchPos = -1;

        // Each occurrence of the new keyword is inspected. The type and any type arguments are
        // skipped, and the creation is handled only when a '[' comes next.
        while ((searchPos = JavaSource.IndexOfWordInCodeLine(commentsAndLine, App.newKeyword + " ", searchPos + 1, true)) > -1)
        {
            if (App.quit) // can get stuck here in very large files
                return;

            int startAfterAdd = searchPos + App.newKeyword.Length + 1;
            string afterAdd = commentsAndLine.Substring(startAfterAdd);
            string word = WordUtil.GetWordOnRight(afterAdd, 0);

            // next chars after word
            int nextCharIndex = -1;
            // nextCharIndex is relative to afterAdd. For example, in "List<String>[2][3]" it lands
            // just past the '>'.
            if (App.targetIsCSharp) // C#
            {
                // skip type arg
                if (StringSearch.StartsWithOrdinal(StringSearch.RemoveWhiteSpace(afterAdd), word + "<"))
                {
                    int openPos = afterAdd.IndexOf('<');
                    int closePos = Brackets.IndexOfCloseAngle(afterAdd, openPos);
                    if (closePos > -1)
                        nextCharIndex = closePos + 1;
                    else
                        nextCharIndex = word.Length;
                }
                else
                    nextCharIndex = word.Length;
            }
            else if (App.targetIsVB) // VB
            {
                // skip type arg
                if (StringSearch.StartsWithOrdinal(StringSearch.RemoveWhiteSpace(afterAdd), word + "(Of"))
                {
                    int index = StringSearch.IndexOfOrdinal(afterAdd, "(Of ");
                    int closeParenPos = Brackets.IndexOfClosing(afterAdd, index);
                    if (closeParenPos > -1)
                        nextCharIndex = closeParenPos + 1;
                    else
                        nextCharIndex = word.Length;
                }
                else
                    nextCharIndex = word.Length;
            }

            if (JavaSource.NextNonWhiteSpaceStartsWith(afterAdd, nextCharIndex, '[', true) || JavaSource.NextNonWhiteSpaceStartsWith(afterAdd, nextCharIndex, " [", true, true, true))
            {
                // The first '[' after the new keyword opens the dimension group, and arrayInit
                // holds the text from there through closeBracketPos, such as "[2][3]". Only text
                // containing "][" is treated as multi-dimensional.
                int openBracketPos = StringSearch.IndexOfOrdinal(commentsAndLine, "[", searchPos);
                int closeBracketPos = Brackets.IndexOfCloseBracket(commentsAndLine, openBracketPos);
                string arrayInit = commentsAndLine.Substring(openBracketPos, closeBracketPos + 1 - openBracketPos);
                if (arrayInit.Contains("][") && Brackets.IndexOfOpening(commentsAndLine, closeBracketPos) > -1) // is a multi-dimensional array
                {
                    // When the first dimension is the literal 0, the bracket group is rewritten in
                    // place and no helper call is generated.
                    if (Brackets.GetTextBetween(commentsAndLine, openBracketPos) == "0")
                    {
                        string arrayInitWithout0 = arrayInit.Replace("[0]", "[]");
                        arrayInitWithout0 = JavaSource.ReplaceInCodeLine(arrayInitWithout0, "[]", "[0]", false, false, true);
                        commentsAndLine = JavaSource.ReplaceAtDesignatedPos(commentsAndLine, openBracketPos, 1 + closeBracketPos - openBracketPos, arrayInitWithout0);
                    }
                    else
                    {
                        // infoStartPos is the second '['; a creation whose second dimension is
                        // empty, such as "[3][]", is left as written.
                        int infoStartPos = StringSearch.IndexOfOrdinal(arrayInit, "][") + 1;
                        if (Brackets.GetTextBetween(arrayInit, infoStartPos).Length > 0) // if there are values left in the brackets
                        {
                            // wordBeforeArray is the type text between the new keyword and '[',
                            // such as "int" or "List<String>".
                            string wordBeforeArray = commentsAndLine.Substring(startAfterAdd, openBracketPos - startAfterAdd).Trim();

                            string strOfrParenExpr = "";
                            string strOfrParenExprArg = "";
                            string strOfrParenExprWithArg;
                            List<string> initValArray;
                            // For VB the "(Of ...)" part is split off and the rest is converted
                            // with ConvertTypeName. For C# only the "<...>" part is captured, and
                            // strOfrParenExpr stays empty.
                            if (App.targetIsVB)
                            {
                                string beforeArray;
                                int OfPos = StringSearch.IndexOfOrdinal(wordBeforeArray, "(Of ");
                                if (OfPos > -1)
                                {
                                    int parenPos = Brackets.IndexOfClosing(wordBeforeArray, OfPos);
                                    if (parenPos > -1)
                                    {
                                        strOfrParenExprArg = wordBeforeArray.Substring(OfPos, 1 + parenPos - OfPos);
                                        beforeArray = wordBeforeArray.Substring(0, OfPos).TrimEnd();
                                    }
                                    else
                                        beforeArray = wordBeforeArray;
                                }
                                else
                                    beforeArray = wordBeforeArray;
                                strOfrParenExpr = JavaToVBConverter.TypeConverter.ConvertTypeName(beforeArray);
                            }
                            else // targetting C#
                            {
                                int OfPos = wordBeforeArray.IndexOf('<');
                                if (OfPos > -1)
                                {
                                    int parenPos = Brackets.IndexOfCloseAngle(wordBeforeArray, OfPos);
                                    if (parenPos > -1)
                                        strOfrParenExprArg = wordBeforeArray.Substring(OfPos, 1 + parenPos - OfPos);
                                }
                            }

                            strOfrParenExprWithArg = strOfrParenExpr + strOfrParenExprArg;

                            initValArray = ArrayDimensions.GetSizes(arrayInit);

                            // Two dimensions with a literal first size of at most 3 are written as
                            // a brace list of one-dimensional creations instead of a helper call.
                            // Example for C# with sizes "2" and "5": "{ new X[5], new X[5] }",
                            // where X is strOfrParenExprWithArg; VB adds "{}" after each element.
                            // A first size of 0 or less yields "{  }".
                            if (initValArray.Count == 2 && NumberUtil.IsInteger(initValArray[0]) && NumberUtil.ToInteger(initValArray[0]) <= 3)
                            {
                                string convertedArrayExpr;
                                if (App.targetIsCSharp)
                                {
                                    convertedArrayExpr = "{ ";
                                    for (int j = NumberUtil.ToInteger(initValArray[0]), k = 1; k <= j; k++)
                                    {
                                        if (k > 1)
                                            convertedArrayExpr += ", ";
                                        convertedArrayExpr += App.newKeyword + " " + strOfrParenExprWithArg + "[" + initValArray[1] + "]";
                                    }

                                    convertedArrayExpr += " }";
                                }
                                else
                                {
                                    convertedArrayExpr = "{ ";
                                    for (int j = NumberUtil.ToInteger(initValArray[0]), k = 1; k <= j; k++)
                                    {
                                        if (k > 1)
                                            convertedArrayExpr += ", ";
                                        convertedArrayExpr += App.newKeyword + " " + strOfrParenExprWithArg + "[" + initValArray[1] + "]{}";
                                    }

                                    convertedArrayExpr += " }";
                                }

                                // The splice covers everything from the new keyword through the
                                // closing bracket of the dimension group.
                                commentsAndLine = JavaSource.ReplaceAtDesignatedPos(commentsAndLine, searchPos, 1 + closeBracketPos - searchPos, convertedArrayExpr);
                            }
                            else
                            {
                                // Other shapes call a generated helper. Example: sizes "4" and "5"
                                // give "ClassName.Method(4, 5)", where the method name comes from
                                // GetMethodName on the element type. AddArrayMethod records the
                                // helper to generate, and a warning topic is added.
                                string convertedArrayExpr = RectangularArrays.ClassName + "." + RectangularArrays.GetMethodName(strOfrParenExpr) + strOfrParenExprArg + "(";

                                for (int j = 1; j <= initValArray.Count; j++)
                                {
                                    if (j > 1)
                                        convertedArrayExpr += ", ";
                                    convertedArrayExpr += initValArray[j - 1];
                                }

                                convertedArrayExpr += ")";
                                commentsAndLine = JavaSource.ReplaceAtDesignatedPos(commentsAndLine, searchPos, 1 + closeBracketPos - searchPos, convertedArrayExpr);
                                RectangularArrays.AddArrayMethod(strOfrParenExpr, strOfrParenExprArg, initValArray);

                                ConversionWarnings.Add(WarningTopic.RectangularArrayInitialization_JavaToDotNet);
                            }
                        }
                    }
                }
            }
        }
    }
}
