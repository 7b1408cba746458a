internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Tries to rewrite one Java list member call on variableName into its .NET form. It returns
    /// true as soon as one rewrite path reports success. The Collections.reverse and
    /// Collections.sort paths also move variableIndex and variableEndIndex to where the variable
    /// ends up in the rewritten line.
    /// </summary>
    private static bool _g2002(ref string line, string variableName, string variableType, ref int variableIndex, ref int variableEndIndex)
    {
        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "indexOf", "IndexOf", 1))
            return true;

        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "lastIndexOf", "LastIndexOf", 1))
            return true;

        // Java equals on a list becomes SequenceEqual. Because the two are not identical,
        // _g504._g514 is called and a ListEqualsNotIdenticalToSequenceEqual note is recorded
        // before returning.
        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "equals", "SequenceEqual", 1))
        {
            _g504._g514();
            ConversionNotes._g2213(ConversionIssue.ListEqualsNotIdenticalToSequenceEqual);
            return true;
        }

        // sort is the last plain rename; everything after it needs to inspect arguments or
        // surrounding text.
        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "sort", "Sort", 1))
            return true;

        // remove
        bool behindIntendedPositionInCaller = false;
        // Java List.remove has an index overload that returns the removed element and an object
        // overload that removes by value, so this block chooses between RemoveAt, Remove and a
        // remove-and-return helper. The variableEndIndex < line.Length check keeps the text test
        // inside the line.
        if (variableEndIndex < line.Length && _g2525._g2549(line, variableEndIndex, ".remove(", false, true, true))
        {
            int openParenIndex = line.IndexOf('(', variableEndIndex);
            string @params = _g153._g159(line, openParenIndex);
            // Only single-argument calls are rewritten: empty parameter text, or text that
            // _g2525._g2570 splits on ',' into more than one piece, leaves .remove untouched.
            if (@params.Length > 0 && _g2525._g2570(@params, ',', false).Length == 1)
            {
                if (variableType.Length > 0)
                {
                    // The element type text is passed through _g2493._g2494, and the VB literals
                    // below go through the same call, so both sides of each comparison have the
                    // same form.
                    string capacityTypeArgument = _g2493._g2494(variableType);

                    // With nullable int, short or long elements, an integer argument could be
                    // either an index or an element value, so the argument itself is examined
                    // further.
                    if ((App._g13 && (capacityTypeArgument == "<Nullable<int>>" || capacityTypeArgument == "<Nullable<short>>" || capacityTypeArgument == "<Nullable<long>>")) || (App._g15 && (capacityTypeArgument == _g2493._g2494("(Of Nullable(Of Integer))") || capacityTypeArgument == _g2493._g2494("(Of Nullable(Of Short))") || capacityTypeArgument == _g2493._g2494("(Of Nullable(Of Long))"))))
                    {
                        // An argument matched by _g2493._g2497 against Convert.To,
                        // System.Convert.To or _g2082._g2119 followed by a space is taken as a
                        // value, giving .Remove.
                        if (_g2493._g2497(@params, "Convert.To") || _g2493._g2497(@params, "System.Convert.To") || _g2493._g2497(@params, _g2082._g2119 + " "))
                            line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".Remove");
                        else
                        {
                            string argType;
                            string arg;
                            string explicitCast;
                            // When _g2638 cannot classify the argument, the call is left as
                            // .remove and a CannotDetermineWhichOverloadOfRemoveMethodIsUsed note
                            // is recorded instead.
                            if (Copyright_LorriVik_g2951._g2638(@params, out argType, out arg, out explicitCast, false, false))
                            {
                                // A non-empty arg or explicitCast from _g2638 selects removal by
                                // value.
                                if (arg.Length > 0 || explicitCast.Length > 0)
                                    line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".Remove");
                                else
                                {
                                    if (App._g13)
                                    {
                                        // A primitive integer argument type selects the index
                                        // overload, whose Java form returns the element.
                                        if (argType == "int" || argType == "short" || argType == "long")
                                        {
                                            // Non-whitespace text before the variable means the
                                            // call sits inside a larger expression, so the helper
                                            // is used. For "x = list.remove(0);" the prefix "x = "
                                            // is non-empty, giving the helper. For "
                                            // list.remove(0);" TrimStart leaves "", giving
                                            // RemoveAt.
                                            behindIntendedPositionInCaller = line.Substring(0, variableIndex).TrimStart() != "";

                                            if (behindIntendedPositionInCaller)
                                                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, "." + JavaToVBHelperClasses.ListRemoveAndReturnHelperMethodName);
                                            else
                                                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".RemoveAt");
                                        }
                                        else
                                            line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".Remove");
                                    }
                                    else if (App._g15)
                                    {
                                        // This is the VB counterpart of the test above, using VB
                                        // primitive type names.
                                        if (argType == "Integer" || argType == "Short" || argType == "Long")
                                        {
                                            behindIntendedPositionInCaller = line.Substring(0, variableIndex).TrimStart() != "";

                                            if (behindIntendedPositionInCaller)
                                                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, "." + JavaToVBHelperClasses.ListRemoveAndReturnHelperMethodName);
                                            else
                                                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".RemoveAt");
                                        }
                                        else
                                            line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".Remove");
                                    }
                                }
                            }
                            else
                                ConversionNotes._g2213(ConversionIssue.CannotDetermineWhichOverloadOfRemoveMethodIsUsed);
                        }
                    }
                    else if (Copyright_LorriVik_g2951._g3002(@params))
                    {
                        // For other element types, _g3002 accepting the argument selects index
                        // removal, with the same prefix test choosing between the helper and
                        // RemoveAt.
                        behindIntendedPositionInCaller = line.Substring(0, variableIndex).TrimStart() != "";

                        if (behindIntendedPositionInCaller)
                            line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, "." + JavaToVBHelperClasses.ListRemoveAndReturnHelperMethodName);
                        else
                            line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".RemoveAt");
                    }
                    else
                        line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".Remove");
                }
                else if (Copyright_LorriVik_g2951._g3002(@params))
                {
                    // With no known variable type, _g3002 alone decides between index removal and
                    // .Remove.
                    behindIntendedPositionInCaller = line.Substring(0, variableIndex).TrimStart() != "";

                    if (behindIntendedPositionInCaller)
                        line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, "." + JavaToVBHelperClasses.ListRemoveAndReturnHelperMethodName);
                    else
                        line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".RemoveAt");
                }
                else
                    line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".remove".Length, ".Remove");
            }
        }
        // The flag becomes true only on paths that emitted the helper name, so
        // HelperClass.ListHelper is registered only when the line needs it. A remove rewrite does
        // not return here; control falls through to the Collections checks below.
        if (behindIntendedPositionInCaller == true)
            _g3617._g3625(HelperClass.ListHelper);

        // The variableIndex > 0 guard keeps variableIndex - 1 non-negative, because this test
        // looks backwards from the variable for the Collections.reverse( prefix.
        if (variableIndex > 0 && _g2525._g2550(line, variableIndex - 1, "Collections.reverse(", false, true, true))
        {
            int openParenIndex = line.LastIndexOf('(', variableIndex);
            int closeParenIndex = _g153.Copyright_LorriVik_g161(line, openParenIndex);
            if (closeParenIndex > -1 && _g153._g159(line, openParenIndex, closeParenIndex) == variableName)
            {
                int updatedIndex;
                // The replacement starts at "java" for the fully qualified form or at
                // "Collections" otherwise, so the whole qualifier is overwritten.
                if (_g2525._g2550(line, variableIndex - 1, "java.util.Collections.reverse(", false, true, true))
                    updatedIndex = _g2493._g2504(line, "java", variableIndex);
                else
                    updatedIndex = _g2493._g2504(line, "Collections", variableIndex);

                // The length 1 + closeParenIndex - updatedIndex spans from the qualifier through
                // ')'. For "Collections.reverse(items);" updatedIndex is 0 and ')' is at 25, so 26
                // characters become "items.Reverse()".
                line = _g2525.Copyright_LorriVik_g2566(line, updatedIndex, 1 + closeParenIndex - updatedIndex, variableName + ".Reverse()");

                // The variable has moved left, so its position is searched again from updatedIndex
                // and the end index is recomputed for the caller.
                variableIndex = _g2525._g2572(line, variableName, updatedIndex, true);
                variableEndIndex = variableIndex + variableName.Length;
                return true;
            }
        }

        // Collections.sort takes the list and an optional comparator.
        if (variableIndex > 0 && _g2525._g2550(line, variableIndex - 1, "Collections.sort(", false, true, true))
        {
            int openParenIndex = line.LastIndexOf('(', variableIndex);
            int closeParenIndex = _g153.Copyright_LorriVik_g161(line, openParenIndex);
            if (closeParenIndex > -1)
            {
                // The argument text is split on ','. Only one or two arguments are handled; other
                // counts fall through to false.
                string[] args = _g2525._g2570(_g153._g159(line, openParenIndex, closeParenIndex), ',', false);
                if (args.Length == 1 || args.Length == 2)
                {
                    // The first argument, trimmed, must be this variable, or the call belongs to
                    // another list.
                    if (args[0].Trim() == variableName)
                    {
                        int updatedIndex;
                        if (_g2525._g2550(line, variableIndex - 1, "java.util.Collections.sort(", false, true, true))
                            updatedIndex = _g2493._g2504(line, "java", variableIndex);
                        else
                            updatedIndex = _g2493._g2504(line, "Collections", variableIndex);

                        // One argument gives Sort(). Two arguments pass the trimmed comparator
                        // text into Sort(...).
                        if (args.Length == 1)
                            line = _g2525.Copyright_LorriVik_g2566(line, updatedIndex, 1 + closeParenIndex - updatedIndex, variableName + ".Sort()");
                        else
                            line = _g2525.Copyright_LorriVik_g2566(line, updatedIndex, 1 + closeParenIndex - updatedIndex, variableName + ".Sort(" + args[1].Trim() + ")");

                        // As with reverse, the variable position is re-found from updatedIndex
                        // after the replacement.
                        variableIndex = _g2525._g2572(line, variableName, updatedIndex, true);
                        variableEndIndex = variableIndex + variableName.Length;
                        return true;
                    }
                }
            }
        }
        // Reached when no path returned true; line may still differ from its input if the remove
        // block rewrote it.
        return false;
    }

    /// <summary>
    /// Handles collection-level calls in a fixed order: toArray, then _g1999, then the common
    /// members, the bulk helper methods, and finally Collections.min and max. The first success
    /// returns true.
    /// </summary>
    public static bool _g2003(ref string line, string variableName, ref int variableIndex, ref int variableEndIndex)
    {
        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "toArray", "ToArray", 0))
            return true;

        if (_g1999(ref line, variableName, ref variableIndex, ref variableEndIndex))
            return true;

        // isEmpty() becomes the expression "Count == 0". _g354._g383 is then given the line and
        // both indices, as the rewrite changes the text around the variable.
        if (MethodCallConverter._g2250(ref line, variableEndIndex, "isEmpty()", "Count == 0"))
        {
            _g354._g383(ref line, ref variableIndex, ref variableEndIndex);
            return true;
        }
        // size() becomes the Count property with no parentheses.
        if (MethodCallConverter._g2250(ref line, variableEndIndex, "size()", "Count"))
            return true;

        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "add", "Add", 1))
            return true;

        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "clear", "Clear", 0))
            return true;

        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "contains", "Contains", 1))
            return true;

        // The bulk operations map to helper method names. HelperClass.CollectionHelper is
        // registered only when the rename actually happened, so unmatched text registers nothing.
        if (variableEndIndex < line.Length)
        {
            if (_g2525._g2549(line, variableEndIndex, ".retainAll(", false, true, true))
            {
                if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "retainAll", JavaToVBHelperClasses.CollectionRetainAllHelperMethodName, 1))
                {
                    _g3617._g3625(HelperClass.CollectionHelper);
                    return true;
                }
            }
            else if (_g2525._g2549(line, variableEndIndex, ".removeAll(", false, true, true))
            {
                if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "removeAll", JavaToVBHelperClasses.CollectionRemoveAllHelperMethodName, 1))
                {
                    _g3617._g3625(HelperClass.CollectionHelper);
                    return true;
                }
            }
            else if (_g2525._g2549(line, variableEndIndex, ".containsAll(", false, true, true))
            {
                if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "containsAll", JavaToVBHelperClasses.CollectionContainsAllHelperMethodName, 1))
                {
                    _g3617._g3625(HelperClass.CollectionHelper);
                    return true;
                }
            }
        }

        // Collections.min(list) becomes list.Min(), using the same backward search, bracket
        // matching and re-location as Collections.reverse.
        if (variableIndex > 0 && _g2525._g2550(line, variableIndex - 1, "Collections.min(", false, true, true))
        {
            int openParenIndex = line.LastIndexOf('(', variableIndex);
            int closeParenIndex = _g153.Copyright_LorriVik_g161(line, openParenIndex);
            if (closeParenIndex > -1 && _g153._g159(line, openParenIndex, closeParenIndex) == variableName)
            {
                int updatedIndex;
                if (_g2525._g2550(line, variableIndex - 1, "java.util.Collections.min(", false, true, true))
                    updatedIndex = _g2493._g2504(line, "java", variableIndex);
                else
                    updatedIndex = _g2493._g2504(line, "Collections", variableIndex);

                // For "Collections.min(xs)", updatedIndex 0 and ')' at 18 give a 19-character span
                // replaced by "xs.Min()".
                line = _g2525.Copyright_LorriVik_g2566(line, updatedIndex, 1 + closeParenIndex - updatedIndex, variableName + ".Min()");
                variableIndex = _g2525._g2572(line, variableName, updatedIndex, true);
                variableEndIndex = variableIndex + variableName.Length;
                return true;
            }
        }

        // Collections.max mirrors min, producing list.Max().
        if (variableIndex > 0 && _g2525._g2550(line, variableIndex - 1, "Collections.max(", false, true, true))
        {
            int openParenIndex = line.LastIndexOf('(', variableIndex);
            int closeParenIndex = _g153.Copyright_LorriVik_g161(line, openParenIndex);
            if (closeParenIndex > -1 && _g153._g159(line, openParenIndex, closeParenIndex) == variableName)
            {
                int updatedIndex;
                if (_g2525._g2550(line, variableIndex - 1, "java.util.Collections.max(", false, true, true))
                    updatedIndex = _g2493._g2504(line, "java", variableIndex);
                else
                    updatedIndex = _g2493._g2504(line, "Collections", variableIndex);

                line = _g2525.Copyright_LorriVik_g2566(line, updatedIndex, 1 + closeParenIndex - updatedIndex, variableName + ".Max()");
                variableIndex = _g2525._g2572(line, variableName, updatedIndex, true);
                variableEndIndex = variableIndex + variableName.Length;
                return true;
            }
        }
        // False when none of the collection patterns matched.
        return false;
    }

    /// <summary>
    /// Finds the first '(' at or after searchStart and its matching ')'. It then builds a Variable
    /// named name, typed by _g3857._g3863(name), and has it process the line starting at index. If
    /// either parenthesis is missing, the line is unchanged.
    /// </summary>
    internal static void _g2004(ref string line, string name, ref int index, int searchStart)
    {
        int openParenIndex = line.IndexOf('(', searchStart);
        if (openParenIndex > -1)
        {
            int closeParenIndex = _g153.Copyright_LorriVik_g161(line, openParenIndex);
            if (closeParenIndex > -1)
            {
                // _g3819 receives a copy of the position just past ')' by ref, so any change to it
                // there does not affect closeParenIndex.
                int updatedCloseParenIndex = closeParenIndex + 1;
                Variable newMethodParam = new Variable(name, _g3857._g3863(name), "", "", new ConversionObject());
                newMethodParam._g3819(ref line, "", ref index, ref updatedCloseParenIndex, "");
            }
        }
    }

    /// <summary>
    /// Turns Java multi-catch parameters such as "IOException | SQLException e" into one catch of
    /// Exception filtered by type tests, in C# or VB syntax depending on App._g13 or App._g15.
    /// </summary>
    public static void _g2005(ref string line, string catchParameters)
    {
        // Each '|' piece is either "Type name" or a bare "Type".
        string[] e = _g2525._g2570(catchParameters, '|', false);
        string exceptionVariableName = "";
        bool variableNameSame = true;
        System.Collections.Generic.List<string> exceptionClasses = new System.Collections.Generic.List<string>();
        for (int x = 0; x < e.Length; x++)
        {
            string exception = e[x].Trim();
            string exceptionClass;
            int spaceIndex = exception.IndexOf(' ');
            // Text after the first space is the variable name. Every piece that names a variable
            // must use the same name; on the first difference the loop stops and the line is left
            // unchanged with a MultiCatch note.
            if (spaceIndex > -1)
            {
                string variableName = exception.Substring(spaceIndex).Trim();
                if (exceptionVariableName.Length == 0)
                    exceptionVariableName = variableName;
                else if (variableName != exceptionVariableName)
                {
                    variableNameSame = false;
                    break;
                }

                // Text before the space is the exception class. A piece without a space
                // contributes its whole text as the class.
                exceptionClass = exception.Substring(0, spaceIndex).Trim();
            }
            else
                exceptionClass = exception;
            exceptionClasses.Add(exceptionClass);
        }
        if (variableNameSame)
        {
            // When no piece names a variable, "ex" is used.
            if (exceptionVariableName.Length == 0)
                exceptionVariableName = "ex";

            string filter = "";

            // The type tests are joined with "||" or "OrElse". For "IOException | SQLException e"
            // the C# filter is "e is IOException || e is SQLException".
            for (int x = 0; x < exceptionClasses.Count; x++)
            {
                if (x > 0)
                {
                    if (App._g13)
                        filter += " || ";
                    else if (App._g15)
                        filter += " OrElse ";
                }

                if (App._g13)
                    filter += exceptionVariableName + " is " + exceptionClasses[x];
                else if (App._g15)
                    filter += "TypeOf " + exceptionVariableName + " Is " + exceptionClasses[x];
            }

            // The whole line is replaced by _g2543's result followed by the new catch header.
            if (App._g13)
            {
                line = _g2525._g2543(line) + "catch (Exception " + exceptionVariableName + ") when (" + filter + ")";
            }
            else if (App._g15)
            {
                line = _g2525._g2543(line) + "Catch " + exceptionVariableName + " As Exception When " + filter;
            }
        }
        else
            ConversionNotes._g2213(ConversionIssue.MultiCatch);
    }

    /// <summary>
    /// Converts member calls on a boxed-number or Optional-like variable. It handles compareTo,
    /// isNaN and isInfinite for float and double, then Optional accessors as Nullable members. At
    /// most one rewrite is made per call.
    /// </summary>
    public static void Copyright_LorriVik_g2006(ref string line, string variableType, string variableName, ref int variableIndex, ref int variableEndIndex)
    {
        // Java compareTo becomes Value.CompareTo on the variable.
        if (MethodCallConverter.Copyright_LorriVik_g2251(ref line, variableEndIndex, "compareTo", "Value.CompareTo", 1))
            return;

        if ((App._g13 && variableType.Contains("float")) || (App._g15 && variableType.Contains("Single")))
        {
            if (MethodCallConverter.Copyright_LorriVik_g2261(ref line, "isNaN", "float.IsNaN"))
                return;

            if (MethodCallConverter.Copyright_LorriVik_g2261(ref line, "isInfinite", "float.IsInfinity"))
                return;
        }
        else if ((App._g13 && variableType.Contains("double")) || (App._g15 && variableType.Contains("Double")))
        {
            if (MethodCallConverter.Copyright_LorriVik_g2261(ref line, "isNaN", "double.IsNaN"))
                return;

            if (MethodCallConverter.Copyright_LorriVik_g2261(ref line, "isInfinite", "double.IsInfinity"))
                return;
        }

        // The accessors are tested in order and only the first match is rewritten.
        if (variableEndIndex < line.Length)
        {
            if (_g2525._g2549(line, variableEndIndex, ".isPresent()", false, true, true))
            {
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".isPresent()".Length, ".HasValue");
            }
            else if (_g2525._g2549(line, variableEndIndex, ".isEmpty()", false, true, true))
            {
                // The replacement starts at variableIndex, so the variable name is re-emitted
                // after " ! ". For "opt.isEmpty()" all 13 characters become " ! opt.HasValue".
                line = _g2525.Copyright_LorriVik_g2566(line, variableIndex, variableName.Length + ".isEmpty()".Length, " ! " + variableName + ".HasValue");
            }
            else if (_g2525._g2549(line, variableEndIndex, ".get()", false, true, true))
            {
                // get, getAsInt, getAsLong and getAsDouble all map to the Value property.
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".get()".Length, ".Value");
            }
            else if (_g2525._g2549(line, variableEndIndex, ".getAsInt()", false, true, true))
            {
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".getAsInt()".Length, ".Value");
            }
            else if (_g2525._g2549(line, variableEndIndex, ".getAsLong()", false, true, true))
            {
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".getAsLong()".Length, ".Value");
            }
            else if (_g2525._g2549(line, variableEndIndex, ".getAsDouble()", false, true, true))
            {
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".getAsDouble()".Length, ".Value");
            }
            else if (App._g15 && _g2525._g2549(line, variableEndIndex, ".@orElse(", false, true, true))
            {
                // The VB branch looks for the @-prefixed spelling "@orElse(". Both branches keep
                // the opening parenthesis, so the original argument list becomes the
                // GetValueOrDefault argument.
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".@orElse(".Length, ".GetValueOrDefault(");
            }
            else if (App._g13 && _g2525._g2549(line, variableEndIndex, ".orElse(", false, true, true))
            {
                line = _g2525.Copyright_LorriVik_g2566(line, variableEndIndex, ".orElse(".Length, ".GetValueOrDefault(");
            }
        }
    }

    /// <summary>
    /// For each namespace in _g1873 that appears as "namespace." in the line, it adds an import
    /// line to imports and strips that qualifier from the line. imports is a HashSet, so repeated
    /// namespaces are recorded once.
    /// </summary>
    public static void _g2007(ref string line, System.Collections.Generic.HashSet<string> imports)
    {
        if (App._g13)
        {
            if (Options._g2038._g2048 && !_g2525._g2549(line, 0, "namespace ", true, true, true) && (!_g2493.Copyright_LorriVik_g2496(line, ';') || !_g2525._g2549(line, 0, "using ", true, true, true)))
            {
                foreach (string namespaceName in _g1873)
                {
                    if (_g2525._g2572(line, namespaceName + ".", 0, true) > -1)
                    {
                        string vbNamespaceName;
                        // C# imports use the name from _g775._g829 when it supplies one, otherwise
                        // the Java namespace name. The VB branch always uses the Java name.
                        if (_g775._g829(namespaceName, out vbNamespaceName))
                            imports.Add("using " + vbNamespaceName + ";");
                        else
                            imports.Add("using " + namespaceName + ";");

                        // The qualifier is stripped only after its import has been recorded.
                        line = _g2525._g2568(line, namespaceName + ".", "", true, true);
                    }
                }
            }
        }
        else if (App._g15 && Options._g2038._g2050 && !_g2525._g2549(line, 0, "Namespace ", true, true, true) && !_g2525._g2549(line, 0, "Imports ", true, true, true))
        {
            foreach (string namespaceName in _g1873)
            {
                if (_g2525._g2572(line, namespaceName + ".", 0, true) > -1)
                {
                    imports.Add("Imports " + namespaceName);
                    line = _g2525._g2568(line, namespaceName + ".", "", true, true);
                }
            }
        }
    }

    public static void _g2008(ref string line)
    {
        if (App._g15)
        {
            // Optional(Of T) --> System.Nullable(Of T)
            line = _g2525._g2568(line, "java.util.@Optional", "@Optional", true, true);
            // Each search restarts one past the previous hit, so scanning continues after a
            // replacement. App._g69 is checked on every pass and can end the method with the line
            // only partly rewritten.
            int optionalIndex = -1;
            while ((optionalIndex = _g2525._g2572(line, "@Optional", optionalIndex + 1, true)) > -1)
            {
                if (App._g69)
                    return;

                int optionalEndIndex = optionalIndex + "@Optional".Length;
                // Only generic uses followed by '<' are rewritten; _g153._g183 supplies the
                // matching closing bracket.
                if (optionalEndIndex < line.Length && _g2525._g2549(line, optionalEndIndex, "<", true, true, true))
                {
                    int openParenIndex = line.IndexOf('<', optionalEndIndex);
                    int closeParenIndex = _g153._g183(line, openParenIndex);
                    if (closeParenIndex > -1)
                    {
                        // The type comes from _g1628._g1643 applied to the bracket span including
                        // both brackets. For "Optional<Integer>", the span "<Integer>" is
                        // converted, and only if _g3025 accepts the result is the whole
                        // Optional<...> span replaced.
                        string optionalType = _g1628._g1643(line.Substring(openParenIndex, 1 + closeParenIndex - openParenIndex));
                        if (Copyright_LorriVik_g2951._g3025(optionalType))
                            line = _g2525.Copyright_LorriVik_g2566(line, optionalIndex, 1 + closeParenIndex - optionalIndex, "System.Nullable<" + optionalType + ">");
                    }
                }
            }

            // OptionalInt or java.util.OptionalInt --> System.Nullable(Of Integer)
            line = _g2525._g2568(line, "OptionalInt", "System.Nullable(Of Integer)", true, true);
            // The fixed-type Optional variants are plain text replacements, each mapped to a
            // Nullable of the matching VB primitive.
            line = _g2525._g2568(line, "java.util.OptionalInt", "System.Nullable(Of Integer)", true, true);
            // OptionalLong or java.util.OptionalLong --> System.Nullable(Of Long)
            line = _g2525._g2568(line, "OptionalLong", "System.Nullable(Of Long)", true, true);
            line = _g2525._g2568(line, "java.util.OptionalLong", "System.Nullable(Of Long)", true, true);
            // OptionalDouble or java.util.OptionalDouble --> System.Nullable(Of Double)
            line = _g2525._g2568(line, "OptionalDouble", "System.Nullable(Of Double)", true, true);
            line = _g2525._g2568(line, "java.util.OptionalDouble", "System.Nullable(Of Double)", true, true);
        }
        else if (App._g13)
        {
            // Optional<T> --> System.Nullable<T>
            line = _g2525._g2568(line, "java.util.Optional", "Optional", true, true);
            int optionalIndex = -1;
            while ((optionalIndex = _g2525._g2572(line, "Optional", optionalIndex + 1, true)) > -1)
            {
                if (App._g69)
                    return;

                int optionalEndIndex = optionalIndex + "Optional".Length;
                // The C# branch tests for '<' with _g2525._g2587 rather than the text match used
                // in the VB branch.
                if (optionalEndIndex < line.Length && _g2525._g2587(line, optionalEndIndex) == '<')
                {
                    int openAngleIndex = line.IndexOf('<', optionalEndIndex);
                    int closeAngleIndex = _g153._g183(line, openAngleIndex);
                    if (closeAngleIndex > -1)
                    {
                        // This mirrors the VB branch: the converted bracket text becomes the
                        // System.Nullable type argument when _g3025 accepts it.
                        string optionalType = _g1628._g1643(line.Substring(openAngleIndex, 1 + closeAngleIndex - openAngleIndex));
                        if (Copyright_LorriVik_g2951._g3025(optionalType))
                            line = _g2525.Copyright_LorriVik_g2566(line, optionalIndex, 1 + closeAngleIndex - optionalIndex, "System.Nullable<" + optionalType + ">");
                    }
                }
            }

            // OptionalInt or java.util.OptionalInt --> int?
            line = _g2525._g2568(line, "OptionalInt", "System.Nullable<int>", true, true);
            // The fixed-type variants map to Nullable of int, long and double in C# form.
            line = _g2525._g2568(line, "java.util.OptionalInt", "System.Nullable<int>", true, true);
            // OptionalLong or java.util.OptionalLong --> long?
            line = _g2525._g2568(line, "OptionalLong", "System.Nullable<long>", true, true);
            line = _g2525._g2568(line, "java.util.OptionalLong", "System.Nullable<long>", true, true);
            // OptionalDouble or java.util.OptionalDouble --> double?
            line = _g2525._g2568(line, "OptionalDouble", "System.Nullable<double>", true, true);
            line = _g2525._g2568(line, "java.util.OptionalDouble", "System.Nullable<double>", true, true);
        }
    }
}
