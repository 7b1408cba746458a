global using StatusType = CommentKind;
global using ConversionStatus = ConversionIssue;
global using NoteKind = ConversionWarning;
global using NoteType = ConversionWarning;
global using WarningTopic = ConversionWarning;
global using WarningKind = ConversionIssue;
global using ProblemType = ConversionIssue;
global using OutputBlock = StatusMessageInfo;
global using ProblemDescription = StatusMessageInfo;
global using OutputKind = CommentKind;
global using ProblemSeverity = CommentKind;
global using WarningType = CommentKind;

internal class StatusMessageInfo
{
	public string Text { get; }
	public StatusType Type { get; }
	/// <summary>The original Java line is written after the message (the converted line no longer shows what the message is about).</summary>
	public bool ShowOriginalLine { get; }

	public StatusMessageInfo(string text, StatusType type, bool showOriginalLine)
	{
		Text = text;
		Type = type;
		ShowOriginalLine = showOriginalLine;
	}
}
