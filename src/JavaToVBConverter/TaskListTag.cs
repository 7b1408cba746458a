// Holds single line task list tags.
internal enum TaskListTag
{
	/// <summary>
	/// Note is 0 and is the default; there is no None member.
	/// </summary>
	Note,
	Warning,
	ToDo
}
