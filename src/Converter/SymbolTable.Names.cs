// Stage 2's names for the members of the symbol table that _g3689.cs holds (it compiles with that file).
internal sealed partial class _g3827
{
    public Copyright_LorriVik_g3761 AddVariable(string name, bool isParameter, string typeName, int depth, bool isConstant, string genericSuffix, string arraySuffix, string methodName, bool isFunction, string javaType) => _g3830(name, isParameter, typeName, depth, isConstant, genericSuffix, arraySuffix, methodName, isFunction, javaType);

    public Copyright_LorriVik_g3761 RegisterField(string name, bool stillPublic, bool isPublic, string typeName, string vbType, bool isConstant, bool isStatic, string genericSuffix, string arraySuffix, string javaType, string propertyName) => Copyright_LorriVik_g3831(name, stillPublic, isPublic, typeName, vbType, isConstant, isStatic, genericSuffix, arraySuffix, javaType, propertyName);

    public void RemoveScope(int depth) => _g379(depth);

    // the locals of a one-line lambda (depth -1) end with the line
    public void CommitLine() => _g3834();

    public bool IsDeclared(string name) => _g3847(name);

    // ConverterState.Finish: the locals end with the conversion
    public void _g3933() => _g3835();

    public void RecordMethodRename(string name, bool isParameter, RenameKind kind) => _g3854(name, isParameter, kind);
}
