global using Symbols = SymbolTable;
global using SymbolTables = SymbolTable;
global using TypeResolver = SymbolTable;
// the name of the table in the build of ConversionPasses (its copy there stays out)

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

// The user types and their members, filled by the symbol passes (extraPartExtraction) and asked by stage 2.
internal sealed partial class SymbolTable
{
    public static SymbolTable Current { get; } = new SymbolTable();

    public static SymbolTable Copyright_LorriVik_g3781
    {
        get { return Current; }
    }

    private readonly Dictionary<string, List<TypeSymbol>> userTypes = new Dictionary<string, List<TypeSymbol>>();

    // the type whose header stage 2 is converting (set by RegisterType)
    public TypeSymbol CurrentTypeInfo { get; private set; }

    public TypeSymbol DeclareType(string name, string fullName, int arity, TypeKind kind, List<string> modifiers, bool isNested, string sourceFile)
    {
        if (!userTypes.TryGetValue(fullName, out List<TypeSymbol> sameName))
        {
            sameName = new List<TypeSymbol>();
            userTypes.Add(fullName, sameName);
        }

        sameName.RemoveAll(type => type.Arity == arity);
        TypeSymbol declared = new Copyright_LorriVik_g3751(name, fullName, kind, modifiers, isNested, modifiers.Contains("public"));
        declared.Arity = arity;
        declared.SourceFile = sourceFile;
        sameName.Add(declared);
        return declared;
    }

    // Forgets the types of earlier conversions.
    public void Reset()
    {
        userTypes.Clear();
        CurrentTypeInfo = null;
        Copyright_LorriVik_g76();
    }

    public void Copyright_LorriVik_g86() => Reset();

    // By full name, by the end of a full name ("Outer.Inner" finds "pkg.Outer.Inner"), or by simple name.
    public TypeSymbol FindType(string name, int arity = -1)
    {
        if (userTypes.TryGetValue(name, out List<TypeSymbol> exact))
        {
            foreach (TypeSymbol type in exact)
            {
                if (arity < 0 || type.Arity == arity)
                    return type;
            }
        }

        foreach (List<TypeSymbol> sameName in userTypes.Values)
        {
            foreach (TypeSymbol type in sameName)
            {
                if ((arity < 0 || type.Arity == arity) && type.FullName.EndsWith("." + name, StringComparison.Ordinal))
                    return type;
            }
        }

        return null;
    }

    public bool IsKnownType(string name)
    {
        return FindType(name) != null;
    }

    public bool IsTypeName(string name) => IsKnownType(name);

    public bool TryFindType(string name, int arity, out TypeSymbol type)
    {
        type = FindType(name, arity);
        return type != null;
    }

    // An enum that stays a VB enum, no member beside its constants (the type record's IsSimpleEnum, _g3759): what the option "use nullable
    // enums for instances not converted to classes" makes nullable, with the enums that keep members when they are not converted to classes.
    public bool IsSimpleEnum(string typeName) => _g2620(typeName, 0) is { _g3759: true };

    public bool _g1843(string typeName) => IsSimpleEnum(typeName);

    public bool _g1862(string typeName) => IsSimpleEnum(typeName);

    public bool IsEnumType(string name)
    {
        TypeSymbol type = FindType(name);
        return type != null && type.Kind == TypeKind.EnumType;
    }

    public bool _g2635(string name) => IsEnumType(name);

    // Whether the current type declares a member of that name (an outer member of that name is then hidden;
    // "clone" stays a user call); before stage 2 has a current type, whether any user type does.
    public bool _g2658(string name)
    {
        if (CurrentTypeInfo != null)
            return CurrentTypeInfo.Members.Exists(member => member.Name == name);

        foreach (List<TypeSymbol> sameName in userTypes.Values)
        {
            foreach (TypeSymbol type in sameName)
            {
                if (type.Members.Exists(member => member.Name == name))
                    return true;
            }
        }
        return false;
    }

    public bool HasInterface(string name, int arity)
    {
        TypeSymbol type = FindType(name, arity);
        return type != null && type.Kind == TypeKind.InterfaceType;
    }

