/// <summary>
/// Tells original Java code from converted code; OriginalCode is the zero default.
/// </summary>
internal enum SourceCodeVersion
{
	OriginalCode,
	ConvertedCode
}
