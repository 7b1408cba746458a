// The other build's names for TypeInference (its members are numbered 94 past Copyright_LorriVik_g2951's).
internal static class Copyright_LorriVik_g2981
{
    public static bool _g3098(string expression) => NumberUtil.IsIntegerLiteral(expression.Trim());
    public static bool _g3104(BasicType type) => TypeInference.IsNumericType(type);
    public static BasicType _g3117(string typeName) => TypeInference.GetBasicType(typeName);
    public static bool _g3152(string typeName) => TypeInference.IsNullableTypeName(typeName);
}