    // A name written in the code of 'context' (a type's full name): its nested types and enclosing scopes first.
    public string ResolveTypeName(string name, string context)
    {
        string scope = context;
        while (scope.Length > 0)
        {
            if (userTypes.ContainsKey(scope + "." + name))
                return scope + "." + name;
            int lastDot = scope.LastIndexOf('.');
            scope = lastDot > -1 ? scope.Substring(0, lastDot) : "";
        }

        TypeSymbol type = FindType(name);
        return type != null ? type.FullName : name;
    }

    // Stage 2 at a class header: makes the type current and adds its base class and interfaces to baseTypes.
    public void RegisterType(string fullName, int arity, HashSet<BaseTypeReference> baseTypes)
    {
        TypeSymbol type = FindType(fullName, arity);
        if (type == null)
        {
            int lastDot = fullName.LastIndexOf('.');
            type = DeclareType(fullName.Substring(lastDot + 1), fullName, arity, TypeKind.ClassType, new List<string>(), false, "");
        }

        CurrentTypeInfo = type;

        if (type.BaseType != null)
            baseTypes.Add(type.BaseType);
        foreach (BaseTypeReference implemented in type.Interfaces)
            baseTypes.Add(implemented);
    }

    // Stage 2 once the class is the current type: its fields, as the symbol passes found them, become the field records
    // that qualify their uses (an inner class's use of an outer field goes through its outer instance).
    public void RegisterFields()
    {
        foreach (MemberSymbol field in CurrentTypeInfo == null ? new List<MemberSymbol>() : CurrentTypeInfo.Members)
        {
            if ((field.Kind == MemberKind.PrivateField || field.Kind == MemberKind.NonPrivateField) && FindField(field.Name) == null)
                RegisterField(field.Name, false, !field.IsPrivate, CurrentTypeInfo.Name, field.ReturnType.TypeName, false, field.IsStatic, field.ReturnType.GenericArguments, field.ReturnType.ArraySuffix, field.ReturnType.TypeName, "");
        }
    }

    // The symbol passes register a type's records with the type current, as its conversion has it.
    public void WithCurrentType(TypeSymbol type, Action register)
    {
        TypeSymbol previous = CurrentTypeInfo;
        CurrentTypeInfo = type;
        TypeContext.Current.EnterClass(type.Name, type.TypeParameters, null, type.Kind);
        register();
        TypeContext.Current.ExitClass();
        CurrentTypeInfo = previous;
    }

    public BaseTypeReference FindBaseType(string fullName, int arity)
    {
        TypeSymbol type = FindType(fullName, arity);
        return type == null ? null : type.BaseType;
    }

    // The methods the type declares.
    public List<MemberSymbol> GetMembers(string typeName)
    {
        TypeSymbol type = FindType(typeName);
        return type == null ? null : type.Members.FindAll(member => member.Kind == MemberKind.Method);
    }

    public void AddMember(string typeFullName, MemberSymbol member)
    {
        TypeSymbol type = FindType(typeFullName);
        if (type != null)
            type.Members.Add(member);
    }

    // A member of the current type: its declared type and kind.
    public bool TryGetMember(string name, out string memberType, out MemberKind memberKind)
    {
        if (CurrentTypeInfo != null)
        {
            foreach (MemberSymbol member in CurrentTypeInfo.Members)
            {
                if (member.Name == name)
                {
                    memberType = member.ReturnType == null ? "" : member.ReturnType.TypeName;
                    memberKind = member.Kind;
                    return true;
                }
            }
        }

        memberType = "";
        memberKind = MemberKind.None;
        return false;
    }

    // Whether the base type or one of its own bases declares the method (for Overloads).
    public bool BaseTypeHasMethod(string baseTypeName, string methodName)
    {
        foreach (TypeSymbol type in SelfAndBases(FindType(baseTypeName), true, false))
        {
            if (type.Members.Exists(member => member.Kind == MemberKind.Method && !member.IsConstructor && !member.IsPrivate && member.Name == methodName))
                return true;
        }
        return false;
    }

    // The type and its bases (base classes, interfaces or both, theirs included) that the table holds, nearest first, each once.
    private IEnumerable<TypeSymbol> SelfAndBases(TypeSymbol type, bool baseClasses, bool interfaces)
    {
        HashSet<TypeSymbol> visited = new HashSet<TypeSymbol>();
        Queue<TypeSymbol> pending = new Queue<TypeSymbol>();
        if (type != null)
            pending.Enqueue(type);

        while (pending.Count > 0)
        {
            type = pending.Dequeue();
            if (!visited.Add(type))
                continue;
            yield return type;
            foreach (BaseTypeReference baseType in DirectBases(type, baseClasses, interfaces))
            {
                TypeSymbol found = FindType(baseType.QualifiedName);
                if (found != null)
                    pending.Enqueue(found);
            }
        }
    }

