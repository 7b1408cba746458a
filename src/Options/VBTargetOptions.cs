/*
 * Holds the Visual Basic output switches as static properties that forward to TorbeLio under
 * private key constants, plus AddGenerousLineSpacing, a per-line helper that adds blank lines
 * around braces. Each getter passes a default with its key: ImplicitLineContinuations,
 * IncludeNextTags, UseAsNew and UseImplicitArrayCreation pass true, and the other five pass false.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Options
{
	internal static class VBTargetOptions
	{
		private const string OmitByValKey = "omit_byval";
		public static bool OmitByVal
		{
			get
			{
				return TorbeLio.GetBooleanSetting(OmitByValKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(OmitByValKey, value);
			}
		}
	
		private const string ArraySpecifierAfterTypeKey = "array_specifier_after_type";
		public static bool ArraySpecifierAfterType
		{
			get
			{
				return TorbeLio.GetBooleanSetting(ArraySpecifierAfterTypeKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(ArraySpecifierAfterTypeKey, value);
			}
		}
	
		private const string ImplicitLineContinuationsKey = "implicit_line_continuations";
		public static bool ImplicitLineContinuations
		{
			get
			{
				return TorbeLio.GetBooleanSetting(ImplicitLineContinuationsKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(ImplicitLineContinuationsKey, value);
			}
		}
	
		private const string IncludeNextTagsKey = "include_next_tags";
		public static bool IncludeNextTags
		{
			get
			{
				return TorbeLio.GetBooleanSetting(IncludeNextTagsKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(IncludeNextTagsKey, value);
			}
		}
	
		private const string UseGenerousLineSpacingKey = "use_generous_line_spacing";
		public static bool UseGenerousLineSpacing
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UseGenerousLineSpacingKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseGenerousLineSpacingKey, value);
			}
		}
	
		/// <summary>
		/// Looks only at line i of visualBasicLines and its neighbours. An opening brace gets a
		/// blank line inserted into the list itself, while a closing brace, including "};", "}
		/// while" and "}while", gets a CRLF appended to convertedVisualBasicSource when the line
		/// before it is non-blank. Both cases need i above 0 before they look at the previous line.
		/// </summary>
		public static void AddGenerousLineSpacing(string lineString, System.Collections.Generic.List<string> visualBasicLines, int i, ref int additionalLines, System.Text.StringBuilder convertedVisualBasicSource)
		{
			string trimedLine = lineString.Trim();
			if (trimedLine == "{")
			{
				// Lists are rendered better by coding this way.
	
				if (i < visualBasicLines.Count - 1 && visualBasicLines[i + 1].Trim().Length > 0 && i > 0 && visualBasicLines[i - 1].Trim().Length > 0)
				{
					// The insert goes at the index given by the incremented counter, not at i.
					// Example: with ["a", "{", "b"], i = 1 and additionalLines = 0, the counter
					// becomes 1 and the list becomes ["a", "", "{", "b"]. This shifts later
					// entries, and the updated count reaches the caller through ref.
					additionalLines++;
					visualBasicLines.Insert(additionalLines, "");
				}
			}
			else if (trimedLine == "}" || trimedLine == "};" || StringExtensions.StartsWithOrdinal(trimedLine, "} while") || StringExtensions.StartsWithOrdinal(trimedLine, "}while"))
			{
				if (i > 0 && visualBasicLines[i - 1].Trim().Length > 0)
					convertedVisualBasicSource.Append("\r\n");
			}
		}
	
		private const string UseAsNewKey = "use_as_new";
		public static bool UseAsNew
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UseAsNewKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseAsNewKey, value);
			}
		}
	
		private const string UseImplicitArrayCreationKey = "use_implicit_array_creation";
		public static bool UseImplicitArrayCreation
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UseImplicitArrayCreationKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseImplicitArrayCreationKey, value);
			}
		}
	
		private const string SingleLineIfStatementsKey = "single_line_if_statements";
		public static bool SingleLineIfStatements
		{
			get
			{
				return TorbeLio.GetBooleanSetting(SingleLineIfStatementsKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(SingleLineIfStatementsKey, value);
			}
		}
	
		private const string OmitParenthesesOnDefaultConstructorCallsKey = "omit_parentheses_on_default_constructor_calls";
		public static bool OmitParenthesesOnDefaultConstructorCalls
		{
			get
			{
				return TorbeLio.GetBooleanSetting(OmitParenthesesOnDefaultConstructorCallsKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(OmitParenthesesOnDefaultConstructorCallsKey, value);
			}
		}
	}
}
