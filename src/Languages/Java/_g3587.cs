// Declaration-header helpers of the obfuscated build.
internal static partial class _g3587
{
	// The type named in a Javadoc link target ("Type#member(...)") becomes its .NET name; with convertParameterTypes,
	// so do the parameter types.
	public static void _g3607(ref string target, bool convertParameterTypes)
	{
		int end = 0;
		while (end < target.Length && (char.IsLetterOrDigit(target[end]) || target[end] == '_' || target[end] == '.' || target[end] == '$'))
			end++;
		if (convertParameterTypes)
		{
			int open = target.IndexOf('(', end);
			int close = open == -1 ? -1 : target.IndexOf(')', open);
			if (close > open + 1)
			{
				string[] parameters = target.Substring(open + 1, close - open - 1).Split(',');
				for (int i = 0; i < parameters.Length; i++)
					parameters[i] = _g3857._g3863(parameters[i].Trim());
				target = target.Substring(0, open + 1) + string.Join(", ", parameters) + target.Substring(close);
			}
		}
		if (end > 0)
			target = _g3857._g3863(target.Substring(0, end)) + target.Substring(end);
	}
}
