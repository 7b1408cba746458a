// Util's name for the record AddVariable gives
global using VariableInfo = ImportedMember;

using JavaToVBConverter;

// The symbol table's (SymbolTable.Members.cs) names for ImportedMember's members.
partial class ImportedMember
{
    // the name the field or local is renamed to ("" when it keeps its name)
    public string Copyright_LorriVik_g3731 => Alias;

    public void Copyright_LorriVik_g3736(ImportContainer reason, string newName) => SetOwner(reason, newName);

    public bool _g3763(ref string line, string className, ref int index, bool inExpression, ConversionPasses.ConversionState state) => ConvertGlobalReference(ref line, className, ref index, inExpression, state);

    public void _g3764(ref string line, string className, bool inExpression, ConversionPasses.ConversionState state) => ConvertClassReferences(ref line, className, inExpression, state);

    public void _g3765(ref string line, string globalClassName, string className, int nestingDepth, bool inExpression, ConversionPasses.ConversionState state) => ConvertMemberReferences(ref line, globalClassName, className, nestingDepth, inExpression, state);

    public void Copyright_LorriVik_g3766(ref string line, string className, bool inExpression, ConversionPasses.ConversionState state) => ConvertLocalReferences(ref line, className, inExpression, state);

    // the new name of a local renamed at its declaration ("" when it keeps its name)
    public string RenamedName => Alias;

    // the declared type, as the enumerator conversion (EnumeratorMethodConverter.cs) asks it
    public Variable TypeInfo => Mapping;

    // A statically imported member (ImportedType, ImportedType.cs): its unqualified uses get the type it comes from.
    public void Qualify(ref string code, string typeName, string typeSuffix, bool memberOption)
    {
        string qualifier = typeName + typeSuffix + ".";
        int index = -1;
        while ((index = StringHelper.FindIdentifier(code, Name, index + 1, false, true)) > -1)
        {
            if (!Identifiers.IsStandalone(code, index, Name, false))
                continue;
            code = code.Insert(index, qualifier);
            index += qualifier.Length;
        }
    }

    // the other way: "Type.member" becomes "member"
    public void Unqualify(ref string code, string typeName, string typeSuffix)
    {
        code = StringHelper.ReplaceWord(code, typeName + typeSuffix + "." + Name, Name, false, true);
    }
}

internal static partial class TypeNameParser
{
    // the type of an initializer ("new Foo<Bar>()"), for an implicitly typed declaration
    public static bool TryParseType(string expression, out string typeName, out string typeArguments, out string arraySuffix, bool deepSearch, bool useTargetLanguage) => Copyright_LorriVik_g2951._g2638(expression, out typeName, out typeArguments, out arraySuffix, deepSearch, useTargetLanguage);
}
