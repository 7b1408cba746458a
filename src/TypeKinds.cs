global using TypeKinds = TypeInference;

// Variable's (Utility.cs) and TypedValueConverter's names for TypeInference's basic-type checks.
internal static partial class TypeInference
{
    public static BasicType GetTypeKind(string typeName) => GetBasicType(typeName);
    public static bool IsNumeric(BasicType type) => IsNumericType(type);
    public static bool IsIntegerLiteral(string expression) => NumberUtil.IsIntegerLiteral(expression.Trim());
    // A type argument that is a primitive (boxed or not): anything GetBasicType knows except String and Object.
    public static bool IsValueType(string typeName)
    {
        var type = GetBasicType(typeName);
        return type != BasicType.None && type != BasicType.String && type != BasicType.Object;
    }
}
