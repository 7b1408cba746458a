/// <summary>
/// Enumerations of snippet colour categories and of two line-location kinds, each valued from zero.
/// </summary>
public enum SnippetColorItem
{
    KeywordItems,
    TypeItems,
    CommentItems,
    PreprocessorTermItems,
    StringLiteralItems,
    IncludeFilesOrModuleNames
}

internal enum LineLocations { SampleLocation, FileLocation };
