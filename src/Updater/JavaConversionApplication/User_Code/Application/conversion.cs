internal enum VariableScope
{
    Local,
    ClassLevel,
    Global
}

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

internal enum CodeOrigin
{
    UserCode,
    CustomAssemblyCode,
    SystemAssemblyCode
}

internal enum MemberCategory
{
    None,
    Fields,
    Methods,
    Properties
}

public enum PrimitiveType
{
    None,
    Int,
    Long,
    Short,
    Byte,
    SByte,
    Double,
    Float,
    Decimal,
    Char,
    String,
    Boolean,
    UnsignedInt,
    UnsignedLong,
    UnsignedShort,
    IntPtr,
    UIntPtr,
    Date,
    Object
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
