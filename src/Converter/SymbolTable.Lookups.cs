// SymbolTable.Members.cs's name for the member kinds the renamer takes (Options._g223._g252)
// Util's name for the current type record, which counts the static fields a conversion meets
global using FieldUsageTracker = Copyright_LorriVik_g3751;
// the local or field record FindIdentifier gives (ImportedMember = ImportedMember)
global using DeclaredIdentifier = ImportedMember;
// ImportedMember's (ImportedMember.cs) names for the table and the type context
global using CodeConverter = SymbolTable;
global using ConversionSettings = TypeContext;

using System;
using System.Collections.Generic;

// The symbol table's questions about the locals, fields and methods in scope, and the per-line name fixes of stage 2.
internal sealed partial class SymbolTable
{
    public FieldUsageTracker FieldUsage => _g2619;

    // ImportedMember's names for the questions its parallel _g3725.cs asks by number
    public bool IsSpecialProperty(string name) => IsLocal(name);

    public bool IsSpecialField(string name) => _g2658(name);

    public bool NeedsInterfaceQualifier(string name) => _g2642(name);

    public bool IsQualifiedAlias(string newName) => _g2643(newName);

    public bool IsAliasOf(string name, string newName) => _g2645(name, newName);

    public void ConvertMemberAccess(ref string line, int index, string className, bool inExpression, JavaToVBConverter.ConversionPasses.ConversionState state) => _g3839(ref line, index, className, inExpression, state);

    public bool IsStructureType(string typeName) => Copyright_LorriVik_g3856(typeName);

    public bool _g3957(string typeName) => Copyright_LorriVik_g3856(typeName);

    // a user type other than an enum: a class, an interface or a structure (a reference to it is not a primitive)
    public bool _g2660(string typeName)
    {
        TypeSymbol type = FindType(typeName);
        return type != null && type.Kind != TypeKind.EnumType;
    }

    // A new conversion: the locals, fields and methods of the last one are forgotten.
    public void _g170() => Copyright_LorriVik_g76();

    // the locals end with the file
    public void Copyright_LorriVik_g171() => _g3835();

    // The innermost local or parameter of that name, else the field of the current class.
    public ImportedMember FindIdentifier(string name)
    {
        for (int i = Copyright_LorriVik_g2606.Count - 1; i >= 0; i--)
        {
            if (Copyright_LorriVik_g2606[i].Copyright_LorriVik_g506 == name)
                return Copyright_LorriVik_g2606[i];
        }
        return FindField(name);
    }

    private ImportedMember FindField(string name)
    {
        if (_g2607.TryGetValue(TypeContext._g3689._g2407, out List<ImportedMember> classFields))
            return classFields.Find(field => field.Copyright_LorriVik_g506 == name);
        return null;
    }

    // a plain name, or "this.name" (a field only)
    private ImportedMember FindDeclared(string expression)
    {
        string name = expression.Trim();
        bool fieldOnly = name.StartsWith("this.");
        if (fieldOnly)
            name = name.Substring(5);
        if (!Identifiers.IsIdentifier(name))
            return null;
        return fieldOnly ? FindField(name) : FindIdentifier(name);
    }

    // Whether the qualifier of a member call is a declared local, parameter or field (its type then decides the call's conversion).
    public bool _g2622(string qualifier) => FindDeclared(qualifier) != null;

    // The method of the current class that "name(arguments)" calls, by name and argument count.
    public _g3725 _g2690(string call)
    {
        int open = call.IndexOf('(');
        if (open < 1 || !_g2470.TryGetValue(TypeContext._g3689._g2407, out List<_g3725> classMembers))
            return null;
        string name = call.Substring(0, open).Trim();
        int close = call.LastIndexOf(')');
        string arguments = close > open ? call.Substring(open + 1, close - open - 1) : "";
        int argumentCount = arguments.Trim().Length == 0 ? 0 : LineText.SplitOutsideBrackets(arguments, ',', false).Length;
        return classMembers.Find(method => method.Copyright_LorriVik_g506 == name && (method._g1914 == argumentCount || method._g327 > -1 && argumentCount >= method._g327));
    }

    // A local or parameter whose name differs from that one only in case: VB reads an unqualified member of that name
    // as the local, so the member needs its qualifier; such a local is not declared a second time.
    // (A local of exactly that name hides the member in Java too, and needs nothing.)
    public bool _g2642(string name)
    {
        return Copyright_LorriVik_g2606.Exists(local => local.Copyright_LorriVik_g506 != name && string.Equals(local.Copyright_LorriVik_g506, name, StringComparison.OrdinalIgnoreCase));
    }

    // A local or parameter of exactly that name: in Java it hides the field of that name.
    public bool IsLocal(string name) => Copyright_LorriVik_g2606.Exists(local => local.Copyright_LorriVik_g506 == name);

