internal static partial class JavaLibraryConversion {
    /// <summary>
    /// Converts comment syntax in the list in place, in two passes. The first pass walks every line
    /// and tracks block, doc, verbatim and skip sections in local flags. It replaces consumed lines
    /// with the literal "ignore" and may insert new lines after the current one. The second pass
    /// hands each line that passes the marker check to _g1687._g1713. Either pass returns at once
    /// when App._g69 is set, leaving the list partly converted.
    /// </summary>
    public static void _g2023(System.Collections.Generic.List<string> lines) {
        _g354._g359(lines);
        // These flags persist across iterations so that constructs spanning several lines are
        // tracked. Apart from this loop, only the ref calls to ConvertCommentLine and
        // _g1802._g1803 change them.
        bool inDocComment = false;
        bool inDocSection = false;
        bool inDocTag = false;
        DocCommentTag docState = DocCommentTag.DocNone;
        // Filled through the ref call to _g1802._g1803, then consumed and cleared on the next
        // non-comment line, where it becomes the message argument of @Deprecated.
        string deprecatedText = "";
        string docIndent = "";
        bool inBlockComment = false;
        bool inXmlDocBlock = false;
        bool skippingSection = false;
        bool inVerbatimSection = false;
        bool importState = false;

        // With an option value of x these tags are <x> and </x>. When an option value is empty,
        // its start tag is never searched for because of the Length checks below, so that kind of
        // section is off.
        string verbatimStartTag = "<" + Options._g1779._g1793 + ">";
        string verbatimEndTag = "</" + Options._g1779._g1793 + ">";
        string skipStartTag = "<" + Options._g1779.Copyright_LorriVik_g1791 + ">";
        string skipEndTag = "</" + Options._g1779.Copyright_LorriVik_g1791 + ">";

        // Because index starts at -1 and is incremented at the top of the body, every continue
        // still moves on. The condition rereads lines.Count, so lines inserted during the pass are
        // visited too.
        int index = -1;
        while (index < lines.Count - 1) // while not last item
        {
            if (App._g69) {
                return;
            }
			
            ConversionNotes._g2205();
            index++;

            // index2 is the insertion cursor handed to ConvertCommentLine, and inserted lines go
            // after it. index stays on the current line, so the converted text is written back to
            // its own slot and the inserted lines are handled on later iterations.
            int index2 = index;
            string line = lines[index].TrimEnd('\r');

            // Inside a skip section every line, the closing one included, becomes ignore. The
            // section ends only on a line that passes the marker check and contains the end tag.
            if (skippingSection) {
                if (_g2525._g2549(line, 0, _g124.Copyright_LorriVik_g126, true, true, true) && _g2525.Copyright_LorriVik_g2571(line, skipEndTag, 0, false, true) > -1)
                    skippingSection = false;
                lines[index] = "ignore";
            } else if (inVerbatimSection) {
                if (_g2525._g2549(line, 0, _g124.Copyright_LorriVik_g126, true, true, true) && _g2525.Copyright_LorriVik_g2571(line, verbatimEndTag, 0, false, true) > -1) {
                    inVerbatimSection = false;
                    lines[index] = "ignore";
                }
                else
                    lines[index] = _g124._g133(line);
            } else {
                // Only lines that pass the marker check can open a section. The skip tag is tested
                // first, so a line holding both start tags opens a skip section.
                if (_g2525._g2549(line, 0, _g124.Copyright_LorriVik_g126, true, true, true)) {
                    if (Options._g1779.Copyright_LorriVik_g1791.Length > 0 && _g2525.Copyright_LorriVik_g2571(line, skipStartTag, 0, false, true) > -1) {
                        skippingSection = true;
                        lines[index] = "ignore";
                        continue;
                    } else if (Options._g1779._g1793.Length > 0 && !inBlockComment && _g2525.Copyright_LorriVik_g2571(line, verbatimStartTag, 0, false, true) > -1) {
                        // The verbatim tag counts only when it sits right after the marker, at p
                        // plus the marker length, whereas the skip tag may be anywhere in the
                        // line. The verbatim tag is not looked for inside a block comment.
                        int p = _g2493._g2502(line, _g124.Copyright_LorriVik_g126);
                        if (_g2525._g2549(line, p + _g124.Copyright_LorriVik_g126.Length, verbatimStartTag, true, true, true)) {
                            inVerbatimSection = true;
                            lines[index] = "ignore";
                            continue;
                        }
                    }
                }

                if (!inBlockComment) {
                    if (_g2525._g2549(line, 0, _g124.Copyright_LorriVik_g126, true, true, true))
                        continue;

                    if (line.Trim() == "/**/") {
                        lines[index] = "ignore";
                        continue;
                    }
                }
				
				// The state is saved before conversion because ConvertCommentLine clears
				// inDocComment on the closing line. Using the saved value, that closing line still
				// gets doc processing and is then replaced by ignore below.
				bool wasInDocComment = inDocComment;
                ConvertCommentLine(ref line, lines, ref index2, ref inBlockComment, ref inDocComment, ref docIndent, ref inXmlDocBlock, out bool isCommentLine, out bool isSingleLineDocComment);

                if (inDocComment || wasInDocComment) {
                    // The // written by ConvertCommentLine is rewritten to the doc prefix: //''
                    // when App._g25 is set, /// otherwise.
                    if (App._g25)
                        line = _g2525._g2567(line, "//", "//''", false, false, true);
                    else
                        line = _g2525._g2567(line, "//", "///", false, false, true);

                    if (!wasInDocComment) {
                        inDocSection = false;
                        inDocTag = false;
                    }

                    // This call may change line, move index, end the doc comment and fill
                    // deprecatedText. docState and the section flags carry over to the next doc
                    // line.
                    _g1802._g1803(ref line, isSingleLineDocComment, ref docState, lines, ref index, ref inDocSection, ref inDocComment, ref deprecatedText, docIndent, ref inDocTag);
                }

                // deprecatedText applies only to the first non-comment line after the doc comment.
                // It is cleared whether or not that line holds the annotation. Example: with
                // deprecatedText use bar, @java.lang.Deprecated is first shortened to @Deprecated
                // and then becomes @Deprecated("use bar").
                if (!isCommentLine && deprecatedText.Length > 0) {
                    line = _g2525._g2568(line, "@java.lang.Deprecated", "@Deprecated", false, true);
                    if (_g2525._g2549(line, 0, "@Deprecated", true, true, true)) {
                        string message = "(\"" + deprecatedText + "\")";

                        // When the check at -1 passes, the message is appended at the end of the
                        // line. Otherwise it is inserted right after the first @Deprecated, so
                        // @Deprecated public void f() becomes @Deprecated("use bar") public void
                        // f().
                        if (_g2525._g2550(line, -1, "@Deprecated", true, true, true))
                            line += message;
                        else {
                            int deprecatedIndex = _g2493._g2502(line, "@Deprecated");
                            line = line.Insert(deprecatedIndex + "@Deprecated".Length, message);
                        }
                    }
                    deprecatedText = "";
                }

                // index is shifted by the num reported by ConversionNotes._g2209 before the
                // converted line is stored, so the store uses the shifted position.
                ConversionNotes._g2209(lines, index, out int num);
                index += num;
                // A bare doc prefix that did not come from a doc comment is dropped, with App._g15
                // selecting the //'' form and App._g13 the /// form. The line that closed a doc
                // comment is dropped as well.
                if (App._g15 && !wasInDocComment && line.Trim() == "//''")
                    lines[index] = "ignore";
                else if (App._g13 && !wasInDocComment && line.Trim() == "///")
                    lines[index] = "ignore";
                else if (wasInDocComment && !inDocComment)
                    lines[index] = "ignore";
                else
                    lines[index] = line;
                
            }
        }

        // This pass starts only after every comment is converted. It shares importState across the
        // _g1687._g1713 calls and continues from index, not from the index2 that the call may
        // move.
        index = -1;
        while (index < lines.Count - 1) {
            if (App._g69) {
                return;
            }
            index++;

            int index2 = index;
            string line = lines[index].TrimEnd('\r');

            if (_g2525._g2549(line, 0, _g124.Copyright_LorriVik_g126, true, true, true)) {
                _g1687._g1713(line, lines, index, ref index2, ref importState);
			}
		}
    }

