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

	/// <summary>The method's type parameters and its locals (parameters included) end with it.</summary>
	public static void ResetMethod()
	{
		TypeContext.Current.ResetMethod();
		SymbolTable.Current._g3933();
	}

	/// <summary>A note text left open by the previous line is queued, not continued.</summary>
	public static void BeginLine() => ConversionNotes.EndNote();
}
