/// <summary>
/// Helps determine the last line parsed in the process of parsing.
/// </summary>
internal static class ConversionLog
{
	/// <summary>
	/// Only the most recent 100 lines are kept; when a 101st line is recorded, the oldest one is
	/// dropped.
	/// </summary>
	private const int MaxRecordedLines = 100;
	private static readonly string LastLinesPath = TorbeLio._g2949 + System.IO.Path.DirectorySeparatorChar + "last_lines_converted.txt";

	private static readonly string ProcessPath = TorbeLio._g2949 + System.IO.Path.DirectorySeparatorChar + "conversion_process.txt";

	private const string RecordProcessKey = "Record conversion process";

	private const string RecordLastLinesKey = "Record last lines parsed";

	/// <summary>
	/// Shared by every caller of this static class. It holds at most MaxRecordedLines entries,
	/// oldest first.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> _recordedLines = new System.Collections.Generic.List<string>();

	/// <summary>
	/// Overwritten on each recorded line, so it only ever describes the most recent one.
	/// </summary>
	private static string _lastLineInfo = "";

	public static void DeleteProcessFile()
	{
		if (System.IO.File.Exists(ProcessPath))
		{
			System.IO.File.Delete(ProcessPath);
		}
	}

	/// <summary>
	/// Gets the last lines converted path and filename.
	/// </summary>
	/// <value>The last lines converted path and filename.</value>
	public static string LastLinesFilePath
	{
		get
		{
			return LastLinesPath;
		}
	}

	/// <summary>
	/// Gets the conversion process path and filename.
	/// </summary>
	/// <value>The conversion process path and filename.</value>
	public static string ProcessFilePath
	{
		get
		{
			return ProcessPath;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether [track conversion process].
	/// </summary>
	/// <value><c>true</c> if [track conversion process]; otherwise, <c>false</c>.</value>
	public static bool TrackConversionProcess
	{
		get
		{
			return TorbeLio._g2870(RecordProcessKey, false);
		}

		set
		{
			TorbeLio.Copyright_LorriVik_g2876(RecordProcessKey, value);
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether [track last lines parsed].
	/// </summary>
	/// <value><c>true</c> if [track last lines parsed]; otherwise, <c>false</c>.</value>
	public static bool TrackLastLines
	{
		get
		{
			return TorbeLio._g2870(RecordLastLinesKey, false);
		}

		set
		{
			TorbeLio.Copyright_LorriVik_g2876(RecordLastLinesKey, value);
		}
	}

	/// <summary>
	/// Records a step of the conversion process with its duration.
	/// </summary>
	/// <param name="text">The text.</param>
	/// <param name="elapsedMilliseconds">The duration in milliseconds.</param>
	/// <param name="function">The function name.</param>
	public static void RecordProcess(string text, int elapsedMilliseconds, string function)
	{
		if (TrackConversionProcess)
		{
			// Empty text is logged as "snippet"; text must not be null. Each entry is one
			// CRLF-terminated line, e.g. "snippet - Parse - 12 ms".
			_g919.Copyright_LorriVik_g931(ProcessPath, (text.Length > 0 ? text : "snippet") + " - " + function + " - " + elapsedMilliseconds.ToString() + " ms\r\n", System.Text.Encoding.UTF8);
		}
	}

	/// <summary>
	/// Record a line of converted / parsed code.
	/// </summary>
	/// <param name="code">The converted / parsed code.</param>
	/// <param name="function">The converter function name.</param>
	/// <param name="snippetPath">The snippet path and file name (if applicable).</param>
	/// <param name="recursive">if set to <c>true</c> it's a recursive loop call.</param>
	public static void RecordLine(string code, string function, string snippetPath, bool recursive)
	{
		if (TrackLastLines)
		{
			// snippetPath must not be null; an empty path is labelled "snippet".
			if (snippetPath.Length > 0)
			{
				_lastLineInfo = snippetPath + " - " + function + (recursive ? "(recursive)" : "");
			}
			else
			{
				_lastLineInfo = "snippet - " + function + (recursive ? "(recursive)" : "");
			}

			_recordedLines.Add(code);
			// Keeps the window at MaxRecordedLines by removing index 0, the oldest entry.
			if (_recordedLines.Count > MaxRecordedLines)
			{
				_recordedLines.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Writes all lines recorded to disk.
	/// </summary>
	public static void WriteLastLines()
	{
		// Nothing is written when tracking is off or nothing has been recorded.
		if (TrackLastLines && _recordedLines.Count > 0)
		{
			string beforeLines = "";
			for (int i = 0; i < _recordedLines.Count; i++)
			{
				// Every line is preceded by CRLF, so the text starts with a line break and the
				// last-line info comes after the recorded lines.
				beforeLines += "\r\n" + _recordedLines[i];
			}

			// Add this last line parsed.
			beforeLines += "\r\n" + App._g9 + _lastLineInfo;
			_g919._g930(LastLinesPath, beforeLines, System.Text.Encoding.UTF8);
			// The next write starts with an empty list, but _lastLineInfo is kept until the next
			// RecordLine call.
			_recordedLines.Clear();
		}
	}
}
