// ExpressionMethods' question about an expression's type (TypeInference answers it).
internal static partial class ExpressionMethods
{
    public static string GetTypeOfExpression(string expression) => TypeInference.GetExpressionTypeName(expression);
}
