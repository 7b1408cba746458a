/// <summary>
/// Supports relocating the class in a file if it's not the first class in the file.
/// </summary>
internal class MoveClassData
{
	/// <summary>
	/// Gets the namespace name.
	/// </summary>
	/// <returns>The namespace name.</returns>
	public string NamespaceName { get; private set; }

	/// <summary>
	/// Gets the directive text.
	/// </summary>
	/// <returns>The directive text.</returns>
	public string DirectiveText { get; private set; }

	/// <summary>
	/// Gets the class name.
	/// </summary>
	/// <returns>The class name.</returns>
	public string ClassName { get; private set; }

	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="MoveClassData"/>
	/// class.
	/// </summary>
	/// <param name="namespaceName">Name of the namespace.</param>
	/// <param name="directiveText">Text of the directive.</param>
	/// <param name="className">Name of the class.</param>
	public MoveClassData(string namespaceName, string directiveText, string className)
	{
		// Stored as given, with no null or empty check. The private setters fix all three values
		// after construction.
		NamespaceName = namespaceName;
		DirectiveText = directiveText;
		ClassName = className;
	}
}
