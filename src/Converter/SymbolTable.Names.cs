using System.Collections.Generic;
using JavaToVBConverter;

// Stage 2's names for the members of the symbol table that SymbolTable.Members.cs holds (it compiles with that file).
internal sealed partial class SymbolTable
{
    // SymbolTable.Members.cs's names for the type half (SymbolTable.cs; DeclareType makes every type a Copyright_LorriVik_g3751)
    public Copyright_LorriVik_g3751 _g2619 => (Copyright_LorriVik_g3751)CurrentTypeInfo;

    public Copyright_LorriVik_g3751 _g2620(string name, int arity = -1) => (Copyright_LorriVik_g3751)FindType(name, arity);

    public Copyright_LorriVik_g3751 Copyright_LorriVik_g2621(string name, int arity) => (Copyright_LorriVik_g3751)FindType(name, arity);

    public ImportedMember AddVariable(string name, bool isParameter, string typeName, int depth, bool isConstant, string genericSuffix, string arraySuffix, string methodName, bool isFunction, string javaType) => _g3830(name, isParameter, typeName, depth, isConstant, genericSuffix, arraySuffix, methodName, isFunction, javaType);

    public ImportedMember RegisterField(string name, bool stillPublic, bool isPublic, string typeName, string vbType, bool isConstant, bool isStatic, string genericSuffix, string arraySuffix, string javaType, string propertyName) => Copyright_LorriVik_g3831(name, isStatic, isPublic, typeName, vbType, isConstant, stillPublic, genericSuffix, arraySuffix, javaType, propertyName);

    public void RemoveScope(int depth) => _g379(depth);

    // the locals of a one-line lambda (depth -1) end with the line
    public void CommitLine() => _g3834();

    public bool IsDeclared(string name) => IsLocal(name);

    // ConverterState.Finish: the locals end with the conversion
    public void _g3933() => _g3835();

    public void RecordMethodRename(string name, bool isParameter, RenameKind kind) => _g3854(name, isParameter, kind);

    // The references to the symbols, per line (the records rewrite them in place; nothing is left pending).
    public void ReplaceFieldAccess(ref string line, string className, bool inDeclaration, ConversionPasses.ConversionState state, List<PendingReplacement> pending) => _g3764(ref line, className, inDeclaration, state);

    public void ReplaceMethodCalls(ref string line, string className, bool inDeclaration, ConversionPasses.ConversionState state, List<PendingReplacement> pending) => _g3742(ref line, className, inDeclaration, state);

    public void ReplaceStaticAccess(ref string line, string className, bool inDeclaration, ConversionPasses.ConversionState state, List<PendingReplacement> pending) => _g3765(ref line, className, inDeclaration, state);

    public void ReplaceLocalCalls(ref string line, string className, bool inDeclaration, ConversionPasses.ConversionState state, List<PendingReplacement> pending) => Copyright_LorriVik_g3766(ref line, className, inDeclaration, state);

    public void ReplacePropertyAccess(ref string line, string className, bool inDeclaration, ConversionPasses.ConversionState state, List<PendingReplacement> pending) => _g3840(ref line, className, inDeclaration, state);

    public void ReplaceIndexerAccess(ref string line, string className, bool inDeclaration, ConversionPasses.ConversionState state, List<PendingReplacement> pending) => _g3743(ref line, className, inDeclaration, state);

    public void ReplaceInheritedAccess(ref string line, ConversionPasses.ConversionState state, string className, bool inDeclaration, List<PendingReplacement> pending) => Copyright_LorriVik_g3841(ref line, state, className, inDeclaration);

    public void ReplaceEnumAccess(ref string line, string className, bool inDeclaration, ConversionPasses.ConversionState state, List<PendingReplacement> pending) => _g3842(ref line, className, inDeclaration, state);
}
