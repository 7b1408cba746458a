/// <summary>
/// Classifies Java control blocks, with NoBlock first as the zero default.
/// </summary>
internal enum ControlBlockType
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
