/// <summary>
/// Holds data about a given file.
/// </summary>
internal partial class FileData
{
	/// <summary>
	/// Gets the encoding of the file, which can be important later (if it's updated) when saving the file again.
	/// </summary>
	/// <value>The <see cref="System.Text.Encoding">Encoding</see> of the file.</value>
	public System.Text.Encoding FileEncoding { get; private set; }

	/// <summary>
	/// Gets the full path and filename in the source path.
	/// </summary>
	/// <value>The full path of the file in the given project.</value>
	public string FullPath { get; private set; }

	/// <summary>
	/// Gets the name of the file.
	/// </summary>
	/// <value>The name of the file.</value>
	public string FileName { get; private set; }

	/// <summary>
	/// Gets the path to the file relative to the parent folder of the solution or project.
	/// </summary>
	/// <value>The relative path of the file.</value>
	public string RelativePath { get; private set; }

	/// <summary>
	/// Gets the converted output (if any).
	/// </summary>
	/// <value>The converted output.</value>
	public string Converted { get; private set; }

	/// <summary>
	/// Initializes a new instance of the <see cref="FileData"/> class.
	/// </summary>
	/// <param name="converted">The converted text of the file.</param>
	/// <param name="fileEncoding">The file encoding.</param>
	/// <param name="fullFilePath">The full path, including the file name.</param>
	/// <param name="relativeFilePath">The path to the file relative to the parent folder of the solution or project.</param>
	public FileData(string converted, System.Text.Encoding fileEncoding, string fullFilePath, string relativeFilePath)
	{
		FileEncoding = fileEncoding;
		FullPath = fullFilePath;
		FileName = System.IO.Path.GetFileName(fullFilePath);
		Converted = converted;
		RelativePath = relativeFilePath;
	}

	/// <summary>
	/// Updates the converted code with new content.
	/// </summary>
	/// <param name="converted">The converted content.</param>
	public void UpdateConverted(string converted)
	{
		Converted = converted;
	}
}
