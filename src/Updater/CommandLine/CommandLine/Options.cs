/*
 * Exposes conversion settings as static properties in three static classes. Each getter passes a
 * string key and a default value to TorbeLio.GetSetting, and each setter passes the same key and
 * the new value to TorbeLio.SetSetting. Every property therefore reads and writes through that one
 * store and holds no state of its own. The package skip list is the only setting whose setter
 * reshapes the value: it trims entries and drops empty ones before storing, and SkipPackages later
 * splits the stored string on semicolons to test an input name. ImplementGenerousLineSpacing is
 * the one member that edits caller data, inserting a blank entry into a list of output lines.
 */
using System.Collections.Generic;

namespace Options
{
    /// <summary>
    /// General conversion settings. The four tag settings and the skip list are stored as text, and
    /// all the others are stored as booleans.
    /// </summary>
    public static class SharedConversionOptions
    {
        /// <summary>
        /// Key for UsePrimitivesForGenericTypeArguments. The text of each key is what the store
        /// receives, so renaming a constant has no effect, but editing its text makes the property
        /// read and write under a different key.
        /// </summary>
        private const string IntegerDivisionOnOperandsThatAreBothIntegersKey = "use_primitives_for_generic_type_args";

        /// <summary>
        /// If true, converts things like List&lt;Integer&gt; to List&lt;int&gt;.
        /// </summary>
        public static bool UsePrimitivesForGenericTypeArguments
        {
            // The getter passes true as the default.
            get { return TorbeLio.GetSetting(IntegerDivisionOnOperandsThatAreBothIntegersKey, true); }
            set { TorbeLio.SetSetting(IntegerDivisionOnOperandsThatAreBothIntegersKey, value); }
        }

        /// <summary>
        /// Key for AssumeJavaUtilImportExists. The four assume-import keys differ only in the
        /// package they name, and all four getters pass true as the default.
        /// </summary>
        private const string AssumeJavaUtilImportForSnippets = "assume_java.util_import_for_snippets";

        /// <summary>
        /// If true, will assume "import java.util.*;" was used.
        /// </summary>
        public static bool AssumeJavaUtilImportExists
        {
            get { return TorbeLio.GetSetting(AssumeJavaUtilImportForSnippets, true); }
            set { TorbeLio.SetSetting(AssumeJavaUtilImportForSnippets, value); }
        }

        private const string AssumeJavaUtilConcurrentImportForSnippets = "assume_java.util.concurrent_import_for_snippets";

        /// <summary>
        /// If true, will assume "import java.util.concurrent.*;" was used.
        /// </summary>
        public static bool AssumeJavaUtilConcurrentImportExists
        {
            get { return TorbeLio.GetSetting(AssumeJavaUtilConcurrentImportForSnippets, true); }
            set { TorbeLio.SetSetting(AssumeJavaUtilConcurrentImportForSnippets, value); }
        }

        private const string AssumeJavaUtilFunctionImportForSnippets = "assume_java.util.function_import_for_snippets";

        /// <summary>
        /// If true, will assume "import java.util.function.*;" was used.
        /// </summary>
        public static bool AssumeJavaUtilFunctionImportExists
        {
            get { return TorbeLio.GetSetting(AssumeJavaUtilFunctionImportForSnippets, true); }
            set { TorbeLio.SetSetting(AssumeJavaUtilFunctionImportForSnippets, value); }
        }

        private const string AssumeJavaUtilStreamImportForSnippets = "assume_java.util.stream_import_for_snippets";

        /// <summary>
        /// If true, will assume "import java.util.stream.*;" was used.
        /// </summary>
        public static bool AssumeJavaUtilStreamImportExists
        {
            get { return TorbeLio.GetSetting(AssumeJavaUtilStreamImportForSnippets, true); }
            set { TorbeLio.SetSetting(AssumeJavaUtilStreamImportForSnippets, value); }
        }

        /// <summary>
        /// Key for DeleteCodeTag. This property and the three tag properties after it pass an empty
        /// string as their default.
        /// </summary>
        private const string DeleteCodeTagKey = "delete_code_tag";

        public static string DeleteCodeTag
        {
            get { return TorbeLio.GetSetting(DeleteCodeTagKey, ""); }
            set { TorbeLio.SetSetting(DeleteCodeTagKey, value); }
        }

        private const string CommentCodeTagKey = "comment_code_tag";

        public static string CommentCodeTag
        {
            get { return TorbeLio.GetSetting(CommentCodeTagKey, ""); }
            set { TorbeLio.SetSetting(CommentCodeTagKey, value); }
        }

