
// Run before each conversion (snippet, sample or folder): the converter's components start from a clean state.
internal static class UIState
{
	public static void SetUIForBusyState() => ConverterState.Reset();

	public static void Copyright_LorriVik_g76() => SetUIForBusyState();
}
