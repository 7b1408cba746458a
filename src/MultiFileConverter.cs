/*
 * Converts a list of source files in eight passes over the whole set, then writes the results out.
 * The work runs directly on the calling thread when the mode flag is set, or otherwise on a shared
 * BackgroundWorker while the caller pumps the Windows message loop. ConvertFiles builds a
 * ConversionJob, which loads every item into a dictionary keyed by output path. OnDoWork then runs
 * the passes, replacing each entry's contents in the first, seventh and eighth. It sends pass
 * headers, per-file indexes and a file count, which OnProgressChanged routes to three display
 * calls. An exception thrown by the worker comes back through the static workerError field and is
 * rethrown by ConvertFiles.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal static class MultiFileConverter
{
	/// <summary>
	/// Created once in the static constructor and reused by every call. RunWorkerAsync throws
	/// InvalidOperationException if it is started again while still busy, so ConvertFiles must not
	/// be re-entered during a run.
	/// </summary>
	private static readonly System.ComponentModel.BackgroundWorker worker;
	/// <summary>
	/// Set by the completion handler and cleared before each asynchronous run, so an error from an
	/// earlier run is not rethrown by a later one.
	/// </summary>
	private static Exception workerError;
	static MultiFileConverter()
	{
		worker = new System.ComponentModel.BackgroundWorker();
		worker.WorkerReportsProgress = true;
		worker.WorkerSupportsCancellation = true;
		worker.DoWork += new System.ComponentModel.DoWorkEventHandler(OnDoWork);
		worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(OnProgressChanged);
		worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
	}

	/// <summary>
	/// Stores the exception OnDoWork threw, or null if it finished or returned early, for
	/// ConvertFiles to check once the worker is idle.
	/// </summary>
	private static void OnRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		workerError = e.Error;
	}

	/// <summary>
	/// An int payload is tested first because the file-count report also uses -1 as its percentage.
	/// Otherwise -1 marks a pass header string, and any other value is a zero-based file index sent
	/// with that file's text.
	/// </summary>
	private static void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
	{
		if (e.UserState is int)
			Copyright_LorriVik_g3088.Copyright_LorriVik_g3105.Copyright_LorriVik_g1270((int) e.UserState);
		else if (e.ProgressPercentage == -1)
			Copyright_LorriVik_g3088.Copyright_LorriVik_g3105.Copyright_LorriVik_g1271((string) e.UserState);
		else
			Copyright_LorriVik_g3088.Copyright_LorriVik_g3105.Copyright_LorriVik_g1272((string) e.UserState, e.ProgressPercentage);
	}

	private static void OnDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		// The job always arrives as the argument, either from RunWorkerAsync or from the direct
		// call in ConvertFiles.
		ConversionJob job = e.Argument as ConversionJob;
		System.Collections.Generic.Dictionary<string, Copyright_LorriVik_g492> files = new System.Collections.Generic.Dictionary<string, Copyright_LorriVik_g492>();
		job.LoadFiles(files);

		int filesConverted;

		// When this flag is set, headers go to the console and no progress is reported, because
		// ConvertFiles then calls OnDoWork directly without starting the worker.
		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("First pass...");
		else
			worker.ReportProgress(-1, "First pass:");

		// Starts at -1 and is incremented before reporting, so three files report indexes 0, 1 and
		// 2.
		int maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			// The App field is held at one value for the duration of the parse call and switched
			// to another afterwards.
			App.Copyright_LorriVik_g1 = App.Copyright_LorriVik_g7;
			// The first pass replaces each entry's contents with the parser's output, and the out
			// count is added to the job's total.
			files[key].Copyright_LorriVik_g498(JavaParser.Copyright_LorriVik_g1687(files[key].Copyright_LorriVik_g497, out filesConverted, false, false, files[key].Copyright_LorriVik_g495, false));
			App.Copyright_LorriVik_g1 = App.Copyright_LorriVik_g8;

			job.AddFilesConverted(filesConverted);

			// Checked after each file. When set, the method returns at once, skipping the
			// remaining files, the later passes and the write-out; ConvertFiles still reports the
			// count gathered so far.
			if (App.Copyright_LorriVik_g84)
				return;
		}

		if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			worker.ReportProgress(-1, files.Count);

		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("Second pass...");
		else
			worker.ReportProgress(-1, "Second pass:");

		// Passes two to six call the same method on each file's contents with a different stage
		// value and keep no result. Each pass covers every file before the next begins, so the
		// stages run in order across the whole set rather than file by file.
		maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			Copyright_LorriVik_g1731.Copyright_LorriVik_g1787(files[key].Copyright_LorriVik_g497, Copyright_LorriVik_g1728.TypesAndStaticMembers, false, files[key].Copyright_LorriVik_g495, "");

			if (App.Copyright_LorriVik_g84)
				return;
		}

		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("Third pass...");
		else
			worker.ReportProgress(-1, "Third pass:");

		maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			Copyright_LorriVik_g1731.Copyright_LorriVik_g1787(files[key].Copyright_LorriVik_g497, Copyright_LorriVik_g1728.BaseClasses, false, files[key].Copyright_LorriVik_g495, "");

			if (App.Copyright_LorriVik_g84)
				return;
		}

		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("Fourth pass...");
		else
			worker.ReportProgress(-1, "Fourth pass:");

		maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			Copyright_LorriVik_g1731.Copyright_LorriVik_g1787(files[key].Copyright_LorriVik_g497, Copyright_LorriVik_g1728.Members, false, files[key].Copyright_LorriVik_g495, "");

			if (App.Copyright_LorriVik_g84)
				return;
		}

		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("Fifth pass...");
		else
			worker.ReportProgress(-1, "Fifth pass:");

		maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			Copyright_LorriVik_g1731.Copyright_LorriVik_g1787(files[key].Copyright_LorriVik_g497, Copyright_LorriVik_g1728.BaseInterfaceMembers, false, files[key].Copyright_LorriVik_g495, "");

			if (App.Copyright_LorriVik_g84)
				return;
		}

		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("Sixth pass...");
		else
			worker.ReportProgress(-1, "Sixth pass:");

		maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			Copyright_LorriVik_g1731.Copyright_LorriVik_g1787(files[key].Copyright_LorriVik_g497, Copyright_LorriVik_g1728.BaseClassMembers, false, files[key].Copyright_LorriVik_g495, "");

			if (App.Copyright_LorriVik_g84)
				return;
		}

		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("Seventh pass...");
		else
			worker.ReportProgress(-1, "Seventh pass:");

		maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			// The seventh pass replaces the contents with the result of a second transformation.
			files[key].Copyright_LorriVik_g498(Copyright_LorriVik_g3675.Copyright_LorriVik_g3692(files[key].Copyright_LorriVik_g497, false, false, null, false, files[key].Copyright_LorriVik_g495));

			if (App.Copyright_LorriVik_g84)
				return;
		}

		if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
			Console.WriteLine("Eighth pass...");
		else
			worker.ReportProgress(-1, "Eighth pass:");

		maxProgress = -1;
		foreach (string key in files.Keys)
		{
			maxProgress++;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				worker.ReportProgress(maxProgress, files[key].Copyright_LorriVik_g494);

			// The eighth pass replaces the contents again and strips leading CR and LF characters.
			files[key].Copyright_LorriVik_g498(Copyright_LorriVik_g3675.Copyright_LorriVik_g3693(files[key].Copyright_LorriVik_g497, files[key].Copyright_LorriVik_g495, false).TrimStart('\n', '\r'));

			if (App.Copyright_LorriVik_g84)
				return;
		}

		// Writes every entry out, trimming leading line breaks once more; this loop sends no
		// progress and makes no early-exit check.
		foreach (string key in files.Keys)
			Copyright_LorriVik_g899.Copyright_LorriVik_g910(files[key].Copyright_LorriVik_g496, files[key].Copyright_LorriVik_g497.TrimStart('\n', '\r'), files[key].Copyright_LorriVik_g493);

		// Runs once, after all files are written, with the job's input folder path.
		Copyright_LorriVik_g3640.Copyright_LorriVik_g3653(job.InputFolderPath);
	}

	public static void ConvertFiles(System.Collections.Generic.List<string> items, string outputFolderPath, string inputFolderPath, out int numberOfFilesConverted)
	{
		// Held true for the whole conversion and reset in finally, even if the conversion throws.
		App.Copyright_LorriVik_g79 = true;

		try
		{
			numberOfFilesConverted = 0;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				Copyright_LorriVik_g3088.Copyright_LorriVik_g3105.Copyright_LorriVik_g1268(items.Count);

			ConversionJob job = new ConversionJob(items, outputFolderPath, inputFolderPath);

			if (Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				OnDoWork(null, new System.ComponentModel.DoWorkEventArgs(job));
			else
			{
				workerError = null;
				worker.RunWorkerAsync(job);

				// Pumps the message loop so that progress and completion callbacks can run on this
				// thread while it waits.
				while (worker.IsBusy)
					System.Windows.Forms.Application.DoEvents();

				// The worker's exception becomes the InnerException of a
				// TargetInvocationException.
				if (workerError != null)
					throw new System.Reflection.TargetInvocationException(workerError);
			}

			// Reached only when no exception was thrown; after an early return it holds the
			// partial total.
			numberOfFilesConverted = job.NumberOfFilesConverted;
		}
		finally
		{
			App.Copyright_LorriVik_g79 = false;

			if (!Copyright_LorriVik_g3088.Copyright_LorriVik_g3107)
				Copyright_LorriVik_g3088.Copyright_LorriVik_g3105.Copyright_LorriVik_g1269();
		}
	}

	/// <summary>
	/// Carries the inputs of one ConvertFiles call into OnDoWork and collects the converted-file
	/// total across the first pass.
	/// </summary>
	private class ConversionJob
	{
		private readonly System.Collections.Generic.List<string> items;
		private readonly string outputFolderPath;
		public readonly string InputFolderPath;
		public int NumberOfFilesConverted {get; private set;}

		public ConversionJob(System.Collections.Generic.List<string> items, string outputFolderPath, string inputFolderPath)
		{
			this.outputFolderPath = outputFolderPath;
			InputFolderPath = inputFolderPath;
			this.items = items;
		}

		/// <summary>
		/// Called once per file in the first pass with the count the parser reported.
		/// </summary>
		public void AddFilesConverted(int argNumberOfFilesConverted)
		{
			NumberOfFilesConverted += argNumberOfFilesConverted;
		}

		public void LoadFiles(System.Collections.Generic.Dictionary<string, Copyright_LorriVik_g492> files)
		{
			for (int i = 0; i < items.Count; i++)
			{
				string fileContents;
				System.Text.Encoding encoding;
				// Reads each item's text together with the encoding that was detected, so the
				// entry can be written back later.
				Copyright_LorriVik_g899.Copyright_LorriVik_g909(items[i], out fileContents, out encoding);

				string targetPath = Copyright_LorriVik_g2538.Copyright_LorriVik_g2579(items[i], outputFolderPath, InputFolderPath, false, true, true);

				// When this check passes, the trailing characters, as many as the first App string
				// has, are replaced by the second App string.
				if (Copyright_LorriVik_g2538.Copyright_LorriVik_g2562(targetPath, -1, App.Copyright_LorriVik_g125, false, false, false))
					targetPath = targetPath.Substring(0, targetPath.Length - App.Copyright_LorriVik_g125.Length) + App.Copyright_LorriVik_g126;

				// Assigning through the indexer lets a later item with the same target path
				// overwrite an earlier one, so files.Count can be smaller than items.Count.
				files[targetPath] = new Copyright_LorriVik_g492(fileContents, encoding, items[i], targetPath);
			}
		}
	}
}