    private static List<BaseTypeReference> DirectBases(TypeSymbol type, bool baseClasses, bool interfaces)
    {
        List<BaseTypeReference> bases = interfaces ? new List<BaseTypeReference>(type.Interfaces) : new List<BaseTypeReference>();
        if (baseClasses && type.BaseType != null)
            bases.Add(type.BaseType);
        return bases;
    }

    // Whether the type is the base type or derives from it (base classes and interfaces, theirs included).
    public bool InheritsFrom(string typeName, int arity, string baseTypeName, int baseArity)
    {
        foreach (TypeSymbol type in SelfAndBases(FindType(typeName, arity), true, true))
        {
            if ((type.FullName == baseTypeName || type.Name == baseTypeName) && type.Arity == baseArity)
                return true;
            if (DirectBases(type, true, true).Exists(baseType => baseType.QualifiedName == baseTypeName || baseType.QualifiedName.EndsWith("." + baseTypeName)))
                return true;
        }
        return false;
    }

    // The interface (or one it extends) that declares the method, for an "Implements I.M" clause; signatures match by parameter count.
    public bool TryFindImplementingInterface(string interfaceName, int arity, string methodName, int parameterCount, string signature, string returnSignature, out string declaringType, bool isRecursive)
    {
        foreach (TypeSymbol type in SelfAndBases(FindType(interfaceName, arity), false, true))
        {
            if (type.Members.Exists(member => member.Kind == MemberKind.Method && member.Name == methodName && member.ParameterCount == parameterCount))
            {
                declaringType = type.FullName;
                return true;
            }
        }

        declaringType = "";
        return false;
    }

    // Whether "name(arguments)" calls a void method of the current type or of its base classes, or a void static method of the .NET library.
    public bool IsVoidMethodCall(string call)
    {
        int open = call.IndexOf('(');
        if (open < 1 || !call.TrimEnd().EndsWith(")"))
            return false;

        string name = call.Substring(0, open).Trim();
        string arguments = call.Substring(open + 1, call.TrimEnd().Length - open - 2);
        int argumentCount = arguments.Trim().Length == 0 ? 0 : extraPartExtraction.SplitTopLevel(arguments, ',').Count;
        if (IsVoidLibraryCall(name, argumentCount))
            return true;
        if (CurrentTypeInfo == null)
            return false;
        Predicate<MemberSymbol> isCalled = member => member.Kind == MemberKind.Method && !member.IsConstructor && member.Name == name && member.ParameterCount == argumentCount;

        MemberSymbol called = CurrentTypeInfo.Members.Find(isCalled) ?? CurrentTypeInfo.BaseClassMembers.Find(isCalled);
        return called != null && called.ReturnType == null;
    }

