/*
 * Keeps the symbol table's member indexes: fields grouped by class and by name, methods grouped by
 * class and by name, a flat list of locals, and externally declared types grouped by type name.
 * Registration methods build entries from declaration text. They work out a NameConflictKind
 * through GetRenameReason, get a new name from the naming options, and record notes through
 * _g3854. The rewrite passes take code by ref and hand it to each matching entry's own rewrite
 * method, scanning dot or keyword positions and returning early once App._g69 is set. Most lookups
 * and passes are scoped to TypeContext._g3689._g2407, so they only find entries registered earlier
 * for that class.
 */
using System;
using System.Collections.Generic;

internal sealed partial class SymbolTable : _g1824
{
    /// <summary>
    /// Each key can hold several entries told apart by arity and full name. Entries are added under
    /// the type name exactly as passed to _g3838, while every lookup first normalizes its key
    /// through _g2695._g2744. The reset method clears this dictionary.
    /// </summary>
    private readonly Dictionary<string, List<_g3724>> externalTypes = new Dictionary<string, List<_g3724>>();

    /// <summary>
    /// With a private constructor nothing outside the class can create a table; the static _g3689
    /// hands out Current instead.
    /// </summary>
    private SymbolTable()
    {
    }

    /// <summary>
    /// Registers a field on a named class that need not be the current one. The class's type info,
    /// when found, is marked through _g2459 as user code. The field then goes into both the
    /// per-class and the per-name field index with NameConflictKind.None, so no conflict check,
    /// rename or note happens on this path.
    /// </summary>
    public void _g3829(string name, string typeName, string className)
    {
        // An empty name leaves every index untouched.
        if (name.Length == 0)
            return;

        // A missing type info is not an error: the field is still indexed below.
        Copyright_LorriVik_g3751 typeInfo = Copyright_LorriVik_g2621(className, 0);
        if (typeInfo != null)
            typeInfo._g2459(name, false, CodeOrigin.UserCode);

        ImportedMember field = new ImportedMember(name, true, typeName, className, false, false, className, NameConflictKind.None, "", 0, true, true, "", "", className, "");

        List<ImportedMember> classFields;
        // Get-or-create on the per-class list. No duplicate check is made, so registering the same
        // field twice yields two entries that later passes will both visit.
        if (_g2607.TryGetValue(className, out classFields))
        {
            classFields.Add(field);
        }
        else
        {
            classFields = new List<ImportedMember>();
            classFields.Add(field);
            _g2607.Add(className, classFields);
        }

        List<ImportedMember> sameNameFields;
        // The per-name index is what the dot-qualified scan in _g3840 looks up, so this field
        // becomes reachable after any '.' followed by its name.
        if (_g2608.TryGetValue(name, out sameNameFields))
        {
            sameNameFields.Add(field);
        }
        else
        {
            sameNameFields = new List<ImportedMember>();
            sameNameFields.Add(field);
            _g2608.Add(name, sameNameFields);
        }
    }

    /// <summary>
    /// Registers a local or parameter at a given nesting depth and returns its entry. A name
    /// already registered at that depth is returned unchanged, which also suppresses a second
    /// rename note. Otherwise the rename reason is computed as a non-field, the options produce the
    /// new name, a note is written when renamed, and the entry is appended to the locals list.
    /// </summary>
    public ImportedMember _g3830(string name, bool isParameter, string typeName, int depth, bool flag, string value1, string value2, string methodName, bool checkMethodName, string value3)
    {
        if (FindRegistered(name, depth) is ImportedMember registered)
            return registered;

        NameConflictKind renameReason;
        // As a non-field this checks, in order: a type of the same name with flipped case, the
        // enclosing method name (only when checkMethodName is set), other locals and class fields
        // (only at depth above zero), and method type parameters.
        GetRenameReason(true, name, false, methodName, checkMethodName, depth, out renameReason);

        string newName = Options._g223._g259(name, "", renameReason != NameConflictKind.None);

        if (renameReason != NameConflictKind.None)
            _g3854(name, isParameter, renameReason);

        ImportedMember variable = new ImportedMember(name, false, "", "", false, false, typeName, renameReason, newName, depth, flag, false, value1, value2, value3, "");

        // Runs before the new entry is appended, so _g354._g385 sees the locals list without it.
        if (_g2642(name))
            _g354._g385(name, Copyright_LorriVik_g2606);

        // Runs for every newly created local, but not when an existing registration was returned
        // above.
        TypeInference.ForgetExpressionsOf(name);
        Copyright_LorriVik_g2606.Add(variable);

        return variable;
    }

    /// <summary>
    /// Registers a field of the current class and returns it. Conflicts are checked as a field at
    /// depth 0: a type name with flipped case, an existing field or non-_g322 member of the class,
    /// then class type parameters. Static fields go only into the per-class index, so the dot-name
    /// scan in _g3840 never reaches them.
    /// </summary>
    public ImportedMember Copyright_LorriVik_g3831(string name, bool isStatic, bool flag1, string typeName, string declaredType, bool flag2, bool flag3, string value1, string value2, string value3, string value4)
    {
        NameConflictKind renameReason;
        GetRenameReason(true, name, true, "", false, 0, out renameReason);

        // Unlike the local path, the naming option also receives isStatic, so static and instance
        // fields can be named differently.
        string newName = Options._g223._g260(name, "", isStatic, renameReason != NameConflictKind.None);

        ImportedMember field = new ImportedMember(name, true, typeName, TypeContext._g3689._g2407, isStatic, flag1, declaredType, renameReason, newName, 0, flag2, flag3, value1, value2, value3, value4);

        string className = TypeContext._g3689._g2407;
        if (!_g2607.ContainsKey(className))
            _g2607.Add(className, new List<ImportedMember>());
        _g2607[className].Add(field);

        // Only instance fields are indexed by bare name.
        if (!isStatic)
        {
            List<ImportedMember> sameNameFields;
            if (_g2608.TryGetValue(name, out sameNameFields))
            {
                sameNameFields.Add(field);
            }
            else
            {
                sameNameFields = new List<ImportedMember>();
                sameNameFields.Add(field);
                _g2608.Add(name, sameNameFields);
            }
        }

        // This reads the type through the static _g3689, that is through Current, not through this
        // instance's _g2619 used in _g3832.
        if (flag3 && !isStatic)
        {
            Copyright_LorriVik_g3751 currentType = _g3689._g2619;
            if (currentType != null)
                currentType._g3760();
        }

        return field;
    }

