global using DeclaredField = PendingReplacement;
using System.Collections.Generic;

/// <summary>A replacement the symbol table found for a line, applied after the line's other conversions.</summary>
internal class PendingReplacement
{
	public string Original { get; }
	public string Replacement { get; }

	public PendingReplacement(string original, string replacement)
	{
		Original = original;
		Replacement = replacement;
	}
}

internal static class PendingReplacements
{
	public static void Apply(ref string line, List<PendingReplacement> replacements)
	{
		foreach (var replacement in replacements)
			line = LineText.ReplaceWord(line, replacement.Original, replacement.Replacement, false, true);
		replacements.Clear();
	}
}

/// <summary>Renames a method type parameter named like a type parameter of its class (TypeContext.PendingRename, "old=new").</summary>
internal static class TypeParameterRenaming
{
	public static void Apply(ref string line, string rename)
	{
		var separator = rename.IndexOf('=');
		if (separator > 0)
			line = LineText.ReplaceWord(line, rename.Substring(0, separator), rename.Substring(separator + 1), false, true);
	}
}

/// <summary>What the statements of a converted snippet need from the VB file options.</summary>
internal static class SnippetAnalysis
{
	/// <summary>A local declared without a type ("Dim x = ...") needs Option Infer.</summary>
	public static bool NeedsOptionInfer { get; private set; }

	public static void Reset() => NeedsOptionInfer = false;

	public static void RequireOptionInfer() => NeedsOptionInfer = true;

	public static void Record(string line)
	{
		var text = line.Trim();
		if (!text.StartsWith("Dim "))
			return;
		var assignIndex = text.IndexOf('=');
		var declaration = assignIndex == -1 ? text : text.Substring(0, assignIndex);
		if (assignIndex > -1 && declaration.IndexOf(" As ", System.StringComparison.Ordinal) == -1)
			NeedsOptionInfer = true;
	}
}

/// <summary>Type suffixes of numeric literals (Java "1.5D" -> VB "1.5R"), as NumberUtil fixes them.</summary>
internal static class NumericSuffixes
{
	public static void Replace(ref string line, string javaSuffix, string vbSuffix) => NumberUtil.FixNumericLiterals(ref line);
}
