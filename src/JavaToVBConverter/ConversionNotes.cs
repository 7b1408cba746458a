global using Warnings = ConversionNotes;
global using ConversionWarnings = ConversionNotes;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>The message tables OtherContextMethods gathers, under the names it calls them.</summary>
internal static class GeneralMethods
{
	public static void AddGeneralMessages(Dictionary<ConversionStatus, StatusMessageInfo> messages) => Converter_Javaframework_cs.PossibleProblems.AddProblems(messages);
}

internal static class EnumMethods
{
	public static void AddStatusMessages(Dictionary<ConversionStatus, StatusMessageInfo> messages) => ConversionNoteMessages.AddMessages(messages);
}

internal static class UnknownMethods
{
	/// <summary>The Java-to-.NET notes, keyed by their kind without its suffix.</summary>
	public static void AddMessages(Dictionary<ConversionStatus, StatusMessageInfo> messages)
	{
		var warnings = new Dictionary<ConversionWarning, StatusMessageInfo>();
		JavaToDotNetWarnings.AddWarnings(warnings);
		foreach (var warning in warnings)
			messages.Add(ConversionNotes.ToStatus(warning.Key), warning.Value);
	}
}

/// <summary>
/// The to-do, warning and note comments of a conversion: queued while a line is converted, written before it as comment lines.
/// </summary>
internal static class ConversionNotes
{
	private static Dictionary<ConversionStatus, StatusMessageInfo> messages;
	private static readonly List<StatusMessageInfo> pending = new();
	private static string openNoteText = "";
	private static StatusType openNoteType;

	public static int ToDoCount { get; private set; }
	public static int WarningCount { get; private set; }
	public static int NoteCount { get; private set; }

	private static Dictionary<ConversionStatus, StatusMessageInfo> Messages
	{
		get
		{
			if (messages == null)
			{
				var table = new Dictionary<ConversionStatus, StatusMessageInfo>();
				OtherContextMethods.AddMessages(table);
				messages = table;
			}
			return messages;
		}
	}

	public static ConversionStatus ToStatus(ConversionWarning kind)
	{
		var name = kind.ToString();
		var suffixIndex = name.LastIndexOf('_');
		return (ConversionStatus)Enum.Parse(typeof(ConversionStatus), suffixIndex > 0 ? name.Substring(0, suffixIndex) : name);
	}

	/// <summary>Once per conversion.</summary>
	public static void Reset()
	{
		pending.Clear();
		openNoteText = "";
		ToDoCount = 0;
		WarningCount = 0;
		NoteCount = 0;
	}

	public static void BeginLine() => ClearPending();

	public static void ClearPending()
	{
		pending.Clear();
		openNoteText = "";
	}

	public static void Add(ConversionWarning kind) => Add(ToStatus(kind));

	public static void Add(ConversionStatus kind)
	{
		if (Messages.TryGetValue(kind, out var message) && !pending.Contains(message))
			pending.Add(message);
	}

	/// <summary>Starts or continues a note with its own text; EndNote queues it.</summary>
	public static void AddNote(StatusType type, string text)
	{
		openNoteType = type;
		openNoteText += text;
	}

	public static void EndNote()
	{
		if (openNoteText.Length > 0)
			pending.Add(new StatusMessageInfo(openNoteText, openNoteType, false));
		openNoteText = "";
	}

	/// <summary>Writes the queued notes of the current line as comment lines.</summary>
	public static void Flush(StringBuilder output)
	{
		foreach (var noteLine in TakeNoteLines(App.OriginalLine ?? ""))
			AppendLine(output, noteLine);
	}

	/// <summary>Stage 1: the queued notes of lines[index] go in as comment lines before it; count is how many.</summary>
	public static void InsertNotes(List<string> lines, int index, out int count)
	{
		var noteLines = TakeNoteLines(lines[index]);
		lines.InsertRange(index, noteLines);
		count = noteLines.Count;
	}

