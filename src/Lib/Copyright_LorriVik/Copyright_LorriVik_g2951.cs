// The obfuscated callers' names for TypeInference (TypeInference.cs).
internal static class Copyright_LorriVik_g2951
{
    public static bool _g2638(string expression, out string typeName, out string genericArguments, out string arraySuffix, bool deepSearch, bool useTargetLanguage) => TypeInference.TryGetExpressionType(expression, out typeName, out genericArguments, out arraySuffix, deepSearch, useTargetLanguage);
    public static bool _g2999(string expression) => TypeInference.IsStringExpression(expression);
    public static bool _g3002(string expression) => TypeInference.IsIntegerExpression(expression);
    public static bool _g3008(BasicType type) => TypeInference.IsIntegerType(type);
    public static bool Copyright_LorriVik_g3016(BasicType type) => TypeInference.IsPrimitiveType(type);
    public static BasicType _g3022(string typeName) => TypeInference.GetBasicType(typeName);
    public static bool _g3025(string typeName) => TypeInference.IsPrimitiveType(typeName);
    public static string _g3027(BasicType type) => TypeInference.GetTargetTypeName(type);
    public static BasicType Copyright_LorriVik_g3031(string expression) => TypeInference.GetExpressionBasicType(expression);
    public static bool _g3043(BasicType fromType, BasicType toType) => TypeInference.CanConvertImplicitly(fromType, toType);
    public static string _g3047(string typeName, int arity) => TypeInference.GetFullTypeName(typeName, arity);
    public static bool _g3052(string typeName, string candidate) => TypeInference.IsSameType(typeName, candidate);
    public static bool _g3058(string typeName) => TypeInference.IsNullableTypeName(typeName);
}
