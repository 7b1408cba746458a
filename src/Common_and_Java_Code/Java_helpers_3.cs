using System.Collections.Generic;

internal static class Copyright_LorriVik_g2036 {
    public static void _g2037(Dictionary<Copyright_LorriVik_g346, _g347> notes) {
        notes.Add(Copyright_LorriVik_g346.IteratorContext, new _g347("Java iterators are only converted within the context of 'while' and 'for' loops:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.MethodReferenceConstructorSyntax, new _g347("Method reference constructor syntax is not converted by " + App.ProductName + ":", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.MethodReferenceArbitraryObjectSyntax, new _g347("Method reference arbitrary object instance method syntax is not converted by " + App.ProductName + ":", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.RectangularArrayInitialization, new _g347("The following call to the '" + _g1812._g1819 + "' helper class reproduces the rectangular array initialization that is automatic in Java:", _g2189.Note, true));
        notes.Add(Copyright_LorriVik_g346.WildcardGenericsInConstructorParameters, new _g347("Wildcard generics in constructor parameters are not converted. Move the generic type parameter and constraint to the class header:", _g2189.ToDo, true));
        notes.Add(Copyright_LorriVik_g346.WildcardGenericsInConstructorParametersSimplified, new _g347("Wildcard generics in method parameters are not converted:", _g2189.ToDo, true));
        notes.Add(Copyright_LorriVik_g346.EnumField, new _g347("Enum fields are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.EnumMethod, new _g347("Enum methods are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.NonOrdinalEnumValueConstruction, new _g347("Non-ordinal enum value constructions are not converted by " + App.ProductName + " unless you choose the option to convert complex enums to classes:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.CannotDetermineWhichOverloadOfRemoveMethodIsUsed, new _g347("The overload of the 'remove' method cannot be determined:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.JavaStreamCollectors, new _g347("Most Java stream collectors are not converted by " + App.ProductName + ":", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.MultiCatch, new _g347("The following Java 'multi-catch' could not be converted to a " + App._g102 + " exception filter:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.ListEqualsNotIdenticalToSequenceEqual, new _g347("LINQ 'SequenceEqual' is not always identical to Java AbstractList 'equals':", _g2189.Warning, true));
        notes.Add(Copyright_LorriVik_g346.WildcardGenerics, new _g347("Java wildcard generics have no direct equivalent in " + App._g102 + ":", _g2189.Warning, true));
        notes.Add(Copyright_LorriVik_g346.MostJavaAnnotationsWillNotHaveDirectEquivalents, new _g347("Most Java annotations will not have direct .NET equivalent attributes:", _g2189.ToDo, true));
        notes.Add(Copyright_LorriVik_g346.TypeFullNameNotEquivalentToJavaClassName, new _g347("The .NET Type.FullName property will not always yield results identical to the Java Class.getName method:", _g2189.Warning, false));
        notes.Add(Copyright_LorriVik_g346.TypeFullNameNotEquivalentToJavaClassCanonicalName, new _g347("The .NET Type.FullName property will not always yield results identical to the Java Class.getCanonicalName method:", _g2189.Warning, false));
        notes.Add(Copyright_LorriVik_g346.EnumeratorsInDotNetDontAllowAlteringCollection, new _g347("Unlike Java's ListIterator, enumerators in .NET do not allow altering the collection:", _g2189.Warning, false));
        notes.Add(Copyright_LorriVik_g346.JavaFormatSpecifierCannotBeConverted, new _g347("The following line has a Java format specifier which cannot be directly translated to .NET:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth, new _g347(".NET does not allow setting maximum string width in format specifiers:", _g2189.ToDo, true));
        notes.Add(Copyright_LorriVik_g346.NoDoNetStringBuilderReverse, new _g347("There is no .NET StringBuilder equivalent to the Java 'reverse' method:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.NoDoNetLinkedListRemoveMethod, new _g347("There is no .NET LinkedList equivalent to the Java 'remove' method:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.NoDoNetLinkedListTwoParameterAddMethod, new _g347("There is no .NET LinkedList equivalent to the 2-parameter Java 'add' method:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.StackIndexing, new _g347("There is no direct .NET Stack equivalent to Java Stack methods based on internal indexing:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.NoDoNetDictionaryContainsValueMethod, new _g347("There is no .NET Dictionary equivalent to the Java ConcurrentHashMap 'containsValue' method:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.IteratorRemove, new _g347(".NET enumerators are read-only:", _g2189.ToDo, false));
        notes.Add(Copyright_LorriVik_g346.MethodThrowsClause, new _g347("Method 'throws' clauses are not available in " + App._g102 + ":", _g2189.Warning, true));
    }
}
