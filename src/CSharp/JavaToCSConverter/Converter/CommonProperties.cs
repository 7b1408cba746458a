/*
 * MethodElement records a parsed Java method or constructor and rewrites its call sites inside a
 * code string that is passed by ref. The QualifyCalls, QualifyGlobalCall and
 * QualifyClassLevelCalls entry points find occurrences of the name, and CallMatcher.TryMatch
 * decides whether an occurrence calls this overload. ProcessCall then adjusts the call for the
 * return type, converts arguments per parameter, inserts qualifiers and turns getter or setter
 * calls into property access. The constructor converters do the same for "Me.New", "MyBase.New"
 * and named constructor calls. Every step that inserts text before the name must shift the ref
 * position by the inserted length so that later steps still find the name. TypeElement records a
 * type's kind and whether it declares constructors or a body, which decides whether an enum counts
 * as simple.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Describes one method, constructor or property accessor. It takes its owning class from
/// TypeTracker at construction, so instances must be created while the tracker is positioned on the
/// owning type.
/// </summary>
internal class MethodElement : MemberElement
{
    public JavaToVBConverter.TypeReference ReturnType { get; private set; }
    public ClassInfo SourceClass { get; private set; }
    public string SourceClassName { get; private set; }
    public bool IsOverridden { get; private set; }
    public bool IsDefault { get; private set; }
    public string PropertyName { get; private set; }
    public bool IsProperty { get; private set; }
    public bool IsUsed { get; private set; }
    public bool IsSynthetic { get; private set; }
    public string SourceFile { get; private set; }

    public MethodElement(string name, string propertyName, string modifiers, bool isStatic, bool isSynthetic, string vbReturnType,
        string returnTypeArguments, string returnArraySuffix, bool isAbstract, bool isFinal, bool isConstructor, int lineNumber,
        int typeParameterCount, List<Parameter> parameters, bool isVarArgs, string javaReturnType, ClassInfo sourceClass,
        string sourceClassName, bool isOverridden, bool isDefault)
        : base(name, isConstructor, isStatic, false, modifiers, isAbstract, isFinal, false, lineNumber, typeParameterCount, parameters, isVarArgs)
    {
        // Records which input file the method was read from.
        SourceFile = App.CurrentFileName.Trim();
        // ClassName is set only when the base constructor produced an owner name; otherwise it
        // stays empty.
        if (OwnerName.Length > 0)
        {
            ClassName = TypeTracker.Instance.CurrentQualifiedName;
        }
        else
        {
            ClassName = "";
        }
        IsSynthetic = isSynthetic;
        PropertyName = propertyName;
        // Derived from the property name, so "Name" gives true and "" gives false; propertyName
        // must not be null.
        IsProperty = PropertyName.Length > 0;
        SetSource(sourceClass, sourceClassName);
        IsOverridden = isOverridden;
        IsDefault = isDefault;
        // Only functions get a ReturnType. For subs and constructors it stays null and
        // HasReturnType reports false.
        if (IsFunction)
        {
            ReturnType = new JavaToVBConverter.TypeReference(javaReturnType, vbReturnType, returnTypeArguments, returnArraySuffix,
                new TypeContext(vbReturnType, returnTypeArguments));
        }
    }

    /// <summary>
    /// Hides the base Clone and casts its result, so it relies on the base Clone producing a
    /// MethodElement instance.
    /// </summary>
    public new MethodElement Clone
    {
        get
        {
            return (MethodElement)base.Clone;
        }
    }

    public void ClearSourceClassName()
    {
        SourceClassName = "";
    }

    public void SetSourceClassName(string sourceClassName)
    {
        SourceClassName = sourceClassName;
    }

    public override bool HasReturnType
    {
        get
        {
            return ReturnType != null;
        }
    }

    /// <summary>
    /// Delegates to ReturnType, so it is only valid when HasReturnType is true.
    /// </summary>
    public override bool TryResolveType(string name, bool exactMatch, out string typeName, out string genericArguments, out string arraySuffix, bool ignoreArrays = false)
    {
        return ReturnType.TryResolveType(name, exactMatch, out typeName, out genericArguments, out arraySuffix, ignoreArrays);
    }

    public override bool TryResolveElementType(string name, out string typeName, out string genericArguments, out string arraySuffix, bool ignoreArrays = false)
    {
        return ReturnType.TryResolveElementType(name, out typeName, out genericArguments, out arraySuffix, ignoreArrays);
    }

    public void SetSource(ClassInfo sourceClass, string sourceClassName)
    {
        SourceClass = sourceClass;
        SourceClassName = sourceClassName;
    }

    public void ClearProperty()
    {
        IsProperty = false;
        PropertyName = "";
    }

    public void MarkUsed()
    {
        IsUsed = true;
    }

    /// <summary>
    /// Reads the tracker's current type, so call it while the tracker points at the intended owner.
    /// </summary>
    public void UpdateOwnerName()
    {
        OwnerName = TypeTracker.Instance.GetCurrentTypeName();
    }

    public void UpdateClassName()
    {
        ClassName = TypeTracker.Instance.CurrentQualifiedName;
    }

    /// <summary>
    /// Handles one occurrence at a given position for non-constructors that have an owner, with no
    /// outer qualification and depth 0. It returns true only when both matching and ProcessCall
    /// succeed, and position may be moved past inserted text.
    /// </summary>
    public bool QualifyGlobalCall(ref string code, string context, ref int position, bool checkArguments,
        JavaToVBConverter.FileConverter.ConversionState state, List<CallReference> references)
    {
        string qualifier, typeArguments;
        int start, end;
        if (!IsConstructor && OwnerName.Length > 0
            && CallMatcher.TryMatch(code, Name, position, CallScope.Global, IsStatic, ClassName, AccessLevel, IsAbstract,
                out qualifier, out typeArguments, context, out start, out end, ParameterInfo, checkArguments, CodeOrigin.UserCode,
                Parameters, TypeParameters, ThrownTypes)
            && ProcessCall(ref code, Name, qualifier, typeArguments, context, CallScope.Global, state, false, 0, ref start, ref position, ref end, references))
        {
            return true;
        }
        return false;
    }

    public void QualifyClassLevelCalls(ref string code, string context, bool checkArguments,
        JavaToVBConverter.FileConverter.ConversionState state, List<CallReference> references)
    {
        // A cheap identifier search avoids the full scan when the name does not occur at all.
        if (CodeSearch.IndexOfIdentifier(code, Name, 0, false, true) > -1)
        {
            QualifyAllCalls(ref code, Name, CallScope.ClassLevel, context, checkArguments, state, false, 0, references);
        }
    }

    /// <summary>
    /// Static methods qualify every occurrence at class level. Instance methods get a global pass
    /// when IsCalledGlobally is set, then a class-level pass with outer qualification when a member
    /// access of the name exists. Constructors and names the registry skips are left untouched.
    /// </summary>
    public void QualifyCalls(ref string code, string globalContext, string classContext, int depth, bool checkArguments,
        JavaToVBConverter.FileConverter.ConversionState state, List<CallReference> references)
    {
        if (IsConstructor)
        {
            return;
        }
        if (MemberRegistry.Instance.IsSkipped(Name))
        {
            return;
        }
        if (IsStatic)
        {
            if (CodeSearch.IndexOfIdentifier(code, Name, 0, false, true) > -1)
            {
                QualifyAllCalls(ref code, Name, CallScope.ClassLevel, classContext, checkArguments, state, false, depth, references);
            }
        }
        else
        {
            if (IsCalledGlobally && CodeSearch.IndexOfIdentifier(code, Name, 0, false, true) > -1)
            {
                QualifyAllCalls(ref code, Name, CallScope.Global, globalContext, checkArguments, state, false, 0, references);
            }
            if (CodeSearch.IndexOfMemberAccess(code, Name, 0, true) > -1)
            {
                // The class-level pass for instance members uses qualifyWithOuter, so ProcessCall
                // prefixes the outer qualifier according to depth.
                QualifyAllCalls(ref code, Name, CallScope.ClassLevel, classContext, checkArguments, state, true, depth, references);
            }
        }
    }

    public bool ConvertThisConstructorCall(ref string code, string context, bool checkArguments,
        JavaToVBConverter.FileConverter.ConversionState state, List<CallReference> references)
    {
        // Only the first "Me.New" member access is examined.
        int position = CodeSearch.IndexOfMemberAccess(code, "Me.New", 0, true);
        string qualifier, typeArguments;
        int start, end;
        if (position > -1
            && CallMatcher.TryMatch(code, "Me.New", position, CallScope.ClassLevel, IsStatic, ClassName, AccessLevel, IsAbstract,
                out qualifier, out typeArguments, context, out start, out end, ParameterInfo, checkArguments, CodeOrigin.UserCode,
                Parameters, TypeParameters, ThrownTypes)
            && ProcessCall(ref code, "Me.New", qualifier, typeArguments, context, CallScope.ClassLevel, state, false, 0, ref start, ref position, ref end, references))
        {
            return true;
        }
        return false;
    }

    public bool ConvertBaseConstructorCall(ref string code, ref int position, string className, string context, bool checkArguments,
        JavaToVBConverter.FileConverter.ConversionState state, List<CallReference> references)
    {
        string qualifier, typeArguments;
        int start, end;
        // Matches only when this constructor belongs to the class being processed. The caller
        // supplies the position of the "MyBase.New" occurrence.
        if (IsConstructor && ClassName == className
            && CallMatcher.TryMatch(code, "MyBase.New", position, CallScope.ClassLevel, IsStatic, ClassName, AccessLevel, IsAbstract,
                out qualifier, out typeArguments, context, out start, out end, ParameterInfo, checkArguments, CodeOrigin.UserCode,
                Parameters, TypeParameters, ThrownTypes)
            && ProcessCall(ref code, "MyBase.New", qualifier, typeArguments, context, CallScope.ClassLevel, state, false, 0, ref start, ref position, ref end, references))
        {
            return true;
        }
        return false;
    }

    public bool ConvertNamedConstructorCall(ref string code, string name, int startIndex, string context, bool checkArguments,
        JavaToVBConverter.FileConverter.ConversionState state, List<CallReference> references)
    {
        if (IsConstructor && OwnerName.Length > 0)
        {
            int position = CodeSearch.IndexOfIdentifier(code, name, startIndex, false, true);
            string qualifier, typeArguments;
            int start, end;
            if (CallMatcher.TryMatch(code, name, position, CallScope.ClassLevel, IsStatic, ClassName, AccessLevel, IsAbstract,
                    out qualifier, out typeArguments, context, out start, out end, ParameterInfo, checkArguments, CodeOrigin.UserCode,
                    Parameters, TypeParameters, ThrownTypes)
                && ProcessCall(ref code, name, qualifier, typeArguments, context, CallScope.ClassLevel, state, false, 0, ref start, ref position, ref end, references))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans every occurrence of name. The search starts at -1 + 1 = 0, and each later search
    /// starts just after the current position. Because ProcessCall advances position past any
    /// inserted qualifier, inserted text is not matched again.
    /// </summary>
    private void QualifyAllCalls(ref string code, string name, CallScope scope, string context, bool checkArguments,
        JavaToVBConverter.FileConverter.ConversionState state, bool qualifyWithOuter, int depth, List<CallReference> references)
    {
        int position = -1;
        while ((position = CodeSearch.IndexOfIdentifier(code, name, position + 1, false, true)) > -1)
        {
            // Cancellation returns at once and leaves the code partly rewritten.
            if (App.CancelRequested)
            {
                return;
            }
            string qualifier, typeArguments;
            int start, end;
            if (CallMatcher.TryMatch(code, name, position, scope, IsStatic, ClassName, AccessLevel, IsAbstract,
                out qualifier, out typeArguments, context, out start, out end, ParameterInfo, checkArguments, CodeOrigin.UserCode,
                Parameters, TypeParameters, ThrownTypes))
            {
                ProcessCall(ref code, name, qualifier, typeArguments, context, scope, state, qualifyWithOuter, depth, ref start, ref position, ref end, references);
                // If the call is still unqualified at class level and the name is still at
                // position, the registry tries to qualify it as an unresolved member.
                if (qualifier.Length == 0 && scope == CallScope.ClassLevel && position < code.Length
                    && CodeSearch.IsIdentifierAt(code, position, name, false, true, true))
                {
                    MemberRegistry.Instance.QualifyUnresolved(ref code, position, context, checkArguments, state);
                }
            }
        }
    }

    /// <summary>
    /// Applies the rewrite steps in a fixed order: return-type adjustment, argument conversion,
    /// qualifier resolution, outer qualification, explicit Me/owner qualification, then property
    /// conversion. Each step after the first re-checks that the name is still at position before
    /// changing text.
    /// </summary>
    private bool ProcessCall(ref string code, string name, string qualifier, string typeArguments, string context, CallScope scope,
        JavaToVBConverter.FileConverter.ConversionState state, bool qualifyWithOuter, int depth, ref int start, ref int position,
        ref int end, List<CallReference> references)
    {
        if (ReturnType != null)
        {
            if (IsFunction && typeArguments.Length == 0 && TypeParameterCount > 0)
            {
                // A generic method called without explicit type arguments gets them inferred from
                // the call's arguments.
                typeArguments = GenericsHelper.InferTypeArguments(code, position, end, Parameters);
            }
            // AdjustCall may insert text before the call and move start. Position is shifted by
            // the same amount, so start 10 becoming 14 moves position 12 to 16.
            int previousStart = start;
            ReturnType.AdjustCall(ref code, qualifier, ref start, ref end, typeArguments);
            position = position + (start - previousStart);
        }

        if (Parameters != null && position < code.Length && CodeSearch.IsIdentifierAt(code, position, name, false, true, true))
        {
            // Without an argument list the call cannot be processed. Returning false skips
            // qualification and property conversion.
            int openIndex = InvocationParser.FindArgumentList(code, position, name, out typeArguments);
            if (openIndex == -1)
            {
                return false;
            }
            string arguments = BracketHelper.GetContents(code, openIndex);
            if (arguments.Length > 0)
            {
                // Splitting only at top-level commas keeps "f(a, b), c" as two arguments.
                string[] argumentList = CodeSearch.SplitOutsideBrackets(arguments, ',', false);
                string converted = "";
                bool changed = false;
                for (int i = 0; i < argumentList.Length; i++)
                {
                    if (i > 0)
                    {
                        converted += ", ";
                    }
                    string argument = argumentList[i].Trim();
                    JavaToVBConverter.ArgumentConverter converter;
                    if (ParameterInfo.IsVariadic)
                    {
                        bool isArrayArgument = false;
                        string arrayType, arrayTypeArguments, arrayInitializer;
                        // When the vararg slot is filled by a single, last array creation that has
                        // an initializer, it already supplies the array and is passed through
                        // unconverted.
                        if (i == VarArgsIndex && i == argumentList.Length - 1
                            && ExpressionParser.TryParseArrayCreation(argument, out arrayType, out arrayTypeArguments, out arrayInitializer, false, false)
                            && arrayInitializer.Length > 0)
                        {
                            isArrayArgument = true;
                        }
                        // Every argument at or after VarArgsIndex uses the vararg parameter's
                        // converter. For parameters (String, int...) with VarArgsIndex 1 and
                        // arguments "s, 1, 2", arguments 1 and 2 both use Parameters[1].
                        if (i >= VarArgsIndex)
                        {
                            if (!isArrayArgument)
                            {
                                JavaToVBConverter.ArgumentConverter varArgsConverter = new JavaToVBConverter.ArgumentConverter(
                                    Parameters[VarArgsIndex].TypeName, Parameters[VarArgsIndex].GenericArguments, "");
                                if (varArgsConverter.TryConvert(ref argument))
                                {
                                    changed = true;
                                }
                            }
                            converted += argument;
                            continue;
                        }
                    }
                    // Non-vararg arguments use the converter of the parameter at the same index,
                    // given the call's qualifier and type arguments.
                    converter = Parameters[i].GetArgumentConverter(qualifier, typeArguments);
                    if (converter != null && converter.TryConvert(ref argument))
                    {
                        changed = true;
                    }
                    converted += argument;
                }
                // The code is rewritten only when a converter changed something. Arguments are
                // rejoined with ", ", so the original spacing inside the brackets is normalized.
                if (changed)
                {
                    int closeIndex = BracketHelper.FindClosing(code, openIndex);
                    if (closeIndex > -1)
                    {
                        // Replaces only the text between the brackets. With open 5 and close 12 it
                        // replaces the 6 characters at indexes 6 through 11.
                        code = CodeSearch.ReplaceRange(code, openIndex + 1, closeIndex - openIndex - 1, converted);
                    }
                }
            }
        }

        if (!IsConstructor)
        {
            // The qualifier is resolved for class-level calls and for methods owned by the module
            // type.
            if (scope == CallScope.ClassLevel || OwnerName == TypeTracker.Instance.ModuleName)
            {
                string resolvedQualifier;
                if (position < code.Length && CodeSearch.IsIdentifierAt(code, position, name, false, true, true)
                    && QualifierResolver.TryResolve(ref code, Name, qualifier, ref position, IsStatic, state.Imports, context, out resolvedQualifier))
                {
                    qualifier = resolvedQualifier;
                }
            }
        }

        // Adds the outer qualifier prefix built from depth, unless the call is already qualified
        // with it. Position and end shift by the prefix length, and qualifier becomes the prefix
        // without its trailing dot.
        if (qualifyWithOuter && qualifier != SpecialNames.OuterQualifier && position < code.Length
            && CodeSearch.IsIdentifierAt(code, position, name, false, true, true))
        {
            string prefix = CodeSearch.Repeat(depth, SpecialNames.OuterQualifier + ".");
            code = code.Insert(position, prefix);
            position = position + prefix.Length;
            end = end + prefix.Length;
            qualifier = prefix.TrimEnd('.');
        }

        if (!IsConstructor && position < code.Length && CodeSearch.IsIdentifierAt(code, position, name, false, true, true))
        {
            string qualifierToInsert = "";
            // When the source class is known, an unqualified call on an ambiguous class or an
            // inherited member gets an explicit owner or Me qualifier. Any existing reference with
            // the same name and qualifier is removed first so the list holds one entry for it.
            // Calls that are already qualified are only recorded.
            if (SourceClassName.Length > 0)
            {
                if (qualifier.Length == 0
                    && (MemberRegistry.Instance.IsAmbiguousClass(SourceClassName) || MemberRegistry.Instance.IsInheritedFrom(Name, SourceClassName)))
                {
                    if (IsStatic)
                    {
                        qualifierToInsert = OwnerName;
                    }
                    else
                    {
                        qualifierToInsert = "Me";
                    }
                    ReferenceTracker.Remove(Name, qualifierToInsert, references);
                    references.Add(new CallReference(qualifierToInsert, Name, SourceClassName, true));
                }
                else
                {
                    references.Add(new CallReference(qualifier, Name, SourceClassName, true));
                }
            }
            else if (qualifier.Length == 0)
            {
                if (MemberRegistry.Instance.IsAmbiguousMethod(Name) || MemberRegistry.Instance.IsShadowedMethod(Name)
                    || (IsProperty && MemberRegistry.Instance.IsAmbiguousMethod(PropertyName))
                    || (IsProperty && MemberRegistry.Instance.IsAmbiguousField(PropertyName))
                    || (IsProperty && MemberRegistry.Instance.IsShadowedMethod(PropertyName))
                    || (IsProperty && MemberRegistry.Instance.IsShadowedField(PropertyName)))
                {
                    if (IsStatic)
                    {
                        qualifierToInsert = OwnerName;
                    }
                    else
                    {
                        qualifierToInsert = "Me";
                    }
                }
            }
            // After inserting "Me." the position advances by 3, so it still points at the name.
            if (qualifierToInsert.Length > 0)
            {
                code = code.Insert(position, qualifierToInsert + ".");
                position = position + (qualifierToInsert + ".").Length;
            }
        }

        // The kind of property rewrite is chosen by name prefix, checking get first, then "is",
        // then set. Only one branch applies.
        if (IsProperty)
        {
            if (StringUtil.StartsWithWord(name, JavaKeywords.GetPrefix))
            {
                PropertyAccessConverter.ConvertGetter(ref code, position, references);
            }
            else if (StringUtil.StartsWithWord(name, "is"))
            {
                PropertyAccessConverter.ConvertIsGetter(ref code, position, references);
            }
            else if (StringUtil.StartsWithWord(name, JavaKeywords.SetPrefix))
            {
                PropertyAccessConverter.ConvertSetter(ref code, position, qualifier);
            }
        }
        return true;
    }

    /// <summary>
    /// Substitutes concrete type arguments for parameters whose type name equals a type parameter,
    /// matching names and arguments by index. Parameters are cloned into a new list, so the old
    /// Parameter objects are not modified. When the counts differ or either list is null, nothing
    /// changes.
    /// </summary>
    public void ResolveTypeParameters(List<string> typeParameterNames, List<string> typeArguments)
    {
        if (Parameters == null || Parameters.Count == 0)
        {
            return;
        }
        if (typeParameterNames != null && typeArguments != null && typeParameterNames.Count == typeArguments.Count)
        {
            List<Parameter> resolvedParameters = new List<Parameter>();
            for (int i = 0; i < Parameters.Count; i++)
            {
                Parameter parameter = Parameters[i].Clone;
                resolvedParameters.Add(parameter);
                for (int j = 0; j < typeParameterNames.Count; j++)
                {
                    if (Parameters[i].TypeName == typeParameterNames[j])
                    {
                        string typeName, genericArguments, arraySuffix;
                        InvocationParser.SplitTypeName(typeArguments[j], out typeName, out genericArguments, out arraySuffix);
                        string convertedArguments;
                        if (genericArguments.Length > 0)
                        {
                            convertedArguments = GenericsHelper.ConvertTypeArguments(genericArguments);
                        }
                        else
                        {
                            convertedArguments = "";
                        }
                        string convertedSuffix = arraySuffix;
                        parameter.SetType(JavaToVBConverter.TypeMapper.ToVBTypeName(typeName), convertedArguments, convertedSuffix);
                        // The first matching type parameter wins.
                        break;
                    }
                }
            }
            Parameters = resolvedParameters;
        }
    }

    /// <summary>
    /// Replaces ReturnType when its type name is one of the type parameters, using the argument at
    /// the same index and a fresh empty TypeContext. ReturnType is dereferenced, so this requires a
    /// function.
    /// </summary>
    public void ResolveReturnType(List<string> typeParameterNames, List<string> typeArguments)
    {
        if (typeParameterNames != null && typeArguments != null && typeParameterNames.Count == typeArguments.Count)
        {
            for (int i = 0; i < typeParameterNames.Count; i++)
            {
                if (ReturnType.TypeName == typeParameterNames[i])
                {
                    string javaTypeName, genericArguments, arraySuffix;
                    InvocationParser.SplitTypeName(typeArguments[i], out javaTypeName, out genericArguments, out arraySuffix);
                    string vbTypeName = JavaToVBConverter.TypeMapper.ToVBTypeName(javaTypeName);
                    TypeAdjuster.Normalize(ref genericArguments, ref arraySuffix);
                    ReturnType = new JavaToVBConverter.TypeReference(javaTypeName, vbTypeName, genericArguments, arraySuffix, new TypeContext());
                    return;
                }
            }
        }
    }
}

/// <summary>
/// Records a declared type and whether it is referenced.
/// </summary>
internal class TypeElement : TypeElementBase
{
    private bool hasCustomMembers;
    private bool hasFields;
    private bool hasMethods;

    public bool IsUsed { get; private set; }

    public TypeElement(string name, string fullName, TypeKind kind, List<string> modifiers, bool isNested, bool isPublic)
        : base(name, fullName, kind, modifiers, isNested, isPublic)
    {
    }

    public void MarkUsed()
    {
        IsUsed = true;
    }

    /// <summary>
    /// The field and method flags are stored only when the type has constructors or a body.
    /// Otherwise they keep their earlier values, which start as false.
    /// </summary>
    public void SetMembers(bool hasConstructors, bool hasBody, bool hasMethods, bool hasFields)
    {
        hasCustomMembers = hasConstructors || hasBody;
        if (hasCustomMembers)
        {
            this.hasMethods = hasMethods;
            this.hasFields = hasFields;
        }
    }

    /// <summary>
    /// Returns whether the type has custom members and passes out the stored field and method
    /// flags.
    /// </summary>
    public bool GetMembers(out bool hasFields, out bool hasMethods)
    {
        hasFields = this.hasFields;
        hasMethods = this.hasMethods;
        return hasCustomMembers;
    }

    /// <summary>
    /// True only for an enum that declares no constructors and no body.
    /// </summary>
    public bool IsSimpleEnum
    {
        get
        {
            return Kind == TypeKind.EnumType && !hasCustomMembers;
        }
    }

    /// <summary>
    /// Sets the same flag as MarkUsed.
    /// </summary>
    public void MarkInstantiated()
    {
        IsUsed = true;
    }
}
