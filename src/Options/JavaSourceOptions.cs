/*
 * Exposes Java-source switches as static properties that forward each get and set to TorbeLio
 * under a private key constant, so no value is held in this class. The four java.util-family
 * import switches and the primitives-for-generic-arguments switch pass true as the default; four
 * string settings pass an empty default. IgnoreImports holds a semicolon-separated list: its
 * setter normalizes the text before storing it, and IsIgnoredImport reads the stored list back to
 * test an import path against each entry.
 */
namespace Options
{
	using System;
	
	internal static class JavaSourceOptions
	{
		private const string UsePrimitivesForGenericTypeArgsKey = "use_primitives_for_generic_type_args";
		public static bool UsePrimitivesForGenericTypeArgs
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UsePrimitivesForGenericTypeArgsKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UsePrimitivesForGenericTypeArgsKey, value);
			}
		}
	
		private const string AssumeJavaUtilImportKey = "assume_java.util_import_for_snippets";
		public static bool AssumeJavaUtilImport
		{
			get
			{
				return TorbeLio.GetBooleanSetting(AssumeJavaUtilImportKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(AssumeJavaUtilImportKey, value);
			}
		}
	
		private const string AssumeJavaUtilConcurrentImportKey = "assume_java.util.concurrent_import_for_snippets";
		public static bool AssumeJavaUtilConcurrentImport
		{
			get
			{
				return TorbeLio.GetBooleanSetting(AssumeJavaUtilConcurrentImportKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(AssumeJavaUtilConcurrentImportKey, value);
			}
		}
	
		private const string AssumeJavaUtilFunctionImportKey = "assume_java.util.function_import_for_snippets";
		public static bool AssumeJavaUtilFunctionImport
		{
			get
			{
				return TorbeLio.GetBooleanSetting(AssumeJavaUtilFunctionImportKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(AssumeJavaUtilFunctionImportKey, value);
			}
		}
	
		private const string AssumeJavaUtilStreamImportKey = "assume_java.util.stream_import_for_snippets";
		public static bool AssumeJavaUtilStreamImport
		{
			get
			{
				return TorbeLio.GetBooleanSetting(AssumeJavaUtilStreamImportKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(AssumeJavaUtilStreamImportKey, value);
			}
		}
	
		private const string DeleteCodeTagKey = "delete_code_tag";
		public static string DeleteCodeTag
		{
			get
			{
				return TorbeLio.GetStringSetting(DeleteCodeTagKey, "");
			}
			set
			{
				TorbeLio.SetStringSetting(DeleteCodeTagKey, value);
			}
		}
	
		private const string CommentCodeTagKey = "comment_code_tag";
		public static string CommentCodeTag
		{
			get
			{
				return TorbeLio.GetStringSetting(CommentCodeTagKey, "");
			}
			set
			{
				TorbeLio.SetStringSetting(CommentCodeTagKey, value);
			}
		}
	
		private const string ConvertAndUncommentCodeInCommentsKey = "convert_and_uncomment_code_in_comments";
		public static string ConvertAndUncommentCodeInComments
		{
			get
			{
				return TorbeLio.GetStringSetting(ConvertAndUncommentCodeInCommentsKey, "");
			}
			set
			{
				TorbeLio.SetStringSetting(ConvertAndUncommentCodeInCommentsKey, value);
			}
		}
	
		private const string UncommentCodeInCommentsWithoutConversionKey = "uncomment_code_in_comments_without_conversion";
		public static string UncommentCodeInCommentsWithoutConversion
		{
			get
			{
				return TorbeLio.GetStringSetting(UncommentCodeInCommentsWithoutConversionKey, "");
			}
			set
			{
				TorbeLio.SetStringSetting(UncommentCodeInCommentsWithoutConversionKey, value);
			}
		}
	
		private const string DefaultIgnoreImports = "java;javax";
		private const string IgnoreImportsKey = "ignore_imports";
		public static string IgnoreImports
		{
			get
			{
				return TorbeLio.GetStringSetting(IgnoreImportsKey, DefaultIgnoreImports);
			}
			set
			{
				// Trims each entry and drops empty ones while joining with semicolons; TrimEnd
				// removes the separator left behind when the last entries are empty. Example: "
				// java ; ;javax; " splits into four parts and builds "java;", then "java;javax;",
				// then "java;javax". An empty value stores an empty string rather than the default
				// list.
				string tempList = "";
				if (value.Length > 0)
				{
					string[] ignoreImports = value.Split(';');
					for (int i = 0; i < ignoreImports.Length; i++) // Can't use for each loop because of: "In C# modifying the value of a 'for each' iteration variable has no permanent effect, unless the variable is a reference type."
					{
						ignoreImports[i] = ignoreImports[i].Trim();
						if (ignoreImports[i].Length > 0)
						{
							tempList += ignoreImports[i];
							if (i < ignoreImports.Length - 1)
								tempList += ";";
						}
					}
					tempList = tempList.TrimEnd(';');
				}
	
				TorbeLio.SetStringSetting(IgnoreImportsKey, tempList);
			}
		}
		/// <summary>
		/// Returns true when StringSearch.IndexOf finds an entry followed by a dot at any index
		/// above -1, not only at 0. With the default list, "javax.swing.JFrame" does not match
		/// "java." because an x follows "java", but it does match "javax.". An entry with no
		/// trailing dot in the path, such as a bare "java", is not matched. An empty setting
		/// returns false without splitting, and each IgnoreImports read goes to TorbeLio again.
		/// </summary>
		public static bool IsIgnoredImport(string importPath)
		{
			if (IgnoreImports.Length > 0)
			{
				String[] ignoredImports = IgnoreImports.Split(';');
				foreach (String ignoredImportString in ignoredImports)
				{
					if (StringSearch.IndexOf(importPath, ignoredImportString + ".", 0, true) > -1)
						return true;
				}
			}
	
			return false;
		}
	}
}
