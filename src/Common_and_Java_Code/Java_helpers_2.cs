/*
 * Keeps a list of trimmed initializer lines for each current type name, read from
 * TypeContext._g3689._g2407, in one static dictionary shared by every call, and later writes them
 * into a generated private method. Lines arrive either as a whole block extracted by
 * _g1687._g1708, with its outer braces dropped, or one at a time through _g2034, which skips
 * duplicates. _g2032 emits the method, and the stored lines persist until the clearing method
 * runs.
 */
using System.Collections.Generic;

internal static class _g2028 {
	public const string _g2029 = "InstanceFieldsInitialized";
	public static void Copyright_LorriVik_g76()
	{
		initializerLinesByType.Clear();
	}

	public static void Copyright_LorriVik_g2031(List<string> lines, int index, bool flag1, bool flag2, out bool found)
	{
		if (extraPartExtraction.Copyright_LorriVik_g1746(lines, index, flag1 || flag2))
		{
			found = true;

			List<string> list = new List<string>();
			_g1687._g1708(lines, index, list);

			string text = TypeContext._g3689._g2407;

			for (int i = 0; i < list.Count; i++)
			{
				if (!initializerLinesByType.ContainsKey(text))
					initializerLinesByType.Add(text, new List<string>());

				// A brace line is dropped only when it is the first or last entry, so braces
				// inside the block are kept.
				if (!(i == 0 && list[i].Trim() == "{") && !(i == list.Count - 1 && list[i].Trim() == "}"))
					initializerLinesByType[text].Add(list[i].Trim());
			}
		}
		else
			found = false;
	}

	public static void _g2032(List<string> lines, int insertAfterIndex, string indent)
	{
		string text = TypeContext._g3689._g2407;
		if (!initializerLinesByType.ContainsKey(text))
			return;

		int index = insertAfterIndex;

		// Output after insertAfterIndex: the method header, {, each stored line prefixed with
		// _g3210._g3219, }, then an empty line.
		lines.Insert(++index, indent + "private void " + _g3210._g3222 + "()");
		lines.Insert(++index, indent + "{");

		foreach (string item in initializerLinesByType[text])
		{
			lines.Insert(++index, indent + _g3210._g3219 + item);
		}

		lines.Insert(++index, indent + "}");
		lines.Insert(++index, "");
	}

	public static bool _g2033(string line)
	{
		string text = TypeContext._g3689._g2407;

		if (initializerLinesByType.ContainsKey(text) && initializerLinesByType[text].Contains(line.Trim()))
			return true;

		return false;
	}

	public static void _g2034(string line)
	{
		string text = TypeContext._g3689._g2407;

		if (!initializerLinesByType.ContainsKey(text))
			initializerLinesByType.Add(text, new List<string>());

		if (!initializerLinesByType[text].Contains(line.Trim()))
			initializerLinesByType[text].Add(line.Trim());
	}

	public static bool _g2035
	{
		get { return TypeContext._g3689._g2407.Length > 0 && initializerLinesByType.ContainsKey(TypeContext._g3689._g2407); }
	}

	private static readonly Dictionary<string, List<string>> initializerLinesByType = new Dictionary<string, List<string>>();
}
