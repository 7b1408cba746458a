/// <summary>
/// Tells whether the source comes from a sample or from a file.
/// </summary>
internal enum SourceLocationKind
{
	SampleLocation,
	FileLocation
}
