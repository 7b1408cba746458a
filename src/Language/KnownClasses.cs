/*
 * Maps Java class names and Java library methods to their .NET equivalents, and rewrites converted
 * source text with those mappings. The static constructor fills every lookup table once, and its
 * choices depend on whether App.IsCSharp or App.IsVB is set at that moment. KnownClassesAddClass
 * fills knownClassInfos and shortClassNames, and KnownClassesGetDotNetName then resolves either a
 * full or a short Java name through them. The conversion helpers change text in place through ref
 * parameters and move the caller's positions to match. Java stream classes are first mapped to
 * suffixed placeholder names such as System.IO.FileStream_Output, and
 * KnownClassesTranslateStreamTypes later turns those back into plain .NET type names.
 */
using System.Collections.Generic;

// This class defines known classes.
internal static partial class KnownClasses
{
	/// <summary>
	/// Placeholder type names keep each Java writer, reader and stream kind apart inside .NET names
	/// until KnownClassesTranslateStreamTypes collapses each group to one .NET type.
	/// </summary>
	public const string StreamWriter_FileWriter = "StreamWriter_FileWriter";
	public const string StreamWriter_OutputStreamWriter = "StreamWriter_OutputStreamWriter";
	public const string StreamWriter_BufferedWriter = "StreamWriter_BufferedWriter";

	public const string StreamReader_FileReader = "StreamReader_FileReader";
	public const string StreamReader_OutputStreamReader = "StreamReader_OutputStreamReader";
	public const string StreamReader_BufferedReader = "StreamReader_BufferedReader";

	public const string FileStream_Input = "FileStream_Input";
	public const string FileStream_Output = "FileStream_Output";
	public const string MemoryStream_Input = "MemoryStream_Input";
	public const string MemoryStream_Output = "MemoryStream_Output";
	public const string Stream_Output = "Stream_Output";
	public const string Stream_Input = "Stream_Input";

	public const string JavaToDotNetTempPropertyGet = "JavaToDotNetTempPropertyGet";
	public const string JavaToDotNetTempPropertySet = "JavaToDotNetTempPropertySet";
	public const string JavaToDotNetTempAbstractPropertyGet = "JavaToDotNetTempAbstractPropertyGet";
	public const string JavaToDotNetTempAbstractPropertySet = "JavaToDotNetTempAbstractPropertySet";
	public const string JavaToDotNetTempInterfacePropertyGet = "JavaToDotNetTempInterfacePropertyGet";
	public const string JavaToDotNetTempInterfacePropertySet = "JavaToDotNetTempInterfacePropertySet";

	/// <summary>
	/// Emptied together with classTokens by KnownClassesClear.
	/// </summary>
	private static readonly List<string> classNames;
	/// <summary>
	/// Maps a class name to every token recorded for it through KnownClassesAddClassToken, in the
	/// order added and with duplicates kept.
	/// </summary>
	private static readonly Dictionary<string, List<string>> classTokens;
	/// <summary>
	/// Keyed by the full Java name exactly as registered, including any '@' prefix used in VB mode,
	/// for example "java.util.HashMap" or "java.util.@Date".
	/// </summary>
	private static readonly Dictionary<string, KnownClassInfo> knownClassInfos;
	/// <summary>
	/// Maps a short class name to the full Java key in knownClassInfos, for example "Map.Entry" to
	/// "java.util.Map.Entry"; the first full name registered for a short name keeps it.
	/// </summary>
	private static readonly Dictionary<string, string> shortClassNames;
	/// <summary>
	/// Java Math method name to System.Math method name, filled in the static constructor.
	/// </summary>
	internal static readonly Dictionary<string, string> mathMethods;
	internal static readonly Dictionary<string, string> characterMethods;
	/// <summary>
	/// Applied in list order by KnownClassesConvertBigDecimalMethods, each entry rewriting only its
	/// own Java method.
	/// </summary>
	private static readonly List<BigDecimalArithmeticMethodInfo> bigDecimalMethods;
	/// <summary>
	/// Applied in list order by KnownClassesConvertBigIntegerMethods; the bitwise and mod entries
	/// added at the end depend on the target language.
	/// </summary>
	private static readonly List<BigArithmeticMethodInfo> bigIntegerMethods;
	private static readonly List<string> setTypes;
	private static List<KnownGenericMethodInfo> knownGenericMethods;
	internal static readonly Dictionary<string, string> objectMethods;
	internal static readonly Dictionary<string, string> stringMethods;
	private static readonly List<string> wrapperTypes;
	internal static readonly List<string> numericWrapperTypes;
	internal static readonly List<string> threadWaitMethods;
	internal static readonly Dictionary<string, string> unicodeCategories;
	internal static readonly List<string> hexStringMethods;
	internal static readonly List<string> emptyCollectionMethods;
	internal static readonly List<string> durationUnits;
	internal static readonly List<string> streamSources;
	internal static readonly HashSet<string> streamMethods;
	private static string errMsg;

