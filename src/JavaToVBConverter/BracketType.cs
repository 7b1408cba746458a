/// <summary>
/// Names the four bracket shapes, plus None for no bracket.
/// </summary>
internal enum BracketType
{
	Round,
	Square,
	Curly,
	Angle,
	None
}
