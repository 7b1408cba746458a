/*
 * Fills the given dictionary with a status message for each of 27 conversion issues, pairing the
 * text with a CommentKind and a boolean flag. Names are spliced into some messages from
 * App.ProductName and App._g102 at the moment this runs. Dictionary.Add throws when a key is
 * already present, so the method can only be called on a dictionary that holds none of these keys.
 */
using System.Collections.Generic;

internal static class Copyright_LorriVik_g2036 {
    public static void _g2037(Dictionary<ConversionIssue, StatusMessageInfo> notes) {
        notes.Add(ConversionIssue.IteratorContext, new StatusMessageInfo("Java iterators are only converted within the context of 'while' and 'for' loops:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.MethodReferenceConstructorSyntax, new StatusMessageInfo("Method reference constructor syntax is not converted by " + App.ProductName + ":", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.MethodReferenceArbitraryObjectSyntax, new StatusMessageInfo("Method reference arbitrary object instance method syntax is not converted by " + App.ProductName + ":", CommentKind.ToDo, false));
        // This is the only Note entry, and it names the helper class given by _g1812._g1819.
        notes.Add(ConversionIssue.RectangularArrayInitialization, new StatusMessageInfo("The following call to the '" + _g1812._g1819 + "' helper class reproduces the rectangular array initialization that is automatic in Java:", CommentKind.Note, true));
        // The flag is true on eight entries, this one included, and false on the rest.
        notes.Add(ConversionIssue.WildcardGenericsInConstructorParameters, new StatusMessageInfo("Wildcard generics in constructor parameters are not converted. Move the generic type parameter and constraint to the class header:", CommentKind.ToDo, true));
        notes.Add(ConversionIssue.WildcardGenericsInConstructorParametersSimplified, new StatusMessageInfo("Wildcard generics in method parameters are not converted:", CommentKind.ToDo, true));
        notes.Add(ConversionIssue.EnumField, new StatusMessageInfo("Enum fields are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.EnumMethod, new StatusMessageInfo("Enum methods are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.NonOrdinalEnumValueConstruction, new StatusMessageInfo("Non-ordinal enum value constructions are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.CannotDetermineWhichOverloadOfRemoveMethodIsUsed, new StatusMessageInfo("The overload of the 'remove' method cannot be determined:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.JavaStreamCollectors, new StatusMessageInfo("Most Java stream collectors are not converted by " + App.ProductName + ":", CommentKind.ToDo, false));
        // App._g102 is concatenated into the text when this runs, as App.ProductName is in other
        // entries, so later changes to either value do not reach the stored messages.
        notes.Add(ConversionIssue.MultiCatch, new StatusMessageInfo("The following Java 'multi-catch' could not be converted to a " + App._g102 + " exception filter:", CommentKind.ToDo, false));
        // This is one of six Warning entries. The others cover wildcard generics, the two
        // Type.FullName comparisons, ListIterator changes and throws clauses.
        notes.Add(ConversionIssue.ListEqualsNotIdenticalToSequenceEqual, new StatusMessageInfo("LINQ 'SequenceEqual' is not always identical to Java AbstractList 'equals':", CommentKind.Warning, true));
        notes.Add(ConversionIssue.WildcardGenerics, new StatusMessageInfo("Java wildcard generics have no direct equivalent in " + App._g102 + ":", CommentKind.Warning, true));
        notes.Add(ConversionIssue.MostJavaAnnotationsWillNotHaveDirectEquivalents, new StatusMessageInfo("Most Java annotations will not have direct .NET equivalent attributes:", CommentKind.ToDo, true));
        // These two keys carry the same Type.FullName wording and differ only in the Java method
        // they compare it with.
        notes.Add(ConversionIssue.TypeFullNameNotEquivalentToJavaClassName, new StatusMessageInfo("The .NET Type.FullName property will not always yield results identical to the Java Class.getName method:", CommentKind.Warning, false));
        notes.Add(ConversionIssue.TypeFullNameNotEquivalentToJavaClassCanonicalName, new StatusMessageInfo("The .NET Type.FullName property will not always yield results identical to the Java Class.getCanonicalName method:", CommentKind.Warning, false));
        notes.Add(ConversionIssue.EnumeratorsInDotNetDontAllowAlteringCollection, new StatusMessageInfo("Unlike Java's ListIterator, enumerators in .NET do not allow altering the collection:", CommentKind.Warning, false));
        notes.Add(ConversionIssue.JavaFormatSpecifierCannotBeConverted, new StatusMessageInfo("The following line has a Java format specifier which cannot be directly translated to .NET:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth, new StatusMessageInfo(".NET does not allow setting maximum string width in format specifiers:", CommentKind.ToDo, true));
        notes.Add(ConversionIssue.NoDoNetStringBuilderReverse, new StatusMessageInfo("There is no .NET StringBuilder equivalent to the Java 'reverse' method:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.NoDoNetLinkedListRemoveMethod, new StatusMessageInfo("There is no .NET LinkedList equivalent to the Java 'remove' method:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.NoDoNetLinkedListTwoParameterAddMethod, new StatusMessageInfo("There is no .NET LinkedList equivalent to the 2-parameter Java 'add' method:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.StackIndexing, new StatusMessageInfo("There is no direct .NET Stack equivalent to Java Stack methods based on internal indexing:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.NoDoNetDictionaryContainsValueMethod, new StatusMessageInfo("There is no .NET Dictionary equivalent to the Java ConcurrentHashMap 'containsValue' method:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.IteratorRemove, new StatusMessageInfo(".NET enumerators are read-only:", CommentKind.ToDo, false));
        notes.Add(ConversionIssue.MethodThrowsClause, new StatusMessageInfo("Method 'throws' clauses are not available in " + App._g102 + ":", CommentKind.Warning, true));
    }
}
