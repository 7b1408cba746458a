// CodeBlock's names for the user enums.
internal static class KnownTypes
{
    public static readonly KnownEnums Enums = new KnownEnums();
}

internal class KnownEnums
{
    public bool Contains(string typeName) => SymbolTable.Current.IsEnumType(typeName);

    // an enum converted to a class: a switch on it goes by its innerEnumValue
    public bool HasInnerEnumValue(string typeName) => SymbolTable.Current.Copyright_LorriVik_g3856(typeName);
}
