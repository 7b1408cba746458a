/*
 * Splits one variable declaration into qualifiers, type parts, identifiers and the initializer
 * text for each identifier. It handles Java syntax and, when isJava is false, a form using Const
 * and var. Leading words are removed one at a time while they are recognized modifiers; the rest
 * goes to DeclarationParser.SplitDeclaration, and the identifier part is split at top-level
 * commas. Initializers are rewritten along the way: brace array literals get a new expression, and
 * square-bracket lists and key:value brace lists become From collection initializers.
 * GetParametersPosition and GetParameters find the argument list of a constructor call, skipping
 * (Of ...) type lists.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Methods to help extract information from a Java variable declaration.
/// </summary>
internal static class VariableDeclarationParser
{
    /// <summary>
    /// Extracts information from the given stripped variable declaration; returns false if unsuccessful.
    /// Note: qualifiers is any text that appears before the type (such as "final"); const is included as part of the qualifiers.
    /// Note: an empty string is used when no value is applicable, such as the initializer when nothing is assigned to the variable.
    /// </summary>
    public static bool TryParse(string declaration, bool isJava, out string qualifiers, out string type, out string arrayBrackets, out List<string> identifiers, out bool hasInitializer, out List<string> initializers, out string typeArguments, out bool isTransient, out List<string> identifierArrayBrackets, out bool hasIdentifierArrayBrackets, out string originalType, out bool isImplicitlyTyped)
    {
        // Every output starts empty, so a false return leaves empty strings, empty lists and false
        // flags except for what was filled before the failure.
        qualifiers = "";
        type = "";
        arrayBrackets = "";
        identifiers = new List<string>();
        initializers = new List<string>();
        identifierArrayBrackets = new List<string>();
        hasIdentifierArrayBrackets = false;
        hasInitializer = false;
        typeArguments = "";
        isTransient = false;
        originalType = "";
        isImplicitlyTyped = false;

        declaration = declaration.Trim();

        bool unsupported = false;

        if (isJava)
        {
            int qualifierSeparator;
            // Each pass takes the text up to the first space in code. A word that is not a known
            // qualifier ends the loop, e.g. 'private static int x' gives qualifiers 'private
            // static' and leaves 'int x'.
            while ((qualifierSeparator = CodeText.IndexOfCode(declaration, ' ', 0)) > -1)
            {
                if (App.CancelRequested)
                    return false;

                string qualifier = declaration.Substring(0, qualifierSeparator);
                bool supportedQualifier = false;
                if (qualifier == Keywords.PublicKeyword || qualifier == Keywords.PrivateKeyword || qualifier == Keywords.ProtectedKeyword || qualifier == Keywords.StaticKeyword || qualifier == Keywords.FinalKeyword || qualifier == Keywords.InternalKeyword)
                {
                    supportedQualifier = true;
                }
                else if (qualifier == Keywords.ConstKeyword)
                {
                    // const is recorded as a qualifier but also sets unsupported, which matters
                    // only for the Nullable unwrapping at the end.
                    supportedQualifier = true;
                    unsupported = true;
                }

                if (supportedQualifier)
                {
                    if (qualifiers.Length == 0)
                        qualifiers = qualifier;
                    else
                        qualifiers += " " + qualifier;
                    // Cutting qualifier.Length + 1 characters drops the word and the one space
                    // after it.
                    declaration = declaration.Substring(qualifier.Length + 1);
                }
                else if (HasNoEquivalent(qualifier))
                {
                    ConversionNotes.AddNote(OutputKind.ToDo, "There is no VB equivalent to '" + qualifier + "':");
                    ConversionNotes.EndNote();

                    declaration = declaration.Substring(qualifier.Length + 1);
                }
                else if (qualifier == "transient")
                {
                    // transient is reported only through the flag and does not appear in
                    // qualifiers.
                    isTransient = true;
                    declaration = declaration.Substring(qualifier.Length + 1);
                }
                else
                    break;
            }
        }
        else
        {
            int qualifierSeparator;
            while ((qualifierSeparator = CodeText.IndexOfCode(declaration, ' ', 0)) > -1)
            {
                if (App.CancelRequested)
                    return false;

                string qualifier = declaration.Substring(0, qualifierSeparator);
                // In the non-Java form only Const and volatile are consumed; any other leading
                // word stops the loop.
                if (qualifier == "Const")
                {
                    unsupported = true;
                    if (qualifiers.Length == 0)
                        qualifiers = qualifier;
                    else
                        qualifiers += " " + qualifier;
                    declaration = declaration.Substring(qualifier.Length + 1);
                }
                else if (HasNoEquivalent(qualifier))
                {
                    ConversionNotes.AddNote(OutputKind.ToDo, "There is no VB equivalent to '" + qualifier + "':");
                    ConversionNotes.EndNote();

                    declaration = declaration.Substring(qualifier.Length + 1);
                }
                else
                    break;
            }
        }

        string identifierSeparators;
        DeclarationParser.SplitDeclaration(declaration, out originalType, out type, out typeArguments, out arrayBrackets, out identifierSeparators);

        if (!isJava && originalType == "var")
            isImplicitlyTyped = true;

        string[] separators;
        if (isImplicitlyTyped)
        {
            // With var, the whole identifier part is treated as one entry and is not split at
            // commas.
            separators = new string[] { identifierSeparators };
        }
        else
        {
            // When there is more than one variable declared, the separators contain the commas:
            separators = CodeText.SplitCode(identifierSeparators, ',', false);
        }

        foreach (string separator in separators)
        {
            string separatorContents = separator.Trim();
            string identifier = Identifiers.ReadIdentifier(separatorContents, 0);
            // An entry without a leading identifier fails the whole parse.
            if (identifier.Length == 0)
                return false;

            identifiers.Add(identifier);

            // The remainder is everything after the identifier, e.g. ' = 5;' for 'x = 5;'.
            string remainder = separatorContents.Trim().Substring(identifier.Length);
            if (isImplicitlyTyped && !isJava)
            {
                if (CodeText.StartsWithAt(remainder, 0, '=', true))
                {
                    int equalsPos = remainder.IndexOf('=');
                    string parsedType, parsedTypeArguments, parsedArrayBrackets;
                    // The type is taken from the initializer text when TypeNameParser accepts it;
                    // otherwise type stays 'var'.
                    if (TypeNameParser.TryParseType(remainder.Substring(equalsPos + 1).Trim().TrimEnd(';'), out parsedType, out parsedTypeArguments, out parsedArrayBrackets, false, true))
                    {
                        originalType = parsedType;
                        type = DeclarationParser.ConvertTypeName(parsedType);
                        typeArguments = parsedTypeArguments;
                        arrayBrackets = parsedArrayBrackets;
                    }
                    else
                        type = "var";
                }
                else
                    type = "var";

                // Stored initializer text keeps its leading '=' and blanks, e.g. ' = 5' for 'x =
                // 5;'; with var, an entry is added even when there is no '='.
                initializers.Add(remainder.TrimEnd(';'));
                hasInitializer = true;
            }
            else
            {
                // Brackets after the identifier, as in 'int a[] = ...', go into
                // identifierArrayBrackets and replace arrayBrackets, so the last bracketed
                // identifier decides arrayBrackets for the declaration.
                if (CodeText.StartsWithAt(remainder, 0, '[', true))
                {
                    remainder = remainder.TrimStart();
                    int closingBracket = Brackets.FindArrayBracketsEnd(remainder, 0);
                    if (closingBracket > -1)
                    {
                        string identifierBrackets = remainder.Substring(0, closingBracket + 1);
                        remainder = remainder.Substring(closingBracket + 1);
                        identifierArrayBrackets.Add(identifierBrackets);
                        hasIdentifierArrayBrackets = true;
                        arrayBrackets = identifierBrackets;
                    }
                    else
                        identifierArrayBrackets.Add("");
                }
                else
                    identifierArrayBrackets.Add("");

                if (CodeText.StartsWithAt(remainder, 0, '=', true))
                {
                    if (typeArguments.Length > 0)
                        remainder = CodeText.ReplaceCode(remainder, "(Of )", typeArguments, false, false, true);

                    int equalsPos = remainder.IndexOf('=');
                    if (arrayBrackets.Length > 0)
                    {
                        // For an array type, a brace initializer gets TargetSyntax.NewKeyword, the
                        // type, its arguments and its brackets inserted before the brace, e.g.
                        // type Integer with '()' before '{1, 2}'.
                        bool isArray = CodeText.NextNonBlankChar(remainder, equalsPos + 1) == '{';
                        if (isArray)
                        {
                            int openBrace = remainder.IndexOf('{', equalsPos + 1);
                            remainder = remainder.Insert(openBrace, TargetSyntax.NewKeyword + " " + type + typeArguments + arrayBrackets + " ");
                        }
                    }
                    else
                    {
                        char c = CodeText.NextNonBlankChar(remainder, equalsPos + 1);
                        if (c == '[')
                        {
                            int argsStart = remainder.IndexOf('[');
                            int closingBracket = Brackets.FindClosing(remainder, argsStart);
                            if (closingBracket > -1)
                            {
                                // Each bracket is swapped for one brace at the same index, so
                                // positions stay valid. Only a System.Collections.Generic.List
                                // type also gets a prefix, e.g. ' = [1, 2]' becomes ' = New
                                // System.Collections.Generic.List(Of Integer)() From {1, 2}'.
                                remainder = CodeText.ReplaceRange(remainder, argsStart, 1, "{");
                                remainder = CodeText.ReplaceRange(remainder, closingBracket, 1, "}");

                                if (type == "System.Collections.Generic.List")
                                {
                                    remainder = remainder.Insert(argsStart, "New System.Collections.Generic.List" + typeArguments + "() From ");
                                }
                            }
                        }
                        else if (c == '{')
                        {
                            int openBrace = remainder.IndexOf('{');
                            int closeBrace = Brackets.FindClosing(remainder, openBrace);
                            if (closeBrace > -1)
                            {
                                string innerContents = Brackets.GetInnerText(remainder, openBrace, closeBrace);
                                if (innerContents.Length > 0)
                                {
                                    string from = "";
                                    string[] components = CodeText.SplitCode(innerContents, ',', false);
                                    bool validDictionary = true;
                                    foreach (string component in components)
                                    {
                                        // Each entry is split at its last colon, so ' = {"a": 1}'
                                        // with '(Of String, Integer)' becomes ' = New
                                        // Dictionary(Of String, Integer)() From {{"a", 1}}'. One
                                        // entry without a colon leaves the initializer unchanged.
                                        int colonPos = component.LastIndexOf(':');
                                        if (colonPos == -1)
                                        {
                                            validDictionary = false;
                                            break;
                                        }

                                        if (from.Length > 0)
                                            from += ", ";
                                        from += "{" + component.Substring(0, colonPos).Trim() + ", " + component.Substring(colonPos + 1).Trim() + "}";
                                    }
                                    if (validDictionary)
                                    {
                                        remainder = CodeText.ReplaceRange(remainder, openBrace + 1, closeBrace - openBrace - 1, from);
                                        remainder = remainder.Insert(openBrace, "New Dictionary" + typeArguments + "() From ");
                                    }
                                }
                            }
                        }
                    }
                    initializers.Add(remainder.TrimEnd(';'));
                    hasInitializer = true;
                }
                else
                    initializers.Add("");
            }
        }

        // For a const declaration of System.Nullable, type and originalType both become the result
        // of GetSingleTypeArgument, and typeArguments is cleared.
        if (unsupported && type == "System.Nullable" && typeArguments.Length > 0)
        {
            originalType = GenericTypes.GetSingleTypeArgument(typeArguments);
            type = originalType;
            typeArguments = "";
        }

        return true;
    }

    /// <summary>
    /// Gets the location of the parameters portion of the given initialization expression; returns -1 if none found.
    /// </summary>
    public static int _g3633(string expression) => GetParametersPosition(expression);

    /// <summary>
    /// Walks each '(' in code. One that begins '(Of' is skipped together with its whole bracket
    /// pair, so for 'new Class1A(Of Integer)(5)' the result is the index of the second '('. The
    /// result is -1 when no other '(' follows or a skipped pair never closes.
    /// </summary>
    public static int GetParametersPosition(string expression)
    {
        int openParen = -1;
        while ((openParen = CodeText.IndexOfCode(expression, '(', openParen + 1)) > -1)
        {
            // Don't use the parentheses of a constructor that instantiates a class with a generic parameter, like Obj1 = new Class1A(Of Integer)
            if (CodeText.IndexOfCode(expression, "(Of", openParen, false, true) != openParen)
                break;

            openParen = Brackets.FindClosing(expression, openParen);
            if (openParen == -1)
                break;
        }
        return openParen;
    }

    /// <summary>
    /// Only volatile is treated as having no equivalent.
    /// </summary>
    private static bool HasNoEquivalent(string qualifier)
    {
        if (qualifier == "volatile")
            return true;
        return false;
    }

    /// <summary>
    /// Gets the parameters text of the given initialization expression.
    /// </summary>
    public static string GetParameters(string expression)
    {
        int openParen = GetParametersPosition(expression);
        // The inner text is returned only when the found parenthesis has a closing one; otherwise,
        // or when there is no parenthesis, the result is empty.
        if (openParen > -1 && Brackets.FindClosing(expression, openParen) > -1)
            return Brackets.GetInnerText(expression, openParen);
        return "";
    }
}
