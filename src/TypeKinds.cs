global using TypeKinds = TypeInference;

// Variable's (Utility.cs) and TypedValueConverter's names for TypeInference's basic-type checks.
internal static partial class TypeInference
{
    public static BasicType GetTypeKind(string typeName) => GetBasicType(typeName);
    public static bool IsNumeric(BasicType type) => IsNumericType(type);
    public static bool IsIntegerLiteral(string expression) => NumberUtil.IsIntegerLiteral(expression.Trim());
    public static bool IsValueType(string typeName) => IsPrimitiveType(typeName);
}

internal static partial class TypeNames
{
    public static bool IsBuiltIn(string typeName) => TypeInference.IsPrimitiveType(typeName);
}
