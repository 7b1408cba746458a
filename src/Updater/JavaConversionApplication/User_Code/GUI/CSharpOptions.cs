/// <summary>
/// Language identifiers, where VBCode is first with value 0 and so is the default.
/// </summary>
public enum CodeLanguage
{
    VBCode,
    CPlusCode,
    JavaCode,
    CSharpCode,
    PythonCode,
    FooCode
}
