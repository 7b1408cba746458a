/// <summary>
/// Holds one imported type: its namespace, suffix, nested type names and members. It rewrites a
/// code string so that references to those nested types and members are either qualified with the
/// owning type or have that qualification removed. Nested types are handled here by text search and
/// replacement, while members are passed to each ImportedMember's Qualify or Unqualify together
/// with the type name and suffix. The behaviour depends on global App flags: for Java source an
/// ignored type is skipped, a C++ target joins names with ::, and a .NET target keeps member
/// qualification for System namespaces. Both directions check a cancellation flag inside their
/// search loops.
/// </summary>
internal class ImportedType
{
    private readonly string _typeName;
    private readonly string _typeSuffix;
    private readonly string _namespace;
    /// <summary>
    /// Checked only when App.IsJavaSource is true. Other sources process the type whether or not it
    /// is ignored.
    /// </summary>
    private readonly bool _isIgnored;
    /// <summary>
    /// True only when the target is .NET and the namespace is System or begins with System. It is
    /// used only to skip member unqualifying.
    /// </summary>
    private readonly bool _isSystemNamespace;
    /// <summary>
    /// The constructor replaces this initializer with its members argument, which may be null, and
    /// HasMembers reports that.
    /// </summary>
    private readonly System.Collections.Generic.List<ImportedMember>
        _members = new System.Collections.Generic.List<ImportedMember>();

    private readonly System.Collections.Generic.List<string> _nestedTypes = new System.Collections.Generic.List<string>();

    public ImportedType(string typeName, string typeSuffix, System.Collections.Generic.List<ImportedMember> members, System.Collections.Generic.List<string> nestedTypes, string namespaceName, bool isIgnored = false)
    {
        // Only a true value is stored. Otherwise the field keeps its default of false.
        if (isIgnored)
        {
            _isIgnored = isIgnored;
        }

        _typeName = typeName;
        _typeSuffix = typeSuffix;
        _members = members;
        _namespace = namespaceName;
        _nestedTypes = nestedTypes;
        if (App.IsTargetDotNet)
        {
            // The dot in the prefix test keeps a namespace like SystemTools out, while
            // System.Collections and System itself both count.
            if (TextUtils.StartsWith(_namespace, "System.") || _namespace == "System")
            {
                _isSystemNamespace = true;
            }
        }
    }

    public bool HasMembers => _members != null;

    public bool HasNestedTypes => _nestedTypes != null;

    /// <summary>
    /// memberOption is passed unchanged to each member's Qualify.
    /// </summary>
    public void QualifyReferences(ref string code, bool memberOption)
    {
        if (App.IsJavaSource)
        {
            // For Java sources an ignored type rewrites nothing at all.
            if (!_isIgnored)
            {
                if (_nestedTypes != null)
                {
                    for (int typeIndex = 0; typeIndex < _nestedTypes.Count; typeIndex++)
                    {
                        // Each search starts one character past position, so the value -1 starts
                        // the search at the beginning of code.
                        int position = -1;
                        while ((position =
                            StringHelper.IndexOf(code, _nestedTypes[typeIndex], position + 1, true)) > -1)
                        {
                            // Cancelling returns at once and leaves code partly rewritten.
                            if (App.IsCancelled)
                            {
                                return;
                            }

                            if (App.IsTargetCpp)
                            {
                                // For a C++ target the parts are joined with ::, so namespace ns,
                                // type Outer, an empty suffix and nested Inner give
                                // ns::Outer::Inner. An empty namespace drops its part, and no ?
                                // trimming is done here.
                                string qualifiedName = (_namespace.Length > 0 ? _namespace + "::" : "") + _typeName + _typeSuffix + "::" + _nestedTypes[typeIndex];
                                // Only occurrences that IdentifierHelper.IsStandalone accepts are
                                // replaced.
                                if (IdentifierHelper.IsStandalone(code, position, _nestedTypes[typeIndex], false))
                                {
                                    code = StringHelper.ReplaceAt(code, position, _nestedTypes[typeIndex].Length, qualifiedName);
                                }
                            }
                            else
                            {
                                // Otherwise the parts are joined with dots, so the same inputs
                                // give ns.Outer.Inner.
                                string qualifiedName = (_namespace.Length > 0 ? _namespace + "." : "") + _typeName + _typeSuffix + "." + _nestedTypes[typeIndex];
                                if (IdentifierHelper.IsStandalone(code, position, _nestedTypes[typeIndex], false))
                                {
                                    int endPosition = position + _nestedTypes[typeIndex].Length;
                                    // A nested name ending in ? loses the ? when a dot follows it.
                                    // With nested Inner?, the text Inner?.x becomes
                                    // ns.Outer.Inner.x, while Inner? with no dot after it gets the
                                    // full name including its ?.
                                    if (TextUtils.EndsWith(qualifiedName, '?') && endPosition < code.Length && code[endPosition] == '.')
                                    {
                                        code = StringHelper.ReplaceAt(code, position, _nestedTypes[typeIndex].Length, qualifiedName.TrimEnd(new char[] { '?' }));
                                    }
                                    else
                                    {
                                        code = StringHelper.ReplaceAt(code, position, _nestedTypes[typeIndex].Length, qualifiedName);
                                    }
                                }
                            }

                            // Moves the search start forward by the type name, the suffix and one
                            // separator, whether or not a replacement was made. The next search
                            // then begins one character after that.
                            position += _typeName.Length + _typeSuffix.Length + 1;
                        }
                    }
                }

                if (_members != null)
                {
                    for (int memberIndex = 0; memberIndex < _members.Count; memberIndex++)
                    {
                        _members[memberIndex].Qualify(ref code, _typeName, _typeSuffix, memberOption);
                    }

                    return;
                }
            }
        }
        else
        {
            // Non-Java sources take this path regardless of _isIgnored and always join with dots,
            // even for a C++ target.
            if (_nestedTypes != null)
            {
                for (int typeIndex = 0; typeIndex < _nestedTypes.Count; typeIndex++)
                {
                    int position = -1;
                    while ((position =
                        StringHelper.IndexOf(code, _nestedTypes[typeIndex], position + 1, true)) > -1)
                    {
                        if (App.IsCancelled)
                        {
                            return;
                        }

                        string qualifiedName = (_namespace.Length > 0 ? _namespace + "." : "") + _typeName + _typeSuffix + "." + _nestedTypes[typeIndex];
                        if (IdentifierHelper.IsStandalone(code, position, _nestedTypes[typeIndex], false))
                        {
                            int endPosition = position + _nestedTypes[typeIndex].Length;
                            if (TextUtils.EndsWith(qualifiedName, '?') && endPosition < code.Length && code[endPosition] == '.')
                            {
                                code = StringHelper.ReplaceAt(code, position, _nestedTypes[typeIndex].Length, qualifiedName.TrimEnd(new char[] { '?' }));
                            }
                            else
                            {
                                code = StringHelper.ReplaceAt(code, position, _nestedTypes[typeIndex].Length, qualifiedName);
                            }
                        }

                        position += _typeName.Length + _typeSuffix.Length + 1;
                    }
                }
            }

            if (_members != null)
            {
                for (int memberIndex = 0; memberIndex < _members.Count; memberIndex++)
                {
                    _members[memberIndex].Qualify(ref code, _typeName, _typeSuffix, memberOption);
                }
            }
        }
    }

