/// <summary>
/// Registers, for each conversion issue, a message text, a CommentKind and a boolean flag in a
/// dictionary the caller supplies. AddMessages can run only once per dictionary, because
/// Dictionary.Add throws ArgumentException when a key is already present. Several texts are built
/// at call time from App._g102, App.ProductName and App._g25, so their wording follows those values
/// as they stand when AddMessages runs.
/// </summary>
internal static class ConversionNoteMessages
{
	public static void AddMessages(System.Collections.Generic.Dictionary<ConversionIssue, StatusMessageInfo> messages)
	{
		messages.Add(ConversionIssue.InstanceOfOperatorPatternVariable, new StatusMessageInfo("The following 'instanceof' pattern variable could not be converted:", CommentKind.ToDo, true));
		messages.Add(ConversionIssue.SealedInterface, new StatusMessageInfo("There is no " + App._g102 + " equivalent to a Java 'sealed' interface:", CommentKind.ToDo, true));
		messages.Add(ConversionIssue.NonSealedClass, new StatusMessageInfo("There is no " + App._g102 + " equivalent to a Java 'non-sealed' class:", CommentKind.ToDo, true));
		messages.Add(ConversionIssue.GenericSuperConstraint, new StatusMessageInfo("There is no " + App._g102 + " equivalent to the Java 'super' constraint:", CommentKind.ToDo, true));
		messages.Add(ConversionIssue.Strictfp, new StatusMessageInfo("There is no equivalent to 'strictfp' in " + App._g102 + ":", CommentKind.ToDo, true));
		messages.Add(ConversionIssue.TypesWithinEnumsAreNotConverted, new StatusMessageInfo(App.ProductName + " does not convert types within enums:", CommentKind.ToDo, false));
		messages.Add(ConversionIssue.AnonymousInnerClassCouldNotBeConverted, new StatusMessageInfo("The following anonymous inner class could not be converted:", CommentKind.ToDo, false));
		messages.Add(ConversionIssue.ThisUsedInAnonymousInnerClass, new StatusMessageInfo("Use of 'this' in an anonymous inner class is not converted by " + App.ProductName + ":", CommentKind.ToDo, false));
		messages.Add(ConversionIssue.FinalCatchParameter, new StatusMessageInfo("'final' catch parameters are not available in " + App._g102 + ":", CommentKind.Warning, true));
		messages.Add(ConversionIssue.OriginalVariableMarkedFinal, new StatusMessageInfo("The original Java variable was marked 'final':", CommentKind.Warning, true));
		messages.Add(ConversionIssue.CasePatternVariable, new StatusMessageInfo("The following 'case' pattern variable could not be converted:", CommentKind.ToDo, true));
		messages.Add(ConversionIssue.RecordsNotConverted, new StatusMessageInfo("Java 'records' are not converted by " + App.ProductName + ":", CommentKind.ToDo, false));
		messages.Add(ConversionIssue.EnumMemberValueSpecificClassBody, new StatusMessageInfo("Enum value-specific class bodies are not converted by " + App.ProductName + ":", CommentKind.ToDo, false));
		messages.Add(ConversionIssue.EnumMemberLambdaInConstructorCall, new StatusMessageInfo("Enum value constructions containing lambdas are not converted by " + App.ProductName + ":", CommentKind.ToDo, false));
		// The keyword in the text follows App._g25: "Shared" when it is set, otherwise "static".
		// This is the only Note entry.
		messages.Add(ConversionIssue.StaticInitializerButNoClass, new StatusMessageInfo("This static initializer block is converted to a " + (App._g25 ? "Shared" : "static") + " constructor, but there is no current class:", CommentKind.Note, false));
	}
}
