namespace Options
{
	/// <summary>
	/// General options: renaming of identifiers that conflict with other names, and folder conversion.
	/// </summary>
	internal static class _g223
	{
		private const string CopyNonCodeFilesKey = "copy_non_code_files_in_folder_conversions";
		public static bool Copyright_LorriVik_g236
		{
			get => TorbeLio.GetBooleanSetting(CopyNonCodeFilesKey, false);
			set => TorbeLio.SetBooleanSetting(CopyNonCodeFilesKey, value);
		}

		/// <summary>
		/// A renaming tag is valid if it is not empty and has only letters, digits and underscores.
		/// </summary>
		public static bool Copyright_LorriVik_g251(string tag)
		{
			if (tag.Length == 0)
				return false;
			foreach (char c in tag)
			{
				if (!char.IsLetterOrDigit(c) && c != '_')
					return false;
			}
			return true;
		}

		/// <summary>
		/// The name given to a member whose name conflicts with another: the renaming tag joined to it as prefix or suffix.
		/// </summary>
		public static string _g252(string name, MemberKind kind) => _g257 ? name + "_" + _g255 : _g255 + "_" + name;

		private const string RenamingTagKey = "renaming_tag";
		public static string _g255
		{
			get => TorbeLio.GetStringSetting(RenamingTagKey, "Renamed");
			set => TorbeLio.SetStringSetting(RenamingTagKey, value);
		}

		private const string RenamingTagIsSuffixKey = "renaming_tag_is_suffix";
		public static bool _g257
		{
			get => TorbeLio.GetBooleanSetting(RenamingTagIsSuffixKey, true);
			set => TorbeLio.SetBooleanSetting(RenamingTagIsSuffixKey, value);
		}

		// method, local and field renamers: the conflicting name gets the tag, any other keeps 'renamed' ("" = not renamed)
		public static string _g258(string name, string renamed, bool hasConflict) => hasConflict ? _g252(name, MemberKind.Method) : renamed;
		public static string _g259(string name, string renamed, bool hasConflict) => hasConflict ? _g252(name, MemberKind.Local) : renamed;
		public static string _g260(string name, string renamed, bool isStatic, bool hasConflict) => hasConflict ? _g252(name, MemberKind.NonPrivateField) : renamed;
	}
}
