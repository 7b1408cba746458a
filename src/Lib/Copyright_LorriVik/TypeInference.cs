internal static partial class TypeInference
{
    /// <summary>
    /// Maps C++ input spellings to a BasicType. The static constructor fills it from the cplus name
    /// lists and passes no second table, so there is no C++ output table. GetBasicType reads it
    /// only while App.CPlusInput is set.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> cplusTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// Python spellings, added one by one in the static constructor rather than through
    /// AddTypeNames. GetBasicType checks this table before every other one, and only while
    /// App.PythonOutput is set. Under Python output a spelling such as str therefore resolves here
    /// even if another enabled language also knows it.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> pythonTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// C# input table. It and csharpOutputTypes receive the same name lists, so their keys match.
    /// GetBasicType reads this one under App.CSharpInput and its output twin under
    /// App.CSharpOutput.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> csharpTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> csharpOutputTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// Java input table. Unlike javaOutputTypes it never receives the sbyte, uint, ulong and ushort
    /// spellings, because the constructor registers those lists with javaOutputTypes as the only
    /// table. Such names therefore resolve only while App.JavaOutput is set.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> javaTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// Java output table. It holds every Java name list plus the unsigned and sbyte spellings, so
    /// the names GetTypeName writes for Java also map back to their BasicType.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> javaOutputTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// VB input table. Like every table here it uses the default case-sensitive comparer. The VB
    /// lists carry lower-case spellings such as int32 and intptr as separate keys, and any other
    /// casing, say INTEGER, finds nothing.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> vbTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// VB output table, filled from the same lists as vbTypes. GetBasicType reaches it last, after
    /// every other enabled table has missed.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> vbOutputTypes = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// Property names whose value is taken as Int. InitializeMemberLists fills it from the App
    /// flags, and TryGetIntegerMemberType reads it. That method accepts x.Count and, written as a
    /// call, the lower-cased x.count(). It rejects the plain property form when Symbols reports the
    /// qualifier as a type name.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> integerProperties = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Integer-returning method names, each with its result type and whether it must follow a dot.
    /// TryGetIntegerMemberType walks them in insertion order and stops at the first match. The
    /// order of the AddIntegerMethod calls therefore decides the type when two entries fit one
    /// call.
    /// </summary>
    private static readonly System.Collections.Generic.List<TypeInference.MethodReturnType> integerMethods = new System.Collections.Generic.List<TypeInference.MethodReturnType>();
    /// <summary>
    /// Property names treated as String when accessed on a value, such as control.Text.
    /// IsStringMemberAccess tests them only on text that does not end in ')'.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> stringProperties = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Method names whose call with empty parentheses yields a String, e.g. s.Trim().
    /// IsStringMemberAccess tests this list only when the text ends in "()". stringMethods is
    /// tested only for calls with arguments, so Trim and substring sit in both lists to cover both
    /// forms.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> parameterlessStringMethods = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Method names whose call with a non-empty argument list yields a String, e.g. s.Substring(1).
    /// The text before the argument list must end in a dot followed by the name.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> stringMethods = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Property names treated as Boolean, such as Enabled. They are matched only on text that is
    /// not a call, and only when the qualifier before the last dot is not a type name.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> booleanProperties = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Method names whose call with arguments is Boolean, e.g. s.StartsWith("a"). A call with empty
    /// parentheses is never compared against this list.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> booleanMethods = new System.Collections.Generic.List<string>();
    /// <summary>
    /// .NET Math methods whose result GetValueType takes from their first argument, e.g.
    /// Math.Max(a, b) is typed like a. The HashSet uses the default case-sensitive comparer, so
    /// IsDotNetMathMethod("abs") is false. The lower-case Java names live in javaMathMethods.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> dotNetMathMethods = new System.Collections.Generic.HashSet<string>()
{
        "Abs",
        "Ceiling",
        "DivRem",
        "Floor",
        "Max",
        "Min",
        "Round",
        "Truncate"
    };
    /// <summary>
    /// Java Math methods, typed the same way from their first argument. GetValueType checks them on
    /// any text starting with "Math.", whatever the language flags.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> javaMathMethods = new System.Collections.Generic.HashSet<string>()
{
        "abs",
        "max",
        "min",
        "round"
    };
    /// <summary>
    /// Shared by source and target lookups and keyed by the trimmed expression text. A stored type
    /// other than None is language-neutral: TryGetExpressionType returns at once, spelling it for
    /// the language asked for. A stored None only records that GetValueType found nothing, so that
    /// step is skipped next time while the rest of the lookup still runs.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, BasicType> basicTypeCache = new System.Collections.Generic.Dictionary<string, BasicType>();
    /// <summary>
    /// Full results of source-language lookups, keyed by trimmed text. A null value is a remembered
    /// failure that TryGetExpressionType returns as false without redoing any work. ClearCaches
    /// empties it, and ForgetExpressionsOf removes the keys that mention a given name.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, InferredType> expressionTypeCache = new System.Collections.Generic.Dictionary<string, InferredType>();
    /// <summary>
    /// The same cache for lookups made with useTargetLanguage. It is kept apart because the symbol
    /// lookup and the spelling of the type differ per language.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, InferredType> targetExpressionTypeCache = new System.Collections.Generic.Dictionary<string, InferredType>();
    /// <summary>
    /// Cleared by ClearCaches together with targetMemberTypeCache, and only while App.DotNetInput
    /// is set.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, InferredType> memberTypeCache = new System.Collections.Generic.Dictionary<string, InferredType>();
    private static readonly System.Collections.Generic.Dictionary<string, InferredType> targetMemberTypeCache = new System.Collections.Generic.Dictionary<string, InferredType>();
    /// <summary>
    /// Each of these lists holds the spellings of one basic type in one language, and the static
    /// constructor passes each to AddTypeNames. The C++ lists also hold the names kept in
    /// TempTypeNames. C++ names are stored with a dot between namespace and name, e.g. std.string,
    /// the same form IsNullableTypeName compares against std.optional.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> cplusIntNames = new System.Collections.Generic.List<string>()
{
        "int",
        "TangibleCoreTempInt"
    };
    /// <summary>
    /// Java lists include the boxed class names in short and java.lang-qualified form, so Integer
    /// and java.lang.Integer resolve to Int just like int.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> javaIntNames = new System.Collections.Generic.List<string>()
{
        "int",
        "Integer",
        "java.lang.Integer"
    };
    private static readonly System.Collections.Generic.List<string> csharpIntNames = new System.Collections.Generic.List<string>()
{
        "int",
        "Int32",
        "System.Int32"
    };
    /// <summary>
    /// VB int spellings are Integer, the CLR name Int32 in two casings, and System.Int32; all of
    /// them map to Int.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> vbIntNames = new System.Collections.Generic.List<string>()
{
        "Integer",
        "Int32",
        "int32",
        "System.Int32"
    };
    private static readonly System.Collections.Generic.List<string> cplusLongNames = new System.Collections.Generic.List<string>()
{
        "long",
        "TangibleCoreTempLong"
    };
    private static readonly System.Collections.Generic.List<string> javaLongNames = new System.Collections.Generic.List<string>()
{
        "long",
        "Long",
        "java.lang.Long"
    };
    private static readonly System.Collections.Generic.List<string> csharpLongNames = new System.Collections.Generic.List<string>()
{
        "long",
        "Int64",
        "System.Int64"
    };
    private static readonly System.Collections.Generic.List<string> vbLongNames = new System.Collections.Generic.List<string>()
{
        "Long",
        "Int64",
        "int64",
        "System.Int64"
    };
    private static readonly System.Collections.Generic.List<string> cplusShortNames = new System.Collections.Generic.List<string>()
{
        "short",
        "TangibleCoreTempShort"
    };
    private static readonly System.Collections.Generic.List<string> javaShortNames = new System.Collections.Generic.List<string>()
{
        "short",
        "Short",
        "java.lang.Short"
    };
    private static readonly System.Collections.Generic.List<string> csharpShortNames = new System.Collections.Generic.List<string>()
{
        "short",
        "Int16",
        "System.Int16"
    };
    private static readonly System.Collections.Generic.List<string> vbShortNames = new System.Collections.Generic.List<string>()
{
        "Short",
        "Int16",
        "int16",
        "System.Int16"
    };
    /// <summary>
    /// wchar_t is listed with char, and GetTypeName writes wchar_t for a C++ Char, so that emitted
    /// spelling maps back to Char.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> cplusCharNames = new System.Collections.Generic.List<string>()
{
        "char",
        "wchar_t"
    };
    private static readonly System.Collections.Generic.List<string> javaCharNames = new System.Collections.Generic.List<string>()
{
        "char",
        "Character",
        "java.lang.Character"
    };
    private static readonly System.Collections.Generic.List<string> csharpCharNames = new System.Collections.Generic.List<string>()
{
        "char",
        "Char",
        "System.Char"
    };
    private static readonly System.Collections.Generic.List<string> vbCharNames = new System.Collections.Generic.List<string>()
{
        "Char",
        "System.Char"
    };
    /// <summary>
    /// Java has no decimal keyword, so BigDecimal, short or qualified, maps to Decimal. GetTypeName
    /// writes java.math.BigDecimal for Java.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> javaDecimalNames = new System.Collections.Generic.List<string>()
{
        "BigDecimal",
        "java.math.BigDecimal"
    };
    private static readonly System.Collections.Generic.List<string> csharpDecimalNames = new System.Collections.Generic.List<string>()
{
        "decimal",
        "Decimal",
        "System.Decimal"
    };
    private static readonly System.Collections.Generic.List<string> vbDecimalNames = new System.Collections.Generic.List<string>()
{
        "Decimal",
        "System.Decimal"
    };
    /// <summary>
    /// Both std.string and std.wstring map to String in C++.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> cplusStringNames = new System.Collections.Generic.List<string>()
{
        "string",
        "std.string",
        "std.wstring"
    };
    private static readonly System.Collections.Generic.List<string> javaStringNames = new System.Collections.Generic.List<string>()
{
        "String",
        "java.lang.String"
    };
    private static readonly System.Collections.Generic.List<string> csharpStringNames = new System.Collections.Generic.List<string>()
{
        "string",
        "String",
        "System.String"
    };
    private static readonly System.Collections.Generic.List<string> vbStringNames = new System.Collections.Generic.List<string>()
{
        "String",
        "System.String"
    };
    /// <summary>
    /// The C++ boolean list holds just bool. No C++ list covers Decimal or Date, so those names
    /// give None under C++ input unless another enabled table knows them.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> cplusBooleanNames = new System.Collections.Generic.List<string>()
{
        "bool"
    };
    private static readonly System.Collections.Generic.List<string> javaBooleanNames = new System.Collections.Generic.List<string>()
{
        "boolean",
        "Boolean",
        "java.lang.Boolean"
    };
    private static readonly System.Collections.Generic.List<string> csharpBooleanNames = new System.Collections.Generic.List<string>()
{
        "bool",
        "Boolean",
        "System.Boolean"
    };
    private static readonly System.Collections.Generic.List<string> vbBooleanNames = new System.Collections.Generic.List<string>()
{
        "Boolean",
        "System.Boolean"
    };
    /// <summary>
    /// std.any is the only C++ spelling that maps to Object.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> cplusObjectNames = new System.Collections.Generic.List<string>()
{
        "std.any"
    };
    private static readonly System.Collections.Generic.List<string> javaObjectNames = new System.Collections.Generic.List<string>()
{
        "Object",
        "java.lang.Object"
    };
    private static readonly System.Collections.Generic.List<string> csharpObjectNames = new System.Collections.Generic.List<string>()
{
        "object",
        "Object",
        "System.Object"
    };
    private static readonly System.Collections.Generic.List<string> vbObjectNames = new System.Collections.Generic.List<string>()
{
        "Object",
        "System.Object"
    };
    private static readonly System.Collections.Generic.List<string> cplusFloatNames = new System.Collections.Generic.List<string>()
{
        "float"
    };
    private static readonly System.Collections.Generic.List<string> javaFloatNames = new System.Collections.Generic.List<string>()
{
        "float",
        "Float",
        "java.lang.Float"
    };
    private static readonly System.Collections.Generic.List<string> csharpFloatNames = new System.Collections.Generic.List<string>()
{
        "float",
        "Single",
        "System.Single"
    };
    private static readonly System.Collections.Generic.List<string> vbFloatNames = new System.Collections.Generic.List<string>()
{
        "Single",
        "System.Single"
    };
    private static readonly System.Collections.Generic.List<string> cplusDoubleNames = new System.Collections.Generic.List<string>()
{
        "double"
    };
    private static readonly System.Collections.Generic.List<string> javaDoubleNames = new System.Collections.Generic.List<string>()
{
        "double",
        "Double",
        "java.lang.Double"
    };
    private static readonly System.Collections.Generic.List<string> csharpDoubleNames = new System.Collections.Generic.List<string>()
{
        "double",
        "Double",
        "System.Double"
    };
    private static readonly System.Collections.Generic.List<string> vbDoubleNames = new System.Collections.Generic.List<string>()
{
        "Double",
        "System.Double"
    };
    /// <summary>
    /// For Byte, only the name held in TempTypeNames.UnsignedChar is listed; GetTypeName writes the
    /// two-word unsigned char on output.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> cplusByteNames = new System.Collections.Generic.List<string>()
{
        "TangibleCoreTempUnsignedChar"
    };
    private static readonly System.Collections.Generic.List<string> javaByteNames = new System.Collections.Generic.List<string>()
{
        "byte",
        "Byte",
        "java.lang.Byte"
    };
    private static readonly System.Collections.Generic.List<string> csharpByteNames = new System.Collections.Generic.List<string>()
{
        "byte",
        "Byte",
        "System.Byte"
    };
    private static readonly System.Collections.Generic.List<string> vbByteNames = new System.Collections.Generic.List<string>()
{
        "Byte",
        "System.Byte"
    };
    private static readonly System.Collections.Generic.List<string> cplusSByteNames = new System.Collections.Generic.List<string>()
{
        "TangibleCoreTempSignedChar"
    };
    /// <summary>
    /// Java has no sbyte keyword. This list and the other Java unsigned lists are registered in
    /// javaOutputTypes alone, matching the names GetTypeName writes for Java.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> javaSByteNames = new System.Collections.Generic.List<string>()
{
        "sbyte"
    };
    private static readonly System.Collections.Generic.List<string> csharpSByteNames = new System.Collections.Generic.List<string>()
{
        "sbyte",
        "SByte",
        "System.SByte"
    };
    private static readonly System.Collections.Generic.List<string> vbSByteNames = new System.Collections.Generic.List<string>()
{
        "SByte",
        "System.SByte"
    };
    private static readonly System.Collections.Generic.List<string> cplusUIntNames = new System.Collections.Generic.List<string>()
{
        "TangibleCoreTempUnsignedInt"
    };
    private static readonly System.Collections.Generic.List<string> javaUIntNames = new System.Collections.Generic.List<string>()
{
        "uint"
    };
    private static readonly System.Collections.Generic.List<string> csharpUIntNames = new System.Collections.Generic.List<string>()
{
        "uint",
        "UInt32",
        "System.UInt32"
    };
    private static readonly System.Collections.Generic.List<string> vbUIntNames = new System.Collections.Generic.List<string>()
{
        "UInteger",
        "UInt32",
        "uint32",
        "System.UInt32"
    };
    private static readonly System.Collections.Generic.List<string> cplusULongNames = new System.Collections.Generic.List<string>()
{
        "TangibleCoreTempUnsignedLong"
    };
    private static readonly System.Collections.Generic.List<string> javaULongNames = new System.Collections.Generic.List<string>()
{
        "ulong"
    };
    private static readonly System.Collections.Generic.List<string> csharpULongNames = new System.Collections.Generic.List<string>()
{
        "ulong",
        "UInt64",
        "System.UInt64"
    };
    private static readonly System.Collections.Generic.List<string> vbULongNames = new System.Collections.Generic.List<string>()
{
        "ULong",
        "UInt64",
        "uint64",
        "System.UInt64"
    };
    private static readonly System.Collections.Generic.List<string> cplusUShortNames = new System.Collections.Generic.List<string>()
{
        "TangibleCoreTempUnsignedShort"
    };
    private static readonly System.Collections.Generic.List<string> javaUShortNames = new System.Collections.Generic.List<string>()
{
        "ushort"
    };
    private static readonly System.Collections.Generic.List<string> csharpUShortNames = new System.Collections.Generic.List<string>()
{
        "ushort",
        "UInt16",
        "System.UInt16"
    };
    private static readonly System.Collections.Generic.List<string> vbUShortNames = new System.Collections.Generic.List<string>()
{
        "UShort",
        "UInt16",
        "uint16",
        "System.UInt16"
    };
    /// <summary>
    /// Both Date and LocalDateTime, short or qualified, map to Date. GetTypeName writes
    /// java.time.LocalDateTime for Java.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> javaDateNames = new System.Collections.Generic.List<string>()
{
        "Date",
        "java.util.Date",
        "LocalDateTime",
        "java.time.LocalDateTime"
    };
    private static readonly System.Collections.Generic.List<string> csharpDateNames = new System.Collections.Generic.List<string>()
{
        "DateTime",
        "System.DateTime"
    };
    /// <summary>
    /// VB lists its Date keyword as well as DateTime. For VB output, GetTypeName writes
    /// System.DateTime.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> vbDateNames = new System.Collections.Generic.List<string>()
{
        "Date",
        "DateTime",
        "datetime",
        "System.DateTime"
    };
    /// <summary>
    /// IntPtr and UIntPtr lists exist only for C# and VB, so these names give None in other
    /// languages.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> csharpIntPtrNames = new System.Collections.Generic.List<string>()
{
        "IntPtr",
        "System.IntPtr"
    };
    private static readonly System.Collections.Generic.List<string> vbIntPtrNames = new System.Collections.Generic.List<string>()
{
        "IntPtr",
        "intptr",
        "System.IntPtr"
    };
    private static readonly System.Collections.Generic.List<string> csharpUIntPtrNames = new System.Collections.Generic.List<string>()
{
        "UIntPtr",
        "System.UIntPtr"
    };
    private static readonly System.Collections.Generic.List<string> vbUIntPtrNames = new System.Collections.Generic.List<string>()
{
        "UIntPtr",
        "uintptr",
        "System.UIntPtr"
    };
    /// <summary>
    /// Runs once, before the first use of the class. InitializeMemberLists runs first and reads the
    /// App language flags at that moment, so the member lists match the flags then in force. The
    /// type tables that follow are filled the same way whatever the flags.
    /// </summary>
    static TypeInference ()
    {
        InitializeMemberLists ();
        // Python names are added directly. String is listed besides str because GetTypeName
        // returns String for Python when App.PythonOutput is off.
        pythonTypes.Add ( "int", BasicType.Int );
        pythonTypes.Add ( "long", BasicType.Long );
        pythonTypes.Add ( "short", BasicType.Short );
        pythonTypes.Add ( "str", BasicType.String );
        pythonTypes.Add ( "String", BasicType.String );
        pythonTypes.Add ( "char", BasicType.Char );
        pythonTypes.Add ( "bool", BasicType.Boolean );
        pythonTypes.Add ( "double", BasicType.Double );
        pythonTypes.Add ( "float", BasicType.Float );
        pythonTypes.Add ( "byte", BasicType.Byte );
        pythonTypes.Add ( "sbyte", BasicType.SByte );
        pythonTypes.Add ( "uint", BasicType.UnsignedInt );
        pythonTypes.Add ( "ulong", BasicType.UnsignedLong );
        pythonTypes.Add ( "ushort", BasicType.UnsignedShort );
        pythonTypes.Add ( "object", BasicType.Object );
        // C++ names go only into cplusTypes, with null as the second table.
        AddTypeNames ( cplusIntNames, BasicType.Int, cplusTypes, null );
        AddTypeNames ( cplusLongNames, BasicType.Long, cplusTypes, null );
        AddTypeNames ( cplusShortNames, BasicType.Short, cplusTypes, null );
        AddTypeNames ( cplusCharNames, BasicType.Char, cplusTypes, null );
        AddTypeNames ( cplusStringNames, BasicType.String, cplusTypes, null );
        AddTypeNames ( cplusBooleanNames, BasicType.Boolean, cplusTypes, null );
        AddTypeNames ( cplusObjectNames, BasicType.Object, cplusTypes, null );
        AddTypeNames ( cplusFloatNames, BasicType.Float, cplusTypes, null );
        AddTypeNames ( cplusDoubleNames, BasicType.Double, cplusTypes, null );
        AddTypeNames ( cplusByteNames, BasicType.Byte, cplusTypes, null );
        AddTypeNames ( cplusSByteNames, BasicType.SByte, cplusTypes, null );
        AddTypeNames ( cplusUIntNames, BasicType.UnsignedInt, cplusTypes, null );
        AddTypeNames ( cplusULongNames, BasicType.UnsignedLong, cplusTypes, null );
        AddTypeNames ( cplusUShortNames, BasicType.UnsignedShort, cplusTypes, null );
        // From here each basic type is registered for Java, C# and VB in turn, each list going
        // into its input and output table.
        AddTypeNames ( javaIntNames, BasicType.Int, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpIntNames, BasicType.Int, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbIntNames, BasicType.Int, vbTypes, vbOutputTypes );
        AddTypeNames ( javaLongNames, BasicType.Long, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpLongNames, BasicType.Long, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbLongNames, BasicType.Long, vbTypes, vbOutputTypes );
        AddTypeNames ( javaShortNames, BasicType.Short, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpShortNames, BasicType.Short, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbShortNames, BasicType.Short, vbTypes, vbOutputTypes );
        AddTypeNames ( javaCharNames, BasicType.Char, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpCharNames, BasicType.Char, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbCharNames, BasicType.Char, vbTypes, vbOutputTypes );
        AddTypeNames ( javaDecimalNames, BasicType.Decimal, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpDecimalNames, BasicType.Decimal, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbDecimalNames, BasicType.Decimal, vbTypes, vbOutputTypes );
        AddTypeNames ( javaStringNames, BasicType.String, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpStringNames, BasicType.String, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbStringNames, BasicType.String, vbTypes, vbOutputTypes );
        AddTypeNames ( javaBooleanNames, BasicType.Boolean, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpBooleanNames, BasicType.Boolean, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbBooleanNames, BasicType.Boolean, vbTypes, vbOutputTypes );
        AddTypeNames ( javaObjectNames, BasicType.Object, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpObjectNames, BasicType.Object, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbObjectNames, BasicType.Object, vbTypes, vbOutputTypes );
        AddTypeNames ( javaFloatNames, BasicType.Float, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpFloatNames, BasicType.Float, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbFloatNames, BasicType.Float, vbTypes, vbOutputTypes );
        AddTypeNames ( javaDoubleNames, BasicType.Double, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpDoubleNames, BasicType.Double, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbDoubleNames, BasicType.Double, vbTypes, vbOutputTypes );
        AddTypeNames ( javaByteNames, BasicType.Byte, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpByteNames, BasicType.Byte, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbByteNames, BasicType.Byte, vbTypes, vbOutputTypes );
        // The Java sbyte and unsigned lists are passed with javaOutputTypes as the first table and
        // no second, so javaTypes never sees them.
        AddTypeNames ( javaSByteNames, BasicType.SByte, javaOutputTypes, null );
        AddTypeNames ( csharpSByteNames, BasicType.SByte, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbSByteNames, BasicType.SByte, vbTypes, vbOutputTypes );
        AddTypeNames ( javaUIntNames, BasicType.UnsignedInt, javaOutputTypes, null );
        AddTypeNames ( csharpUIntNames, BasicType.UnsignedInt, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbUIntNames, BasicType.UnsignedInt, vbTypes, vbOutputTypes );
        AddTypeNames ( javaULongNames, BasicType.UnsignedLong, javaOutputTypes, null );
        AddTypeNames ( csharpULongNames, BasicType.UnsignedLong, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbULongNames, BasicType.UnsignedLong, vbTypes, vbOutputTypes );
        AddTypeNames ( javaUShortNames, BasicType.UnsignedShort, javaOutputTypes, null );
        AddTypeNames ( csharpUShortNames, BasicType.UnsignedShort, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbUShortNames, BasicType.UnsignedShort, vbTypes, vbOutputTypes );
        AddTypeNames ( javaDateNames, BasicType.Date, javaTypes, javaOutputTypes );
        AddTypeNames ( csharpDateNames, BasicType.Date, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbDateNames, BasicType.Date, vbTypes, vbOutputTypes );
        AddTypeNames ( csharpIntPtrNames, BasicType.IntPtr, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbIntPtrNames, BasicType.IntPtr, vbTypes, vbOutputTypes );
        AddTypeNames ( csharpUIntPtrNames, BasicType.UIntPtr, csharpTypes, csharpOutputTypes );
        AddTypeNames ( vbUIntPtrNames, BasicType.UIntPtr, vbTypes, vbOutputTypes );
    }
    /// <summary>
    /// Adds every name in names, with the given type, to first, and also to second when that is not
    /// null. A name already present keeps its earlier type. Among the lists of one language, the
    /// registration that runs first in the static constructor therefore decides a shared spelling.
    /// </summary>
    private static void AddTypeNames ( System.Collections.Generic.List<string> names, BasicType type, System.Collections.Generic.Dictionary<string, BasicType> first, System.Collections.Generic.Dictionary<string, BasicType> second )
    {
        foreach ( string name in names )
        {
            // Dictionary.Add throws on a duplicate key, so testing first turns a repeated name
            // into a no-op.
            if ( ! first.ContainsKey ( name ) )
            {
                first.Add ( name, type );
            }
            if ( second != null && ! second.ContainsKey ( name ) )
            {
                second.Add ( name, type );
            }
        }
    }
    /// <summary>
    /// Appends an entry to integerMethods; the order of appending is the order in which entries are
    /// matched.
    /// </summary>
    private static void AddIntegerMethod ( string name, BasicType type, bool qualifiedOnly )
    {
        integerMethods.Add ( new TypeInference.MethodReturnType ( name, type, qualifiedOnly ) );
    }
    /// <summary>
    /// Fills the member-name lists according to the App flags. Lists only grow, and one list can
    /// receive entries from several blocks. For example, integerMethods gets length and size from
    /// both the C++ block and the Java block when both flags hold; the duplicate entries match
    /// identically.
    /// </summary>
    private static void InitializeMemberLists ()
    {
        if ( App.DotNetInput || App.DotNetOutput )
        {
            stringProperties.Add ( "Name" );
            stringProperties.Add ( "Text" );
            booleanProperties.Add ( "Enabled" );
            booleanProperties.Add ( "Visible" );
            integerProperties.Add ( "Capacity" );
            integerProperties.Add ( "Count" );
            integerProperties.Add ( "Length" );
            integerProperties.Add ( "Index" );
            integerProperties.Add ( "Width" );
            integerProperties.Add ( "Height" );
        }
        if ( App.PythonExpressions )
        {
            stringMethods.Add ( "str" );
        }
        if ( App.DotNetInput || App.DotNetOutput )
        {
            stringMethods.Add ( "Substring" );
            stringMethods.Add ( "Trim" );
            stringMethods.Add ( "TrimEnd" );
            stringMethods.Add ( "TrimStart" );
            stringMethods.Add ( "ToString" );
        }
        if ( App.PythonExpressions )
        {
            // Python built-ins are unqualified entries, so a bare call such as len(items) matches.
            // find and rfind must follow a dot, as in s.find("a").
            AddIntegerMethod ( "int", BasicType.Int, false );
            AddIntegerMethod ( "len", BasicType.Int, false );
            AddIntegerMethod ( "find", BasicType.Int, true );
            AddIntegerMethod ( "rfind", BasicType.Int, true );
        }
        if ( App.DotNetInput || App.DotNetOutput )
        {
            // .NET entries are qualified only. Convert.ToInt64(x) and s.IndexOf(c) match, while an
            // unqualified call named IndexOf does not.
            AddIntegerMethod ( "Count", BasicType.Int, true );
            AddIntegerMethod ( "ToInt16", BasicType.Short, true );
            AddIntegerMethod ( "ToInt32", BasicType.Int, true );
            AddIntegerMethod ( "ToInt64", BasicType.Long, true );
            AddIntegerMethod ( "ToUInt16", BasicType.UnsignedShort, true );
            AddIntegerMethod ( "ToUInt32", BasicType.UnsignedInt, true );
            AddIntegerMethod ( "ToUInt64", BasicType.UnsignedLong, true );
            AddIntegerMethod ( "IndexOf", BasicType.Int, true );
            AddIntegerMethod ( "IndexOfAny", BasicType.Int, true );
            AddIntegerMethod ( "LastIndexOf", BasicType.Int, true );
            AddIntegerMethod ( "LastIndexOfAny", BasicType.Int, true );
        }
        // VB runtime functions such as Len and UBound are unqualified entries, so Len(s) matches
        // without a dot.
        if ( App.VBInput )
        {
            AddIntegerMethod ( "Asc", BasicType.Int, false );
            AddIntegerMethod ( "AscW", BasicType.Int, false );
            AddIntegerMethod ( "Len", BasicType.Int, false );
            AddIntegerMethod ( "InStr", BasicType.Int, false );
            AddIntegerMethod ( "InStrRev", BasicType.Int, false );
            AddIntegerMethod ( "LBound", BasicType.Int, false );
            AddIntegerMethod ( "UBound", BasicType.Int, false );
        }
        if ( App.PythonExpressions )
        {
            parameterlessStringMethods.Add ( "casefold" );
            parameterlessStringMethods.Add ( "lstrip" );
            parameterlessStringMethods.Add ( "rstrip" );
            parameterlessStringMethods.Add ( "strip" );
            parameterlessStringMethods.Add ( "upper" );
        }
        if ( App.DotNetInput || App.DotNetOutput )
        {
            parameterlessStringMethods.Add ( "Trim" );
            parameterlessStringMethods.Add ( "TrimEnd" );
            parameterlessStringMethods.Add ( "TrimStart" );
            parameterlessStringMethods.Add ( "ToUpper" );
            parameterlessStringMethods.Add ( "ToLower" );
            parameterlessStringMethods.Add ( "ToString" );
        }
        if ( App.PythonExpressions )
        {
            booleanMethods.Add ( "endswith" );
            booleanMethods.Add ( "isalpha" );
            booleanMethods.Add ( "isalnum" );
            booleanMethods.Add ( "isdigit" );
            booleanMethods.Add ( "islower" );
            booleanMethods.Add ( "isspace" );
            booleanMethods.Add ( "isupper" );
            booleanMethods.Add ( "startswith" );
        }
        if ( App.DotNetInput || App.DotNetOutput )
        {
            booleanMethods.Add ( "Contains" );
            booleanMethods.Add ( "Equals" );
            booleanMethods.Add ( "Exists" );
            booleanMethods.Add ( "StartsWith" );
            booleanMethods.Add ( "EndsWith" );
        }
        if ( App.CPlusInput )
        {
            // These names contain a dot themselves, so a plain std.stoi call is matched through
            // the unqualified suffix test that qualifiedOnly false enables.
            AddIntegerMethod ( "std.stoi", BasicType.Int, false );
            AddIntegerMethod ( "std.stoll", BasicType.Long, false );
            AddIntegerMethod ( "std.stoul", BasicType.UnsignedInt, false );
            AddIntegerMethod ( "std.stoull", BasicType.UnsignedLong, false );
        }
        // With the DateTime helper output flag set, the helper's millisecond clock call is typed
        // Long.
        if ( App.DateTimeHelperOutput )
        {
            AddIntegerMethod ( "DateTimeHelperClass.CurrentUnixTimeMillis", BasicType.Long, false );
        }
        // Under C++ output or helpers, length and size calls made after a dot are Int.
        if ( App.CPlusOutput || App.CPlusHelpers )
        {
            AddIntegerMethod ( "length", BasicType.Int, true );
            AddIntegerMethod ( "size", BasicType.Int, true );
        }
        // In Java, lower-case length is both a property, for array access such as a.length, and a
        // method, for s.length(). The parse methods are qualified only, so Integer.parseInt(s)
        // matches. The unsigned parse variants are added only for Java output.
        if ( App.IsJavaCode )
        {
            integerProperties.Add ( "length" );
            AddIntegerMethod ( "length", BasicType.Int, true );
            AddIntegerMethod ( "size", BasicType.Int, true );
            AddIntegerMethod ( "getLength", BasicType.Int, true );
            AddIntegerMethod ( "Integer.valueOf", BasicType.Int, false );
            AddIntegerMethod ( "Short.valueOf", BasicType.Short, false );
            AddIntegerMethod ( "Long.valueOf", BasicType.Long, false );
            AddIntegerMethod ( "parseInt", BasicType.Int, true );
            AddIntegerMethod ( "parseShort", BasicType.Short, true );
            AddIntegerMethod ( "parseLong", BasicType.Long, true );
            if ( App.JavaOutput )
            {
                AddIntegerMethod ( "parseUInt", BasicType.UnsignedInt, true );
                AddIntegerMethod ( "parseUShort", BasicType.UnsignedShort, true );
                AddIntegerMethod ( "parseULong", BasicType.UnsignedLong, true );
            }
            // indexOf and the parameterless string methods below are the Java spellings of the
            // .NET entries added above.
            AddIntegerMethod ( "indexOf", BasicType.Int, true );
            AddIntegerMethod ( "lastIndexOf", BasicType.Int, true );
            parameterlessStringMethods.Add ( "trim" );
            parameterlessStringMethods.Add ( "toLowerCase" );
            parameterlessStringMethods.Add ( "toUpperCase" );
            parameterlessStringMethods.Add ( "toString" );
            // substring sits in both string lists, covering s.substring() with empty parentheses
            // and s.substring(1) with arguments.
            parameterlessStringMethods.Add ( "substring" );
            stringMethods.Add ( "substring" );
            booleanMethods.Add ( "contains" );
            booleanMethods.Add ( "equals" );
            booleanMethods.Add ( "exists" );
            booleanMethods.Add ( "startsWith" );
            booleanMethods.Add ( "endsWith" );
        }
    }
    /// <summary>
    /// Returns the list itself typed as IReadOnlyList. Callers see its current contents, and that
    /// interface offers no Add method.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<string> StringProperties
{
        get
        {
            return stringProperties;
        }
    }
    public static System.Collections.Generic.IReadOnlyList<string> ParameterlessStringMethods
{
        get
        {
            return parameterlessStringMethods;
        }
    }
    public static System.Collections.Generic.IReadOnlyList<string> StringMethods
{
        get
        {
            return stringMethods;
        }
    }
    /// <summary>
    /// Exact, case-sensitive test against dotNetMathMethods, e.g. "Round" is true and "round" is
    /// false.
    /// </summary>
    public static bool IsDotNetMathMethod ( string methodName )
    {
        return dotNetMathMethods.Contains ( methodName );
    }
    /// <summary>
    /// True only for a plain char in the source language. The type name must map to Char, with no
    /// generic arguments and no array suffix, so a char array or a nullable char gives false.
    /// </summary>
    public static bool IsCharExpression ( string expression )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        if ( TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && GetBasicType ( typeName ) == BasicType.Char && genericArguments.Length == 0 && arraySuffix.Length == 0 )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Recognizes char values by their shape alone, with no symbol lookup. It accepts char literals
    /// and char-code literals, Chr and ChrW calls, and indexing into a string literal. It also
    /// accepts .Chars access, Java charAt, and .NET ToUpper or ToLower calls on Char that span the
    /// whole value.
    /// </summary>
    private static bool IsCharValue ( string value )
    {
        if ( Parsing.IsCharLiteral ( value ) )
        {
            return true;
        }
        if ( Parsing.IsCharCodeLiteral ( value ) )
        {
            return true;
        }
        // The qualified Microsoft.VisualBasic.Strings forms are tried only when the value has a
        // dot and is longer than the prefix. ChrW is tested before Chr, both at position 0.
        if ( Parsing.MatchesAt ( value, 0, "ChrW", false, false, ! App.VBInput ) || ( value.IndexOf ( '.' ) > - 1 && value.Length > "Microsoft.VisualBasic.Strings.ChrW".Length && Parsing.MatchesAt ( value, 0, "Microsoft.VisualBasic.Strings.ChrW", false, false, ! App.VBInput ) ) || Parsing.MatchesAt ( value, 0, "Chr", false, false, ! App.VBInput ) || ( value.IndexOf ( '.' ) > - 1 && value.Length > "Microsoft.VisualBasic.Strings.Chr".Length && Parsing.MatchesAt ( value, 0, "Microsoft.VisualBasic.Strings.Chr", false, false, ! App.VBInput ) ) )
        {
            return true;
        }
        // Indexing a string literal gives a char, e.g. "abc"[1]. Under VB input round brackets
        // index too, e.g. "abc"(1). openIndex must be above 0 so that something precedes the
        // bracket, and that text is trimmed before the literal test.
        if ( StringUtil.EndsWithChar ( value, ']' ) || ( App.VBInput && StringUtil.EndsWithChar ( value, ')' ) ) )
        {
            int openIndex = Brackets.FindOpening ( value, value.Length - 1 );
            if ( openIndex > 0 && IsStringValue ( value.Substring ( 0, openIndex ).TrimEnd () ) )
            {
                return true;
            }
        }
        if ( value.IndexOf ( '.' ) > - 1 )
        {
            // A .Chars[...] indexer, matched just before its opening bracket.
            if ( value[value.Length - 1] == ']' )
            {
                int indexerOpen = Brackets.FindOpening ( value, value.Length - 1 );
                if ( indexerOpen > - 1 && Parsing.MatchesBefore ( value, indexerOpen - 1, ".Chars", true, true, true ) )
                {
                    return true;
                }
            }
            // A call form. Java charAt(i) and VB .Chars(i) both give one character; the VB test
            // also applies when VB is only the output language.
            if ( value[value.Length - 1] == ')' )
            {
                int argumentsOpen = Brackets.FindOpening ( value, value.Length - 1 );
                if ( argumentsOpen > - 1 )
                {
                    if ( App.IsJavaCode && Parsing.MatchesBefore ( value, argumentsOpen - 1, ".charAt", true, true, true ) )
                    {
                        return true;
                    }
                    if ( ( App.IsVBCode || App.VBOutput ) && Parsing.MatchesBefore ( value, argumentsOpen - 1, ".Chars", true, true, true ) )
                    {
                        return true;
                    }
                }
                // A case conversion on Char counts only when its closing parenthesis is the last
                // character. For char.ToUpper(c) + 1 the parenthesis closes earlier, so the test
                // fails. The Character spellings are checked here too, still under the .NET flags.
                if ( App.DotNetInput || App.DotNetOutput )
                {
                    if ( value.IndexOf ( '(' ) > - 1 )
                    {
                        bool isCaseConversion = false;
                        if ( StringUtil.StartsWithText ( value, "System.Char.ToUpper(" ) || StringUtil.StartsWithText ( value, "System.Char.ToLower(" ) )
                        {
                            isCaseConversion = true;
                        }
                        else if ( StringUtil.StartsWithText ( value, "char.ToUpper(" ) || StringUtil.StartsWithText ( value, "char.ToLower(" ) )
                        {
                            isCaseConversion = true;
                        }
                        else if ( StringUtil.StartsWithText ( value, "Char.ToUpper(" ) || StringUtil.StartsWithText ( value, "Char.ToLower(" ) || StringUtil.StartsWithText ( value, "Character.ToUpper(" ) || StringUtil.StartsWithText ( value, "Character.ToLower(" ) )
                        {
                            isCaseConversion = true;
                        }
                        if ( isCaseConversion )
                        {
                            int openIndex = value.IndexOf ( '(' );
                            int closeIndex = Brackets.FindClosing ( value, openIndex );
                            if ( closeIndex > - 1 && closeIndex == value.Length - 1 )
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Removes outer parentheses repeatedly while they wrap the whole text, trimming after each
    /// pass, e.g. "( (x) )" becomes x.
    /// </summary>
    private static void RemoveEnclosingParentheses ( ref string expression )
    {
        while ( Expressions.IsWrappedInParentheses ( expression ) )
        {
            expression = expression.Substring ( 1, expression.Length - 2 ).Trim ();
        }
    }
    /// <summary>
    /// Decides whether text is Boolean by its operators. A leading '!' is enough. Unless
    /// skipOperators is set, a comparison (==, !=, &lt;, &gt;) counts when it is outside round
    /// brackets, not at the last character, and not followed by a '?' outside round brackets.
    /// Finally a Boolean literal counts. value must be non-empty, because its first character is
    /// read at once.
    /// </summary>
    private static bool IsBooleanValue ( string value, bool skipOperators )
    {
        if ( value[0] == '!' )
        {
            return true;
        }
        if ( ! skipOperators )
        {
            // A VB TypeOf ... Is test is Boolean.
            if ( App.IsVBCode && StringUtil.StartsWithText ( value, "TypeOf " ) )
            {
                return true;
            }
            int equalsIndex = -1;
            // A match at index 0 ends the loop, since a comparison needs a left operand. a == b
            // matches. f(a == b) does not, because the operator sits in round brackets, and a == b
            // ? x : y does not, because a '?' follows outside brackets.
            while ( ( equalsIndex = Parsing.IndexOfCode ( value, "==", equalsIndex + 1, false, true ) ) > 0 )
            {
                if ( equalsIndex < value.Length - 1 )
                {
                    int questionIndex = value.IndexOf ( '?', equalsIndex + 1 );
                    if ( questionIndex <= - 1 || Brackets.IsInside ( value, questionIndex, BracketKind.Round ) )
                    {
                        if ( ! Brackets.IsInside ( value, equalsIndex, BracketKind.Round ) )
                        {
                            return true;
                        }
                    }
                }
            }
            int notEqualsIndex = -1;
            while ( ( notEqualsIndex = Parsing.IndexOfCode ( value, "!=", notEqualsIndex + 1, false, true ) ) > 0 )
            {
                if ( notEqualsIndex < value.Length - 1 )
                {
                    int questionIndex = value.IndexOf ( '?', notEqualsIndex + 1 );
                    if ( questionIndex <= - 1 || Brackets.IsInside ( value, questionIndex, BracketKind.Round ) )
                    {
                        if ( ! Brackets.IsInside ( value, notEqualsIndex, BracketKind.Round ) )
                        {
                            return true;
                        }
                    }
                }
            }
            int lessIndex = -1;
            // A "<<" shift is stepped over by advancing one extra position, so its second '<' is
            // not taken on its own. A '<' that FindClosingAngle pairs with a '>' opens a generic
            // argument list, as in List<int> x, and is not a comparison.
            while ( ( lessIndex = Parsing.IndexOfCode ( value, '<', lessIndex + 1 ) ) > 0 )
            {
                if ( lessIndex < value.Length - 1 )
                {
                    if ( value[lessIndex + 1] == '<' )
                    {
                        lessIndex ++;
                    }
                    else
                    {
                        int questionIndex = value.IndexOf ( '?', lessIndex + 1 );
                        if ( questionIndex <= - 1 || Brackets.IsInside ( value, questionIndex, BracketKind.Round ) )
                        {
                            if ( ! Brackets.IsInside ( value, lessIndex, BracketKind.Round ) && Brackets.FindClosingAngle ( value, lessIndex ) == - 1 )
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            int greaterIndex = -1;
            // ">>" is stepped over like "<<". A '>' right after '=' or '-' belongs to => or -> and
            // is skipped. One that FindOpeningAngle pairs with an earlier '<' closes a generic
            // argument list. greaterIndex is above 0 here, so reading the character before it
            // stays in range.
            while ( ( greaterIndex = Parsing.IndexOfCode ( value, '>', greaterIndex + 1 ) ) > 0 )
            {
                if ( greaterIndex < value.Length - 1 )
                {
                    if ( value[greaterIndex + 1] == '>' )
                    {
                        greaterIndex ++;
                    }
                    else if ( value[greaterIndex - 1] != '=' && value[greaterIndex - 1] != '-' )
                    {
                        int questionIndex = value.IndexOf ( '?', greaterIndex + 1 );
                        if ( questionIndex <= - 1 || Brackets.IsInside ( value, questionIndex, BracketKind.Round ) )
                        {
                            if ( ! Brackets.IsInside ( value, greaterIndex, BracketKind.Round ) && Brackets.FindOpeningAngle ( value, greaterIndex ) == - 1 )
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        // A literal such as true or false.
        if ( Parsing.IsBooleanLiteral ( value ) )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Recognizes Boolean members by name; the text needs a dot. A call with a non-empty argument
    /// list matches when its callee ends in "." plus a booleanMethods name, e.g. s.Contains(x).
    /// Other text matches a booleanProperties name, e.g. button.Visible, unless Symbols reports the
    /// qualifier as a type name. A static member on a type is therefore not taken as Boolean.
    /// </summary>
    private static bool IsBooleanMemberAccess ( string expression )
    {
        if ( expression.Length == 0 )
        {
            return false;
        }
        if ( expression.IndexOf ( '.' ) == - 1 )
        {
            return false;
        }
        if ( expression[expression.Length - 1] == ')' )
        {
            int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
            if ( openIndex > - 1 && Brackets.Inner ( expression, openIndex, expression.Length - 1 ).Length > 0 )
            {
                string methodExpression = expression.Substring ( 0, openIndex ).TrimEnd ();
                foreach ( string method in booleanMethods )
                {
                    if ( StringUtil.EndsWithText ( methodExpression, "." + method ) )
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            foreach ( string property in booleanProperties )
            {
                if ( App.VBInput && Parsing.MatchesBefore ( expression, - 1, "." + property, false, false, false ) || ! App.VBInput && StringUtil.EndsWithText ( expression, "." + property ) )
                {
                    // The qualifier is everything before the last dot, e.g. form.panel.Enabled
                    // gives form.panel.
                    int dotIndex = expression.LastIndexOf ( '.' );
                    string qualifier = expression.Substring ( 0, dotIndex );
                    if ( ! Symbols.Current.IsTypeName ( qualifier ) )
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Same rules as IsCharExpression, applied to String: an array of strings or a generic type
    /// gives false.
    /// </summary>
    public static bool IsStringExpression ( string expression )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        if ( TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && GetBasicType ( typeName ) == BasicType.String && genericArguments.Length == 0 && arraySuffix.Length == 0 )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// String shapes alone: plain, interpolated and verbatim literals, with no operator or symbol
    /// lookup.
    /// </summary>
    private static bool IsStringValue ( string value )
    {
        if ( Parsing.IsStringLiteral ( value ) )
        {
            return true;
        }
        if ( InterpolatedStrings.IsInterpolatedString ( value ) )
        {
            return true;
        }
        if ( VerbatimStrings.IsVerbatimString ( value ) )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Recognizes String members by name; the text needs a dot. For calls it accepts a
    /// parameterless string method with empty parentheses, a Format call spelled for the current
    /// language, or a stringMethods name with arguments. For other text it accepts a
    /// stringProperties name on a non-type qualifier, or Environment.NewLine under the .NET flags.
    /// </summary>
    public static bool IsStringMemberAccess ( string expression )
    {
        if ( expression.Length == 0 )
        {
            return false;
        }
        if ( expression.IndexOf ( '.' ) == - 1 )
        {
            return false;
        }
        // System.Text and System.Drawing.Text end in .Text, a string property name, but are
        // namespaces, so they are excluded before the property test.
        if ( App.DotNetInput && StringUtil.StartsWithText ( expression, "System" ) )
        {
            if ( expression == "System.Text" || expression == "System.Drawing.Text" )
            {
                return false;
            }
        }
        if ( expression[expression.Length - 1] == ')' )
        {
            if ( StringUtil.EndsWithText ( expression, "()" ) )
            {
                foreach ( string method in parameterlessStringMethods )
                {
                    if ( StringUtil.EndsWithText ( expression, "." + method + "()" ) )
                    {
                        return true;
                    }
                }
            }
            // If the parameterless list did not match, the call is examined again. With empty
            // parentheses Inner returns an empty string, so the tests below apply only to calls
            // with arguments.
            int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
            if ( openIndex > - 1 && Brackets.Inner ( expression, openIndex, expression.Length - 1 ).Length > 0 )
            {
                string methodExpression = expression.Substring ( 0, openIndex ).TrimEnd ();
                // The Format spelling depends on the language: string.Format for C#, String.Format
                // for VB and String.format for Java. The callee must be exactly that text, not a
                // longer qualified form.
                if ( App.IsCSharpCode && methodExpression == "string.Format" )
                {
                    return true;
                }
                if ( App.IsVBCode && methodExpression == "String.Format" )
                {
                    return true;
                }
                if ( App.IsJavaCode && methodExpression == "String.format" )
                {
                    return true;
                }
                foreach ( string method in stringMethods )
                {
                    if ( StringUtil.EndsWithText ( methodExpression, "." + method ) )
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            // Same qualifier rule as IsBooleanMemberAccess: control.Name is String, but a Name
            // member accessed through a type name is not.
            foreach ( string property in stringProperties )
            {
                if ( App.VBInput && Parsing.MatchesBefore ( expression, - 1, "." + property, false, false, false ) || ! App.VBInput && StringUtil.EndsWithText ( expression, "." + property ) )
                {
                    int dotIndex = expression.LastIndexOf ( '.' );
                    string qualifier = expression.Substring ( 0, dotIndex );
                    if ( ! Symbols.Current.IsTypeName ( qualifier ) )
                    {
                        return true;
                    }
                }
            }
            // Environment.NewLine is matched by exact text, short or System-qualified.
            if ( App.DotNetInput || App.DotNetOutput )
            {
                if ( expression == "Environment.NewLine" || expression == "System.Environment.NewLine" )
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Unlike IsCharExpression, a nullable wrapper passes, because IsIntegerOrNullableInteger reads
    /// Nullable&lt;int&gt; through its first argument. An array suffix still fails.
    /// </summary>
    public static bool IsIntegerExpression ( string expression )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        if ( TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && IsIntegerOrNullableInteger ( typeName, genericArguments ) && arraySuffix.Length == 0 )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// firstType is set only while it is still None, so over several calls it keeps the first type
    /// found; GetValueType passes a fresh None and returns it. Unless skipOperators is set, any
    /// top-level shift makes the result Int whatever the operands, e.g. x &gt;&gt; 2. Otherwise
    /// NumericLiterals.IsNumericExpression decides and supplies the type.
    /// </summary>
    private static bool TryGetShiftOrNumericType ( string expression, bool skipOperators, ref BasicType firstType, out BasicType type )
    {
        type = BasicType.None;
        if ( expression.Length == 0 )
        {
            return false;
        }
        if ( ! skipOperators )
        {
            if ( expression.IndexOf ( '>' ) > - 1 )
            {
                int shiftIndex = -1;
                // A shift counts only outside round and square brackets, and only when its '>' is
                // not paired with an earlier '<', so the ">>" closing List<List<int>> is skipped.
                // Each miss restarts the search one character further on.
                while ( ( shiftIndex = Parsing.IndexOfCode ( expression, ">>", shiftIndex + 1, false, true ) ) > - 1 )
                {
                    if ( ! Brackets.IsInside ( expression, shiftIndex, BracketKind.Round ) && ! Brackets.IsInside ( expression, shiftIndex, BracketKind.Square ) && Brackets.FindOpeningAngle ( expression, shiftIndex ) == - 1 )
                    {
                        type = BasicType.Int;
                        if ( firstType == BasicType.None )
                        {
                            firstType = type;
                        }
                        return true;
                    }
                }
            }
            if ( expression.IndexOf ( '<' ) > - 1 )
            {
                int shiftIndex = -1;
                while ( ( shiftIndex = Parsing.IndexOfCode ( expression, "<<", shiftIndex + 1, false, true ) ) > - 1 )
                {
                    // "<<" mirrors the test above, rejecting a '<' that FindClosingAngle pairs
                    // with a later '>'.
                    if ( ! Brackets.IsInside ( expression, shiftIndex, BracketKind.Round ) && ! Brackets.IsInside ( expression, shiftIndex, BracketKind.Square ) && Brackets.FindClosingAngle ( expression, shiftIndex ) == - 1 )
                    {
                        type = BasicType.Int;
                        if ( firstType == BasicType.None )
                        {
                            firstType = type;
                        }
                        return true;
                    }
                }
            }
        }
        if ( NumericLiterals.IsNumericExpression ( expression, out type ) )
        {
            if ( firstType == BasicType.None )
            {
                firstType = type;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Folds one operand type into the running result of TryGetOperatorType. The rank runs
    /// UnsignedLong, Long, UnsignedInt, and a smaller type leaves a result at one of those
    /// unchanged. UnsignedInt after a seen SByte, Short or Int gives Long, since neither 32-bit
    /// type covers both ranges. Any other integer type sets Int, as integer promotion does. For
    /// example, Short then Byte gives Int, and Int then UnsignedInt gives Long.
    /// </summary>
    private static void WidenIntegerType ( BasicType type, ref BasicType result )
    {
        if ( result != BasicType.UnsignedLong )
        {
            if ( type == BasicType.UnsignedLong )
            {
                result = BasicType.UnsignedLong;
            }
            else if ( result != BasicType.Long )
            {
                if ( type == BasicType.Long )
                {
                    result = BasicType.Long;
                }
                else if ( result != BasicType.UnsignedInt )
                {
                    if ( type == BasicType.UnsignedInt )
                    {
                        if ( result == BasicType.SByte || result == BasicType.Short || result == BasicType.Int )
                        {
                            result = BasicType.Long;
                        }
                        else
                        {
                            result = BasicType.UnsignedInt;
                        }
                    }
                    else
                    {
                        result = BasicType.Int;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the widest type either argument has, checking UnsignedLong, Long, UnsignedInt, Int,
    /// UnsignedShort, Short, Byte and SByte in that order. Unlike WidenIntegerType it is symmetric
    /// and applies no promotion: Int with UnsignedInt gives UnsignedInt, and Byte with Byte stays
    /// Byte. TryGetInlineIfType uses it when both branches are integers.
    /// </summary>
    public static BasicType GetWiderIntegerType ( BasicType first, BasicType second )
    {
        if ( first == BasicType.UnsignedLong || second == BasicType.UnsignedLong )
        {
            return BasicType.UnsignedLong;
        }
        if ( first == BasicType.Long || second == BasicType.Long )
        {
            return BasicType.Long;
        }
        if ( first == BasicType.UnsignedInt || second == BasicType.UnsignedInt )
        {
            return BasicType.UnsignedInt;
        }
        if ( first == BasicType.Int || second == BasicType.Int )
        {
            return BasicType.Int;
        }
        if ( first == BasicType.UnsignedShort || second == BasicType.UnsignedShort )
        {
            return BasicType.UnsignedShort;
        }
        if ( first == BasicType.Short || second == BasicType.Short )
        {
            return BasicType.Short;
        }
        if ( first == BasicType.Byte || second == BasicType.Byte )
        {
            return BasicType.Byte;
        }
        if ( first == BasicType.SByte || second == BasicType.SByte )
        {
            return BasicType.SByte;
        }
        return BasicType.Short;
    }
    /// <summary>
    /// Types integer-valued calls and properties by name. Before any name test, the callee text
    /// (for calls) or the whole text must hold no '&lt;', '&gt;', '=', "&amp;&amp;" or "||", nor VB
    /// AndAlso or OrElse. A comparison or logical expression such as x &gt; list.Count is therefore
    /// not mistaken for the member's Int.
    /// </summary>
    private static bool TryGetIntegerMemberType ( string expression, out BasicType type )
    {
        type = BasicType.None;
        if ( expression.Length == 0 )
        {
            return false;
        }
        if ( expression[expression.Length - 1] == ')' )
        {
            // A ')' whose opening bracket cannot be found ends the test.
            int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
            if ( openIndex == - 1 )
            {
                return false;
            }
            string methodExpression = expression.Substring ( 0, openIndex );
            if ( methodExpression.IndexOf ( '<' ) == - 1 && methodExpression.IndexOf ( '>' ) == - 1 && methodExpression.IndexOf ( '=' ) == - 1 && Parsing.IndexOfCode ( methodExpression, "&&", 0, false, true ) == - 1 && Parsing.IndexOfCode ( methodExpression, "||", 0, false, true ) == - 1 && ( ! App.VBInput || ( Parsing.IndexOfWord ( methodExpression, "AndAlso", 0, true ) == - 1 && Parsing.IndexOfWord ( methodExpression, "OrElse", 0, true ) == - 1 ) ) )
            {
                // integerMethods is walked in insertion order, and the first entry whose Matches
                // succeeds supplies the type. For example, s.IndexOf(c) gives Int and
                // Convert.ToUInt64(x) gives UnsignedLong.
                foreach ( TypeInference.MethodReturnType method in integerMethods )
                {
                    if ( method.Matches ( methodExpression, out type ) )
                    {
                        return true;
                    }
                }
                // A property name written as a lower-case call also gives Int, e.g. s.length() or
                // v.count(). This is tried only after no method entry matched.
                if ( StringUtil.EndsWithText ( expression, "()" ) )
                {
                    foreach ( string property in integerProperties )
                    {
                        if ( StringUtil.EndsWithText ( expression, "." + property.ToLower () + "()" ) )
                        {
                            type = BasicType.Int;
                            return true;
                        }
                    }
                }
            }
        }
        else if ( expression.IndexOf ( '<' ) == - 1 && expression.IndexOf ( '>' ) == - 1 && expression.IndexOf ( '=' ) == - 1 && Parsing.IndexOfCode ( expression, "&&", 0, false, true ) == - 1 && Parsing.IndexOfCode ( expression, "||", 0, false, true ) == - 1 && ( ! App.VBInput || ( Parsing.IndexOfWord ( expression, "AndAlso", 0, true ) == - 1 && Parsing.IndexOfWord ( expression, "OrElse", 0, true ) == - 1 ) ) )
        {
            // For text that is not a call, a listed property gives Int, e.g. arr.Length, unless
            // the qualifier is a type name.
            foreach ( string property in integerProperties )
            {
                if ( StringUtil.EndsWithText ( expression, "." + property ) )
                {
                    // The qualifier is the text before the final "." and the property, e.g.
                    // items.Count gives items.
                    string qualifier = expression.Substring ( 0, expression.Length - ( "." + property ).Length );
                    if ( ! Symbols.Current.IsTypeName ( qualifier ) )
                    {
                        type = BasicType.Int;
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Adds two cases to TryGetIntegerMemberType. Any text ending in .Value, and under C++ input
    /// any text ending in -&gt;Value, counts as integer without looking at what it is applied to.
    /// </summary>
    public static bool IsIntegerMemberAccess ( string expression )
    {
        BasicType type;
        if ( TryGetIntegerMemberType ( expression, out type ) )
        {
            return true;
        }
        if ( StringUtil.EndsWithText ( expression, ".Value" ) )
        {
            return true;
        }
        if ( App.CPlusInput && StringUtil.EndsWithText ( expression, "->Value" ) )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Resolves through GetBasicType, so the answer depends on which language tables the App flags
    /// enable. For example, Integer is an integer type under VB or Java input but not under C#
    /// alone.
    /// </summary>
    public static bool IsIntegerType ( string typeName )
    {
        return IsIntegerType ( GetBasicType ( typeName ) );
    }
    /// <summary>
    /// Same test, also returning the basic type, or None when the name is not an integer type.
    /// </summary>
    public static bool IsIntegerType ( string typeName, out BasicType type )
    {
        BasicType basicType = GetBasicType ( typeName );
        if ( IsIntegerType ( basicType ) )
        {
            type = basicType;
            return true;
        }
        type = BasicType.None;
        return false;
    }
    /// <summary>
    /// The eight integer kinds, signed and unsigned; Char, IntPtr and UIntPtr are not counted.
    /// </summary>
    public static bool IsIntegerType ( BasicType type )
    {
        switch ( type )
        {
            case BasicType.Int:
            case BasicType.Long:
            case BasicType.Short:
            case BasicType.Byte:
            case BasicType.SByte:
            case BasicType.UnsignedInt:
            case BasicType.UnsignedLong:
            case BasicType.UnsignedShort:
            {
                return true;
            }
            default:
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Sizes below int: Short, UnsignedShort, Byte and SByte.
    /// </summary>
    public static bool IsSmallIntegerType ( BasicType type )
    {
        if ( type == BasicType.Short || type == BasicType.Byte || type == BasicType.SByte || type == BasicType.UnsignedShort )
        {
            return true;
        }
        return false;
    }
    public static bool IsSmallIntegerType ( string typeName )
    {
        return IsSmallIntegerType ( GetBasicType ( typeName ) );
    }
    /// <summary>
    /// Turns a basic type spelling into its System name, e.g. int under C# input gives
    /// System.Int32, and Date under VB input gives System.DateTime. Text already starting with
    /// "System." is returned as is, even if it names no basic type. Empty or unknown names give an
    /// empty string.
    /// </summary>
    public static string GetSystemTypeName ( string typeName )
    {
        if ( typeName.Length == 0 )
        {
            return "";
        }
        if ( StringUtil.StartsWithText ( typeName, "System." ) )
        {
            return typeName;
        }
        switch ( GetBasicType ( typeName ) )
        {
            case BasicType.String:
            {
                return "System.String";
            }
            case BasicType.Boolean:
            {
                return "System.Boolean";
            }
            case BasicType.Byte:
            {
                return "System.Byte";
            }
            case BasicType.Char:
            {
                return "System.Char";
            }
            case BasicType.Date:
            {
                return "System.DateTime";
            }
            case BasicType.Decimal:
            {
                return "System.Decimal";
            }
            case BasicType.Double:
            {
                return "System.Double";
            }
            case BasicType.Float:
            {
                return "System.Single";
            }
            case BasicType.Int:
            {
                return "System.Int32";
            }
            case BasicType.Long:
            {
                return "System.Int64";
            }
            case BasicType.Object:
            {
                return "System.Object";
            }
            case BasicType.SByte:
            {
                return "System.SByte";
            }
            case BasicType.Short:
            {
                return "System.Int16";
            }
            case BasicType.UnsignedInt:
            {
                return "System.UInt32";
            }
            case BasicType.UnsignedLong:
            {
                return "System.UInt64";
            }
            case BasicType.UnsignedShort:
            {
                return "System.UInt16";
            }
            case BasicType.IntPtr:
            {
                return "System.IntPtr";
            }
            case BasicType.UIntPtr:
            {
                return "System.UIntPtr";
            }
            default:
            {
                return "";
            }
        }
    }
    public static bool IsTypeCompatible ( string typeName, string otherTypeName )
    {
        return false;
    }
    public static bool IsTypeAssignable ( string typeName, string otherTypeName )
    {
        return false;
    }
    /// <summary>
    /// Under VB input the comparison ignores case, so intptr matches. Otherwise only the exact
    /// short and System-qualified spellings match.
    /// </summary>
    public static bool IsIntPtr ( string typeName )
    {
        if ( App.VBInput )
        {
            return Parsing.EqualsIgnoreCase ( typeName, "IntPtr" ) || Parsing.EqualsIgnoreCase ( typeName, "System.IntPtr" );
        }
        return typeName == "IntPtr" || typeName == "System.IntPtr";
    }
    public static bool IsIntPtr ( BasicType type )
    {
        return type == BasicType.IntPtr;
    }
    /// <summary>
    /// Same rules as IsIntPtr, applied to UIntPtr.
    /// </summary>
    public static bool IsUIntPtr ( string typeName )
    {
        if ( App.VBInput )
        {
            return Parsing.EqualsIgnoreCase ( typeName, "UIntPtr" ) || Parsing.EqualsIgnoreCase ( typeName, "System.UIntPtr" );
        }
        return typeName == "UIntPtr" || typeName == "System.UIntPtr";
    }
    public static bool IsUIntPtr ( BasicType type )
    {
        return type == BasicType.UIntPtr;
    }
    /// <summary>
    /// Goes through GetBasicType, so the answer depends on the enabled language tables.
    /// </summary>
    public static bool IsNumericType ( string typeName )
    {
        return IsNumericType ( GetBasicType ( typeName ) );
    }
    /// <summary>
    /// Numeric means an integer kind, Double, Float or Decimal; Char is not numeric here.
    /// </summary>
    public static bool IsNumericType ( BasicType type )
    {
        if ( IsIntegerType ( type ) || type == BasicType.Double || type == BasicType.Float || type == BasicType.Decimal )
        {
            return true;
        }
        return false;
    }
    public static bool IsUnsignedType ( string typeName )
    {
        return IsUnsignedType ( GetBasicType ( typeName ) );
    }
    /// <summary>
    /// Byte counts as unsigned while SByte does not; IsSignedIntegerType covers the signed side.
    /// </summary>
    public static bool IsUnsignedType ( BasicType type )
    {
        if ( type == BasicType.Byte || type == BasicType.UnsignedInt || type == BasicType.UnsignedLong || type == BasicType.UnsignedShort )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Signed integers only: SByte, Short, Int and Long.
    /// </summary>
    public static bool IsSignedIntegerType ( BasicType type )
    {
        if ( type == BasicType.Int || type == BasicType.Long || type == BasicType.Short || type == BasicType.SByte )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True when any enabled language table maps the name, including String and Object.
    /// </summary>
    public static bool IsBasicType ( string typeName )
    {
        return GetBasicType ( typeName ) != BasicType.None;
    }
    public static bool IsPrimitiveType ( string typeName )
    {
        return IsPrimitiveType ( GetBasicType ( typeName ) );
    }
    /// <summary>
    /// Takes a System-qualified name such as System.Int32 and ignores the language tables.
    /// </summary>
    public static bool IsPrimitiveSystemType ( string systemTypeName )
    {
        return IsPrimitiveType ( GetBasicTypeFromSystemName ( systemTypeName ) );
    }
    /// <summary>
    /// Primitive here means the integer kinds plus Double, Float, Decimal, Char, Boolean, IntPtr,
    /// UIntPtr and Date; String and Object are not primitive.
    /// </summary>
    public static bool IsPrimitiveType ( BasicType type )
    {
        if ( IsIntegerType ( type ) )
        {
            return true;
        }
        switch ( type )
        {
            case BasicType.Double:
            case BasicType.Float:
            case BasicType.Decimal:
            case BasicType.Char:
            case BasicType.Boolean:
            case BasicType.IntPtr:
            case BasicType.UIntPtr:
            case BasicType.Date:
            {
                return true;
            }
            default:
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Tries the enabled tables in a fixed order: Python output, C++ input, Java input, Java
    /// output, C# input, C# output, VB input, VB output. The first hit wins, and within each
    /// language the input table is read before the output table. Keys are case-sensitive, and an
    /// empty name gives None. For example, with Java input and C# output, Integer resolves to Int
    /// through javaTypes.
    /// </summary>
    public static BasicType GetBasicType ( string typeName )
    {
        if ( typeName.Length == 0 )
        {
            return BasicType.None;
        }
        BasicType type;
        if ( App.PythonOutput && pythonTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        if ( App.CPlusInput && cplusTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        if ( App.JavaInput && javaTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        if ( App.JavaOutput && javaOutputTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        if ( App.CSharpInput && csharpTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        if ( App.CSharpOutput && csharpOutputTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        if ( App.VBInput && vbTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        if ( App.VBOutput && vbOutputTypes.TryGetValue ( typeName, out type ) )
        {
            return type;
        }
        return BasicType.None;
    }
    /// <summary>
    /// Independent of the App flags. Only exact System-qualified names match, so Int32 alone gives
    /// None.
    /// </summary>
    public static BasicType GetBasicTypeFromSystemName ( string systemTypeName )
    {
        if ( systemTypeName.Length == 0 )
        {
            return BasicType.None;
        }
        switch ( systemTypeName )
        {
            case "System.Int32":
            {
                return BasicType.Int;
            }
            case "System.Int64":
            {
                return BasicType.Long;
            }
            case "System.Int16":
            {
                return BasicType.Short;
            }
            case "System.Byte":
            {
                return BasicType.Byte;
            }
            case "System.SByte":
            {
                return BasicType.SByte;
            }
            case "System.Double":
            {
                return BasicType.Double;
            }
            case "System.Single":
            {
                return BasicType.Float;
            }
            case "System.Decimal":
            {
                return BasicType.Decimal;
            }
            case "System.Char":
            {
                return BasicType.Char;
            }
            case "System.String":
            {
                return BasicType.String;
            }
            case "System.Boolean":
            {
                return BasicType.Boolean;
            }
            case "System.DateTime":
            {
                return BasicType.Date;
            }
            case "System.Object":
            {
                return BasicType.Object;
            }
            case "System.UInt32":
            {
                return BasicType.UnsignedInt;
            }
            case "System.UInt64":
            {
                return BasicType.UnsignedLong;
            }
            case "System.UInt16":
            {
                return BasicType.UnsignedShort;
            }
            case "System.IntPtr":
            {
                return BasicType.IntPtr;
            }
            case "System.UIntPtr":
            {
                return BasicType.UIntPtr;
            }
            default:
            {
                return BasicType.None;
            }
        }
    }
    /// <summary>
    /// Only the first enabled branch answers, in the order Java output, Python expressions, C++
    /// input, C# output, VB output. Its default returns false without trying later branches, so
    /// with Java output on, Int32 gives false even when C# output is also on. No branch lists
    /// Decimal, Date, String or Object spellings.
    /// </summary>
    public static bool IsValueTypeKeyword ( string typeName )
    {
        if ( App.JavaOutput )
        {
            switch ( typeName )
            {
                case "int":
                case "uint":
                {
                    return true;
                }
                case "long":
                case "ulong":
                {
                    return true;
                }
                case "short":
                case "ushort":
                {
                    return true;
                }
                case "byte":
                case "sbyte":
                {
                    return true;
                }
                case "double":
                {
                    return true;
                }
                case "float":
                {
                    return true;
                }
                case "char":
                {
                    return true;
                }
                case "boolean":
                {
                    return true;
                }
                default:
                {
                    return false;
                }
            }
        }
        if ( App.PythonExpressions )
        {
            switch ( typeName )
            {
                case "int":
                case "uint":
                {
                    return true;
                }
                case "long":
                case "ulong":
                {
                    return true;
                }
                case "short":
                case "ushort":
                {
                    return true;
                }
                case "byte":
                case "sbyte":
                {
                    return true;
                }
                case "double":
                {
                    return true;
                }
                case "float":
                {
                    return true;
                }
                case "char":
                {
                    return true;
                }
                case "bool":
                {
                    return true;
                }
                default:
                {
                    return false;
                }
            }
        }
        if ( App.CPlusInput )
        {
            switch ( typeName )
            {
                case "int":
                case "TangibleCoreTempInt":
                {
                    return true;
                }
                case "long":
                case "TangibleCoreTempLong":
                {
                    return true;
                }
                case "short":
                case "TangibleCoreTempShort":
                {
                    return true;
                }
                case "byte":
                case "TangibleCoreTempUnsignedChar":
                {
                    return true;
                }
                case "sbyte":
                case "TangibleCoreTempSignedChar":
                {
                    return true;
                }
                case "double":
                {
                    return true;
                }
                case "float":
                {
                    return true;
                }
                case "char":
                case "wchar_t":
                {
                    return true;
                }
                case "bool":
                {
                    return true;
                }
                case "uint":
                case "TangibleCoreTempUnsignedInt":
                {
                    return true;
                }
                case "ulong":
                case "TangibleCoreTempUnsignedLong":
                {
                    return true;
                }
                case "ushort":
                case "TangibleCoreTempUnsignedShort":
                {
                    return true;
                }
                default:
                {
                    return false;
                }
            }
        }
        if ( App.CSharpOutput )
        {
            switch ( typeName )
            {
                case "int":
                case "Int32":
                case "System.Int32":
                {
                    return true;
                }
                case "long":
                case "Int64":
                case "System.Int64":
                {
                    return true;
                }
                case "short":
                case "Int16":
                case "System.Int16":
                {
                    return true;
                }
                case "byte":
                case "Byte":
                case "System.Byte":
                {
                    return true;
                }
                case "sbyte":
                case "SByte":
                case "System.SByte":
                {
                    return true;
                }
                case "double":
                case "Double":
                case "System.Double":
                {
                    return true;
                }
                case "float":
                case "Single":
                case "System.Single":
                {
                    return true;
                }
                case "char":
                case "Char":
                case "System.Char":
                {
                    return true;
                }
                case "bool":
                case "Boolean":
                case "System.Boolean":
                {
                    return true;
                }
                case "uint":
                case "UInt32":
                case "System.UInt32":
                {
                    return true;
                }
                case "ulong":
                case "UInt64":
                case "System.UInt64":
                {
                    return true;
                }
                case "ushort":
                case "UInt16":
                case "System.UInt16":
                {
                    return true;
                }
                default:
                {
                    return false;
                }
            }
        }
        if ( App.VBOutput )
        {
            switch ( typeName )
            {
                case "Integer":
                case "Int32":
                case "System.Int32":
                {
                    return true;
                }
                case "Long":
                case "Int64":
                case "System.Int64":
                {
                    return true;
                }
                case "Short":
                case "Int16":
                case "System.Int16":
                {
                    return true;
                }
                case "Byte":
                case "System.Byte":
                {
                    return true;
                }
                case "SByte":
                case "System.SByte":
                {
                    return true;
                }
                case "Double":
                case "System.Double":
                {
                    return true;
                }
                case "Single":
                case "System.Single":
                {
                    return true;
                }
                case "Char":
                case "System.Char":
                {
                    return true;
                }
                case "Boolean":
                case "System.Boolean":
                {
                    return true;
                }
                case "UInteger":
                case "UInt32":
                case "System.UInt32":
                {
                    return true;
                }
                case "ULong":
                case "UInt64":
                case "System.UInt64":
                {
                    return true;
                }
                case "UShort":
                case "UInt16":
                case "System.UInt16":
                {
                    return true;
                }
                default:
                {
                    return false;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// The spelling of a basic type in the target language.
    /// </summary>
    public static string GetTargetTypeName ( BasicType type )
    {
        return GetTypeName ( type, App.TargetLanguage );
    }
    /// <summary>
    /// The spelling of a basic type in the source language; the cast and query helpers spell their
    /// results through it.
    /// </summary>
    public static string GetSourceTypeName ( BasicType type )
    {
        return GetTypeName ( type, App.SourceLanguage );
    }
    /// <summary>
    /// Spells a basic type for one language. A language not named in a case gets that case's last
    /// return, usually the C# keyword. For example, Long is long long for C++, Long for VB and long
    /// otherwise. Types outside the switch, such as None, give an empty string.
    /// </summary>
    private static string GetTypeName ( BasicType type, CodeLanguage language )
    {
        switch ( type )
        {
            // Int is Integer in VB and int everywhere else, C++ and Java included.
            case BasicType.Int:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Integer";
                }
                return "int";
            }
            case BasicType.Long:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Long";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "long long";
                }
                return "long";
            }
            case BasicType.Short:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Short";
                }
                return "short";
            }
            // Byte is Byte in VB, unsigned char in C++, and byte elsewhere, Java included.
            case BasicType.Byte:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Byte";
                }
                if ( language == CodeLanguage.JavaCode )
                {
                    return "byte";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "unsigned char";
                }
                return "byte";
            }
            // SByte is SByte in VB, signed char in C++, and sbyte elsewhere. The sbyte written for
            // Java is a key of javaOutputTypes, so it reads back as SByte.
            case BasicType.SByte:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "SByte";
                }
                if ( language == CodeLanguage.JavaCode )
                {
                    return "sbyte";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "signed char";
                }
                return "sbyte";
            }
            case BasicType.Double:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Double";
                }
                return "double";
            }
            // Float is Single in VB and float elsewhere.
            case BasicType.Float:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Single";
                }
                return "float";
            }
            case BasicType.Decimal:
            {
                // VB and C++ share the Decimal spelling, while Java uses the qualified BigDecimal
                // class.
                if ( language == CodeLanguage.VBCode || language == CodeLanguage.CPlusCode )
                {
                    return "Decimal";
                }
                if ( language == CodeLanguage.JavaCode )
                {
                    return "java.math.BigDecimal";
                }
                return "decimal";
            }
            // Char is Char in VB, wchar_t in C++ and char elsewhere.
            case BasicType.Char:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Char";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "wchar_t";
                }
                return "char";
            }
            case BasicType.String:
            {
                // String is string in C#, std::wstring in C++, and String for VB and Java.
                if ( language == CodeLanguage.CSharpCode )
                {
                    return "string";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "std::wstring";
                }
                if ( language == CodeLanguage.PythonCode )
                {
                    // Python gets str only while Python output is on, otherwise String, which
                    // pythonTypes also maps to String.
                    if ( App.PythonOutput )
                    {
                        return "str";
                    }
                    return "String";
                }
                return "String";
            }
            case BasicType.Boolean:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "Boolean";
                }
                if ( language == CodeLanguage.JavaCode )
                {
                    return "boolean";
                }
                return "bool";
            }
            case BasicType.Date:
            {
                // Date is java.time.LocalDateTime for Java, System.DateTime for C# and VB, and
                // DateTime otherwise.
                if ( language == CodeLanguage.JavaCode )
                {
                    return "java.time.LocalDateTime";
                }
                if ( language == CodeLanguage.CSharpCode )
                {
                    return "System.DateTime";
                }
                if ( language == CodeLanguage.VBCode )
                {
                    return "System.DateTime";
                }
                return "DateTime";
            }
            case BasicType.Object:
            {
                // C# and Python spell Object in lower case; the other languages use Object.
                if ( language == CodeLanguage.CSharpCode )
                {
                    return "object";
                }
                if ( language == CodeLanguage.PythonCode )
                {
                    return "object";
                }
                return "Object";
            }
            // UnsignedInt is UInteger in VB, unsigned int in C++, and uint elsewhere, Java
            // included.
            case BasicType.UnsignedInt:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "UInteger";
                }
                if ( language == CodeLanguage.JavaCode )
                {
                    return "uint";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "unsigned int";
                }
                return "uint";
            }
            // UnsignedLong follows the same pattern: ULong, unsigned long long, or ulong.
            case BasicType.UnsignedLong:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "ULong";
                }
                if ( language == CodeLanguage.JavaCode )
                {
                    return "ulong";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "unsigned long long";
                }
                return "ulong";
            }
            case BasicType.UnsignedShort:
            {
                if ( language == CodeLanguage.VBCode )
                {
                    return "UShort";
                }
                if ( language == CodeLanguage.JavaCode )
                {
                    return "ushort";
                }
                if ( language == CodeLanguage.CPlusCode )
                {
                    return "unsigned short";
                }
                return "ushort";
            }
            // IntPtr and UIntPtr are always System-qualified, whatever the language.
            case BasicType.IntPtr:
            {
                return "System.IntPtr";
            }
            case BasicType.UIntPtr:
            {
                return "System.UIntPtr";
            }
            default:
            {
                return "";
            }
        }
    }
    /// <summary>
    /// Infers a numeric literal's type from its digits when the literal carries no type of its own.
    /// In order: floating-point syntax or any dot gives Double. A parsed double above the parsed
    /// unsigned long gives Double. A positive unsigned long whose ParseLong result is 0 gives
    /// UnsignedLong. ParseLong above ParseInt gives Long. Anything else, e.g. 42, gives Int.
    /// </summary>
    private static BasicType GetNumericLiteralType ( string literal )
    {
        if ( NumericLiterals.IsFloatingPointLiteral ( literal ) )
        {
            return BasicType.Double;
        }
        if ( literal.IndexOf ( '.' ) > - 1 )
        {
            return BasicType.Double;
        }
        if ( NumericLiterals.ParseDouble ( literal ) > NumericLiterals.ParseUnsignedLong ( literal ) )
        {
            return BasicType.Double;
        }
        if ( NumericLiterals.ParseUnsignedLong ( literal ) > 0ul && NumericLiterals.ParseLong ( literal ) == 0L )
        {
            return BasicType.UnsignedLong;
        }
        if ( NumericLiterals.ParseLong ( literal ) > NumericLiterals.ParseInt ( literal ) )
        {
            return BasicType.Long;
        }
        return BasicType.Int;
    }
    /// <summary>
    /// Returns only the type name, dropping generic arguments and array suffix, so an int[]
    /// expression gives int. Failure gives an empty string, and deepSearch is passed through to
    /// TryGetExpressionType.
    /// </summary>
    public static string GetExpressionTypeName ( string expression, bool deepSearch = false )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        if ( TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, deepSearch, false ) )
        {
            return typeName;
        }
        return "";
    }
    /// <summary>
    /// Uses the default lookup arguments. An array gives None, and a scalar is mapped through
    /// GetBasicType, so Nullable&lt;int&gt; also gives None because its type name is Nullable.
    /// </summary>
    public static BasicType GetExpressionBasicType ( string expression )
    {
        if ( expression.Length == 0 )
        {
            return BasicType.None;
        }
        string typeName;
        string genericArguments;
        string arraySuffix;
        if ( TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix ) && arraySuffix.Length == 0 )
        {
            return GetBasicType ( typeName );
        }
        return BasicType.None;
    }
    /// <summary>
    /// Unlike GetExpressionBasicType, the array suffix is ignored here, so an int[] expression
    /// gives Int.
    /// </summary>
    public static BasicType GetExpressionType ( string expression )
    {
        return GetBasicType ( GetExpressionTypeName ( expression, false ) );
    }
    /// <summary>
    /// Member-name heuristics, tried in the order Boolean, String, integer; the first that matches
    /// decides.
    /// </summary>
    private static BasicType GetMemberAccessType ( string expression )
    {
        if ( expression.Length == 0 )
        {
            return BasicType.None;
        }
        if ( IsBooleanMemberAccess ( expression ) )
        {
            return BasicType.Boolean;
        }
        if ( IsStringMemberAccess ( expression ) )
        {
            return BasicType.String;
        }
        BasicType type;
        if ( TryGetIntegerMemberType ( expression, out type ) )
        {
            return type;
        }
        return BasicType.None;
    }
    /// <summary>
    /// Classifies text by shape alone, in this order: Boolean, String, Char, shift or numeric
    /// expression, numeric literal, IntPtr or UIntPtr Zero, then Math calls typed by their first
    /// argument. The first test that accepts the text decides. skipOperators turns off the operator
    /// tests in the Boolean and shift checks.
    /// </summary>
    private static BasicType GetValueType ( string value, bool skipOperators )
    {
        if ( IsBooleanValue ( value, skipOperators ) )
        {
            return BasicType.Boolean;
        }
        if ( IsStringValue ( value ) )
        {
            return BasicType.String;
        }
        if ( IsCharValue ( value ) )
        {
            return BasicType.Char;
        }
        BasicType firstType = BasicType.None;
        BasicType numericType;
        // firstType starts as None, so the value returned is the type this call found.
        if ( TryGetShiftOrNumericType ( value, skipOperators, ref firstType, out numericType ) )
        {
            return firstType;
        }
        BasicType literalType;
        if ( NumericLiterals.IsNumericLiteral ( value, out literalType ) )
        {
            // The literal carries no suffix type, so its digits decide through
            // GetNumericLiteralType.
            if ( literalType == BasicType.None )
            {
                return GetNumericLiteralType ( value );
            }
            return literalType;
        }
        // IntPtr.Zero and UIntPtr.Zero, short or System-qualified, are typed here except under
        // Java input, Java-to-Python or Python output.
        if ( ! App.JavaInput && ! App.JavaToPython && ! App.PythonOutput && value.IndexOf ( '.' ) > 0 && StringUtil.EndsWithText ( value, ".Zero" ) )
        {
            if ( value == "IntPtr.Zero" || value == "System.IntPtr.Zero" )
            {
                return BasicType.IntPtr;
            }
            if ( value == "UIntPtr.Zero" || value == "System.UIntPtr.Zero" )
            {
                return BasicType.UIntPtr;
            }
        }
        if ( App.DotNetInput || App.DotNetOutput )
        {
            if ( value.IndexOf ( '(' ) > - 1 && value.IndexOf ( '.' ) > - 1 )
            {
                // A .NET Math call spanning the whole text takes the type of its first argument
                // through a recursive GetExpressionType, so Math.Abs(x - 1) is typed like x - 1. A
                // call without arguments gets no type here.
                if ( StringUtil.StartsWithText ( value, "Math." ) || StringUtil.StartsWithText ( value, "System.Math." ) )
                {
                    foreach ( string method in dotNetMathMethods )
                    {
                        if ( StringUtil.StartsWithText ( value, "Math." + method + "(" ) || StringUtil.StartsWithText ( value, "System.Math." + method + "(" ) )
                        {
                            int openIndex = value.IndexOf ( '(' );
                            int closeIndex = Brackets.FindClosing ( value, openIndex );
                            if ( closeIndex > - 1 && closeIndex == value.Length - 1 )
                            {
                                string arguments = Brackets.Inner ( value, openIndex, closeIndex );
                                if ( arguments.Length > 0 )
                                {
                                    return GetExpressionType ( Parsing.SplitCode ( arguments, ',', false )[0] );
                                }
                            }
                        }
                    }
                }
            }
        }
        // The lower-case Java Math names follow the same first-argument rule, and this test is not
        // limited to Java mode.
        if ( value.IndexOf ( '(' ) > - 1 && value.IndexOf ( '.' ) > - 1 && StringUtil.StartsWithText ( value, "Math." ) )
        {
            foreach ( string method in javaMathMethods )
            {
                if ( StringUtil.StartsWithText ( value, "Math." + method + "(" ) )
                {
                    int openIndex = value.IndexOf ( '(' );
                    int closeIndex = Brackets.FindClosing ( value, openIndex );
                    if ( closeIndex > - 1 && closeIndex == value.Length - 1 )
                    {
                        string arguments = Brackets.Inner ( value, openIndex, closeIndex );
                        if ( arguments.Length > 0 )
                        {
                            return GetExpressionType ( Parsing.SplitCode ( arguments, ',', false )[0] );
                        }
                    }
                }
            }
        }
        return BasicType.None;
    }
    /// <summary>
    /// Empties both expression caches so later lookups recompute. The member caches are cleared
    /// only under .NET input.
    /// </summary>
    public static void ClearCaches ()
    {
        expressionTypeCache.Clear ();
        targetExpressionTypeCache.Clear ();
        if ( App.DotNetInput )
        {
            memberTypeCache.Clear ();
            targetMemberTypeCache.Clear ();
        }
    }
    // a local declared again (in the next method, say) takes its own type: the expressions found with the earlier one go
    public static void ForgetExpressionsOf ( string name )
    {
        // Every key in the source and target caches in which LineText.IndexOfWord finds the name
        // is removed, e.g. forgetting count drops a cached count + 1.
        foreach ( System.Collections.Generic.Dictionary<string, InferredType> cache in new[] { expressionTypeCache, targetExpressionTypeCache } )
        {
            // The keys are copied to a list first, so the loop walks a snapshot while entries are
            // removed from the dictionary.
            foreach ( string key in System.Linq.Enumerable.ToList ( cache.Keys ) )
            {
                if ( LineText.IndexOfWord ( key, name, 0, true ) > - 1 )
                {
                    cache.Remove ( key );
                }
            }
        }
    }
    /// <summary>
    /// Central lookup behind the Is*, Get* and nullable helpers. After trimming and checking the
    /// caches, it strips wrapping parentheses and prefix or postfix operators. It then tries, in
    /// order: casts, new expressions, array initializers, inline If, type objects, ternaries,
    /// binary operators, literal shapes, conversion methods, the symbol table, the unary fallback
    /// and member names. The first success wins. useTargetLanguage picks the cache, the symbol
    /// lookup and the output spelling. Sub-expressions are typed recursively, and the lookup stops
    /// early when App.CancelRequested is set.
    /// </summary>
    public static bool TryGetExpressionType ( string expression, out string typeName, out string genericArguments, out string arraySuffix, bool deepSearch = false, bool useTargetLanguage = false )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        expression = expression.Trim ();
        if ( expression.Length == 0 )
        {
            return false;
        }
        // The cache key is the trimmed original text, taken before parentheses and operators are
        // removed, so x and (x) are cached separately.
        string key = expression;
        CodeLanguage language;
        if ( useTargetLanguage )
        {
            language = App.TargetLanguage;
        }
        else
        {
            language = App.SourceLanguage;
        }
        bool basicTypeCached;
        BasicType cachedBasicType;
        // A cached basic type is spelled for the requested language on each hit, which lets source
        // and target lookups share one entry. A cached None only notes that GetValueType failed
        // earlier; the lookup goes on and skips that step.
        if ( basicTypeCache.TryGetValue ( key, out cachedBasicType ) )
        {
            if ( cachedBasicType != BasicType.None )
            {
                typeName = GetTypeName ( cachedBasicType, language );
                return true;
            }
            basicTypeCached = true;
        }
        else
        {
            basicTypeCached = false;
        }
        System.Collections.Generic.Dictionary<string, InferredType> cache;
        if ( useTargetLanguage )
        {
            cache = targetExpressionTypeCache;
        }
        else
        {
            cache = expressionTypeCache;
        }
        InferredType cached;
        // A null entry is a remembered failure and ends the lookup without recomputing anything.
        if ( cache.TryGetValue ( key, out cached ) )
        {
            if ( cached == null )
            {
                return false;
            }
            typeName = cached.TypeName;
            genericArguments = cached.GenericArguments;
            arraySuffix = cached.ArraySuffix;
            return true;
        }
        RemoveEnclosingParentheses ( ref expression );
        if ( expression.Length == 0 )
        {
            return false;
        }
        // The null keyword has no type of its own, and the failure is cached.
        if ( expression == App.NullKeyword )
        {
            cache.Add ( key, null );
            return false;
        }
        bool hasUnaryOperator = false;
        // A call whose callee is only "!" or "~", e.g. !(a && b) or ~(mask), is typed from the
        // operator as Boolean or Int. openIndex must be above 0, so something precedes the
        // bracket. These results are not cached.
        if ( StringUtil.EndsWithChar ( expression, ')' ) )
        {
            int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
            if ( openIndex > 0 )
            {
                string prefix = expression.Substring ( 0, openIndex ).TrimEnd ();
                if ( prefix == "!" )
                {
                    typeName = GetTypeName ( BasicType.Boolean, language );
                    return true;
                }
                if ( prefix == "~" )
                {
                    typeName = GetTypeName ( BasicType.Int, language );
                    return true;
                }
            }
        }
        // A prefix ++ or -- is dropped without marking an operator, so ++i is typed as i. A single
        // + or - sets hasUnaryOperator, and the parentheses behind it are removed, so -(x) is
        // typed as x. If nothing else types the operand, the Int fallback near the end may apply.
        if ( expression[0] == '+' )
        {
            if ( StringUtil.StartsWithText ( expression, "++" ) )
            {
                expression = expression.Substring ( 2 ).TrimStart ();
            }
            else
            {
                expression = expression.Substring ( 1 ).TrimStart ();
                if ( expression.Length == 0 )
                {
                    return false;
                }
                hasUnaryOperator = true;
                RemoveEnclosingParentheses ( ref expression );
            }
        }
        else if ( expression[0] == '-' )
        {
            if ( StringUtil.StartsWithText ( expression, "--" ) )
            {
                expression = expression.Substring ( 2 ).TrimStart ();
            }
            else
            {
                expression = expression.Substring ( 1 ).TrimStart ();
                if ( expression.Length == 0 )
                {
                    return false;
                }
                hasUnaryOperator = true;
                RemoveEnclosingParentheses ( ref expression );
            }
        }
        else if ( expression[0] == '~' )
        {
            // '~' is handled like a unary sign: the operand is typed on its own, and
            // hasUnaryOperator allows the Int fallback.
            expression = expression.Substring ( 1 ).TrimStart ();
            if ( expression.Length == 0 )
            {
                return false;
            }
            hasUnaryOperator = true;
            RemoveEnclosingParentheses ( ref expression );
        }
        else if ( Parsing.MatchesAt ( expression, 0, "Not", false, false, true ) )
        {
            // VB Not is removed without marking an operator, so Not flag is typed as flag.
            expression = expression.Substring ( "Not".Length ).TrimStart ();
            RemoveEnclosingParentheses ( ref expression );
            if ( expression.Length == 0 )
            {
                return false;
            }
        }
        bool hasIncrement = false;
        // TrimEnd removes every trailing '+' or '-', so i++ becomes i. Outside VB, hasIncrement
        // enables the Int fallback when nothing else types the operand.
        if ( StringUtil.EndsWithText ( expression, "++" ) )
        {
            expression = expression.TrimEnd ( new char[] { '+' } );
            if ( expression.Length == 0 )
            {
                return false;
            }
            hasIncrement = true;
        }
        else if ( StringUtil.EndsWithText ( expression, "--" ) )
        {
            expression = expression.TrimEnd ( new char[] { '-' } );
            if ( expression.Length == 0 )
            {
                return false;
            }
            hasIncrement = true;
        }
        // Casts are tried first, since a cast fixes the type whatever the operand, e.g. (long)x or
        // CInt(s).
        if ( TryGetCastType ( expression, out typeName, out genericArguments, out arraySuffix ) )
        {
            cache.Add ( key, new InferredType ( typeName, genericArguments, arraySuffix ) );
            return true;
        }
        // Object creation, except anonymous objects written new { ... }. The VB New spelling is
        // tested only under VB output.
        if ( StringUtil.StartsWithText ( expression, "new " ) && ! StringUtil.StartsWithText ( expression, "new {" ) || App.VBOutput && StringUtil.StartsWithText ( expression, "New " ) && ! StringUtil.StartsWithText ( expression, "New {" ) )
        {
            if ( TryGetNewObjectType ( expression, out typeName, out genericArguments, out arraySuffix ) )
            {
                cache.Add ( key, new InferredType ( typeName, genericArguments, arraySuffix ) );
                return true;
            }
        }
        // Array initializers such as { 1, 2 } take their element type from the first element.
        if ( TryGetArrayInitializerType ( expression, language, out typeName, out genericArguments, out arraySuffix ) )
        {
            cache.Add ( key, new InferredType ( typeName, genericArguments, arraySuffix ) );
            return true;
        }
        // Inline If and IIf calls need a '(', which is tested first as a quick filter.
        if ( expression.IndexOf ( '(' ) > - 1 && TryGetInlineIfType ( expression, language, out typeName, out genericArguments, out arraySuffix ) )
        {
            cache.Add ( key, new InferredType ( typeName, genericArguments, arraySuffix ) );
            return true;
        }
        // Type objects: GetType, typeof and Java .class all yield the language's type-object
        // class, with empty generic arguments and suffix.
        if ( TryGetTypeObjectType ( expression, out typeName ) )
        {
            cache.Add ( key, new InferredType ( typeName, "", "" ) );
            return true;
        }
        // The whole text is one call when the text before its final argument list, ignoring
        // leading '!' and spaces, equals the operand Expressions.OperandBefore finds there. a.b(c)
        // is a call; x + f(y) is not, when that operand is only f. A call skips the ternary and
        // operator steps, whose symbols may sit inside its arguments.
        bool isMethodCall = false;
        if ( StringUtil.EndsWithChar ( expression, ')' ) )
        {
            int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
            if ( openIndex > 0 )
            {
                string methodExpression = expression.Substring ( 0, openIndex ).TrimEnd ();
                if ( methodExpression.Length > 0 && methodExpression.TrimStart ( new char[] { '!', ' ' } ) == Expressions.OperandBefore ( expression, openIndex, OperandOptions.None ) )
                {
                    isMethodCall = true;
                }
            }
        }
        // A ternary. On success the result is cached. When both branches fail, abandon is set, and
        // the failure is cached at once, skipping every later step.
        if ( ! isMethodCall && expression.IndexOf ( '?' ) > - 1 )
        {
            bool abandon;
            if ( TryGetConditionalType ( expression, out typeName, out genericArguments, out arraySuffix, out abandon ) )
            {
                cache.Add ( key, new InferredType ( typeName, genericArguments, arraySuffix ) );
                return true;
            }
            if ( abandon )
            {
                cache.Add ( key, null );
                return false;
            }
        }
        // True when IndexOfCode finds no '='. TryGetOperatorType clears it once it splits at a
        // binary operator, which turns off the unary Int fallback below.
        bool noAssignment = Parsing.IndexOfCode ( expression, '=', 0 ) == - 1;
        // Operator results are cached by type name alone.
        if ( ! isMethodCall && TryGetOperatorType ( expression, language, ref noAssignment, out typeName, out genericArguments, out arraySuffix, deepSearch ) )
        {
            cache.Add ( key, new InferredType ( typeName, "", "" ) );
            return true;
        }
        // Shape-based typing runs once per key. A found type goes into basicTypeCache rather than
        // the expression cache, and so does a miss, recorded as None.
        if ( ! basicTypeCached )
        {
            BasicType valueType = GetValueType ( expression, false );
            if ( valueType != BasicType.None )
            {
                typeName = GetTypeName ( valueType, language );
                if ( ! basicTypeCache.ContainsKey ( key ) )
                {
                    basicTypeCache.Add ( key, valueType );
                }
                return true;
            }
            if ( ! basicTypeCache.ContainsKey ( key ) )
            {
                basicTypeCache.Add ( key, BasicType.None );
            }
        }
        // Conversion methods such as ToList or ToArray are tried only on dotted text.
        if ( expression.IndexOf ( '.' ) > - 1 && TryGetConversionMethodType ( expression, language, out typeName, out genericArguments, out arraySuffix ) )
        {
            cache.Add ( key, new InferredType ( typeName, genericArguments, arraySuffix ) );
            return true;
        }
        // A bare reserved word cannot be typed, and returning here leaves no cache entry.
        if ( expression.IndexOf ( '(' ) == - 1 && expression.IndexOf ( '[' ) == - 1 && TypeNames.IsReservedWord ( expression ) )
        {
            return false;
        }
        // The symbol table is asked next, through the target or the source lookup to match
        // useTargetLanguage.
        if ( useTargetLanguage && Symbols.Current.TryGetTargetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix ) || ! useTargetLanguage && Symbols.Current.TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix ) )
        {
            cache.Add ( key, new InferredType ( typeName, genericArguments, arraySuffix ) );
            return true;
        }
        // Fallback for an operand nothing else could type, when there is no assignment. A unary
        // sign or ~ gives Int, and so does ++ or -- outside VB, since ++ and -- are not VB
        // operators.
        if ( noAssignment )
        {
            if ( App.VBInput && hasUnaryOperator || ! App.VBInput && ( hasUnaryOperator || hasIncrement ) )
            {
                typeName = GetTypeName ( BasicType.Int, language );
                cache.Add ( key, new InferredType ( typeName, "", "" ) );
                return true;
            }
        }
        // Last resort: member-name heuristics such as s.Length or x.Text; these results are not
        // cached.
        BasicType memberType = GetMemberAccessType ( expression );
        if ( memberType != BasicType.None )
        {
            typeName = GetTypeName ( memberType, language );
            return true;
        }
        // Every step failed, and the failure is cached as null.
        cache.Add ( key, null );
        return false;
    }
    /// <summary>
    /// Types conversion calls by name only. Under Java input, toByteArray() and toCharArray() give
    /// byte[] and char[]. Otherwise a call ending in .ToDictionary, .ToList or .ToArray gives a
    /// Dictionary of object pairs, a List of object, or an object array. Its callee must be one
    /// identifier or the whole operand before '('. Under VB input the parentheses may be omitted.
    /// </summary>
    private static bool TryGetConversionMethodType ( string expression, CodeLanguage language, out string typeName, out string genericArguments, out string arraySuffix )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        if ( expression.IndexOf ( '.' ) > - 1 )
        {
            if ( expression[expression.Length - 1] == ')' )
            {
                if ( App.JavaInput )
                {
                    if ( StringUtil.EndsWithText ( expression, ".toByteArray()" ) )
                    {
                        typeName = "byte";
                        arraySuffix = "[]";
                        return true;
                    }
                    if ( StringUtil.EndsWithText ( expression, ".toCharArray()" ) )
                    {
                        typeName = "char";
                        arraySuffix = "[]";
                        return true;
                    }
                }
                int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
                if ( openIndex > - 1 )
                {
                    string methodExpression = expression.Substring ( 0, openIndex ).Trim ();
                    // The callee must be one identifier or exactly the operand before the argument
                    // list, so a call buried in a larger expression is not typed as a whole.
                    if ( Identifiers.IsIdentifier ( methodExpression ) || Expressions.OperandBefore ( expression, openIndex, OperandOptions.None ).Trim () == methodExpression )
                    {
                        if ( StringUtil.EndsWithText ( methodExpression, ".ToDictionary" ) )
                        {
                            typeName = "Dictionary";
                            // Generic arguments are written for the output: lower-case object for
                            // C# output or Python expressions, (Of Object, Object) for VB output,
                            // and <Object, Object> otherwise. The type name stays unqualified.
                            if ( App.CSharpOutput || App.PythonExpressions )
                            {
                                genericArguments = "<object, object>";
                            }
                            else if ( App.VBOutput )
                            {
                                genericArguments = "(Of Object, Object)";
                            }
                            else
                            {
                                genericArguments = "<Object, Object>";
                            }
                            return true;
                        }
                        if ( StringUtil.EndsWithText ( methodExpression, ".ToList" ) )
                        {
                            typeName = "List";
                            if ( App.CSharpOutput || App.PythonExpressions )
                            {
                                genericArguments = "<object>";
                            }
                            else if ( App.VBOutput )
                            {
                                genericArguments = "(Of Object)";
                            }
                            else
                            {
                                genericArguments = "<Object>";
                            }
                            return true;
                        }
                        if ( StringUtil.EndsWithText ( methodExpression, ".ToArray" ) )
                        {
                            // An object array. The element name is spelled for the lookup
                            // language, and the suffix for the output: () under VB output, []
                            // otherwise.
                            typeName = GetTypeName ( BasicType.Object, language );
                            if ( App.VBOutput )
                            {
                                arraySuffix = "()";
                            }
                            else
                            {
                                arraySuffix = "[]";
                            }
                            return true;
                        }
                    }
                }
            }
            else if ( App.VBInput )
            {
                // VB calls may drop empty parentheses, so these names are matched at the end of
                // the text. Here App.LowercaseObjectKeyword chooses the object spelling, and the
                // ToArray suffix is always [].
                if ( StringUtil.EndsWithText ( expression, ".ToDictionary" ) )
                {
                    typeName = "Dictionary";
                    if ( App.LowercaseObjectKeyword )
                    {
                        genericArguments = "<object, object>";
                    }
                    else
                    {
                        genericArguments = "<Object, Object>";
                    }
                    return true;
                }
                if ( StringUtil.EndsWithText ( expression, ".ToList" ) )
                {
                    typeName = "List";
                    if ( App.LowercaseObjectKeyword )
                    {
                        genericArguments = "<object>";
                    }
                    else
                    {
                        genericArguments = "<Object>";
                    }
                    return true;
                }
                if ( StringUtil.EndsWithText ( expression, ".ToArray" ) )
                {
                    typeName = GetTypeName ( BasicType.Object, language );
                    arraySuffix = "[]";
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Expressions that produce a type object. Under VB input, any text ending in .GetType counts,
    /// and under .NET input, x.GetType() or GetType() with empty parentheses. VB GetType(T) with
    /// one argument and C# typeof(T) spanning the whole text also give System.Type. Java X.class
    /// gives java.lang.Class.
    /// </summary>
    private static bool TryGetTypeObjectType ( string expression, out string typeName )
    {
        typeName = "";
        if ( App.VBInput && StringUtil.EndsWithText ( expression, ".GetType" ) )
        {
            typeName = "System.Type";
            return true;
        }
        if ( App.DotNetInput && StringUtil.EndsWithChar ( expression, ')' ) )
        {
            int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
            if ( openIndex > - 1 && Brackets.Inner ( expression, openIndex, expression.Length - 1 ).Length == 0 )
            {
                string methodExpression = expression.Substring ( 0, openIndex ).Trim ();
                if ( StringUtil.EndsWithText ( methodExpression, ".GetType" ) || methodExpression == "GetType" )
                {
                    typeName = "System.Type";
                    return true;
                }
            }
        }
        if ( App.IsVBCode && StringUtil.EndsWithChar ( expression, ')' ) && StringUtil.StartsWithText ( expression, "GetType(" ) )
        {
            int openIndex = expression.IndexOf ( '(' );
            int closeIndex = Brackets.FindClosing ( expression, openIndex );
            if ( closeIndex == expression.Length - 1 )
            {
                string arguments = Brackets.Inner ( expression, openIndex, closeIndex );
                if ( arguments.Length > 0 && Parsing.SplitCode ( arguments, ',', false ).Length == 1 )
                {
                    typeName = "System.Type";
                    return true;
                }
            }
        }
        if ( App.IsCSharpCode && StringUtil.EndsWithChar ( expression, ')' ) && StringUtil.StartsWithText ( expression, "typeof(" ) )
        {
            int openIndex = expression.IndexOf ( '(' );
            if ( Brackets.FindClosing ( expression, openIndex ) == expression.Length - 1 )
            {
                typeName = "System.Type";
                return true;
            }
        }
        if ( App.IsJavaCode && StringUtil.EndsWithText ( expression, ".class" ) )
        {
            typeName = "java.lang.Class";
            return true;
        }
        return false;
    }
    /// <summary>
    /// Types array initializers: text starting with '{', or under C# input an implicit new[] { ...
    /// }, tested with whitespace removed. Each extra leading '{' adds a rank. For {{1, 2}, {3, 4}}
    /// the depth is 2, the first element 1 of the innermost list gives int, and the suffix becomes
    /// [,]. An untyped first element gives Object, and under VB input a first element starting with
    /// new With is not typed here.
    /// </summary>
    private static bool TryGetArrayInitializerType ( string expression, CodeLanguage language, out string typeName, out string genericArguments, out string arraySuffix )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        if ( expression[0] == '{' || App.CSharpInput && expression.IndexOf ( '[' ) > - 1 && StringUtil.StartsWithText ( StringUtil.RemoveWhitespace ( expression ), App.NewKeyword + "[" ) )
        {
            string initializer;
            bool hasExplicitRank = false;
            if ( App.CSharpInput )
            {
                // Under C# input, the text after the bracket pair must start with '{', or this is
                // not an initializer.
                int bracketIndex = expression.IndexOf ( '[' );
                if ( bracketIndex > - 1 )
                {
                    int closeIndex = Brackets.FindClosing ( expression, bracketIndex );
                    if ( closeIndex == - 1 )
                    {
                        return false;
                    }
                    initializer = expression.Substring ( closeIndex + 1 ).TrimStart ();
                    if ( ! StringUtil.StartsWithChar ( initializer, '{' ) )
                    {
                        return false;
                    }
                    // When the initializer text ends in ']', as in new[] { 1, 2 }[0], the whole
                    // expression is one element. No array suffix is then added, and the element
                    // type alone is returned.
                    hasExplicitRank = StringUtil.EndsWithChar ( initializer, ']' );
                }
                else
                {
                    initializer = expression;
                }
            }
            else
            {
                initializer = expression;
            }
            // Counts leading braces. Each '{' reached over only whitespace raises depth and moves
            // innerBraceIndex to it; the first other character stops the scan.
            int innerBraceIndex = 0;
            int depth = 1;
            for ( int index = 1; index < initializer.Length; index ++ )
            {
                if ( ! char.IsWhiteSpace ( initializer[index] ) )
                {
                    if ( initializer[index] != '{' )
                    {
                        break;
                    }
                    innerBraceIndex = index;
                    depth ++;
                }
            }
            // These are the elements of the innermost leading brace; the first of them, split at
            // top-level commas, stands for the element type.
            string elements = Brackets.Inner ( initializer, innerBraceIndex );
            if ( elements.Length > 0 )
            {
                string firstElement = Parsing.SplitCode ( elements, ',', false )[0].Trim ();
                if ( ! App.VBInput || ! StringUtil.StartsWithText ( firstElement, "new With" ) )
                {
                    // Checked before recursing, so a cancelled run stops before typing nested
                    // elements.
                    if ( App.CancelRequested )
                    {
                        return false;
                    }
                    string elementType;
                    string elementGenerics;
                    string elementArray;
                    if ( TryGetExpressionType ( firstElement, out elementType, out elementGenerics, out elementArray, false, false ) )
                    {
                        typeName = elementType;
                        genericArguments = elementGenerics;
                        if ( ! hasExplicitRank )
                        {
                            arraySuffix = elementArray;
                        }
                    }
                    else
                    {
                        typeName = GetTypeName ( BasicType.Object, language );
                    }
                    // VB input writes ranks with round brackets, e.g. (,) for depth 2; the other
                    // languages use square ones.
                    if ( ! hasExplicitRank )
                    {
                        if ( App.VBInput )
                        {
                            arraySuffix = arraySuffix + "(" + Parsing.Repeat ( depth - 1, "," ) + ")";
                        }
                        else
                        {
                            arraySuffix = arraySuffix + "[" + Parsing.Repeat ( depth - 1, "," ) + "]";
                        }
                    }
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Types If(cond, a, b), and under VB input IIf or its qualified form, when the call spans the
    /// whole text with three arguments. Object in either branch gives Object. When both branches
    /// are typed basic types with equal suffixes: an integer with Double gives Double, with Float
    /// gives Float, two integers the wider one, unequal types Object. Otherwise the first typed
    /// branch wins. For example, If(f, 1, 2.5) gives Double.
    /// </summary>
    private static bool TryGetInlineIfType ( string expression, CodeLanguage language, out string typeName, out string genericArguments, out string arraySuffix )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        if ( expression.IndexOf ( '(' ) > - 1 )
        {
            bool isInlineIf = false;
            if ( Parsing.MatchesAt ( expression, 0, "If(", false, false, App.VBOutput ) )
            {
                isInlineIf = true;
            }
            else if ( App.VBInput )
            {
                if ( Parsing.MatchesAt ( expression, 0, "IIf(", false, false, false ) )
                {
                    isInlineIf = true;
                }
                else if ( expression.IndexOf ( '.' ) > - 1 && expression.Length > "Microsoft.VisualBasic.Interaction.IIf(".Length && Parsing.MatchesAt ( expression, 0, "Microsoft.VisualBasic.Interaction.IIf(", false, false, false ) )
                {
                    isInlineIf = true;
                }
            }
            if ( isInlineIf )
            {
                int openIndex = expression.IndexOf ( '(' );
                if ( Brackets.FindClosing ( expression, openIndex ) == expression.Length - 1 )
                {
                    string[] arguments = Parsing.SplitCode ( Brackets.Inner ( expression, openIndex, expression.Length - 1 ), ',', false );
                    if ( arguments.Length == 3 )
                    {
                        if ( App.CancelRequested )
                        {
                            return false;
                        }
                        string truePart = arguments[1].Trim ();
                        string falsePart = arguments[2].Trim ();
                        bool trueFound;
                        string trueType;
                        string trueGenerics;
                        string trueArray;
                        trueFound = TryGetExpressionType ( truePart, out trueType, out trueGenerics, out trueArray, false, false );
                        BasicType trueBasicType = GetBasicType ( trueType );
                        // The true branch is checked for Object before the false branch is typed,
                        // so the false branch is never looked up in that case.
                        if ( trueBasicType == BasicType.Object )
                        {
                            typeName = GetTypeName ( BasicType.Object, language );
                            arraySuffix = trueArray;
                            return true;
                        }
                        if ( App.CancelRequested )
                        {
                            return false;
                        }
                        bool falseFound;
                        string falseType;
                        string falseGenerics;
                        string falseArray;
                        falseFound = TryGetExpressionType ( falsePart, out falseType, out falseGenerics, out falseArray, false, false );
                        BasicType falseBasicType = GetBasicType ( falseType );
                        if ( falseBasicType == BasicType.Object )
                        {
                            typeName = GetTypeName ( BasicType.Object, language );
                            arraySuffix = falseArray;
                            return true;
                        }
                        // Mixed branches are reconciled only when both are typed basic types with
                        // equal array suffixes; otherwise the fallbacks below apply.
                        if ( trueFound && falseFound && trueBasicType != BasicType.None && falseBasicType != BasicType.None && trueArray == falseArray )
                        {
                            bool trueIsInteger = IsIntegerType ( trueBasicType );
                            bool falseIsInteger = IsIntegerType ( falseBasicType );
                            if ( trueIsInteger && falseBasicType == BasicType.Double || falseIsInteger && trueBasicType == BasicType.Double )
                            {
                                typeName = GetTypeName ( BasicType.Double, language );
                                arraySuffix = trueArray;
                                return true;
                            }
                            if ( trueIsInteger && falseBasicType == BasicType.Float || falseIsInteger && trueBasicType == BasicType.Float )
                            {
                                typeName = GetTypeName ( BasicType.Float, language );
                                arraySuffix = trueArray;
                                return true;
                            }
                            if ( trueIsInteger && falseIsInteger )
                            {
                                BasicType widerType = GetWiderIntegerType ( trueBasicType, falseBasicType );
                                typeName = GetTypeName ( widerType, language );
                                arraySuffix = trueArray;
                                return true;
                            }
                            if ( trueBasicType != falseBasicType )
                            {
                                typeName = GetTypeName ( BasicType.Object, language );
                                arraySuffix = trueArray;
                                return true;
                            }
                        }
                        if ( trueFound )
                        {
                            typeName = trueType;
                            genericArguments = trueGenerics;
                            arraySuffix = trueArray;
                            return true;
                        }
                        if ( falseFound )
                        {
                            typeName = falseType;
                            genericArguments = falseGenerics;
                            arraySuffix = falseArray;
                            return true;
                        }
                        // Neither branch could be typed, but the shape alone still yields Object,
                        // so a matching inline If fails only on cancellation.
                        typeName = GetTypeName ( BasicType.Object, language );
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Types a ternary c ? a : b only when it forms the whole text. CheckTernaryStart must report
    /// offset 0, CheckTernaryEnd must end at the last character, and a bracketed group at the start
    /// or end must not straddle the colon. Object in either branch gives Object; otherwise the true
    /// branch's type wins, then the false branch's. When both fail, abandon tells
    /// TryGetExpressionType to cache the failure.
    /// </summary>
    private static bool TryGetConditionalType ( string expression, out string typeName, out string genericArguments, out string arraySuffix, out bool abandon )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        abandon = false;
        int questionIndex = Parsing.IndexOfCode ( expression, '?', 0 );
        if ( questionIndex > - 1 )
        {
            int colonIndex = Expressions.FindTernaryColon ( expression, questionIndex );
            if ( colonIndex > - 1 && colonIndex > questionIndex && colonIndex + 1 < expression.Length )
            {
                int startOffset;
                Expressions.CheckTernaryStart ( expression, questionIndex, false, out startOffset );
                if ( startOffset != 0 )
                {
                    return false;
                }
                int endIndex;
                Expressions.CheckTernaryEnd ( expression, colonIndex, out endIndex );
                if ( endIndex != expression.Length - 1 )
                {
                    return false;
                }
                // A leading group that closes after the colon but before the end, as in (a ? b :
                // c) + d, shows the ternary is only part of the text.
                if ( expression[0] == '(' )
                {
                    int closeIndex = Brackets.FindClosing ( expression, 0 );
                    if ( closeIndex > colonIndex && closeIndex < expression.Length - 1 )
                    {
                        return false;
                    }
                }
                // A trailing call that opens before the colon, as in f(a ? b : c), shows the
                // ternary is an argument, not the whole text.
                if ( expression[expression.Length - 1] == ')' )
                {
                    int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
                    if ( openIndex < colonIndex && openIndex > 0 )
                    {
                        return false;
                    }
                }
                if ( App.CancelRequested )
                {
                    return false;
                }
                string truePart = expression.Substring ( questionIndex + 1, colonIndex - questionIndex - 1 ).Trim ();
                string falsePart = expression.Substring ( colonIndex + 1 ).Trim ();
                string trueType;
                string trueGenerics;
                string trueArray;
                bool trueFound = TryGetExpressionType ( truePart, out trueType, out trueGenerics, out trueArray, false, false );
                if ( GetBasicType ( trueType ) == BasicType.Object )
                {
                    typeName = GetTypeName ( BasicType.Object, App.SourceLanguage );
                    arraySuffix = trueArray;
                    return true;
                }
                if ( App.CancelRequested )
                {
                    return false;
                }
                // Trailing ')' characters with no partner in the false part are stripped one at a
                // time before it is typed.
                while ( StringUtil.EndsWithChar ( falsePart, ')' ) && Brackets.FindOpening ( falsePart, falsePart.Length - 1 ) == - 1 )
                {
                    falsePart = falsePart.Remove ( falsePart.Length - 1, 1 );
                }
                string falseType;
                string falseGenerics;
                string falseArray;
                bool falseFound = TryGetExpressionType ( falsePart, out falseType, out falseGenerics, out falseArray, false, false );
                if ( GetBasicType ( falseType ) == BasicType.Object )
                {
                    typeName = GetTypeName ( BasicType.Object, App.SourceLanguage );
                    arraySuffix = falseArray;
                    return true;
                }
                if ( trueFound )
                {
                    typeName = trueType;
                    genericArguments = trueGenerics;
                    arraySuffix = trueArray;
                    return true;
                }
                if ( falseFound )
                {
                    typeName = falseType;
                    genericArguments = falseGenerics;
                    arraySuffix = falseArray;
                    return true;
                }
                abandon = true;
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// Types a ?? b by its right operand alone, taken after the first "??" that IndexOfCode finds.
    /// Text must follow the operator, and unmatched trailing ')' characters are stripped first.
    /// </summary>
    private static bool TryGetCoalesceType ( string expression, out string typeName, out string genericArguments, out string arraySuffix )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        int operatorIndex = Parsing.IndexOfCode ( expression, "??", 0, false, true );
        if ( operatorIndex > - 1 && operatorIndex + "??".Length < expression.Length )
        {
            string rightPart = expression.Substring ( operatorIndex + "??".Length ).Trim ();
            while ( StringUtil.EndsWithChar ( rightPart, ')' ) && Brackets.FindOpening ( rightPart, rightPart.Length - 1 ) == - 1 )
            {
                rightPart = rightPart.Remove ( rightPart.Length - 1, 1 );
            }
            if ( App.CancelRequested )
            {
                return false;
            }
            if ( TryGetExpressionType ( rightPart, out typeName, out genericArguments, out arraySuffix ) )
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Types binary expressions. Signs right after another arithmetic operator are removed first,
    /// so a * -b is read as a * b. Under VB output, &amp;H text is Int, and a top-level &amp;&amp;
    /// or || gives Boolean. Otherwise each operator in a language-dependent list splits the text at
    /// top level, and every part is typed recursively. A String part under + or &amp; gives String,
    /// a Boolean part gives Boolean, and numeric parts combine by the rules below.
    /// </summary>
    private static bool TryGetOperatorType ( string expression, CodeLanguage language, ref bool noAssignment, out string typeName, out string genericArguments, out string arraySuffix, bool deepSearch )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        foreach ( char sign in signChars )
        {
            int signIndex = -1;
            // A sign whose previous non-space character is *, +, - or / is removed, e.g. a - -1
            // becomes a - 1. A sign found at position 0 ends the search for that sign.
            while ( ( signIndex = expression.IndexOf ( sign, signIndex + 1 ) ) > 0 )
            {
                switch ( Parsing.PreviousNonSpace ( expression, signIndex - 1 ) )
                {
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                    {
                        expression = expression.Remove ( signIndex, 1 );
                        break;
                    }
                }
            }
        }
        // Under VB output, text starting with &H is typed Int.
        if ( App.VBOutput && expression.Length > 2 && StringUtil.StartsWithText ( expression, "&H" ) )
        {
            typeName = GetTypeName ( BasicType.Int, language );
            return true;
        }
        // A && outside round brackets makes the whole text Boolean. One inside brackets, as in f(a
        // && b) + 1, does not.
        int andIndex = Parsing.IndexOfCode ( expression, "&&", 0, false, true );
        if ( andIndex > - 1 && ! Brackets.IsInside ( expression, andIndex, BracketKind.Round ) )
        {
            typeName = GetTypeName ( BasicType.Boolean, language );
            return true;
        }
        int orIndex = Parsing.IndexOfCode ( expression, "||", 0, false, true );
        if ( orIndex > - 1 && ! Brackets.IsInside ( expression, orIndex, BracketKind.Round ) )
        {
            typeName = GetTypeName ( BasicType.Boolean, language );
            return true;
        }
        char[] operators;
        // The operator list depends on the conversion direction. VB sources add the backslash,
        // VB's integer division. Every list starts with '-' or '+', so a - b * c is split at '-'
        // first, and b * c is typed as one part.
        if ( App.CSharpToPython || App.JavaToPython || App.PythonOutput )
        {
            operators = new char[] { '-', '+', '/', '|', '^', '%', '*', '&' };
        }
        else if ( App.VBToPython )
        {
            operators = new char[] { '-', '+', '/', '\\', '|', '^', '%', '*', '&' };
        }
        else if ( App.VBToCSharp || App.VBToJava )
        {
            operators = new char[] { '-', '+', '/', '\\', '*', '&', '|', '^', '%' };
        }
        else
        {
            operators = new char[] { '-', '+', '/', '*', '&', '|', '^', '%' };
        }
        foreach ( char operatorChar in operators )
        {
            // An operator at index 0 is a sign and does not split; IndexOf above 0 requires one
            // later in the text.
            if ( expression.IndexOf ( operatorChar ) > 0 )
            {
                string[] parts = Parsing.SplitCode ( expression, operatorChar, false );
                if ( parts.Length > 1 )
                {
                    // After a split at '-', a part starting with '>' shows a "->" member access,
                    // e.g. p->x. '-' is then not used as an operator for this text.
                    if ( operatorChar == '-' )
                    {
                        bool isArrow = false;
                        for ( int partIndex = 1; partIndex < parts.Length; partIndex ++ )
                        {
                            if ( Parsing.MatchesAt ( parts[partIndex], 0, '>', true ) )
                            {
                                isArrow = true;
                                break;
                            }
                        }
                        if ( isArrow )
                        {
                            continue;
                        }
                    }
                    // A binary split exists, so the unary Int fallback in TryGetExpressionType no
                    // longer applies.
                    noAssignment = false;
                    bool hasEmptyPart = false;
                    for ( int partIndex = 0; partIndex < parts.Length; partIndex ++ )
                    {
                        if ( parts[partIndex].Trim ().Length == 0 )
                        {
                            hasEmptyPart = true;
                            break;
                        }
                    }
                    // Under VB output, a two-part '&' split with an empty side is typed Int.
                    if ( hasEmptyPart && App.VBOutput && operatorChar == '&' && parts.Length == 2 )
                    {
                        typeName = GetTypeName ( BasicType.Int, language );
                        return true;
                    }
                    // The bitwise operators &, | and ^ still give Int when an operand is unknown,
                    // and division drives VB's Double rule.
                    bool isBitwise = false;
                    bool isDivision = false;
                    switch ( operatorChar )
                    {
                        case '&':
                        case '|':
                        {
                            isBitwise = true;
                            break;
                        }
                        case '^':
                        {
                            isBitwise = true;
                            break;
                        }
                        case '/':
                        {
                            isDivision = true;
                            break;
                        }
                    }
                    // State gathered over the parts: which floating kinds appear, the widened
                    // integer type, whether signed integers and UnsignedLong both occur, and how
                    // many parts are Char. For 1 + 2.5, the 1 widens integerType to Int, the 2.5
                    // sets hasDouble, and the result is Double.
                    bool unknown = false;
                    bool hasDouble = false;
                    bool hasFloat = false;
                    bool hasDecimal = false;
                    bool hasUnsignedLong = false;
                    bool hasSigned = false;
                    int charCount = 0;
                    BasicType integerType = BasicType.None;
                    for ( int partIndex = 0; partIndex < parts.Length; partIndex ++ )
                    {
                        if ( App.CancelRequested )
                        {
                            return false;
                        }
                        // A part is typed with deepSearch only under .NET input. A part with
                        // generic arguments or an array suffix, or one that cannot be typed, makes
                        // the split unknown.
                        if ( ( App.DotNetInput && TryGetExpressionType ( parts[partIndex].Trim (), out typeName, out genericArguments, out arraySuffix, deepSearch, false ) || ! App.DotNetInput && TryGetExpressionType ( parts[partIndex].Trim (), out typeName, out genericArguments, out arraySuffix, false, false ) ) && genericArguments.Length == 0 && arraySuffix.Length == 0 )
                        {
                            BasicType partType = GetBasicType ( typeName );
                            // A String part under + or & returns at once, with the part's String
                            // name left in typeName by the lookup, e.g. "n = " + n.
                            if ( partType == BasicType.String )
                            {
                                if ( operatorChar == '+' || operatorChar == '&' )
                                {
                                    return true;
                                }
                            }
                            // A Boolean part returns Boolean with any operator, e.g. a | b with
                            // Boolean a.
                            if ( partType == BasicType.Boolean )
                            {
                                return true;
                            }
                            if ( partType == BasicType.Double )
                            {
                                hasDouble = true;
                                continue;
                            }
                            if ( partType == BasicType.Float )
                            {
                                hasFloat = true;
                                continue;
                            }
                            if ( partType == BasicType.Decimal )
                            {
                                hasDecimal = true;
                                continue;
                            }
                            if ( IsIntegerType ( partType ) )
                            {
                                // An integer part after a Double or Float changes nothing. One
                                // seen earlier is still widened in, but it loses to the floating
                                // type at the end.
                                if ( hasDouble || hasFloat )
                                {
                                    continue;
                                }
                                WidenIntegerType ( partType, ref integerType );
                                if ( IsSignedIntegerType ( partType ) )
                                {
                                    hasSigned = true;
                                }
                                else if ( partType == BasicType.UnsignedLong )
                                {
                                    hasUnsignedLong = true;
                                }
                                continue;
                            }
                            // Under VB input a Char part makes the result String. Elsewhere Char
                            // parts are counted, and parts that are all Char give Int, as char
                            // arithmetic does in C# and Java.
                            if ( partType == BasicType.Char )
                            {
                                if ( App.VBInput )
                                {
                                    typeName = GetTypeName ( BasicType.String, language );
                                    return true;
                                }
                                charCount ++;
                                continue;
                            }
                            // A part of another type, such as a user struct, returns its own type
                            // when no numeric part came before it, and, outside VB, no Char part
                            // either. After such a part, the split is unknown.
                            if ( App.VBInput )
                            {
                                if ( ! hasDouble && ! hasFloat && ! hasDecimal && integerType == BasicType.None )
                                {
                                    return true;
                                }
                            }
                            else if ( charCount == 0 && ! hasDouble && ! hasFloat && ! hasDecimal && integerType == BasicType.None )
                            {
                                return true;
                            }
                            unknown = true;
                            break;
                        }
                        unknown = true;
                        break;
                    }
                    // With an unknown part, a Double seen so far still gives Double. For a
                    // non-bitwise operator the loop stops and no later operator types the text;
                    // for &, | and ^ the result is Int.
                    if ( unknown )
                    {
                        if ( hasDouble )
                        {
                            typeName = GetTypeName ( BasicType.Double, language );
                            return true;
                        }
                        if ( ! isBitwise )
                        {
                            break;
                        }
                        typeName = GetTypeName ( BasicType.Int, language );
                        return true;
                    }
                    if ( hasDouble )
                    {
                        typeName = GetTypeName ( BasicType.Double, language );
                        return true;
                    }
                    if ( hasFloat )
                    {
                        typeName = GetTypeName ( BasicType.Float, language );
                        return true;
                    }
                    if ( hasDecimal )
                    {
                        typeName = GetTypeName ( BasicType.Decimal, language );
                        return true;
                    }
                    // VB '/' always divides as floating point, so integer operands give Double.
                    if ( App.VBInput && isDivision && integerType != BasicType.None )
                    {
                        typeName = GetTypeName ( BasicType.Double, language );
                        return true;
                    }
                    // VB widens a ULong mixed with a signed integer to Decimal.
                    if ( App.VBInput && hasUnsignedLong && hasSigned )
                    {
                        typeName = GetTypeName ( BasicType.Decimal, language );
                        return true;
                    }
                    if ( integerType != BasicType.None )
                    {
                        typeName = GetTypeName ( integerType, language );
                        return true;
                    }
                    // Only Char parts: outside VB, char arithmetic yields Int.
                    if ( ! App.VBInput && charCount == parts.Length )
                    {
                        typeName = GetTypeName ( BasicType.Int, language );
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Types LINQ query expressions. Under C# or VB output, text ending in '}' or holding a group
    /// clause not followed by '.' gives IEnumerable of unknown. Other queries start with from, or
    /// are wrapped in parentheses with a method applied, and are typed from their source after in.
    /// An array source gives IEnumerable of the element type, and a generic source is mapped by the
    /// applied method. An untyped source gives IEnumerable of unknown.
    /// </summary>
    private static bool TryGetQueryType ( string expression, out string typeName, out string genericArguments, out string arraySuffix )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        int groupIndex;
        if ( App.VBInput )
        {
            groupIndex = Parsing.IndexOfWord ( expression, "group", 0, false );
        }
        else
        {
            groupIndex = Parsing.IndexOfWord ( expression, "group", 0, true );
        }
        if ( StringUtil.EndsWithChar ( expression, '}' ) || ( groupIndex > - 1 && groupIndex + "group".Length < expression.Length && expression[groupIndex + "group".Length] != '.' ) )
        {
            if ( App.VBOutput )
            {
                typeName = "System.Collections.Generic.IEnumerable";
                genericArguments = "(Of unknown)";
                return true;
            }
            if ( App.CSharpOutput )
            {
                typeName = "System.Collections.Generic.IEnumerable";
                genericArguments = "<unknown>";
                return true;
            }
            return false;
        }
        bool startsWithFrom = Parsing.MatchesAt ( expression, 0, "from", false, false, ! App.VBInput );
        bool isWrappedQuery = ( ! startsWithFrom && Parsing.MatchesAt ( expression, 0, "(from", false, false, ! App.VBInput ) ) && StringUtil.EndsWithChar ( expression, ')' );
        bool isParallel = false;
        bool isQueryable = false;
        bool isSingleElement = false;
        bool isArray = false;
        bool isList = false;
        if ( isWrappedQuery )
        {
            bool hasQuery = false;
            int closeIndex = Brackets.FindClosing ( expression, expression.Length - 1 );
            if ( closeIndex > - 1 )
            {
                string methodName = Identifiers.WordBefore ( expression, closeIndex - 1 );
                if ( methodName.Length > 0 )
                {
                    // The method applied to a wrapped query decides the result. Count and
                    // LongCount give Int and Long, and All, Any, Contains, Equals and
                    // SequenceEqual give Boolean. The other listed names set a flag or pass
                    // through, and unlisted names fail.
                    switch ( methodName )
                    {
                        case "Count":
                        {
                            typeName = GetSourceTypeName ( BasicType.Int );
                            return true;
                        }
                        case "LongCount":
                        {
                            typeName = GetSourceTypeName ( BasicType.Long );
                            return true;
                        }
                        case "All":
                        case "Any":
                        case "Contains":
                        case "Equals":
                        case "SequenceEqual":
                        {
                            typeName = GetSourceTypeName ( BasicType.Boolean );
                            return true;
                        }
                        case "AsParallel":
                        {
                            isParallel = true;
                            break;
                        }
                        case "AsQueryable":
                        {
                            isQueryable = true;
                            break;
                        }
                        case "Aggregate":
                        case "ElementAt":
                        case "ElementAtOrDefault":
                        case "FirstOrDefault":
                        case "Last":
                        case "LastOrDefault":
                        case "Max":
                        case "Min":
                        case "Single":
                        case "SingleOrDefault":
                        {
                            isSingleElement = true;
                            break;
                        }
                        case "ToArray":
                        {
                            isArray = true;
                            break;
                        }
                        case "ToList":
                        {
                            isList = true;
                            break;
                        }
                        case "AsEnumerable":
                        case "Concat":
                        case "DefaultIfEmpty":
                        case "Distinct":
                        case "Except":
                        case "Intersect":
                        case "Reverse":
                        case "Skip":
                        case "SkipWhile":
                        case "Take":
                        case "TakeWhile":
                        case "Union":
                        case "Where":
                        {
                            break;
                        }
                        default:
                        {
                            return false;
                        }
                    }
                    // The query inside the outer parentheses is typed next; an empty interior
                    // cancels the wrapped-query handling.
                    expression = Brackets.Inner ( expression, 0 );
                    if ( expression.Length > 0 )
                    {
                        hasQuery = true;
                    }
                }
            }
            if ( ! hasQuery )
            {
                isWrappedQuery = false;
            }
        }
        if ( startsWithFrom || isWrappedQuery )
        {
            // "From" and "In" are used only for their lengths, which equal those of C# from and
            // in.
            int nameStart = "From".Length;
            string rangeVariable = Identifiers.QualifiedNameAt ( expression, nameStart );
            if ( rangeVariable.Length > 0 )
            {
                int afterVariable = StringUtil.IndexOfText ( expression, rangeVariable, nameStart ) + rangeVariable.Length;
                int inIndex;
                if ( App.VBInput )
                {
                    inIndex = Parsing.IndexOfWord ( expression, "In", afterVariable, true );
                }
                else
                {
                    inIndex = Parsing.IndexOfWord ( expression, "in", afterVariable, true );
                }
                if ( inIndex > - 1 )
                {
                    int sourceStart = inIndex + "In".Length;
                    string sourceType;
                    string sourceGenerics;
                    string sourceArray;
                    if ( TryGetExpressionType ( Expressions.OperandAfter ( expression, sourceStart, OperandOptions.None ), out sourceType, out sourceGenerics, out sourceArray ) )
                    {
                        // An array source ignores the applied method, e.g. a query over an int
                        // array gives IEnumerable of int.
                        if ( sourceArray.Length > 0 )
                        {
                            typeName = "System.Collections.Generic.IEnumerable";
                            if ( App.VBOutput )
                            {
                                genericArguments = "(Of " + sourceType + ")";
                            }
                            else
                            {
                                genericArguments = "<" + sourceType + ">";
                            }
                            return true;
                        }
                        if ( sourceGenerics.Length > 0 )
                        {
                            // A generic source uses its single type argument. List<Order> gives
                            // Order for FirstOrDefault and an Order array for ToArray. ToList,
                            // AsParallel and AsQueryable keep the source's arguments on List,
                            // ParallelQuery or IQueryable.
                            if ( isSingleElement )
                            {
                                typeName = GenericArguments.GetSingleArgument ( sourceGenerics );
                            }
                            else if ( isArray )
                            {
                                typeName = GenericArguments.GetSingleArgument ( sourceGenerics );
                                if ( App.VBOutput )
                                {
                                    arraySuffix = "()";
                                }
                                else
                                {
                                    arraySuffix = "[]";
                                }
                            }
                            else if ( isList )
                            {
                                typeName = "System.Collections.Generic.List";
                                genericArguments = sourceGenerics;
                            }
                            else if ( isParallel )
                            {
                                typeName = "System.Linq.ParallelQuery";
                                genericArguments = sourceGenerics;
                            }
                            else if ( isQueryable )
                            {
                                typeName = "System.Linq.IQueryable";
                                genericArguments = sourceGenerics;
                            }
                            else
                            {
                                typeName = "System.Collections.Generic.IEnumerable";
                                genericArguments = sourceGenerics;
                            }
                            return true;
                        }
                    }
                    else
                    {
                        if ( App.CSharpOutput )
                        {
                            typeName = "System.Collections.Generic.IEnumerable";
                            genericArguments = "<unknown>";
                            return true;
                        }
                        if ( App.VBOutput )
                        {
                            typeName = "System.Collections.Generic.IEnumerable";
                            genericArguments = "(Of unknown)";
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Starts from true and refuses only the listed narrowing pairs. Any signed integer to an
    /// unsigned type is refused first; then each target lists the sources too wide for it. For
    /// example, Int to Long is allowed, Int to UnsignedInt refused, UnsignedShort to Int allowed,
    /// and Long to Int refused.
    /// </summary>
    public static bool CanConvertImplicitly ( BasicType fromType, BasicType toType )
    {
        if ( IsSignedIntegerType ( fromType ) && IsUnsignedType ( toType ) )
        {
            return false;
        }
        if ( toType == BasicType.SByte )
        {
            if ( fromType == BasicType.Int || fromType == BasicType.Long || fromType == BasicType.Short || fromType == BasicType.Byte || fromType == BasicType.UnsignedInt || fromType == BasicType.UnsignedLong || fromType == BasicType.UnsignedShort )
            {
                return false;
            }
        }
        else if ( toType == BasicType.Byte )
        {
            if ( fromType == BasicType.UnsignedInt || fromType == BasicType.UnsignedLong || fromType == BasicType.UnsignedShort )
            {
                return false;
            }
        }
        else if ( toType == BasicType.Short )
        {
            if ( fromType == BasicType.Int || fromType == BasicType.Long || fromType == BasicType.UnsignedInt || fromType == BasicType.UnsignedLong || fromType == BasicType.UnsignedShort )
            {
                return false;
            }
        }
        else if ( toType == BasicType.UnsignedShort )
        {
            if ( fromType == BasicType.UnsignedInt || fromType == BasicType.UnsignedLong )
            {
                return false;
            }
        }
        else if ( toType == BasicType.Int )
        {
            if ( fromType == BasicType.Long || fromType == BasicType.UnsignedInt || fromType == BasicType.UnsignedLong )
            {
                return false;
            }
        }
        else if ( toType == BasicType.UnsignedInt )
        {
            if ( fromType == BasicType.UnsignedLong )
            {
                return false;
            }
        }
        else if ( toType == BasicType.Long && fromType == BasicType.UnsignedLong )
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Types DataTable indexers by the table's type, looked up with deepSearch. Two indexers give a
    /// cell typed Object, whether applied to the table directly, through .Rows, as Rows(i).Item(j),
    /// or via .AsEnumerable().ElementAtOrDefault. One indexer on a table gives System.Data.DataRow.
    /// </summary>
    private static bool TryGetDataTableIndexerType ( string expression, CodeLanguage language, out string typeName )
    {
        typeName = "";
        // Square brackets become round ones, so C# dt.Rows[0][1] and VB dt.Rows(0)(1) take the
        // same path.
        expression = expression.Replace ( '[', '(' ).Replace ( ']', ')' );
        if ( expression[expression.Length - 1] == ')' )
        {
            int openIndex = Brackets.FindOpening ( expression, expression.Length - 1 );
            if ( openIndex == - 1 )
            {
                return false;
            }
            string target = expression.Substring ( 0, openIndex );
            if ( target.Length > 0 )
            {
                if ( StringUtil.EndsWithChar ( target, ')' ) || StringUtil.EndsWithText ( target, ").Item" ) )
                {
                    // The row indexer is the last bracketed group of the target. Its callee, minus
                    // a .Rows or ElementAtOrDefault suffix, is the table expression.
                    int rowClose = target.LastIndexOf ( ')' );
                    int rowOpen = Brackets.FindOpening ( target, rowClose );
                    if ( rowOpen == - 1 )
                    {
                        return false;
                    }
                    string rowsExpression = target.Substring ( 0, rowOpen );
                    string tableExpression;
                    if ( StringUtil.EndsWithText ( rowsExpression, ".Rows" ) )
                    {
                        tableExpression = rowsExpression.Substring ( 0, rowsExpression.Length - ".Rows".Length );
                    }
                    else if ( StringUtil.EndsWithText ( rowsExpression, ".AsEnumerable().ElementAtOrDefault" ) )
                    {
                        tableExpression = rowsExpression.Substring ( 0, rowsExpression.Length - ".AsEnumerable().ElementAtOrDefault".Length );
                    }
                    else
                    {
                        tableExpression = rowsExpression;
                    }
                    string tableType = GetExpressionTypeName ( tableExpression, true );
                    if ( tableType == "DataTable" || tableType == "System.Data.DataTable" )
                    {
                        typeName = GetTypeName ( BasicType.Object, language );
                        return true;
                    }
                }
                else
                {
                    string tableType = GetExpressionTypeName ( target, true );
                    if ( tableType == "DataTable" || tableType == "System.Data.DataTable" )
                    {
                        typeName = "System.Data.DataRow";
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Types new and New expressions. It reads the name after the first space, then generic
    /// arguments in &lt;...&gt; or VB (Of ...), then either a rank in [...] or a constructor
    /// argument list. For example, new List&lt;int&gt;() gives List with &lt;int&gt;. It returns
    /// false when a bracket does not close, when a member access follows the constructor call, or
    /// when an array initializer is indexed.
    /// </summary>
    private static bool TryGetNewObjectType ( string expression, out string typeName, out string genericArguments, out string arraySuffix )
    {
        genericArguments = "";
        arraySuffix = "";
        int spaceIndex = expression.IndexOf ( ' ' );
        typeName = Identifiers.QualifiedNameAt ( expression, spaceIndex + 1 );
        // C# allows new[] without a type name; that case continues and takes its type from the
        // first element.
        if ( typeName.Length == 0 && ! App.CSharpInput )
        {
            return false;
        }
        int afterName = StringUtil.IndexOfText ( expression, typeName, spaceIndex ) + typeName.Length;
        int position = afterName;
        if ( afterName < expression.Length )
        {
            char next = Parsing.NextNonSpace ( expression, afterName );
            if ( next == '<' )
            {
                int angleOpen = expression.IndexOf ( '<', afterName );
                int angleClose = Brackets.FindClosingAngle ( expression, angleOpen );
                if ( angleClose == - 1 )
                {
                    return false;
                }
                genericArguments = expression.Substring ( angleOpen, 1 + angleClose - angleOpen );
                // Text that ends at the generic argument list is complete.
                if ( angleClose + 1 == expression.Length )
                {
                    return true;
                }
                position = angleClose + 1;
                next = Parsing.NextNonSpace ( expression, position );
            }
            else if ( App.IsVBCode && next == '(' && Parsing.MatchesAt ( expression, afterName, "(Of ", true, true, true ) )
            {
                int ofOpen = expression.IndexOf ( '(', afterName );
                int ofClose = Brackets.FindClosing ( expression, ofOpen );
                if ( ofClose == - 1 )
                {
                    return false;
                }
                genericArguments = expression.Substring ( ofOpen, 1 + ofClose - ofOpen );
                if ( ofClose + 1 == expression.Length )
                {
                    return true;
                }
                position = ofClose + 1;
                next = Parsing.NextNonSpace ( expression, position );
            }
            // Array creation: the bracket text after the name supplies the array suffix.
            if ( next == '[' )
            {
                int rankOpen = expression.IndexOf ( '[', position );
                int rankClose = Brackets.FindClosingBracket ( expression, rankOpen );
                if ( rankClose > - 1 )
                {
                    // An indexed initializer, e.g. new int[] { 1, 2 }[0], yields an element, not
                    // an array, so it is left to other steps.
                    if ( rankClose + 1 < expression.Length && Parsing.NextNonSpace ( expression, rankClose + 1 ) == '{' )
                    {
                        int braceOpen = expression.IndexOf ( '{', rankClose + 1 );
                        int braceClose = Brackets.FindClosing ( expression, braceOpen );
                        if ( braceClose == - 1 )
                        {
                            return false;
                        }
                        if ( Parsing.NextNonSpace ( expression, braceClose + 1 ) == '[' )
                        {
                            return false;
                        }
                    }
                    string rank = expression.Substring ( rankOpen, 1 + rankClose - rankOpen );
                    arraySuffix = Parsing.KeepChars ( rank, "[]," );
                    // For a C# new[] with no name, the element type comes from the first element.
                    // Only its name is kept, and the suffix is the one just computed.
                    if ( App.CSharpInput && typeName.Length == 0 )
                    {
                        if ( rankClose + 1 < expression.Length && Parsing.NextNonSpace ( expression, rankClose + 1 ) == '{' )
                        {
                            int braceOpen = expression.IndexOf ( '{', rankClose + 1 );
                            string elements = Brackets.Inner ( expression, braceOpen );
                            if ( elements.Length > 0 )
                            {
                                string elementGenerics;
                                string elementArray;
                                TryGetExpressionType ( Parsing.SplitCode ( elements, ',', false )[0].Trim (), out typeName, out elementGenerics, out elementArray );
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                }
            }
            else if ( next == '(' )
            {
                int argumentsOpen = expression.IndexOf ( '(', position );
                int argumentsClose = Brackets.FindClosingBracket ( expression, argumentsOpen );
                if ( argumentsClose > - 1 )
                {
                    if ( argumentsClose == expression.Length - 1 )
                    {
                        return true;
                    }
                    // A member access after the constructor call, e.g. new Builder().Build(), has
                    // the member's type, not the created one.
                    if ( Parsing.NextNonSpace ( expression, argumentsClose + 1 ) == '.' )
                    {
                        return false;
                    }
                    // A VB bounded array with an initializer, e.g. New Integer(2) {1, 2, 3}, gets
                    // its bounds text as the array suffix. Braces whose contents split at '='
                    // leave no suffix.
                    if ( App.IsVBCode && StringUtil.EndsWithChar ( expression, '}' ) && argumentsClose + 1 < expression.Length && Parsing.NextNonSpace ( expression, argumentsClose + 1 ) == '{' )
                    {
                        int braceOpen = expression.IndexOf ( '{', argumentsClose + 1 );
                        int braceClose = expression.Length - 1;
                        string elements = Brackets.InnerRaw ( expression, braceOpen, braceClose );
                        if ( elements.Length == 0 || Parsing.SplitCode ( elements, '=', false ).Length == 1 )
                        {
                            string bounds = expression.Substring ( argumentsOpen, 1 + argumentsClose - argumentsOpen );
                            arraySuffix = Parsing.KeepChars ( bounds, "()," );
                        }
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Types explicit conversions: C# "as", Convert.ToX, Java parseX under Java output, Parse
    /// methods, and C-style (T)x casts. It also covers VB CType, DirectCast, TryCast and
    /// CTypeDynamic, and VB conversion functions such as CInt. Named conversions must span the
    /// whole text, so int.Parse(s) + 1 is not a cast. Names come out in the source language through
    /// GetSourceTypeName.
    /// </summary>
    private static bool TryGetCastType ( string expression, out string typeName, out string genericArguments, out string arraySuffix )
    {
        typeName = "";
        genericArguments = "";
        arraySuffix = "";
        if ( App.IsCSharpCode )
        {
            // " as " must sit outside round brackets. Everything after it is the type, split into
            // name, generic arguments and suffix, so o as List<int> gives List and <int>.
            int asIndex = Parsing.IndexOfWord ( expression, " as ", 0, true );
            if ( asIndex > - 1 && ! Brackets.IsInside ( expression, asIndex, BracketKind.Round ) )
            {
                Expressions.SplitTypeName ( expression.Substring ( asIndex + " as ".Length ).Trim (), out typeName, out genericArguments, out arraySuffix );
                return true;
            }
        }
        if ( expression.IndexOf ( '(' ) == - 1 )
        {
            return false;
        }
        if ( App.DotNetInput || App.DotNetOutput )
        {
            // A leading System. is dropped, so System.Convert.ToInt32(x) and System.Int32.Parse(s)
            // hit the same tests as their short forms.
            if ( expression.IndexOf ( '.' ) > - 1 && StringUtil.StartsWithText ( expression, "System." ) )
            {
                expression = expression.Substring ( "System.".Length );
            }
        }
        if ( expression.IndexOf ( '.' ) > - 1 )
        {
            if ( App.DotNetInput || App.DotNetOutput )
            {
                if ( StringUtil.StartsWithText ( expression, "Convert.To" ) )
                {
                    int dotIndex = expression.IndexOf ( '.' );
                    // The identifier after the first dot picks the result, e.g. Convert.ToInt64
                    // gives Long. An unlisted name such as ToBase64String leaves typeName empty
                    // and falls through.
                    switch ( Identifiers.IdentifierAt ( expression, dotIndex + 1 ) )
                    {
                        case "ToString":
                        {
                            typeName = GetSourceTypeName ( BasicType.String );
                            break;
                        }
                        case "ToBoolean":
                        {
                            typeName = GetSourceTypeName ( BasicType.Boolean );
                            break;
                        }
                        case "ToDouble":
                        {
                            typeName = GetSourceTypeName ( BasicType.Double );
                            break;
                        }
                        case "ToSingle":
                        {
                            typeName = GetSourceTypeName ( BasicType.Float );
                            break;
                        }
                        case "ToChar":
                        {
                            typeName = GetSourceTypeName ( BasicType.Char );
                            break;
                        }
                        case "ToDateTime":
                        {
                            typeName = GetSourceTypeName ( BasicType.Date );
                            break;
                        }
                        case "ToDecimal":
                        {
                            typeName = GetSourceTypeName ( BasicType.Decimal );
                            break;
                        }
                        case "ToInt32":
                        {
                            typeName = GetSourceTypeName ( BasicType.Int );
                            break;
                        }
                        case "ToInt16":
                        {
                            typeName = GetSourceTypeName ( BasicType.Short );
                            break;
                        }
                        case "ToInt64":
                        {
                            typeName = GetSourceTypeName ( BasicType.Long );
                            break;
                        }
                        case "ToByte":
                        {
                            typeName = GetSourceTypeName ( BasicType.Byte );
                            break;
                        }
                        case "ToSByte":
                        {
                            typeName = GetSourceTypeName ( BasicType.SByte );
                            break;
                        }
                        case "ToUInt32":
                        {
                            typeName = GetSourceTypeName ( BasicType.UnsignedInt );
                            break;
                        }
                        case "ToUInt16":
                        {
                            typeName = GetSourceTypeName ( BasicType.UnsignedShort );
                            break;
                        }
                        case "ToUInt64":
                        {
                            typeName = GetSourceTypeName ( BasicType.UnsignedLong );
                            break;
                        }
                    }
                    if ( typeName.Length > 0 )
                    {
                        int openIndex = expression.IndexOf ( '(' );
                        if ( openIndex == - 1 )
                        {
                            return false;
                        }
                        if ( Brackets.FindClosing ( expression, openIndex ) != expression.Length - 1 )
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
        }
        // Java parse methods, each tied to its wrapper class name, are checked only under Java
        // output.
        if ( App.JavaOutput && expression.IndexOf ( '.' ) > - 1 && StringUtil.IndexOfText ( expression, ".parse" ) > - 1 )
        {
            if ( StringUtil.StartsWithText ( expression, "Boolean.parseBoolean(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Boolean );
            }
            else if ( StringUtil.StartsWithText ( expression, "Double.parseDouble(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Double );
            }
            else if ( StringUtil.StartsWithText ( expression, "Float.parseFloat(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Float );
            }
            else if ( StringUtil.StartsWithText ( expression, "Integer.parseInt(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Int );
            }
            else if ( StringUtil.StartsWithText ( expression, "Short.parseShort(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Short );
            }
            else if ( StringUtil.StartsWithText ( expression, "Long.parseLong(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Long );
            }
            else if ( StringUtil.StartsWithText ( expression, "UInteger.parseUInt(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.UnsignedInt );
            }
            else if ( StringUtil.StartsWithText ( expression, "UShort.parseUShort(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.UnsignedShort );
            }
            else if ( StringUtil.StartsWithText ( expression, "ULong.parseULong(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.UnsignedLong );
            }
            else if ( StringUtil.StartsWithText ( expression, "Byte.parseByte(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Byte );
            }
            else if ( StringUtil.StartsWithText ( expression, "SByte.parseSByte(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.SByte );
            }
            if ( typeName.Length > 0 )
            {
                int openIndex = expression.IndexOf ( '(' );
                if ( openIndex == - 1 )
                {
                    return false;
                }
                if ( Brackets.FindClosing ( expression, openIndex ) != expression.Length - 1 )
                {
                    return false;
                }
                return true;
            }
        }
        // Parse methods in C# and VB spellings; under C++ input the TempTypeNames names also
        // count.
        if ( expression.IndexOf ( '.' ) > - 1 && StringUtil.IndexOfText ( expression, ".Parse" ) > - 1 )
        {
            if ( StringUtil.StartsWithText ( expression, "bool.Parse(" ) || StringUtil.StartsWithText ( expression, "Boolean.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Boolean );
            }
            else if ( StringUtil.StartsWithText ( expression, "double.Parse(" ) || StringUtil.StartsWithText ( expression, "Double.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Double );
            }
            else if ( StringUtil.StartsWithText ( expression, "float.Parse(" ) || StringUtil.StartsWithText ( expression, "Single.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Float );
            }
            else if ( StringUtil.StartsWithText ( expression, "char.Parse(" ) || StringUtil.StartsWithText ( expression, "Char.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Char );
            }
            else if ( StringUtil.StartsWithText ( expression, "Date.Parse(" ) || StringUtil.StartsWithText ( expression, "DateTime.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Date );
            }
            else if ( StringUtil.StartsWithText ( expression, "decimal.Parse(" ) || StringUtil.StartsWithText ( expression, "Decimal.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Decimal );
            }
            else if ( StringUtil.StartsWithText ( expression, "int.Parse(" ) || StringUtil.StartsWithText ( expression, "Integer.Parse(" ) || StringUtil.StartsWithText ( expression, "Int32.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Int );
            }
            else if ( StringUtil.StartsWithText ( expression, "short.Parse(" ) || StringUtil.StartsWithText ( expression, "Short.Parse(" ) || StringUtil.StartsWithText ( expression, "Int16.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Short );
            }
            else if ( StringUtil.StartsWithText ( expression, "long.Parse(" ) || StringUtil.StartsWithText ( expression, "Long.Parse(" ) || StringUtil.StartsWithText ( expression, "Int64.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Long );
            }
            else if ( StringUtil.StartsWithText ( expression, "byte.Parse(" ) || StringUtil.StartsWithText ( expression, "Byte.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.Byte );
            }
            else if ( StringUtil.StartsWithText ( expression, "sbyte.Parse(" ) || StringUtil.StartsWithText ( expression, "SByte.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.SByte );
            }
            else if ( StringUtil.StartsWithText ( expression, "uint.Parse(" ) || StringUtil.StartsWithText ( expression, "UInteger.Parse(" ) || StringUtil.StartsWithText ( expression, "UInt32.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.UnsignedInt );
            }
            else if ( StringUtil.StartsWithText ( expression, "ushort.Parse(" ) || StringUtil.StartsWithText ( expression, "UShort.Parse(" ) || StringUtil.StartsWithText ( expression, "UInt16.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.UnsignedShort );
            }
            else if ( StringUtil.StartsWithText ( expression, "ulong.Parse(" ) || StringUtil.StartsWithText ( expression, "ULong.Parse(" ) || StringUtil.StartsWithText ( expression, "UInt64.Parse(" ) )
            {
                typeName = GetSourceTypeName ( BasicType.UnsignedLong );
            }
            else if ( App.CPlusInput )
            {
                if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempInt.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.Int );
                }
                else if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempShort.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.Short );
                }
                else if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempLong.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.Long );
                }
                else if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempUnsignedChar.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.Byte );
                }
                else if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempSignedChar.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.SByte );
                }
                else if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempUnsignedInt.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.UnsignedInt );
                }
                else if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempUnsignedShort.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.UnsignedShort );
                }
                else if ( StringUtil.StartsWithText ( expression, "TangibleCoreTempUnsignedLong.Parse(" ) )
                {
                    typeName = GetSourceTypeName ( BasicType.UnsignedLong );
                }
            }
            if ( typeName.Length > 0 )
            {
                int openIndex = expression.IndexOf ( '(' );
                if ( openIndex == - 1 )
                {
                    return false;
                }
                if ( Brackets.FindClosing ( expression, openIndex ) != expression.Length - 1 )
                {
                    return false;
                }
                return true;
            }
        }
        // A C-style cast (T)operand. The closing bracket must not end the text, so (x) alone is
        // not a cast. Trailing '*', '&' and spaces are trimmed from the type, an array rank and
        // generic arguments are set aside, and the rest must be an identifier. The operand must be
        // a single operand, so (int)a + b is not typed as the cast. For example, (List<int>)obj
        // gives List and <int>.
        if ( expression[0] == '(' )
        {
            int castClose = Brackets.FindClosing ( expression, 0 );
            if ( castClose == - 1 )
            {
                return false;
            }
            if ( castClose == expression.Length - 1 )
            {
                return false;
            }
            string castType = Brackets.Inner ( expression, 0, castClose ).TrimEnd ( new char[] { '*', '&', ' ' } );
            if ( castType.Length > 0 )
            {
                string withoutArray;
                if ( castType[castType.Length - 1] == ']' )
                {
                    int rankOpen = Brackets.FindOpening ( castType, castType.Length - 1 );
                    withoutArray = castType.Substring ( 0, rankOpen ).TrimEnd ();
                }
                else
                {
                    withoutArray = castType;
                }
                if ( withoutArray.Length > 0 )
                {
                    string baseName;
                    if ( withoutArray[withoutArray.Length - 1] == '>' )
                    {
                        int angleOpen = Brackets.FindOpeningAngle ( withoutArray, withoutArray.Length - 1 );
                        baseName = withoutArray.Substring ( 0, angleOpen ).TrimEnd ();
                    }
                    else
                    {
                        baseName = withoutArray;
                    }
                    if ( Identifiers.IsIdentifier ( baseName ) )
                    {
                        string operand = expression.Substring ( castClose + 1 ).Trim ();
                        if ( operand != Expressions.OperandAfter ( operand, - 1, OperandOptions.None ).Trim () )
                        {
                            return false;
                        }
                        Expressions.SplitTypeName ( castType, out typeName, out genericArguments, out arraySuffix );
                        return true;
                    }
                }
            }
        }
        // VB cast functions take the type as their second argument, e.g. CType(o, Form) gives
        // Form. The call must span the text and have two arguments.
        if ( StringUtil.StartsWithText ( expression, "CType(" ) || StringUtil.StartsWithText ( expression, "DirectCast(" ) || StringUtil.StartsWithText ( expression, "TryCast(" ) || StringUtil.StartsWithText ( expression, "CTypeDynamic(" ) )
        {
            int openIndex = expression.IndexOf ( '(' );
            if ( openIndex == - 1 )
            {
                return false;
            }
            int closeIndex = Brackets.FindClosing ( expression, openIndex );
            if ( closeIndex != expression.Length - 1 )
            {
                return false;
            }
            string arguments = Brackets.Inner ( expression, openIndex, closeIndex );
            if ( arguments.Length > 0 )
            {
                string[] argumentList = Parsing.SplitCode ( arguments, ',', false );
                if ( argumentList.Length == 2 )
                {
                    Expressions.SplitTypeName ( argumentList[1].Trim (), out typeName, out genericArguments, out arraySuffix );
                    return true;
                }
            }
        }
        // VB conversion functions must also span the whole text: CInt(x) gives Int, but CInt(x) +
        // 1 does not.
        if ( StringUtil.StartsWithText ( expression, "CStr(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.String );
        }
        else if ( StringUtil.StartsWithText ( expression, "CObj(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Object );
        }
        else if ( StringUtil.StartsWithText ( expression, "CBool(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Boolean );
        }
        else if ( StringUtil.StartsWithText ( expression, "CDbl(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Double );
        }
        else if ( StringUtil.StartsWithText ( expression, "CSng(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Float );
        }
        else if ( StringUtil.StartsWithText ( expression, "CChar(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Char );
        }
        else if ( StringUtil.StartsWithText ( expression, "CDate(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Date );
        }
        else if ( StringUtil.StartsWithText ( expression, "CDec(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Decimal );
        }
        else if ( StringUtil.StartsWithText ( expression, "CInt(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Int );
        }
        else if ( StringUtil.StartsWithText ( expression, "CShort(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Short );
        }
        else if ( StringUtil.StartsWithText ( expression, "CLng(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Long );
        }
        else if ( StringUtil.StartsWithText ( expression, "CByte(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.Byte );
        }
        else if ( StringUtil.StartsWithText ( expression, "CSByte(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.SByte );
        }
        else if ( StringUtil.StartsWithText ( expression, "CUInt(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.UnsignedInt );
        }
        else if ( StringUtil.StartsWithText ( expression, "CUShort(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.UnsignedShort );
        }
        else if ( StringUtil.StartsWithText ( expression, "CULng(" ) )
        {
            typeName = GetSourceTypeName ( BasicType.UnsignedLong );
        }
        if ( typeName.Length > 0 )
        {
            int openIndex = expression.IndexOf ( '(' );
            if ( openIndex == - 1 )
            {
                return false;
            }
            if ( Brackets.FindClosing ( expression, openIndex ) != expression.Length - 1 )
            {
                return false;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Already qualified names, System. under C# or VB and java. under Java, are returned as they
    /// are. Otherwise the symbol table is asked for a type with that name and arity, and its
    /// FullName is returned. Unknown names come back unchanged.
    /// </summary>
    public static string GetFullTypeName ( string typeName, int arity )
    {
        if ( typeName.IndexOf ( '.' ) > - 1 )
        {
            if ( App.IsCSharpCode || App.IsVBCode )
            {
                if ( StringUtil.StartsWithText ( typeName, "System." ) )
                {
                    return typeName;
                }
            }
            if ( App.IsJavaCode && StringUtil.StartsWithText ( typeName, "java." ) )
            {
                return typeName;
            }
        }
        TypeDefinition definition;
        if ( Symbols.Current.TryFindType ( typeName, arity, out definition ) )
        {
            return definition.FullName;
        }
        return typeName;
    }
    /// <summary>
    /// Normalizes the name and tries an exact key. It then makes three passes over the keys in
    /// enumeration order: current namespace, explicit imports, imported namespaces. The first key
    /// matching in the earliest pass wins, and an empty name gives default(T).
    /// </summary>
    public static T FindByTypeName < T > ( string typeName, System.Collections.Generic.Dictionary<string, T> types )
    {
        if ( typeName.Length == 0 )
        {
            return default ( T );
        }
        NormalizeTypeName ( ref typeName );
        T found;
        if ( types.TryGetValue ( typeName, out found ) )
        {
            return found;
        }
        foreach ( string key in types.Keys )
        {
            string candidate = key;
            NormalizeCandidateName ( ref candidate );
            if ( MatchesInNamespace ( typeName, candidate, SourceContext.Current.CurrentNamespace ) )
            {
                return types[key];
            }
        }
        foreach ( string key in types.Keys )
        {
            string candidate = key;
            NormalizeCandidateName ( ref candidate );
            if ( MatchesImport ( typeName, candidate, SourceContext.Current.Imports ) )
            {
                return types[key];
            }
        }
        foreach ( string key in types.Keys )
        {
            string candidate = key;
            NormalizeCandidateName ( ref candidate );
            if ( MatchesImportedNamespace ( typeName, candidate, TypeNames.ImportedNamespaces ) )
            {
                return types[key];
            }
        }
        return default ( T );
    }
    /// <summary>
    /// The same search over code elements, with an exact full-name pass first. An arity of -1
    /// accepts any element; any other value needs an equal Arity.
    /// </summary>
    public static T FindByTypeName < T > ( string typeName, int arity, System.Collections.Generic.List<T> elements ) where T : CodeElement
    {
        if ( typeName.Length == 0 )
        {
            return default ( T );
        }
        NormalizeTypeName ( ref typeName );
        foreach ( T element in elements )
        {
            if ( arity == - 1 || element.Arity == arity )
            {
                string candidate = element.FullName;
                NormalizeCandidateName ( ref candidate );
                if ( typeName == candidate )
                {
                    return element;
                }
            }
        }
        foreach ( T element in elements )
        {
            if ( arity == - 1 || element.Arity == arity )
            {
                string candidate = element.FullName;
                NormalizeCandidateName ( ref candidate );
                if ( MatchesInNamespace ( typeName, candidate, SourceContext.Current.CurrentNamespace ) )
                {
                    return element;
                }
            }
        }
        foreach ( T element in elements )
        {
            if ( arity == - 1 || element.Arity == arity )
            {
                string candidate = element.FullName;
                NormalizeCandidateName ( ref candidate );
                if ( MatchesImport ( typeName, candidate, SourceContext.Current.Imports ) )
                {
                    return element;
                }
            }
        }
        foreach ( T element in elements )
        {
            if ( arity == - 1 || element.Arity == arity )
            {
                string candidate = element.FullName;
                NormalizeCandidateName ( ref candidate );
                if ( MatchesImportedNamespace ( typeName, candidate, TypeNames.ImportedNamespaces ) )
                {
                    return element;
                }
            }
        }
        return default ( T );
    }
    private static void NormalizeTypeName ( ref string typeName )
    {
        TypeNames.Normalize ( ref typeName, false );
    }
    private static void NormalizeCandidateName ( ref string candidate )
    {
    }
    /// <summary>
    /// Under Java imports, a bare name matches a java.util candidate in each package whose import
    /// option is on, e.g. List and java.util.List with UtilPackage set. After normalizing, a
    /// System-qualified name is compared with the candidate as passed through
    /// SystemTypeNames.Qualify. Exact, namespace, import and imported-namespace tests follow.
    /// </summary>
    public static bool IsSameType ( string typeName, string candidate )
    {
        if ( App.UsesJavaImports && StringUtil.StartsWithText ( candidate, "java.util." ) )
        {
            if ( Options.JavaImports.UtilPackage && "java.util." + typeName == candidate )
            {
                return true;
            }
            if ( Options.JavaImports.ConcurrentPackage && "java.util.concurrent." + typeName == candidate )
            {
                return true;
            }
            if ( Options.JavaImports.FunctionPackage && "java.util.function." + typeName == candidate )
            {
                return true;
            }
            if ( Options.JavaImports.StreamPackage && "java.util.stream." + typeName == candidate )
            {
                return true;
            }
        }
        NormalizeTypeName ( ref typeName );
        NormalizeCandidateName ( ref candidate );
        if ( StringUtil.StartsWithText ( typeName, "System." ) && ! StringUtil.StartsWithText ( candidate, "System." ) )
        {
            candidate = JavaToVBConverter.SystemTypeNames.Qualify ( candidate );
        }
        if ( typeName == candidate )
        {
            return true;
        }
        if ( MatchesInNamespace ( typeName, candidate, SourceContext.Current.CurrentNamespace ) )
        {
            return true;
        }
        if ( MatchesImport ( typeName, candidate, SourceContext.Current.Imports ) )
        {
            return true;
        }
        if ( MatchesImportedNamespace ( typeName, candidate, TypeNames.ImportedNamespaces ) )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Two spellings of one basic type match, e.g. int and System.Int32 under C# input; a name with
    /// no basic type never matches.
    /// </summary>
    private static bool IsSameBasicType ( string typeName, string candidate )
    {
        BasicType type = GetBasicType ( typeName );
        if ( type != BasicType.None && GetBasicType ( candidate ) == type )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tests whether typeName, written inside namespaceName, can mean candidate. Candidate must be
    /// at least as long as typeName, and java.lang.X matches X. An empty typeName matches the
    /// namespace or one enclosing it. With no namespace, a qualified name ending in the candidate
    /// matches. Otherwise the name is qualified with each namespace prefix in turn. Finally, equal
    /// basic types match.
    /// </summary>
    private static bool MatchesInNamespace ( string typeName, string candidate, string namespaceName )
    {
        if ( candidate.Length >= typeName.Length )
        {
            if ( candidate.IndexOf ( '.' ) > - 1 && candidate == "java.lang." + typeName )
            {
                return true;
            }
            if ( typeName.Length == 0 )
            {
                if ( namespaceName == candidate )
                {
                    return true;
                }
                if ( namespaceName.IndexOf ( '.' ) > - 1 && StringUtil.StartsWithText ( namespaceName, candidate + "." ) )
                {
                    return true;
                }
            }
            else if ( namespaceName.Length == 0 )
            {
                if ( typeName.IndexOf ( '.' ) > - 1 && StringUtil.EndsWithText ( typeName, "." + candidate ) )
                {
                    return true;
                }
            }
            else if ( namespaceName.IndexOf ( '.' ) > - 1 )
            {
                // A root namespace has its dots hidden as '*' before splitting, so it stays one
                // part: root A.B with relative C gives the parts A.B and C. Without a root, the
                // namespace itself is split.
                string[] namespaceParts;
                string rootNamespace = "";
                rootNamespace = SourceContext.Current.RootNamespace;
                if ( rootNamespace.Length > 0 )
                {
                    string relativeNamespace = SourceContext.Current.RelativeNamespace;
                    if ( relativeNamespace.Length > 0 )
                    {
                        namespaceParts = Parsing.SplitCode ( rootNamespace.Replace ( '.', '*' ) + "." + relativeNamespace, '.', false );
                        namespaceParts[0] = namespaceParts[0].Replace ( '*', '.' );
                    }
                    else
                    {
                        namespaceParts = new string[] { rootNamespace };
                    }
                }
                else
                {
                    namespaceParts = Parsing.SplitCode ( namespaceName, '.', false );
                }
                string prefix = "";
                // For each part, a name that already starts with it is tried as prefix plus name;
                // otherwise the part joins the prefix first. In namespace Outer.Inner, Item is
                // tried as Outer.Item, then as Outer.Inner.Item. A suffix match against the
                // candidate also counts.
                for ( int partIndex = 0; partIndex < namespaceParts.Length; partIndex ++ )
                {
                    if ( App.VBInput && ( Parsing.EqualsIgnoreCase ( typeName, namespaceParts[partIndex] ) || typeName.IndexOf ( '.' ) > - 1 && Parsing.MatchesAt ( typeName, 0, namespaceParts[partIndex] + ".", false, false, false ) ) || ! App.VBInput && ( typeName == namespaceParts[partIndex] || typeName.IndexOf ( '.' ) > - 1 && StringUtil.StartsWithText ( typeName, namespaceParts[partIndex] + "." ) ) )
                    {
                        if ( App.VBInput )
                        {
                            string qualified = prefix + typeName;
                            if ( Parsing.EqualsIgnoreCase ( qualified, candidate ) )
                            {
                                return true;
                            }
                            if ( Parsing.MatchesBefore ( qualified, - 1, "." + candidate, false, false, false ) )
                            {
                                return true;
                            }
                        }
                        else if ( App.JavaInput )
                        {
                            string qualified = prefix + typeName;
                            if ( qualified == candidate )
                            {
                                return true;
                            }
                            // Under Java input, a qualified text under the root namespace must
                            // match exactly; a suffix match is accepted only outside it.
                            if ( ! StringUtil.StartsWithText ( qualified, rootNamespace + "." ) && StringUtil.EndsWithText ( qualified, "." + candidate ) )
                            {
                                return true;
                            }
                        }
                        else
                        {
                            string qualified = prefix + typeName;
                            if ( qualified == candidate )
                            {
                                return true;
                            }
                            if ( StringUtil.EndsWithText ( qualified, "." + candidate ) )
                            {
                                return true;
                            }
                        }
                        if ( partIndex < namespaceParts.Length - 1 )
                        {
                            prefix = prefix + namespaceParts[partIndex] + ".";
                            string qualified = prefix + typeName;
                            if ( App.VBInput )
                            {
                                if ( Parsing.EqualsIgnoreCase ( qualified, candidate ) )
                                {
                                    return true;
                                }
                                if ( Parsing.MatchesBefore ( qualified, - 1, "." + candidate, false, false, false ) )
                                {
                                    return true;
                                }
                            }
                            else if ( App.JavaInput )
                            {
                                if ( qualified == candidate )
                                {
                                    return true;
                                }
                                if ( ! StringUtil.StartsWithText ( qualified, rootNamespace + "." ) && StringUtil.EndsWithText ( qualified, "." + candidate ) )
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if ( qualified == candidate )
                                {
                                    return true;
                                }
                                if ( StringUtil.EndsWithText ( qualified, "." + candidate ) )
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        prefix = prefix + namespaceParts[partIndex] + ".";
                        string qualified = prefix + typeName;
                        if ( qualified == candidate )
                        {
                            return true;
                        }
                        if ( ! StringUtil.StartsWithText ( qualified, rootNamespace + "." ) && StringUtil.EndsWithText ( qualified, "." + candidate ) )
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                // For a single-part namespace, a name already qualified with it and ending in the
                // candidate matches. So does namespace + "." + name when it equals or ends in the
                // candidate.
                if ( App.VBInput && Parsing.MatchesAt ( typeName, 0, namespaceName + ".", false, false, false ) && Parsing.MatchesBefore ( typeName, - 1, "." + candidate, false, false, false ) )
                {
                    return true;
                }
                if ( ! App.VBInput && StringUtil.StartsWithText ( typeName, namespaceName + "." ) && StringUtil.EndsWithText ( typeName, "." + candidate ) )
                {
                    return true;
                }
                string qualified = namespaceName + "." + typeName;
                if ( qualified == candidate )
                {
                    return true;
                }
                if ( StringUtil.EndsWithText ( qualified, "." + candidate ) )
                {
                    return true;
                }
            }
        }
        // Two spellings of one basic type are the same type.
        if ( typeName.Length > 0 && IsSameBasicType ( typeName, candidate ) )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tests the imported namespaces one by one, skipping empty ones. An empty typeName matches a
    /// candidate equal to the import. It also matches a candidate with no namespace part per
    /// GetNamespacePart that is the first segment of a dotted import. Otherwise the candidate must
    /// end in "." plus typeName. It then matches when its namespace equals or encloses the import,
    /// or when it is the import followed by just the name. For example, import System.Text, name
    /// StringBuilder, candidate System.Text.StringBuilder matches.
    /// </summary>
    private static bool MatchesImportedNamespace ( string typeName, string candidate, System.Collections.Generic.List<string> namespaces )
    {
        if ( candidate.Length < typeName.Length )
        {
            return false;
        }
        if ( namespaces == null )
        {
            return false;
        }
        foreach ( string importedNamespace in namespaces )
        {
            if ( importedNamespace.Length != 0 )
            {
                if ( typeName.Length == 0 )
                {
                    if ( importedNamespace == candidate )
                    {
                        return true;
                    }
                    if ( Expressions.GetNamespacePart ( candidate ).Length != 0 || importedNamespace.IndexOf ( '.' ) <= - 1 || ! StringUtil.StartsWithText ( importedNamespace, candidate + "." ) )
                    {
                        continue;
                    }
                    return true;
                }
                if ( candidate.IndexOf ( '.' ) > - 1 && StringUtil.EndsWithText ( candidate, "." + typeName ) )
                {
                    string candidateNamespace = Expressions.GetNamespacePart ( candidate );
                    if ( candidateNamespace.Length == 0 )
                    {
                        if ( importedNamespace == candidate || StringUtil.StartsWithText ( importedNamespace, candidate + "." ) )
                        {
                            return true;
                        }
                    }
                    else if ( importedNamespace == candidateNamespace || StringUtil.StartsWithText ( importedNamespace, candidateNamespace + "." ) )
                    {
                        return true;
                    }
                    if ( StringUtil.StartsWithText ( candidate, importedNamespace + "." ) && importedNamespace.Length + typeName.Length + 1 >= candidate.Length )
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Tests explicit imports. A nested type of the current context matches first. Then, for a
    /// dotted candidate, import + "." + typeName equal to the candidate matches, e.g. import
    /// java.util, List and java.util.List. An empty typeName matches any candidate under an import.
    /// </summary>
    private static bool MatchesImport ( string typeName, string candidate, System.Collections.Generic.List<string> imports )
    {
        if ( candidate.Length < typeName.Length )
        {
            return false;
        }
        if ( SourceContext.Current.IsNestedTypeOf ( typeName, candidate ) )
        {
            return true;
        }
        if ( imports == null )
        {
            return false;
        }
        if ( candidate.IndexOf ( '.' ) > - 1 )
        {
            foreach ( string import in imports )
            {
                if ( typeName.Length == 0 )
                {
                    if ( ! StringUtil.StartsWithText ( candidate, import + "." ) )
                    {
                        continue;
                    }
                    return true;
                }
                if ( import + "." + typeName == candidate )
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Classifies the operator touching the span from startIndex to endIndex. A following '.', '['
    /// or '(' means the span begins a longer operand, and nothing is classified. The operator
    /// before the span is read first. Single &amp; or |, and ^, are bitwise; + - / * arithmetic;
    /// &lt;, &lt;= and &gt;= comparisons; &gt; too unless it closes Nullable&lt;...&gt; or
    /// optional&lt;...&gt;. If none applies and '.', ']' or ')' do not precede the span, the
    /// operator after it is read the same way.
    /// </summary>
    public static void AnalyzeOperatorContext ( string expression, int startIndex, int endIndex )
    {
        char next;
        if ( endIndex == expression.Length )
        {
            next = '\0';
        }
        else
        {
            next = Parsing.NextNonSpace ( expression, endIndex );
        }
        switch ( next )
        {
            case '.':
            case '[':
            case '(':
            {
                break;
            }
            default:
            {
                string before = expression.Substring ( 0, startIndex ).TrimEnd ();
                bool isBitwise = false;
                bool isArithmetic = false;
                bool isComparison = false;
                if ( StringUtil.EndsWithChar ( before, '&' ) && ! StringUtil.EndsWithText ( before, "&&" ) )
                {
                    isBitwise = true;
                }
                else if ( StringUtil.EndsWithChar ( before, '|' ) && ! StringUtil.EndsWithText ( before, "||" ) )
                {
                    isBitwise = true;
                }
                else if ( StringUtil.EndsWithChar ( before, '^' ) )
                {
                    isBitwise = true;
                }
                else if ( StringUtil.EndsWithChar ( before, '+' ) || StringUtil.EndsWithChar ( before, '-' ) || StringUtil.EndsWithChar ( before, '/' ) || StringUtil.EndsWithChar ( before, '*' ) )
                {
                    isArithmetic = true;
                }
                else if ( StringUtil.EndsWithText ( before, ">=" ) || StringUtil.EndsWithText ( before, "<=" ) || ( StringUtil.EndsWithChar ( before, '<' ) && ! StringUtil.EndsWithText ( before, "<<" ) ) )
                {
                    isComparison = true;
                }
                else if ( StringUtil.EndsWithChar ( before, '>' ) )
                {
                    // LastIndexOfText finds the '>' in front of the span, and its paired '<' shows
                    // whether it closes a type argument list.
                    int greaterIndex = StringUtil.LastIndexOfText ( expression, ">", startIndex );
                    int angleOpen = Brackets.FindOpeningAngle ( expression, greaterIndex );
                    bool isNullableType = false;
                    if ( angleOpen > - 1 )
                    {
                        string genericName = expression.Substring ( 0, angleOpen ).TrimEnd ();
                        if ( StringUtil.EndsWithText ( genericName, "Nullable" ) || StringUtil.EndsWithText ( genericName, "optional" ) )
                        {
                            isNullableType = true;
                        }
                    }
                    if ( ! isNullableType )
                    {
                        isComparison = true;
                    }
                }
                if ( endIndex < expression.Length && ! isBitwise && ! isComparison && ! isArithmetic )
                {
                    char previous;
                    if ( startIndex == 0 )
                    {
                        previous = '\0';
                    }
                    else
                    {
                        previous = Parsing.PreviousNonSpace ( expression, startIndex - 1 );
                    }
                    switch ( previous )
                    {
                        case '.':
                        case ']':
                        case ')':
                        {
                            break;
                        }
                        default:
                        {
                            string after = expression.Substring ( endIndex ).TrimStart ();
                            if ( StringUtil.StartsWithChar ( after, '&' ) && ! StringUtil.StartsWithText ( after, "&&" ) )
                            {
                                isBitwise = true;
                            }
                            else if ( StringUtil.StartsWithChar ( after, '|' ) && ! StringUtil.StartsWithText ( after, "||" ) )
                            {
                                isBitwise = true;
                            }
                            else if ( StringUtil.StartsWithChar ( after, '^' ) )
                            {
                                isBitwise = true;
                            }
                            else if ( StringUtil.StartsWithChar ( after, '+' ) || StringUtil.StartsWithChar ( after, '-' ) || StringUtil.StartsWithChar ( after, '/' ) || StringUtil.StartsWithChar ( after, '*' ) )
                            {
                                isArithmetic = true;
                            }
                            else
                            {
                                string comparisonOperator = "";
                                if ( StringUtil.StartsWithText ( after, ">=" ) )
                                {
                                    comparisonOperator = ">=";
                                }
                                else if ( StringUtil.StartsWithChar ( after, '>' ) )
                                {
                                    comparisonOperator = ">";
                                }
                                else if ( StringUtil.StartsWithText ( after, "<=" ) )
                                {
                                    comparisonOperator = "<=";
                                }
                                else if ( StringUtil.StartsWithChar ( after, '<' ) && ! StringUtil.StartsWithText ( after, "<<" ) )
                                {
                                    comparisonOperator = "<";
                                }
                                else
                                {
                                    comparisonOperator = "";
                                }
                                // A following comparison counts only when its right operand is
                                // present and is not the null keyword, so x < y counts while x >
                                // null does not.
                                if ( comparisonOperator.Length > 0 )
                                {
                                    int operatorIndex = StringUtil.IndexOfText ( expression, comparisonOperator, endIndex );
                                    string operand = Expressions.OperandAfter ( expression, operatorIndex + comparisonOperator.Length - 1, OperandOptions.None ).Trim ();
                                    if ( operand.Length > 0 && operand != App.NullKeyword )
                                    {
                                        isComparison = true;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Matches Nullable or System.Nullable by name, and std.optional under C++ output; the generic
    /// arguments are not inspected here.
    /// </summary>
    public static bool IsNullableTypeName ( string typeName )
    {
        if ( typeName.Length > 0 )
        {
            if ( typeName == "Nullable" || typeName == "System.Nullable" )
            {
                return true;
            }
            if ( App.CPlusOutput && typeName == "std.optional" )
            {
                return true;
            }
        }
        return false;
    }
    public static bool IsNullableExpression ( string expression )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        if ( TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && IsNullableTypeName ( typeName ) )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// underlyingType receives the first generic argument, e.g. int for Nullable&lt;int&gt;. A
    /// nullable type without arguments gives false.
    /// </summary>
    public static bool IsNullableExpression ( string expression, out string underlyingType )
    {
        underlyingType = "";
        string typeName;
        string genericArguments;
        string arraySuffix;
        if ( TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && IsNullableTypeName ( typeName ) && genericArguments.Length > 0 )
        {
            underlyingType = GenericArguments.GetArgument ( genericArguments, 0 );
            return true;
        }
        return false;
    }
    /// <summary>
    /// An expression with no type found gives false, so false here does not mean nullable.
    /// </summary>
    public static bool IsNonNullableExpression ( string expression )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        return TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && ! IsNullableTypeName ( typeName );
    }
    /// <summary>
    /// True for Nullable of a numeric type, judged by its first generic argument.
    /// </summary>
    public static bool IsNullableNumeric ( string expression )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        return TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && IsNullableTypeName ( typeName ) && IsNumericType ( GenericArguments.GetArgument ( genericArguments, 0 ) );
    }
    public static bool IsNullableNumeric ( string typeName, string genericArguments )
    {
        return IsNullableTypeName ( typeName ) && IsNumericType ( GenericArguments.GetArgument ( genericArguments, 0 ) );
    }
    public static bool IsIntegerOrNullableIntegerExpression ( string expression )
    {
        string typeName;
        string genericArguments;
        string arraySuffix;
        return TryGetExpressionType ( expression, out typeName, out genericArguments, out arraySuffix, false, false ) && IsIntegerOrNullableInteger ( typeName, genericArguments );
    }
    public static bool IsIntegerOrNullableInteger ( string typeName, string genericArguments )
    {
        BasicType type;
        return IsIntegerOrNullableInteger ( typeName, genericArguments, out type );
    }
    /// <summary>
    /// A generic type other than a nullable one fails, e.g. List&lt;int&gt;. Nullable&lt;long&gt;
    /// gives Long through its argument, and plain int gives Int.
    /// </summary>
    public static bool IsIntegerOrNullableInteger ( string typeName, string genericArguments, out BasicType type )
    {
        string valueTypeName;
        if ( genericArguments.Length > 0 )
        {
            if ( IsNullableTypeName ( typeName ) )
            {
                valueTypeName = GenericArguments.GetArgument ( genericArguments, 0 );
            }
            else
            {
                type = BasicType.None;
                return false;
            }
        }
        else
        {
            valueTypeName = typeName;
        }
        return IsIntegerType ( valueTypeName, out type );
    }
    /// <summary>
    /// Same rule for Boolean: plain bool, or a nullable wrapper of it.
    /// </summary>
    public static bool IsBooleanOrNullableBoolean ( string typeName, string genericArguments )
    {
        string valueTypeName;
        if ( genericArguments.Length > 0 )
        {
            if ( IsNullableTypeName ( typeName ) )
            {
                valueTypeName = GenericArguments.GetArgument ( genericArguments, 0 );
            }
            else
            {
                return false;
            }
        }
        else
        {
            valueTypeName = typeName;
        }
        return GetBasicType ( valueTypeName ) == BasicType.Boolean;
    }
    /// <summary>
    /// Same rule for Char.
    /// </summary>
    public static bool IsCharOrNullableChar ( string typeName, string genericArguments )
    {
        string valueTypeName;
        if ( genericArguments.Length > 0 )
        {
            if ( IsNullableTypeName ( typeName ) )
            {
                valueTypeName = GenericArguments.GetArgument ( genericArguments, 0 );
            }
            else
            {
                return false;
            }
        }
        else
        {
            valueTypeName = typeName;
        }
        return GetBasicType ( valueTypeName ) == BasicType.Char;
    }
    /// <summary>
    /// One integerMethods entry; Matches is given the callee text before the argument list.
    /// </summary>
    private class MethodReturnType
    {
        private readonly string name;
        private readonly BasicType returnType;
        private readonly bool qualifiedOnly;
        public MethodReturnType ( string name, BasicType returnType, bool qualifiedOnly )
        {
            this.name = name;
            this.returnType = returnType;
            this.qualifiedOnly = qualifiedOnly;
        }
        /// <summary>
        /// With a dot present, the callee must end in "." plus the name, e.g. list.Count for Count.
        /// Entries not marked qualifiedOnly also match a callee ending in the name without a dot,
        /// e.g. len for len(items). VB input uses Parsing.MatchesBefore for these suffix tests.
        /// </summary>
        public bool Matches ( string methodExpression, out BasicType type )
        {
            if ( methodExpression.IndexOf ( '.' ) > - 1 )
            {
                if ( App.VBInput )
                {
                    if ( Parsing.MatchesBefore ( methodExpression, - 1, "." + name, false, false, false ) )
                    {
                        type = returnType;
                        return true;
                    }
                }
                else if ( StringUtil.EndsWithText ( methodExpression, "." + name ) )
                {
                    type = returnType;
                    return true;
                }
            }
            if ( ! qualifiedOnly )
            {
                if ( App.VBInput )
                {
                    if ( Parsing.MatchesBefore ( methodExpression, - 1, name, false, false, false ) )
                    {
                        type = returnType;
                        return true;
                    }
                }
                else if ( StringUtil.EndsWithText ( methodExpression, name ) )
                {
                    type = returnType;
                    return true;
                }
            }
            type = BasicType.None;
            return false;
        }
    }
    /// <summary>
    /// The names listed in the cplus lists and in IsValueTypeKeyword; Prefix is the start they
    /// share.
    /// </summary>
    internal static class TempTypeNames
    {
        public const string Prefix = "TangibleCoreTemp";
        public const string SignedChar = "TangibleCoreTempSignedChar";
        public const string UnsignedChar = "TangibleCoreTempUnsignedChar";
        public const string Short = "TangibleCoreTempShort";
        public const string Int = "TangibleCoreTempInt";
        public const string Long = "TangibleCoreTempLong";
        public const string UnsignedInt = "TangibleCoreTempUnsignedInt";
        public const string UnsignedLong = "TangibleCoreTempUnsignedLong";
        public const string UnsignedShort = "TangibleCoreTempUnsignedShort";
    }
    /// <summary>
    /// Unary sign characters that TryGetOperatorType removes when they follow another arithmetic
    /// operator.
    /// </summary>
    private static readonly char[] signChars = new char[] { '+', '-' };
}
