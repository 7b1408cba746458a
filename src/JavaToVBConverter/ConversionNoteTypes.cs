global using NoteKind = ConversionWarning;
global using NoteType = ConversionWarning;
global using WarningTopic = ConversionWarning;
global using Copyright_LorriVik_g346 = ConversionStatus;
global using WarningKind = ConversionStatus;
global using ProblemType = ConversionStatus;
global using _g347 = StatusMessageInfo;
global using OutputBlock = StatusMessageInfo;
global using ProblemDescription = StatusMessageInfo;
global using _g2189 = StatusType;
global using OutputKind = StatusType;
global using ProblemSeverity = StatusType;
global using WarningType = StatusType;

/// <summary>The kinds of ConversionWarning without their target suffix, as the message tables name them.</summary>
internal enum ConversionStatus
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
	ThisUsedInAnonymousInnerClass,
	Strictfp,
	AnonymousInnerClassCouldNotBeConverted,
	OriginalVariableMarkedFinal,
	TypesWithinEnumsAreNotConverted,
	GenericSuperConstraint,
	StaticInitializerButNoClass,
	FinalCatchParameter,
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
	LibraryIsSpecifiedInDllImportAttribute,
	InstanceOfOperatorPatternVariable,
	CasePatternVariable,
	SealedInterface,
	NonSealedClass,
	RecordsNotConverted
}

internal enum StatusType
{
	ToDo,
	Warning,
	Note
}

internal class StatusMessageInfo
{
	public string Text { get; }
	public StatusType Type { get; }
	/// <summary>The original Java line is written after the message (the converted line no longer shows what the message is about).</summary>
	public bool ShowOriginalLine { get; }

	public StatusMessageInfo(string text, StatusType type, bool showOriginalLine)
	{
		Text = text;
		Type = type;
		ShowOriginalLine = showOriginalLine;
	}
}
