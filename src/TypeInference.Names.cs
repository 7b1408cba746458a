// _g3917's names for TypeInference (TypeInference; its members are numbered 94 past Copyright_LorriVik_g2951's).
internal static partial class TypeInference
{
    public static bool _g3098(string expression) => NumberUtil.IsIntegerLiteral(expression.Trim());
    public static bool _g3104(BasicType type) => IsNumericType(type);
    public static BasicType _g3117(string typeName) => GetBasicType(typeName);
    public static BasicType Classify(string typeName) => GetBasicType(typeName);
    public static bool IsKnownType(string typeName) => IsBasicType(typeName);
    public static bool _g3152(string typeName) => IsNullableTypeName(typeName);
}
