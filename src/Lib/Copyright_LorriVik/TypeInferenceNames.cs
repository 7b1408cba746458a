// TypeInference's (TypeInference.cs) names for the expression and type-argument helpers, and its callers' names for it.
internal static partial class TypeInference
{
    public static bool TryInfer(string expression, out string typeName, out string genericArguments, out string arraySuffix, bool deepSearch, bool useTargetLanguage) => TryGetExpressionType(expression, out typeName, out genericArguments, out arraySuffix, deepSearch, useTargetLanguage);
}

internal static partial class Expressions
{
    public static string OperandBefore(string line, int index, OperandOptions options) => ExpressionParser.GetOperandBefore(line, index, options);
    public static string OperandAfter(string line, int index, OperandOptions options) => ExpressionParser.GetOperandAfter(line, index, options);
    public static void SplitTypeName(string type, out string typeName, out string genericPart, out string arrayPart) => LineParsing.ParseType(type, out typeName, out genericPart, out arrayPart);
    public static bool IsWrappedInParentheses(string expression) => ExpressionMethods.IsWrappedInParentheses(expression);
    public static int FindTernaryColon(string expression, int questionMark) => ExpressionMethods.IdentifySeparator(expression, questionMark);
    public static void CheckTernaryStart(string expression, int questionMark, bool stopAtAssignment, out int start) => ExpressionMethods.IdentifyConditionStart(expression, questionMark, stopAtAssignment, out start);
    public static void CheckTernaryEnd(string expression, int separator, out int end) => ExpressionMethods.IdentifyConditionalEnd(expression, separator, out end);

    // "java.util.List" -> "java.util"; "" for a name without a qualifier.
    public static string GetNamespacePart(string qualifiedName)
    {
        int lastDot = qualifiedName.LastIndexOf('.');
        return lastDot > -1 ? qualifiedName.Substring(0, lastDot) : "";
    }
}

internal static class GenericArguments
{
    public static string GetArgument(string typeArguments, int index) => Generics.TypeArgumentAt(typeArguments, index);
    public static string GetSingleArgument(string typeArguments) => Generics.FirstTypeArgument(typeArguments);
}