        private const string ConvertAndUncommentCodeInCommentsKey = "convert_and_uncomment_code_in_comments";

        /// <summary>
        /// Like the other tag setters, this one stores the value exactly as given, with no trimming
        /// or splitting, unlike the skip-list setter below.
        /// </summary>
        public static string ConvertAndUncommentCodeInCommentsTags
        {
            get { return TorbeLio.GetSetting(ConvertAndUncommentCodeInCommentsKey, ""); }
            set { TorbeLio.SetSetting(ConvertAndUncommentCodeInCommentsKey, value); }
        }

        private const string UncommentCodeInCommentsKey = "uncomment_code_in_comments_without_conversion";

        public static string UncommentCodeInCommentsTag
        {
            get { return TorbeLio.GetSetting(UncommentCodeInCommentsKey, ""); }
            set { TorbeLio.SetSetting(UncommentCodeInCommentsKey, value); }
        }

        /// <summary>
        /// Key for the semicolon-separated list of package prefixes that SkipPackages reads.
        /// </summary>
        private const string DontConvertNamespacesKey = "ignore_imports";
        /// <summary>
        /// Default passed to GetSetting. It is already in the trimmed, semicolon-joined form that
        /// the setter produces.
        /// </summary>
        private const string DefaultSkipPackages = "java;javax";

        /// <summary>
        /// A semicolon-separated list of package names that shouldn't be converted.
        /// </summary>
        public static string DontConvertNamespacesWhoseNamesStartWithAny_AndAnyFilesWithinThem
        {
            // Each read goes to the store, so SkipPackages calls GetSetting twice when the list is
            // not empty.
            get { return TorbeLio.GetSetting(DontConvertNamespacesKey, DefaultSkipPackages); }
            set
            {
                // Starts empty, so setting an empty string stores an empty list rather than the
                // default. A null value throws at value.Length.
                string formattedValue = "";
                if (value.Length > 0)
                {
                    // Split keeps the empty pieces produced by doubled or trailing semicolons. The
                    // loop below drops them.
                    string[] values = value.Split(';');
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Trimming before the length test drops pieces made only of spaces as well
                        // as empty ones. Example: "java; ;javax;" splits into "java", " ", "javax"
                        // and "", and only "java" and "javax" are kept.
                        values[i] = values[i].Trim();
                        if (values[i].Length == 0)
                            continue;
                        formattedValue += values[i];
                        // A separator follows every kept entry except the final piece. When the
                        // final piece is skipped, a trailing semicolon is left: the example above
                        // reaches "java;javax;" here.
                        if (i < values.Length - 1)
                        {
                            formattedValue += ";";
                        }
                    }

                    // Removes that trailing semicolon, giving "java;javax".
                    formattedValue = formattedValue.TrimEnd(';');
                }

                // Stores the normalized string that SkipPackages later splits, so values set
                // through this setter have no surrounding spaces and no empty entries.
                TorbeLio.SetSetting(DontConvertNamespacesKey, formattedValue);
            }
        }

