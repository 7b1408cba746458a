/*
 * Rewrites expression text so it fits a known target type while lines are converted to VB. _g3917
 * captures a target type (name, type arguments, array suffix) and classifies it once in its
 * constructor. Its public conversion method then rewrites an expression in place and returns true
 * when a rule applied, recursing into conditional branches through ConvertConditionalParts. _g3923
 * locates the operand on the far side of a comparison next to a span of a line, converts it with
 * the same rules and keeps the span indices aligned. _g3958 splits declarations into type name,
 * generic part, array part and remainder, and maps type names to their VB forms.
 */
using System;
using System.Collections.Generic;

namespace JavaToVBConverter
{
    /// <summary>
    /// Holds one target type and the classification computed from it. Every later conversion reads
    /// only that state, and nothing changes it after construction.
    /// </summary>
    internal class _g3917
    {
        /// <summary>
        /// At most one of these is set, and only when type arguments are present, there is no array
        /// suffix and the inferred kind is None. They pick which collection-specific rewrite runs
        /// last in the conversion method.
        /// </summary>
        private readonly bool isListType, isDictionaryType, isComparerType;
        /// <summary>
        /// Starts as the given name but is replaced by the element type name when the constructor
        /// collapses a wrapper whose element type has a known kind.
        /// </summary>
        public string _g317 { get; private set; }
        public string _g319 { get; private set; }
        public string Copyright_LorriVik_g2371 { get; private set; }
        /// <summary>
        /// Always None while an array suffix or type arguments remain, so kind-based rules apply
        /// only to plain, non-array types.
        /// </summary>
        public _g183 Copyright_LorriVik_g2376 { get; private set; }
        /// <summary>
        /// Set only for non-array types whose kind passes the TypeInference._g3104 check. When set,
        /// the _g3504 rewrite is tried before the Char rule.
        /// </summary>
        public bool _g3868 { get; private set; }
        /// <summary>
        /// Set whenever TypeInference._g3152 accepts the name, even when the element type has no
        /// known kind and the name and arguments are kept as they were.
        /// </summary>
        public bool _g3920 { get; private set; }

        public _g3917(string typeName, string typeArguments, string arraySuffix)
        {
            _g317 = typeName;
            Copyright_LorriVik_g2371 = typeArguments;
            _g319 = arraySuffix;

            // Kind inference is skipped for arrays and generic types. Their kind stays None, which
            // is what lets the generic branch below run.
            if (_g319.Length > 0 || Copyright_LorriVik_g2371.Length > 0)
            {
                Copyright_LorriVik_g2376 = _g183.None;
            }
            else
            {
                Copyright_LorriVik_g2376 = TypeInference._g3117(_g317);
            }

            // None of the later reclassification happens for arrays, including the flag that
            // routes to the _g3504 rewrite.
            if (_g319.Length == 0)
            {
                if (Copyright_LorriVik_g2371.Length > 0 && Copyright_LorriVik_g2376 == _g183.None)
                {
                    if (TypeInference._g3152(_g317))
                    {
                        _g3920 = true;
                        // When this element type has a known kind, the wrapper collapses to it.
                        // Name, arguments and kind are all replaced, so the type then behaves as
                        // that plain element type.
                        var elementTypeName = _g1657._g1672(Copyright_LorriVik_g2371);
                        if (TypeInference._g3117(elementTypeName) != _g183.None)
                        {
                            _g317 = elementTypeName;
                            Copyright_LorriVik_g2371 = "";
                            Copyright_LorriVik_g2376 = TypeInference._g3117(elementTypeName);
                        }
                    }
                    else if (_g317 == "System.Collections.Generic.IList" || _g317 == "System.Collections.Generic.List")
                    {
                        isListType = true;
                    }
                    else if (_g317 == "System.Collections.Generic.IDictionary" || _g317 == "System.Collections.Generic.Dictionary"
                        || _g317 == "System.Collections.Generic.SortedDictionary" || _g317 == "System.Collections.Concurrent.ConcurrentDictionary")
                    {
                        isDictionaryType = true;
                    }
                    else if (_g317 == "System.Collections.Generic.IComparer")
                    {
                        isComparerType = true;
                    }
                }

                // Uses the final kind, so a collapsed wrapper whose element kind qualifies also
                // sets this flag.
                if (TypeInference._g3104(Copyright_LorriVik_g2376))
                {
                    _g3868 = true;
                }
            }
        }

