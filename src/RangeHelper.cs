// The element count of a from/to index range ("to - from", a number when both bounds are).
static class RangeHelper
{
	public static string GetCountFromBounds(string from_index, string to_index, out bool isConstantCount) => extraPartExtraction._g1728(from_index, to_index, out isConstantCount);
}
