internal static class ConversionNoteMessages
{
	public static void AddMessages(System.Collections.Generic.Dictionary<Copyright_LorriVik_g346, _g347> messages)
	{
		messages.Add(Copyright_LorriVik_g346.InstanceOfOperatorPatternVariable, new _g347("The following 'instanceof' pattern variable could not be converted:", _g2189.ToDo, true));
		messages.Add(Copyright_LorriVik_g346.SealedInterface, new _g347("There is no " + App._g102 + " equivalent to a Java 'sealed' interface:", _g2189.ToDo, true));
		messages.Add(Copyright_LorriVik_g346.NonSealedClass, new _g347("There is no " + App._g102 + " equivalent to a Java 'non-sealed' class:", _g2189.ToDo, true));
		messages.Add(Copyright_LorriVik_g346.GenericSuperConstraint, new _g347("There is no " + App._g102 + " equivalent to the Java 'super' constraint:", _g2189.ToDo, true));
		messages.Add(Copyright_LorriVik_g346.Strictfp, new _g347("There is no equivalent to 'strictfp' in " + App._g102 + ":", _g2189.ToDo, true));
		messages.Add(Copyright_LorriVik_g346.TypesWithinEnumsAreNotConverted, new _g347(App.ProductName + " does not convert types within enums:", _g2189.ToDo, false));
		messages.Add(Copyright_LorriVik_g346.AnonymousInnerClassCouldNotBeConverted, new _g347("The following anonymous inner class could not be converted:", _g2189.ToDo, false));
		messages.Add(Copyright_LorriVik_g346.ThisUsedInAnonymousInnerClass, new _g347("Use of 'this' in an anonymous inner class is not converted by " + App.ProductName + ":", _g2189.ToDo, false));
		messages.Add(Copyright_LorriVik_g346.FinalCatchParameter, new _g347("'final' catch parameters are not available in " + App._g102 + ":", _g2189.Warning, true));
		messages.Add(Copyright_LorriVik_g346.OriginalVariableMarkedFinal, new _g347("The original Java variable was marked 'final':", _g2189.Warning, true));
		messages.Add(Copyright_LorriVik_g346.CasePatternVariable, new _g347("The following 'case' pattern variable could not be converted:", _g2189.ToDo, true));
		messages.Add(Copyright_LorriVik_g346.RecordsNotConverted, new _g347("Java 'records' are not converted by " + App.ProductName + ":", _g2189.ToDo, false));
		messages.Add(Copyright_LorriVik_g346.EnumMemberValueSpecificClassBody, new _g347("Enum value-specific class bodies are not converted by " + App.ProductName + ":", _g2189.ToDo, false));
		messages.Add(Copyright_LorriVik_g346.EnumMemberLambdaInConstructorCall, new _g347("Enum value constructions containing lambdas are not converted by " + App.ProductName + ":", _g2189.ToDo, false));
		messages.Add(Copyright_LorriVik_g346.StaticInitializerButNoClass, new _g347("This static initializer block is converted to a " + (App._g25 ? "Shared" : "static") + " constructor, but there is no current class:", _g2189.Note, false));
	}
}
