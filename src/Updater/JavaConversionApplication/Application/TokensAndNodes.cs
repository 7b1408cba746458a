/// <summary>
/// Enumerations for sample names, block kinds, enclosing-block kinds, header parse states and line
/// types, each valued from zero in declaration order. Sample ends with EOF, whose value 15 equals
/// the number of members before it. In BlockType, EnclosingBlockType and LineType, the first member
/// (UnknownBlock, NoBlock, Other) is also the default value.
/// </summary>
public enum Sample
{
    AnonymousInnerClasses,
    Arrays,
    Casting,
    Collections,
    Enums,
    FileHandling,
    ForLoops,
    FunctionalInterfaces,
    GenericClasses,
    GenericMethods,
    Inheritance,
    Interfaces,
    LogicalExpressions,
    Switch,
    WhileLoops,
    EOF
}

internal enum BlockType
{
    UnknownBlock,
    LockBlock,
    ClassBlock,
    EnumBlock,
    InterfaceBlock,
    SubBlock,
    FunctionBlock,
    FunctionLambdaBlock,
    SubLambdaBlock,
    IfBlock,
    ElseIfBlock,
    ElseBlock,
    SwitchBlock,
    DoWhileBlock,
    WhileBlock,
    ForBlock,
    TryBlock,
    CatchBlock,
    FinallyBlock,
    UsingBlock,
    TryWithResourceManagementBlock
}

internal enum EnclosingBlockType
{
    NoBlock,
    IfBlock,
    ElseIfBlock,
    ForBlock,
    WhileBlock,
    DoWhileBlock,
    SwitchBlock,
    OtherBlock
}

internal enum HeaderParseState
{
    HeaderState,
    WaitingForClosingBrace
}

internal enum LineType
{
    Other,
    AbstractMethodHeader,
    APIDeclaration,
    MethodHeader,
    ClassHeader,
    InterfaceHeader,
    EnumHeader,
    RecordHeader,
    AnnotationType,
    FieldDeclaration,
    ImportStatement,
    PackageStatement
}

