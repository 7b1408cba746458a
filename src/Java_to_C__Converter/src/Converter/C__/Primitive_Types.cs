/*
 * Maps one Java type to a target-language type name and rewrites Java source text to use it.
 * GetConvertedType resolves a single written type name, while ConvertType rewrites the source in
 * two passes: first fully qualified occurrences, then short-name occurrences that pass a
 * type-reference check. Both read global options and the target language to decide whether to
 * append "?", and ConvertType records each emitted type in Usings when tracking is on.
 */
using System;
using System.Linq;

internal class PrimitiveType
{
    private readonly string packageName; // Java package name
    private readonly string javaType; // Java type
    private readonly string csType; // C# type
    public readonly string FullName; // toString();

    public PrimitiveType (string packageNameValue, string fullNameValue, string javaTypeValue, string csTypeValue)
    {
        packageName = packageNameValue; FullName = fullNameValue; javaType = javaTypeValue;
        csType = csTypeValue;
    }

    public override string ToString ()
    {
        return FullName;
    }
    /// <summary>
    /// A dotted name always maps to csType. A short name yields "" if it is declared in the
    /// converted code, or if it is outside java.lang and not imported; for example, a java.util
    /// type written without an import returns "".
    /// </summary>
    public string GetConvertedType (string actualJavaType) // actualJavaType = the actual Java type
    {
        string convertedType;

        if (actualJavaType.IndexOf('.') == -1)
        {
            if (TypeRegistry.DeclaredTypes.Contains(actualJavaType))
                return "";

            if (packageName == "java.lang")
                convertedType = csType;
            else
            {
                if (ImportChecker.IsImported(actualJavaType, FullName))
                    convertedType = csType;
                else
                    convertedType = "";
            }
        }
        else
            convertedType = csType;

        // The "?" is appended only on an exact match of the mapped name, so an empty result stays
        // empty.
        if (App.IsCSharpTarget && convertedType == "decimal" && Options.Current.NullableDecimal)
            convertedType += "?";
        else if (App.IsVBTarget && convertedType == "Decimal" && Options.Current.NullableDecimal)
            convertedType += "?";
        else if (convertedType == "System.DateTime" && Options.Current.NullableDateTime)
            convertedType += "?";
        else if (convertedType == "System.Guid" && Options.Current.NullableGuid)
            convertedType += "?";
        else if (convertedType == "System.Numerics.BigInteger" && Options.Current.NullableBigInteger)
            convertedType += "?";

        return convertedType;
    }
    public void ConvertType (ref string code) // C# primitive types
    {
        int fullNameIndex;
        int typeIndex;

        // If the short Java name appears nowhere in the text, both passes are skipped.
        if (!code.Contains(javaType)) // early exit
            return;

        if (csType.Length == 0) // no mapped type
            return;

        bool makeNullable = false;

        #region Nullable Types

        // The nullable choice depends on FullName and the target: for targets other than C# or VB,
        // only LocalDateTime and Calendar qualify.
        if (Options.Current.NullableDateTime)
        {
            if (App.IsCSharpTarget)
            {
                if (FullName == "java.util.Date")
                    makeNullable = true;
            }
            else if (App.IsVBTarget)
            {
                if (FullName == "java.util.@Date")
                    makeNullable = true;
            }
            else
            {
                if (FullName == "java.time.LocalDateTime" || FullName == "java.util.Calendar")
                    makeNullable = true;
            }
        }

        if (!makeNullable && Options.Current.NullableDecimal && FullName == "java.math.BigDecimal")
            makeNullable = true;

        if (!makeNullable && Options.Current.NullableBigInteger && FullName == "java.math.BigInteger")
            makeNullable = true;

        if (!makeNullable && Options.Current.NullableGuid && FullName == "java.util.UUID")
            makeNullable = true;

        #endregion

        // Each search resumes one index past the last match, so it moves into the just-replaced
        // text. Matches followed by a dot, such as a member access, keep their original text.
        fullNameIndex = - 1;
        while ((fullNameIndex = StringHelper.FindWord(code, FullName, fullNameIndex + 1, true)) > - 1)
        {
            if (App.CancelRequested)
                return;

            int afterFullName = fullNameIndex + FullName.Length;
            if (afterFullName >= code.Length || StringHelper.NextNonSpaceChar(code, afterFullName) != '.')
            {
                if (makeNullable)
                    code = StringHelper.ReplaceAt(code, fullNameIndex, FullName.Length, csType + "?");
                else
                    code = StringHelper.ReplaceAt(code, fullNameIndex, FullName.Length, csType);

                #region Usings

                if (App.TrackUsings)
                    Usings.Add(csType);

                #endregion
            }
        }

        // This pass runs after the full-name pass, so qualified names are already rewritten before
        // short names are searched.
        typeIndex = - 1;
        while ((typeIndex = StringHelper.FindWord(code, javaType, typeIndex + 1, true)) > - 1)
        {
            if (App.CancelRequested)
                return;

            int afterType = typeIndex + javaType.Length;
            if (afterType >= code.Length || StringHelper.NextNonSpaceChar(code, afterType) != '.')
            {
                // The break ends the whole pass, not just this match, because a type declared in
                // the converted code with this short name overrides the mapping.
                if (TypeRegistry.DeclaredTypes.Contains(javaType))
                    break;

                // Only positions judged to be type references are replaced, so a variable or
                // method sharing the name keeps its text.
                if (TypeUsage.IsTypeReference(code, typeIndex, javaType, false))
                {
                    if (makeNullable)
                        code = StringHelper.ReplaceAt(code, typeIndex, javaType.Length, csType + "?");
                    else
                        code = StringHelper.ReplaceAt(code, typeIndex, javaType.Length, csType);

                    #region Usings

                    if (App.TrackUsings)
                        Usings.Add(csType);

                    #endregion
                }
            }
        }
    }
}
