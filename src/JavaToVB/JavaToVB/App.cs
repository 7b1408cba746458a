// The converter's global state. Many members are one thing under the names of several builds of this code;
// each thing is held once and its other names forward to it.
internal static class App
{
	#region Product

	public const string ProductName = "Java to VB Converter";

	public const CodeLanguage SourceLanguage = CodeLanguage.JavaCode;
	public const CodeLanguage TargetLanguage = CodeLanguage.VBCode;

	public const LanguageIDs SourceLanguageIndex = LanguageIDs.Java;
	public const LanguageIDs TargetLanguageIndex = LanguageIDs.Visual_Basic;

	public const string SourceLanguageString = "Java";
	public const string Copyright_LorriVik_g101 = SourceLanguageString;
	public const string TargetLanguageString = "VB";
	public const string _g102 = TargetLanguageString;
	public const string LanguagePascalName = TargetLanguageString;

	public const string DotOriginalFileExtension = ".java";
	public const string _g103 = DotOriginalFileExtension;
	public const string DotConvertedFileExtension = ".vb";
	public const string _g104 = DotConvertedFileExtension;
	public const string Copyright_LorriVik_g126 = DotConvertedFileExtension;
	public const string FileExtension = DotConvertedFileExtension;

	#endregion

	#region Source language

	public const bool IsJavaSource = SourceLanguage == CodeLanguage.JavaCode;
	public const bool FromJava = IsJavaSource;
	public const bool JavaInput = IsJavaSource;
	public const bool IsJavaCode = IsJavaSource;
	public const bool JavaSyntax = IsJavaSource;
	public const bool UsesJavaImports = IsJavaSource;

	public const bool SourceIsVB = SourceLanguage == CodeLanguage.VBCode;
	public const bool VBInput = SourceIsVB;
	public const bool IsVBCode = SourceIsVB;
	public const bool IsFromVisualBasic = SourceIsVB;
	public const bool _g8 = SourceIsVB;
	public const bool Copyright_LorriVik_g21 = SourceIsVB;

	public const bool SourceIsCSharp = SourceLanguage == CodeLanguage.CSharpCode;
	public const bool CSharpInput = SourceIsCSharp;
	public const bool IsCSharpCode = SourceIsCSharp;
	public const bool CSharpSyntax = SourceIsCSharp;
	public const bool FromCSharp = SourceIsCSharp;
	public const bool IsFromCSharp = SourceIsCSharp;
	public const bool _g7 = SourceIsCSharp;

	public const bool SourceIsCpp = SourceLanguage == CodeLanguage.CPlusCode;
	public const bool IsCppSource = SourceIsCpp;
	public const bool FromCpp = SourceIsCpp;
	public const bool CPlusInput = SourceIsCpp;
	public const bool CppSyntax = SourceIsCpp;

	public const bool DotNetInput = SourceIsVB || SourceIsCSharp;

	#endregion

	#region Target language

	public const bool TargetIsVB = TargetLanguage == CodeLanguage.VBCode;
	public const bool _g15 = TargetIsVB;
	public const bool _g20 = TargetIsVB;
	public const bool targetIsVB = TargetIsVB;
	public const bool IsVBTarget = TargetIsVB;
	public const bool IsVB = TargetIsVB;
	public const bool IsVisualBasic = TargetIsVB;
	public const bool VBOutput = TargetIsVB;
	public const bool ConvertingToVB = TargetIsVB;
	public const bool AddVBNamespaceImportsAndModuleOptionStatement = TargetIsVB;
	// VB's Imports can name a type, so references to its nested types and members can stay unqualified.
	public const bool UnqualifyNestedTypes = TargetIsVB;
	public const bool UnqualifyMembers = TargetIsVB;

	public const bool TargetIsCSharp = TargetLanguage == CodeLanguage.CSharpCode;
	public const bool _g13 = TargetIsCSharp;
	public const bool _g18 = TargetIsCSharp;
	public const bool targetIsCSharp = TargetIsCSharp;
	public const bool IsCSharpTarget = TargetIsCSharp;
	public const bool IsCSharp = TargetIsCSharp;
	public const bool CSharpOutput = TargetIsCSharp;
	public const bool LowercaseObjectKeyword = TargetIsCSharp;

