/// <summary>
/// Saves settings between runs of the application.
/// </summary>
internal static class UserSettings
{
	/// <summary>
	/// These strings name the saved entries. Changing one makes the property read a different entry
	/// than earlier runs wrote.
	/// </summary>
	private const string LastSaveSnippetDirKey = "Last Save Snippet Dir";
	private const string LastInsertFileDirKey = "Last Insert File Dir";
	private const string LastOptionsFolderKey = "Last options folder";
	private const string LastSourceFolderKey = "Last Source Folder";
	private const string LastTargetFolderKey = "Last Target Folder";
	private const string LastSourceProjectFolderKey = "Last source project folder";
	/// <summary>
	/// The keys mix capitalization styles; keep each text exactly as it is, or earlier saved values
	/// are no longer read.
	/// </summary>
	private const string HistorySortColumnKey = "Preferred history sort column";
	private const string HistorySortDescendingKey = "Prefer history sort descending";

	/// <summary>
	/// Gets or sets the folder where the user last saved a snippet file.
	/// </summary>
	/// <value>The folder where the user last saved a snippet file.</value>
	public static string LastSaveSnippetFolder
	{
		get
		{
			// Each getter and its setter must pass the same key constant, or a saved value won't
			// be read back.
			return TorbeLio._g2869(LastSaveSnippetDirKey, "");
		}

		set
		{
			TorbeLio._g2875(LastSaveSnippetDirKey, value);
		}
	}

	/// <summary>
	/// Gets or sets the folder where the user last imported a text file.
	/// </summary>
	/// <value>The folder where the user last imported a text file.</value>
	public static string LastInsertFileFolder
	{
		get
		{
			return TorbeLio._g2869(LastInsertFileDirKey, "");
		}

		set
		{
			TorbeLio._g2875(LastInsertFileDirKey, value);
		}
	}

	/// <summary>
	/// Gets or sets the folder where the user last had an Options file.
	/// </summary>
	/// <value>The folder where the user last had an Options file.</value>
	public static string LastOptionsFolder
	{
		get
		{
			return TorbeLio._g2869(LastOptionsFolderKey, "");
		}

		set
		{
			TorbeLio._g2875(LastOptionsFolderKey, value);
		}
	}

	/// <summary>
	/// Gets or sets the last source code folder.
	/// </summary>
	/// <value>The last source code folder.</value>
	public static string LastSourceFolder
	{
		get
		{
			return TorbeLio._g2869(LastSourceFolderKey, "");
		}

		set
		{
			TorbeLio._g2875(LastSourceFolderKey, value);
		}
	}

	/// <summary>
	/// Gets or sets the last target code folder.
	/// </summary>
	/// <value>The last target code folder.</value>
	public static string LastTargetFolder
	{
		get
		{
			return TorbeLio._g2869(LastTargetFolderKey, "");
		}

		set
		{
			TorbeLio._g2875(LastTargetFolderKey, value);
		}
	}

	/// <summary>
	/// Gets or sets the last source project folder.
	/// </summary>
	/// <value>The last source project folder.</value>
	public static string LastSourceProjectFolder
	{
		get
		{
			return TorbeLio._g2869(LastSourceProjectFolderKey, "");
		}

		set
		{
			TorbeLio._g2875(LastSourceProjectFolderKey, value);
		}
	}

	/// <summary>
	/// Gets or sets the preferred history sort column.
	/// </summary>
	/// <value>The index of the preferred history sort column.</value>
	public static int HistorySortColumn
	{
		get
		{
			// An index with no range check here. A value saved when the history had more columns
			// can exceed the current count, so callers must validate it.
			return TorbeLio.Copyright_LorriVik_g2871(HistorySortColumnKey, 0);
		}

		set
		{
			TorbeLio._g2877(HistorySortColumnKey, value);
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether [prefer history sort descending].
	/// </summary>
	/// <value><c>true</c> if [prefer history sort descending]; otherwise, <c>false</c>.</value>
	public static bool HistorySortDescending
	{
		get
		{
			return TorbeLio._g2870(HistorySortDescendingKey, false);
		}

		set
		{
			TorbeLio.Copyright_LorriVik_g2876(HistorySortDescendingKey, value);
		}
	}
}