    private static void ConvertCommentLine(ref string line, System.Collections.Generic.List<string> lines, ref int insertIndex, ref bool inBlockComment, ref bool inDocComment, ref string docIndent, ref bool inXmlDocBlock, out bool isCommentLine, out bool isSingleLineDocComment) {
        isCommentLine = false;
        isSingleLineDocComment = false;

        if (inBlockComment) {
            if (inDocComment && _g2525._g2550(line, -1, "*/", true, true, true) && line.Trim() != "*/") {
                int lastStarIndex = line.LastIndexOf('*');
                line = line.Substring(0, lastStarIndex);

                insertIndex++;
                lines.Insert(insertIndex, "*/");
            }

            int endIndex = _g2493._g2502(line, "*/");
            if (endIndex > -1) {
                if (App._g25 || inDocComment || inXmlDocBlock) {
                    line = _g2525.Copyright_LorriVik_g2566(line, endIndex, 2, "");
                    line = "//" + line;
                } else if (_g2493._g2497(line, _g2024))
                    line = _g2024 + "//Tangible multiline preserve" + line.Substring(_g2024.Length);
                else
                    line = _g2525._g2543(line) + "//Tangible multiline preserve" + line.TrimStart();

                isCommentLine = true;
                inBlockComment = false;
                inXmlDocBlock = false;
                inDocComment = false;
                return;
            }

            // For a middle line of a doc comment, a leading star is stripped unless the line opens
            // with **. text is taken from after the star, or from after docIndent when there is no
            // star, and is empty when the line is shorter than docIndent.
            if (inDocComment) {
                string text;
                if (_g2525._g2549(line, 0, '*', true) && !_g2525._g2549(line, 0, "**", true, true, true)) {
                    int starIndex = line.IndexOf('*');
                    if (starIndex + 1 < line.Length)
                        text = _g2525._g2543(line.Substring(starIndex + 1));
                    else if (line.Length < docIndent.Length)
                        text = "";
                    else
                        text = _g2525._g2543(line.Substring(docIndent.Length));

                    line = _g2525._g2543(line) + line.TrimStart().TrimStart('*');
                } else if (line.Length < docIndent.Length)
                    text = "";
                else
                    text = _g2525._g2543(line.Substring(docIndent.Length));

                // A text longer than one character is placed between // and the trimmed line;
                // otherwise a single space follows the //.
                if (text.Length > 1) {
                    line = docIndent + "//" + text + line.TrimStart();
                } else {
                    line = docIndent + "// " + line.TrimStart();
                }
            } else if (App._g25 || inXmlDocBlock) {
                line = "//" + line;
            } else if (_g2493._g2497(line, _g2024)) {
                line = _g2024 + "//Tangible multiline preserve" + line.Substring(_g2024.Length);
            } else {
                line = _g2525._g2543(line) + "//Tangible multiline preserve" + line.TrimStart();
            }

            isCommentLine = true;
            return;
        }

        if (_g2525.Copyright_LorriVik_g2571(line, "/*", 0, false, true) > -1) {
            _g2024 = "";

            int lineCommentIndex = (App._g15 ? _g124._g128(line) : _g124._g129(line));

            int startIndex = -1;
            while ((startIndex = _g2525.Copyright_LorriVik_g2571(line, "/*", startIndex + 1, false, true)) > -1) {
                if (App._g69) {
                    return;
                }

                if (lineCommentIndex > -1 && lineCommentIndex < startIndex) {
                    continue;
                }

                bool atLineStart;
                if (_g2525._g2549(line, 0, "/*", true, true, true))
                    atLineStart = true;
                else {
                    if (line[startIndex - 1] == '/')
                        return;

                    atLineStart = false;
                }

                int endIndex = _g2493._g2502(line, "*/", startIndex + 2);
                if (endIndex > -1 && endIndex + 2 < line.Length && _g2525._g2549(line, endIndex + 2, "/*", false, true, true)) {
                    endIndex = _g2493._g2502(line, "*/", endIndex + 2);
                }

                if (endIndex == -1) {
                    inBlockComment = true;

                    if (atLineStart) {
                        if (_g2525._g2549(line, 0, "/**", true, true, true))
                            inDocComment = true;

                        if (inDocComment) {
                            docIndent = line.Substring(0, startIndex);
                            line = docIndent + "//" + line.Substring(startIndex + "/**".Length);
                        } else if (App._g25 || inXmlDocBlock) {
                            line = "//" + line.Remove(startIndex, 2);
                        } else {
                            string rest = line.Remove(startIndex, 2).TrimStart();
                            // A plain comment whose text starts with one of the two option tags
                            // becomes an XML doc block, and its lines are prefixed with //.
                            // Otherwise the indentation is saved in _g2024 and the preserve marker
                            // is added.
                            if (rest.Length > 0 && rest[0] == '<' && (_g2493._g2497(rest, "<" + Options._g1779._g1795 + ">") || _g2493._g2497(rest, "<" + Options._g1779._g1797 + ">"))) {
                                line = "//" + line.Remove(startIndex, 2);
                                inXmlDocBlock = true;
                            } else {
                                _g2024 = _g2525._g2543(line);

                                line = _g2525._g2543(line) + "//Tangible multiline preserve" + line.TrimStart();

                                startIndex += "//Tangible multiline preserve".Length;
                            }
                        }

                        isCommentLine = true;
                    } else {
                        if (_g2525._g2589(line, startIndex - 1) == '{') {
                            int braceIndex = line.LastIndexOf('{', startIndex);
                            string comment = line.Substring(startIndex);

                            insertIndex++;
                            lines.Insert(insertIndex, _g2525._g2543(line) + "{");
                            insertIndex++;
                            lines.Insert(insertIndex, _g2525._g2543(line) + comment);
                            line = line.Substring(0, braceIndex).TrimEnd();
                            inBlockComment = false;
                            return;
                        }

                        if (App._g25 || inXmlDocBlock) {
                            line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 2, "//");
                        } else {
                            line = line.Insert(startIndex, "//Tangible multiline preserve");

                            startIndex += "//Tangible multiline preserve".Length;
                        }
                    }
                } else if (line.Length > endIndex + 2 && line.Substring(endIndex + 2).Trim().Length > 0) {
                    if (atLineStart) {
                        line = _g2525._g2543(line) + line.Substring(endIndex + 2).Trim();
                    } else {
                        line = line.Substring(0, startIndex) + line.Substring(endIndex + 2);
                        _g2525._g2574(ref line);
                    }
                } else if (atLineStart) {
                    if (_g2525._g2549(line, 0, "/**", true, true, true)) {
                        inDocComment = true;
                        isSingleLineDocComment = true;
                        docIndent = line.Substring(0, startIndex);
                        line = _g2525.Copyright_LorriVik_g2566(line, endIndex, 2, "");
                        line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 3, "//");
                    } else if (App._g25 || inXmlDocBlock) {
                        line = _g2525.Copyright_LorriVik_g2566(line, endIndex, 2, "");
                        line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 2, "//");
                    } else {
                        line = _g2525._g2543(line) + "//Tangible multiline preserve" + line.TrimStart();
                        startIndex += "//Tangible multiline preserve".Length;
                    }

                    isCommentLine = true;
                } else {
                    line = _g2525.Copyright_LorriVik_g2566(line, endIndex, 2, "");
                    line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 2, "//");
                }
            }
        }
    }

    /// <summary>
    /// Appends .Value to expression when three checks pass. First, the parse helper, ignoring
    /// leading ! and spaces, must yield a non-empty second part and an empty third part, with the
    /// first part passing _g3058. Second, the type of the second part, resolved through
    /// _g1628._g1643, must fit targetType: through _g3043 when _g3008 accepts that type, otherwise
    /// by equality. The result becomes (expression).Value when _g2695._g2770 says so. It returns
    /// false, with expression unchanged, for the default targetType or any failed check.
    /// </summary>
    public static bool Copyright_LorriVik_g2026(ref string expression, PrimitiveType targetType) {
        if (targetType != default(PrimitiveType) && Copyright_LorriVik_g2951._g2638(expression.TrimStart('!', ' '), out string text2, out string text3, out string text4, false, false) && text3.Length > 0 && text4.Length == 0 && Copyright_LorriVik_g2951._g3058(text2)) {
            string text5 = _g1628._g1643(text3);
            PrimitiveType expressionType = Copyright_LorriVik_g2951._g3022(text5);

            if (Copyright_LorriVik_g2951._g3008(expressionType)) {
                if (Copyright_LorriVik_g2951._g3043(expressionType, targetType)) {
                    expression = (_g2695._g2770(expression) ? "(" + expression + ").Value" : expression + ".Value");

                    return true;
                }
            } else if (Copyright_LorriVik_g2951._g3022(text5) == targetType) {
                expression = (_g2695._g2770(expression) ? "(" + expression + ").Value" : expression + ".Value");

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Rewrites only the text between the first ( and the close that _g153 matches to it. Example:
    /// if (flag) becomes if (flag.Value) when the Boolean check passes for flag. The line is
    /// unchanged when no close is found or the check fails.
    /// </summary>
    public static void _g2027(ref string line) {
        int num = line.IndexOf('(');
        int num2 = _g153.Copyright_LorriVik_g161(line, num);

        if (num2 > -1) {
            string text = _g153._g159(line, num, num2).Trim();

            if (Copyright_LorriVik_g2026(ref text, PrimitiveType.Boolean)) {
                line = _g2525.Copyright_LorriVik_g2566(line, num + 1, num2 - num - 1, text);
            }
        }
    }

    /// <summary>
    /// Rewrites a call .name(args) on target, from startIndex to its closing parenthesis, into
    /// operator form. With no arguments and a count of zero, the span becomes replacement followed
    /// by target, and startIndex and position move by the replacement length. With exactly count
    /// arguments it becomes target, replacement and the first argument, parenthesised when
    /// _g2695._g2770 says so; for example a, + and b give a + b. Any other argument count leaves
    /// the line as it is.
    /// </summary>
    private class Copyright_LorriVik_g1881 {
        private readonly string methodName;
        private readonly string replacement;
        private readonly int argumentCount;

        public Copyright_LorriVik_g1881(string name, string replacementText, int count) {
            methodName = name;
            replacement = replacementText;
            argumentCount = count;
        }

        public void _g1885(ref string line, string target, ref int startIndex, ref int position) {
            // The .name must start at position, and its ( must follow the name directly.
            if (position < line.Length && _g2525._g2549(line, position, "." + methodName, false, true, true) && _g2525._g2587(line, position + 1 + methodName.Length) == '(') {
                int num = line.IndexOf('(', position);
                int num2 = _g153.Copyright_LorriVik_g161(line, num);

                if (num2 == -1) {
                    return;
                }

                string value = _g153._g159(line, num, num2);
                
                if (value.Length == 0) {
                    if (argumentCount == 0) {
                        line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 1 + num2 - startIndex, replacement + target);
                        startIndex += replacement.Length;
                        position += replacement.Length;
                    }
                } else {
                    string[] array = _g2525._g2570(value, ',', false);
                    if (array.Length == argumentCount) {
                        string text = array[0].Trim();
                        if (_g2695._g2770(text)) {
                            line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 1 + num2 - startIndex, target + " " + replacement + " (" + text + ")");
                        } else {
                            line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 1 + num2 - startIndex, target + " " + replacement + " " + text);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Performs the same rewrite as the class above, except that .name is matched at dotIndex while
    /// the ( is still searched for from position.
    /// </summary>
    private class Copyright_LorriVik_g1886 {
        private readonly string methodName;
        private readonly string replacement;
        private readonly int argumentCount;

        public Copyright_LorriVik_g1886(string name, string replacementText, int count) {
            methodName = name;
            replacement = replacementText;
            argumentCount = count;
        }

        public void _g1887(ref string line, int dotIndex, string target, ref int startIndex, ref int position) {
            if (_g2525._g2549(line, dotIndex, "." + methodName, false, true, true) && _g2525._g2587(line, dotIndex + 1 + methodName.Length) == '(') {
                int num = line.IndexOf('(', position);
                int num2 = _g153.Copyright_LorriVik_g161(line, num);

                if (num2 == -1)
                    return;

                string value = _g153._g159(line, num, num2);
                if (value.Length == 0) {
                    if (argumentCount == 0) {
                        line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 1 + num2 - startIndex, replacement + target);
                        startIndex += replacement.Length;
                        position += replacement.Length;
                    }
                } else {
                    string[] array = _g2525._g2570(value, ',', false);
                    if (array.Length == argumentCount) {
                        string text = array[0].Trim();
                        if (_g2695._g2770(text)) {
                            line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 1 + num2 - startIndex, target + " " + replacement + " (" + text + ")");
                        } else {
                            line = _g2525.Copyright_LorriVik_g2566(line, startIndex, 1 + num2 - startIndex, target + " " + replacement + " " + text);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds each occurrence of searchText and lets ReferenceFinder._g2133 confirm it as a
    /// reference in context. A Variable converter then rewrites the span the finder reports. The
    /// finder options are fixed at construction from argumentCount and isStatic.
    /// </summary>
    internal class _g1909 {
        private readonly string searchText;
        private readonly string context;
        private readonly string targetName;
        private readonly string replacementName;
        private readonly string replacementFormat;
        private readonly int argumentCount;
        private readonly bool isStatic;
        private readonly _g320 options;

        public _g1909(string search, string contextName, bool staticMember, int count, string target, string replacementNameText, string replacementFormatText) {
            searchText = search;
            context = contextName;
            isStatic = staticMember;
            argumentCount = count;
            targetName = target;
            replacementName = replacementNameText;
            replacementFormat = replacementFormatText;
            options = new _g320(true, false, false, (argumentCount > 0), argumentCount, argumentCount, false, isStatic);
        }

        public void Copyright_LorriVik_g1916(ref string line, string containerName, bool strict) {
            int num = -1;

            while ((num = _g2525.Copyright_LorriVik_g2571(line, searchText, num + 1, false, true)) > -1) {
                if (App._g69) {
                    return;
                }
                if (ReferenceFinder._g2133(line, searchText, num, SearchScope.Global, isStatic, context, 0, null, out string text, out string text2, containerName, out int start, out int end, options, strict, CodeOrigin.UserCode, null, false, false)) {
                    string text3 = _g3857._g3863(targetName);
                    Variable converter = new Variable(targetName, text3, replacementName, replacementFormat, new ConversionObject());
                    converter._g3819(ref line, text, ref start, ref end, "");
                }
            }
        }
    }
}
