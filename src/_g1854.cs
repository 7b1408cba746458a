/*
 * Rewrites Java library calls, constructors and constants inside a source string into .NET forms,
 * with each method taking the code by ref and assigning back an edited copy. Most rewrites use one
 * loop: find a pattern from position + 1, pair the opening parenthesis with its closing index
 * through _g153, read the argument text, split it on top-level commas, and splice a replacement
 * over the matched span. Later searches therefore run on text that earlier steps have already
 * changed. App._g13 selects C#-style output and App._g15 selects VB-style output, as the Nullable
 * and cast forms show. Setting App._g69 makes the loops return early.
 */
using System.Collections.Generic;
internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Renames Java members listed as keys of the first dictionary to their mapped values. It has a
    /// signature mode, which checks only the parameter list after the first '(', and a body mode,
    /// which checks every call site. In both modes, "equals" is renamed only when it has exactly
    /// one argument, and every other key only when it has none. For example, "x.equals(y)"
    /// qualifies, while "equals(a, b)" and "size(n)" are skipped.
    /// </summary>
    public static void Copyright_LorriVik_g1931(ref string code, bool isSignature)
    {
        // Each key is checked separately, so a signature can be tested against several keys before
        // one of them applies.
        foreach (string e in Copyright_LorriVik_g1926.Keys) {
            if (isSignature) {
                // && binds tighter than ||, so this block runs only when the active output flag's
                // modifier word is missing: "Shared" under _g15, "static" under _g13.
                if (App._g15 && _g2525._g2572(code, "Shared", 0, true) == -1 || App._g13 && _g2525._g2572(code, "static", 0, true) == -1) { // C# or Java, if it's a VB.NET field inserted into C#, it's not an error, so don't bother updating
                    // Every key examines the same signature, so a missing '(' ends the whole key
                    // loop rather than skipping one key.
                    int i = code.IndexOf('(');
                    if (i == -1) {
                        break;
                    }
                    // s holds the parameter text after the first '(', and it is empty for a
                    // parameterless signature.
                    string s = _g153._g159(code, i);
                    if (e == "equals") {
                        if (s.Length == 0) {
                            continue;
                        }
                        // A one-parameter signature splits into a single element, so any other
                        // count skips to the next key.
                        if (_g2525._g2570(s, ',', false).Length != 1) { // 2 parameters is Arrays.equals() or java.util.Objects.equals()
                            continue;
                        }
                    } else if (s.Length != 0) {
                        continue;
                    }
                    // Both the "(" form and the "<" form are rewritten, so a generic call such as
                    // "indexOf<T>(" gets the same rename as a plain call.
                    code = _g2525._g2568(code, e + "(", Copyright_LorriVik_g1926[e] + "(", false, true); // do methods first to convert .equalsIgnoreCase()
                    code = _g2525._g2568(code, e + "<", Copyright_LorriVik_g1926[e] + "<", false, true); // appears in C# casts, for example, ((java.util.ArrayList<String>)value).indexOf(key)
                }
            }
            else {
                int position = -1;
                // The search restarts at position + 1, so each occurrence is visited once. After a
                // rename, position still points at the start of the new, shorter or longer name.
                while ((position = _g2525.Copyright_LorriVik_g2571(code, e + "(", position + 1, false, true)) > -1) {
                    int x = code.IndexOf('(', position);
                    // y is the closing index paired with x. With no pair, the text is unbalanced
                    // and this key's scan stops.
                    int y = _g153.Copyright_LorriVik_g161(code, x);
                    if (y == -1) {
                        break;
                    }

                    string arguments = _g153._g159(code, x, y);
                    // Empty argument text counts as zero arguments, because splitting an empty
                    // string would otherwise report one element. For example, "()" gives 0 and
                    // "(a, b)" gives 2.
                    int argumentCount = arguments.Length == 0 ? 0 : _g2525._g2570(arguments, ',', false).Length;
                    if (e == "equals") {
                        if (argumentCount != 1) { // 2 parameters is Arrays.equals() or java.util.Objects.equals()
                            continue;
                        }
                    }
                    else if (arguments.Length != 0) {
                        continue;
                    }

                    // When _g1656._g1664 holds at this position, the decision rests on the
                    // qualifier text before the name: the name is renamed unless
                    // SymbolTable._g3689._g2622 accepts that qualifier.
                    if (Copyright_LorriVik_g1656._g1664(code, position)) {
                        string qualifier = _g2695._g2785(code, position);
                        if (!SymbolTable._g3689._g2622(qualifier)) {
                            code = _g2525.Copyright_LorriVik_g2566(code, position, e.Length, Copyright_LorriVik_g1926[e]);
                        }
                    }
                    else {
                        // The other branch looks up the full call text, from the name through its
                        // closing parenthesis, in SymbolTable._g3689. An unknown call is renamed.
                        // A known method is renamed only when its _g324 flag is false.
                        string call = code.Substring(position, 1 + y - position);
                        _g3725 method = SymbolTable._g3689._g2690(call);
                        if (method != null) {
                            if (!method._g324) { // InsertedDotNetMethodHeader
                                code = _g2525.Copyright_LorriVik_g2566(code, position, e.Length, Copyright_LorriVik_g1926[e]);
                            }
                        }
                        else {
                            code = _g2525.Copyright_LorriVik_g2566(code, position, e.Length, Copyright_LorriVik_g1926[e]);
                        }
                    }
                }
            }
        }
        // The second rename table runs only on bodies, because it needs a receiver expression
        // before the dot.
        if (!isSignature) {
            foreach (string member in _g1927.Keys) {
                int position = -1;
                // memberStart skips the dot, so the splice replaces only the member name and keeps
                // the receiver and dot unchanged.
                while ((position = _g2525.Copyright_LorriVik_g2571(code, "." + member, position + 1, false, true)) > -1) {
                    if (App._g69) { // user canceled
                        return;
                    }
                    int memberStart = position + 1;
                    string qualifier = _g2695._g2785(code, memberStart);
                    // A member with no qualifier text before it is never renamed by this pass.
                    if (qualifier.Length > 0) {
                        string typeName;
                        string genericPart;
                        string arrayPart;
                        // When the qualifier parses as a type name, array types are skipped. A
                        // non-generic type qualifies if it maps to PrimitiveType.String, or if it
                        // is ArrayList with "indexOf". A generic type qualifies only for "indexOf"
                        // on ArrayList or System.Collections.ObjectModel.Collection.
                        if (Copyright_LorriVik_g2951._g2638(qualifier, out typeName, out genericPart, out arrayPart, false, false)) {
                            if (arrayPart.Length == 0) {
                                if (genericPart.Length == 0) {
                                    if (Copyright_LorriVik_g2951._g3022(typeName) == PrimitiveType.String || (member == "indexOf" && typeName == "ArrayList")) { // or List
                                        code = _g2525.Copyright_LorriVik_g2566(code, memberStart, member.Length, _g1927[member]);
                                    }
                                }
                                else if (member == "indexOf" && (typeName == "ArrayList" || typeName == "System.Collections.ObjectModel.Collection")) {
                                    code = _g2525.Copyright_LorriVik_g2566(code, memberStart, member.Length, _g1927[member]);
                                }
                            }
                        }
                        else if (!SymbolTable._g3689._g2622(qualifier)) {
                            code = _g2525.Copyright_LorriVik_g2566(code, memberStart, member.Length, _g1927[member]);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Converts BigInteger constructors, Java numeric wrapper constructors and the primitive-name
    /// constructors listed in _g1932, in that order. An empty constructor argument list in the
    /// first two loops returns from the whole method, so the passes after it do not run.
    /// </summary>
    public static void _g1934(ref string code)
    {
        // Removes the java.math qualifier first so the search below only has to match the short
        // form.
        code = _g2525._g2568(code, _g2082._g2119 + " java.math.BigInteger", _g2082._g2119 + " BigInteger", true, true);
        int position = -1;
        while ((position = _g2525._g2572(code, _g2082._g2119 + " BigInteger(", position + 1, true)) > -1) {
            if (App._g69) {
                return;
            }
            int openParen = code.IndexOf('(', position);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            if (closeParen == -1) {
                return;
            }
            string arguments = _g153._g159(code, openParen, closeParen);
            // This return ends the whole method, not just the current occurrence.
            if (arguments.Length == 0) {
                return;
            }
            string[] parts = _g2525._g2570(arguments, ',', false);
            // Only a first argument accepted by _g2525._g2554 is converted. Length > 2 requires
            // content beyond two delimiting characters, and literal[1] is read as the first
            // content character.
            if (_g2525._g2554(parts[0].Trim())) {
                string literal = parts[0].Trim();
                if (literal.Length > 2) {
                    // A single argument uses the default parse. The radix forms handle only 10 and
                    // 16, and any other radix leaves the call unchanged.
                    if (parts.Length == 1) {
                        code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, "System.Numerics.BigInteger.Parse(" + literal + ")");
                    }
                    else if (parts.Length == 2) {
                        if (parts[1].Trim() == "10") {
                            code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, "System.Numerics.BigInteger.Parse(" + literal + ", System.Globalization.NumberStyles.Integer)");
                        }
                        else if (parts[1].Trim() == "16") {
                            // With NumberStyles.HexNumber, BigInteger.Parse treats a leading digit
                            // of 8 or above as a sign bit, so "ff" parses to -1. Prefixing "0"
                            // yields "0ff", which parses to 255. A literal already starting with
                            // '0', or one whose first content character is not a letter or digit,
                            // is left as is.
                            if (char.IsLetterOrDigit(literal[1])
                                && literal[1] != '0') {
                                literal = "\"0" + literal.Substring(1);
                            }
                            code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, "System.Numerics.BigInteger.Parse(" + literal + ", System.Globalization.NumberStyles.HexNumber)");
                        }
                    }
                }
            }
        }
        // Each wrapper name loses its java.lang qualifier before its constructors are searched.
        foreach (string wrapper in _g1933) {
            code = _g2525._g2568(code, _g2082._g2119 + " java.lang." + wrapper, _g2082._g2119 + " " + wrapper, true, true);
            int wrapperPos = -1;
            while ((wrapperPos = _g2525._g2572(code, _g2082._g2119 + " " + wrapper + "(", wrapperPos + 1, true)) > -1) {
                if (App._g69) {
                    return;
                }
                int wrapperOpen = code.IndexOf('(', wrapperPos);
                int wrapperClose = _g153.Copyright_LorriVik_g161(code, wrapperOpen);
                if (wrapperClose == -1) {
                    return;
                }
                string wrapperArgs = _g153._g159(code, wrapperOpen, wrapperClose);
                if (wrapperArgs.Length == 0) {
                    return;
                }
                // Only single-argument constructors that pass _g2951._g2999 are rewritten.
                if (_g2525._g2570(wrapperArgs, ',', false).Length == 1 && Copyright_LorriVik_g2951._g2999(wrapperArgs)) {
                    string conversion;
                    switch (wrapper) {
                        // Java byte is signed, so Byte maps to the signed ToSByte rather than
                        // ToByte. Names not listed here hit default and are left as they are.
                        case "Byte":
                            conversion = "System.Convert.ToSByte";
                            break;
                        case "Short":
                            conversion = "System.Convert.ToInt16";
                            break;
                        case "Integer":
                            conversion = "System.Convert.ToInt32";
                            break;
                        case "Long":
                            conversion = "System.Convert.ToInt64";
                            break;
                        case "Double":
                            conversion = "System.Convert.ToDouble";
                            break;
                        case "Float":
                            conversion = "System.Convert.ToSingle";
                            break;
                        default:
                            continue;
                    }
                    // Only the text from the match start up to the '(' is replaced, so "(s)" stays
                    // as the argument. For example, "X Integer(s)" becomes
                    // "System.Convert.ToInt32(s)".
                    code = _g2525.Copyright_LorriVik_g2566(code, wrapperPos, wrapperOpen - wrapperPos, conversion);
                }
            }
        }
        foreach (string primitive in _g1932) {
            int primitivePos = -1;
            // Each match is rewritten to a Nullable type with the original parentheses and
            // arguments kept. When neither output flag is set, nothing changes and the search
            // moves on.
            while ((primitivePos = _g2525._g2572(code, _g2082._g2119 + " " + primitive + "(", primitivePos + 1, true)) > -1) {
                if (App._g69) {
                    return;
                }
                if (App._g13) {
                    // The replaced length equals the prefix, one space and the primitive name, so
                    // the "(" that ends the search pattern survives.
                    code = _g2525.Copyright_LorriVik_g2566(code, primitivePos, _g2082._g2119.Length + 1 + primitive.Length, _g2082._g2119 + " System.Nullable<" + extraPartExtraction._g1772(primitive) + ">");
                }
                else if (App._g15) {
                    code = _g2525.Copyright_LorriVik_g2566(code, primitivePos, _g2082._g2119.Length + 1 + primitive.Length, _g2082._g2119 + " System.Nullable(Of " + extraPartExtraction._g1772(primitive) + ")");
                }
            }
        }
    }
    /// <summary>
    /// Converts Java String constructors: no arguments become an empty string literal, byte arrays
    /// go to a helper class, and a single String or StringBuilder argument is unwrapped.
    /// </summary>
    public static void _g1935(ref string code)
    {
        code = _g2525._g2568(code, _g2082._g2119 + " java.lang.String", _g2082._g2119 + " String", true, true);
        int position = -1;
        while ((position = _g2525._g2572(code, _g2082._g2119 + " String(", position + 1, true)) > -1) {
            if (App._g69) {
                return;
            }
            int openParen = code.IndexOf('(', position);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            if (closeParen == -1) {
                return;
            }
            string arguments = _g153._g159(code, openParen, closeParen);
            if (arguments.Length == 0) {
                // An empty call is left unchanged only when _g15 is set and the next character is
                // '{'. The existing comment treats that form as an anonymous class body.
                if (!App._g15 || closeParen + 1 >= code.Length || _g2525._g2587(code, closeParen + 1) != '{') { // otherwise it's an anonymous inner class
                    code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, "\"\"");
                }
            }
            else {
                string[] parts = _g2525._g2570(arguments, ',', false);
                string typeName;
                string genericPart;
                string arrayPart;
                // Generic first arguments are never handled, and neither is a first argument that
                // fails to parse as a type name.
                if (Copyright_LorriVik_g2951._g2638(parts[0].Trim(), out typeName, out genericPart, out arrayPart, false, false) && genericPart.Length <= 0) {
                    if (arrayPart.Length > 0) { // an array
                        PrimitiveType elementType = Copyright_LorriVik_g2951._g3022(typeName);
                        // Byte or SByte arrays with one to four arguments are forwarded to
                        // NewString, and each argument is trimmed before it is joined back.
                        if ((elementType == PrimitiveType.Byte || elementType == PrimitiveType.SByte) && parts.Length >= 0 && parts.Length <= 4) {
                            // Registers the StringHelper class so that the NewString calls written
                            // below have a definition to refer to.
                            _g3617._g3625(HelperClass.StringHelper);
                            if (parts.Length == 1) {
                                code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, JavaToVBHelperClasses.StringHelperClassName + ".NewString(" + parts[0].Trim() + ")");
                            }
                            else if (parts.Length == 2) {
                                code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, JavaToVBHelperClasses.StringHelperClassName + ".NewString(" + parts[0].Trim() + ", " + parts[1].Trim() + ")");
                            }
                            else if (parts.Length == 3) {
                                code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, JavaToVBHelperClasses.StringHelperClassName + ".NewString(" + parts[0].Trim() + ", " + parts[1].Trim() + ", " + parts[2].Trim() + ")");
                            }
                            else if (parts.Length == 4) {
                                code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, JavaToVBHelperClasses.StringHelperClassName + ".NewString(" + parts[0].Trim() + ", " + parts[1].Trim() + ", " + parts[2].Trim() + ", " + parts[3].Trim() + ")");
                            }
                        }
                    }
                    else if (parts.Length == 1) {
                        // A single non-array String argument replaces the whole constructor with
                        // the argument text itself. A StringBuilder argument gets ".ToString()"
                        // appended. Other single arguments are left unchanged.
                        if (Copyright_LorriVik_g2951._g3022(typeName) == PrimitiveType.String) {
                            code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, arguments);
                        }
                        else if (typeName == "System.Text.StringBuilder") {
                            code = _g2525.Copyright_LorriVik_g2566(code, position, 1 + closeParen - position, arguments + ".ToString()");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handles clone, Scanner console reads, Object monitor methods, seeded Random, and iterators,
    /// then hands the code to _g1687._g1703.
    /// </summary>
    public static void _g1937(ref string code)
    {
        // clone is renamed only when "clone" occurs in the code and SymbolTable._g3689._g2658 does
        // not report it.
        if (_g2493._g2502(code, "clone") > -1 && !SymbolTable._g3689._g2658("clone")) {
            code = _g2525._g2568(code, "clone()", "MemberwiseClone()", true, true);
            if (App._g15) {
                code = _g2525._g2568(code, "Me.clone()", "Me.MemberwiseClone()", true, true);
            }
            else {
                code = _g2525._g2568(code, "this.clone()", "this.MemberwiseClone()", true, true); // C#
            }
        }

        // Both the bare and the parenthesized Scanner forms, qualified and unqualified, collapse
        // into the same Console call.
        code = _g2525._g2568(code, _g2082._g2119 + " java.util.Scanner(System.in).nextLine()", "System.Console.ReadLine()", true, true);
        code = _g2525._g2568(code, "(" + _g2082._g2119 + " java.util.Scanner(System.in)).nextLine()", "System.Console.ReadLine()", true, true);

        code = _g2525._g2568(code, _g2082._g2119 + " Scanner(System.in).nextLine()", "System.Console.ReadLine()", true, true);
        code = _g2525._g2568(code, "(" + _g2082._g2119 + " Scanner(System.in)).nextLine()", "System.Console.ReadLine()", true, true);

        foreach (string method in Copyright_LorriVik_g1936) {
            int position = -1;
            while ((position = _g2525.Copyright_LorriVik_g2571(code, method + "(", position + 1, false, true)) > -1) {
                if (App._g69) { // user canceled
                    return;
                }
                string target;
                int replaceStart;
                // A call for which _g1656._g1664 holds takes its receiver from the operand ending
                // just before the dot. Otherwise _g2082 supplies a target, which is also inserted
                // before the name. Either way, replaceStart marks where the Monitor call will
                // begin.
                if (Copyright_LorriVik_g1656._g1664(code, position)) {
                    target = _g2695._g2760(code, position - 1, OperandOptions.None);
                    replaceStart = _g2493._g2504(code, target, position - 1);
                }
                else {
                    target = _g2082.Copyright_LorriVik_g2121;
                    code = code.Insert(position, _g2082.Copyright_LorriVik_g2121 + ".");
                    replaceStart = position;
                }
                int openParen = code.IndexOf('(', position);
                int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
                if (closeParen == -1) {
                    return;
                }
                string arguments = _g153._g159(code, openParen, closeParen);
                // With no arguments, wait, notify and notifyAll map to Monitor.Wait, Pulse and
                // PulseAll on the target. Other names from the list are left unrewritten.
                if (arguments.Length == 0) {
                    if (method == "wait") {
                        code = _g2525.Copyright_LorriVik_g2566(code, replaceStart, 1 + closeParen - replaceStart, "System.Threading.Monitor.Wait(" + target + ")");
                    }
                    else if (method == "notify") {
                        code = _g2525.Copyright_LorriVik_g2566(code, replaceStart, 1 + closeParen - replaceStart, "System.Threading.Monitor.Pulse(" + target + ")");
                    }
                    else if (method == "notifyAll") {
                        code = _g2525.Copyright_LorriVik_g2566(code, replaceStart, 1 + closeParen - replaceStart, "System.Threading.Monitor.PulseAll(" + target + ")");
                    }
                }
                else if (method == "wait") {
                    string[] parts = _g2525._g2570(arguments, ',', false);
                    if (parts.Length == 1) {
                        code = _g2525.Copyright_LorriVik_g2566(code, replaceStart, 1 + closeParen - replaceStart, "System.Threading.Monitor.Wait(" + target + ", System.TimeSpan.FromMilliseconds(" + parts[0].Trim() + "))");
                    }
                    else if (parts.Length == 2) {
                        string millis;
                        // Operands for which _g2695._g2770 holds are parenthesized, so the added
                        // "+" and "/" cannot regroup an expression such as "a + b".
                        if (_g2695._g2770(parts[0].Trim())) {
                            millis = "(" + parts[0].Trim() + ")";
                        }
                        else {
                            millis = parts[0].Trim();
                        }
                        string nanos;
                        if (_g2695._g2770(parts[1].Trim())) {
                            nanos = "(" + parts[1].Trim() + ")";
                        }
                        else {
                            nanos = parts[1].Trim();
                        }
                        code = _g2525.Copyright_LorriVik_g2566(code, replaceStart, 1 + closeParen - replaceStart, "System.Threading.Monitor.Wait(" + target + ", System.TimeSpan.FromMilliseconds(" + millis + " + " + nanos + " / 1000d))");
                    }
                }
            }
        }

        // Random
        int randomPos = -1;
        while ((randomPos = _g2525._g2572(code, _g2082._g2119 + " Random(", randomPos + 1, true)) > -1) {
            if (App._g69) {
                return;
            }
            int randomOpen = code.IndexOf('(', randomPos);
            int randomClose = _g153.Copyright_LorriVik_g161(code, randomOpen);
            if (randomClose > -1) {
                string seed = _g153._g159(code, randomOpen, randomClose);
                // Only a non-empty seed whose type resolves to PrimitiveType.Long is wrapped. The
                // parentheses and anything outside them stay as they are.
                if (seed.Length > 0 && Copyright_LorriVik_g2951.Copyright_LorriVik_g3031(seed) == PrimitiveType.Long) {
                    // Random takes an int in .NET, so cast it, the cast isn't required functionally, but is a notification that it may be to blame for an overflow error
                    if (App._g13) {
                        code = _g2525.Copyright_LorriVik_g2566(code, randomOpen + 1, randomClose - randomOpen - 1, "(int)" + seed);
                    }
                    else {
                        code = _g2525.Copyright_LorriVik_g2566(code, randomOpen + 1, randomClose - randomOpen - 1, "CInt(" + seed + ")");
                    }
                }
            }
        }

        // Every ".iterator()" is replaced. A ".listIterator()" is replaced only when one is found,
        // and that case also records a conversion note.
        code = _g2525._g2567(code, ".iterator()", ".GetEnumerator()", true, false, true); // because of something_else.iterator()
        if (_g2525.Copyright_LorriVik_g2571(code, ".listIterator()", 0, false, true) > -1) {
            code = _g2525._g2567(code, ".listIterator()", ".GetEnumerator()", true, false, true);
            ConversionNotes._g2213(ConversionIssue.EnumeratorsInDotNetDontAllowAlteringCollection);
        }

        _g1687._g1703(ref code);
    }
    /// <summary>
    /// Tries the list-method conversions in a fixed order and stops at the first one that reports
    /// success. A two-argument add becomes Insert before the other conversions run, and the "get"
    /// conversion runs only when nothing earlier returned true.
    /// </summary>
    public static void _g1938(ref string code, string memberName, string qualifier, int startIndex, int callIndex)
    {
        if (MethodCallConverter.Copyright_LorriVik_g2251(ref code, callIndex, "add", "Insert", 2)) {
            return;
        }

        // startIndex and callIndex are passed by ref, so the later conversions see any positions
        // these calls moved.
        if (_g2002(ref code, memberName, qualifier, ref startIndex, ref callIndex)) {
            return;
        }

        if (_g2003(ref code, memberName, ref startIndex, ref callIndex)) {
            return;
        }

        // set and get
        if (MethodCallConverter._g2265(ref code, memberName, "set")) {
            return;
        }

        MethodCallConverter._g2263(ref code, memberName, startIndex, "get");
    }
    /// <summary>
    /// Maps a Java interface name, short or fully qualified, to itself plus the interfaces this
    /// table treats as its parents. For example, "List" gives List, Collection and Iterable.
    /// Comparison is exact and case-sensitive, and any other name yields an empty list.
    /// </summary>
    public static List<KnownJavaInterface> _g1939(string typeName)
    {
        List<KnownJavaInterface> kinds = new List<KnownJavaInterface>();
        if (typeName == "Map" || typeName == "java.util.Map") {
            kinds.Add(KnownJavaInterface.Map);
            kinds.Add(KnownJavaInterface.Collection);
            kinds.Add(KnownJavaInterface.Iterable);
        }
        else if (typeName == "List" || typeName == "java.util.List") {
            kinds.Add(KnownJavaInterface.List);
            kinds.Add(KnownJavaInterface.Collection);
            kinds.Add(KnownJavaInterface.Iterable);
        }
        else if (typeName == "Collection" || typeName == "java.util.Collection") {
            kinds.Add(KnownJavaInterface.Collection);
            kinds.Add(KnownJavaInterface.Iterable);
        }
        else if (typeName == "Iterable" || typeName == "java.lang.Iterable") {
            kinds.Add(KnownJavaInterface.Iterable);
        }
        else if (typeName == "Comparator" || typeName == "java.util.Comparator") {
            kinds.Add(KnownJavaInterface.Comparator);
        }
        else if (typeName == "Comparable" || typeName == "java.lang.Comparable") {
            kinds.Add(KnownJavaInterface.Comparable);
        }
        else if (typeName == "Closeable" || typeName == "java.io.Closeable") {
            kinds.Add(KnownJavaInterface.Closeable);
        }

        return kinds;
    }

    /// <summary>
    /// Rewrites only when index is inside the code and ".close()" matches there. Only ".close" is
    /// replaced, so the "()" stays.
    /// </summary>
    public static void _g1940(ref string code, int index)
    {
        if (index < code.Length && _g2525._g2549(code, index, ".close()", false, true, true)) {
            code = _g2525.Copyright_LorriVik_g2566(code, index, ".close".Length, ".Dispose");
        }
    }
    /// <summary>
    /// The trailing number here is 2 and the one in the next method is 1, matching the argument
    /// counts of compare and compareTo.
    /// </summary>
    public static void Copyright_LorriVik_g1941(ref string code, int startIndex, int callIndex)
    {
        MethodCallConverter.Copyright_LorriVik_g2251(ref code, callIndex, "compare", "Compare", 2);
    }
    public static void _g1942(ref string code, int startIndex, int callIndex)
    {
        MethodCallConverter.Copyright_LorriVik_g2251(ref code, callIndex, "compareTo", "CompareTo", 1);
    }
    /// <summary>
    /// Records conversion notes for iterator calls at index without changing the code. The hasNext,
    /// next and enumeration forms record IteratorContext and return, and ".remove()" records
    /// IteratorRemove.
    /// </summary>
    public static void _g1943(ref string code, int index)
    {
        if (index < code.Length) {
            // The "@next" form is checked only under _g15.
            if (_g2525._g2549(code, index, ".hasNext()", false, true, true) || _g2525._g2549(code, index, ".next()", false, true, true) || (App._g15 && _g2525._g2549(code, index, ".@next()", false, true, true)) || _g2525._g2549(code, index, ".hasMoreElements()", false, true, true) || _g2525._g2549(code, index, ".nextElement()", false, true, true)) {
                ConversionNotes._g2213(ConversionIssue.IteratorContext);
                return;
            }
            else if (_g2525._g2549(code, index, ".remove()", false, true, true)) {
                ConversionNotes._g2213(ConversionIssue.IteratorRemove);
            }
        }
    }
    /// <summary>
    /// Maps Character methods and category constants to char and UnicodeCategory members. When
    /// options._g899 is set, the work runs even without "Character." in the code, and unqualified
    /// names are first given a "Character." prefix so the qualified rewrites below catch them.
    /// </summary>
    private static void _g1945(ref string code, MathSymbols options)
    {
        if (_g2525._g2572(code, "Character.", 0, true) > -1 || options._g899) { // if C#->VB, need to convert it regardless because 'Character' won't be in source code
            if (options._g899) {
                code = _g2525._g2568(code, "getNumericValue", "(int)char.GetNumericValue", true, true);
                code = _g2525._g2568(code, "getType", "char.GetUnicodeCategory", true, true);
            }

            code = _g2525._g2568(code, "Character.getNumericValue", "(int)char.GetNumericValue", true, true);
            code = _g2525._g2568(code, "Character.getType", "char.GetUnicodeCategory", true, true);

            // Category constants are replaced only where the prefixed form actually occurs.
            foreach (string category in _g1944.Keys) {
                if (options._g899) {
                    code = _g2525._g2568(code, category, "Character." + category, true, true);
                }

                if (_g2525._g2572(code, "Character." + category, 0, true) > -1) {
                    code = _g2525._g2568(code, "Character." + category, "System.Globalization.UnicodeCategory." + _g1944[category], true, true);
                }
            }

            // The char methods keep their mapped name but take a "char." receiver under _g13 and
            // "Char." under _g15.
            foreach (string charMethod in _g1878.Keys) {
                if (options._g899) {
                    code = _g2525._g2568(code, charMethod, "Character." + charMethod, true, true);
                }

                if (App._g13) {
                    code = _g2525._g2568(code, "Character." + charMethod, "char." + _g1878[charMethod], true, true);
                }
                else if (App._g15) {
                    code = _g2525._g2568(code, "Character." + charMethod, "Char." + _g1878[charMethod], true, true);
                }
            }
        }
    }

    /// <summary>
    /// Maps java.io.File separator constants, Paths and Files calls to System.IO. Shortened names
    /// are produced first so the later loops need only one pattern.
    /// </summary>
    private static void Copyright_LorriVik_g1946(ref string code)
    {
        if (_g2493._g2502(code, "File.separatorChar") > -1) {
            code = _g2525._g2568(code, "java.io.File.separatorChar", "System.IO.Path.DirectorySeparatorChar", true, true);
            code = _g2525._g2568(code, "File.separatorChar", "System.IO.Path.DirectorySeparatorChar", true, true);
        }

        if (_g2493._g2502(code, "File.pathSeparatorChar") > -1) {
            code = _g2525._g2568(code, "java.io.File.pathSeparatorChar", "System.IO.Path.PathSeparator", true, true);
            code = _g2525._g2568(code, "File.pathSeparatorChar", "System.IO.Path.PathSeparator", true, true);
        }

        code = _g2525._g2568(code, "java.nio.file.Paths.get", "Paths.get", true, true);

        // The exact empty-path form becomes CurrentDirectory before the resolve loop runs, so the
        // loop handles only the "resolve" form.
        code = _g2525._g2568(code, "Paths.get(\"\").toAbsolutePath().toString()", "System.Environment.CurrentDirectory", true, true);

        int position = -1;
        while ((position = _g2525.Copyright_LorriVik_g2571(code, ".resolve(", position + 1, false, true)) > -1) {
            if (App._g69) { // user canceled
                return;
            }

            int openParen = code.IndexOf('(', position);
            int closeParen = _g153.Copyright_LorriVik_g161(code, openParen);
            // A resolve call is rewritten only when ".toString()" follows its closing parenthesis
            // and it has exactly one argument.
            if (closeParen > -1 && _g2525._g2549(code, closeParen + 1, ".toString()", false, true, true)) {
                string argument = _g153._g159(code, openParen, closeParen);
                if (argument.Length > 0 && _g2525._g2570(argument, ',', false).Length == 1) { // 1 parameter (the seconds is a vararg)
                    // ".toString()" is 11 characters starting at closeParen + 1, so end =
                    // closeParen + 12 is the index just past its ")". end - start is the span
                    // length to replace.
                    int end = closeParen + ".toString()".Length + 1;
                    if (_g2525._g2550(code, position - 1, "Paths.get(\"\").toAbsolutePath()", false, true, true)) {
                        int pathStart = _g2493._g2504(code, "Paths.get", position);
                        code = _g2525.Copyright_LorriVik_g2566(code, pathStart, end - pathStart, "System.IO.Path.Combine(Environment.CurrentDirectory, " + argument + ")");
                    }
                    else if (_g2525._g2589(code, position - 1) == ')') {
                        int innerClose = code.LastIndexOf(')', position - 1);
                        int innerOpen = _g153.Copyright_LorriVik_g166(code, innerClose);
                        if (innerOpen > -1 && _g2525._g2550(code, innerOpen - 1, "Paths.get", false, true, true)) {
                            string baseArgument = _g153._g159(code, innerOpen, innerClose);
                            if (baseArgument.Length > 0 && _g2525._g2570(baseArgument, ',', false).Length == 1) { // 1 parameter (the seconds is a vararg)
                                int pathsStart = _g2493._g2504(code, "Paths.get", innerOpen);
                                code = _g2525.Copyright_LorriVik_g2566(code, pathsStart, end - pathsStart, "System.IO.Path.Combine(" + baseArgument + ", " + argument + ")");
                            }
                        }
                    }
                }
            }
        }

        code = _g2525._g2568(code, "java.nio.file.Files.writeString", "Files.writeString", true, true); // in case qualified, without import (java.nio.file.*)

        int writePos = -1;
        while ((writePos = _g2525._g2572(code, "Files.writeString(", writePos + 1, true)) > -1) {
            if (App._g69) {
                return;
            }

            int writeOpen = code.IndexOf('(', writePos);
            int writeClose = _g153.Copyright_LorriVik_g161(code, writeOpen);
            if (writeClose > -1) {
                // A two-argument writeString only changes the method name. With three arguments,
                // the third is passed through _g1948 and the whole call is rebuilt. Other counts
                // are left unchanged.
                string[] writeArgs = _g2525._g2570(_g153._g159(code, writeOpen, writeClose), ',', false);
                if (writeArgs.Length == 2) {
                    code = _g2525.Copyright_LorriVik_g2566(code, writePos, "Files.writeString".Length, "System.IO.File.WriteAllText");
                }
                else if (writeArgs.Length == 3) {
                    string path = writeArgs[0].Trim();
                    string content = writeArgs[1].Trim();
                    string encoding = _g1948(writeArgs[2].Trim());
                    code = _g2525.Copyright_LorriVik_g2566(code, writePos, 1 + writeClose - writePos, "System.IO.File.WriteAllText(" + path + ", " + content + ", " + encoding + ")");
                }
            }
        }

        code = _g2525._g2568(code, "java.nio.file.Files.readString", "Files.readString", true, true); // in case qualified, without import (java.nio.file.*)

        int readPos = -1;
        while ((readPos = _g2525._g2572(code, "Files.readString(", readPos + 1, true)) > -1) {
            if (App._g69) {
                return;
            }

            int readOpen = code.IndexOf('(', readPos);
            int readClose = _g153.Copyright_LorriVik_g161(code, readOpen);
            if (readClose > -1) {
                string[] readArgs = _g2525._g2570(_g153._g159(code, readOpen, readClose), ',', false);
                // readString follows the same rule with one fewer argument.
                if (readArgs.Length == 1) {
                    code = _g2525.Copyright_LorriVik_g2566(code, readPos, "Files.readString".Length, "System.IO.File.ReadAllText");
                }
                else if (readArgs.Length == 2) {
                    string readPath = readArgs[0].Trim();
                    string readEncoding = _g1948(readArgs[1].Trim());
                    code = _g2525.Copyright_LorriVik_g2566(code, readPos, 1 + readClose - readPos, "System.IO.File.ReadAllText(" + readPath + ", " + readEncoding + ")");
                }
            }
        }

        // Under App._g3, a "Path." or "File." occurrence adds the matching entry to
        // RequiredImports.
        if (App._g3) {
            if (_g2493._g2502(code, "Path.") > -1) {
                RequiredImports._g119("Path");
            }

            if (_g2493._g2502(code, "File.") > -1) {
                RequiredImports._g119("File");
            }
        }
    }
}