	private static List<string> TakeNoteLines(string originalLine)
	{
		EndNote();
		var noteLines = new List<string>();
		var indentation = LineText.GetIndentation(originalLine);
		var originalLineWritten = false;
		foreach (var message in pending)
		{
			noteLines.Add(indentation + App.CommentPrefix + Prefix(message.Type) + message.Text);
			Count(message.Type);
			if (message.ShowOriginalLine && !originalLineWritten && originalLine.Trim().Length > 0)
			{
				noteLines.Add(indentation + App.CommentPrefix + "ORIGINAL LINE: " + originalLine.Trim());
				originalLineWritten = true;
			}
		}
		pending.Clear();
		return noteLines;
	}

	/// <summary>Writes the messages of the given kind now, not waiting for the end of the line.</summary>
	public static void Write(StringBuilder output, ConversionWarning kind)
	{
		if (Messages.TryGetValue(ToStatus(kind), out var message))
		{
			AppendLine(output, LineText.GetIndentation(App.OriginalLine ?? "") + App.CommentPrefix + Prefix(message.Type) + message.Text);
			Count(message.Type);
		}
	}

	public static void HandleException(StringBuilder output, bool isNestedPass, Exception exception)
	{
		ClearPending();
		pending.Add(new StatusMessageInfo("The following line could not be converted (" + exception.Message + "):", StatusType.ToDo, true));
		Flush(output);
	}

	public static void HandleFinalPassException(StringBuilder output)
	{
		ClearPending();
		AppendLine(output, App.CommentPrefix + Prefix(StatusType.ToDo) + "The following line could not be converted:");
		AppendLine(output, App.CommentPrefix + (App.CurrentLine ?? "").Trim());
		Count(StatusType.ToDo);
	}

	public static void GetCounts(out int toDoCount, out int warningCount, out int noteCount)
	{
		toDoCount = ToDoCount;
		warningCount = WarningCount;
		noteCount = NoteCount;
	}

	public static string Summary => ToDoCount + " to-do tasks, " + WarningCount + " warnings, " + NoteCount + " notes";

	private static string Prefix(StatusType type) => type switch
	{
		StatusType.ToDo => "TODO TASK: ",
		StatusType.Warning => "WARNING: ",
		_ => "NOTE: "
	};

	private static void Count(StatusType type)
	{
		if (type == StatusType.ToDo)
			ToDoCount++;
		else if (type == StatusType.Warning)
			WarningCount++;
		else
			NoteCount++;
	}

	private static void AppendLine(StringBuilder output, string line)
	{
		if (output.Length > 0)
			output.Append("\r\n");
		output.Append(line);
	}

	// names of the obfuscated copy
	public static void _g2204() => Reset();
	public static void _g2205() => BeginLine();
	public static void _g2209(List<string> lines, int index, out int count) => InsertNotes(lines, index, out count);
	public static void _g2213(ConversionStatus kind) => Add(kind);
	public static void _g2213(StatusType type, string text)
	{
		AddNote(type, text);
		EndNote();
	}
	public static void Copyright_LorriVik_g2201(out int toDoCount, out int warningCount, out int noteCount) => GetCounts(out toDoCount, out warningCount, out noteCount);
	public static string Copyright_LorriVik_g2221 => Summary;

	/// <summary>Every note the converter can write, one comment line each: shown when the source asks for the notes.</summary>
	public static string _g2224()
	{
		var listing = new StringBuilder();
		foreach (var message in Messages.Values)
			AppendLine(listing, App.CommentPrefix + Prefix(message.Type) + message.Text);
		return listing.ToString();
	}

	// The source texts that ask for the notes: the first two also keep them on for later conversions (App._g82).
	public static string _g2232() => "notes on";
	public static string _g2233() => "// notes on";
	public static string _g2234() => "notes";
	public static string _g2235() => "// notes";
}
