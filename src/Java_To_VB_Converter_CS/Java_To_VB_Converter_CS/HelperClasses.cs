/*
 * Keeps a registry of the VB helper classes that converted code may depend on, and records which
 * ones the current conversion has used. Converters call SetHelperClassAdded as they emit code that
 * relies on a helper. Afterwards, either GetHelperClassComments appends the text of each used
 * helper to the conversion result, or WriteHelperClassFilesNeeded writes each one to its own file.
 * Only GetHelperClassComments and ResetWasNeeded clear the flags, so a caller that writes files
 * must reset them itself before the next conversion. The MyStack entry differs from the others:
 * its text is read from MyStack when output is produced, not from the stored entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JavaToVBConverter
{
	internal static class HelperClasses
	{
		static HelperClasses()
		{
			// Filling the registry here means lookups work even if InitializeAllFields is never
			// called explicitly.
			InitializeAllFields();
		}

		public static void InitializeAllFields()
		{
			// Dictionary.Add throws on a duplicate key, so clearing first lets this method run
			// again; each re-run rebuilds every entry with WasNeeded false.
			_helperClasses.Clear();
			_helperClasses.Add(HelperClassKey.StringHelper, new HelperClass(JavaToVBHelperClasses.StringHelperClassName, JavaToVBHelperClasses.StringHelperClassName + ".vb", JavaToVBHelperClasses.StringHelperClassText));
			_helperClasses.Add(HelperClassKey.HashMapHelper, new HelperClass(JavaToVBHelperClasses.HashMapHelperClassName, JavaToVBHelperClasses.HashMapHelperClassName + ".vb", JavaToVBHelperClasses.HashMapHelperClassText));
			_helperClasses.Add(HelperClassKey.CollectionHelper, new HelperClass(JavaToVBHelperClasses.CollectionHelperClassName, JavaToVBHelperClasses.CollectionHelperClassName + ".vb", JavaToVBHelperClasses.CollectionHelperClassText));
			_helperClasses.Add(HelperClassKey.ListHelper, new HelperClass(JavaToVBHelperClasses.ListHelperClassName, JavaToVBHelperClasses.ListHelperClassName + ".vb", JavaToVBHelperClasses.ListHelperClassText));
			_helperClasses.Add(HelperClassKey.DateTimeHelper, new HelperClass(JavaToVBHelperClasses.DateTimeHelperClassName, JavaToVBHelperClasses.DateTimeHelperClassName + ".vb", JavaToVBHelperClasses.DateTimeHelperClassText));
			_helperClasses.Add(HelperClassKey.ArrayHelper, new HelperClass(JavaToVBHelperClasses.ArrayHelperClassName, JavaToVBHelperClasses.ArrayHelperClassName + ".vb", JavaToVBHelperClasses.ArrayHelperClassText));
			_helperClasses.Add(HelperClassKey.MathHelper, new HelperClass(JavaToVBHelperClasses.MathHelperClassName, JavaToVBHelperClasses.MathHelperClassName + ".vb", JavaToVBHelperClasses.MathHelperClassText));
			// MyStack is stored with empty text; both output methods substitute MyStack.ClassText
			// for this key.
			_helperClasses.Add(HelperClassKey.MyStack, new HelperClass(MyStack.ClassName, MyStack.FileName, ""));
		}

		public static void SetHelperClassAdded(HelperClassKey key)
		{
			// A key that is not registered is silently ignored.
			if (_helperClasses.ContainsKey(key))
			{
				_helperClasses[key].SetWasNeeded();
			}
		}

		public static bool HelperClassAdded(HelperClassKey key)
		{
			// An unregistered key reports false rather than throwing.
			return _helperClasses.ContainsKey(key) && _helperClasses[key].WasNeeded;
		}

		public static void ResetWasNeeded()
		{
			foreach (HelperClassKey key in _helperClasses.Keys)
			{
				// Only the entry objects change, not the dictionary, so enumerating Keys here does
				// not invalidate the enumeration.
				_helperClasses[key].ResetWasNeeded();
			}
		}

		public static void GetHelperClassComments(ref string conversionResult)
		{
			foreach (HelperClassKey key in _helperClasses.Keys)
			{
				if (_helperClasses[key].WasNeeded)
				{
					string classComment = "\r\n\r\n" + App.CommentMarker + "Helper class added by " + App.ProductName + ":";
					if (key == HelperClassKey.MyStack)
					{
						classComment += "\r\n\r\n" + MyStack.ClassText;
					}
					else
					{
						classComment += "\r\n\r\n" + _helperClasses[key].ClassText;
					}
					conversionResult += classComment;
					// Clearing the flag as the text is appended means a second call adds nothing
					// until the helper is flagged again.
					_helperClasses[key].ResetWasNeeded();
				}
			}
		}

		public static void WriteHelperClassFilesNeeded(string path)
		{
			// Trailing separators of one kind are stripped so the join below adds exactly one,
			// e.g. "out\\\\" becomes "out" and then "out\\StringHelper.vb"-style paths.
			if (TextMatch.EndsWith(path, '\\'))
			{
				path = path.TrimEnd('\\');
			}
			else if (TextMatch.EndsWith(path, '/'))
			{
				path = path.TrimEnd('/');
			}

			foreach (HelperClassKey key in _helperClasses.Keys)
			{
				if (_helperClasses[key].WasNeeded)
				{
					string path1 = path + Path.DirectorySeparatorChar + _helperClasses[key].FileName;

					string classText;

					if (key == HelperClassKey.MyStack)
					{
						classText = MyStack.ClassText;
					}
					else
					{
						classText = _helperClasses[key].ClassText;
					}

					// Files are written only for flagged helpers, and the flags are left set.
					FileHelper.WriteAllText(path1, classText, Encoding.UTF8);
				}
			}
		}

		public static bool AnyHelperClassNeeded
		{
			get
			{
				foreach (HelperClassKey key in _helperClasses.Keys)
				{
					if (_helperClasses[key].WasNeeded)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Maps each helper key to its name, file name, text and used flag, and is shared by every
		/// method above.
		/// </summary>
		private static readonly Dictionary<HelperClassKey, HelperClass> _helperClasses = new Dictionary<HelperClassKey, HelperClass>();

		private class HelperClass
		{
			/// <summary>
			/// When this name is empty, SetWasNeeded skips the form notification.
			/// </summary>
			private readonly string _classNameForAllowFileCreationComponent;

			public string FileName { get; private set; }
			public string ClassText { get; private set; }
			public bool WasNeeded { get; private set; }

			public HelperClass(string classNameForAllowFileCreationComponent, string fileName, string classText)
			{
				this._classNameForAllowFileCreationComponent = classNameForAllowFileCreationComponent;
				FileName = fileName;
				ClassText = classText;
			}

			public void SetWasNeeded()
			{
				WasNeeded = true;

				// Each call with file creation allowed notifies the form again, even if the flag
				// was already set.
				if (App.AllowFileCreation && _classNameForAllowFileCreationComponent.Length > 0)
				{
					ConversionForm.AllowFileCreationComponent(_classNameForAllowFileCreationComponent);
				}
			}

			public void ResetWasNeeded()
			{
				WasNeeded = false;
			}
		}
	}
}
