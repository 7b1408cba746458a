/// <summary>
/// Enumerations for lookup categories, collection kinds, member categories, declared type kinds,
/// identifier kinds and indexed object types. DeclaredTypeKind, IdentifierKind and
/// IndexedObjectType put None last, so their defaults are ClassType, PrivateField and
/// ArrayObjectType rather than None.
/// </summary>
internal enum LookupCategory
{
    TypesAndStaticMembers,
    BaseClasses,
    Members,
    BaseInterfaceMembers,
    BaseClassMembers
}

internal enum CollectionKind
{
    ListType,
    DictionaryType,
    ArrayType
}

internal enum MemberCategory
{
    None,
    Fields,
    Methods,
    Properties
}

public enum DeclaredTypeKind
{
    ClassType,
    InterfaceType,
    EnumType,
    DelegateType,
    RecordType,
    None
}

internal enum IdentifierKind
{
    PrivateField,
    NonPrivateField,
    Method,
    Local,
    None
}

internal enum IndexedObjectType
{
    ArrayObjectType,
    GenericTypeWithIndexer,
    NonGenericTypeWithIndexer,
    None
}
