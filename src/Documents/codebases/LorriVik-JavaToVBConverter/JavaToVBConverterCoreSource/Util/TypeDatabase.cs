using System.Collections.Generic;

/// <summary>ConversionUtil's questions about the user types and variables, answered from the symbol table.</summary>
internal class TypeDatabase
{
    public static TypeDatabase Instance { get; } = new TypeDatabase();

    public bool IsInterface(string typeName, int arity) => SymbolTable.Current.HasInterface(typeName, arity);

    public bool IsStructure(string typeName) => SymbolTable.Current.IsStructureType(typeName);

    public bool InheritsFrom(string typeName, int arity, string baseTypeName, int baseArity) => SymbolTable.Current.InheritsFrom(typeName, arity, baseTypeName, baseArity);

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
