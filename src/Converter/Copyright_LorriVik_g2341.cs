using System.Collections.Generic;

// The method records of one class that share a name are overloads (_g3725._g3738 marks them).
internal static class Copyright_LorriVik_g2341
{
	public static void _g2342(_g3725 method, Dictionary<string, List<_g3725>> methodsByClass)
	{
		if (method._g322 || !methodsByClass.TryGetValue(method._g1910, out List<_g3725> classMethods))
			return;
		foreach (_g3725 other in classMethods)
		{
			if (!other._g322 && other.Copyright_LorriVik_g506 == method.Copyright_LorriVik_g506)
			{
				other._g3738();
				method._g3738();
			}
		}
	}
}