        /// <summary>
        /// Returns true if the specified value contains the name of a package to ignore, followed by a period.
        /// </summary>
        public static bool SkipPackages(string input)
        {
            // An empty list skips nothing, and the method returns false.
            if (DontConvertNamespacesWhoseNamesStartWithAny_AndAnyFilesWithinThem.Length > 0)
            {
                // Entries are tested in stored order, and the first match returns true.
                foreach (string ignorePackage in DontConvertNamespacesWhoseNamesStartWithAny_AndAnyFilesWithinThem.Split(';'))
                {
                    // The appended period means an entry only matches when a dot follows it. With
                    // "java;javax", the input "javax.swing.JFrame" fails "java." because an x
                    // follows, then matches "javax.". Any index above -1 counts, not only 0.
                    if (StringUtilities.IndexOf(input, ignorePackage + ".", 0, true) > -1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Settings whose names refer to VB output. All of them are booleans except
    /// DefaultNamespaceIfPackageMissing.
    /// </summary>
    public static class VBOptions
    {
        private const string PromoteNonPrivateToPublicKey = "promote_types_to_public";

        /// <summary>
        /// Passes false as the default, as do PromoteAllNonPrivateInstanceMethodsToPublicInVB and
        /// both LimitReferences settings.
        /// </summary>
        public static bool PromoteTypesToPublicInVB
        {
            get { return TorbeLio.GetSetting(PromoteNonPrivateToPublicKey, false); }
            set { TorbeLio.SetSetting(PromoteNonPrivateToPublicKey, value); }
        }

        /// <summary>
        /// Stored under its own key, apart from PromoteNonPrivateToPublicKey, so the two promotion
        /// flags are set independently.
        /// </summary>
        private const string PromoteNonPrivateToPublicKey2 = "promote_non_private_instance_methods_to_public";

        public static bool PromoteAllNonPrivateInstanceMethodsToPublicInVB
        {
            get { return TorbeLio.GetSetting(PromoteNonPrivateToPublicKey2, false); }
            set { TorbeLio.SetSetting(PromoteNonPrivateToPublicKey2, value); }
        }

        /// <summary>
        /// Passes an empty string as the default.
        /// </summary>
        private const string DefaultNamespaceIfPackageMissing_Key = "default_namespace_if_package_missing";

        /// <summary>
        /// If files are included without including any package statements, this will
        /// be used as the namespace for those files.
        /// </summary>
        public static string DefaultNamespaceIfPackageMissing
        {
            get { return TorbeLio.GetSetting(DefaultNamespaceIfPackageMissing_Key, ""); }
            set { TorbeLio.SetSetting(DefaultNamespaceIfPackageMissing_Key, value); }
        }

        /// <summary>
        /// The getter passes true as the default.
        /// </summary>
        private const string functionalInterfaceInstancesConvertToDelegatesByDefaultKey = "functional_interfaces_to_delegates";

        public static bool FunctionalInterfaceInstancesConvertToDelegatesInVB
        {
            get { return TorbeLio.GetSetting(functionalInterfaceInstancesConvertToDelegatesByDefaultKey, true); }
            set { TorbeLio.SetSetting(functionalInterfaceInstancesConvertToDelegatesByDefaultKey, value); }
        }

        /// <summary>
        /// LimitReferences and LimitReferences_AddComments use different keys and both pass false
        /// as the default, so each must be set on its own.
        /// </summary>
        private const string LimitReferencesKey = "add_using_statements_to_minimize_namespace_references";

        public static bool LimitReferences
        {
            get { return TorbeLio.GetSetting(LimitReferencesKey, false); }
            set { TorbeLio.SetSetting(LimitReferencesKey, value); }
        }

        private const string LimitReferenceCommentsKey = "add_imports_statements_to_minimize_namespace_references";

        public static bool LimitReferences_AddComments
        {
            get { return TorbeLio.GetSetting(LimitReferenceCommentsKey, false); }
            set { TorbeLio.SetSetting(LimitReferenceCommentsKey, value); }
        }

        /// <summary>
        /// Key for PromoteNestedClassesProtectedMembersToPublicInVB, read with true as the default.
        /// </summary>
        private const string PromoteToPublicNestedClassesProtectedVariablesKey = "promote_nested_class_private_members_to_internal";

        public static bool PromoteNestedClassesProtectedMembersToPublicInVB
        {
            get { return TorbeLio.GetSetting(PromoteToPublicNestedClassesProtectedVariablesKey, true); }
            set { TorbeLio.SetSetting(PromoteToPublicNestedClassesProtectedVariablesKey, value); }
        }

        private const string UseStringComparisionKey = "use_stringcomparison.ordinal_for_string_methods";

        /// <summary>
        /// If true, StringComparison.Ordinal will be applied to String.equals 
        /// and String.compareTo conversions.
        /// </summary>
        public static bool UseStringComparisonOrdinalForStringMethods
        {
            get { return TorbeLio.GetSetting(UseStringComparisionKey, true); }
            set { TorbeLio.SetSetting(UseStringComparisionKey, value); }
        }

        /// <summary>
        /// Passes false as the default, so the property reads false until it is set to true.
        /// </summary>
        private const string ConvertHashMapGetToStrictKey = "convert_hashmap_get_to_strict_equivalent";

        public static bool ConvertHashMapGetToStrictEquivalent
        {
            get { return TorbeLio.GetSetting(ConvertHashMapGetToStrictKey, false); }
            set { TorbeLio.SetSetting(ConvertHashMapGetToStrictKey, value); }
        }

        /// <summary>
        /// ConvertMethodsToProperties and ConvertIsMethodsToProperties are stored under separate
        /// keys, and both pass true as the default.
        /// </summary>
        private const string MethodsToPropertiesKey = "methods_to_properties";

        public static bool ConvertMethodsToProperties
        {
            get { return TorbeLio.GetSetting(MethodsToPropertiesKey, true); }
            set { TorbeLio.SetSetting(MethodsToPropertiesKey, value); }
        }

        private const string MethodsToPropertiesIncludeKey = "methods_to_properties_include_is";

        public static bool ConvertIsMethodsToProperties
        {
            get { return TorbeLio.GetSetting(MethodsToPropertiesIncludeKey, true); }
            set { TorbeLio.SetSetting(MethodsToPropertiesIncludeKey, value); }
        }

        /// <summary>
        /// Passes false as the default.
        /// </summary>
        private const string ConvertToAutoPropertiesKey = "convert_to_auto_properties_if_possible";

        /// <summary>
        /// Converts straightforward getter/setter combos into single-line 
        /// auto-properties rather than multi-line properties.
        /// </summary>
        public static bool ConvertToAutoProperties
        {
            get { return TorbeLio.GetSetting(ConvertToAutoPropertiesKey, false); }
            set { TorbeLio.SetSetting(ConvertToAutoPropertiesKey, value); }
        }

        /// <summary>
        /// Key for ConvertSimpleEnumsToVBEnums, read with true as the default.
        /// </summary>
        private const string SimpleEnumsKey = "convert_complex_enums_to_classes";

        public static bool ConvertSimpleEnumsToVBEnums
        {
            get { return TorbeLio.GetSetting(SimpleEnumsKey, true); }
            set { TorbeLio.SetSetting(SimpleEnumsKey, value); }
        }

        /// <summary>
        /// This key and the four nullable-type keys after it each cover one type under their own
        /// key, and all five getters pass false as the default.
        /// </summary>
        private const string EnumTypesToNullableKey = "enum_types_to_nullable_types";

        public static bool AllEnumTypesAreNullableInVB
        {
            get { return TorbeLio.GetSetting(EnumTypesToNullableKey, false); }
            set { TorbeLio.SetSetting(EnumTypesToNullableKey, value); }
        }

        private const string UseNullableDecimalKey = "use_nullable_decimal";

        /// <summary>
        /// If true, instances of decimal will be nullable in VB.
        /// </summary>
        public static bool AllDecimalTypesAreNullableInVB
        {
            get { return TorbeLio.GetSetting(UseNullableDecimalKey, false); }
            set { TorbeLio.SetSetting(UseNullableDecimalKey, value); }
        }

        private const string UseNullableDateTimeKey = "use_nullable_datetime";

        /// <summary>
        /// If true, instances of DateTime will be nullable in VB.
        /// </summary>
        public static bool AllDateTimeTypesAreNullableInVB
        {
            get { return TorbeLio.GetSetting(UseNullableDateTimeKey, false); }
            set { TorbeLio.SetSetting(UseNullableDateTimeKey, value); }
        }

        private const string UseNullableBigIntegerKey = "use_nullable_biginteger";

        /// <summary>
        /// If true, instances of BigInteger will be nullable in VB.
        /// </summary>
        public static bool AllBigIntegerTypesAreNullableInVB
        {
            get { return TorbeLio.GetSetting(UseNullableBigIntegerKey, false); }
            set { TorbeLio.SetSetting(UseNullableBigIntegerKey, value); }
        }

        private const string UseNullableGuidKey = "use_nullable_guid";

        /// <summary>
        /// If true, instances of Guid will be nullable in VB.
        /// </summary>
        public static bool AllGuidTypesAreNullableInVB
        {
            get { return TorbeLio.GetSetting(UseNullableGuidKey, false); }
            set { TorbeLio.SetSetting(UseNullableGuidKey, value); }
        }
    }

    /// <summary>
    /// Settings grouped as C# options. ImplementGenerousLineSpacing is the only method here, and it
    /// acts on a caller's line list rather than on the store.
    /// </summary>
    public static class CSharpOptions
    {
        /// <summary>
        /// Key for OmitByVal_OnMethodsFromAnotherModule, read with false as the default.
        /// </summary>
        private const string OmitByVal = "omit_byval";

        public static bool OmitByVal_OnMethodsFromAnotherModule
        {
            get { return TorbeLio.GetSetting(OmitByVal, false); }
            set { TorbeLio.SetSetting(OmitByVal, value); }
        }

        /// <summary>
        /// Passes false as the default.
        /// </summary>
        private const string ArraySpecifierPosition = "array_specifier_after_type";

        /// <summary>
        /// If true, array bracket tokens will be placed after the type name in 
        /// C#, such as "int[] var1 = new int[5];" rather than "int var1[] = 
        /// new int[5];"  This only applies to C#.
        /// </summary>
        public static bool ArraySpecifierAfterType
        {
            get { return TorbeLio.GetSetting(ArraySpecifierPosition, false); }
            set { TorbeLio.SetSetting(ArraySpecifierPosition, value); }
        }

        /// <summary>
        /// Passes true as the default.
        /// </summary>
        private const string LineContinuationPreference = "implicit_line_continuations";

        /// <summary>
        /// If true, if a statement spans multiple lines, it will use implicit line continuations.
        /// </summary>
        public static bool UseImplicitLineContinuations
        {
            get { return TorbeLio.GetSetting(LineContinuationPreference, true); }
            set { TorbeLio.SetSetting(LineContinuationPreference, value); }
        }

        private const string IncludeNextTagsKey = "include_next_tags";

        public static bool IncludeNextTags
        {
            get { return TorbeLio.GetSetting(IncludeNextTagsKey, true); }
            set { TorbeLio.SetSetting(IncludeNextTagsKey, value); }
        }

        /// <summary>
        /// Passes false as the default. ImplementGenerousLineSpacing does not read this flag, so a
        /// caller has to test it before calling.
        /// </summary>
        private const string GenerousLineSpacing = "use_generous_line_spacing";

        /// <summary>
        /// If true, empty lines are included after curly braces to break things up.
        /// </summary>
        public static bool UseGenerousLineSpacing
        {
            get { return TorbeLio.GetSetting(GenerousLineSpacing, false); }
            set { TorbeLio.SetSetting(GenerousLineSpacing, value); }
        }

        /// <summary>
        /// Inserts at most one blank entry and raises maxIndex by one when it does. Otherwise both
        /// the list and maxIndex are left unchanged, so a caller looping up to maxIndex keeps its
        /// bound in step with the list.
        /// </summary>
        public static void ImplementGenerousLineSpacing(string line, List<string> lines, int index, ref int maxIndex)
        {
            // All five tests must hold: the line is a lone brace, and the entries at index-1 and
            // index+1 exist and are not blank. Each bounds check comes before its indexing, so
            // short-circuiting keeps index 0 and the last index in range. The brace test uses
            // line, not lines[index].
            if (line.Trim() == "{" && index < lines.Count - 1 && lines[index + 1].Trim().Length > 0
                && index > 0 && lines[index - 1].Trim().Length > 0)
            {
                // maxIndex is raised before Insert, so the blank lands at the old maxIndex plus
                // one. Example: for "class A", "{", "int x;" with index and maxIndex both 1,
                // maxIndex becomes 2 and the list becomes "class A", "{", "", "int x;". Insert
                // throws if maxIndex then exceeds lines.Count.
                maxIndex++;
                lines.Insert(maxIndex, "");
            }
        }

        /// <summary>
        /// Key for UseAs, read with true as the default.
        /// </summary>
        private const string AvoidAsNew = "use_as_new";

        public static bool UseAs
        {
            get { return TorbeLio.GetSetting(AvoidAsNew, true); }
            set { TorbeLio.SetSetting(AvoidAsNew, value); }
        }

        /// <summary>
        /// Passes true as the default.
        /// </summary>
        private const string ImplicitArrayCreationKey = "use_implicit_array_creation";

        public static bool UseImplicitArrayCreation
        {
            get { return TorbeLio.GetSetting(ImplicitArrayCreationKey, true); }
            set { TorbeLio.SetSetting(ImplicitArrayCreationKey, value); }
        }

        /// <summary>
        /// Passes false as the default.
        /// </summary>
        private const string SingleLineIfStatementsKey = "single_line_if_statements";

        public static bool AllowPotentiallyValuableOutputToBeLostToImproveOutput_SingleLineIfStatements
        {
            get { return TorbeLio.GetSetting(SingleLineIfStatementsKey, false); }
            set { TorbeLio.SetSetting(SingleLineIfStatementsKey, value); }
        }

        /// <summary>
        /// Passes false as the default.
        /// </summary>
        private const string OmitParenthesisOnDefaultConstructors = "omit_parentheses_on_default_constructor_calls";

        public static bool OmitParenthesisOnDefaultConstructorCalls
        {
            get { return TorbeLio.GetSetting(OmitParenthesisOnDefaultConstructors, false); }
            set { TorbeLio.SetSetting(OmitParenthesisOnDefaultConstructors, value); }
        }
    }
}
