/// <summary>
/// Resets the per-file, per-type, per-method and per-line state of the stage 2 helpers as the main pass enters each scope.
/// </summary>
internal static class ScopeTracker
{
	public static void ResetFile()
	{
		ImportResolver.Reset();
		LineTracker.Reset();
		SnippetAnalysis.Reset();
		AnonymousTypes.ResetFile();
	}

	public static void ResetType() => TypeReplacements.Reset();

	public static void ResetMethod() => AnonymousTypes.ResetMethod();

	public static void BeginLine() => ConversionNotes.ClearPending();
}
