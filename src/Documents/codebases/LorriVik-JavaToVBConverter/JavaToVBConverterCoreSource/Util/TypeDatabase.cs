using System.Collections.Generic;

/// <summary>ConversionUtil's questions about the user types and variables, answered from the symbol table.</summary>
internal class TypeDatabase
{
    public static TypeDatabase Instance { get; } = new TypeDatabase();

    public bool IsInterface(string typeName, int arity) => SymbolTable.Current.HasInterface(typeName, arity);

    public bool IsStructure(string typeName) => SymbolTable.Current.IsStructureType(typeName);

    /// <summary>Whether the type is the base type or derives from it (base classes and interfaces, theirs included).</summary>
    public bool InheritsFrom(string typeName, int arity, string baseTypeName, int baseArity)
    {
        TypeSymbol type = SymbolTable.Current.FindType(typeName, arity);
        HashSet<TypeSymbol> visited = new HashSet<TypeSymbol>();
        Queue<TypeSymbol> pending = new Queue<TypeSymbol>();
        if (type != null)
            pending.Enqueue(type);
        while (pending.Count > 0)
        {
            type = pending.Dequeue();
            if (!visited.Add(type))
                continue;
            if ((type.FullName == baseTypeName || type.Name == baseTypeName) && type.Arity == baseArity)
                return true;
            List<BaseTypeReference> bases = new List<BaseTypeReference>(type.Interfaces);
            if (type.BaseType != null)
                bases.Add(type.BaseType);
            foreach (BaseTypeReference baseType in bases)
            {
                if (baseType.QualifiedName == baseTypeName || baseType.QualifiedName.EndsWith("." + baseTypeName))
                    return true;
                TypeSymbol found = SymbolTable.Current.FindType(baseType.QualifiedName);
                if (found != null)
                    pending.Enqueue(found);
            }
        }
        return false;
    }

    /// <summary>A local in scope declared with a pointer type ("int* p").</summary>
    public bool IsPointerVariable(string name)
    {
        ImportedMember local = SymbolTable.Current.LocalsInScope.FindLast(candidate => candidate.Name == name);
        return local != null && local.Mapping != null && local.Mapping.JavaType.TrimEnd().EndsWith("*");
    }

    /// <summary>A field of the type being converted (its references get Me or the type as qualifier).</summary>
    public bool IsMemberVariable(string name) =>
        SymbolTable.Current.TryGetMember(name, out _, out MemberKind kind) && (kind == MemberKind.PrivateField || kind == MemberKind.NonPrivateField);
}

/// <summary>With App.LogUnknownTypes, the type names the converter knows nothing of go to the process log.</summary>
internal static class UnknownTypeLog
{
    public static void Add(string typeName)
    {
        if (typeName.Length > 0 && !SymbolTable.Current.IsKnownType(typeName) && !TypeInference.IsPrimitiveType(typeName))
            ConversionLog.RecordProcess("unknown type " + typeName, 0, nameof(UnknownTypeLog));
    }
}
