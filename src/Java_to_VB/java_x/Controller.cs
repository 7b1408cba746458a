/*
 * Rewrites single lines of Java source toward .NET forms. ConvertStreams finds each stream source
 * in a line (an Arrays.stream call, a range call, or a variable in front of a matched pattern) and
 * swaps the source for a .NET expression. It then walks the chain of calls after that source,
 * renaming Java stream methods to their LINQ names. InsertAfterAccessModifier puts a word right
 * after the first access modifier it finds, with the keyword set picked by App flags.
 * ConvertLambdaDeclaration turns a line ending in ')' into a lambda header and can merge the next
 * line into it. Results come back through ref and out parameters and edits to the lines list, not
 * through return values.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Each entry of the pattern list is searched for across the whole line. Every hit whose source
    /// is followed by a known stream method is rewritten in place. A hit without such a method
    /// leaves the line unchanged.
    /// </summary>
    public static void ConvertStreams(ref string line)
    {
        foreach (string item in Copyright_LorriVik_g2011)
        {
            int start = -1;

            // Each search starts at start + 1, so every occurrence is visited once. Because line
            // is reassigned inside the loop, later searches run over the already rewritten text.
            while ((start = _g2525.Copyright_LorriVik_g2571(line, item, start + 1, false, true)) > -1)
            {
                // When App._g69 is set, the method returns at once and keeps whatever rewriting
                // has already been done to line.
                if (App._g69)
                    return;
                int streamStart;
                string streamExpression;
                int closingParen;
                // Handles the Arrays.stream(x) form. The argument x becomes the source expression,
                // and the rewrite starts at the beginning of the matched call.
                if (_g2493._g2499(item, "java.util.Arrays.stream(") || _g2493._g2499(item, "Arrays.stream("))
                {
                    int openingParen = line.IndexOf('(', start);
                    closingParen = _g153.Copyright_LorriVik_g161(line, openingParen);
                    // With no matching ')', nothing further on the line can be parsed safely, so
                    // the whole method returns instead of trying the next occurrence.
                    if (closingParen == -1)
                        return;
                    string arguments = _g153._g159(line, openingParen, closingParen);
                    // Only a single non-empty argument is accepted. Any other form is skipped with
                    // continue, and the search resumes after this hit.
                    if (arguments.Length == 0 || _g2525._g2570(arguments, ',', false).Length != 1)
                        continue;
                    streamExpression = arguments;
                    streamStart = start;
                }
                else if (_g2493._g2499(item, ".range("))
                {
                    int openingParen = line.IndexOf('(', start);
                    closingParen = _g153.Copyright_LorriVik_g161(line, openingParen);
                    if (closingParen == -1)
                        return;
                    string arguments = _g153._g159(line, openingParen, closingParen);
                    if (arguments.Length == 0)
                        continue;
                    string[] args = _g2525._g2570(arguments, ',', false);
                    if (args.Length != 2)
                        continue;
                    // Java's range takes an exclusive end, while Enumerable.Range takes a start
                    // and a count. The second argument is therefore built from both bounds; only
                    // the trimmed start is copied through unchanged.
                    string from = args[0].Trim();
                    string to = args[1].Trim();
                    string toMinusFrom = extraPartExtraction._g1728(from, to, out bool fromAndToNumeric);
                    streamExpression = "System.Linq.Enumerable.Range(" + args[0].Trim() + ", " + toMinusFrom + ")";
                    streamStart = start;
                }
                else
                {
                    // For any other pattern, the variable name read just after start becomes the
                    // source. streamStart is where that name is found, and the first ')' after
                    // start marks the end of the span to replace.
                    closingParen = line.IndexOf(')', start);
                    string objectVariableName = _g2695._g2785(line, start + 1);
                    if (objectVariableName.Length == 0)
                        continue;
                    streamExpression = objectVariableName;
                    streamStart = _g2493._g2504(line, streamExpression, start);
                }

                // A stream conversion only happens when a '.' follows the source. Example:
                // "Arrays.stream(arr).filter(x -> x > 0).count()" has its ')' at 17 and a '.' at
                // 18.
                if (closingParen + 1 < line.Length && _g2525._g2587(line, closingParen + 1) == '.')  // to handle something like: System.out.println(Arrays.stream(arr).reduce(Integer::sum).getAsInt());
                {
                    string method = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(line, closingParen + 2);
                    // The name after the dot must be in the known method set. Otherwise the source
                    // is left untouched.
                    if (method.Length > 0 && _g2012.Contains(method))
                    {
                        int methodNameEnd = _g2493._g2502(line, method, closingParen + 2) + method.Length;
                        // A name not followed by '(' is a field or property access, so no rewrite
                        // is done.
                        if (_g2525._g2587(line, methodNameEnd) == '(') // it's a method
                        {
                            // Replaces the span from streamStart through closingParen, which is 1
                            // + closingParen - streamStart characters, with the source expression.
                            // In the example, 18 characters become "arr", giving "arr.filter(x ->
                            // x > 0).count()".
                            line = _g2525.Copyright_LorriVik_g2566(line, streamStart, 1 + closingParen - streamStart, streamExpression);
                            // The method name is searched for again because the replacement has
                            // moved it. In the example "filter" now starts at 4.
                            int methodIndex = _g2493._g2502(line, method, streamStart + streamExpression.Length);
                            string m = method;

                            // this do while loop will convert a chain of Java stream method calls to C#/VB

                            bool doWhile = true;
                            do
                            {

                                // Most cases swap only the m.Length characters of the name and
                                // keep the argument list. Names not listed here stay as they are,
                                // but the chain walk still goes on past them.
                                switch (m)
                                {
                                    case "allMatch":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "All");
                                        break;
                                    case "anyMatch":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Any");
                                        break;
                                    case "average":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Average");
                                        break;
                                    case "collect":
                                        // collect is only rewritten for a single argument. A
                                        // Collectors call ending in toList() becomes ToList(), and
                                        // a toMap(...) call becomes ToDictionary with the same
                                        // arguments.
                                        int opening = line.IndexOf('(', methodIndex);
                                        int closing = _g153.Copyright_LorriVik_g161(line, opening);
                                        if (closing == -1)
                                            return;
                                        string parameters = _g153._g159(line, opening, closing);
                                        if (parameters.Length > 0 && _g2525._g2570(parameters, ',', false).Length == 1)
                                        {
                                            if (_g2493._g2499(parameters, "toList()"))
                                            {
                                                line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing - methodIndex, "ToList()");
                                                break;
                                            }
                                            else if (_g2493.Copyright_LorriVik_g2496(parameters, ')'))
                                            {
                                                // Finds the '(' that pairs with the final ')' of the
                                                // argument. The text before it is then checked for
                                                // toMap, and the text inside it becomes the
                                                // ToDictionary arguments.
                                                int openingIndex = _g153.Copyright_LorriVik_g166(parameters, parameters.Length - 1);
                                                if (openingIndex > -1 && _g2493._g2499(parameters.Substring(0, openingIndex).TrimEnd(), "toMap"))
                                                {
                                                    string arguments = _g153._g159(parameters, openingIndex, parameters.Length - 1);
                                                    line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing - methodIndex, "ToDictionary(" + arguments + ")");
                                                    break;
                                                }
                                            }
                                        }
                                        // Every other collect form keeps its Java name and
                                        // arguments, and a JavaStreamCollectors note is recorded
                                        // instead.
                                        ConversionNotes._g2213(ConversionIssue.JavaStreamCollectors);
                                        break;
                                    case "concat":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Concat");
                                        break;
                                    case "count":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Count");
                                        break;
                                    case "distinct":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Distinct");
                                        break;
                                    case "filter":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Where");
                                        break;
                                    // findAny and findFirst both map to First. The choice of
                                    // element from a parallel source is not kept apart.
                                    case "findAny":
                                    case "findFirst":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "First");
                                        break;
                                    case "forEach":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "ForEach");
                                        break;
                                    case "limit":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Take");
                                        break;
                                    // The typed map variants all become Select; the element type
                                    // is left to the lambda.
                                    case "map":
                                    case "mapToInt":
                                    case "mapToDouble":
                                    case "mapToLong":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Select");
                                        break;
                                    case "max":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Max");
                                        break;
                                    case "min":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Min");
                                        break;
                                    case "parallel":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "AsParallel");
                                        break;
                                    // reduce(0, Integer::sum) and reduce(0.0, Double::sum)
                                    // collapse the whole call to Sum(). Any other reduce keeps its
                                    // arguments and is renamed Aggregate.
                                    case "reduce":
                                        int opening2 = line.IndexOf('(', methodIndex);
                                        int closing2 = _g153.Copyright_LorriVik_g161(line, opening2);
                                        if (closing2 == -1)
                                            return;
                                        string[] args = _g2525._g2570(_g153._g159(line, opening2, closing2), ',', false);
                                        if(args.Length == 2)
                                        {
                                            string initialValueParameter = args[0].Trim();
                                            // Only a literal zero seed is treated as the identity
                                            // for summing. Another seed would change the result,
                                            // so it goes to Aggregate.
                                            if(initialValueParameter == "0" || initialValueParameter == "0.0")
                                            {
                                                if(_g2493._g2499(args[1].Trim(), "::sum"))
                                                {
                                                    line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing2 - methodIndex, "Sum()");
                                                    break;
                                                }
                                            }
                                        }
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Aggregate");
                                        break;
                                    case "skip":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Skip");
                                        break;
                                    case "sorted":
                                        int opening3 = line.IndexOf('(', methodIndex);
                                        int closing3 = _g153.Copyright_LorriVik_g161(line, opening3);
                                        if (closing3 == -1)
                                            return;
                                        // A sorted() call with no arguments becomes OrderBy(c ->
                                        // c), an identity key. With a comparator argument, only
                                        // the name is changed to OrderBy.
                                        if (_g153._g159(line, opening3, closing3).Length == 0)
                                        {
                                            line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing3 - methodIndex, "OrderBy(c -> c)");
                                            break;
                                        }
                                        else
                                        {
                                            line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "OrderBy");
                                            break;
                                        }
                                    case "sum":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Sum");
                                        break;
                                    case "toArray":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "ToArray");
                                        break;
                                }

                                // The next '(' after methodIndex belongs to the call just
                                // rewritten. Its matching ')' marks where the next link in the
                                // chain could start.
                                int nextOpeningParen = line.IndexOf('(', methodIndex);
                                int nextClosingParen = _g153.Copyright_LorriVik_g161(line, nextOpeningParen);
                                if (nextClosingParen == -1)
                                    return;
                                // The walk goes on only when a '.' follows that ')'. In the
                                // example, after Where(...) the '.' leads on to "count".
                                if (nextClosingParen + 1 < line.Length && _g2525._g2587(line, nextClosingParen + 1) == '.')
                                {
                                    m = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(line, nextClosingParen + 2);
                                    // An empty name ends the walk after this pass.
                                    if (m.Length == 0)
                                        doWhile = false;
                                    methodIndex = _g2493._g2502(line, m, nextClosingParen + 2);
                                    int methodEnd = methodIndex + m.Length;
                                    // The next name must be followed by '(' to count as a chained
                                    // call. A name at the end of the line, or a property, stops
                                    // the walk.
                                    if (methodEnd == line.Length || _g2525._g2587(line, methodEnd) != '(')
                                        doWhile = false;
                                }
                                else
                                {
                                    doWhile = false;
                                }

                                // The flag is checked again after each link, so a long chain can
                                // be cut short between rewrites.
                                if (App._g69)
                                    return;

                            } while (doWhile);

                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Inserts size plus a space right after the first access modifier found. The checks run from
    /// first to last, and only one insertion is made.
    /// </summary>
    public static void InsertAfterAccessModifier(ref string line, string size)
    {
        // The App._g13 branch uses the _g415 keyword constants. The combined _g452 + _g442 form is
        // tested before each half alone, so size goes after the whole pair.
        if (App._g13)
        {
            if (_g2525._g2572(line, _g415._g453, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g453, _g415._g453 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415.Copyright_LorriVik_g451, 0, true) > -1)
                line = _g2525._g2568(line, _g415.Copyright_LorriVik_g451, _g415.Copyright_LorriVik_g451 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415._g452 + " " + _g415._g442, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g452 + " " + _g415._g442, _g415._g452 + " " + _g415._g442 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415._g452, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g452, _g415._g452 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415._g442, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g442, _g415._g442 + " " + size, false, true);
        }
        else if (App._g15)
        {
            // "Protected Friend" is tested before "Protected" and "Friend". This keeps size from
            // being placed between the two words of the combined modifier.
            if (_g2525._g2572(line, "Public", 0, true) > -1)
                line = _g2525._g2568(line, "Public", "Public " + size, false, true);
            else if (_g2525._g2572(line, "Private", 0, true) > -1)
                line = _g2525._g2568(line, "Private", "Private " + size, false, true);
            else if (_g2525._g2572(line, "Protected Friend", 0, true) > -1)
                line = _g2525._g2568(line, "Protected Friend", "Protected Friend " + size, false, true);
            else if (_g2525._g2572(line, "Protected", 0, true) > -1)
                line = _g2525._g2568(line, "Protected", "Protected " + size, false, true);
            else if (_g2525._g2572(line, "Friend", 0, true) > -1)
                line = _g2525._g2568(line, "Friend", "Friend " + size, false, true);
        }
    }

    /// <summary>
    /// Turns a line ending in ')' into a lambda header when parameters can be found for the lines
    /// from startLineIndex to lineIndex. converted reports whether anything was done.
    /// </summary>
    public static void ConvertLambdaDeclaration(ref string line, List<string> lines, int startLineIndex, int lineIndex, out bool converted)
    {
        converted = false;

        if (_g2493.Copyright_LorriVik_g2496(line, ')') && _g1687._g1705(lines, startLineIndex, lineIndex, out string lambdaParams))
        {
            // Drops the final ')' and appends the parameter list and an arrow. For example, "run("
            // + "x" + ") ->" follows from "run()" when the parameters are "x".
            line = line.Substring(0, line.Length - 1);
            line = line + "(" + lambdaParams + ") ->";

            // The index of the following line is looked up; -1 means there is none, and the final
            // else branch is taken.
            int nextLineIndex = _g2695._g2748(lines, lineIndex + 1);

            // These branches edit the list entry at lineIndex rather than the line parameter, and
            // the merged next line is set to "ignore".
            if (nextLineIndex > -1 && _g2525._g2549(lines[nextLineIndex], 0, ')', true))
            {
                // A next line that starts with ')' closes the call. A ')' is added and the trimmed
                // next line is appended, so its own ')' also ends up on this line.
                lines[lineIndex] = lines[lineIndex].TrimEnd() + ')'; // move the ')'
                lines[lineIndex] += lines[nextLineIndex].Trim();
                lines[nextLineIndex] = "ignore";
            }
            else if (nextLineIndex > -1 && _g2525._g2549(lines[nextLineIndex], 0, '.', true) && _g2525._g2549(line, 0, _g2082._g2119 + " ", true, true, true))
            {
                // A next line starting with '.' is joined only when this line begins with the
                // _g2119 keyword. The call closes and the chained call follows on the same line.
                lines[lineIndex] = lines[lineIndex].TrimEnd() + ')' + lines[nextLineIndex].Trim(); // move the ')' and the next line onto the first line
                lines[nextLineIndex] = "ignore"; // the next line is now part of the first line
            }
            else
            {
                // Otherwise the call is closed on this line itself: any trailing ';' is removed
                // and ");" is added, so "foo;" becomes "foo);".
                lines[lineIndex] = lines[lineIndex].TrimEnd().TrimEnd(';') + ");";
            }
            // converted is set only after the header has been built and one of the three closing
            // forms applied.
            converted = true;
        }
    }
}
