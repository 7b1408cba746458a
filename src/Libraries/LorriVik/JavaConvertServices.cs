/*
 * Holds the naming-convention preferences for converted code and applies them to identifiers. Most
 * casing properties read an enum from TangibleSettings; on each read they delete an older boolean
 * key, and when that key was still true they write a language-dependent default under the newer
 * key. ConvertToIdiomaticSyntax sends a name to one of four case converters. The TryGet and
 * WithIdiomaticCasing helpers report a rename only when the result differs from the input once
 * leading '@' is ignored. A static list of namespace references is cleared by
 * InitializeProgramReferences, filled by RecordCurrentProgramTypeReference and then read by
 * IdentifyNamespaceIdiomaticAccess to rewrite lines, so for each program the calls run in that
 * order.
 */
using System.Collections.Generic;

internal static class JavaConvertServices
{
    /// <summary>
    /// Empties the static reference list, which otherwise keeps every name recorded for earlier
    /// programs. Call it before the first RecordCurrentProgramTypeReference of a new program,
    /// because IdentifyNamespaceIdiomaticAccess rewrites every name still in the list.
    /// </summary>
    public static void InitializeProgramReferences()
    {
        _currentProgramTypeReferences.Clear();
    }

    /// <summary>
    /// Settings key for prefixing '_' to converted private field names.
    /// PrivateFieldNameWithIdiomaticCasing reads it through the property below, which gives false
    /// when the key is unset.
    /// </summary>
    private const string _leadingUnderscorePref = "use_leading_underscore_for_private_fields";
    public static bool LeadingUnderscoreForPrivateFields
    {
        get { return TangibleSettings.ReadBooleanSetting(_leadingUnderscorePref, false); }
        set  {  TangibleSettings.WriteBooleanSetting(_leadingUnderscorePref,value); }
    }

    /// <summary>
    /// Settings key for the same '_' prefix on non-private fields. Only the two-argument
    /// PublicFieldNameWithIdiomaticCasing reads it.
    /// </summary>
    private const string _leadingUnderscorePublicPref = "use_leading_underscore_for_non_private_fields";
    public static bool LeadingUnderscoreForPublicFields
    {
        get { return TangibleSettings.ReadBooleanSetting(_leadingUnderscorePublicPref, false); }
        set { TangibleSettings.WriteBooleanSetting(_leadingUnderscorePublicPref, value); }
    }

    /// <summary>
    /// Names recorded for the current program whose namespace conversion changes them. A dotted
    /// name is inserted just ahead of the first entry that is its prefix followed by a dot, so
    /// IdentifyNamespaceIdiomaticAccess visits the longer qualified name before that shorter piece.
    /// Names without such an entry are appended.
    /// </summary>
    static readonly List<string> _currentProgramTypeReferences = new List<string>();

    /// <summary>
    /// Records a name and, outside C++, every dot-separated piece of it. It splits at the first
    /// dot, recurses on the head and the tail, and records the full name last. For
    /// "org.apache.util" under UpperCamelCase it records "org", "apache", "util", "apache.util" and
    /// then "org.apache.util". A null name throws at IndexOf. Nothing is recorded while
    /// NamespaceIdiomaticCasing is None, because the conversion then returns the name unchanged.
    /// </summary>
    public static void RecordCurrentProgramTypeReference(string javaOrVBName)
    {
        if (!App.IsCPlusPlus)
            {
            int dotIndex = javaOrVBName.IndexOf('.');

            if (dotIndex > -1)
            {
                RecordCurrentProgramTypeReference(javaOrVBName.Substring(0, dotIndex));
                RecordCurrentProgramTypeReference(javaOrVBName.Substring(dotIndex + 1));
            }
        }

        string converted;
        // Duplicates are skipped, and only names whose idiomatic form differs are kept, so every
        // entry is one that IdentifyNamespaceIdiomaticAccess can actually change.
        if (!_currentProgramTypeReferences.Contains(javaOrVBName) 
            && TryGetNamespaceIdiomaticConversion(javaOrVBName, out converted))
        {

            // IndexOf > 0 selects dotted names whose dot is not the first character. A name that
            // starts with a dot is appended, like an undotted one.
            if (javaOrVBName.IndexOf('.') > 0)
            {
                bool namespaceAdded = false;
                // Trace with the list ["org", "apache", "util"]: recording "apache.util" matches
                // "apache." at position 1 and inserts there, giving ["org", "apache.util",
                // "apache", "util"]. Recording "org.apache.util" then matches at position 0 and
                // goes to the front.
                for(int i = 0; i < _currentProgramTypeReferences.Count; i++)
                {
                    if (javaOrVBName.StartsWith(_currentProgramTypeReferences[i] + "."))
                    {
                        namespaceAdded = true;
                        _currentProgramTypeReferences.Insert(i,javaOrVBName);
                        break;
                    }
                }

                if (!namespaceAdded)
                    _currentProgramTypeReferences.Add(javaOrVBName);
            }
            else
            {
                _currentProgramTypeReferences.Add(javaOrVBName);
            }
        }
    }

