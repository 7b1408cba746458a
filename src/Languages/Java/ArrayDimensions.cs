// The sizes in an array creation's brackets: "[3][4]" gives "3", "4" (empty brackets give nothing).
internal static class ArrayDimensions
{
	public static System.Collections.Generic.List<string> GetSizes(string brackets)
	{
		var sizes = new System.Collections.Generic.List<string>();
		int open = brackets.IndexOf('[');
		while (open > -1)
		{
			int close = Brackets.FindClosing(brackets, open);
			if (close == -1)
				break;
			string size = Brackets.GetTextBetween(brackets, open, close).Trim();
			if (size.Length > 0)
				sizes.Add(size);
			open = brackets.IndexOf('[', close + 1);
		}
		return sizes;
	}
}
