// Words the conversion writes into a line to carry a fact to a later step.
internal static class Markers
{
	// on a field that stays Public inside a private or protected type, where Util otherwise makes Public members Friend
	public const string PublicMarker = "TangibleTempPublic";
}
