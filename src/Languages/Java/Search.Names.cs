using System.Collections.Generic;

// Search's names for the tables and expression helpers it uses.

/// <summary>A Java wrapper type that a declaration can make Nullable: its name as written and the type that name must mean.</summary>
internal class SimpleDataType
{
    public string JavaName { get; }
    public string NullableVariant { get; }

    public SimpleDataType(string javaName, string nullableVariant)
    {
        JavaName = javaName;
        NullableVariant = nullableVariant;
    }
}

internal static class DataTypeTables
{
    internal static class SearchAndReplace
    {
        public static readonly List<SimpleDataType> SimpleDataTypes = new List<SimpleDataType>
        {
            new SimpleDataType("Boolean", "java.lang.Boolean"), new SimpleDataType("Byte", "java.lang.Byte"), new SimpleDataType("Character", "java.lang.Character"),
            new SimpleDataType("Short", "java.lang.Short"), new SimpleDataType("Integer", "java.lang.Integer"), new SimpleDataType("Long", "java.lang.Long"),
            new SimpleDataType("Float", "java.lang.Float"), new SimpleDataType("Double", "java.lang.Double")
        };
    }
}

internal static class ExpressionUtil
{
    // whether the name, where the code stands, means that type
    public static bool IsDistinctType(string typeName, string qualifiedName) => TypeInference.IsSameType(typeName, qualifiedName);

    /// <summary>"new Type&lt;Args&gt;(...)" or "new Type[n][]": the created type, its type arguments and its array brackets ("[][]").</summary>
    public static bool IsNewObject(string expression, out string typeName, out string typeArguments, out string arrayBrackets, bool allowInitializer, bool wholeExpression)
    {
        typeName = "";
        typeArguments = "";
        arrayBrackets = "";
        string text = expression.Trim();
        if (!text.StartsWith(JavaKeywords.New + " "))
            return false;
        text = text.Substring(JavaKeywords.New.Length).TrimStart();
        typeName = Identifiers.QualifiedNameAt(text, 0);
        if (typeName.Length == 0)
            return false;
        int index = typeName.Length;
        if (index < text.Length && text[index] == '<')
        {
            int close = Brackets.FindClosingAngle(text, index);
            if (close == -1)
                return false;
            typeArguments = text.Substring(index, close - index + 1);
            index = close + 1;
        }
        while (index < text.Length && text[index] == '[')
        {
            int close = text.IndexOf(']', index);
            if (close == -1)
                return false;
            arrayBrackets += "[]";
            index = close + 1;
        }
        if (arrayBrackets.Length == 0)
        {
            if (index >= text.Length || text[index] != '(')
                return false;
            index = Brackets.FindClosing(text, index) + 1;
            if (index == 0)
                return false;
        }
        string rest = text.Substring(index).Trim();
        return !wholeExpression || rest.Length == 0 || allowInitializer && rest.StartsWith("{");
    }
}

namespace JavaToVBConverter
{
    internal static class ModifierRules
    {
        // Java modifiers VB has no word for: dropped with a note
        public static bool HasNoVBEquivalent(string modifier) => modifier == "volatile";
    }
}