	/// <summary>
	/// Runs once, before the first use of any member, so App.IsCSharp or App.IsVB must already be
	/// set by then; if neither flag is set, the language-specific class names and BigInteger
	/// operators are not registered at all.
	/// </summary>
	static KnownClasses()
	{
		classNames = new List<string>();
		classTokens = new Dictionary<string, List<string>>();
		knownClassInfos = new Dictionary<string, KnownClassInfo>();
		shortClassNames = new Dictionary<string, string>();
		mathMethods = new Dictionary<string, string>();
		characterMethods = new Dictionary<string, string>();
		bigDecimalMethods = new List<BigDecimalArithmeticMethodInfo>();
		bigIntegerMethods = new List<BigArithmeticMethodInfo>();
		setTypes = new List<string>{ "System.Collections.Generic.HashSet", "System.Collections.Generic.ISet" };
		knownGenericMethods = new List<KnownGenericMethodInfo>();
		objectMethods = new Dictionary<string, string> { {"toString", "ToString"}, {"equals", "Equals"}, {"hashCode", "GetHashCode"} };
		stringMethods = new Dictionary<string, string> { {"endsWith", "EndsWith"}, {"indexOf", "IndexOf"}, {"lastIndexOf", "LastIndexOf"}, {"split", "Split"}, {"startsWith", "StartsWith"}, {"substring", "Substring"}, {"toCharArray", "ToCharArray"}, {"toLowerCase", "ToLower"}, {"toUpperCase", "ToUpper"}, {"trim", "Trim"} };
		wrapperTypes = new List<string>{ "Byte", "Short", "Integer", "Long", "Double", "Float", "Character", "Boolean" };
		numericWrapperTypes = new List<string>{ "Byte", "Short", "Integer", "Long", "Double", "Float" };
		threadWaitMethods = new List<string>{ "notify", "notifyAll", "wait" };
		unicodeCategories = new Dictionary<string, string> { {"COMBINING_SPACING_MARK", "SpacingCombiningMark"}, {"CONNECTOR_PUNCTUATION", "ConnectorPunctuation"}, {"CONTROL", "Control"}, {"CURRENCY_SYMBOL", "CurrencySymbol"}, {"DASH_PUNCTUATION", "DashPunctuation"}, {"DECIMAL_DIGIT_NUMBER", "DecimalDigitNumber"}, {"ENCLOSING_MARK", "EnclosingMark"}, {"END_PUNCTUATION", "ClosePunctuation"}, {"FINAL_QUOTE_PUNCTUATION", "FinalQuotePunctuation"}, {"FORMAT", "Format"}, {"INITIAL_QUOTE_PUNCTUATION", "InitialQuotePunctuation"}, {"LETTER_NUMBER", "LetterNumber"}, {"LINE_SEPARATOR", "LineSeparator"}, {"LOWERCASE_LETTER", "LowercaseLetter"}, {"MATH_SYMBOL", "MathSymbol"}, {"MODIFIER_LETTER", "ModifierLetter"}, {"MODIFIER_SYMBOL", "ModifierSymbol"}, {"NON_SPACING_MARK", "NonSpacingMark"}, {"OTHER_LETTER", "OtherLetter"}, {"OTHER_NUMBER", "OtherNumber"}, {"OTHER_PUNCTUATION", "OtherPunctuation"}, {"OTHER_SYMBOL", "OtherSymbol"}, {"PARAGRAPH_SEPARATOR", "ParagraphSeparator"}, {"PRIVATE_USE", "PrivateUse"}, {"SPACE_SEPARATOR", "SpaceSeparator"}, {"START_PUNCTUATION", "OpenPunctuation"}, {"SURROGATE", "Surrogate"}, {"TITLECASE_LETTER", "TitlecaseLetter"}, {"UNASSIGNED", "OtherNotAssigned"}, {"UPPERCASE_LETTER", "UppercaseLetter"} };
		hexStringMethods = new List<string>{ "Integer.toHexString", "Long.toHexString" };
		emptyCollectionMethods = new List<string>{ "emptySet", "emptyList", "emptyMap" };
		durationUnits = new List<string>{ "Years", "Months", "Days", "Hours", "Minutes", "Seconds" };
		// Each stream entry point appears both fully qualified and unqualified, so either spelling
		// in the Java text can be recognised.
		streamSources = new List<string>{ ".stream()", ".parallelStream()", "java.util.Arrays.stream(", "Arrays.stream(", "java.util.stream.IntStream.range(", "IntStream.range(", "java.util.stream.DoubleStream.range(", "DoubleStream.range(", "java.util.stream.LongStream.range(", "LongStream.range(" };
		streamMethods = new HashSet<string>{ "allMatch", "anyMatch", "average", "collect", "concat", "count", "distinct", "filter", "findAny", "findFirst", "forEach", "limit", "map", "mapToInt", "mapToLong", "mapToDouble", "max", "min", "noneMatch", "parallel", "reduce", "skip", "sorted", "sum", "toArray" };
		errMsg = "";

		// Fills knownClassInfos and shortClassNames through KnownClassesAddClass before the
		// constructor tokens are set up.
		KnownClassesInitializeClassNames();
		KnownClassesInitializeConstructorTokens();
		mathMethods.Add("abs", "Abs");
		mathMethods.Add("acos", "Acos");
		mathMethods.Add("asin", "Asin");
		mathMethods.Add("atan", "Atan");
		mathMethods.Add("atan2", "Atan2");
		mathMethods.Add("cbrt", "Cbrt");
		mathMethods.Add("ceil", "Ceiling");
		mathMethods.Add("copySign", "CopySign");
		mathMethods.Add("cos", "Cos");
		mathMethods.Add("cosh", "Cosh");
		mathMethods.Add("exp", "Exp");
		mathMethods.Add("floor", "Floor");
		mathMethods.Add("IEEEremainder", "IEEERemainder");
		mathMethods.Add("log", "Log");
		mathMethods.Add("log10", "Log10");
		mathMethods.Add("max", "Max");
		mathMethods.Add("min", "Min");
		mathMethods.Add("pow", "Pow");
		mathMethods.Add("scalb", "ScaleB");
		mathMethods.Add("signum", "Sign");
		mathMethods.Add("sin", "Sin");
		mathMethods.Add("sinh", "Sinh");
		mathMethods.Add("sqrt", "Sqrt");
		mathMethods.Add("tan", "Tan");
		mathMethods.Add("tanh", "Tanh");
		characterMethods.Add("isDigit", "IsDigit");
		characterMethods.Add("isHighSurrogate", "IsHighSurrogate");
		characterMethods.Add("isISOControl", "IsControl");
		characterMethods.Add("isLetter", "IsLetter");
		characterMethods.Add("isLetterOrDigit", "IsLetterOrDigit");
		characterMethods.Add("isLowerCase", "IsLower");
		characterMethods.Add("isLowSurrogate", "IsLowSurrogate");
		characterMethods.Add("isSurrogatePair", "IsSurrogatePair");
		characterMethods.Add("isUpperCase", "IsUpper");
		characterMethods.Add("isWhitespace", "IsWhiteSpace");
		characterMethods.Add("toLowerCase", "ToLower");
		characterMethods.Add("toString", "ToString");
		characterMethods.Add("toUpperCase", "ToUpper");

		// The third argument matches the Java method's argument count: 1 for binary operations
		// such as add, 0 for the unary negate.
		bigDecimalMethods.Add(new BigDecimalArithmeticMethodInfo("add", "+", 1));
		bigDecimalMethods.Add(new BigDecimalArithmeticMethodInfo("multiply", "*", 1));
		bigDecimalMethods.Add(new BigDecimalArithmeticMethodInfo("divide", "/", 1));
		bigDecimalMethods.Add(new BigDecimalArithmeticMethodInfo("subtract", "-", 1));
		bigDecimalMethods.Add(new BigDecimalArithmeticMethodInfo("negate", "-", 0));

		bigIntegerMethods.Add(new BigArithmeticMethodInfo("add", "+", 1));
		bigIntegerMethods.Add(new BigArithmeticMethodInfo("multiply", "*", 1));
		bigIntegerMethods.Add(new BigArithmeticMethodInfo("divide", "/", 1));
		bigIntegerMethods.Add(new BigArithmeticMethodInfo("subtract", "-", 1));
		bigIntegerMethods.Add(new BigArithmeticMethodInfo("negate", "-", 0));
		// Java andNot(y) becomes the two-operator form "& ~", so x.andNot(y) corresponds to x &
		// ~y.
		bigIntegerMethods.Add(new BigArithmeticMethodInfo("andNot", "& ~", 1));
		bigIntegerMethods.Add(new BigArithmeticMethodInfo("shiftLeft", "<<", 1));
		bigIntegerMethods.Add(new BigArithmeticMethodInfo("shiftRight", ">>", 1));

		// In VB mode these method names carry an '@' prefix, matching how names that are VB
		// keywords (Not, And, Or, Xor, Mod) appear in the text at this stage.
		if (App.IsCSharp)
		{
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("not", "~", 0));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("and", "&", 1));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("or", "|", 1));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("xor", "^", 1));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("mod", "%", 1));
		} else if (App.IsVB)
		{
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("@not", "~", 0));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("@and", "&", 1));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("@or", "|", 1));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("@xor", "^", 1));
			bigIntegerMethods.Add(new BigArithmeticMethodInfo("@mod", "%", 1));
		}
	}

	/// <summary>
	/// Resets only the two token tables; the class, method and type tables built in the static
	/// constructor are left intact.
	/// </summary>
	public static void KnownClassesClear()
	{
		classNames.Clear();
		classTokens.Clear();
	}

	/// <summary>
	/// Creates the list for a class the first time that class is seen; adding the same token twice
	/// stores it twice.
	/// </summary>
	public static void KnownClassesAddClassToken(string token, string className)
	{
		if (!classTokens.ContainsKey(className))
			classTokens.Add(className, new List<string>());
		classTokens[className].Add(token);
	}

	/// <summary>
	/// Returns false both for an unknown class and for a known class without that token.
	/// </summary>
	public static bool KnownClassesHasClassToken(string className, string token)
	{
		return classTokens.ContainsKey(className) && classTokens[className].Contains(token);
	}

	/// <summary>
	/// compareTo is tried first; when the helper reports it handled the text, the arithmetic method
	/// rewrites are skipped.
	/// </summary>
	public static void KnownClassesConvertBigDecimalMethods(ref string text, string typeName, ref int startIndex, ref int bracketDepth)
	{
		if (JavaToCSConverter.KnownClassesCheckForClassConstructorOrInstanceOfToken(ref text, bracketDepth, "compareTo", "CompareTo", 1))
			return;

		foreach (BigDecimalArithmeticMethodInfo methodInfo in bigDecimalMethods)
			methodInfo.Convert(ref text, typeName, ref startIndex, ref bracketDepth);
	}

	/// <summary>
	/// Here bracketDepth is used as a position in text, and the method acts only when a '.' member
	/// access sits there; otherwise text is returned unchanged.
	/// </summary>
	public static void KnownClassesConvertBigIntegerMethods(ref string text, string typeName, ref int startIndex, ref int bracketDepth)
	{
		int i;
		if (bracketDepth < text.Length && text[bracketDepth] == '.')
		{
			// With nullable wrappers on, ".Value" is inserted unless already present, and i moves
			// past it. Example: "x.add(y)" with bracketDepth 1 becomes "x.Value.add(y)" with i =
			// 7.
			if (Options.Current.ConvertWrappersToNullable && !StringHelper.ContainsAt(text, bracketDepth, ".Value", false, false, true))
			{
				text = text.Insert(bracketDepth, ".Value");
				i = bracketDepth + ".Value".Length;
			}
			else
				i = bracketDepth;
		}
		else
			return;

		// toByteArray and toString are renamed by the shared helper, and no further conversion
		// runs when either one matches.
		if (JavaToCSConverter.KnownClassesCheckForClassConstructorOrInstanceOfToken(ref text, i, "toByteArray", "ToByteArray", 0))
			return;
		if (JavaToCSConverter.KnownClassesCheckForClassConstructorOrInstanceOfToken(ref text, i, "toString", "ToString", 0))
			return;
		// The span from startIndex through the first ')' after bracketDepth is replaced with a
		// mask-and-cast that keeps the low 32 bits, like Java's intValue. Example: 4294967301
		// (2^32 + 5) masks to 5 and casts to int 5.
		if (StringHelper.ContainsAt(text, i, ".intValue()", false, true, true))
		{
			int openParenIndex = text.IndexOf(')', bracketDepth);

			if (App.IsCSharp)
				text = StringHelper.Replace(text, startIndex, 1 + openParenIndex - startIndex, "(int)(uint)(" + typeName + " & uint.MaxValue)");
			else if (App.IsVB)
				text = StringHelper.Replace(text, startIndex, 1 + openParenIndex - startIndex, "CInt(CUInt(" + typeName + " And UInteger.MaxValue))");
		}

		// modPow is rewritten only when its argument list splits into exactly two top-level
		// arguments, turning "b.modPow(e, m)" into "System.Numerics.BigInteger.ModPow(b, e, m)".
		if (StringHelper.ContainsAt(text, i, ".modPow(", false, true, true))
		{
			int openParenIndex = text.IndexOf('(', bracketDepth);
			int closeParenIndex = BalancedExpressionHelper.FindClosingParen(text, openParenIndex);

			if (closeParenIndex > -1)
			{
				string parameters = BalancedExpressionHelper.GetInnerText(text, openParenIndex, closeParenIndex);

				if (parameters.Length > 0 && StringHelper.SplitTopLevel(parameters, ',', false).Length == 2)
				{
					// The replaced span runs from startIndex through the matching ')', so the
					// receiver and the whole call are consumed.
					text = StringHelper.Replace(text, startIndex, 1 + closeParenIndex - startIndex, "System.Numerics.BigInteger.ModPow(" + typeName + ", " + parameters + ")");

					int localStartIndex = startIndex;
					// Moves startIndex to the receiver's new position, which is now the first
					// argument of the static call, and points bracketDepth just past it, so later
					// steps work on the rewritten text.
					startIndex = TokenHelper.IndexOfToken(text, typeName, startIndex + "System.Numerics.BigInteger.ModPow".Length);
					bracketDepth = startIndex + typeName.Length;
					int localOpenParenIndex = text.IndexOf('(', localStartIndex);
					// A copy of the old start index is passed so the helper can move its own
					// position without changing the caller's startIndex; the '(' it gets is the
					// one that opens the new static call.
					KnownClassesChangeClassInstanceCreationGenericArgumentsToTypeInferenceInSecondGenericPosition(ref text, "java.math.BigInteger", ref localStartIndex, localOpenParenIndex);
				}
			}
		}

		// max accepts any non-empty argument list and is rewritten the same way as modPow, into
		// the static BigInteger.Max(receiver, argument) form.
		if (StringHelper.ContainsAt(text, i, ".max(", false, true, true))
		{
			int openParenIndex = text.IndexOf('(', bracketDepth);
			int closeParenIndex = BalancedExpressionHelper.FindClosingParen(text, openParenIndex);

			if (closeParenIndex > -1)
			{
				string parameters = BalancedExpressionHelper.GetInnerText(text, openParenIndex, closeParenIndex);

				if (parameters.Length > 0)
				{
					text = StringHelper.Replace(text, startIndex, 1 + closeParenIndex - startIndex, "System.Numerics.BigInteger.Max(" + typeName + ", " + parameters + ")");

					int localStartIndex = startIndex;
					startIndex = TokenHelper.IndexOfToken(text, typeName, startIndex + "System.Numerics.BigInteger.Max".Length);
					bracketDepth = startIndex + typeName.Length;
					int localOpenParenIndex = text.IndexOf('(', localStartIndex);
					KnownClassesChangeClassInstanceCreationGenericArgumentsToTypeInferenceInSecondGenericPosition(ref text, "java.math.BigInteger", ref localStartIndex, localOpenParenIndex);
				}
			}
		}

		// min follows the same pattern as max, producing BigInteger.Min(receiver, argument).
		if (StringHelper.ContainsAt(text, i, ".min(", false, true, true))
		{
			int openParenIndex = text.IndexOf('(', bracketDepth);
			int closeParenIndex = BalancedExpressionHelper.FindClosingParen(text, openParenIndex);

			if (closeParenIndex > -1)
			{
				string parameters = BalancedExpressionHelper.GetInnerText(text, openParenIndex, closeParenIndex);

				if (parameters.Length > 0)
				{
					text = StringHelper.Replace(text, startIndex, 1 + closeParenIndex - startIndex, "System.Numerics.BigInteger.Min(" + typeName + ", " + parameters + ")");

					int localStartIndex = startIndex;
					startIndex = TokenHelper.IndexOfToken(text, typeName, startIndex + "System.Numerics.BigInteger.Min".Length);
					bracketDepth = startIndex + typeName.Length;
					int localOpenParenIndex = text.IndexOf('(', localStartIndex);
					KnownClassesChangeClassInstanceCreationGenericArgumentsToTypeInferenceInSecondGenericPosition(ref text, "java.math.BigInteger", ref localStartIndex, localOpenParenIndex);
				}
			}
		}

		// Every remaining operator entry is tried at position i, which lies past any inserted
		// ".Value".
		foreach (BigArithmeticMethodInfo methodInfo in bigIntegerMethods)
			methodInfo.Convert(ref text, i, typeName, ref startIndex, ref bracketDepth);
	}

	/// <summary>
	/// The full Java name is looked up first, then the short name. Example: "HashMap" is not a full
	/// key, so shortClassNames gives "java.util.HashMap", whose info supplies the .NET name. When
	/// neither lookup matches, the result is an empty string.
	/// </summary>
	public static string KnownClassesGetDotNetName(string javaName)
	{
		if (knownClassInfos.ContainsKey(javaName))
			return knownClassInfos[javaName].GetDotNetName(javaName);

		if (shortClassNames.ContainsKey(javaName))
		{
			// Despite the variable name, the value held here is the full Java key, not a .NET
			// name.
			string dotNetClassString = shortClassNames[javaName];
			return knownClassInfos[dotNetClassString].GetDotNetName(javaName);
		}

		return "";
	}

	/// <summary>
	/// Returns the dictionary's live value collection, so it reflects the registered classes and is
	/// not a copy.
	/// </summary>
	public static Dictionary<string, KnownClassInfo>.ValueCollection AllKnownClasses
	{
		get
		{
			return knownClassInfos.Values;
		}
	}

	/// <summary>
	/// Splits the Java name at the first dot followed by an uppercase letter, or by '@' in VB mode,
	/// into a package part and a class part. Example: "java.util.Map.Entry" skips the dot before
	/// "util" and splits at the dot before "Map", giving "java.util" and "Map.Entry".
	/// </summary>
	private static void KnownClassesAddClass(string javaClassString, string dotNetClassString)
	{
		string tempJavaClassString = "";
		string javaClassName = "";

		int dotIndex = -1;
		while ((dotIndex = javaClassString.IndexOf('.', dotIndex + 1)) > -1)
		{
			if (char.IsUpper(javaClassString[dotIndex + 1]) || (App.IsVB && javaClassString[dotIndex + 1] == '@'))
			{
				tempJavaClassString = javaClassString.Substring(0, dotIndex);
				javaClassName = javaClassString.Substring(dotIndex + 1);
				break;
			}
		}

		// A name with no such split point, or a full name registered before, is ignored without
		// error.
		if (tempJavaClassString.Length > 0 && javaClassName.Length > 0 && !knownClassInfos.ContainsKey(javaClassString))
		{
			knownClassInfos.Add(javaClassString, new KnownClassInfo(tempJavaClassString, javaClassString, javaClassName, dotNetClassString));
			// Several full names can share a short name; only the first one registered gets the
			// short lookup.
			if (!shortClassNames.ContainsKey(javaClassName))
				shortClassNames.Add(javaClassName, javaClassString);
		}
	}

	/// <summary>
	/// Several Java classes can map to the same .NET type, for example HashMap, Hashtable and
	/// EnumMap to Dictionary. The lookup is keyed only by the Java name, so this causes no
	/// collision.
	/// </summary>
	private static void KnownClassesInitializeClassNames()
	{
		if (App.IsCSharp)
		{
			KnownClassesAddClass("java.lang.Object", "object");
			KnownClassesAddClass("java.lang.String", "string");
			KnownClassesAddClass("java.math.BigDecimal", "decimal");
			KnownClassesAddClass("java.util.Date", "System.DateTime");
			KnownClassesAddClass("java.lang.Class", "System.Type");
		}
		else if (App.IsVB)
		{
			KnownClassesAddClass("java.lang.Object", "Object");
			KnownClassesAddClass("java.lang.String", "String");
			KnownClassesAddClass("java.math.BigDecimal", "Decimal");
			// In VB mode Date, Class, Set and Error are registered with an '@' prefix, so their
			// keys differ from the C# keys.
			KnownClassesAddClass("java.util.@Date", "System.DateTime");
			KnownClassesAddClass("java.lang.@Class", "System.Type");
		}

		KnownClassesAddClass("java.math.BigInteger", "System.Numerics.BigInteger");
		KnownClassesAddClass("java.util.UUID", "System.Guid");
		KnownClassesAddClass("java.util.Calendar", "System.DateTime");
		KnownClassesAddClass("java.time.LocalDateTime", "System.DateTime");
		KnownClassesAddClass("java.io.Closeable", "System.IDisposable");
		KnownClassesAddClass("java.lang.reflect.Field", "System.Reflection.FieldInfo");
		KnownClassesAddClass("java.lang.reflect.Method", "System.Reflection.MethodInfo");
		KnownClassesAddClass("java.lang.reflect.Constructor", "System.Reflection.ConstructorInfo");
		KnownClassesAddClass("java.util.Random", "System.Random");
		KnownClassesAddClass("java.util.BitSet", "System.Collections.BitArray");
		KnownClassesAddClass("java.lang.Cloneable", "System.ICloneable");
		KnownClassesAddClass("java.lang.Comparable", "System.IComparable");
		KnownClassesAddClass("java.util.HashMap", "System.Collections.Generic.Dictionary");
		KnownClassesAddClass("java.util.Hashtable", "System.Collections.Generic.Dictionary");
		KnownClassesAddClass("java.util.EnumMap", "System.Collections.Generic.Dictionary");
		KnownClassesAddClass("java.util.Map.Entry", "System.Collections.Generic.KeyValuePair");
		KnownClassesAddClass("java.util.ArrayList", "System.Collections.Generic.List");
		KnownClassesAddClass("java.util.Vector", "System.Collections.Generic.List");
		KnownClassesAddClass("java.util.SortedSet", "System.Collections.Generic.SortedSet");
		KnownClassesAddClass("java.util.TreeSet", "System.Collections.Generic.SortedSet");
		KnownClassesAddClass("java.util.SortedMap", "System.Collections.Generic.SortedDictionary");
		KnownClassesAddClass("java.util.TreeMap", "System.Collections.Generic.SortedDictionary");
		KnownClassesAddClass("java.util.Collection", "System.Collections.Generic.ICollection");
		KnownClassesAddClass("java.util.Comparator", "System.Collections.Generic.IComparer");
		KnownClassesAddClass("java.util.Map", "System.Collections.Generic.IDictionary");
		KnownClassesAddClass("java.lang.Iterable", "System.Collections.Generic.IEnumerable");
		KnownClassesAddClass("java.util.Iterator", "System.Collections.Generic.IEnumerator");
		KnownClassesAddClass("java.util.ListIterator", "System.Collections.Generic.IEnumerator");
		KnownClassesAddClass("java.util.List", "System.Collections.Generic.IList");
		KnownClassesAddClass("java.util.Stack", "System.Collections.Generic.Stack");

		if (App.IsCSharp)
			KnownClassesAddClass("java.util.Set", "System.Collections.Generic.ISet");
		else if (App.IsVB)
			KnownClassesAddClass("java.util.@Set", "System.Collections.Generic.ISet");

		KnownClassesAddClass("java.util.Enumeration", "System.Collections.IEnumerator");
		KnownClassesAddClass("java.util.Queue", "System.Collections.Generic.LinkedList");
		KnownClassesAddClass("java.util.LinkedList", "System.Collections.Generic.LinkedList");
		KnownClassesAddClass("java.util.Deque", "System.Collections.Generic.LinkedList");
		KnownClassesAddClass("java.util.ArrayDeque", "System.Collections.Generic.LinkedList");
		KnownClassesAddClass("java.util.concurrent.CountDownLatch", "System.Threading.CountdownEvent");
		KnownClassesAddClass("java.util.HashSet", "System.Collections.Generic.HashSet");
		KnownClassesAddClass("java.util.concurrent.ConcurrentHashMap", "System.Collections.Concurrent.ConcurrentDictionary");
		KnownClassesAddClass("java.lang.StringBuffer", "System.Text.StringBuilder");
		KnownClassesAddClass("java.lang.StringBuilder", "System.Text.StringBuilder");
		KnownClassesAddClass("java.lang.Thread", "System.Threading.Thread");
		KnownClassesAddClass("java.lang.Runnable", "System.Threading.ThreadStart");
		KnownClassesAddClass("java.util.AbstractList", "System.Collections.ObjectModel.Collection");
		KnownClassesAddClass("java.lang.Throwable", "System.Exception");
		KnownClassesAddClass("java.lang.Exception", "System.Exception");
		KnownClassesAddClass("java.lang.RuntimeException", "System.Exception");
		if (App.IsCSharp)
			KnownClassesAddClass("java.lang.Error", "System.Exception");
		else if (App.IsVB)
			KnownClassesAddClass("java.lang.@Error", "System.Exception");

		KnownClassesAddClass("java.io.IOException", "System.IO.IOException");
		KnownClassesAddClass("java.io.FileNotFoundException", "System.IO.FileNotFoundException");
		KnownClassesAddClass("java.lang.IndexOutOfBoundsException", "System.IndexOutOfRangeException");
		KnownClassesAddClass("java.lang.ArrayIndexOutOfBoundsException", "System.IndexOutOfRangeException");

		KnownClassesAddClass("java.lang.NumberFormatException", "System.FormatException");
		KnownClassesAddClass("java.lang.IllegalStateException", "System.InvalidOperationException");
		KnownClassesAddClass("java.lang.ClassCastException", "System.InvalidCastException");
		KnownClassesAddClass("java.lang.NullPointerException", "System.NullReferenceException");
		KnownClassesAddClass("java.lang.UnsupportedOperationException", "System.NotSupportedException");
		KnownClassesAddClass("java.lang.IllegalArgumentException", "System.ArgumentException");
		KnownClassesAddClass("java.lang.OutOfMemoryError", "System.OutOfMemoryException");
		KnownClassesAddClass("java.lang.NoSuchMethodError", "System.MissingMethodException");
		// Stream classes map to placeholder names built from the constants above;
		// KnownClassesTranslateStreamTypes later reduces them to FileStream, MemoryStream, Stream,
		// StreamWriter or StreamReader.
		KnownClassesAddClass("java.io.FileOutputStream", "System.IO.FileStream_Output");
		KnownClassesAddClass("java.io.FileInputStream", "System.IO.FileStream_Input");
		KnownClassesAddClass("java.io.ByteArrayOutputStream", "System.IO.MemoryStream_Output");
		KnownClassesAddClass("java.io.ByteArrayInputStream", "System.IO.MemoryStream_Input");
		KnownClassesAddClass("java.io.OutputStream", "System.IO.Stream_Output");
		KnownClassesAddClass("java.io.InputStream", "System.IO.Stream_Input");
		KnownClassesAddClass("java.io.BufferedWriter", "System.IO.StreamWriter_BufferedWriter");
		KnownClassesAddClass("java.io.OutputStreamWriter", "System.IO.StreamWriter_OutputStreamWriter");
		KnownClassesAddClass("java.io.FileWriter", "System.IO.StreamWriter_FileWriter");
		KnownClassesAddClass("java.io.BufferedReader", "System.IO.StreamReader_BufferedReader");
		// InputStreamReader is paired with the StreamReader_OutputStreamReader placeholder, which
		// still collapses to StreamReader.
		KnownClassesAddClass("java.io.InputStreamReader", "System.IO.StreamReader_OutputStreamReader");
		KnownClassesAddClass("java.io.FileReader", "System.IO.StreamReader_FileReader");
	}

	/// <summary>
	/// FileStream_* and MemoryStream_* are replaced before Stream_*. That way the longer names are
	/// already gone when the shorter Stream_Output and Stream_Input, which occur inside them, are
	/// searched for.
	/// </summary>
	public static void KnownClassesTranslateStreamTypes(ref string text)
	{
		text = StringHelper.Replace(text, KnownClasses.FileStream_Output, "FileStream", false, true);
		text = StringHelper.Replace(text, KnownClasses.FileStream_Input, "FileStream", false, true);
		text = StringHelper.Replace(text, KnownClasses.MemoryStream_Output, "MemoryStream", false, true);
		text = StringHelper.Replace(text, KnownClasses.MemoryStream_Input, "MemoryStream", false, true);
		text = StringHelper.Replace(text, KnownClasses.Stream_Output, "Stream", false, true);
		text = StringHelper.Replace(text, KnownClasses.Stream_Input, "Stream", false, true);
		text = StringHelper.Replace(text, KnownClasses.StreamWriter_BufferedWriter, "StreamWriter", false, true);
		text = StringHelper.Replace(text, KnownClasses.StreamWriter_OutputStreamWriter, "StreamWriter", false, true);
		text = StringHelper.Replace(text, KnownClasses.StreamWriter_FileWriter, "StreamWriter", false, true);
		text = StringHelper.Replace(text, KnownClasses.StreamReader_BufferedReader, "StreamReader", false, true);
		text = StringHelper.Replace(text, KnownClasses.StreamReader_OutputStreamReader, "StreamReader", false, true);
		text = StringHelper.Replace(text, KnownClasses.StreamReader_FileReader, "StreamReader", false, true);
	}

	/// <summary>
	/// VB-syntax version, using "(Of". It stops at the first sign of App.HadConversionError, which
	/// leaves the text partly updated and skips the position, argument and Entry passes below.
	/// </summary>
	public static void KnownClassesUpdateKnownGenericMethods(ref string genericMethodsText, bool excludeClassType)
	{
		foreach (string javaTypeName in knownClassInfos.Keys)
		{
			if (App.HadConversionError)
				return;
			// Skips the "java.lang.@Class" key, which exists only when the table was built in VB
			// mode, when the caller asks to exclude it.
			if (excludeClassType && (javaTypeName == "java.lang.@Class"))
				continue;
			knownClassInfos[javaTypeName].UpdateGenericMethods(ref genericMethodsText);
		}

		// Runs only after every class has updated the text: first the generic method positions are
		// adjusted, then missing generic arguments are filled.
		KnownClassesUpdateGenericMethodPositions(ref genericMethodsText);
		KnownClassesFillMissingGenericArguments(ref genericMethodsText);

		// Rewrites remaining IDictionary.Entry generic references to KeyValuePair, both with and
		// without a space before "(Of".
		genericMethodsText = StringHelper.Replace(genericMethodsText, "System.Collections.Generic.IDictionary.Entry(Of ", "System.Collections.Generic.KeyValuePair(Of ", true, true);
		genericMethodsText = StringHelper.Replace(genericMethodsText, "System.Collections.Generic.IDictionary.Entry (Of ", "System.Collections.Generic.KeyValuePair(Of ", true, true);
	}

	/// <summary>
	/// C#-syntax version with angle brackets. It behaves like the VB overload but has no class
	/// exclusion, and it also stops early when App.HadConversionError is set.
	/// </summary>
	public static void KnownClassesUpdateKnownGenericMethods(ref string genericMethodsText)
	{
		foreach (string javaTypeName in knownClassInfos.Keys)
		{
			if (App.HadConversionError)
				return;
			knownClassInfos[javaTypeName].UpdateGenericMethods(ref genericMethodsText);
		}

		KnownClassesUpdateGenericMethodPositions(ref genericMethodsText);
		KnownClassesFillMissingGenericArguments(ref genericMethodsText);

		// Rewrites IDictionary.Entry generic references to KeyValuePair, both with and without a
		// space before '<'.
		genericMethodsText = StringHelper.Replace(genericMethodsText, "System.Collections.Generic.IDictionary.Entry<", "System.Collections.Generic.KeyValuePair<", true, true);
		genericMethodsText = StringHelper.Replace(genericMethodsText, "System.Collections.Generic.IDictionary.Entry <", "System.Collections.Generic.KeyValuePair<", true, true);
	}
}
