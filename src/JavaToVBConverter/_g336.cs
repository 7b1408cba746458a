internal enum BlockParseState
{
	WaitingForOpenBrace,
	WaitingForClosingBrace
}