    /// <summary>
    /// Undoes QualifyReferences: full dotted nested-type names are replaced by the bare nested
    /// name, and each member removes its own qualification.
    /// </summary>
    public void UnqualifyReferences(ref string code)
    {
        // Every dotted nested name built below contains a dot, so code without a dot is returned
        // untouched, members included.
        if (code.IndexOf('.') == -1)
        {
            return;
        }

        if (App.IsJavaSource)
        {
            if (!_isIgnored)
            {
                // Nested types are unqualified only for Java sources and only when
                // App.UnqualifyNestedTypes is set. The name is always built with dots, even for a
                // C++ target.
                if (App.UnqualifyNestedTypes && _nestedTypes != null)
                {
                    for (int typeIndex = 0; typeIndex < _nestedTypes.Count; typeIndex++)
                    {
                        string qualifiedName = (_namespace.Length > 0 ? _namespace + "." : "") + _typeName + _typeSuffix + "." + _nestedTypes[typeIndex];
                        int position = -1;
                        // After a replacement, the next search begins one character past the start
                        // of the shortened text.
                        while ((position = StringHelper.IndexOf(code, qualifiedName, position + 1, true)) > -1)
                        {
                            if (App.IsCancelled)
                            {
                                return;
                            }

                            if (IdentifierHelper.IsStandalone(code, position, qualifiedName, false))
                            {
                                int endPosition = position + qualifiedName.Length;
                                // Works like the qualify step: with nested Inner?, the text
                                // ns.Outer.Inner?.x becomes Inner.x.
                                if (TextUtils.EndsWith(_nestedTypes[typeIndex], '?') && endPosition < code.Length && code[endPosition] == '.')
                                {
                                    code = StringHelper.ReplaceAt(code, position, qualifiedName.Length, _nestedTypes[typeIndex].TrimEnd(new char[] { '?' }));
                                }
                                else
                                {
                                    code = StringHelper.ReplaceAt(code, position, qualifiedName.Length, _nestedTypes[typeIndex]);
                                }
                            }
                        }
                    }
                }

                if (_members != null)
                {
                    // When targeting .NET, members of a System namespace keep their qualification.
                    // Nested types have already been processed by this point.
                    if (App.IsTargetDotNet && _isSystemNamespace)
                    {
                        return;
                    }

                    for (int memberIndex = 0; memberIndex < _members.Count; memberIndex++)
                    {
                        _members[memberIndex].Unqualify(ref code, _typeName, _typeSuffix);
                    }
                }
            }
        }
        else if (App.UnqualifyMembers && _members != null)
        {
            for (int memberIndex = 0; memberIndex < _members.Count; memberIndex++)
            {
                _members[memberIndex].Unqualify(ref code, _typeName, _typeSuffix);
            }
        }
    }
}
