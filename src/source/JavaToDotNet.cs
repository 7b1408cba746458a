/*
 * Registers the warning and to-do messages for Java-to-.NET conversion, and rewrites one Java type
 * into its .NET name within code text. Each TypeConversionSet holds a single mapping: package,
 * full Java name, short Java name and .NET name. GetDotNetType resolves one type token, while
 * Convert rewrites every use of the type in a block of code in two passes, first fully qualified
 * names and then short names. Both methods leave a type alone when UserTypes.DeclaredTypeNames
 * holds a type of the same short name. Both can append "?" when the nullable-type options are on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

internal static class JavaToDotNetWarnings
{
	/// <summary>
	/// Uses Dictionary.Add, so any key already in the dictionary, including one added by an earlier
	/// call on the same dictionary, makes this throw an ArgumentException.
	/// </summary>
	public static void AddWarnings(Dictionary<ConversionWarning, OutputBlock> warnings)
	{
		warnings.Add(ConversionWarning.IteratorContext_JavaToDotNet, new OutputBlock("Java iterators are only converted within the context of 'while' and 'for' loops:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.WildcardGenericsInConstructorParametersSimplified_JavaToDotNet, new OutputBlock("Wildcard generics in method parameters are not converted:", OutputKind.ToDo, true));
		// App.ProductName is joined into the message when this method runs, so the message text
		// depends on the value at that moment.
		warnings.Add(ConversionWarning.MethodReferenceConstructorSyntax_JavaToDotNet, new OutputBlock("Method reference constructor syntax is not converted by " + App.ProductName + ":", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.MethodReferenceArbitraryObjectSyntax_JavaToDotNet, new OutputBlock("Method reference arbitrary object instance method syntax is not converted by " + App.ProductName + ":", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.RectangularArrayInitialization_JavaToDotNet, new OutputBlock("The following call to the '" + Helpers.ExtensionMethodsHelperClass + "' helper class reproduces the rectangular array initialization that is automatic in Java:", OutputKind.Note, true));

		// This key differs from WildcardGenericsInConstructorParametersSimplified_JavaToDotNet
		// above, which carries the text about method parameters.
		warnings.Add(ConversionWarning.WildcardGenericsInConstructorParameters_JavaToDotNet, new OutputBlock("Wildcard generics in constructor parameters are not converted. Move the generic type parameter and constraint to the class header:", OutputKind.ToDo, true));
		warnings.Add(ConversionWarning.EnumField_JavaToDotNet, new OutputBlock("Enum fields are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.EnumMethod_JavaToDotNet, new OutputBlock("Enum methods are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.NonOrdinalEnumValueConstruction_JavaToDotNet, new OutputBlock("Non-ordinal enum value constructions are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.CannotDetermineWhichOverloadOfRemoveMethodIsUsed_JavaToDotNet, new OutputBlock("The overload of the 'remove' method cannot be determined:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.JavaStreamCollectors_JavaToDotNet, new OutputBlock("Most Java stream collectors are not converted by " + App.ProductName + ":", OutputKind.ToDo, false));
		// App.LanguagePascalName names the target language in the message.
		warnings.Add(ConversionWarning.MultiCatch_JavaToDotNet, new OutputBlock("The following Java 'multi-catch' could not be converted to a " + App.LanguagePascalName + " exception filter:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.ListEqualsNotIdenticalToSequenceEqual_JavaToDotNet, new OutputBlock("LINQ 'SequenceEqual' is not always identical to Java AbstractList 'equals':", OutputKind.Warning, true));
		warnings.Add(ConversionWarning.WildcardGenerics_JavaToDotNet, new OutputBlock("Java wildcard generics have no direct equivalent in " + App.LanguagePascalName + ":", OutputKind.Warning, true));
		warnings.Add(ConversionWarning.MostJavaAnnotationsWillNotHaveDirectEquivalents_JavaToDotNet, new OutputBlock("Most Java annotations will not have direct .NET equivalent attributes:", OutputKind.ToDo, true));
		warnings.Add(ConversionWarning.TypeFullNameNotEquivalentToJavaClassName_JavaToDotNet, new OutputBlock("The .NET Type.FullName property will not always yield results identical to the Java Class.getName method:", OutputKind.Warning, false));
		warnings.Add(ConversionWarning.TypeFullNameNotEquivalentToJavaClassCanonicalName_JavaToDotNet, new OutputBlock("The .NET Type.FullName property will not always yield results identical to the Java Class.getCanonicalName method:", OutputKind.Warning, false));
		warnings.Add(ConversionWarning.EnumeratorsInDotNetDontAllowAlteringCollection_JavaToDotNet, new OutputBlock("Unlike Java's ListIterator, enumerators in .NET do not allow altering the collection:", OutputKind.Warning, false));
		warnings.Add(ConversionWarning.JavaFormatSpecifierCannotBeConverted_JavaToDotNet, new OutputBlock("The following line has a Java format specifier which cannot be directly translated to .NET:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth_JavaToDotNet, new OutputBlock(".NET does not allow setting maximum string width in format specifiers:", OutputKind.ToDo, true));
		warnings.Add(ConversionWarning.NoDoNetStringBuilderReverse_JavaToDotNet, new OutputBlock("There is no .NET StringBuilder equivalent to the Java 'reverse' method:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.NoDoNetLinkedListRemoveMethod_JavaToDotNet, new OutputBlock("There is no .NET LinkedList equivalent to the Java 'remove' method:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.NoDoNetLinkedListTwoParameterAddMethod_JavaToDotNet, new OutputBlock("There is no .NET LinkedList equivalent to the 2-parameter Java 'add' method:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.StackIndexing_JavaToDotNet, new OutputBlock("There is no direct .NET Stack equivalent to Java Stack methods based on internal indexing:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.NoDoNetDictionaryContainsValueMethod_JavaToDotNet, new OutputBlock("There is no .NET Dictionary equivalent to the Java ConcurrentHashMap 'containsValue' method:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.IteratorRemove_JavaToDotNet, new OutputBlock(".NET enumerators are read-only:", OutputKind.ToDo, false));
		warnings.Add(ConversionWarning.MethodThrowsClause_JavaToDotNet, new OutputBlock("Method 'throws' clauses are not available in " + App.LanguagePascalName + ":", OutputKind.Warning, true));
	}
}

internal class TypeConversionSet
{
	/// <summary>
	/// The package decides in GetDotNetType whether a short name needs an import: java.lang types
	/// are converted without one.
	/// </summary>
	private readonly string _PackageName;
	private readonly string _JavaName;
	/// <summary>
	/// An empty value makes Convert return without changing anything.
	/// </summary>
	private readonly string _DotNetName;

	/// <summary>
	/// The setter is private, and only the constructor sets it.
	/// </summary>
	public string FullJavaName { get; private set; }

	public TypeConversionSet(string packageName, string fullJavaName, string javaName, string dotNetName)
	{
		this._PackageName = packageName;
		this.FullJavaName = fullJavaName;
		this._JavaName = javaName;
		this._DotNetName = dotNetName;
	}

	/// <summary>
	/// Returns the fully qualified Java name.
	/// </summary>
	public override string ToString()
	{
		return FullJavaName;
	}

	/// <summary>
	/// Convert a type from Java to .NET, returning the new type.
	/// </summary>
	public string GetDotNetType(string javaType)
	{
		// The method returns an empty string when the token must stay unchanged. Otherwise it
		// returns the .NET name, possibly with "?" appended.
		string replacementType;

		// type did not contain a namespace, which means it had one of java.lang.*; it could also be any of the others if the import statement already stripped the namespace.
		if (javaType.IndexOf('.') == -1)
		{
			// A short name the user declared always wins over a library type with the same name.
			if (UserTypes.DeclaredTypeNames.Contains(javaType))
			{
				return "";
			}

			// Example: if _PackageName is "java.lang", a bare token is mapped with no import
			// check. For any other package, the bare token is mapped only if
			// PackageImports.IsImported reports it as imported under FullJavaName.
			if (_PackageName == "java.lang")
				replacementType = _DotNetName;
			else if (PackageImports.IsImported(javaType, this.FullJavaName))
				replacementType = _DotNetName;
			else
				return "";
		}
		else
			replacementType = _DotNetName;

		// The match is exact and the chain uses else-if, so at most one "?" is added. For example,
		// "Decimal" becomes "Decimal?" when UseNullableTypeForBigDecimals is set.
		if (replacementType == "Decimal" && Options.Default.UseNullableTypeForBigDecimals)
			replacementType += "?";
		else if (replacementType == "System.DateTime" && Options.Default.UseNullableTypeForDateTime)
			replacementType += "?";
		else if (replacementType == "System.Guid" && Options.Default.UseNullableTypeForUUIDs)
			replacementType += "?";
		else if (replacementType == "System.Numerics.BigInteger" && Options.Default.UseNullableTypeForBigIntegers)
			replacementType += "?";

		return replacementType;
	}

	/// <summary>
	/// Convert all the occurrences of a type in the given input code text
	/// </summary>
	/// <param name="inputCode"></param>
	public void Convert(ref string inputCode)
	{
		// Returns early when the short name does not appear as text anywhere in the code, which
		// skips both scans.
		if (!inputCode.Contains(this._JavaName))
			return;
		if (this._DotNetName.Length == 0)
			return;
		// The flag is worked out once per call from the options and FullJavaName. It decides
		// whether each replacement gets a "?".
		bool needsOneNullability = false;
		if (Options.Default.UseNullableTypeForDateTime)
		{
			// Under C# the flag can only come from "java.util.Date", and under VB only from
			// "java.util.@Date". LocalDateTime and Calendar are checked only when the language is
			// neither of these.
			if (App.IsCSharp)
			{
				if (FullJavaName == "java.util.Date")
					needsOneNullability = true;
			}
			else if (App.IsVB)
			{
				if (FullJavaName == "java.util.@Date")
					needsOneNullability = true;
			}
			else if (FullJavaName == "java.time.LocalDateTime" || FullJavaName == "java.util.Calendar")
				needsOneNullability = true;
		}
		if (!needsOneNullability && Options.Default.UseNullableTypeForBigDecimals && FullJavaName == "java.math.BigDecimal")
			needsOneNullability = true;
		if (!needsOneNullability && Options.Default.UseNullableTypeForBigIntegers && FullJavaName == "java.math.BigInteger")
			needsOneNullability = true;
		if (!needsOneNullability && Options.Default.UseNullableTypeForUUIDs && FullJavaName == "java.util.UUID")
			needsOneNullability = true;

		// The search starts at -1 so the first lookup begins at index 0. After a replacement, the
		// next search starts one past the match start, inside the new text.
		int startPos = -1;
		// convert all places a fully qualified type is used
		while ((startPos = StringFunctions.IndexOfWord(inputCode, FullJavaName, startPos + 1, true)) > -1)
		{
			// Because inputCode is passed by ref, stopping here keeps the replacements already
			// made, so the caller gets partly converted code.
			if (App.StopConverting)
				return;

			// skip if part of a namespace
			int endPos = startPos + FullJavaName.Length;
			// A match followed by '.' is part of a longer qualified name or a member access, and
			// is left as written.
			if (endPos >= inputCode.Length || StringFunctions.CharAt(inputCode, endPos) != '.')
			{
				// replace the string
				if (needsOneNullability)
					inputCode = StringFunctions.ReplaceTextAtPosition(inputCode, startPos, FullJavaName.Length, _DotNetName + "?");
				else
					inputCode = StringFunctions.ReplaceTextAtPosition(inputCode, startPos, FullJavaName.Length, _DotNetName);

				// add import for the .NET type if needed
				if (App._AutoAddImports)
					UsingAdditions.Add(_DotNetName);
			}
		}

		// The second pass starts again from the beginning and searches the text as already changed
		// by the first pass.
		startPos = -1;
		while ((startPos = StringFunctions.IndexOfWord(inputCode, _JavaName, startPos + 1, true)) > -1)
		{
			if (App.StopConverting)
				return;

			// skip if part of a namespace
			int endPos = startPos + _JavaName.Length;
			// Besides the trailing-dot test, a short name that comes right after a dot is skipped.
			// For example, "x.Date" stays unchanged because it is a member access or the tail of a
			// qualified name.
			if ((endPos >= inputCode.Length || StringFunctions.CharAt(inputCode, endPos) != '.') && !Identifiers.FollowsDot(inputCode, startPos))
			{
				// a type of the same name declared in the code is not converted
				if (UserTypes.DeclaredTypeNames.Contains(_JavaName))
					break;

				// A short name is replaced only where LanguageContext.IsTypeDeclaration accepts
				// the position as a type use. Other words with the same spelling are left alone.
				if (LanguageContext.IsTypeDeclaration(inputCode, startPos, _JavaName, false))
				{
					// replace the string
					if (needsOneNullability)
						inputCode = StringFunctions.ReplaceTextAtPosition(inputCode, startPos, this._JavaName.Length, this._DotNetName + "?");
					else
						inputCode = StringFunctions.ReplaceTextAtPosition(inputCode, startPos, this._JavaName.Length, this._DotNetName);

					// add import for the .NET type if needed
					if (App._AutoAddImports)
						UsingAdditions.Add(this._DotNetName);
				}
			}
		}
	}
}
