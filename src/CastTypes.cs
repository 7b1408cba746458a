global using CastTypes = CastFunctions;

// A cast's VB type read back as a Variable's Java type (Util.ConvertCastFunctions, Variable.Replace): "(Of T)" -> "<T>", "()" -> "[]".
internal static partial class CastFunctions
{
	public static void AdjustSuffixes(ref string typeArguments, ref string arraySuffix)
	{
		typeArguments = extraPartExtraction.NormalizeGenerics(typeArguments);
		arraySuffix = arraySuffix.Replace('(', '[').Replace(')', ']');
	}

	public static void Normalize(ref string typeArguments, ref string arraySuffix) => AdjustSuffixes(ref typeArguments, ref arraySuffix);
}
