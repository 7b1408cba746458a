/*
 * Locates where VB blocks end within a list of source lines and answers keyword questions about
 * single lines. Most finders start one past a given index and trim each line. They skip empty
 * lines and lines matched by _g2493._g2497 against _g124._g125, then pass the line through the
 * _g124 call that rewrites it by ref and outputs a comment string. A depth counter lets an inner
 * block of the same kind use up its own end line. Multi-line Function/Sub lambdas are tracked in a
 * Stack<string> shared by ref with TrackMultiLineLambdas, so a lambda's End Sub or End Function is
 * not taken for the enclosing method's end. The switch methods map VB conversion functions and
 * .NET parse calls to type names, PrimitiveType values or type strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0219
#pragma warning disable CS0162

internal static class VbBlockHelper
{
    /// <summary>
    /// The four VB cast operators; ContainsCastOperator, IsCastOperator and IsCastTypeArgument all
    /// check against this one list.
    /// </summary>
    private static readonly List<string> CastOperators = new List<string>() { "CType", "CTypeDynamic", "DirectCast", "TryCast" };

    /// <summary>
    /// Sixteen VB conversion function names; GetConversionType has a case for each of them, while
    /// GetConversionDataType has no case for CObj.
    /// </summary>
    private static readonly List<string> ConversionFunctions = new List<string>() { "CInt", "CUInt", "CLng", "CULng", "CShort", "CUShort", "CBool", "CStr", "CDbl", "CSng", "CChar", "CDate", "CByte", "CSByte", "CDec", "CObj" };

    /// <summary>
    /// Keywords that can open an inline lambda; TrackMultiLineLambdas pushes one of these onto its
    /// stack when a lambda's body continues on later lines.
    /// </summary>
    private static readonly List<string> MethodKeywords = new List<string>() { "Function", "Sub" };

    /// <summary>
    /// Returns true as soon as _g2525._g2550 matches any one operator in CastOperators, in list
    /// order; false if none matches.
    /// </summary>
    public static bool ContainsCastOperator(string line)
    {
        foreach (string part in CastOperators)
        {
            if (_g2525._g2550(line, -1, part, false, false, true))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Exact, case-sensitive List.Contains lookup, so "cint" does not match "CInt".
    /// </summary>
    public static bool IsConversionFunction(string name)
    {
        return ConversionFunctions.Contains(name);
    }

    /// <summary>
    /// Appends all sixteen names whether or not the target list already holds them, so calling it
    /// twice adds duplicates.
    /// </summary>
    public static void AddConversionFunctions(List<string> names)
    {
        names.AddRange(ConversionFunctions);
    }

    /// <summary>
    /// True when _g2525._g2572 reports any of the five keywords Namespace, Class, Structure, Enum
    /// or Interface at an index of 0 or more.
    /// </summary>
    public static bool ContainsTypeKeyword(string line)
    {
        return _g2525._g2572(line, "Namespace", 0, true) > -1 || _g2525._g2572(line, "Class", 0, true) > -1 || _g2525._g2572(line, "Structure", 0, true) > -1 ||
            _g2525._g2572(line, "Enum", 0, true) > -1 || _g2525._g2572(line, "Interface", 0, true) > -1;
    }

    /// <summary>
    /// Rewrites the code and trailing parts of a line in place according to App mode flags. Under
    /// App._g25 the code goes through _g1628, and the trailing part goes through one of two _g2695
    /// methods chosen by further flags. Under a second flag both parts go through other methods.
    /// With neither flag set, both strings are left unchanged.
    /// </summary>
    public static void AdjustLineParts(ref string code, ref string trailing)
    {
        if (App._g25)
        {
            code = _g1628.Copyright_LorriVik_g1641(code);

            if (App._g8)
                trailing = _g2695.Copyright_LorriVik_g2771(trailing);
            else if (App.Copyright_LorriVik_g11 || App._g15)
                trailing = _g2695._g2772(trailing);
        }
        else if (App.Copyright_LorriVik_g21)
        {
            code = _g1628._g1642(code);
            trailing = _g2695._g2772(trailing);
        }
    }

    /// <summary>
    /// Net nesting change over lines start..end inclusive, counted with IsBlockStart (branches
    /// excluded) and IsBlockEnd. For example, "If x Then", "For i = 1 To 3", "Next" gives +1 +1 -1
    /// = 1. End Sub and other method or type ends are not block ends, so they do not change the
    /// count.
    /// </summary>
    public static int GetBlockDepthChange(List<string> lines, int start, int end)
    {
        int depth = 0;
        for (int i = start; i <= end; i++)
        {
            string line = lines[i].Trim();

            // This skip also checks _g124._g127 and "#", unlike the finders below, which only
            // check _g124._g125.
            if (line.Length == 0 || _g2493._g2497(line, _g124._g127) || _g2493._g2497(line, "#"))
            {
                continue;
            }

            if (IsBlockStart(line, false))
            {
                depth++;
            }
            else if (IsBlockEnd(line))
            {
                depth--;
            }
        }

        return depth;
    }

    public static bool IsCastOperator(string name)
    {
        return CastOperators.Contains(name);
    }

    /// <summary>
    /// Returns the index of the End Class that closes the class opened at start, or -1. Depth
    /// starts at 1 for the class at start. Every line reported as containing "Class " opens one
    /// more level.
    /// </summary>
    public static int FindEndClass(List<string> lines, int start)
    {
        int depth = 1;
        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            // Only the rewritten line is tested after this call; the comment it outputs is not
            // used here.
            _g124.Copyright_LorriVik_g131(ref line, out comment);

            // The end test runs before the nested-class test, so a matching end line only ever
            // lowers the depth.
            if (_g2525._g2549(line, 0, "End Class", false, false, true))
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (_g2525._g2572(line, "Class ", 0, true) > -1)
            {
                depth++;
            }
            else if (line == "End Namespace")
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Same depth scheme as FindEndClass, but for Structure. The search also stops with -1 at an
    /// exact "End Class", because the enclosing class closed first.
    /// </summary>
    public static int FindEndStructure(List<string> lines, int start)
    {
        int depth = 1;
        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (_g2525._g2549(line, 0, "End Structure", false, false, true))
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (_g2525._g2572(line, "Structure ", 0, true) > -1)
            {
                depth++;
            }
            else if (line == "End Namespace" || line == "End Class")
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Keeps no depth counter: the first End Module line found after start is returned. The search
    /// stops with -1 at an exact End Namespace or End Class.
    /// </summary>
    public static int FindEndModule(List<string> lines, int start)
    {
        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (_g2525._g2549(line, 0, "End Module", false, false, true))
            {
                return i;
            }
            else if (line == "End Namespace" || line == "End Class")
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Same depth scheme as FindEndStructure for Interface blocks, with the same -1 stops at End
    /// Namespace and End Class.
    /// </summary>
    public static int FindEndInterface(List<string> lines, int start)
    {
        int depth = 1;
        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (_g2525._g2549(line, 0, "End Interface", false, false, true))
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (_g2525._g2572(line, "Interface ", 0, true) > -1)
            {
                depth++;
            }
            else if (line == "End Namespace" || line == "End Class")
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Same depth scheme for Enum blocks, with the same -1 stops at End Namespace and End Class.
    /// </summary>
    public static int FindEndEnum(List<string> lines, int start)
    {
        int depth = 1;
        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (_g2525._g2549(line, 0, "End Enum", false, false, true))
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (_g2525._g2572(line, "Enum ", 0, true) > -1)
            {
                depth++;
            }
            else if (line == "End Namespace" || line == "End Class")
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the line that ends the method whose header is at start, without a depth counter.
    /// Lambda tracking keeps an inner multi-line lambda's End Sub or End Function from ending the
    /// search early.
    /// </summary>
    public static int FindEndMethod(List<string> lines, int start)
    {
        // Stays null while no multi-line lambda is open; IsMethodEnd reads "lambdas != null" as
        // being inside a lambda.
        Stack<string> lambdas = null;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            // The method-end test runs before the line is tracked. On a lambda's closing line the
            // stack is still non-null, so the test fails and the tracking call then pops the
            // lambda.
            if (IsMethodEnd(line, lambdas != null))
            {
                return i;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }

            // Reaching the end of the enclosing type means the method had no end line; unlike the
            // other finders, this test does not pass the line through the comment call first.
            if (IsTypeEnd(line))
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the first End Event after start, or -1 if a type ends first. No depth is kept and
    /// the comment call is not used.
    /// </summary>
    public static int FindEndEvent(List<string> lines, int start)
    {
        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            if (_g2525._g2549(line, 0, "End Event", false, false, true))
            {
                return i;
            }
            else if (IsTypeEnd(line))
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the "Loop While" that closes a Do loop. For example, with "Do" at start, then "Do",
    /// "Loop", "Loop While": the depth goes 1, 2, 1, 0, and the "Loop While" index is returned.
    /// </summary>
    public static int FindLoopWhile(List<string> lines, int start)
    {
        Stack<string> lambdas = null;
        int depth = 1;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            // This test must come before the plain "Loop" test below; otherwise a "Loop While"
            // line would also be handled as a plain Loop.
            if (_g2525._g2549(line, 0, "Loop While", false, false, true))
            {
                depth--;
                if (depth == 0)
                    return i;
            }
            else if (_g2525._g2549(line, 0, "Do", false, true, true))
            {
                depth++;
                continue;
            }
            else if (_g2525._g2549(line, 0, "Loop", false, true, true))
            {
                depth--;
                continue;
            }

            // A method end outside any lambda means no closing line exists inside this method.
            if (IsMethodEnd(line, lambdas != null))
            {
                return -1;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the exact "End Using" that closes the Using block at start. Each nested Using raises
    /// the depth, so only the End Using that brings the depth back to 0 is returned.
    /// </summary>
    public static int FindEndUsing(List<string> lines, int start)
    {
        Stack<string> lambdas = null;
        int depth = 1;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            // Exact equality, so this depends on the comment call having already removed any
            // trailing comment from the line.
            if (line == "End Using")
            {
                depth--;
                if (depth == 0)
                    return i;
            }
            else if (_g2525._g2549(line, 0, "Using", false, false, true))
            {
                depth++;
                continue;
            }

            if (IsMethodEnd(line, lambdas != null))
            {
                return -1;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the exact "End Select" that closes the Select at start, raising the depth for each
    /// nested Select. It gives -1 if the method ends first.
    /// </summary>
    public static int FindEndSelect(List<string> lines, int start)
    {
        Stack<string> lambdas = null;
        int depth = 1;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (line == "End Select")
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (_g2525._g2549(line, 0, "Select", false, false, true))
            {
                depth++;
                continue;
            }

            if (IsMethodEnd(line, lambdas != null))
            {
                return -1;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the End If that closes the If block at start. A nested If raises the depth only when
    /// it is a block If, not a single-line one.
    /// </summary>
    public static int FindEndIf(List<string> lines, int start)
    {
        Stack<string> lambdas = null;
        int depth = 1;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (line == "End If")
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (_g2525._g2549(line, 0, "If", false, false, true) && (_g2525._g2572(line, "Then", 0, true) == -1 || line.EndsWith("Then")))
            {
                depth++;
                continue;
            }

            if (IsMethodEnd(line, lambdas != null))
            {
                return -1;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the end of a While block. Do loops and While loops share one counter, because Loop and
    /// End While both lower it. For example: start at "While a", then "Do Until b" (depth 2),
    /// "Loop" (1), "End While" (0, returned).
    /// </summary>
    public static int FindEndWhile(List<string> lines, int start)
    {
        Stack<string> lambdas = null;
        int depth = 1;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (_g2525._g2549(line, 0, "Loop", false, true, true) || line == "End While")
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (line == "Do" || _g2525._g2549(line, 0, "While", false, false, true) || _g2525._g2549(line, 0, "Do While", false, false, true) ||
                _g2525._g2549(line, 0, "Do Until", false, false, true))
            {
                depth++;
                continue;
            }

            if (IsMethodEnd(line, lambdas != null))
            {
                return -1;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the Next that closes the For at start. Each nested For line raises the depth and each
    /// Next line lowers it.
    /// </summary>
    public static int FindNext(List<string> lines, int start)
    {
        Stack<string> lambdas = null;
        int depth = 1;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (_g2525._g2549(line, 0, "Next", false, false, true))
            {
                depth--;

                if (depth == 0)
                {
                    return i;
                }
            }
            else if (_g2525._g2549(line, 0, "For", false, false, true))
            {
                depth++;
                continue;
            }

            if (IsMethodEnd(line, lambdas != null))
            {
                return -1;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }
        }

        return -1;
    }

    /// <summary>
    /// Recognises lines that close a statement block: Loop, Next, and seven specific End forms.
    /// Method, type and namespace ends are left out, so the depth counters here ignore them.
    /// </summary>
    public static bool IsBlockEnd(string line)
    {
        if (_g2525._g2549(line, 0, "Loop", false, false, true) || _g2525._g2549(line, 0, "Next", false, false, true))
        {
            return true;
        }
        else if (_g2525._g2549(line, 0, "End", false, false, true))
        {
            if (_g2525._g2549(line, 0, "End If", false, false, true) || _g2525._g2549(line, 0, "End Select", false, false, true) ||
                _g2525._g2549(line, 0, "End With", false, false, true) || _g2525._g2549(line, 0, "End While", false, false, true) ||
                _g2525._g2549(line, 0, "End Using", false, false, true) || _g2525._g2549(line, 0, "End SyncLock", false, false, true) ||
                _g2525._g2549(line, 0, "End Try", false, false, true))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reports End Sub, End Function and End Property as method ends. End Event and End Operator
    /// count only when App._g23 is false. While a lambda is open (insideLambda), every line gives
    /// false.
    /// </summary>
    public static bool IsMethodEnd(string line, bool insideLambda)
    {
        if (insideLambda)
            return false;

        if (_g2525._g2549(line, 0, "End", false, false, true))
        {
            if (_g2525._g2549(line, 0, "End Sub", false, false, true) || _g2525._g2549(line, 0, "End Function", false, false, true) ||
                _g2525._g2549(line, 0, "End Property", false, false, true))
            {
                return true;
            }
            else if (!App._g23)
            {
                if (_g2525._g2549(line, 0, "End Event", false, false, true) || _g2525._g2549(line, 0, "End Operator", false, false, true))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Type-level ends only; End Namespace is not included, so callers that must stop there test it
    /// separately.
    /// </summary>
    public static bool IsTypeEnd(string line)
    {
        return _g2525._g2549(line, 0, "End", false, false, true) && (_g2525._g2549(line, 0, "End Class", false, false, true) || _g2525._g2549(line, 0, "End Structure", false, false, true)
            || _g2525._g2549(line, 0, "End Module", false, false, true) || _g2525._g2549(line, 0, "End Enum", false, false, true) || _g2525._g2549(line, 0, "End Interface", false, false, true));
    }

    /// <summary>
    /// Searches from start (the start line itself included) for a line matching text, and sets
    /// index to its position. Local scope stops at the method end or at a block end that would
    /// leave the current block. Scopes other than Local and Global stop at a type end. Global scope
    /// scans to the end of the list.
    /// </summary>
    public static bool FindLine(List<string> lines, string text, SearchScope scope, int start, bool exactMatch, bool atStart, out int index, string exclude)
    {
        index = -1;
        int depth = 0;
        Stack<string> lambdas = null;

        for (int i = start; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            // The method-end check runs before the match, so a matching End Sub line is never
            // returned in Local scope.
            if (scope == SearchScope.Local)
            {
                if (IsMethodEnd(line, lambdas != null))
                {
                    return false;
                }
                else
                {
                    bool opened;
                    TrackMultiLineLambdas(line, ref lambdas, out opened);
                }
            }

            if (exactMatch)
            {
                // Under one App mode flag, exact matching goes through _g2525._g2548 instead of
                // plain string equality.
                if (App.Copyright_LorriVik_g21)
                {
                    if (_g2525._g2548(line, text))
                    {
                        index = i;
                        return true;
                    }
                }
                else if (line == text)
                {
                    index = i;
                    return true;
                }
            }
            else
            {
                if (atStart)
                {
                    if (_g2525._g2549(line, 0, text, false, false, !App.Copyright_LorriVik_g21))
                    {
                        // A line that matches text but also matches exclude is passed over, and
                        // the search goes on. An empty exclude turns this filter off; a null
                        // exclude would throw here.
                        if (exclude.Length > 0)
                        {
                            if (!_g2525._g2549(line, 0, exclude, false, false, !App.Copyright_LorriVik_g21))
                            {
                                index = i;
                                return true;
                            }
                        }
                        else
                        {
                            index = i;
                            return true;
                        }
                    }
                }
                else
                {
                    if (_g2525.Copyright_LorriVik_g2571(line, text, 0, false, !App.Copyright_LorriVik_g21) > -1)
                    {
                        index = i;
                        return true;
                    }
                }
            }

            // Depth is updated after the match test, so a block end line that itself matches text
            // is still returned. A block end found at depth 0 closes the block the search started
            // in, so the search ends there.
            if (scope == SearchScope.Local)
            {
                if (IsBlockStart(line, false))
                {
                    depth++;
                }
                else if (IsBlockEnd(line))
                {
                    if (depth == 0)
                    {
                        return false;
                    }
                    depth--;
                }
            }
            else if (scope != SearchScope.Global)
            {
                if (IsTypeEnd(line))
                    return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the line where the current branch ends: an Else, ElseIf, Catch or Finally, or a
    /// block end at the outer level. It also returns the index of a method end, type end or End
    /// Namespace, so callers get a line index rather than -1 in those cases.
    /// </summary>
    public static int FindBranchEnd(List<string> lines, int start)
    {
        int depth = 0;
        Stack<string> lambdas = null;
        bool opened;

        for (int i = start; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (IsMethodEnd(line, lambdas != null))
            {
                return i;
            }
            else
            {
                TrackMultiLineLambdas(line, ref lambdas, out opened);
            }

            // Depth is usually 1 here once the start line (an If or Try) has been counted. For
            // example: start "If a Then" (depth 1), "If b Then" (2), "Else" (ignored at 2), "End
            // If" (back to 1), "Else" (returned).
            if (depth <= 1)
            {
                if (_g2525._g2549(line, 0, "Else", false, false, true))
                    return i;
                else if (_g2525._g2549(line, 0, "ElseIf", false, false, true))
                    return i;
                else if (_g2525._g2549(line, 0, "Catch", false, false, true))
                    return i;
                else if (_g2525._g2549(line, 0, "Finally", false, false, true))
                    return i;
            }

            // The branch test above runs before this update, so the start line itself can never be
            // returned as a branch.
            if (IsBlockStart(line, false))
                depth++;
            else if (IsBlockEnd(line))
            {
                if (depth <= 1)
                    return i;

                depth--;
            }
            else if (IsTypeEnd(line) || line == "End Namespace")
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Adds to found every line in start..end inclusive that matches text. It adds the original
    /// untrimmed lines, not the trimmed copies it tests. The comment call is applied only when
    /// atStart is false.
    /// </summary>
    public static void CollectLines(List<string> lines, string text, int start, int end, bool exactMatch, bool atStart, List<string> found)
    {
        for (int i = start; i <= end; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            if (!atStart)
            {
                string comment;

                _g124.Copyright_LorriVik_g131(ref line, out comment);
            }

            if (exactMatch)
            {
                if (line == text)
                {
                    found.Add(lines[i]);
                }
            }
            else
            {
                if (atStart)
                {
                    if (_g2525._g2549(line, 0, text, false, false, true))
                    {
                        found.Add(lines[i]);
                    }
                }
                else
                {
                    if (_g2525.Copyright_LorriVik_g2571(line, text, 0, false, true) > -1)
                    {
                        found.Add(lines[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlike FindLine, this searches the comment string from the comment call, not the code, and
    /// sets index to the first line whose comment matches text. Non-Global scopes stop at End Class
    /// or End Namespace, and Local scope also stops at the method end.
    /// </summary>
    public static bool FindInScope(List<string> lines, string text, SearchScope scope, int start, out int index)
    {
        index = -1;
        Stack<string> lambdas = null;
        bool opened;

        for (int i = start; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || _g2493._g2497(line, _g124._g125))
            {
                continue;
            }

            string comment;

            _g124.Copyright_LorriVik_g131(ref line, out comment);

            if (scope == SearchScope.Local)
            {
                if (IsMethodEnd(line, lambdas != null))
                {
                    return false;
                }
                else
                {
                    TrackMultiLineLambdas(line, ref lambdas, out opened);
                }
            }

            if (scope != SearchScope.Global)
            {
                if (_g2525._g2549(line, 0, "End Class", false, false, true) || _g2525._g2549(line, 0, "End Namespace", false, false, true))
                {
                    return false;
                }
            }

            if (_g2525.Copyright_LorriVik_g2571(comment, text, 0, false, true) > -1)
            {
                index = i;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Moves a method into moved: first the header passed as firstLine, then every following line
    /// up to and including the method end. Each moved line, blank and comment lines included, is
    /// replaced with "ignore" in lines. If no method end is found, the rest of the list is moved.
    /// </summary>
    public static void MoveMethod(ref string firstLine, List<string> lines, int start, List<string> moved)
    {
        // firstLine is passed by ref, so the caller's header string is also replaced with
        // "ignore".
        moved.Add(firstLine);
        firstLine = "ignore";
        Stack<string> lambdas = null;
        bool opened;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length > 0 && !_g2493._g2497(line, _g124._g125))
            {
                string comment;

                _g124.Copyright_LorriVik_g131(ref line, out comment);

                if (IsMethodEnd(line, lambdas != null))
                {
                    moved.Add(lines[i]);
                    lines[i] = "ignore";
                    return;
                }
                else
                {
                    TrackMultiLineLambdas(line, ref lambdas, out opened);
                }
            }

            moved.Add(lines[i]);
            lines[i] = "ignore";
        }
    }

    /// <summary>
    /// True when a line opens a statement block. Else, ElseIf, Catch and Finally count only when
    /// includeBranches is true. If is tested first, and the Else tests come before the For/Do/While
    /// group.
    /// </summary>
    public static bool IsBlockStart(string line, bool includeBranches)
    {
        if (_g2525._g2549(line, 0, "If", false, false, true))
        {
            return true;
        }

        if (_g2525._g2549(line, 0, "Else", false, false, true) || _g2525._g2549(line, 0, "ElseIf", false, false, true))
        {
            if (includeBranches)
            {
                return true;
            }

            return false;
        }

        if (_g2525._g2549(line, 0, "Catch", false, false, true))
        {
            if (includeBranches)
            {
                return true;
            }

            return false;
        }

        // Under one App mode flag, Try and Finally are tested with _g2525._g2548; otherwise only
        // exact "Try" and "Finally" lines match.
        if (App.Copyright_LorriVik_g21)
        {
            if (_g2525._g2548(line, "Try"))
            {
                return true;
            }

            if (_g2525._g2548(line, "Finally"))
            {
                if (includeBranches)
                {
                    return true;
                }

                return false;
            }
        }
        else
        {
            if (line == "Try")
            {
                return true;
            }

            if (line == "Finally")
            {
                if (includeBranches)
                {
                    return true;
                }

                return false;
            }
        }

        if (_g2525._g2549(line, 0, "Select", false, false, true) || _g2525._g2549(line, 0, "For", false, false, true) ||
            _g2525._g2549(line, 0, "With", false, false, true) || _g2525._g2549(line, 0, "Do", false, false, true) ||
            _g2525._g2549(line, 0, "While", false, false, true) || _g2525._g2549(line, 0, "Using", false, false, true) ||
            _g2525._g2549(line, 0, "SyncLock", false, false, true))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tells whether text at position is the type argument of a cast. It requires ')' right after
    /// text, and ',' at the position _g2589 checks before it. For "DirectCast(o,Foo)" with text
    /// "Foo" at position 13, index 16 holds ')' and index 12 holds ','.
    /// </summary>
    public static bool IsCastTypeArgument(string line, string text, int position)
    {
        if (line.Length > position + text.Length && _g2525._g2587(line, position + text.Length) == ')' && position > 0 && _g2525._g2589(line, position - 1) == ',')
        {
            int closeIndex = line.IndexOf(')', position + text.Length);
            // The matching '(' for this ')' is found through _g153. The word taken just before
            // that '(' is then compared with each entry of CastOperators.
            int openIndex = _g153.Copyright_LorriVik_g166(line, closeIndex);

            if (openIndex > -1)
            {
                string word = Copyright_LorriVik_g1656._g1662(line, openIndex - 1);

                if (word.Length == 0)
                {
                    return false;
                }

                foreach (var part in CastOperators)
                {
                    if (word == part)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Maps a VB conversion function to the VB type name it converts to; any name not listed gives
    /// an empty string. CDate is the one case that gives a qualified name, "System.DateTime".
    /// </summary>
    public static string GetConversionType(string name)
    {
        switch (name)
        {
            case "CInt":
                return "Integer";
            case "CUInt":
                return "UInteger";
            case "CLng":
                return "Long";
            case "CULng":
                return "ULong";
            case "CShort":
                return "Short";
            case "CUShort":
                return "UShort";
            case "CBool":
                return "Boolean";
            case "CStr":
                return "String";
            case "CDbl":
                return "Double";
            case "CSng":
                return "Single";
            case "CChar":
                return "Char";
            case "CDate":
                return "System.DateTime";
            case "CByte":
                return "Byte";
            case "CSByte":
                return "SByte";
            case "CDec":
                return "Decimal";
            case "CObj":
                return "Object";
            default:
                return "";
        }
    }

    /// <summary>
    /// Maps the same function names to PrimitiveType values. CObj has no case, so like any unknown
    /// name it gives PrimitiveType.None. CSng maps to Float and CDate to Date.
    /// </summary>
    public static PrimitiveType GetConversionDataType(string name)
    {
        switch (name)
        {
            case "CInt":
                return PrimitiveType.Int;
            case "CUInt":
                return PrimitiveType.UnsignedInt;
            case "CLng":
                return PrimitiveType.Long;
            case "CULng":
                return PrimitiveType.UnsignedLong;
            case "CShort":
                return PrimitiveType.Short;
            case "CUShort":
                return PrimitiveType.UnsignedShort;
            case "CBool":
                return PrimitiveType.Boolean;
            case "CStr":
                return PrimitiveType.String;
            case "CDbl":
                return PrimitiveType.Double;
            case "CSng":
                return PrimitiveType.Float;
            case "CChar":
                return PrimitiveType.Char;
            case "CDate":
                return PrimitiveType.Date;
            case "CByte":
                return PrimitiveType.Byte;
            case "CSByte":
                return PrimitiveType.SByte;
            case "CDec":
                return PrimitiveType.Decimal;
            default:
                return PrimitiveType.None;
        }
    }

    /// <summary>
    /// Keeps the stack of open multi-line lambdas up to date for one line, and sets opened when
    /// this line opens one. The stack becomes null again once its last lambda closes, which is what
    /// IsMethodEnd's callers test for.
    /// </summary>
    public static void TrackMultiLineLambdas(string line, ref Stack<string> lambdas, out bool opened)
    {
        opened = false;

        // A closing "End Sub" or "End Function" pops only when it matches the keyword on top of
        // the stack, so nested lambdas close innermost first.
        if (lambdas != null && lambdas.Count > 0 && _g2525._g2549(line, 0, "End " + lambdas.Peek(), true, false, true))
        {
            lambdas.Pop();

            if (lambdas.Count == 0)
            {
                lambdas = null;
            }
        }

        if (line.IndexOf('(') > -1)
        {
            foreach (string s in MethodKeywords)
            {
                int keywordIndex = -1;

                // Each keyword is searched repeatedly from one past the previous hit, so a line
                // holding two lambdas is checked at both places.
                while ((keywordIndex = _g2525._g2572(line, s, keywordIndex + 1, true)) > -1)
                {
                    // When App._g69 is set, the method returns at the first keyword hit, and no
                    // lambda is pushed for this line.
                    if (App._g69)
                    {
                        return;
                    }

                    if (_g2525._g2587(line, keywordIndex + s.Length) == '(')
                    {
                        int openIndex = line.IndexOf('(', keywordIndex);
                        int closeIndex = _g153.Copyright_LorriVik_g161(line, openIndex);

                        if (closeIndex > -1)
                        {
                            // For "Iterator Function", the word "Iterator" (8 characters) is cut
                            // from this local copy of the line, and the three indexes are moved
                            // back by 8 to stay aligned.
                            if (_g2525._g2550(line, openIndex - 1, "Iterator Function", true, false, true))
                            {
                                int iteratorIndex = _g2525.Copyright_LorriVik_g2576(line, "Iterator", openIndex, true);

                                line = line.Remove(iteratorIndex, "Iterator".Length);
                                keywordIndex -= "Iterator".Length;
                                openIndex -= "Iterator".Length;
                                closeIndex -= "Iterator".Length;
                            }

                            // A lambda counts as multi-line only when its parameter list closes at
                            // the very end of the line. "Dim f = Function(x As Integer)" pushes
                            // "Function", but "Dim f = Function(x) x + 1" pushes nothing.
                            if (closeIndex == line.Length - 1)
                            {
                                opened = true;

                                if (lambdas == null)
                                {
                                    lambdas = new Stack<string>();
                                }

                                lambdas.Push(s);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a .NET conversion or parse call to a type string, produced by passing the matching
    /// PrimitiveType to _g3027. Unknown calls give an empty string.
    /// </summary>
    public static string GetParsedType(string call)
    {
        // Every "System." is removed before matching, so "System.Int32.Parse" and "Int32.Parse"
        // reach the same case.
        call = call.Replace("System.", "");

        switch (call)
        {
            case "Convert.ToInt32":
            case "Int32.Parse":
            case "int.Parse":
            case "Integer.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Int);
            case "Convert.ToUInt32":
            case "UInt32.Parse":
            case "uint.Parse":
            case "UInteger.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.UnsignedInt);
            case "Convert.ToInt64":
            case "Int64.Parse":
            case "long.Parse":
            case "Long.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Long);
            case "Convert.ToUInt64":
            case "UInt64.Parse":
            case "ulong.Parse":
            case "ULong.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.UnsignedLong);
            case "Convert.ToInt16":
            case "Int16.Parse":
            case "short.Parse":
            case "Short.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Short);
            case "Convert.ToUInt16":
            case "UInt16.Parse":
            case "ushort.Parse":
            case "UShort.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.UnsignedShort);
            case "Convert.ToBoolean":
            case "Boolean.Parse":
            case "bool.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Boolean);
            // Convert.ToString is the only call that maps to String; there are no String.Parse or
            // Object cases.
            case "Convert.ToString":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.String);
            case "Convert.ToDouble":
            case "Double.Parse":
            case "double.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Double);
            case "Convert.ToSingle":
            case "Single.Parse":
            case "float.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Float);
            case "Convert.ToChar":
            case "Char.Parse":
            case "char.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Char);
            case "Convert.ToDateTime":
            case "DateTime.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Date);
            case "Convert.ToByte":
            case "Byte.Parse":
            case "byte.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Byte);
            case "Convert.ToSByte":
            case "SByte.Parse":
            case "sbyte.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.SByte);
            case "Convert.ToDecimal":
            case "Decimal.Parse":
            case "decimal.Parse":
                return Copyright_LorriVik_g2951._g3027(PrimitiveType.Decimal);
            default:
                return "";
        }
    }
}