    // The local of that name at that depth, when it is registered again: a lambda's parameter is registered for its line's
    // conversions (ConversionPasses.RegisterLambdaParameters) and again as Util.ConvertLambdaParameters writes the header.
    public ImportedMember FindRegistered(string name, int depth) =>
        Copyright_LorriVik_g2606.Find(local => local.Copyright_LorriVik_g506 == name && local.Copyright_LorriVik_g2481 == depth);

    // the renamed name of a member is a type's name: an unqualified use needs its qualifier
    public bool _g2643(string name) => IsKnownType(name);

    // a local or parameter was renamed to that name (in any case)
    public bool _g2644(string name)
    {
        return Copyright_LorriVik_g2606.Exists(local => string.Equals(local.Copyright_LorriVik_g3731, name, StringComparison.OrdinalIgnoreCase));
    }

    // a member renamed to newName: a local takes the new name (in any case) or the old one in another case, so an
    // unqualified use needs its qualifier
    public bool _g2645(string name, string newName)
    {
        return _g2642(name) || Copyright_LorriVik_g2606.Exists(local => string.Equals(local.Copyright_LorriVik_g506, newName, StringComparison.OrdinalIgnoreCase));
    }

    // The member of the current type of that name takes the kind the field declaration gives it.
    public void SetMemberKind(string name, bool isMethod, MemberKind kind)
    {
        if (CurrentTypeInfo == null)
            return;
        int index = CurrentTypeInfo.Members.FindIndex(member => member.Name == name && (member.Kind == MemberKind.Method) == isMethod);
        if (index < 0 || CurrentTypeInfo.Members[index].Kind == kind)
            return;
        MemberSymbol member = CurrentTypeInfo.Members[index];
        CurrentTypeInfo.Members[index] = new MemberSymbol(member.Name, kind, member.DeclaringType, member.IsConstructor, member.IsStatic, kind == MemberKind.PrivateField, member.IsAbstract, member.ReturnType, member.Parameters);
    }

    // The method being converted (the last one of the current class the table registered) and its new name, if renamed.
    public bool TryGetMethodRename(out string newName, out RenameKind kind)
    {
        _g3725 method = null;
        if (_g2470.TryGetValue(TypeContext._g3689._g2407, out List<_g3725> classMembers) && classMembers.Count > 0)
            method = classMembers[classMembers.Count - 1];
        if (method != null && method.Copyright_LorriVik_g3731.Length > 0)
        {
            newName = method.Copyright_LorriVik_g3731;
            kind = method._g3730;
            return true;
        }
        newName = "";
        kind = RenameKind.None;
        return false;
    }

    // Creations of an inner (non-static) user class get the enclosing instance as first argument, as its constructors
    // take it: "new Inner(a)" passes Me (or, inside another inner class, its own outer instance); "outer.new Inner(a)"
    // becomes "new Inner(outer, a)".
    public void FixTypeNames(ref string line, bool inDeclaration)
    {
        int index = -1;
        while ((index = LineText.IndexOfWord(line, "new", index + 1, false)) > -1)
        {
            int nameStart = index + 3;
            while (nameStart < line.Length && line[nameStart] == ' ')
                nameStart++;
            string name = Identifiers.QualifiedNameAt(line, nameStart);
            if (name.Length == 0)
                continue;
            TypeSymbol type = FindType(ResolveTypeName(name, TypeContext._g3689._g2399));
            if (type == null || !type.IsInnerClass)
                continue;

            int open = nameStart + name.Length;
            if (open < line.Length && line[open] == '<')
                open = Brackets.FindClosingAngle(line, open) + 1;
            if (open <= 0 || open >= line.Length || line[open] != '(')
                continue;

            string arguments = line.Substring(open + 1).TrimStart();
            if (arguments.StartsWith(AnonymousTypes.OuterInstanceName) || arguments.StartsWith("Me,") || arguments.StartsWith("this,"))
                continue;

            string enclosing;
            if (Identifiers.FollowsDot(line, index))
            {
                int dot = line.LastIndexOf('.', index);
                enclosing = Identifiers.LastQualifiedName(line, dot - 1);
                if (enclosing.Length == 0)
                    continue;
                int enclosingStart = dot - enclosing.Length;
                line = line.Remove(enclosingStart, index - enclosingStart);
                int removed = index - enclosingStart;
                index -= removed;
                open -= removed;
            }
            else
            {
                string outerName = type.FullName.Substring(0, Math.Max(0, type.FullName.LastIndexOf('.')));
                enclosing = TypeContext._g3689.IsInnerClass && TypeContext._g3689._g2399 != outerName ? AnonymousTypes.OuterInstanceName : VBKeywords.Me;
            }
            line = line.Insert(open + 1, enclosing + (arguments.StartsWith(")") ? "" : ", "));
        }
    }