    /// <summary>
    /// Rewrites, in place, each recorded name in one line of converted code into its idiomatic
    /// namespace form, in the cases the branch for the current App language recognizes: declaration
    /// lines, and names followed by a separator. It does nothing when NamespaceIdiomaticCasing is
    /// None. Each name is searched with IndexOfIfNotPartOfWord, resuming one character past the
    /// previous match. The loop returns early when the current task is aborted, and changes already
    /// made stay in str.
    /// </summary>
    public static void IdentifyNamespaceIdiomaticAccess(ref string str)
    {
        if (NamespaceIdiomaticCasing != IdiomaticNaming.None)
        {
            foreach (string javaNamespace in _currentProgramTypeReferences)
            {
                int index = -1;
                while ((index = str.IndexOfIfNotPartOfWord(javaNamespace, index + 1)) > -1)
                {
                    if (App.Threading.AbortCurrentTask)
                        return;

                    int startingCharIndex;
                    // The language checks run only when TryGetLeadingSpaceOrParenthesisOrBracket
                    // finds no leading boundary, or when the text GetCharBeforeIndex gives for the
                    // position before that boundary equals "TangibleGlobalScope". Any other match
                    // is left as it is.
                    if (!JavaSyntax.TryGetLeadingSpaceOrParenthesisOrBracket(str, index, out startingCharIndex)
                        || JavaSyntax.GetCharBeforeIndex(str, startingCharIndex - 1) == "TangibleGlobalScope")
                    {
                        bool isImportOrNamespaceDeclaration = false;

                        // For Visual Basic, a match is renamed when the line begins with
                        // "Namespace " or "Imports " in any letter case, or when the match is
                        // directly followed by '.'.
                        if (App.IsVisualBasic)
                        {
                            if (str.StartsWith_CaseInsensitive(0, "Namespace ") || str.StartsWith_CaseInsensitive(0, "Imports "))
                            {
                                isImportOrNamespaceDeclaration = true;
                            }
                            else if (str.CharAt(index + javaNamespace.Length) == '.')
                            {
                                isImportOrNamespaceDeclaration = true;
                            }

                            if (isImportOrNamespaceDeclaration)
                                str = str.Substring(index, javaNamespace.Length, GetNamespaceIdiomaticName(javaNamespace));
                        }
                        else if (App.IsPython)
                        {
                            // Because && binds tighter than ||, a "using " line counts only when
                            // it also contains a ';', while a "namespace " line counts on its own.
                            if (str.StartsWith_CaseInsensitive(0, "namespace ") || str.IndexOf(';') > -1 && str.StartsWith_CaseInsensitive(0, "using "))
                            {
                                isImportOrNamespaceDeclaration = true;
                            }
                            else if (str.CharAt(index + javaNamespace.Length) == '.')
                            {
                                isImportOrNamespaceDeclaration = true;
                            }

                            if (isImportOrNamespaceDeclaration)
                                str = str.Substring(index, javaNamespace.Length, GetNamespaceIdiomaticName(javaNamespace));
                        }
                        else if (App.IsPerl)
                        {
                            // Perl accepts the same declaration lines as Python. Besides a
                            // following '.', it also accepts a following "::", so the qualifier in
                            // a "Foo::Bar" form is renamed too.
                            if (str.StartsWith_CaseInsensitive(0, "namespace ") || str.IndexOf(';') > -1 && str.StartsWith_CaseInsensitive(0, "using "))
                            {
                                isImportOrNamespaceDeclaration = true;
                            }
                            else if (str.CharAt(index + javaNamespace.Length) == '.')
                            {
                                isImportOrNamespaceDeclaration = true;
                            }
                            else if (str.StartsWith_CaseInsensitive(index + javaNamespace.Length, "::"))
                            {
                                isImportOrNamespaceDeclaration = true;
                            }

                            if (isImportOrNamespaceDeclaration)
                                str = str.Substring(index, javaNamespace.Length, GetNamespaceIdiomaticName(javaNamespace));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the old boolean key was still true, a default is written to the newer key and returned:
    /// SnakeCase for Perl, UpperCamelCase otherwise. Otherwise the newer key is mapped through
    /// _idiomaticNamingDict, with None as the default. Every access calls TangibleSettings,
    /// including the accesses inside loops such as the one in GetNamespaceIdiomaticName.
    /// </summary>
    public static IdiomaticNaming NamespaceIdiomaticCasing
    {
        get
        {
            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_applies_to_namespaces", false);
            // Deleting before the check makes the legacy flag act only once: later reads see false
            // and fall through to the newer key.
            TangibleSettings.DeleteSetting("idiomatic_naming_applies_to_namespaces");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;
                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_namespaceIdioms, defaultCasing);
                return defaultCasing;
            }
            return TangibleSettings.ReadSetting(_namespaceIdioms, "None", _idiomaticNamingDict);
        }
        set { TangibleSettings.WriteSetting<IdiomaticNaming>(_namespaceIdioms,value); }
    }


    /// <summary>
    /// Same one-time migration as NamespaceIdiomaticCasing. The migrated default is SnakeCase for
    /// Perl, LowerCamelCase for Java and UpperCamelCase otherwise. An unset key reads as None.
    /// </summary>
    public static IdiomaticNaming MethodIdiomaticCasing
    {
        get
        {
            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_applies_to_methods", false);
            TangibleSettings.DeleteSetting("idiomatic_naming_applies_to_methods");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;

                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else if (App.IsJava)
                    defaultCasing = IdiomaticNaming.LowerCamelCase;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_methodsIdioms, defaultCasing);
                return defaultCasing;
            }
            return TangibleSettings.ReadSetting(_methodsIdioms, "None", _idiomaticNamingDict);
        }
        set { TangibleSettings.WriteSetting<IdiomaticNaming>(_methodsIdioms, value); }
    }

    /// <summary>
    /// For C#, a legacy native_property_format value, if present, is read, deleted and translated.
    /// LowerCaseGetSet becomes LowerCamelCase, UnderscoreLowerCaseGetSet becomes SnakeCase, and
    /// both upper-case forms become UpperCamelCase; UseMethodNamingConvention writes nothing. With
    /// Perl as the target, an unset key is filled with LowerCamelCase. The final read defaults to
    /// LowerCamelCase rather than None, so an unset key gives the accessor helpers the camel-case
    /// path.
    /// </summary>
    public static IdiomaticNaming NativePropertyCasing
    {
        get
        {
            if (App.IsCSharp)
            {
                string oldPref = TangibleSettings.ReadSetting("native_property_format", "missing");

                // "missing" is a sentinel default, so any stored text means the legacy key still
                // exists.
                if (oldPref != "missing")
                {
                    PreferenceNativePropertyFormat format = TangibleSettings.ReadSetting<PreferenceNativePropertyFormat>("native_property_format", "LowerCaseGetSet", _propertyFormDict);
                    TangibleSettings.DeleteSetting("native_property_format");

                    if (format == PreferenceNativePropertyFormat.LowerCaseGetSet)
                        TangibleSettings.WriteSetting<IdiomaticNaming>(_nativePropIdioms, IdiomaticNaming.LowerCamelCase);
                    else if (format == PreferenceNativePropertyFormat.UnderscoreLowerCaseGetSet)
                        TangibleSettings.WriteSetting<IdiomaticNaming>(_nativePropIdioms, IdiomaticNaming.SnakeCase);
                    else if (format == PreferenceNativePropertyFormat.UpperCaseGetSet)
                        TangibleSettings.WriteSetting<IdiomaticNaming>(_nativePropIdioms, IdiomaticNaming.UpperCamelCase);
                    else if (format == PreferenceNativePropertyFormat.UnderscoreUpperCaseGetSet)
                        TangibleSettings.WriteSetting<IdiomaticNaming>(_nativePropIdioms, IdiomaticNaming.UpperCamelCase);
                }
            }
            else if (App.IsToPerl)
            {
                // An unset key, detected by the "missing" sentinel, is filled so the Perl default
                // is stored and not just returned.
                if (TangibleSettings.ReadSetting(_nativePropIdioms, "missing") == "missing")
                {
                    TangibleSettings.WriteSetting<IdiomaticNaming>(_nativePropIdioms, IdiomaticNaming.LowerCamelCase);
                }
            }
            return TangibleSettings.ReadSetting(_nativePropIdioms, "LowerCamelCase", _idiomaticNamingDict);
        }
        set { TangibleSettings.WriteSetting(_nativePropIdioms, value); }
    }

    /// <summary>
    /// Maps the stored text of the legacy format setting to its enum. Only the C# migration in
    /// NativePropertyCasing uses it, with LowerCaseGetSet as the fallback.
    /// </summary>
    private static readonly Dictionary<string, PreferenceNativePropertyFormat> _propertyFormDict = new Dictionary<string, PreferenceNativePropertyFormat>()
    {
          { "LowerCaseGetSet", PreferenceNativePropertyFormat.LowerCaseGetSet },
        { "UnderscoreLowerCaseGetSet", PreferenceNativePropertyFormat.UnderscoreLowerCaseGetSet },
        { "UpperCaseGetSet", PreferenceNativePropertyFormat.UpperCaseGetSet },
        { "UnderscoreUpperCaseGetSet", PreferenceNativePropertyFormat.UnderscoreUpperCaseGetSet },
        { "UseMethodNamingConvention", PreferenceNativePropertyFormat.UseMethodNamingConvention }
    };

    internal enum PreferenceNativePropertyFormat
    {
        LowerCaseGetSet,
        UnderscoreLowerCaseGetSet,
        UpperCaseGetSet,
        UnderscoreUpperCaseGetSet,
        UseMethodNamingConvention
    }

    /// <summary>
    /// Prefix for getter names. LowerCamelCase and UpperCamelCase give "get" or "Get", and
    /// UseUnderscoreForAccessor adds '_' to those two. SnakeCase always gives "get_", and AllCaps,
    /// None or any other value gives "get".
    /// </summary>
    public static string AccessorGetPrefix
    {
        get
        {
            switch (NativePropertyCasing)
            {
                case IdiomaticNaming.LowerCamelCase:
                    if (!UseUnderscoreForAccessor)
                        return "get";
                    else
                        return "get_";
                case IdiomaticNaming.UpperCamelCase:
                    if (!UseUnderscoreForAccessor)
                        return "Get";
                    else
                        return "Get_";
                case IdiomaticNaming.SnakeCase:
                    return "get_";
                default:
                    return "get";
            }
        }
    }

    /// <summary>
    /// Setter counterpart of AccessorGetPrefix with the same case rules; for example,
    /// UpperCamelCase with the underscore option gives "Set_".
    /// </summary>
    public static string AccessorSetPrefix
    {
        get
        {
            switch (NativePropertyCasing)
            {
                case IdiomaticNaming.LowerCamelCase:
                    if (!UseUnderscoreForAccessor)
                        return "set";
                    else
                        return "set_";
                case IdiomaticNaming.UpperCamelCase:
                    if (!UseUnderscoreForAccessor)
                        return "Set";
                    else
                        return "Set_";
                case IdiomaticNaming.SnakeCase:
                    return "set_";
                default:
                    return "set";
            }

        }
    }

    /// <summary>
    /// Builds a getter name from a field name after its leading '@' characters are trimmed. A name
    /// that already matches the is-pattern for the current casing keeps its "is" form instead of
    /// gaining "get". Under LowerCamelCase, "isOpen" stays "isOpen", or becomes "is_Open" with
    /// UseUnderscoreForAccessor. Under UpperCamelCase, "Name" becomes "GetName". Under SnakeCase,
    /// "is_open" stays "is_open" and "name" becomes "get_name". Under other casings, "IsOpen"
    /// becomes "isOpen". NativePropertyCasing is read again for each check, and each read goes
    /// through its migration logic.
    /// </summary>
    public static string AccessorNameGetFromMethodCasing(string propertyCasedFieldName)
    {
        string fieldIdiomaticName;

        if (OriginalPropertyNameReferences(propertyCasedFieldName, out fieldIdiomaticName))
            fieldIdiomaticName = fieldIdiomaticName.TrimStart('@');
        else
            fieldIdiomaticName = propertyCasedFieldName.TrimStart('@');

        switch (NativePropertyCasing)
        {
            case IdiomaticNaming.LowerCamelCase:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "is" + (UseUnderscoreForAccessor ? "_" : "") + fieldIdiomaticName.Substring(2);
                return "get" + (UseUnderscoreForAccessor ? "_" : "") + TextFormatting.LowercaseFirstLetter(fieldIdiomaticName);
            case IdiomaticNaming.UpperCamelCase:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "Is" + (UseUnderscoreForAccessor ? "_" : "") + fieldIdiomaticName.Substring(2);
                return "Get" + (UseUnderscoreForAccessor ? "_" : "") + fieldIdiomaticName;
            case IdiomaticNaming.SnakeCase:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "is_" + fieldIdiomaticName.Substring(3);
                return "get_" + fieldIdiomaticName;
            default:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "is" + fieldIdiomaticName.Substring(2);
                return "get" + fieldIdiomaticName;
        }
    }

    /// <summary>
    /// When true, the two camel-case accessor styles gain an underscore after get, set or is.
    /// SnakeCase already has one, and the other casings ignore this setting.
    /// </summary>
    public static bool UseUnderscoreForAccessor
    {
        get { return TangibleSettings.ReadBooleanSetting("use_underscore_for_method_converted_from_property", false); }
        set { TangibleSettings.WriteBooleanSetting("use_underscore_for_method_converted_from_property", value); }
    }

    /// <summary>
    /// Setter counterpart of AccessorNameGetFromMethodCasing. An is-pattern name loses its "is" and
    /// takes the set prefix: "isOpen" under LowerCamelCase gives "setOpen", "is_open" under
    /// SnakeCase gives "set_open", and "IsOpen" under other casings gives "setOpen".
    /// </summary>
    public static string AccessorNameSetFromMethodCasing(string propertyCasedFieldName)
    {
        string fieldIdiomaticName;

        if (OriginalPropertyNameReferences(propertyCasedFieldName, out fieldIdiomaticName))
            fieldIdiomaticName = fieldIdiomaticName.TrimStart('@');
        else
            fieldIdiomaticName = propertyCasedFieldName.TrimStart('@');

        switch (NativePropertyCasing)
        {
            case IdiomaticNaming.LowerCamelCase:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "set" + (UseUnderscoreForAccessor ? "_" : "") + fieldIdiomaticName.Substring(2);
                return "set" + (UseUnderscoreForAccessor ? "_" : "") + TextFormatting.LowercaseFirstLetter(fieldIdiomaticName);
            case IdiomaticNaming.UpperCamelCase:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "Set" + (UseUnderscoreForAccessor ? "_" : "") + fieldIdiomaticName.Substring(2);
                return "Set" + (UseUnderscoreForAccessor ? "_" : "") + fieldIdiomaticName;
            case IdiomaticNaming.SnakeCase:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "set_" + fieldIdiomaticName.Substring(3);
                return "set_" + fieldIdiomaticName;
            default:
                if (AccessorBegginngWithIsPattern(fieldIdiomaticName, NativePropertyCasing))
                    return "set" + fieldIdiomaticName.Substring(2);
                return "set" + fieldIdiomaticName;
        }
    }

    /// <summary>
    /// Decides whether a name already reads as a boolean "is" accessor in the given casing. The
    /// parameter hides the property of the same name, so only the passed casing counts. The camel
    /// cases need an upper-case third character, so "isOpen" matches but "island" does not.
    /// SnakeCase needs "is_" followed by a lower-case character, so "is_" alone fails. Other
    /// casings accept either "is" or "Is".
    /// </summary>
    private static bool AccessorBegginngWithIsPattern(string str, IdiomaticNaming NativePropertyCasing)
    {
        switch (NativePropertyCasing)
        {
            case IdiomaticNaming.LowerCamelCase:
                return str.Length > 2 && char.IsUpper(str[2]) && str.StartsWith("is");
            case IdiomaticNaming.UpperCamelCase:
                return str.Length > 2 && char.IsUpper(str[2]) && str.StartsWith("Is");
            case IdiomaticNaming.SnakeCase:
                return str.Length > 3 && char.IsLower(str[3]) && str.StartsWith("is_");
            default:
                return str.Length > 2 && char.IsUpper(str[2]) && (str.StartsWith("is") || str.StartsWith("Is"));
        }
    }

    /// <summary>
    /// Applies only when Java is the target. A legacy methods_to_properties_lower_case flag is
    /// deleted on each read and, if it was true, becomes LowerCamelCase under the newer key;
    /// otherwise the newer key is read with None as the default. Any other target reads None, and
    /// the setter writes only for Java. MethodsConvertedFromPropertiesWithIdiomaticCasing therefore
    /// reports no rename for other targets.
    /// </summary>
    public static IdiomaticNaming MethodsConvertedFromPropertiesCasing
    {
        get
        {
            if (App.IsToJava)
            {
                bool lowercase = TangibleSettings.ReadBooleanSetting("methods_to_properties_lower_case", false);
                TangibleSettings.DeleteSetting("methods_to_properties_lower_case");

                if (lowercase)
                {
                    TangibleSettings.WriteSetting<IdiomaticNaming>(_propertyIdioms, IdiomaticNaming.LowerCamelCase);
                    return IdiomaticNaming.LowerCamelCase;
                }

                return TangibleSettings.ReadSetting(_propertyIdioms, "None", _idiomaticNamingDict);
            }

            return IdiomaticNaming.None;
        }
        set { if(App.IsToJava) TangibleSettings.WriteSetting<IdiomaticNaming>(_propertyIdioms, value); }
    }

    /// <summary>
    /// Casing for non-private fields, with the usual one-time migration. The legacy key it deletes
    /// is shared with PrivateFieldIdiomaticCasing, so whichever getter runs first performs the
    /// migration.
    /// </summary>
    public static IdiomaticNaming FieldIdiomaticCasing
    {
        get
        {
            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_applies_to_fields", false);
            TangibleSettings.DeleteSetting("idiomatic_naming_applies_to_fields");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;

                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else if (App.IsJava)
                    defaultCasing = IdiomaticNaming.LowerCamelCase;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_fieldIdioms, defaultCasing);
                return defaultCasing;
            }
            return TangibleSettings.ReadSetting(_fieldIdioms, "None", _idiomaticNamingDict);

        }
        set
        {
            TangibleSettings.WriteSetting<IdiomaticNaming>(_fieldIdioms, value);
        }
    }