    // "System.Console.WriteLine" or, with System imported, "Console.WriteLine": every overload with that many arguments is void
    private static bool IsVoidLibraryCall(string name, int argumentCount)
    {
        int dot = name.LastIndexOf('.');
        if (dot < 1)
            return false;
        string typeName = name.Substring(0, dot), methodName = name.Substring(dot + 1);
        foreach (var assembly in new[] {typeof(object).Assembly, typeof(Uri).Assembly})
        {
            Type type = assembly.GetType(typeName) ?? assembly.GetType("System." + typeName);
            if (type == null)
                continue;
            var overloads = Array.FindAll(type.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static),
                method => method.Name == methodName && method.GetParameters().Length == argumentCount);
            return overloads.Length > 0 && Array.TrueForAll(overloads, method => method.ReturnType == typeof(void));
        }
        return false;
    }

    // BaseInterfaceMembers pass: the members of the type's interfaces and of the interfaces they extend.
    public void AddInterfaceMembers(string fullName)
    {
        TypeSymbol type = FindType(fullName);
        if (type == null)
            return;

        type.InterfaceMembers.Clear();
        HashSet<TypeSymbol> visited = new HashSet<TypeSymbol> { type };
        Queue<BaseTypeReference> pending = new Queue<BaseTypeReference>(type.Interfaces);
        while (pending.Count > 0)
        {
            TypeSymbol implemented = FindType(pending.Dequeue().QualifiedName);
            if (implemented == null || !visited.Add(implemented))
                continue;

            type.InterfaceMembers.AddRange(implemented.Members);
            foreach (BaseTypeReference extended in implemented.Interfaces)
                pending.Enqueue(extended);
        }
    }

    // BaseClassMembers pass: the members the type inherits from its base classes, nearest first.
    public void AddInheritedMembers(string fullName)
    {
        TypeSymbol type = FindType(fullName);
        if (type == null)
            return;

        type.BaseClassMembers.Clear();
        foreach (TypeSymbol baseType in SelfAndBases(type, true, false))
        {
            if (baseType != type)
                type.BaseClassMembers.AddRange(baseType.Members.FindAll(member => !member.IsConstructor));
        }
    }

    // The parameters of a method header line; the counts leave out and tell of a trailing parameter array.
    public void ParseCall(string line, string name, string className, out int parameterCount, out int fixedParameterCount, out bool hasParamArray, out List<ArgumentInfo> parameters)
    {
        parameters = extraPartExtraction.ParseParameters(line);
        parameterCount = parameters.Count;
        hasParamArray = parameterCount > 0 && parameters[parameterCount - 1].IsParamArray;
        fixedParameterCount = hasParamArray ? parameterCount - 1 : parameterCount;
    }

    // Whether a header's parameters have the types of a declared member's (package qualifiers and type arguments aside).
    public bool ParametersMatch(List<ArgumentInfo> arguments, List<ArgumentInfo> parameters)
    {
        int argumentCount = arguments == null ? 0 : arguments.Count;
        if (argumentCount != parameters.Count)
            return false;

        for (int i = 0; i < argumentCount; i++)
        {
            string argumentType = arguments[i].TypeName.Substring(arguments[i].TypeName.LastIndexOf('.') + 1);
            string parameterType = parameters[i].TypeName.Substring(parameters[i].TypeName.LastIndexOf('.') + 1);
            if (argumentType != parameterType || arguments[i].ArraySuffix != parameters[i].ArraySuffix)
                return false;
        }
        return true;
    }

    // Interface methods that the current (abstract) class neither declares nor inherits: VB needs them declared MustOverride.
    public List<MemberSymbol> GetUnimplementedAbstractMembers()
    {
        List<MemberSymbol> missing = new List<MemberSymbol>();
        if (CurrentTypeInfo == null)
            return missing;

        foreach (MemberSymbol required in CurrentTypeInfo.InterfaceMembers)
        {
            if (required.Kind != MemberKind.Method || !required.IsAbstract)
                continue;
            if (CurrentTypeInfo.Members.Exists(required.HasSameSignature) || CurrentTypeInfo.BaseClassMembers.Exists(required.HasSameSignature) || missing.Exists(required.HasSameSignature))
                continue;
            missing.Add(required);
        }
        return missing;
    }

    // Whether the type or one of its bases implements java.io.Serializable.
    public bool NeedsSerializable(string fullName, int arity)
    {
        foreach (TypeSymbol type in SelfAndBases(FindType(fullName, arity), true, true))
        {
            if (DirectBases(type, true, true).Exists(baseType => baseType.QualifiedName == "Serializable" || baseType.QualifiedName == "java.io.Serializable"))
                return true;
        }
        return false;
    }

    // aliases maps a name as written in the code to the name it stands for (import aliases); RestoreAliases undoes it.
    public void ApplyAliases(ref string line, Dictionary<string, string> aliases)
    {
        foreach (KeyValuePair<string, string> alias in aliases)
            line = ReplaceName(line, alias.Key, alias.Value);
    }

    public void ApplyReplacements(ref string line, Dictionary<string, string> replacements) => ApplyAliases(ref line, replacements);

    public void RestoreAliases(ref string line, Dictionary<string, string> aliases)
    {
        foreach (KeyValuePair<string, string> alias in aliases)
            line = ReplaceName(line, alias.Value, alias.Key);
    }

    private static string ReplaceName(string line, string name, string replacement)
    {
        if (name.Length == 0 || line.IndexOf(name, StringComparison.Ordinal) == -1)
            return line;

        return Regex.Replace(line, @"(?<![\w.])" + Regex.Escape(name) + @"(?!\w)", replacement.Replace("$", "$$"));
    }
}
