using System.Collections.Generic;

// ConversionUtil's name for the type questions TypeInference answers.
internal static class TypeUtil
{
    public static IReadOnlyList<string> StringReturningMethods => TypeInference.StringMethods;

    public static bool TryGetVariableType(string expression, out string typeName, out string typeArguments, out string arraySuffix, bool deepSearch, bool useTargetLanguage) => TypeInference.TryGetExpressionType(expression, out typeName, out typeArguments, out arraySuffix, deepSearch, useTargetLanguage);

    public static PrimitiveTypesEnum GetExpressionType(string expression) => TypeInference.GetExpressionType(expression);

    public static PrimitiveTypesEnum GetPrimitiveType(string typeName) => TypeInference.GetBasicType(typeName);

    public static bool IsIntegerType(string typeName) => TypeInference.IsIntegerType(typeName);

    public static bool IsIntegerType(PrimitiveTypesEnum type) => TypeInference.IsIntegerType(type);

    // numeric, or a Nullable of a numeric type
    public static bool IsNumericType(string typeName, string typeArguments) => TypeInference.IsNumericType(typeName) || TypeInference.IsNullableNumeric(typeName, typeArguments);

    public static bool IsNumericExpression(string expression) => TypeInference.IsNumericType(TypeInference.GetExpressionType(expression));

    public static bool IsCharType(string typeName, string typeArguments) => TypeInference.IsCharOrNullableChar(typeName, typeArguments);

    public static bool IsCharVariable(string expression) => TypeInference.IsCharExpression(expression);
}