    /// <summary>
    /// Shares the legacy key with FieldIdiomaticCasing, and a migration here writes both newer
    /// keys. When no private key has been stored, the value falls back to FieldIdiomaticCasing, so
    /// a migration done by that getter still reaches private fields.
    /// </summary>
    public static IdiomaticNaming PrivateFieldIdiomaticCasing
    {
        get
        {
            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_applies_to_fields", false);
            TangibleSettings.DeleteSetting("idiomatic_naming_applies_to_fields");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;

                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else if (App.IsJava)
                    defaultCasing = IdiomaticNaming.LowerCamelCase;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_privateFieldIdioms, defaultCasing);
                TangibleSettings.WriteSetting<IdiomaticNaming>(_fieldIdioms, defaultCasing);
                return defaultCasing;
            }

            // "not found" is a sentinel default, used only to test whether the private key exists.
            if (TangibleSettings.ReadSetting(_privateFieldIdioms, "not found") == "not found")
                return FieldIdiomaticCasing;

            return TangibleSettings.ReadSetting(_privateFieldIdioms, "None", _idiomaticNamingDict);
        }
        set
        {
            TangibleSettings.WriteSetting<IdiomaticNaming>(_privateFieldIdioms, value);
        }
    }

    /// <summary>
    /// Casing for parameters and local variables, with the same migration and Perl/Java/other
    /// defaults as the method casing.
    /// </summary>
    public static IdiomaticNaming LocalVariableIdiomaticCasing
    {
        get
        {

            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_for_parameters_and_local_variables", false);
            TangibleSettings.DeleteSetting("idiomatic_naming_for_parameters_and_local_variables");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;

                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else if (App.IsJava)
                    defaultCasing = IdiomaticNaming.LowerCamelCase;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_localIdioms, defaultCasing);
                return defaultCasing;
            }
            return TangibleSettings.ReadSetting(_localIdioms, "None", _idiomaticNamingDict);
        }
        set
        {
            TangibleSettings.WriteSetting<IdiomaticNaming>(_localIdioms, value);
        }
    }

    /// <summary>
    /// Casing for class constants. The migrated default for Java is AllCaps instead of a camel
    /// case.
    /// </summary>
    public static IdiomaticNaming ClassConstantIdiomaticCasing
    {
        get
        {
            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_for_class_constants", false);
            TangibleSettings.DeleteSetting("idiomatic_naming_for_class_constants");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;

                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else if (App.IsJava)
                    defaultCasing = IdiomaticNaming.AllCaps;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_classConstantIdioms, defaultCasing);
                return defaultCasing;
            }

            return TangibleSettings.ReadSetting(_classConstantIdioms, "None", _idiomaticNamingDict);
        }
        set
        {
            TangibleSettings.WriteSetting<IdiomaticNaming>(_classConstantIdioms, value);
        }
    }

    /// <summary>
    /// Casing for enum values, with the same migrated defaults as class constants.
    /// </summary>
    public static IdiomaticNaming FieldIdiomaticEnumCasing
    {
        get
        {
            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_for_enum_values", false);
            TangibleSettings.DeleteSetting("idiomatic_naming_for_enum_values");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;

                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else if (App.IsJava)
                    defaultCasing = IdiomaticNaming.AllCaps;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_enumIdioms, defaultCasing);
                return defaultCasing;
            }
            return TangibleSettings.ReadSetting(_enumIdioms, "None", _idiomaticNamingDict);
        }
        set
        {
            TangibleSettings.WriteSetting<IdiomaticNaming>(_enumIdioms, value);
        }
    }

    /// <summary>
    /// Casing for type names. The Java and other branches both migrate to UpperCamelCase, and only
    /// Perl gets SnakeCase.
    /// </summary>
    public static IdiomaticNaming TypeIdiomaticCasing
    {
        get
        {
            bool oldPref = TangibleSettings.ReadBooleanSetting("idiomatic_naming_for_types", false);
            TangibleSettings.DeleteSetting("idiomatic_naming_for_types");

            if (oldPref)
            {
                IdiomaticNaming defaultCasing;

                if (App.IsPerl)
                    defaultCasing = IdiomaticNaming.SnakeCase;
                else if (App.IsJava)
                    defaultCasing = IdiomaticNaming.UpperCamelCase;
                else
                    defaultCasing = IdiomaticNaming.UpperCamelCase;

                TangibleSettings.WriteSetting<IdiomaticNaming>(_typeIdioms, defaultCasing);
                return defaultCasing;
            }
            return TangibleSettings.ReadSetting(_typeIdioms, "None", _idiomaticNamingDict);
        }
        set
        {
            TangibleSettings.WriteSetting<IdiomaticNaming>(_typeIdioms, value);
        }
    }

    /// <summary>
    /// Lower-cases the whole name with ToLower under the current culture, so "ToString" becomes
    /// "tostring". No other rule is applied.
    /// </summary>
    public static string ConvertSpecificMethodNames(string nameInJava)
    {
        return nameInJava.ToLower();
    }

    /// <summary>
    /// Converts a namespace name piece by piece with NamespaceIdiomaticCasing. For Perl, a name
    /// containing "::" has those separators turned into '.', is split on '.' and is rejoined with
    /// "::". So "Foo::BarBaz" under SnakeCase becomes "foo::bar_baz", and any '.' separators also
    /// come back as "::". A Perl name with only '.' is converted whole. Other languages split and
    /// rejoin on '.', so "org.apache" under UpperCamelCase becomes "Org.Apache". An empty piece, as
    /// in "a..b", reaches a converter that indexes the first character and throws, unless the
    /// casing is None.
    /// </summary>
    public static string GetNamespaceIdiomaticName(string javaIdentifierName)
    {
        if (App.IsPerl)
        {
            if (javaIdentifierName.IndexOf("::") > -1)
            {
                javaIdentifierName = javaIdentifierName.Replace("::", ".");

                string[] parts = javaIdentifierName.Split('.');
                string vbIdentifierName = "";

                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0)
                        vbIdentifierName += "::";

                    vbIdentifierName += ConvertToIdiomaticSyntax(parts[i], NamespaceIdiomaticCasing);
                }

                return vbIdentifierName;
            }
            else
            {
                return ConvertToIdiomaticSyntax(javaIdentifierName, NamespaceIdiomaticCasing);
            }
        }
        else
        {
            if (javaIdentifierName.IndexOf('.') > -1)
            {
                string[] parts = javaIdentifierName.Split('.');
                string vbIdentifierName = "";

                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0)
                        vbIdentifierName += ".";

                    vbIdentifierName += ConvertToIdiomaticSyntax(parts[i], NamespaceIdiomaticCasing);
                }

                return vbIdentifierName;
            }
            else
            {
                return ConvertToIdiomaticSyntax(javaIdentifierName, NamespaceIdiomaticCasing);
            }
        }
    }

    /// <summary>
    /// Sends the part to the converter for the given casing. None, or any value without a case,
    /// returns the part untouched and skips the keyword check. The four casings convert the part
    /// and prefix '@' when Defaults.IsVbKeyword accepts the result. Callers trim leading '@' from
    /// the result and compare it with the original to tell whether anything changed.
    /// </summary>
    private static string ConvertToIdiomaticSyntax(string identifierPart, IdiomaticNaming idiomaticNamingConvention)
    {
        string result;

        switch (idiomaticNamingConvention)
        {
            case IdiomaticNaming.LowerCamelCase:
                result = ConvertToLowerCamelCase(identifierPart);
                break;
            case IdiomaticNaming.UpperCamelCase:
                result = ConvertToUpperCamelCase(identifierPart);
                break;
            case IdiomaticNaming.SnakeCase:
                result = ConvertToSnakeCase(identifierPart);
                break;
            case IdiomaticNaming.AllCaps:
                result = ConvertToAllCaps(identifierPart);
                break;
            default:
                return identifierPart;
        }

        if (Defaults.IsVbKeyword(result))
            return "@" + result;

        return result;
    }

    /// <summary>
    /// Converts a type name with TypeIdiomaticCasing. It returns true with the converted name,
    /// including any '@' prefix, only when that name differs from the input once '@' is trimmed
    /// from both; otherwise the out value is "". Under UpperCamelCase, "my_type" gives true and
    /// "MyType", while "MyType" gives false.
    /// </summary>
    public static bool CSTypeNameIdiomaticConversion(string javaIdentifierName, out string vbIdentifierName)
    {
        javaIdentifierName = javaIdentifierName.TrimStart('@');

        string idiomaticConversion = ConvertToIdiomaticSyntax(javaIdentifierName, TypeIdiomaticCasing);

        if (idiomaticConversion.TrimStart('@') != javaIdentifierName)
        {
            vbIdentifierName = idiomaticConversion;
            return true;
        }

        vbIdentifierName = "";
        return false;
    }

    /// <summary>
    /// Uses the local-variable casing. The out value of TryGetLocalIdiomaticConversion is "" when
    /// the conversion leaves the name unchanged, so callers receive "" for no rename and not the
    /// original name.
    /// </summary>
    public static string AccessorNameWithIdiomaticCasing(string identifierName, bool isGet)
    {
        string name;

        TryGetLocalIdiomaticConversion(identifierName, out name);

        return name;
    }

    /// <summary>
    /// Converts with PrivateFieldIdiomaticCasing, then prefixes '_' when that option is on and the
    /// result contains neither '_' nor '@'. Each converter drops one leading underscore first. So
    /// under LowerCamelCase, "_count" becomes "count", gets its '_' back, equals the input and
    /// yields false, while "count" becomes "_count" and yields true. A snake-case result such as
    /// "my_count" never gets the prefix, because it already contains '_'.
    /// </summary>
    public static bool PrivateFieldNameWithIdiomaticCasing(string propertyCasedPropertyName, out string vbName)
    {
        propertyCasedPropertyName = propertyCasedPropertyName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(propertyCasedPropertyName, PrivateFieldIdiomaticCasing);

        if (JavaConvertServices.LeadingUnderscoreForPrivateFields && !converted.Contains("_") && !converted.Contains("@"))
            converted = "_" + converted;

        if (converted.TrimStart('@') != propertyCasedPropertyName)
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }

    /// <summary>
    /// Chooses the field conversion for a name. Class constants use the class-constant casing. For
    /// other names it depends on the language: Java excludes this and super, Python and Perl
    /// exclude this and base, and Visual Basic excludes Me and MyBase. Any other name in those
    /// languages gets the private-field conversion when forDeclaration is set and the public-field
    /// conversion otherwise. Every remaining case gives "", as does any conversion that leaves the
    /// name unchanged.
    /// </summary>
    public static string PublicFieldNameWithIdiomaticCasing(string identifierName, bool isClassConstant, bool forDeclaration)
    {
        string vbName;

        if (isClassConstant)
            TryGetIdiomaticConversion_EnumListPropertyType(identifierName, out vbName);
        else if(App.IsJava && identifierName != "this" && identifierName != "super" || ((App.IsPython || App.IsPerl) && identifierName != "this" && identifierName != "base") || (App.IsVisualBasic && identifierName != "Me" && identifierName != "MyBase"))
        {
            if (forDeclaration)
                PrivateFieldNameWithIdiomaticCasing(identifierName, out vbName);
            else
                PublicFieldNameWithIdiomaticCasing(identifierName, out vbName);
        }
        else
        {
            vbName = "";
        }

        return vbName;
    }

    /// <summary>
    /// Same steps as the private-field conversion, but with FieldIdiomaticCasing and the
    /// leading-underscore option for non-private fields. It is true only when the final name,
    /// ignoring '@', differs from the input.
    /// </summary>
    public static bool PublicFieldNameWithIdiomaticCasing(string propertyCasedPropertyName, out string vbName)
    {
        propertyCasedPropertyName = propertyCasedPropertyName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(propertyCasedPropertyName, FieldIdiomaticCasing);

        if (JavaConvertServices.LeadingUnderscoreForPublicFields && !converted.Contains("_") && !converted.Contains("@"))
            converted = "_" + converted;

        if (converted.TrimStart('@') != propertyCasedPropertyName)
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }


    /// <summary>
    /// Returns the method-casing form of a name, or "" when the name is unchanged or is one of the
    /// names listed here. Those are finalize and close when App.IsCPlusPlus is set, Finalize and
    /// Dispose when the source is Visual Basic, and Dispose when the source is C#. The C++ test
    /// comes first, so when it holds, the source-language lists are not consulted.
    /// </summary>
    public static string GetIdiomaticConversion_PropertyType_WithExplicitNameWhenNoDeducedIsPattern(string existingName)
    {
        if (App.IsCPlusPlus)
        {
            if (existingName == "finalize" || existingName == "close")
                return "";
        }
        else if (App.IsFromVisualBasic)
        {
            if (existingName == "Finalize" || existingName == "Dispose")
                return "";
        }
        else if (App.IsFromCSharp)
        {
            if (existingName == "Dispose")
                return "";
        }

        string idiomaticProperty;

        if (TryGetMethodIdiomaticConversion(existingName, out idiomaticProperty))
            return idiomaticProperty;

        return "";
    }

    /// <summary>
    /// Converts with MethodsConvertedFromPropertiesCasing. It reports a rename only when the result
    /// differs, ignoring '@', and AppearsToBeSetPrefixOrGetPrefix does not flag the name; a flagged
    /// name yields false and "".
    /// </summary>
    public static bool MethodsConvertedFromPropertiesWithIdiomaticCasing(string existingName, out string vbName)
    {
        existingName = existingName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(existingName, MethodsConvertedFromPropertiesCasing);

        if (converted.TrimStart('@') != existingName && !existingName.AppearsToBeSetPrefixOrGetPrefix())
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }

    public static bool OriginalPropertyNameReferences(string propertyCasedFieldName, out string originalName)
    {
        originalName = "";
        return false;
    }

    /// <summary>
    /// Converts class constants. Under AllCaps, "maxSize" becomes "MAX_SIZE" and returns true,
    /// while "MAX_SIZE" is unchanged and returns false with "".
    /// </summary>
    public static bool TryGetIdiomaticConversion_EnumListPropertyType(string existingName, out string vbName)
    {
        existingName = existingName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(existingName, ClassConstantIdiomaticCasing);

        if (converted.TrimStart('@') != existingName)
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }

    /// <summary>
    /// Enum-value counterpart using FieldIdiomaticEnumCasing. Under SnakeCase, "RedColor" becomes
    /// "red_color".
    /// </summary>
    public static bool TryGetIdiomaticConversion_EnumValuePropertyType(string existingName, out string vbName)
    {
        existingName = existingName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(existingName, FieldIdiomaticEnumCasing);

        if (converted.TrimStart('@') != existingName)
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }

    /// <summary>
    /// Converts method names. Under UpperCamelCase, "getValue" becomes "GetValue" and the result is
    /// true.
    /// </summary>
    public static bool TryGetMethodIdiomaticConversion(string existingName, out string vbName)
    {
        existingName = existingName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(existingName, MethodIdiomaticCasing);

        if (converted.TrimStart('@') != existingName)
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }

    /// <summary>
    /// Converts locals and parameters. Under LowerCamelCase, "Total_count" becomes "totalCount".
    /// </summary>
    public static bool TryGetLocalIdiomaticConversion(string existingName, out string vbName)
    {
        existingName = existingName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(existingName, LocalVariableIdiomaticCasing);

        if (converted.TrimStart('@') != existingName)
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }

    /// <summary>
    /// Namespace conversion used by RecordCurrentProgramTypeReference. A dotted name is converted
    /// as one string, and only ConvertToUpperCamelCase has a rule for a letter after '.', so
    /// "org.apache" becomes "Org.Apache" there but stays "org.apache" under LowerCamelCase.
    /// </summary>
    public static bool TryGetNamespaceIdiomaticConversion(string existingName, out string vbName)
    {
        existingName = existingName.TrimStart('@');

        string converted = ConvertToIdiomaticSyntax(existingName, NamespaceIdiomaticCasing);

        if (converted.TrimStart('@') != existingName)
        {
            vbName = converted;
            return true;
        }

        vbName = "";
        return false;
    }

    /// <summary>
    /// Drops one leading underscore, unless the name is just "_", and upper-cases a single
    /// character. An all-caps name without '_' is kept as it is ("URL" stays "URL"), while an
    /// all-caps name with '_' is lowered first ("MAX_SIZE" becomes "MaxSize"). It then upper-cases
    /// a leading letter and removes each '_' that precedes a letter, upper-casing that letter. It
    /// also upper-cases a letter after '.', so "my_var.name" becomes "MyVar.Name", and "var_2"
    /// keeps its '_' as "Var_2". An empty string throws at the first index.
    /// </summary>
    private static string ConvertToUpperCamelCase(string identifierIndex)
    {
        if (identifierIndex[0] == '_' && identifierIndex.Length > 1)
            identifierIndex = identifierIndex.Substring(1);

        if (identifierIndex.Length == 1)
            return identifierIndex.ToUpper();

        if (identifierIndex == identifierIndex.ToUpper())
        {
            if (identifierIndex.IndexOf('_') == -1)
                return identifierIndex;
            
            identifierIndex = identifierIndex.ToLower();
        }

        string result;

        if(JavaSyntax.IsLetter(identifierIndex[0]))
            result = char.ToUpper(identifierIndex[0]).ToString();
        else
            result = identifierIndex[0].ToString();

        for (int i = 1; i < identifierIndex.Length; i++)
        {
            if (identifierIndex[i] == '_' && i + 1 < identifierIndex.Length && JavaSyntax.IsLetter(identifierIndex[i + 1]))
            {
                result += char.ToUpper(identifierIndex[i + 1]).ToString();
                i++;
            }
            else if (identifierIndex[i] == '.' && i + 1 < identifierIndex.Length && JavaSyntax.IsLetter(identifierIndex[i + 1]))
            {
                result += "." + char.ToUpper(identifierIndex[i + 1]).ToString();
                i++;
            }
            else
            {
                result += identifierIndex[i].ToString();
            }
        }

        return result;
    }

    /// <summary>
    /// Same steps as the upper-camel converter without the '.' rule, lower-casing the first letter
    /// instead. An all-caps name without '_' only loses the case of its first character, so "URL"
    /// becomes "uRL". "MAX_SIZE" becomes "maxSize" and "MyVar_name" becomes "myVarName".
    /// </summary>
    private static string ConvertToLowerCamelCase(string identifierIndex)
    {
        if (identifierIndex[0] == '_' && identifierIndex.Length > 1)
            identifierIndex = identifierIndex.Substring(1);

        if (identifierIndex.Length == 1)
            return identifierIndex.ToLower();

        if (identifierIndex == identifierIndex.ToUpper())
        {
            if (identifierIndex.IndexOf('_') == -1)
                return char.ToLower(identifierIndex[0]) + identifierIndex.Substring(1);

            identifierIndex = identifierIndex.ToLower();
        }

        string result;

        if (JavaSyntax.IsLetter(identifierIndex[0]))
            result = char.ToLower(identifierIndex[0]).ToString();
        else
            result = identifierIndex[0].ToString();

        for (int i = 1; i < identifierIndex.Length; i++)
        {
            if (identifierIndex[i] == '_' && i + 1 < identifierIndex.Length && JavaSyntax.IsLetter(identifierIndex[i + 1]))
            {
                result += char.ToUpper(identifierIndex[i + 1]).ToString();
                i++;
            }
            else
            {
                result += identifierIndex[i].ToString();
            }
        }

        return result;
    }

    /// <summary>
    /// Lower-cases everything and inserts '_' only before an upper-case letter that directly
    /// follows a lower-case letter from the second position on. All-caps names are simply lowered
    /// ("URL" becomes "url"). So "myVarName" becomes "my_var_name", and an existing '_' suppresses
    /// a second one ("my_Var" becomes "my_var"). A digit resets the tracking, so "var2Name" becomes
    /// "var2name", and the first character never sets it, so "aValue" becomes "avalue".
    /// </summary>
    private static string ConvertToSnakeCase(string identifierIndex)
    {
        if (identifierIndex[0] == '_' && identifierIndex.Length > 1)
            identifierIndex = identifierIndex.Substring(1);

        if (identifierIndex.Length == 1)
            return identifierIndex.ToLower();

        if (identifierIndex == identifierIndex.ToUpper())
            return identifierIndex.ToLower();

        string result;

        if (JavaSyntax.IsLetter(identifierIndex[0]))
            result = char.ToLower(identifierIndex[0]).ToString();
        else
            result = identifierIndex[0].ToString();

        // nonLetterJustAddedAsSeparator marks a '_' that was just copied. lowerCaseJustAdded marks
        // a lower-case letter that was just copied.
        bool nonLetterJustAddedAsSeparator = false;
        bool lowerCaseJustAdded = false;

        for (int i = 1; i < identifierIndex.Length; i++)
        {
            if (JavaSyntax.IsLetter(identifierIndex[i]))
            {
                if(char.IsUpper(identifierIndex[i])) 
                { 
                    if(!nonLetterJustAddedAsSeparator)
                    {
                        if (lowerCaseJustAdded)
                            result += "_";
                        else if (lowerCaseJustAdded && i + 1 < identifierIndex.Length && !char.IsUpper(identifierIndex[i + 1]))
                            result += "_";
                    }

                    lowerCaseJustAdded = false;
                }
                else
                {
                    lowerCaseJustAdded = true;
                }

                result += char.ToLower(identifierIndex[i]).ToString();
                nonLetterJustAddedAsSeparator = false;
            }
            else if(identifierIndex[i] == '_')
            {
                result += identifierIndex[i].ToString();
                nonLetterJustAddedAsSeparator = true;
                lowerCaseJustAdded = false;
            }
            else
            {
                result += identifierIndex[i].ToString();
                nonLetterJustAddedAsSeparator = false;
                lowerCaseJustAdded = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Drops one leading underscore, puts '_' before each upper-case character whose previous
    /// character is neither '_' nor upper-case, and upper-cases letters. "myVarName" becomes
    /// "MY_VAR_NAME", and "userID" becomes "USER_ID" because 'D' follows a capital. A digit before
    /// a capital counts as a break, so "var2Name" becomes "VAR2_NAME". An empty string throws at
    /// the first index.
    /// </summary>
    private static string ConvertToAllCaps(string identifierIndex)
    {
        if (identifierIndex[0] == '_' && identifierIndex.Length > 1)
            identifierIndex = identifierIndex.Substring(1);

        string result = "";

        for (int i = 0; i < identifierIndex.Length; i++)
        {
            if (i > 0 && char.IsUpper(identifierIndex[i]) && identifierIndex[i - 1] != '_' && !char.IsUpper(identifierIndex[i - 1]))
                result += "_";

            if (JavaSyntax.IsLetter(identifierIndex[i]))
                result += char.ToUpper(identifierIndex[i]).ToString();
            else
                result += identifierIndex[i].ToString();
        }

        return result;
    }

    /// <summary>
    /// Renames, inside source, the names of project types whose TypeIdiomaticCasing form differs,
    /// and does nothing when that casing is None. Each whole-word match is checked against the
    /// type's qualified name before it is replaced. replacedStrings keeps original-to-idiomatic
    /// pairs from this call, so later matches can be compared in their original spelling. The
    /// method returns early when the current task is aborted, keeping the changes made so far.
    /// </summary>
    public static void ConvertVisibleTypeNamesToIdiomatic(ref string source)
    {
        if (TypeIdiomaticCasing == IdiomaticNaming.None)
            return;

        Dictionary<string, string> replacedStrings = new Dictionary<string, string>();

        foreach (JavaType type in JavaReferenceResolver.JavaProject.Types)
        {
            string idiomaticName;

            if (JavaConvertServices.CSTypeNameIdiomaticConversion(type.Name, out idiomaticName))
            {
                int index = -1;
                while ((index = source.IndexOfIfNotPartOfWord(type.Name, index + 1)) > -1)
                {
                    if (App.Threading.AbortCurrentTask)
                        return;

                    int endingIndex = index + type.Name.Length;
                    string leftChars;
                    int qualifiedStartIndex;

                    int startingCharIndex;
                    // When a leading boundary is found, leftChars runs from the start
                    // NonLetterIndex_ToRight reports to the end of the type name. Otherwise only
                    // the bare name is checked.
                    if (JavaSyntax.TryGetLeadingSpaceOrParenthesisOrBracket(source, index, out startingCharIndex))
                    {
                        string characterBeforeIndex = JavaSyntax.GetCharBeforeIndex(source, startingCharIndex - 1);

                        qualifiedStartIndex = source.NonLetterIndex_ToRight(characterBeforeIndex, startingCharIndex);
                        leftChars = source.Substring(qualifiedStartIndex, endingIndex - qualifiedStartIndex);

                        // Earlier replacements in this call may have changed the text in front of
                        // the name. Each recorded idiomatic form in leftChars is therefore turned
                        // back into its original before IsFullyQualifiedName compares leftChars
                        // with type.QualifiedName.
                        foreach (string replaedString in replacedStrings.Keys)
                            leftChars = leftChars.Replace(replacedStrings[replaedString], replaedString, false, true);
                    }
                    else
                    {
                        qualifiedStartIndex = index;
                        leftChars = type.Name;
                    }

                    if (JavaTypeServices.IsFullyQualifiedName(leftChars, type.QualifiedName) && source.FollowedByKeyWord(qualifiedStartIndex, leftChars))
                    {
                        // Only the span of the bare type name is replaced, even when leftChars
                        // includes a qualifier.
                        source = source.Substring(index, type.Name.Length, idiomaticName);

                        // A qualified match is remembered whole: for leftChars "a.my_list" and
                        // idiomatic name "MyList", the entry maps "a.my_list" to "a.MyList". An
                        // unqualified match maps the bare name. ContainsKey keeps the first
                        // mapping for each key, so a repeated match adds nothing.
                        if(leftChars.Length > type.Name.Length && leftChars.EndsWith("." + type.Name))
                        {
                            if (!replacedStrings.ContainsKey(leftChars))
                            {
                                string preplacingStr = leftChars.Substring(0, leftChars.Length - ("." + type.Name).Length);
                                replacedStrings.Add(leftChars, preplacingStr + "." + idiomaticName);
                            }
                        }
                        else
                        {
                            if(!replacedStrings.ContainsKey(type.Name))
                                replacedStrings.Add(type.Name, idiomaticName);
                        }

                        if (App.TestingMode)
                            CheckForErrors.RememberConvertedType(idiomaticName);
                    }
                }
            }
        }
    }



    /// <summary>
    /// Maps stored setting text to IdiomaticNaming and is passed to every ReadSetting of a casing
    /// key. The defaults those reads pass, "None" and "LowerCamelCase", are both keys here.
    /// </summary>
    private static readonly Dictionary<string, IdiomaticNaming> _idiomaticNamingDict = new Dictionary<string, IdiomaticNaming>()
    {
        { "LowerCamelCase", IdiomaticNaming.LowerCamelCase },
        { "UpperCamelCase", IdiomaticNaming.UpperCamelCase },
        { "SnakeCase", IdiomaticNaming.SnakeCase },
        { "AllCaps", IdiomaticNaming.AllCaps },
        { "None", IdiomaticNaming.None }
    };

    /// <summary>
    /// Newer settings keys for the casing properties. _nativePropIdioms is the key
    /// NativePropertyCasing and the accessor helpers depend on, and _propertyIdioms is the one
    /// MethodsConvertedFromPropertiesCasing uses.
    /// </summary>
    private const string _namespaceIdioms = "namespace_idiomatic_naming";
    private const string _methodsIdioms = "method_idiomatic_naming";
    private const string _nativePropIdioms = "methods_converted_from_properties_idiomatic_naming";
    private const string _propertyIdioms = "property_idiomatic_naming";
    private const string _fieldIdioms = "field_idiomatic_naming"; 
    private const string _privateFieldIdioms = "private_field_idiomatic_naming"; 
    private const string _localIdioms = "local_idiomatic_naming";
    private const string _classConstantIdioms = "class_constant_idiomatic_naming";
    private const string _enumIdioms = "enum_value_idiomatic_naming";
    private const string _typeIdioms = "type_idiomatic_naming";
}
