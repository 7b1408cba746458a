/// <summary>
/// Declares enumerations for categories such as conversion issues, comment kinds, name casings,
/// helper classes, name conflicts, accessor prefixes, known interfaces and functional interface
/// types. Every member takes an implicit integer value counted from zero in declaration order.
/// Inserting or reordering members therefore shifts the values of those after it, and the default
/// value of each type is its first member. ConversionIssue has 60 members, numbered 0 to 59.
/// </summary>
public enum ConversionIssue
{
    InvalidSyntax,
    AssignmentsWithinExpressions,
    ExtractedAssignmentWithinExpression,
    PossibleIntegerDivision,
    UnderscoreIdentifier,
    MethodReferenceConstructorSyntax,
    MethodReferenceArbitraryObjectSyntax,
    WildcardGenericsInConstructorParametersSimplified,
    RectangularArrayInitialization,
    IteratorContext,
    JavaFormatSpecifierCannotBeConverted,
    DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth,
    MostJavaAnnotationsWillNotHaveDirectEquivalents,
    WildcardGenerics,
    MultiCatch,
    NonOrdinalEnumValueConstruction,
    EnumField,
    EnumMethod,
    WildcardGenericsInConstructorParameters,
    CannotDetermineWhichOverloadOfRemoveMethodIsUsed,
    JavaStreamCollectors,
    ListEqualsNotIdenticalToSequenceEqual,
    TypeFullNameNotEquivalentToJavaClassName,
    TypeFullNameNotEquivalentToJavaClassCanonicalName,
    EnumeratorsInDotNetDontAllowAlteringCollection,
    StackIndexing,
    NoDoNetStringBuilderReverse,
    NoDoNetLinkedListRemoveMethod,
    NoDoNetLinkedListTwoParameterAddMethod,
    NoDoNetDictionaryContainsValueMethod,
    MethodThrowsClause,
    IteratorRemove,
    InstanceOfOperatorPatternVariable,
    SealedInterface,
    NonSealedClass,
    ThisUsedInAnonymousInnerClass,
    Strictfp,
    AnonymousInnerClassCouldNotBeConverted,
    OriginalVariableMarkedFinal,
    TypesWithinEnumsAreNotConverted,
    GenericSuperConstraint,
    FinalCatchParameter,
    CasePatternVariable,
    RecordsNotConverted,
    StaticInitializerButNoClass,
    EnumMemberValueSpecificClassBody,
    EnumMemberLambdaInConstructorCall,
    FinalParameter,
    SwitchExpressionNotConverted,
    NoEquivalentToInterfaceDefaultMethods,
    NoEquivalentToInterfacePrivateMethods,
    NoEquivalentToInterfaceStaticMethods,
    AnnotationDefinitions,
    InterfacesCannotContainFields,
    FallThroughFromNonEmptyCase,
    ConstructorDeclaredOutsideOfClass,
    ReplaceUnknownWithDllName,
    ImportStaticStatementCannotBeConverted,
    LocalClasses,
    LibraryIsSpecifiedInDllImportAttribute
}

/// <summary>
/// Note is 0, so an unset CommentKind reads as Note.
/// </summary>
public enum CommentKind
{
    Note,
    Warning,
    ToDo
}

/// <summary>
/// None is last, with value 4, so default(NameCasing) is LowerCamelCase, not None. Code that means
/// no casing has to assign None explicitly.
/// </summary>
public enum NameCasing
{
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps,
    None
}

/// <summary>
/// None comes first, so an unset HelperClass reads as None. OtherHelper is 8.
/// </summary>
internal enum HelperClass
{
    None,
    ArrayHelper,
    DateTimeHelper,
    HashMapHelper,
    CollectionHelper,
    ListHelper,
    StringHelper,
    MathHelper,
    OtherHelper
}

/// <summary>
/// None is 0, which is the value of an unset NameConflict.
/// </summary>
internal enum NameConflict
{
    None,
    SameNameAsType,
    FieldSameNameAsOtherClassMember,
    SameNameAsEnclosingMethod,
    SameNameOtherLocal,
    LocalSameNameAsClassMember,
    SameNameLocalAsMethodGenericTypeParameter,
    SameNameFieldAsClassGenericTypeParameter
}

/// <summary>
/// None is 0, and Get, Set and Is are 1 to 3.
/// </summary>
internal enum AccessorPrefix
{
    None,
    Get,
    Set,
    Is
}

/// <summary>
/// None is 0 and so is the default.
/// </summary>
internal enum KnownInterface
{
    None,
    Iterable,
    Comparator,
    Comparable,
    Map,
    List,
    Collection,
    Closeable
}

/// <summary>
/// None is 0 and the default, and the other 43 members follow it in declaration order.
/// </summary>
internal enum FunctionalInterfaceType
{
    None,
    Consumer,
    BiConsumer,
    IntConsumer,
    DoubleConsumer,
    LongConsumer,
    ObjIntConsumer,
    ObjDoubleConsumer,
    ObjLongConsumer,
    Predicate,
    BiPredicate,
    IntPredicate,
    DoublePredicate,
    LongPredicate,
    Supplier,
    LongSupplier,
    DoubleSupplier,
    BooleanSupplier,
    IntSupplier,
    BinaryOperator,
    UnaryOperator,
    DoubleBinaryOperator,
    DoubleUnaryOperator,
    IntBinaryOperator,
    IntUnaryOperator,
    LongBinaryOperator,
    LongUnaryOperator,
    Function,
    BiFunction,
    IntFunction,
    DoubleFunction,
    LongFunction,
    DoubleToIntFunction,
    DoubleToLongFunction,
    IntToDoubleFunction,
    IntToLongFunction,
    LongToDoubleFunction,
    LongToIntFunction,
    ToDoubleBiFunction,
    ToDoubleFunction,
    ToIntBiFunction,
    ToIntFunction,
    ToLongBiFunction,
    ToLongFunction
}

/// <summary>
/// Has two values, and OriginalCode is 0, so it is the default.
/// </summary>
internal enum CodeVersion
{
    OriginalCode,
    ConvertedCode
}