    /// <summary>
    /// Registers a method or constructor from its declaration line. The steps are: classify the
    /// line as keyword, constructor or method with a return type; parse parameters; parse the
    /// return type and possibly wrap it in System.Nullable; try to pair an accessor with an earlier
    /// one; rename the first same-named field; then add the new member to the current type and to
    /// both indexes.
    /// </summary>
    public void _g3832(string line, string name, string className, bool excludeFromIndex, bool flag, bool keepConstructor, bool flag2)
    {
        if (_g2493.Copyright_LorriVik_g2496(line, ']'))
            return;

        // A line containing _g415._g472 is treated as neither a constructor nor a method with a
        // return type.
        bool hasKeyword = _g2525._g2572(line, _g415._g472, 0, true) > -1;

        bool isConstructor = false;
        if (!hasKeyword)
        {
            // With a class name, constructor detection is an exact, case-sensitive match of name
            // and class. Without one, the line must start with the extracted prefix or _g415._g459
            // followed by a space, the name and '('; for prefix "public" and name "Foo" that text
            // is "public Foo(".
            if (className.Length > 0)
            {
                isConstructor = name == className;
            }
            else
            {
                string modifiers = extraPartExtraction.Copyright_LorriVik_g1751(line);
                if (_g2525._g2549(line, 0, modifiers + " " + name + "(", true, true, true) || _g2525._g2549(line, 0, _g415._g459 + " " + name + "(", true, true, true))
                    isConstructor = true;
            }
        }

        bool hasReturnType = !isConstructor && !hasKeyword;

        string currentClass = TypeContext._g3689._g2407;

        int parameterCount = 0;
        int fixedParameterCount = 0;
        bool hasParamArray = false;
        List<ArgumentInfo> parameters = null;

        // For an empty line the counts stay 0 and the parameter list stays null.
        if (line.Length > 0)
            _g3833(line, name, className, out parameterCount, out fixedParameterCount, out hasParamArray, out parameters);

        string returnType;
        string returnTypeName;
        string genericArguments;
        string arraySuffix;
        if (hasReturnType)
        {
            string remainder;
            // The text before the name is split into base type, generic arguments and array
            // suffix; any generic arguments are normalized in place.
            _g2695.Copyright_LorriVik_g2736(extraPartExtraction._g1733(line, out remainder), out returnType, out genericArguments, out arraySuffix);
            if (genericArguments.Length > 0)
                _g3587.Copyright_LorriVik_g3601(ref genericArguments);
            returnTypeName = _g3857._g3863(returnType);
            // The && binds tighter than ||, so wrapping needs the option on, no generic arguments,
            // and either _g1843 true or (_g2064 off and the type's info reporting true). For
            // returnType "Foo" the result is genericArguments "(Of Foo)" and both type fields
            // "System.Nullable".
            if (Options._g2038.Copyright_LorriVik_g2066 && genericArguments.Length == 0 && (_g1843(returnType) || !Options._g2038._g2064 && Copyright_LorriVik_g3856(returnType)))
            {
                genericArguments = "(Of " + returnType + ")";
                returnType = "System.Nullable";
                returnTypeName = "System.Nullable";
            }
        }
        else
        {
            // Constructors and keyword lines store empty type fields and hasReturnType false.
            returnType = "";
            returnTypeName = "";
            genericArguments = "";
            arraySuffix = "";
        }

        string accessorName = "";
        PropertyAccessorPrefix accessorKind;
        // When the name has an accessor prefix, an earlier member of the current class flagged
        // _g3733 with the same accessor name is checked for type agreement. A mismatch calls
        // _g3737 on that earlier member and drops the accessor name from the new one, so neither
        // is treated as a pair.
        if (JavaLibraryConversion._g1922(line, name, out accessorKind))
        {
            accessorName = JavaLibraryConversion._g1925(name, accessorKind);

            bool isAccessorPair = true;
            if (_g2470.ContainsKey(currentClass))
            {
                foreach (_g3725 existing in _g2470[currentClass])
                {
                    if (existing._g3733 && existing._g3732 == accessorName)
                    {
                        // For a setter, the earlier member's _g3729 type is compared with the
                        // first parameter's type. Equal types, or types related by _g3052 with the
                        // shorter name passed first, keep the pair; any other result, including a
                        // null _g3729, breaks it.
                        if (accessorKind == PropertyAccessorPrefix.Set)
                        {
                            if (existing._g3729 != null)
                            {
                                if (existing._g3729._g139 == parameters[0]._g139 || existing._g3729._g139.Length < parameters[0]._g139.Length && Copyright_LorriVik_g2951._g3052(existing._g3729._g139, parameters[0]._g139))
                                    break;
                                else if (existing._g3729._g139.Length > parameters[0]._g139.Length && Copyright_LorriVik_g2951._g3052(parameters[0]._g139, existing._g3729._g139))
                                    break;
                                else
                                {
                                    isAccessorPair = false;
                                    _ = existing.Copyright_LorriVik_g506;
                                    existing._g3737();
                                    break;
                                }
                            }
                            else
                            {
                                isAccessorPair = false;
                                _ = existing.Copyright_LorriVik_g506;
                                existing._g3737();
                                break;
                            }
                        }
                        else
                        {
                            // For a getter, the earlier member's first _g2449 type is compared
                            // with the return type using the same shorter-first _g3052 rule. When
                            // _g2449 is null there is no break here, so the loop goes on to the
                            // next same-named entry.
                            if (existing._g2449 != null)
                            {
                                if (existing._g2449[0]._g139 == returnTypeName || returnTypeName.Length < existing._g2449[0]._g139.Length && Copyright_LorriVik_g2951._g3052(returnTypeName, existing._g2449[0]._g139))
                                    break;
                                else if (returnTypeName.Length > existing._g2449[0]._g139.Length && Copyright_LorriVik_g2951._g3052(existing._g2449[0]._g139, returnTypeName))
                                    break;
                                else
                                {
                                    isAccessorPair = false;
                                    _ = existing.Copyright_LorriVik_g506;
                                    existing._g3737();
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Without an accessor name the new member is indexed and matched as a plain method.
            if (!isAccessorPair)
                accessorName = "";
        }

        // This instance's _g2619 also receives the new member below; a constructor clears its flag
        // only when keepConstructor is false.
        Copyright_LorriVik_g3751 currentType = _g2619;
        if (isConstructor && !keepConstructor && currentType != null)
            currentType.Copyright_LorriVik_g2476();

        // Both flags are false when excludeFromIndex or flag2 is set. The second is only searched
        // for when the _g415._g433 keyword is present, so the two can never both be true.
        bool lacksFirstKeyword = !excludeFromIndex && !flag2 && _g2525._g2572(line, _g415._g433, 0, true) == -1;
        bool hasSecondKeyword = !excludeFromIndex && !flag2 && !lacksFirstKeyword && _g2525._g2572(line, _g415.Copyright_LorriVik_g416, 0, true) > -1;

        // Stays None: a clash with a field renames the field in the loop below, never the method,
        // so the new name below is always built with the rename flag off.
        NameConflictKind renameReason = NameConflictKind.None;
        // Only the first matching field is renamed, and fields that _g1930 accepts are skipped.
        // The comparison ignores case and leading '@'. A field's other name property, when
        // non-empty, replaces its name in the comparison. For example, "getValue" with accessor
        // name "Value" matches a field "value".
        if (!isConstructor && _g2607.ContainsKey(currentClass))
        {
            string nameToMatch;
            if (accessorName.Length > 0)
                nameToMatch = accessorName;
            else
                nameToMatch = name;

            List<ImportedMember> classFields = _g2607[currentClass];
            for (int i = 0; i < classFields.Count; i++)
            {
                if (JavaLibraryConversion._g1930(classFields[i].Copyright_LorriVik_g506))
                    continue;

                if (classFields[i].Copyright_LorriVik_g3731.Length > 0)
                {
                    if (!string.Equals(nameToMatch.TrimStart(new[] { '@' }), classFields[i].Copyright_LorriVik_g3731.TrimStart(new[] { '@' }), StringComparison.OrdinalIgnoreCase))
                        continue;

                    string newFieldName;
                    // The field's _g2437 flag picks which MemberKind the naming option uses for
                    // the replacement name.
                    if (classFields[i]._g2437)
                        newFieldName = Options._g223._g252(classFields[i].Copyright_LorriVik_g3731, MemberKind.PrivateField);
                    else
                        newFieldName = Options._g223._g252(classFields[i].Copyright_LorriVik_g3731, MemberKind.NonPrivateField);

                    classFields[i].Copyright_LorriVik_g3736(NameConflictKind.FieldSameNameAsOtherClassMember, newFieldName);
                    break;
                }
                else if (string.Equals(nameToMatch.TrimStart(new[] { '@' }), classFields[i].Copyright_LorriVik_g506.TrimStart(new[] { '@' }), StringComparison.OrdinalIgnoreCase))
                {
                    string newFieldName;
                    if (classFields[i]._g2437)
                        newFieldName = Options._g223._g252(classFields[i].Copyright_LorriVik_g506, MemberKind.PrivateField);
                    else
                        newFieldName = Options._g223._g252(classFields[i].Copyright_LorriVik_g506, MemberKind.NonPrivateField);

                    classFields[i].Copyright_LorriVik_g3736(NameConflictKind.FieldSameNameAsOtherClassMember, newFieldName);
                    break;
                }
            }
        }

        string newName = Options._g223._g258(name, "", renameReason != NameConflictKind.None);

        _g3725 property = new _g3725(name, accessorName, className, TypeContext._g3689._g2407, excludeFromIndex, flag, returnTypeName, genericArguments, arraySuffix, hasReturnType, isConstructor, keepConstructor, parameterCount, fixedParameterCount, parameters, hasParamArray, returnType, renameReason, newName, lacksFirstKeyword, hasSecondKeyword);

        // When the member has _g324 set and _g2437 clear, the type is also notified through its
        // _g3756 call.
        if (currentType != null)
        {
            currentType._g2475(property);
            if (property._g324 && !property._g2437)
                currentType.Copyright_LorriVik_g3756();
        }

        // This call gets the whole method index before the new member is added to it, so it cannot
        // see the new entry.
        Copyright_LorriVik_g2341._g2342(property, _g2470);

        if (!_g2470.ContainsKey(currentClass))
            _g2470.Add(currentClass, new List<_g3725>());
        _g2470[currentClass].Add(property);

        // The per-class index always receives the member; excludeFromIndex only keeps it out of
        // the by-name index that _g3842 scans.
        if (!excludeFromIndex)
        {
            List<_g3725> sameNameMembers;
            if (_g2609.TryGetValue(name, out sameNameMembers))
            {
                sameNameMembers.Add(property);
            }
            else
            {
                sameNameMembers = new List<_g3725>();
                sameNameMembers.Add(property);
                _g2609.Add(name, sameNameMembers);
            }
        }
    }

    /// <summary>
    /// Parses the parenthesized parameter list after the name. All outputs are defaulted first, so
    /// a line without an opening parenthesis yields 0, 0, false and null. Tokens are split on
    /// commas and each is parsed into name, type, brackets and type arguments. For "int a,
    /// String... b" with the second token flagged as a param array, count is 2, fixed count 1 and
    /// hasParamArray true.
    /// </summary>
    public void _g3833(string line, string name, string className, out int parameterCount, out int fixedParameterCount, out bool hasParamArray, out List<ArgumentInfo> parameters)
    {
        parameterCount = 0;
        fixedParameterCount = 0;
        hasParamArray = false;
        parameters = null;
        int openIndex = VariableDeclarationParser._g3633(line);
        if (openIndex > -1)
        {
            string parameterText = _g153._g159(line, openIndex);

            // For a constructor whose outer type (from _g3047 of the class name) has _g2465 set, a
            // synthetic leading parameter is built from TypeContext values and prepended. It is
            // joined with ", " only when other parameters exist, so it also counts toward the
            // parameter count.
            if (name == className)
            {
                string outerName = Copyright_LorriVik_g2951._g3047(className, 0);
                Copyright_LorriVik_g3751 outerType = _g2620(outerName);
                if (outerType != null)
                {
                    if (outerType._g2465)
                    {
                        string enclosingName = TypeContext._g3689._g2427;
                        parameterText = TypeContext._g3689.Copyright_LorriVik_g2401 + enclosingName + " " + _g1687.Copyright_LorriVik_g1696 + (parameterText.Length > 0 ? ", " + parameterText : "");
                    }
                }
            }

            if (parameterText.Length > 0)
            {
                string[] Tokens = _g2525._g2570(parameterText, ',', false);
                parameterCount = Tokens.Length;
                fixedParameterCount = parameterCount;
                parameters = new List<ArgumentInfo>();
                for (int i = 0; i < Tokens.Length; i++)
                {
                    string parameter = Tokens[i].Trim();
                    string parameterName;
                    string typeName;
                    string brackets;
                    string typeArguments;
                    string javaType;
                    bool isParamArray;
                    bool isFinal;
                    extraPartExtraction._g1732(ref parameter, out parameterName, out typeName, out brackets, out typeArguments, out javaType, out isParamArray, out isFinal);
                    if (isParamArray)
                    {
                        hasParamArray = true;
                        // fixedParameterCount becomes the index of the param-array token, which
                        // equals the number of parameters before it.
                        fixedParameterCount = i;
                    }

                    ConversionObject typeReference = new ConversionObject(typeName, brackets);

                    parameters.Add(new ArgumentInfo(parameterName, typeName, typeArguments, brackets, typeReference, isParamArray));
                }
            }
        }
    }

    /// <summary>
    /// Clears the external types before running the shared reset, so no external entry survives it.
    /// </summary>
    public void Copyright_LorriVik_g76()
    {
        externalTypes.Clear();
        Copyright_LorriVik_g1826();
    }

    /// <summary>
    /// Drops locals whose _g2481 is -1. Decrementing i after RemoveAt keeps the next element from
    /// being skipped: with two such entries, the first is removed, i goes back to 0, and the second
    /// is then removed too.
    /// </summary>
    public void _g3834()
    {
        for (int i = 0; i < Copyright_LorriVik_g2606.Count; i++)
        {
            if (Copyright_LorriVik_g2606[i].Copyright_LorriVik_g2481 == -1)
            {
                Copyright_LorriVik_g2606.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// Delegates to _g354, which gets the whole locals list and the depth.
    /// </summary>
    public void _g379(int depth)
    {
        _g354._g379(depth, Copyright_LorriVik_g2606);
    }

    /// <summary>
    /// Removes every local regardless of depth.
    /// </summary>
    public void _g3835()
    {
        Copyright_LorriVik_g2606.Clear();
    }

    /// <summary>
    /// Adds a method to already registered external types only; an unknown type name is ignored.
    /// The key is built from the method name, parameter count, concatenated parameter types and the
    /// generic part, in the same way _g3850 builds it. Here the entry's full name must equal
    /// typeName exactly, while _g3850 also accepts names related by _g3052.
    /// </summary>
    public void Copyright_LorriVik_g3836(string signature, string typeName, int arity)
    {
        string key = _g2695._g2744(typeName);
        if (!externalTypes.ContainsKey(key))
            return;

        _g3587.Copyright_LorriVik_g3601(ref signature);
        int parameterCount;
        string parameterTypes;
        GetParameterSignature(signature, out parameterCount, out parameterTypes);
        string methodName;
        string genericPart;
        bool isGeneric;
        extraPartExtraction.Copyright_LorriVik_g1761(signature, out methodName, out genericPart, out isGeneric);
        // The backtick marks a generic method in the key, so a generic and a non-generic method
        // with the same parameters stay distinct.
        if (isGeneric)
            genericPart += "`";

        foreach (_g3724 external in externalTypes[key])
        {
            if (arity == external._g343 && external._g1910 == typeName)
                external.AddMethod(methodName, parameterCount, parameterTypes, genericPart);
        }
    }

    /// <summary>
    /// Adds a member that was built elsewhere to the per-class index of the current class and to
    /// the per-name index. Neither excludeFromIndex nor any rename handling applies on this path.
    /// </summary>
    public void _g3837(_g3725 property)
    {
        string className = TypeContext._g3689._g2407;

        if (!_g2470.ContainsKey(className))
            _g2470.Add(className, new List<_g3725>());
        _g2470[className].Add(property);

        List<_g3725> sameNameMembers;
        if (_g2609.TryGetValue(property.Copyright_LorriVik_g506, out sameNameMembers))
        {
            sameNameMembers.Add(property);
        }
        else
        {
            sameNameMembers = new List<_g3725>();
            sameNameMembers.Add(property);
            _g2609.Add(property.Copyright_LorriVik_g506, sameNameMembers);
        }
    }

    /// <summary>
    /// Registers an external type with its base types and arity. Several entries can share one key,
    /// for example types with the same name and different arity. Base type names are normalized
    /// before they are stored, so the recursive base walk in _g3850 looks them up through the same
    /// normalization.
    /// </summary>
    public void _g3838(string line, string typeName, string fullName, int arity)
    {
        if (!externalTypes.ContainsKey(typeName))
            externalTypes.Add(typeName, new List<_g3724>());

        List<string> baseTypes = new List<string>();

        int keywordIndex = _g2525._g2572(line, _g415._g430, 0, true);
        if (keywordIndex > -1)
        {
            // When _g153._g172 places the keyword within angle brackets, no base types are taken
            // from the line.
            if (!_g153._g172(line, keywordIndex, BracketType.Angle))
            {
                string baseList = line.Substring(keywordIndex + _g415._g430.Length).Trim();
                string[] Tokens = _g2525._g2570(baseList, ',', false);
                for (int i = 0; i < Tokens.Length; i++)
                    baseTypes.Add(_g2695._g2744(Tokens[i].Trim()));
            }
        }

        _g3724 external = new _g3724(typeName, fullName, baseTypes, arity);

        externalTypes[typeName].Add(external);
    }

    /// <summary>
    /// Passes the code through each field of the current class in registration order; an empty
    /// field index skips the pass entirely.
    /// </summary>
    public void _g3764(ref string code, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        if (_g2607.Count == 0)
            return;

        List<ImportedMember> classFields;
        if (_g2607.TryGetValue(TypeContext._g3689._g2407, out classFields))
        {
            foreach (ImportedMember field in classFields)
                field._g3764(ref code, context, option, mode);
        }
    }

    /// <summary>
    /// Rewrites with the first field named "Me" only. "Me." is inserted at position before the
    /// field rewrites and is removed afterwards if it is still there. For position 10, text at 10
    /// that still starts with "Me." after the rewrite loses those three characters again. The
    /// length check keeps the test inside code that may have shrunk.
    /// </summary>
    public void _g3839(ref string code, int position, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        if (_g2607.Count == 0)
            return;

        List<ImportedMember> classFields;
        if (_g2607.TryGetValue(TypeContext._g3689._g2407, out classFields))
        {
            foreach (ImportedMember field in classFields)
            {
                if (field.Copyright_LorriVik_g506 == "Me")
                {
                    code = code.Insert(position, "Me.");
                    field._g3764(ref code, context, option, mode);
                    if (position < code.Length && _g2525._g2549(code, position, "Me.", false, true, true))
                        code = code.Remove(position, "Me.".Length);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs only when the current qualified name contains a '.'. Each enclosing name from
    /// TypeContext gets a level counted from 1, and every field of that class rewrites with the
    /// name and level.
    /// </summary>
    public void _g3765(ref string code, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        if (_g2607.Count == 0)
            return;

        if (TypeContext._g3689._g2399.IndexOf('.') > -1)
        {
            int level = 0;
            foreach (string ObjectName in TypeContext._g3689.Copyright_LorriVik_g2406)
            {
                ++level;

                List<ImportedMember> classFields;
                if (_g2607.TryGetValue(ObjectName, out classFields))
                {
                    foreach (ImportedMember field in classFields)
                        field._g3765(ref code, context, ObjectName, level, option, mode);
                }
            }
        }
    }

    /// <summary>
    /// Every local in the list rewrites the code, whatever its depth.
    /// </summary>
    public void Copyright_LorriVik_g3766(ref string code, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        foreach (ImportedMember variable in Copyright_LorriVik_g2606)
            variable.Copyright_LorriVik_g3766(ref code, context, option, mode);
    }

    /// <summary>
    /// Walks each '.' in the code and reads the identifier after it. Dots preceded by the _g3305 or
    /// _g3309 markers are skipped. Fields indexed under that identifier are tried in order, and the
    /// first one whose _g3763 returns true ends the tries for that dot.
    /// </summary>
    public void _g3840(ref string code, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        if (_g2608.Count == 0)
            return;

        int dotIndex = -1;
        while ((dotIndex = _g2525.Copyright_LorriVik_g2571(code, '.', dotIndex + 1)) > -1)
        {
            if (App._g69)
                return;

            int nameStart = dotIndex + 1;
            string memberName = Copyright_LorriVik_g1656._g1665(code, nameStart);

            if (memberName.Length != 0 && !_g2525._g2550(code, dotIndex - 1, _g3242._g3305, false, false, true) && !_g2525._g2550(code, dotIndex - 1, _g3242._g3309, false, false, true) && _g2608.TryGetValue(memberName, out List<ImportedMember> sameNameFields))
            {
                foreach (ImportedMember field in sameNameFields)
                {
                    if (field._g3763(ref code, context, ref nameStart, option, mode))
                    {
                        // The field moves nameStart past the text it rewrote, so the next search
                        // starts after it. A dot at 4 with nameStart 5 moved to 12 resumes the
                        // search at 13, and the rewritten text is not scanned again.
                        dotIndex = nameStart;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Methods of the current class that lack _g322 rewrite first. Then the base chain from
    /// FindBaseType is walked until it returns null.
    /// </summary>
    public void _g3742(ref string code, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        if (_g2470.Count == 0)
            return;

        if (_g2470.TryGetValue(TypeContext._g3689._g2407, out List<_g3725> classMembers))
        {
            foreach (_g3725 property in classMembers)
            {
                if (!property._g322)
                    property._g3742(ref code, context, option, mode);
            }
        }

        // the class calls the methods it inherits as its own
        for (BaseTypeReference baseType = FindBaseType(TypeContext._g3689._g2399, -1); baseType != null; baseType = FindBaseType(baseType.QualifiedName, -1))
        {
            // Base members are looked up by the short Name, while the walk moves on through
            // QualifiedName.
            if (_g2470.TryGetValue(baseType.Name, out List<_g3725> baseMembers))
            {
                foreach (_g3725 property in baseMembers)
                {
                    if (!property._g322)
                        property._g3742(ref code, context, option, mode);
                }
            }
        }
    }

    /// <summary>
    /// Does for methods what _g3765 does for fields: it runs only for nested classes, and each
    /// enclosing class name is passed with its level counted from 1.
    /// </summary>
    public void _g3743(ref string code, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        if (_g2470.Count == 0)
            return;

        if (TypeContext._g3689._g2399.IndexOf('.') > -1)
        {
            int level = 0;
            foreach (string ObjectName in TypeContext._g3689.Copyright_LorriVik_g2406)
            {
                ++level;

                List<_g3725> classMembers;
                if (_g2470.TryGetValue(ObjectName, out classMembers))
                {
                    foreach (_g3725 property in classMembers)
                        property._g3743(ref code, context, ObjectName, level, option, mode);
                }
            }
        }
    }

    /// <summary>
    /// Has three phases. The first "Me.New" is matched against _g322 members of the current class.
    /// The first "MyBase.New" is matched against _g322 members indexed under the base name. Then
    /// each _g3242._g444 occurrence is matched against _g322 members across all classes. In every
    /// phase the first member whose rewrite returns true ends the search.
    /// </summary>
    public void Copyright_LorriVik_g3841(ref string code, JavaToVBConverter.ConversionPasses.ConversionState mode, string context, bool option)
    {
        if (_g2470.Count > 0)
        {
            int meNewIndex = _g2525._g2572(code, "Me.New", 0, true);
            if (meNewIndex > -1 && _g2470.TryGetValue(TypeContext._g3689._g2407, out List<_g3725> classMembers))
            {
                foreach (_g3725 property in classMembers)
                {
                    if (property._g322 && property._g3744(ref code, meNewIndex, context, option, mode))
                        break;
                }
            }
        }

        if (_g2609.Count > 0)
        {
            string baseName = TypeContext._g3689.Copyright_LorriVik_g3706;
            if (baseName.Length > 0)
            {
                int myBaseNewIndex = _g2525._g2572(code, "MyBase.New", 0, true);
                if (myBaseNewIndex > -1)
                {
                    if (_g2609.TryGetValue(baseName, out List<_g3725> baseMembers))
                    {
                        foreach (_g3725 property in baseMembers)
                        {
                            if (property._g322 && property._g3745(ref code, ref myBaseNewIndex, baseName, context, option, mode))
                                break;
                        }
                    }
                }
            }
        }

        int keywordIndex = -1;
        while ((keywordIndex = _g2525._g2572(code, _g3242._g444, keywordIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;

            int nameStart = keywordIndex + _g3242._g444.Length;
            string typeName = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(code, nameStart);
            if (typeName.Length > 0)
            {
                // The normalized type name is computed lazily once per occurrence, and the _g3052
                // relation is cached once per class, so neither is recomputed for each member.
                string normalizedName = null;
                foreach (string className in _g2470.Keys)
                {
                    bool? isSameType = null;
                    bool replaced = false;
                    foreach (_g3725 property in _g2470[className])
                    {
                        // Members with _g2437 set qualify only when they belong to the current
                        // class.
                        if (property._g322 && (!property._g2437 || className == TypeContext._g3689._g2407))
                        {
                            if (normalizedName == null)
                                normalizedName = _g2695._g2744(typeName);

                            if (normalizedName == property.Copyright_LorriVik_g506)
                            {
                                if (!isSameType.HasValue)
                                    isSameType = Copyright_LorriVik_g2951._g3052(typeName, className);

                                if (isSameType.Value)
                                {
                                    if (property.Copyright_LorriVik_g3746(ref code, normalizedName, nameStart, context, option, mode))
                                    {
                                        replaced = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (replaced)
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Does for methods what _g3840 does for fields: it scans each dot, skips the same markers, and
    /// advances past the rewrite of the first member that succeeds.
    /// </summary>
    public void _g3842(ref string code, string context, bool option, JavaToVBConverter.ConversionPasses.ConversionState mode)
    {
        if (_g2609.Count == 0)
            return;

        int dotIndex = -1;
        while ((dotIndex = _g2525.Copyright_LorriVik_g2571(code, '.', dotIndex + 1)) > -1)
        {
            if (App._g69)
                return;

            int nameStart = dotIndex + 1;
            string memberName = Copyright_LorriVik_g1656._g1665(code, nameStart);

            if (memberName.Length != 0 && !_g2525._g2550(code, dotIndex - 1, _g3242._g3305, false, false, true) && !_g2525._g2550(code, dotIndex - 1, _g3242._g3309, false, false, true) && _g2609.TryGetValue(memberName, out List<_g3725> sameNameMembers))
            {
                foreach (_g3725 property in sameNameMembers)
                {
                    if (property.Copyright_LorriVik_g3741(ref code, context, ref nameStart, option, mode))
                    {
                        dotIndex = nameStart;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Case-insensitive test for a method of the current class that lacks _g322 and has exactly
    /// this name.
    /// </summary>
    public bool _g3843(string name)
    {
        string className = TypeContext._g3689._g2407;
        if (_g2470.ContainsKey(className))
        {
            List<_g3725> classMembers = _g2470[className];
            for (int i = 0; i < classMembers.Count; i++)
            {
                if (!classMembers[i]._g322 && string.Equals(classMembers[i].Copyright_LorriVik_g506, name, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Like _g3843, but MatchesMemberName also accepts the name with its accessor prefix removed.
    /// </summary>
    public bool _g3844(string name)
    {
        string className = TypeContext._g3689._g2407;
        if (_g2470.ContainsKey(className))
        {
            List<_g3725> classMembers = _g2470[className];
            for (int i = 0; i < classMembers.Count; i++)
            {
                if (!classMembers[i]._g322 && MatchesMemberName(name, classMembers[i].Copyright_LorriVik_g506))
                    return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// After the _g2547 test, a name with an accessor prefix is compared without that prefix,
    /// ignoring case. An Is prefix drops two characters and any other kind drops three, so "isOpen"
    /// compares as "Open" and "getName" as "Name".
    /// </summary>
    private bool MatchesMemberName(string name, string memberName)
    {
        if (_g2525._g2547(name, memberName))
            return true;

        if (JavaLibraryConversion._g1922("", memberName, out PropertyAccessorPrefix accessorKind))
        {
            if (accessorKind == PropertyAccessorPrefix.Is)
            {
                if (string.Equals(name, memberName.Substring(2), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            else
            {
                if (string.Equals(name, memberName.Substring(3), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when a field of the current class matches the name under _g2547; fields of other
    /// classes are not considered.
    /// </summary>
    public bool Copyright_LorriVik_g3846(string name)
    {
        string className = TypeContext._g3689._g2407;
        if (_g2607.ContainsKey(className))
        {
            List<ImportedMember> classFields = _g2607[className];
            for (int i = 0; i < classFields.Count; i++)
            {
                if (_g2525._g2547(classFields[i].Copyright_LorriVik_g506, name))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A name that _g1661 rejects is never looked up. Otherwise locals of any depth are searched,
    /// which is why GetRenameReason reports SameNameOtherLocal against the whole list.
    /// </summary>
    public bool _g3847(string name)
    {
        if (!Copyright_LorriVik_g1656.Copyright_LorriVik_g1661(name))
            return false;

        for (int i = 0; i < Copyright_LorriVik_g2606.Count; i++)
        {
            if (_g2525._g2547(Copyright_LorriVik_g2606[i].Copyright_LorriVik_g506, name))
                return true;
        }

        return false;
    }

    /// <summary>
    /// The same search, matched against each local's other name property instead of its name.
    /// </summary>
    public bool _g3848(string name)
    {
        if (!Copyright_LorriVik_g1656.Copyright_LorriVik_g1661(name))
            return false;

        for (int i = 0; i < Copyright_LorriVik_g2606.Count; i++)
        {
            if (_g2525._g2547(Copyright_LorriVik_g2606[i].Copyright_LorriVik_g3731, name))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Only locals whose _g2481 is 0 are searched.
    /// </summary>
    public bool _g3849(string name)
    {
        if (!Copyright_LorriVik_g1656.Copyright_LorriVik_g1661(name))
            return false;

        for (int i = 0; i < Copyright_LorriVik_g2606.Count; i++)
        {
            if (Copyright_LorriVik_g2606[i].Copyright_LorriVik_g2481 == 0 && _g2525._g2547(Copyright_LorriVik_g2606[i].Copyright_LorriVik_g506, name))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Looks a method key up in external types of matching arity whose full name equals typeName or
    /// is related to it by _g3052. If the key is missing, each base type is searched recursively
    /// with the same arity. Method "add" with 2 parameters of types "int" and "String" and no
    /// generic part gives the key "add2intString". On success declaringType is the full name of the
    /// entry that holds the key.
    /// </summary>
    public bool _g3850(string typeName, int arity, string methodName, int parameterCount, string parameterTypes, string genericPart, out string declaringType, bool isRecursive)
    {
        string key = _g2695._g2744(typeName);
        if (externalTypes.ContainsKey(key))
        {
            foreach (_g3724 external in externalTypes[key])
            {
                if (arity == external._g343)
                {
                    if (typeName == external._g1910 || Copyright_LorriVik_g2951._g3052(typeName, external._g1910))
                    {
                        if (external._g2470.Contains(methodName + parameterCount.ToString() + parameterTypes + genericPart))
                        {
                            declaringType = external._g1910;
                            return true;
                        }

                        foreach (string baseType in external._g2467)
                        {
                            // Inside a recursive call, a base type equal to the type being
                            // searched is skipped, so a type naming itself as a base does not
                            // recurse into itself.
                            if (!isRecursive || typeName != baseType)
                            {
                                if (_g3850(baseType, arity, methodName, parameterCount, parameterTypes, genericPart, out declaringType, true))
                                    return true;
                            }
                        }
                    }
                }
            }
        }

        // Reached when no entry or base type held the key; declaringType is then set to an empty
        // string.
        declaringType = "";
        return false;
    }

    /// <summary>
    /// True when an external entry of this arity has a full name equal to typeName or related to it
    /// by _g3052.
    /// </summary>
    public bool Copyright_LorriVik_g3851(string typeName, int arity)
    {
        string key = _g2695._g2744(typeName);
        if (externalTypes.ContainsKey(key))
        {
            foreach (_g3724 external in externalTypes[key])
            {
                if (external._g343 == arity)
                {
                    if (typeName == external._g1910 || Copyright_LorriVik_g2951._g3052(typeName, external._g1910))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the parameter part of a method key. Each parameter contributes its type text plus
    /// brackets with no separator, and a backtick when it has type arguments; the arguments
    /// themselves are left out. For "int[]" followed by a generic type T with arguments, the result
    /// is "int[]T`".
    /// </summary>
    private void GetParameterSignature(string signature, out int parameterCount, out string parameterTypes)
    {
        parameterCount = 0;
        parameterTypes = "";

        int openIndex = VariableDeclarationParser._g3633(signature);
        if (openIndex > -1)
        {
            string parameterText = _g153._g159(signature, openIndex);
            if (parameterText.Length > 0)
            {
                string[] Tokens = _g2525._g2570(parameterText, ',', false);
                parameterCount = Tokens.Length;
                for (int i = 0; i < parameterCount; i++)
                {
                    string parameter = Tokens[i].Trim();
                    string parameterName;
                    string typeName;
                    string brackets;
                    string typeArguments;
                    string javaType;
                    bool isParamArray;
                    bool isFinal;
                    extraPartExtraction._g1732(ref parameter, out parameterName, out typeName, out brackets, out typeArguments, out javaType, out isParamArray, out isFinal);
                    string parameterType = javaType + brackets;
                    if (typeArguments.Length > 0)
                        parameterType += "`";
                    parameterTypes += parameterType;
                }
            }
        }
    }

    /// <summary>
    /// Looks for the class's methods by exact key, or failing that by the first key related by
    /// _g3052. The match is a case-sensitive name match on a member with neither _g2437 nor _g324
    /// set.
    /// </summary>
    public bool _g3853(string className, string name)
    {
        List<_g3725> classMembers = null;
        if (_g2470.ContainsKey(className))
        {
            classMembers = _g2470[className];
        }
        else
        {
            foreach (string key in _g2470.Keys)
            {
                if (Copyright_LorriVik_g2951._g3052(className, key))
                {
                    classMembers = _g2470[key];
                    break;
                }
            }
        }

        if (classMembers != null)
        {
            for (int i = 0; i < classMembers.Count; i++)
            {
                if (!classMembers[i]._g2437 && !classMembers[i]._g324 && classMembers[i].Copyright_LorriVik_g506 == name)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes one note for the given reason, with '@' removed from the name shown. Three reasons
    /// word the note differently for parameters and variables, and None writes nothing.
    /// </summary>
    public void _g3854(string name, bool isParameter, NameConflictKind reason)
    {
        switch (reason)
        {
            case NameConflictKind.None:
                break;
            case NameConflictKind.SameNameAsType:
                if (isParameter)
                    ConversionNotes._g2213(CommentKind.Note, "The parameter " + name.Replace("@", "") + " was renamed since it may cause conflicts with calls to static members of the user-defined type with this name:");
                else
                    ConversionNotes._g2213(CommentKind.Note, "The variable " + name.Replace("@", "") + " was renamed since it may cause conflicts with calls to static members of the user-defined type with this name:");
                break;
            case NameConflictKind.FieldSameNameAsOtherClassMember:
                ConversionNotes._g2213(CommentKind.Note, "The field " + name.Replace("@", "") + " was renamed since Visual Basic does not allow fields to have the same name as other class members:");
                break;
            case NameConflictKind.SameNameAsEnclosingMethod:
                if (isParameter)
                    ConversionNotes._g2213(CommentKind.Note, "The parameter " + name.Replace("@", "") + " was renamed since Visual Basic will not allow parameters with the same name as their enclosing function or property:");
                else
                    ConversionNotes._g2213(CommentKind.Note, "The local variable " + name.Replace("@", "") + " was renamed since Visual Basic will not allow local variables with the same name as their enclosing function or property:");
                break;
            case NameConflictKind.SameNameOtherLocal:
                ConversionNotes._g2213(CommentKind.Note, "The variable " + name.Replace("@", "") + " was renamed since Visual Basic will not allow local variables with the same name as parameters or other local variables:");
                break;
            case NameConflictKind.LocalSameNameAsClassMember:
                ConversionNotes._g2213(CommentKind.Note, "The variable " + name.Replace("@", "") + " was renamed since Visual Basic does not handle local variables named the same as class members well:");
                break;
            case NameConflictKind.SameNameLocalAsMethodGenericTypeParameter:
                if (isParameter)
                    ConversionNotes._g2213(CommentKind.Note, "The parameter " + name.Replace("@", "") + " was renamed since Visual Basic does not allow parameters with the same name as method-level generic type parameters:");
                else
                    ConversionNotes._g2213(CommentKind.Note, "The variable " + name.Replace("@", "") + " was renamed since Visual Basic does not allow local variables with the same name as method-level generic type parameters:");
                break;
            case NameConflictKind.SameNameFieldAsClassGenericTypeParameter:
                ConversionNotes._g2213(CommentKind.Note, "The field " + name.Replace("@", "") + " was renamed since Visual Basic does not allow fields with the same name as class-level generic type parameters:");
                break;
        }
    }

    /// <summary>
    /// Stops at the first matching rule. Names that _g1930 accepts never get a reason.
    /// </summary>
    private void GetRenameReason(bool checkConflicts, string name, bool isField, string methodName, bool checkMethodName, int depth, out NameConflictKind reason)
    {
        reason = NameConflictKind.None;

        if (JavaLibraryConversion._g1930(name))
            return;

        if (checkConflicts)
        {
            string otherCaseName;
            // The case flip is asymmetric: an uppercase first letter lowercases the whole name, so
            // "FooBar" becomes "foobar", while a lowercase first letter raises only that letter,
            // so "foo" becomes "Foo".
            if (char.IsUpper(name[0]))
                otherCaseName = name.ToLower();
            else
            {
                char firstChar = char.ToUpper(name[0]);
                otherCaseName = firstChar.ToString() + name.Substring(1);
            }

            if (otherCaseName.Length > 0)
            {
                Copyright_LorriVik_g3751 typeInfo = _g2620(otherCaseName, 0);
                // Only type info with _g3755 set counts as a conflict.
                if (typeInfo != null && typeInfo._g3755)
                {
                    reason = NameConflictKind.SameNameAsType;
                    return;
                }
            }

            // Fields conflict with same-named fields or non-_g322 methods of the current class,
            // then with class type parameters.
            if (isField)
            {
                if (Copyright_LorriVik_g3846(name) || _g3843(name))
                {
                    reason = NameConflictKind.FieldSameNameAsOtherClassMember;
                    return;
                }

                List<string> classTypeParameters = TypeContext._g3689._g2388;
                if (classTypeParameters != null)
                {
                    foreach (string typeParameter in classTypeParameters)
                    {
                        if (_g2525._g2547(name, typeParameter))
                        {
                            reason = NameConflictKind.SameNameFieldAsClassGenericTypeParameter;
                            return;
                        }
                    }
                }
            }

            // For locals at depth 0, neither other locals nor class fields count as conflicts. A
            // field match there also skips the method type parameter check, because that check
            // sits in the else branch.
            if (!isField)
            {
                bool isTopLevel = depth == 0;
                if (checkMethodName && _g2525._g2548(name, methodName))
                {
                    reason = NameConflictKind.SameNameAsEnclosingMethod;
                    return;
                }
                else if (!isTopLevel && _g3847(name))
                {
                    reason = NameConflictKind.SameNameOtherLocal;
                    return;
                }

                if (Copyright_LorriVik_g3846(name))
                {
                    if (!isTopLevel)
                    {
                        reason = NameConflictKind.LocalSameNameAsClassMember;
                        return;
                    }
                }
                else
                {
                    List<string> methodTypeParameters = TypeContext._g3689._g2378;
                    if (methodTypeParameters != null)
                    {
                        foreach (string typeParameter in methodTypeParameters)
                        {
                            if (_g2525._g2547(name, typeParameter))
                            {
                                reason = NameConflictKind.SameNameLocalAsMethodGenericTypeParameter;
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Convenience overload that discards both outputs.
    /// </summary>
    public bool Copyright_LorriVik_g3856(string typeName)
    {
        return Copyright_LorriVik_g3856(typeName, out _, out _);
    }

    /// <summary>
    /// An unknown type returns false with both outputs false; otherwise the type info's _g3758
    /// supplies the result and both outputs.
    /// </summary>
    public bool Copyright_LorriVik_g3856(string typeName, out bool first, out bool second)
    {
        Copyright_LorriVik_g3751 typeInfo = _g2620(typeName, 0);
        if (typeInfo != null)
            return typeInfo._g3758(out first, out second);

        first = false;
        second = false;
        return false;
    }

    /// <summary>
    /// Static access to the single current table.
    /// </summary>
    public static SymbolTable _g3689 => Current;
}
