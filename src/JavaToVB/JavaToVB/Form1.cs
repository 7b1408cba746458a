/*
 * Fills the code editor's context menu with sample entries and handles a sample click. A click
 * loads that sample's Java text, converts it with the extended library option on, and shows both
 * the source and the output in the editor. Each menu tag is an enum member name that
 * Samples.GetSourceAndTarget parses back into a Sample value.
 */
#region using

using System;

#endregion

namespace JavaToVBConverter
{
	internal static class SampleMenu
	{
		public static void SampleMenu_Click(bool convert, string source)
		{
			// Clicks are ignored while Converter.Convert is running, since its DoEvents loop can
			// dispatch menu clicks mid-conversion.
			if (App._modifying)
			{
				return;
			}

			string sourceCode;
			string targetCode;
			// An unrecognised name yields empty source, which then gets converted as an empty
			// string.
			Samples.GetSourceAndTarget(source, out sourceCode, out targetCode);

			UIState.SetUIForBusyState();
			// _updating stays set across both the conversion and the editor update, and the
			// finally block clears it even if Convert throws.
			App._updating = true;
			try
			{
				string targetText = Converter.Convert(sourceCode, true, "");

				// When convert is false the conversion still runs, but its result is discarded and
				// the editor is left unchanged.
				if (convert)
				{
					Form1.CodeEditor.SourceText = sourceCode;
					Form1.CodeEditor.SetText(targetText);
				}
			}
			finally
			{
				App._updating = false;
			}
		}

		public static void InitializeSampleMenu()
		{
			// The tag must match an enum member name exactly, because GetSourceAndTarget calls
			// Enum.TryParse on it. Fourteen samples are listed here, and Annotations is not among
			// them.
			Form1.CodeEditor.AddToContextMenu("Anonymous Inner Classes", Sample.AnonymousInnerClasses.ToString());
			Form1.CodeEditor.AddToContextMenu("Arrays", Sample.Arrays.ToString());
			Form1.CodeEditor.AddToContextMenu("Casting", Sample.Casting.ToString());
			Form1.CodeEditor.AddToContextMenu("Collections", Sample.Collections.ToString());
			Form1.CodeEditor.AddToContextMenu("Enums", Sample.Enums.ToString());
			Form1.CodeEditor.AddToContextMenu("File Handling", Sample.FileHandling.ToString());
			Form1.CodeEditor.AddToContextMenu("For Loops", Sample.ForLoops.ToString());
			Form1.CodeEditor.AddToContextMenu("Functional Interfaces", Sample.FunctionalInterfaces.ToString());
			Form1.CodeEditor.AddToContextMenu("Generic Classes", Sample.GenericClasses.ToString());
			Form1.CodeEditor.AddToContextMenu("Generic Methods", Sample.GenericMethods.ToString());
			Form1.CodeEditor.AddToContextMenu("Inheritance", Sample.Inheritance.ToString());
			Form1.CodeEditor.AddToContextMenu("Interfaces", Sample.Interfaces.ToString());
			Form1.CodeEditor.AddToContextMenu("Logical Expressions", Sample.LogicalExpressions.ToString());
			Form1.CodeEditor.AddToContextMenu("Switch", Sample.Switch.ToString());
		}
	}
}