    // An unqualified call of a method of the current type or its bases that a local names (in any case): VB would read
    // it as the local, so the call gets "Me." (or the class for a static method).
    public void FixVariableCase(ref string line, bool inDeclaration)
    {
        if (CurrentTypeInfo == null)
            return;
        List<MemberSymbol> methods = new List<MemberSymbol>(CurrentTypeInfo.Members);
        methods.AddRange(CurrentTypeInfo.BaseClassMembers);
        foreach (MemberSymbol method in methods)
        {
            if (method.Kind != MemberKind.Method || method.IsConstructor || !Copyright_LorriVik_g2606.Exists(local => string.Equals(local.Copyright_LorriVik_g506, method.Name, StringComparison.OrdinalIgnoreCase)))
                continue;
            int index = -1;
            while ((index = LineText.IndexOfWord(line, method.Name + "(", index + 1, true)) > -1)
            {
                if (Identifiers.FollowsDot(line, index))
                    continue;
                string qualifier = method.IsStatic ? CurrentTypeInfo.Name : VBKeywords.Me;
                line = line.Insert(index, qualifier + ".");
                index += qualifier.Length + 1;
            }
        }
    }

    // The locals and parameters in scope that were renamed: their remaining unqualified uses take the new name.
    public void ApplyNameFixes(ref string line)
    {
        foreach (ImportedMember local in Copyright_LorriVik_g2606)
        {
            if (local.Copyright_LorriVik_g3731.Length > 0 && local.Copyright_LorriVik_g3731 != local.Copyright_LorriVik_g506)
                line = LineText.ReplaceWord(line, local.Copyright_LorriVik_g506, local.Copyright_LorriVik_g3731, true, true);
        }
    }
}

// SymbolTable.Members.cs's calls on the current type record for what the table registers while converting.
internal static class TypeRecordMembers
{
    // a method or constructor header: the type knows it as a member (once per name and parameter count)
    public static void _g2475(this Copyright_LorriVik_g3751 type, _g3725 method)
    {
        MemberSymbol member = new MemberSymbol(method.Copyright_LorriVik_g506, MemberKind.Method, type.FullName, method._g322, method._g324, method._g2437, method._g3728, method.Copyright_LorriVik_g321 ? new ArgumentInfo("", method._g3729 == null ? "" : method._g3729.Name, "", "", false) : null, method._g2449 ?? new List<ArgumentInfo>());
        if (!type.Members.Exists(member.HasSameSignature))
            type.Members.Add(member);
    }

    // the type declares a constructor of its own
    public static void Copyright_LorriVik_g2476(this Copyright_LorriVik_g3751 type) => type.HasConstructor = true;
}

internal static partial class _g3587
{
    // the type arguments of a header ("<String, int[]>") in .NET names
    public static void Copyright_LorriVik_g3601(ref string typeArguments) => TypeArgumentConversion.Convert(ref typeArguments, false);
}

internal static partial class _g1628
{
    // The type arguments of a generic method call left to inference ("(Of String)"): the types of the arguments passed to
    // the parameters typed by a type parameter (a name no type has), in order; "" when one is not known.
    public static string Copyright_LorriVik_g1631(string code, int index, int length, List<ArgumentInfo> parameters)
    {
        int open = code.IndexOf('(', index);
        int close = open < 0 || open > index + length ? -1 : Brackets.FindClosing(code, open);
        if (close < 0 || parameters == null)
            return "";
        string[] arguments = LineText.SplitOutsideBrackets(code.Substring(open + 1, close - open - 1), ',', true);
        List<string> typeParameters = new List<string>();
        List<string> inferred = new List<string>();
        for (int i = 0; i < parameters.Count && i < arguments.Length; i++)
        {
            string typeName = parameters[i].TypeName;
            if (typeParameters.Contains(typeName) || !Identifiers.IsIdentifier(typeName) || SymbolTable._g3689.IsKnownType(typeName) || typeName.Length > 2 || !char.IsUpper(typeName[0]))
                continue;
            if (!TypeInference.TryInfer(arguments[i], out string argumentType, out string argumentTypeArguments, out string arraySuffix, false, true))
                return "";
            typeParameters.Add(typeName);
            inferred.Add(argumentType + argumentTypeArguments + arraySuffix);
        }
        return inferred.Count == 0 ? "" : "(Of " + string.Join(", ", inferred) + ")";
    }
}

// the records' (_g3725.cs, ImportedMember) names for CastTypes.Normalize (type arguments and array suffix of a renamed type)
internal static class QualifierHelper
{
    public static void _g3377(ref string typeArguments, ref string arraySuffix) => CastTypes.Normalize(ref typeArguments, ref arraySuffix);

    public static void Normalize(ref string typeArguments, ref string arraySuffix) => CastTypes.Normalize(ref typeArguments, ref arraySuffix);
}
