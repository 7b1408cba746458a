internal static class ConverterState
{
	/// <summary>
	/// Resets the state held by the converter's components.
	/// </summary>
	public static void Reset()
	{
		App.Copyright_LorriVik_g86();
		ConversionLog.DeleteProcessFile();
		SymbolTable.Copyright_LorriVik_g3781.Copyright_LorriVik_g86();
		RequiredImports._g3207();
		_g780.Copyright_LorriVik_g86();
		JavaToVBConverter._g3705.Copyright_LorriVik_g3716();
		JavaToVBConverter._g3727.Copyright_LorriVik_g86();
		JavaToVBConverter._g3739.Copyright_LorriVik_g86();
		_g2028.Copyright_LorriVik_g76();
		_g2047.Copyright_LorriVik_g86();
		_g1700.Copyright_LorriVik_g1706();
		_g890.Copyright_LorriVik_g86();
		_g879.Copyright_LorriVik_g86();
		_g1833.Copyright_LorriVik_g86();
	}

	/// <summary>
	/// Resets all memory in the <c>Analyzer</c> classes. To use when the conversion only analyzes and doesn't convert.
	/// </summary>
	public static void ResetAnalyzers()
	{
		_g2548.Copyright_LorriVik_g901();
		_g890.Copyright_LorriVik_g901();
		_g3504._g3512();
	}

	public static void PrepareConversion()
	{
		SymbolTable.Copyright_LorriVik_g3781._g170();
	}

	public static void ClearCaches()
	{
		_g2719.Copyright_LorriVik_g171();
		_g2137.Copyright_LorriVik_g171();
		TypeInference.Copyright_LorriVik_g171();
		SymbolTable.Copyright_LorriVik_g3781.Copyright_LorriVik_g171();
	}

	public static void BeginParse(System.Text.StringBuilder code, int lineNumber = -1)
	{
		_g3324._g3342();
	}

	public static void EndParse()
	{
		_g3324._g3342();
	}

	public static void BeginConversion()
	{
		_g3324._g3342();
	}

	public static void EndConversion()
	{
		_g3324._g3342();
	}

	public static void Finish()
	{
		_g3324._g3342();
		SymbolTable.Copyright_LorriVik_g3781._g3933();
	}
}
