/// <summary>
/// Defines client preferences for processing option in the conversion process.
/// </summary>
internal class ConversionOptions
{
	/// <summary>
	/// Gets a value indicating whether to analyze this project's code files once loaded.
	/// </summary>
	/// <value><c>true</c> if the files are to be analyzed; otherwise, <c>false</c>.</value>
	public bool AnalyzeFiles { get; private set; }

	/// <summary>
	/// Gets a value indicating whether to convert this project once loaded.
	/// </summary>
	/// <value><c>true</c> if the project is to be converted; otherwise, <c>false</c>.</value>
	public bool TranslateProject { get; private set; }

	/// <summary>
	/// Gets a value indicating whether to convert a project's XML strings.
	/// </summary>
	/// <value><c>true</c> to convert the XML Strings; otherwise, <c>false</c>.</value>
	public bool TranslateXmlStrings { get; private set; }

	/// <summary>
	/// Gets a value indicating whether the [use option explicit off].
	/// </summary>
	/// <value><c>true</c> if [use option explicit off]; otherwise, <c>false</c>.</value>
	public bool UseOptionExplicitOff { get; private set; }

	/// <summary>
	/// Gets a value indicating whether the [use simplest options].
	/// </summary>
	/// <value><c>true</c> if [use simplest options]; otherwise, <c>false</c>.</value>
	public bool UseSimplestOptions { get; private set; }

	/// <summary>
	/// Gets the max purpose comment line length.
	/// </summary>
	/// <value>The max purpose comment line length.</value>
	public int MaxPurposeCommentLength { get; private set; }

	/// <summary>
	/// Gets the max purpose comment lines to read.
	/// </summary>
	/// <value>The max purpose comment lines to read.</value>
	public int MaxPurposeCommentLinesRead { get; private set; }

	/// <summary>
	/// Gets a value indicating whether to recursively process project snippets.
	/// </summary>
	/// <value><c>true</c> if [recursive process snippets]; otherwise, <c>false</c>.</value>
	public bool Recursive { get; private set; }

	/// <summary>
	/// Gets a value indicating whether [should process snippets].
	/// </summary>
	/// <value><c>true</c> if [should process snippets]; otherwise, <c>false</c>.</value>
	public bool ProcessSnippets { get; private set; }

	/// <summary>
	/// Gets the desired file extension for the out file.
	/// </summary>
	/// <value>The file extension.</value>
	public string FileExtension { get; private set; } = "";

	/// <summary>
	/// Gets a value indicating whether the [parse only].
	/// </summary>
	/// <value><c>true</c> if [parse only]; otherwise, <c>false</c>.</value>
	public bool ParseOnly { get; private set; }

	/// <summary>
	/// Initializes a new instance of the <see cref="ConversionOptions"/> class.
	/// </summary>
	/// <param name="analyzeFiles">If set to <c>true</c> analyze the project's files.</param>
	/// <param name="translateProject">If set to <c>true</c> convert the project.</param>
	/// <param name="translateXMLStrings">If set to <c>true</c> convert XML Strings in the project.</param>
	/// <param name="useSimplestOptions">If set to <c>true</c> use simplest Options on calls.</param>
	/// <param name="maxPurposeCommentLength">The max purpose comment line length.</param>
	/// <param name="maxPurposeCommentLinesRead">The max purpose comment lines to read.</param>
	/// <param name="recursive">If set to <c>true</c> process snippets recursively under the selected snippet folder.</param>
	/// <param name="useOptionExplicitOff">If set to <c>true</c> use Option Explicit Off.</param>
	public ConversionOptions(bool analyzeFiles, bool translateProject, bool translateXMLStrings, bool useSimplestOptions, int maxPurposeCommentLength,
		int maxPurposeCommentLinesRead, bool recursive, bool useOptionExplicitOff)
	{
		// The constructor's parameter order differs from the property order: useSimplestOptions
		// comes before the two ints, and recursive before useOptionExplicitOff. Callers passing
		// positional bools must follow the parameter list. ProcessSnippets, FileExtension and
		// ParseOnly are not set here. They start as false, "" and false until the matching method
		// below is called.
		AnalyzeFiles = analyzeFiles;
		TranslateProject = translateProject;
		TranslateXmlStrings = translateXMLStrings;

		Recursive = recursive;
		UseOptionExplicitOff = useOptionExplicitOff;
		UseSimplestOptions = useSimplestOptions;
		// No range check: zero or negative limits are stored as given.
		MaxPurposeCommentLength = maxPurposeCommentLength;
		MaxPurposeCommentLinesRead = maxPurposeCommentLinesRead;
	}

	/// <summary>
	/// Tells the project to process snippets.
	/// </summary>
	public void EnableSnippetProcessing()
	{
		// One-way switch: nothing in this class turns snippet processing off again.
		ProcessSnippets = true;
	}

	/// <summary>
	/// Sets the file extension, e.g. "cs", to use with export.
	/// </summary>
	/// <param name="extension">The file extension.</param>
	public void SetFileExtension(string extension)
	{
		// Stored as given, with no check for null, empty text or a leading dot.
		FileExtension = extension;
	}

	/// <summary>
	/// Tells the converter to parse only.
	/// </summary>
	public void EnableParseOnly()
	{
		// One-way switch, like EnableSnippetProcessing.
		ParseOnly = true;
	}
}