	public const bool TargetIsCpp = TargetLanguage == CodeLanguage.CPlusCode;
	public const bool _g14 = TargetIsCpp;
	public const bool IsTargetCpp = TargetIsCpp;
	public const bool IsCPlusPlus = TargetIsCpp;
	public const bool CPlusOutput = TargetIsCpp;
	public const bool CPlusHelpers = TargetIsCpp;

	public const bool TargetIsJava = TargetLanguage == CodeLanguage.JavaCode;
	public const bool IsJava = TargetIsJava;
	public const bool IsToJava = TargetIsJava;
	public const bool JavaOutput = TargetIsJava;

	public const bool IsPython = TargetLanguage == CodeLanguage.PythonCode;
	public const bool PythonOutput = IsPython;
	public const bool PythonExpressions = IsPython;

	public const bool TargetIsDotNet = TargetIsVB || TargetIsCSharp;
	public const bool IsTargetDotNet = TargetIsDotNet;
	public const bool DotNetOutput = TargetIsDotNet;

	#endregion

	#region Products (source-to-target pairs)

	public const bool IsJavaToVB = IsJavaSource && TargetIsVB;
	public const bool _g25 = IsJavaToVB;
	public const bool IsJavaToCSharp = IsJavaSource && TargetIsCSharp;
	public const bool DateTimeHelperOutput = IsJavaToCSharp;
	public const bool IsJavaToCPlus = IsJavaSource && TargetIsCpp;
	public const bool IsJavaToPython = IsJavaSource && IsPython;
	public const bool JavaToPython = IsJavaToPython;
	public const bool IsJavaToFoo = IsJavaSource && TargetLanguage == CodeLanguage.FooCode;
	public const bool IsInstantVB = SourceIsCSharp && TargetIsVB;
	public const bool IsInstantCSharp = SourceIsVB && TargetIsCSharp;
	public const bool IsCSharpToCPlus = SourceIsCSharp && TargetIsCpp;
	public const bool IsCSharpToJava = SourceIsCSharp && TargetIsJava;
	public const bool IsCSharpToPython = SourceIsCSharp && IsPython;
	public const bool CSharpToPython = IsCSharpToPython;
	public const bool IsCSharpToFoo = SourceIsCSharp && TargetLanguage == CodeLanguage.FooCode;
	public const bool IsVBToJava = SourceIsVB && TargetIsJava;
	public const bool VBToJava = IsVBToJava;
	public const bool IsVBToCPlus = SourceIsVB && TargetIsCpp;
	public const bool VBToCSharp = IsInstantCSharp;
	public const bool VBToPython = SourceIsVB && IsPython;
	public const bool IsCPlusToCSharp = SourceIsCpp && TargetIsCSharp;
	public const bool IsCPlusToJava = SourceIsCpp && TargetIsJava;
	public const bool IsCPlusToVB = SourceIsCpp && TargetIsVB;
	public const bool IsCPlusToPython = SourceIsCpp && IsPython;
	public const bool IsCPlusToFoo = SourceIsCpp && TargetLanguage == CodeLanguage.FooCode;

	// Switches of the other products built from this code; none applies to this one.
	public const bool IsPerl = false;
	public const bool IsToPerl = IsPerl;
	public const bool TargetIsCSharpVariant = false;
	public const bool _g32 = TargetIsCSharpVariant;
	public const bool Copyright_LorriVik_g11 = false;
	public const bool _g23 = false;
	public const bool SingleFile = false;
	public const bool SingleSnippet = false;
	public const bool FileToFolder = false;
	public const bool RevisionControl = false;
	public const bool GitHub = false;
	public const bool ConversionsForAnotherApp = false;

	#endregion

	#region Current conversion: comment marker and keywords

	// A conversion is named by the comment marker of the code it writes: stage 1 keeps Java's "//" comments,
	// stage 2 writes VB's "'".
	public const string SourceCommentMarker = "//";
	public const string JavaToCSharpConversion = SourceCommentMarker;
	public const string JavaToVBConversion = "'";
	public const string Copyright_LorriVik_g8 = JavaToVBConversion;

	public static string CurrentConversion = JavaToVBConversion;
	public static string Copyright_LorriVik_g1 { get => CurrentConversion; set => CurrentConversion = value; }

