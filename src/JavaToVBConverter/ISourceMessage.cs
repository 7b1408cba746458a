/// <summary>
/// Read-only contract pairing a source line number with its message text.
/// </summary>
internal interface ISourceMessage
{
	int LineNumber
	{
		get;
	}
	string MessageText
	{
		get;
	}
}
