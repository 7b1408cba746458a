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
	}

	public static void ResetType() => TypeReplacements.Reset();

	public static void ResetMethod() => TypeContext.Current.ResetMethod();

	/// <summary>A note text left open by the previous line is queued, not continued.</summary>
	public static void BeginLine() => ConversionNotes.EndNote();
}
