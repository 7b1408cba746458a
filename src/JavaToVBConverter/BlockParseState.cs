/// <summary>
/// Tracks brace parsing progress; WaitingForOpenBrace shares HeaderState's zero value.
/// </summary>
internal enum BlockParseState
{
	HeaderState,
	WaitingForOpenBrace = HeaderState,
	WaitingForClosingBrace
}
