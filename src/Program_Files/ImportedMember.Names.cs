using JavaToVBConverter;

// The symbol table's (_g3689.cs) names for ImportedMember's members.
partial class ImportedMember
{
    // the name the field or local is renamed to ("" when it keeps its name)
    public string Copyright_LorriVik_g3731 => Alias;

    public void Copyright_LorriVik_g3736(ImportContainer reason, string newName) => SetOwner(reason, newName);

    public bool _g3763(ref string line, string className, ref int index, bool inExpression, ConversionPasses.ConversionState state) => ConvertGlobalReference(ref line, className, ref index, inExpression, state);

    public void _g3764(ref string line, string className, bool inExpression, ConversionPasses.ConversionState state) => ConvertClassReferences(ref line, className, inExpression, state);

    public void _g3765(ref string line, string globalClassName, string className, int nestingDepth, bool inExpression, ConversionPasses.ConversionState state) => ConvertMemberReferences(ref line, globalClassName, className, nestingDepth, inExpression, state);

    public void Copyright_LorriVik_g3766(ref string line, string className, bool inExpression, ConversionPasses.ConversionState state) => ConvertLocalReferences(ref line, className, inExpression, state);
}
