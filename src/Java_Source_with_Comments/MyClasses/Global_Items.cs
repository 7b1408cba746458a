/*
 * Helpers that turn Java type text into converted type names. Primitive keywords are swapped
 * through one shared table, and other names go through the strict mapping functions.
 * TryGetGenericBaseAndArgumentsAndArrayAndGenericOnly splits a type string into a base name, one
 * generic argument group, one array bracket group and leftover text. It then converts the base
 * name with GetBaseTypesNotString and, when the nullable option is set, may rewrap a primitive as
 * System.Nullable. RemoveFirstGenericArgument and PossibleStringOrObject are standalone string
 * checks. The primitive table is the only shared state; GetBaseTypesNotString also records
 * conversions through AddConversion calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class Global_Items
{
    /// <summary>
    /// Maps Java primitive keywords to converted type names. Keys use the default case-sensitive
    /// comparer, so a lookup finds "int" but not "Int".
    /// </summary>
    private static readonly Dictionary<string, string> dictionaryCSTypes = new Dictionary<string, string>() //NoLoc
    {
        { "boolean", "Boolean" },
        { "int", "Integer" },
        { "double", "Double" },
        { "char", "Char" },
        { "byte", "SByte" },
        { "short", "Short" },
        { "long", "Long" },
        { "float", "Single" }
    };

    public static string ReplacePrimitiveTypeNames(string text)
    {
        // Each pair is replaced as a whole word in the text produced by the previous pair, so "int
        // x" becomes "Integer x".
        foreach (KeyValuePair<string, string> pair in dictionaryCSTypes)
        {
            text = Java_to_VB_CSharp_Solutions_Free_Ver.Character_Functions.ReplaceWholeWord(text, pair.Key, pair.Value, true, true);
        }

        return text;
    }

    public static bool PossibleStringOrObject(string str)
    {
        Enumerations_Structures.PossiblyValue possibleValue = str.CheckIfString();
        // Plain strings and objects give false. An unclassified value gives true only when it ends
        // with a string identifier. Any other classification reaches the default and gives true.
        switch (possibleValue)
        {
            case Enumerations_Structures.PossiblyValue.String:
                return false;
            case Enumerations_Structures.PossiblyValue.None:
                if (Common_Dictionaries_Collection_Library.Mapping.EndsWithStringIdentifier(str))
                {
                    return true;
                }

                return false;
            case Enumerations_Structures.PossiblyValue.Object:
                return false;
            default:
                return true;
        }
    }

    public static string RemoveFirstGenericArgument(string type)
    {
        // Without the diamond operator text there is no argument to pull out, and the result is
        // empty.
        int index = Java_to_VB_CSharp_Solutions_Free_Ver.Character_Functions.IndexOfGreaterThan(type, StringType.DiamondOperatorStr, 0, true);
        if (index > -1)
        {
            string typeArgs = type.Substring(index + StringType.DiamondOperatorStr.Length).TrimStart();
            string baseType = type.Substring(0, index).TrimEnd();
            // Array brackets on the base part, taken from its first '[', are moved onto the
            // returned argument text. A base ending in "[]" therefore gives the argument followed
            // by "[]".
            if (Java_to_VB_CSharp_Solutions_Free_Ver.Source_Character_Functions.EndsWith(baseType, ']'))
            {
                int bracketsindex = baseType.IndexOf('[');
                string brackets = baseType.Substring(bracketsindex);
                return typeArgs + brackets;
            }
            else
            {
                return typeArgs;
            }
        }
        return "";
    }

    /// <summary>
    /// IMPORTANT: If typeArg(1) contains an array, such as "[]", it is removed from here and returned in the array member. Also, "(Of ...)", and "<...>" is also removed if it exists on p1.
    /// </summary>
    public static bool TryGetGenericBaseAndArgumentsAndArrayAndGenericOnly(string type, out string typeArg1, out string convertedTypeArg1, out string typeArg1Modifiers, out string typeArg1ArrayBracketsPart, out string restOfTypeArg1)
    {
        // Every out value starts empty, so each early false return still leaves them all assigned.
        convertedTypeArg1 = "";
        typeArg1Modifiers = "";
        typeArg1ArrayBracketsPart = "";
        restOfTypeArg1 = "";
        typeArg1 = Generic_Type_Functions.GetGenericBaseType(type, 0);
        if (typeArg1.Length == 0)
        {
            return false;
        }

        // Everything after the base name is peeled apart by the steps below, and this string
        // shrinks as each part is recognised.
        restOfTypeArg1 = type.Substring(typeArg1.Length);
        bool genericArgFound = false;
        if (Java_to_VB_CSharp_Solutions_Free_Ver.Source_Character_Functions.StartsWith(Java_to_VB_CSharp_Solutions_Free_Ver.Source_Character_Functions.TrimStart(restOfTypeArg1), "(Of"))
        {
            int forIndex = Java_to_VB_CSharp_Solutions_Free_Ver.Character_Functions.IndexOf(restOfTypeArg1, "(Of ", 0, false, true);
            if (forIndex > -1)
            {
                int parenthIndex = BetweenString.GetEnclosedStringIndex(restOfTypeArg1, forIndex);
                typeArg1Modifiers = "(" + BetweenString.BetweenTwo(restOfTypeArg1, forIndex) + ")";
                genericArgFound = true;
                // A '.' right after the closing parenthesis marks a nested member, and that member
                // and its suffix join the modifiers. They are cut from the rest first because they
                // lie after the group, so forIndex and parenthIndex stay valid for the group
                // removal that follows.
                if (restOfTypeArg1.Length > parenthIndex + 1 && restOfTypeArg1[parenthIndex + 1] == '.')
                {
                    string closingParenthsNestedItemSuffix = restOfTypeArg1.GetUnaryOperatorsAndCommentsSurroundedRestOfLine(parenthIndex + 1, SurroundedItems.UnaryOps);
                    typeArg1Modifiers = typeArg1Modifiers + "." + closingParenthsNestedItemSuffix;
                    restOfTypeArg1 = restOfTypeArg1.Remove(parenthIndex + 1, closingParenthsNestedItemSuffix.Length + 1);
                }
                restOfTypeArg1 = restOfTypeArg1.Remove(forIndex, 1 + parenthIndex - forIndex);
            }
        }
        else if (Java_to_VB_CSharp_Solutions_Free_Ver.Character_Functions.Contains(restOfTypeArg1, 0, '<', true))
        {
            int angleBracketIndex = Java_to_VB_CSharp_Solutions_Free_Ver.Character_Functions.IndexOf(restOfTypeArg1, '<', 0);
            if (angleBracketIndex > -1)
            {
                // The balanced search makes the group end at the '>' that matches this '<', so
                // nested arguments stay inside typeArg1Modifiers.
                int balancedAngleBracketsIndex = BetweenString.GetEnclosedStringIndexBalanced(restOfTypeArg1, angleBracketIndex);
                typeArg1Modifiers = "<" + BetweenString.BetweenTwo(restOfTypeArg1, angleBracketIndex) + ">";
                genericArgFound = true;
                if (restOfTypeArg1.Length > balancedAngleBracketsIndex + 1 && restOfTypeArg1[balancedAngleBracketsIndex + 1] == '.')
                {
                    string closingParenthsNestedItemSuffix = restOfTypeArg1.GetUnaryOperatorsAndCommentsSurroundedRestOfLine(balancedAngleBracketsIndex + 1, SurroundedItems.UnaryOps);
                    typeArg1Modifiers = typeArg1Modifiers + "." + closingParenthsNestedItemSuffix;
                    restOfTypeArg1 = restOfTypeArg1.Remove(balancedAngleBracketsIndex + 1, closingParenthsNestedItemSuffix.Length + 1);
                }
                restOfTypeArg1 = restOfTypeArg1.Remove(angleBracketIndex, 1 + balancedAngleBracketsIndex - angleBracketIndex);
            }
        }
        if (Java_to_VB_CSharp_Solutions_Free_Ver.Character_Functions.Contains(restOfTypeArg1, 0, '[', true))
        {
            int firstBracketIndex = restOfTypeArg1.IndexOf('[');
            // Only the first bracket pair is taken. If no matching ']' is found, the brackets stay
            // in restOfTypeArg1 and the method still returns true.
            int closingIndex = BetweenString.GetEnclosedBracketIndex(restOfTypeArg1, firstBracketIndex);
            if (closingIndex > -1)
            {
                typeArg1ArrayBracketsPart = restOfTypeArg1.Substring(firstBracketIndex, 1 + closingIndex - firstBracketIndex);
                restOfTypeArg1 = restOfTypeArg1.Substring(closingIndex + 1);
                //IMPORTANT: restOfTypeArg1 is empty now, unless a '.' was found indicating more, such as "Type[].class"
            }
        }
        else if (!Java_to_VB_CSharp_Solutions_Free_Ver.Source_Character_Functions.ConsistsOnlyOf(restOfTypeArg1, ' '))
        {
            // Leftover text that is neither a bracket group nor spaces means the shape isn't
            // recognised, so the method fails with the out values as set so far.
            return false;
        }

        convertedTypeArg1 = GetBaseTypesNotString(typeArg1);

        // Wrapping happens only when no generic argument group was found, because otherwise
        // typeArg1Modifiers already holds that group.
        if (Options.Instance.ChoiceNullableValue && !genericArgFound)
        {
            // Read as: a primitive mapped to object, or (characters not numeric and a Java char
            // name).
            if (Common_Dictionaries_Collection_Library.Mapping.IsPrimitiveMappedToObject(typeArg1) || !Options.Instance.JavaCharactersAreNumeric && Common_Dictionaries_Collection_Library.Mapping.IsJavaCharPrimitiveName(typeArg1))
            {
                // The modifiers are built from the original name before typeArg1 is overwritten.
                // So "int" ends as typeArg1 "System.Nullable" with modifiers "(Of int)", replacing
                // the converted name computed above.
                typeArg1Modifiers = "(Of " + typeArg1 + ")";
                typeArg1 = "System.Nullable"; //NoLoc
                convertedTypeArg1 = "System.Nullable"; //NoLoc
            }
        }

        return true;
    }

    /// <summary>
    /// Converts primitive type names to their conversion equivalents, such as int to Integer. Also, if the word is not a primitive type name, it is mapped using
    /// the Mapping_Functions class.
    /// </summary>
    public static string GetBaseTypesNotString(string @string)
    {
        // The string type itself is recorded with the string functions library before any lookup.
        if (@string == Strings_from_VBasic.vbString)
        {
            String_Functions_Library.AddConversion();
        }
        string primitiveTypeName;
        string typeName;
        // Primitive keywords are answered from the table and skip the API conversion record below;
        // for example "int" returns "Integer".
        if (dictionaryCSTypes.TryGetValue(@string, out primitiveTypeName))
        {
            typeName = primitiveTypeName;
        }
        else
        {
            // A name with no strict mapping gives an empty result and passes through unchanged.
            string mappedType = Mapping_Functions.GetMappedStringStrict(@string);
            if (mappedType.Length > 0)
            {
                typeName = mappedType;
            }
            else
            {
                typeName = @string;
            }

            if (App.SupportingAPIConversions)
            {
                Common_Dictionaries_Collection_Library.CS_Functions_Library.AddConversion(typeName);
            }
        }

        return typeName;
    }
}