	public static string CommentPrefix => CurrentConversion;
	public static string CommentMarker => CommentPrefix;
	public static string _g9 => CommentPrefix;

	private static bool WritingVB => CurrentConversion == JavaToVBConversion;

	public static string NewKeyword => WritingVB ? "New" : "new";
	public static string newKeyword => NewKeyword;
	public static string _g63 => NewKeyword;

	public static string NullKeyword => WritingVB ? "Nothing" : "null";

	// Stage 1 qualifies the inherited methods of classes that extend Java collections with this.
	public static string HelperClassName => Keywords.SelfReference;

	#endregion

	#region Run state

	// Set to stop the conversion that is running; every pass polls it.
	public static bool _canceled;
	public static bool Cancelled { get => _canceled; set => _canceled = value; }
	public static bool CancelRequested { get => _canceled; set => _canceled = value; }
	public static bool CancelledByUser { get => _canceled; set => _canceled = value; }
	public static bool IsCancelled { get => _canceled; set => _canceled = value; }
	public static bool CancelConversion { get => _canceled; set => _canceled = value; }
	public static bool StopConverting { get => _canceled; set => _canceled = value; }
	public static bool quit { get => _canceled; set => _canceled = value; }
	public static bool HadConversionError { get => _canceled; set => _canceled = value; }
	public static bool FinishedFirstPass { get => _canceled; set => _canceled = value; }
	public static bool _g69 { get => _canceled; set => _canceled = value; }
	public static bool _g79 { get => _canceled; set => _canceled = value; }
	public static bool _g84 { get => _canceled; set => _canceled = value; }
	public static bool Copyright_LorriVik_g84 { get => _canceled; set => _canceled = value; }

	internal static class Threading
	{
		public static bool AbortCurrentTask { get => _canceled; set => _canceled = value; }
	}

	// A conversion is running.
	public static bool _modifying;

	// The code being converted is a snippet or a sample, not a folder of files: used types are recorded (for the
	// imports they need) and imports are assumed.
	public static bool IsSnippet;
	public static bool _updating { get => IsSnippet; set => IsSnippet = value; }
	public static bool _g3 { get => IsSnippet; set => IsSnippet = value; }
	public static bool _g4 { get => IsSnippet; set => IsSnippet = value; }
	public static bool RecordingTypes { get => IsSnippet; set => IsSnippet = value; }
	public static bool _AutoAddImports { get => IsSnippet; set => IsSnippet = value; }

	public static string CurrentFileName = "";
	public static string _g2 { get => CurrentFileName; set => CurrentFileName = value; }

	public static string OriginalLine = "";
	public static string CurrentOriginalLine { get => OriginalLine; set => OriginalLine = value; }

	public static string CurrentLine = "";

	// Set once the source text has been recognized as a request for the conversion notes; later conversions then
	// show the notes too.
	public static bool _g83;

	public static void _g82()
	{
		_g83 = true;
	}

	/// <summary>
	/// Clears the state of the previous conversion.
	/// </summary>
	public static void Reset()
	{
		_canceled = false;
		CurrentFileName = "";
		OriginalLine = "";
		CurrentLine = "";
		_g0 = false;
	}

	public static void Copyright_LorriVik_g86() => Reset();

	#endregion

	#region Free edition

	// The free edition converts the first FreeEditionLineLimit code lines of each snippet or file; samples are exempt.
	public const int FreeEditionLineLimit = 100;

	public static readonly bool LineLimitActive = true;

	// Set when the last conversion stopped at the line limit.
	public static bool _g0;

	public static bool CheckLineLimit(int lineNumber, System.Text.StringBuilder output)
	{
		if (lineNumber <= FreeEditionLineLimit)
			return false;

		output.Append("\r\n" + CommentPrefix + " " + FreeEditionLimitMessage);
		_g0 = true;
		return true;
	}

	public static string FreeEditionLimitMessage => "The free edition converts only the first " + FreeEditionLineLimit + " lines of code: the rest was not converted.";

	#endregion

	#region Diagnostics and display

	public static bool TestingMode;
	public static bool SkipOnlineCheck;
	public static bool LogUnknownTypes;
	public static bool LogHelperUsage;
	public static bool IndentAnonymousClasses;
	public static bool SourceHighlighting = true;
	public static bool TargetHighlighting = true;

	#endregion
}
