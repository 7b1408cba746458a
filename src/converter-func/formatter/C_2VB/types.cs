/// <summary>
/// Declares enumerations for interface kinds, comment kinds, indexer kinds and block kinds, plus an
/// interface for items that expose a number and text; none of it holds any logic.
/// </summary>
enum KnownInterfaceType {
  None,
  Iterable,
  Comparator,
  Comparable,
  Map,
  List,
  Collection,
  Closeable,
}
enum CommentType {
  Note,
  Warning,
  ToDo,
}
enum IndexerType {
  ArrayObjectType,
  GenericTypeWithIndexer,
  NonGenericTypeWithIndexer,
  /// <summary>
  /// None is declared last here, so its underlying value is 3, while in KnownInterfaceType None
  /// comes first and is 0, the default.
  /// </summary>
  None,
}
interface INumberedItem { int Number { get; } string Text { get; } }
namespace JavaToVBConverter {
  enum BlockType {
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
    TryWithResourceManagementBlock,
  }
}
