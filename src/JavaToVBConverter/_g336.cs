internal enum BlockParseState
{
	HeaderState,
	WaitingForClosingBrace
}
