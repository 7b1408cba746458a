/// <summary>
/// Follows the brace depth over successive lines from a starting depth; the block ends when the depth drops below it.
/// </summary>
internal class BlockTracker
{
	private readonly int startDepth;

	public BlockTracker(int depth = 0)
	{
		startDepth = depth;
		Depth = depth;
	}

	public int Depth { get; private set; }

	/// <summary>Whether the line changed the depth; blockEnded when it closed the block the tracking started in.</summary>
	public bool ProcessLine(string line, out bool blockEnded)
	{
		var balance = BlockHelper.BraceBalance(line);
		Depth += balance;
		blockEnded = Depth < startDepth;
		return balance != 0;
	}
}