        /// <summary>
        /// Tries the rules in a fixed order and stops at the first that reports success, in this
        /// order: conditional branches, the flagged _g3504 rewrite or Char wrapping, filling empty
        /// "(Of )" lists, then the collection-specific rewrites. It returns false when nothing
        /// applied, and the expression may still have been changed by the space-removal replace.
        /// </summary>
        public bool Copyright_LorriVik_g3921(ref string expression)
        {
            // A conditional is handled branch by branch through recursion into this method, so
            // each branch gets every rule below.
            if (ConvertConditionalParts(ref expression))
            {
                return true;
            }

            if (_g3868)
            {
                if (_g3504.Copyright_LorriVik_g3561(ref expression))
                {
                    return true;
                }
            }
            else if (Copyright_LorriVik_g2376 == _g183.Char)
            {
                // For a Char target, an expression accepted by the check is wrapped, so x becomes
                // ChrW(x).
                if (TypeInference._g3098(expression))
                {
                    expression = "ChrW(" + expression + ")";
                    return true;
                }
            }

            if (Copyright_LorriVik_g2371.Length > 0)
            {
                // Joins "Name (Of )" into "Name(Of )" first, so the search below finds the empty
                // list right after the name either way.
                expression = _g2548._g2590(expression, _g317 + " (Of )", _g317 + "(Of )", true, true);

                int firstIndex = _g2548._g2593(expression, "(Of )", 0, false, true);
                // The fill happens only when the _g155 round-bracket check on the first empty list
                // returns false. Otherwise the expression falls through to the collection rules.
                if (firstIndex > -1 && !Copyright_LorriVik_g136._g155(expression, firstIndex, BracketType.Round))
                {
                    // Every empty "(Of )" is replaced by the stored type-argument text. For
                    // example, if that text is "(Of String)", "New List(Of )()" becomes "New
                    // List(Of String)()".
                    expression = _g2548._g2590(expression, "(Of )", Copyright_LorriVik_g2371, true, true);

                    TypeReplacements.Copyright_LorriVik_g2961(ref expression, false);
                    return true;
                }
            }

            // Reached only when no earlier rule succeeded, including when type arguments exist but
            // no empty list was filled.
            if (isListType)
            {
                if (_g1873.Copyright_LorriVik_g1981(ref expression, _g317, Copyright_LorriVik_g2371))
                {
                    return true;
                }
            }
            else if (isDictionaryType)
            {
                if (_g1873._g1982(ref expression, _g317, Copyright_LorriVik_g2371))
                {
                    return true;
                }
            }
            else if (isComparerType)
            {
                if (JavaLibraryConversion.ConvertComparatorLambda(ref expression, _g317, Copyright_LorriVik_g2371))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles two shapes. The first is a conditional recognised by _g2719._g2754, which
        /// supplies branch texts and their positions. The second is an expression that is a single
        /// If( or IIf( call spanning the whole text. A branch is skipped when the _g2719 check on
        /// it returns true. It returns true if either branch changed.
        /// </summary>
        private bool ConvertConditionalParts(ref string expression)
        {
            int truePartIndex;
            string truePart;
            int falsePartIndex;
            string falsePart;
            if (_g2719._g2754(expression, out truePartIndex, out truePart, out falsePartIndex, out falsePart))
            {
                // The false branch is converted and spliced first. When it lies after the true
                // branch, as in c ? a : b, a length change there leaves truePartIndex still
                // pointing at the right place.
                bool falseConverted = false;
                if (!_g2719.Copyright_LorriVik_g2771(falsePart))
                {
                    int falseLength = falsePart.Length;
                    if (Copyright_LorriVik_g3921(ref falsePart))
                    {
                        falseConverted = true;
                        // Uses the length measured before conversion, because the conversion
                        // rewrites falsePart through ref.
                        expression = _g2548._g2588(expression, falsePartIndex, falseLength, falsePart);
                    }
                }

                bool trueConverted = false;
                if (!_g2719.Copyright_LorriVik_g2771(truePart))
                {
                    int trueLength = truePart.Length;
                    if (Copyright_LorriVik_g3921(ref truePart))
                    {
                        trueConverted = true;
                        expression = _g2548._g2588(expression, truePartIndex, trueLength, truePart);
                    }
                }

                if (trueConverted || falseConverted)
                {
                    return true;
                }
            }
            else
            {
                if (Copyright_LorriVik_g2516._g2520(expression, "If(") || Copyright_LorriVik_g2516._g2520(expression, "IIf("))
                {
                    int openIndex = expression.IndexOf('(');
                    int closeIndex = Copyright_LorriVik_g136._g144(expression, openIndex);
                    // Requires the matching parenthesis to be the last character. "If(a, b).X" is
                    // therefore left alone, since rebuilding the arguments would otherwise lose
                    // the trailing member access.
                    if (closeIndex > -1 && closeIndex == expression.Length - 1)
                    {
                        string arguments = Copyright_LorriVik_g136._g142(expression, openIndex, closeIndex);
                        if (arguments.Length > 0)
                        {
                            // Two arguments is the coalescing form If(a, b). Three is
                            // If(condition, a, b), where the condition is never converted. Any
                            // other count returns false.
                            string[] parts = _g2548._g2592(arguments, ',', false);
                            if (parts.Length == 2)
                            {
                                truePart = parts[0].Trim();
                                falsePart = parts[1].Trim();
                                bool trueConverted = false;
                                if (!_g2719.Copyright_LorriVik_g2771(truePart))
                                {
                                    if (Copyright_LorriVik_g3921(ref truePart))
                                    {
                                        trueConverted = true;
                                    }
                                }

                                bool falseConverted = false;
                                if (!_g2719.Copyright_LorriVik_g2771(falsePart))
                                {
                                    if (Copyright_LorriVik_g3921(ref falsePart))
                                    {
                                        falseConverted = true;
                                    }
                                }

                                if (trueConverted || falseConverted)
                                {
                                    // Rebuilds the whole argument list with ", " separators, so
                                    // "If(x,y)" comes back as "If(x', y')" even if only one part
                                    // changed.
                                    expression = _g2548._g2588(expression, openIndex + 1, closeIndex - openIndex - 1, truePart + ", " + falsePart);
                                    return true;
                                }
                            }
                            else if (parts.Length == 3)
                            {
                                string condition = parts[0].Trim();
                                truePart = parts[1].Trim();
                                falsePart = parts[2].Trim();
                                bool trueConverted = false;
                                if (!_g2719.Copyright_LorriVik_g2771(truePart))
                                {
                                    if (Copyright_LorriVik_g3921(ref truePart))
                                    {
                                        trueConverted = true;
                                    }
                                }

                                bool falseConverted = false;
                                if (!_g2719.Copyright_LorriVik_g2771(falsePart))
                                {
                                    if (Copyright_LorriVik_g3921(ref falsePart))
                                    {
                                        falseConverted = true;
                                    }
                                }

                                if (trueConverted || falseConverted)
                                {
                                    expression = _g2548._g2588(expression, openIndex + 1, closeIndex - openIndex - 1, condition + ", " + truePart + ", " + falsePart);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The span from startIndex up to endIndex marks an expression of this type inside line. A
        /// comparison after it has its right operand converted, and a comparison before it has its
        /// left operand converted. Both line and the indices are updated by ref so the span stays
        /// aligned. It returns early when the span follows ')', when an operand is empty, or when a
        /// '.' follows the span.
        /// </summary>
        public void _g3923(ref string line, ref int startIndex, ref int endIndex)
        {
            // A ')' just before the span stops all processing, including the right side.
            if (startIndex > 0 && _g2548.Copyright_LorriVik_g2611(line, startIndex - 1) == ')')
            {
                return;
            }

            // Read before the bounds check. Later tests, including the '.' test for the left side,
            // use this value even if line has been rewritten on the right.
            char nextChar = _g2548._g2609(line, endIndex);
            if (endIndex < line.Length)
            {
                string rest = line.Substring(endIndex).TrimStart();

                // Determine if a comparison operator is present
                string comparisonOperator = "";
                // Multi-character operators are told apart by the character after the first one.
                // The operator is searched from endIndex, so an earlier identical character is not
                // matched.
                if (nextChar == '=')
                {
                    int afterEquals = line.IndexOf('=', endIndex) + 1;
                    if (_g2548._g2609(line, afterEquals) == '=')
                    {
                        comparisonOperator = "==";
                    }
                    else
                    {
                        comparisonOperator = "=";
                    }
                }
                else if (nextChar == '!' && Copyright_LorriVik_g2516._g2520(rest, "!="))
                {
                    comparisonOperator = "!=";
                }
                else if (nextChar == '<')
                {
                    int afterLess = line.IndexOf('<', endIndex) + 1;
                    char followingChar = _g2548._g2609(line, afterLess);
                    if (followingChar == '=')
                    {
                        comparisonOperator = "<=";
                    }
                    else if (followingChar == '>')
                    {
                        comparisonOperator = "<>";
                    }
                    else if (followingChar != '<')
                    {
                        comparisonOperator = "<";
                    }
                }
                else if (nextChar == '>')
                {
                    int afterGreater = line.IndexOf('>', endIndex) + 1;
                    char followingChar = _g2548._g2609(line, afterGreater);
                    if (followingChar == '=')
                    {
                        comparisonOperator = ">=";
                    }
                    else if (followingChar != '>')
                    {
                        comparisonOperator = ">";
                    }
                }

                // With no direct operator, a following " As " clause, after an optional bracket
                // group, is checked for an '=' after its type. That '=' is treated as the
                // operator.
                if (comparisonOperator.Length == 0)
                {
                    // Check for Pattern matching using an 'as' operator
                    bool isAsPattern = false;
                    int equalsIndex = -1;
                    if (nextChar == '[')
                    {
                        int bracketStart = line.IndexOf('[', endIndex);
                        int bracketEnd = Copyright_LorriVik_g136._g164(line, bracketStart);
                        if (bracketEnd > -1 && _g2548.Copyright_LorriVik_g2571(line, bracketEnd + 1, " As ", false, true, true))
                        {
                            isAsPattern = true;
                            equalsIndex = line.IndexOf('=', endIndex);
                        }
                    }
                    else if (_g2548.Copyright_LorriVik_g2571(line, endIndex, " As ", false, true, true))
                    {
                        isAsPattern = true;
                        equalsIndex = line.IndexOf('=', endIndex);
                    }

                    if (isAsPattern && equalsIndex > -1)
                    {
                        // Locates "As" with _g2525 from the start of the line, not from endIndex,
                        // so the first "As" in the line is used.
                        int afterAs = Copyright_LorriVik_g2516._g2525(line, "As") + "As".Length;
                        string patternType = Copyright_LorriVik_g1686.Copyright_LorriVik_g1696(line, afterAs);
                        if (patternType.Length > 0)
                        {
                            int afterType = Copyright_LorriVik_g2516._g2525(line, patternType, afterAs) + patternType.Length;
                            if (afterType < line.Length)
                            {
                                if (_g2548._g2609(line, afterType) == '=')
                                {
                                    comparisonOperator = "=";
                                }
                                else if (_g2548.Copyright_LorriVik_g2571(line, afterType, "(Of ", false, true, true))
                                {
                                    int genericStart = line.IndexOf('(', afterAs);
                                    int genericEnd = Copyright_LorriVik_g136._g144(line, genericStart);
                                    if (genericEnd > -1 && genericEnd + 1 < line.Length && _g2548._g2609(line, genericEnd + 1) == '=')
                                    {
                                        comparisonOperator = "=";
                                    }
                                }
                            }
                        }
                    }
                }

                if (comparisonOperator.Length > 0)
                {
                    // Finds the operator again from endIndex to get the position just past it. The
                    // right operand is read from the character before that position.
                    int afterOperator = Copyright_LorriVik_g2516._g2525(line, comparisonOperator, endIndex) + comparisonOperator.Length;
                    string rightOperand = _g2719._g2790(line, afterOperator - 1, OperandOptions.None).Trim();
                    int rightLength = rightOperand.Length;
                    // An empty right operand ends the method, so the left side is not examined
                    // either.
                    if (rightLength == 0)
                    {
                        return;
                    }

                    // The operand lies after the span, so replacing it with a different length
                    // leaves startIndex and endIndex valid.
                    int rightIndex = Copyright_LorriVik_g2516._g2525(line, rightOperand, afterOperator);
                    if (Copyright_LorriVik_g3921(ref rightOperand))
                    {
                        line = _g2548._g2588(line, rightIndex, rightLength, rightOperand);
                    }
                }
            }

            if (startIndex > 0)
            {
                // A '.' after the span means the span is only the start of a member access, so a
                // comparison before it does not compare this type.
                if (endIndex < line.Length && nextChar == '.')
                {
                    return;
                }

                string before = line.Substring(0, startIndex).TrimEnd();
                if (before.Length > 0)
                {
                    // Longer operators are tested before single characters: "<=" before '<' and
                    // "<>" before '>'. A bare '=' is never matched, so the target on the left of
                    // an assignment is not converted.
                    string precedingOperator = "";
                    if (Copyright_LorriVik_g2516._g2522(before, "=="))
                    {
                        precedingOperator = "==";
                    }
                    else if (Copyright_LorriVik_g2516._g2522(before, "<="))
                    {
                        precedingOperator = "<=";
                    }
                    else if (Copyright_LorriVik_g2516._g2519(before, '<'))
                    {
                        precedingOperator = "<";
                    }
                    else if (Copyright_LorriVik_g2516._g2522(before, ">="))
                    {
                        precedingOperator = ">=";
                    }
                    else if (Copyright_LorriVik_g2516._g2522(before, "<>"))
                    {
                        precedingOperator = "<>";
                    }
                    else if (Copyright_LorriVik_g2516._g2519(before, '>'))
                    {
                        // A trailing '>' counts only when the _g166 check on the last '>' before
                        // the span returns -1.
                        if (Copyright_LorriVik_g136.Copyright_LorriVik_g166(line, line.LastIndexOf('>', startIndex - 1)) == -1)
                        {
                            precedingOperator = ">";
                        }
                    }
                    else if (Copyright_LorriVik_g2516._g2522(before, "!="))
                    {
                        precedingOperator = "!=";
                    }

                    if (precedingOperator.Length > 0)
                    {
                        // Searches back from the character before the span, so the operator
                        // nearest the span is used.
                        int operatorIndex = Copyright_LorriVik_g2516._g2527(line, precedingOperator, startIndex - 1);
                        string leftOperand = _g2719._g2789(line, operatorIndex, OperandOptions.None).Trim();
                        int leftLength = leftOperand.Length;
                        if (leftLength == 0)
                        {
                            return;
                        }

                        int leftIndex = Copyright_LorriVik_g2516._g2527(line, leftOperand, operatorIndex);
                        if (Copyright_LorriVik_g3921(ref leftOperand))
                        {
                            line = _g2548._g2588(line, leftIndex, leftLength, leftOperand);
                            // The left operand sits before the span, so both indices move by the
                            // change in length. For example, x (1 character) becoming ChrW(x) (7
                            // characters) shifts each index by 6.
                            startIndex += (leftOperand.Length - leftLength);
                            endIndex += (leftOperand.Length - leftLength);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Type-name helpers for declarations: primitive name mapping, a value-type test, type
    /// extraction around a keyword, and splitting a declaration into its parts.
    /// </summary>
    internal static class _g3958
    {
        /// <summary>
        /// Maps primitive names to VB names. Java's byte is signed, so it maps to SByte rather than
        /// Byte.
        /// </summary>
        private static readonly Dictionary<string, string> primitiveTypeMap = new Dictionary<string, string>
        {
            { "boolean", "Boolean" }, { "int", "Integer" }, { "double", "Double" }, { "char", "Char" },
            { "byte", "SByte" }, { "short", "Short" }, { "long", "Long" }, { "float", "Single" }
        };

        /// <summary>
        /// Applies every primitive mapping to the text with the same replace flags each time, and
        /// returns the result.
        /// </summary>
        public static string _g3960(string text)
        {
            foreach (var entry in primitiveTypeMap)
            {
                text = _g2548._g2590(text, entry.Key, entry.Value, true, true);
            }

            return text;
        }

        /// <summary>
        /// Returns false for the String and Object kinds. For kind None it returns the symbol-table
        /// _g2660 result. Every other kind gives true.
        /// </summary>
        public static bool Copyright_LorriVik_g3961(string typeName)
        {
            switch (TypeInference._g3117(typeName))
            {
                case _g183.String:
                case _g183.Object:
                    return false;
                case _g183.None:
                    if (SymbolTable.Copyright_LorriVik_g3781._g2660(typeName))
                    {
                        return true;
                    }

                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the text after the keyword, or "" when the keyword is absent. If the text before
        /// the keyword ends with ']', everything from its first '[' onward is appended, so brackets
        /// written before the keyword move to the end of the result.
        /// </summary>
        public static string _g3962(string declaration)
        {
            int keywordIndex = _g2548._g2594(declaration, _g3352.Copyright_LorriVik_g401, 0, true);
            if (keywordIndex > -1)
            {
                string afterKeyword = declaration.Substring(keywordIndex + _g3352.Copyright_LorriVik_g401.Length).TrimStart();
                string beforeKeyword = declaration.Substring(0, keywordIndex).TrimEnd();
                if (Copyright_LorriVik_g2516._g2519(beforeKeyword, ']'))
                {
                    int bracketIndex = beforeKeyword.IndexOf('[');
                    string arrayPart = beforeKeyword.Substring(bracketIndex);

                    return afterKeyword + arrayPart;
                }

                return afterKeyword;
            }

            return "";
        }

        /// <summary>
        /// Splits a declaration in order: type name, optional '?', generic part, optional nested
        /// name, array part, remainder. It returns false when no type name is read, or when the
        /// text after the type and generic part is neither the bracket case nor passes the
        /// leading-space check. On that later failure, typeName and remainder are already filled.
        /// </summary>
        public static bool _g3963(string declaration, out string typeName, out string convertedTypeName, out string genericPart, out string arrayPart, out string remainder)
        {
            convertedTypeName = "";
            genericPart = "";
            arrayPart = "";
            remainder = "";
            typeName = Copyright_LorriVik_g1686.Copyright_LorriVik_g1696(declaration, 0);
            if (typeName.Length == 0)
            {
                return false;
            }

            if (declaration.Length > typeName.Length && declaration[typeName.Length] == '?') // a nullable structure ("System.Guid?")
            {
                typeName += "?";
            }

            remainder = declaration.Substring(typeName.Length);

            bool hasGenericPart = false;
            // The generic part keeps its own delimiters, whether "<...>" or "(Of ...)", because it
            // is cut from the opening to the matching closing character inclusive.
            string typeArgumentsStart = Copyright_LorriVik_g2516._g2518(remainder.TrimStart(), '<') ? "<" : "(Of "; // stage 1's lines keep Java's <...>
            if (Copyright_LorriVik_g2516._g2520(Copyright_LorriVik_g2516._g2517(remainder), typeArgumentsStart.TrimEnd()))
            {
                int genericStart = _g2548._g2593(remainder, typeArgumentsStart, 0, false, true);
                int genericEnd = Copyright_LorriVik_g136._g144(remainder, genericStart);
                if (genericEnd > -1)
                {
                    genericPart = remainder.Substring(genericStart, 1 + genericEnd - genericStart);
                    hasGenericPart = true;

                    // A nested name after the generic part joins it, so "Map<K, V>.Entry e" gives
                    // the generic part "<K, V>.Entry".
                    if (remainder.Length > genericEnd + 1 && remainder[genericEnd + 1] == '.')
                    {
                        string nestedName = _g2719._g2790(remainder, genericEnd + 1, OperandOptions.UnaryOps);
                        genericPart += "." + nestedName;

                        // The nested name is removed before the generic part. It lies after
                        // genericEnd, so genericStart and genericEnd stay valid for the second
                        // removal.
                        remainder = remainder.Remove(genericEnd + 1, nestedName.Length + 1);
                    }

                    remainder = remainder.Remove(genericStart, 1 + genericEnd - genericStart);
                }
            }

            if (_g2548.Copyright_LorriVik_g2571(remainder, 0, '[', true))
            {
                int bracketStart = remainder.IndexOf('[');
                int bracketEnd = Copyright_LorriVik_g136._g164(remainder, bracketStart);
                if (bracketEnd > -1)
                {
                    arrayPart = remainder.Substring(bracketStart, 1 + bracketEnd - bracketStart);

                    // The remainder keeps whatever follows the brackets, such as " name = value".
                    remainder = remainder.Substring(bracketEnd + 1);
                }
            }
            else if (!Copyright_LorriVik_g2516._g2518(remainder, ' '))
            {
                return false;
            }

            convertedTypeName = _g3964(typeName);

            // With the _g2085 option on and no generic part, a type accepted by the symbol-table
            // checks is rewrapped as a nullable. For "Foo x", typeName and convertedTypeName
            // become "System.Nullable" and genericPart becomes "(Of Foo)", built from the
            // unconverted name.
            if (Options._g2057._g2085 && !hasGenericPart)
            {
                if (SymbolTable.Copyright_LorriVik_g3781._g1862(typeName) || (!Options._g2057._g2083 && SymbolTable.Copyright_LorriVik_g3781._g3957(typeName)))
                {
                    genericPart = "(Of " + typeName + ")";
                    typeName = "System.Nullable";
                    convertedTypeName = "System.Nullable";
                }
            }

            return true;
        }

        /// <summary>
        /// The result is the mapped primitive name, else the _g1873._g1908 mapping, else the name
        /// unchanged. Comparing with _g398._g474 triggers the _g3504._g3513 call as a side effect
        /// first.
        /// </summary>
        public static string _g3964(string typeName)
        {
            if (typeName == _g398._g474)
            {
                _g3504._g3513();
            }

            // Primitives return here, before the import registration below.
            if (primitiveTypeMap.TryGetValue(typeName, out var primitiveType))
            {
                return primitiveType;
            }

            string convertedType = _g1873._g1908(typeName);
            if (convertedType.Length == 0)
            {
                convertedType = typeName;
            }

            // Import registration happens only when App._g4 is set, and it uses the converted
            // name.
            if (App._g4)
            {
                RequiredImports._g3212(convertedType);
            }

            return convertedType;
        }
    }
}
