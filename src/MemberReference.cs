/// <summary>
/// Describes one member reference to find in code: a name, an optional qualifier and a replacement.
/// It also records where the reference occurs. The constructor splits a qualifier that ends in a
/// call, such as getFoo(), into its base text and a call flag, and SetQualifier can change these
/// later. FindOccurrences adds each match to a shared SortedList keyed by text position, and the
/// first reference registered at a position keeps it, so callers can merge several references and
/// walk the matches in order.
/// </summary>
internal class MemberReference
{
    /// <summary>
    /// Decides whether an unqualified match must be followed directly by an opening parenthesis or
    /// must not be.
    /// </summary>
    private readonly bool _isMethod;
    public string Name { get; private set; }
    public string Replacement { get; private set; }
    public string Qualifier { get; private set; }
    public string QualifierBase { get; private set; }
    public bool QualifierIsCall { get; private set; }
    /// <summary>
    /// qualifier must not be null, because its Length is read. When it is empty, QualifierBase
    /// stays null and QualifierIsCall stays false.
    /// </summary>
    public MemberReference(string qualifier, string name, string replacement, bool isMethod)
    {
        Qualifier = qualifier;
        Name = name;
        Replacement = replacement;
        _isMethod = isMethod;
        if (Qualifier.Length > 0)
        {
            if (TextUtils.EndsWith(Qualifier, ')'))
            {
                // If the opening bracket is at index zero or is not found, the whole qualifier
                // becomes the base. For example, obj.getX() gives the base obj.getX with the call
                // flag set, while (x) stays unchanged with no call flag.
                int openIndex = BracketHelper.FindOpeningBracket(Qualifier, Qualifier.Length - 1);
                if (openIndex > 0)
                {
                    QualifierBase = Qualifier.Substring(0, openIndex).TrimEnd();
                    QualifierIsCall = true;
                }
                else
                {
                    QualifierBase = Qualifier;
                    QualifierIsCall = false;
                }
            }
            else
            {
                QualifierBase = Qualifier;
                QualifierIsCall = false;
            }
        }
    }

    /// <summary>
    /// Leaves QualifierIsCall as it was. The three-argument overload also sets it.
    /// </summary>
    public void SetQualifier(string qualifier, string qualifierBase)
    {
        Qualifier = qualifier;
        QualifierBase = qualifierBase;
    }

    public void SetQualifier(string qualifier, string qualifierBase, bool qualifierIsCall)
    {
        Qualifier = qualifier;
        QualifierBase = qualifierBase;
        QualifierIsCall = qualifierIsCall;
    }

    public void FindOccurrences(string code, System.Collections.Generic.SortedList<int, MemberReference> occurrences)
    {
        // Without a qualifier, the bare name is searched for, and its key is the position where
        // the name starts.
        if (Qualifier.Length == 0)
        {
            int position = -1;
            while ((position = StringHelper.IndexOf(code, Name, position + 1, true)) > -1)
            {
                int endPosition = position + Name.Length;
                if (endPosition < code.Length)
                {
                    if (_isMethod)
                    {
                        // A method match needs ( immediately after the name, so whitespace before
                        // the parenthesis makes the match fail.
                        if (code[endPosition] != '(')
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // A non-method is skipped when ( follows it or when
                        // IdentifierHelper.IsStandalone rejects it.
                        if (code[endPosition] == '(')
                        {
                            continue;
                        }

                        if (!IdentifierHelper.IsStandalone(code, position, Name, false))
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    // A name at the very end of the code has no ( after it, so methods skip it,
                    // while non-methods are accepted here without the standalone check.
                    if (_isMethod)
                    {
                        continue;
                    }
                }

                // An existing entry at this position wins, so the order in which references are
                // scanned decides ties.
                if (!occurrences.ContainsKey(position))
                {
                    occurrences.Add(position, this);
                }
            }
        }
        else
        {
            int position = -1;
            while ((position = StringHelper.IndexOf(code, QualifierBase, position + 1, true)) > -1)
            {
                int baseEnd = position + QualifierBase.Length;
                // A base at the very end of the code leaves no room for a member, and no later
                // match could fit either, so the scan stops.
                if (baseEnd == code.Length)
                {
                    break;
                }

                int qualifierEnd;
                if (QualifierIsCall)
                {
                    // For a call qualifier, the base must be followed by an argument list in
                    // parentheses, with optional whitespace before it. An unmatched parenthesis
                    // ends the whole scan.
                    if (StringHelper.NextNonWhitespaceChar(code, baseEnd) != '(')
                    {
                        continue;
                    }

                    int openIndex = code.IndexOf('(', baseEnd);
                    int closeIndex = BracketHelper.FindClosingBracket(code, openIndex);
                    if (closeIndex == -1)
                    {
                        break;
                    }

                    qualifierEnd = closeIndex + 1;
                }
                else
                {
                    qualifierEnd = baseEnd;
                }

                if (qualifierEnd == code.Length)
                {
                    break;
                }

                int memberStart;
                // C++ sources also accept the two-character separators :: and ->, while other
                // sources accept only a dot.
                if (App.IsCppSource)
                {
                    if (code[qualifierEnd] == '.')
                    {
                        memberStart = qualifierEnd + 1;
                    }
                    else
                    {
                        string remainder = code.Substring(qualifierEnd);
                        if (TextUtils.StartsWith(remainder, "::") ||
                            TextUtils.StartsWith(remainder, "->"))
                        {
                            memberStart = qualifierEnd + 2;
                        }
                        else
                        {
                            memberStart = -1;
                        }
                    }
                }
                else if (code[qualifierEnd] == '.')
                {
                    memberStart = qualifierEnd + 1;
                }
                else
                {
                    memberStart = -1;
                }

                // The key is the start of the member name, not of the qualifier. For qualifier
                // obj.getX() and name y in the text obj.getX().y, the base matches at 0, ) is at
                // 9, the dot is at 10, and y is recorded at 11.
                if (memberStart > -1 && StringHelper.IsWordAt(code, memberStart, Name, false, false, true) && !occurrences.ContainsKey(memberStart))
                {
                    occurrences.Add(memberStart, this);
                }
            }
        }
    }
}
