using JavaToVBConverter;

internal static class FolderConverter
{
	public static void ConvertFolder(string sourceFolder, string targetFolder, bool isPartOfBatch, bool skipResults = false)
	{
		Form1._g3070._g1323("");
		if (Form1.Copyright_LorriVik_g3081)
			return;
		// Each validation failure clears Form1._g3072, reports through _g3090, calls
		// Form1._g3070._g1247 and returns before any file or folder is touched.
		if (sourceFolder.Length == 0)
		{
			if (Form1._g3072)
			{
				Form1._g3072 = false;
			}
			_g3090.Copyright_LorriVik_g3091("Select a folder for the " + App.Copyright_LorriVik_g101 + " source files.");
			Form1._g3070._g1247();
			return;
		}
		if (!System.IO.Directory.Exists(sourceFolder))
		{
			if (Form1._g3072)
			{
				Form1._g3072 = false;
			}
			_g3090.Copyright_LorriVik_g3091("The " + App.Copyright_LorriVik_g101 + " source folder specified was not found.");
			Form1._g3070._g1247();
			return;
		}
		// When Form1._g3084 rejects the target and source pair, the method returns without the
		// _g3090 message that the other checks show.
		if (!Form1._g3084(targetFolder, sourceFolder))
		{
			Form1._g3070._g1248();
			return;
		}
		if (!Form1._g3072)
		{
			Form1._g3070._g1185 = false;
		}
		if (!Form1._g3072)
		{
			Form1._g3075();
		}
		try
		{
			Form1._g3070.Copyright_LorriVik_g1206 = false;
			Form1._g3070._g1323(targetFolder);
			// The start tick count is handed to Form1._g3073 together with the converted count.
			int startTicks = System.Environment.TickCount;
			ConversionNotes._g2204();
			UIState.Copyright_LorriVik_g76();
			Copyright_LorriVik_g206.Copyright_LorriVik_g216 = targetFolder;
			Copyright_LorriVik_g206._g214 = sourceFolder;
			System.Collections.Generic.List<string> sourceFiles = new System.Collections.Generic.List<string>();
			_g902._g917(sourceFolder, "*" + App._g103, sourceFiles);
			if (sourceFiles.Count == 0)
			{
				if (Form1._g3072)
				{
					Form1._g3072 = false;
				}
				_g3090.Copyright_LorriVik_g3091("No " + App.Copyright_LorriVik_g101 + " source files were found in the folder specified.");
				Form1._g3070._g1247();
				return;
			}
			System.Collections.Generic.List<string> createdFolders = new System.Collections.Generic.List<string>();
			// createdFolders records the folders made in the target tree. It is passed to
			// _g902._g920 once conversion and copying are done.
			_g902._g919(sourceFolder, targetFolder, sourceFolder, targetFolder, createdFolders);
			_g3488 job = new _g3488(sourceFiles, sourceFolder, targetFolder);
			ConversionRunner.Run(job);
			// convertedCount is the job's LineCount. When it is zero, the success reporting below
			// is skipped.
			int convertedCount = job.LineCount;
			// Cancellation returns from inside the try, so the finally block still restores the
			// form state.
			if (App._g69)
			{
				if (Form1._g3072)
				{
					System.Console.WriteLine("The folder conversion was cancelled.");
					return;
				}
				_g3090.Copyright_LorriVik_g3096("The folder conversion was cancelled.");
				return;
			}
			ConversionNotes.Copyright_LorriVik_g2201(out var toDoCount, out var warningCount, out var noteCount);
			DorbevoSettings._g2849(sourceFolder, targetFolder, toDoCount, warningCount, noteCount);
			if (Options._g223.Copyright_LorriVik_g236)
			{
				CopyOtherFiles(sourceFolder, targetFolder, sourceFiles);
			}
			_g902._g920(targetFolder, createdFolders);
			if (!skipResults && !isPartOfBatch)
				Form1._g3073(startTicks, convertedCount);
			if (convertedCount > 0)
			{
				if (App._g0)
				{
					_g3090._g3097();
				}
				// With Form1._g3072 set outside a batch, the notes text is written to the console
				// and the application exits.
				if (Form1._g3072 && (!isPartOfBatch))
				{
					System.Console.WriteLine(ConversionNotes.Copyright_LorriVik_g2221);
					System.Windows.Forms.Application.Exit();
					return;
				}
				else if (!skipResults)
				{
					if (!isPartOfBatch)
					{
						Form1._g3070.Copyright_LorriVik_g1236();
					}
					Form1._g3070.Copyright_LorriVik_g1206 = true;
				}
			}
		}
		finally
		{
			// Runs on every exit from the try, including cancellation and the return for an empty
			// file list.
			if (!Form1._g3072)
			{
				Form1.Copyright_LorriVik_g3076();
			}
			if (!Form1._g3072)
			{
				Form1._g3070._g1185 = true;
			}
		}
	}

	/// <summary>
	/// Copies each file under sourceFolder that is not in sourceFiles, mapping its path by
	/// replacing sourceFolder with targetFolder and creating the target directory first. The copy
	/// is skipped when _g2525._g2548 holds for the mapped and original paths.
	/// </summary>
	private static void CopyOtherFiles(string sourceFolder, string targetFolder, System.Collections.Generic.List<string> sourceFiles)
	{
		System.Collections.Generic.List<string> allFiles = new System.Collections.Generic.List<string>();
		_g902._g917(sourceFolder, "*.*", allFiles);
		for (var index = 0; index < allFiles.Count; index++)
		{
			string file = allFiles[index];
			if (!_g902._g927(sourceFiles, file))
			{
				string targetFile = _g2525._g2567(file, sourceFolder, targetFolder, false, true, true);
				if (!_g2525._g2548(targetFile, allFiles[index]))
				{
					System.IO.FileInfo targetInfo = new System.IO.FileInfo(targetFile);
					targetInfo.Directory.Create();
					_g902._g915(file, targetFile);
				}
			}
		}
	}
}
