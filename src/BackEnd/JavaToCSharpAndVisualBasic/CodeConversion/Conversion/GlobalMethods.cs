/*
 * Keeps the converter's per-run lookup state and rewrites converted source text using it. Lookup
 * methods search the inherited dictionaries of function converts, type converts, class members and
 * type declarations by name. The inheritance methods copy members and converts into those same
 * dictionaries, so later lookups see them. The text-rewriting methods take the body by ref and
 * replace, remove or insert text in place. Most methods key their work on
 * ConverterSession.ConverterObject.activeQualifiedClassName, so the active class must be set
 * before they are called. clearVariables empties the two private collections declared at the end
 * of the class.
 */
using System;
using System.Collections.Generic;

namespace JavaToCSharpAndVisualBasic.Conversion {
#pragma warning disable RCS1018 // Add default label to switch statement.

    /// <summary>
    /// Shared lookup and rewrite helpers layered over the dictionaries declared in
    /// AclarationsAndSecondaryClasses; being abstract, it is used only through a derived class.
    /// </summary>
    internal abstract class GlobalMethods : AclarationsAndSecondaryClasses {

        /// <summary>
        /// Resets per-run state: every class's recorded variable names and every recorded imported
        /// namespace are dropped before the reserved variables are set up again.
        /// </summary>
        protected void clearVariables() {

            VariableList.Clear();
            importedNamespacesHashSet.Clear();
            initializeReservedVariables();

        }

        #region NamespaceMethods

        /// <summary>
        /// Collects every function convert that matches the given name by scanning all dictionary
        /// lists, not only the list under the matching key, so the cost grows with the whole
        /// dictionary.
        /// </summary>
        public List<MathFunctionConvert> getMathFunctions(String functionName) {

            String functionNameTrimmed;

            // Names carrying type arguments are reduced to the name NameParser returns; Visual
            // Basic writes type arguments in parentheses, so '(' also triggers the trimming there.
            if (functionName.IndexOf('<') > -1 || (App.isVisualBasic && functionName.IndexOf('(') > -1))
                functionNameTrimmed = NameParser.getTypeName(functionName, 0);
            else
                functionNameTrimmed = functionName;

            List<MathFunctionConvert> newList = new List<MathFunctionConvert>();

            foreach (String mathFunctionName in mathFunctionConvertDictionary.Keys) {

                List<MathFunctionConvert> matchList = mathFunctionConvertDictionary[mathFunctionName];

                // A dotted name is tested only against each entry's full name, so any key's list
                // can contribute a match.
                if (functionNameTrimmed.IndexOf('.') > -1) {

                    foreach (MathFunctionConvert item2 in matchList) {

                        if (Shared.isMatch(functionNameTrimmed, item2.fullName)) {

                            newList.Add(item2);

                        }

                    }

                } else {

                    foreach (MathFunctionConvert item in matchList) {

                        // An undotted name must equal the entry's Java name exactly and also match
                        // its full name; an entry under another key can still qualify if its Java
                        // name is the same.
                        if (item.javaName == functionNameTrimmed && Shared.isMatch(functionNameTrimmed, item.fullName)) {

                            newList.Add(item);

                        }

                    }

                }
            }

            return newList;

        }

        /// <summary>
        /// Returns the type converts of every dictionary key that matches the name, trimming type
        /// arguments first as getMathFunctions does; the result is empty when nothing matches.
        /// </summary>
        public List<TypeConvert> getTypeConverts(String typeName) {

            String typeNameTrimmed;

            if (typeName.IndexOf('<') > -1 || (App.isVisualBasic && typeName.IndexOf('(') > -1))
                typeNameTrimmed = NameParser.getTypeName(typeName, 0);
            else
                typeNameTrimmed = typeName;

            List<TypeConvert> newList = new List<TypeConvert>();

            foreach (String key in typeConvertDictionary.Keys) {

                if (Shared.isMatch(typeNameTrimmed, key)) {

                    foreach (TypeConvert item in typeConvertDictionary[key]) {

                        // Entries flagged as failing to match an empty wildcard are never
                        // returned, even when their key matches.
                        if (!item.failedToMatchEmptyWildcard) {

                            newList.Add(item);

                        }

                    }

                }
            }

            return newList;

        }

        /// <summary>
        /// Decides whether a Java type name ends up converted: an enclosing-class hit from
        /// getTypeConvert gives false, a found convert gives its own flag, and otherwise an
        /// imported qualified name gives true.
        /// </summary>
        public bool isTypeConverted(string javaTypeName) {

            TypeConvert nestedClass;
            bool outsideClassInPlace;
            bool isThisOtherNestedClassInPlace;

            nestedClass = getTypeConvert(javaTypeName, out outsideClassInPlace, out isThisOtherNestedClassInPlace);

            // The non-short-circuit '|' only combines the two out flags; both are already set by
            // the call above.
            if (outsideClassInPlace | isThisOtherNestedClassInPlace) {
                return false;
            }

            if (nestedClass != null) {
                return nestedClass.isConverted;
            }

            // Reached only when no convert was found, so an imported name counts as converted
            // without a convert entry.
            if (isClassImported(javaTypeName)) {
                return true;
            }

            return false;

        }
        #endregion NamespaceMethods


        #region ReplacementMethods

        /// <summary>
        /// Records an imported namespace prefixed by the active class, e.g. active class "a.B" and
        /// nspace "c" store "a.B.c"; with no active class "c" is stored as given. The set ignores
        /// duplicates.
        /// </summary>
        public void addNamespaceName(String nspace) {

            String currentScope = ConverterSession.ConverterObject.activeQualifiedClassName;

            if (currentScope.Length > 0) {

                importedNamespacesHashSet.Add(currentScope + "." + nspace);

            } else {

                importedNamespacesHashSet.Add(nspace);

            }

        }

        /// <summary>
        /// Lists every declaration from all keys when the restrict-to-user-types option is off;
        /// when it is on, only declarations marked as user types are returned.
        /// </summary>
        public List<SectionTypeDeclaration> convertedTypeDeclarations {
            get {

                List<SectionTypeDeclaration> declarations = new List<SectionTypeDeclaration>();

                foreach (string key in typeDeclarationDictionary.Keys) {

                    foreach (SectionTypeDeclaration declaration in typeDeclarationDictionary[key]) {

                        if (declaration.isUserType || !Options.current.restrictToUserTypes) {

                            declarations.Add(declaration);

                        }

                    }

                }

                return declarations;

            }
        }

        /// <summary>
        /// True when a dotted, undeclared, qualified name ends with a namespace recorded through
        /// addNamespaceName.
        /// </summary>
        public bool isClassImported(string typeName) {

            // Undotted names cannot carry a namespace, so they are never reported as imported.
            if (typeName.IndexOf('.') == -1) {
                return false;
            }

            // A name that is itself declared is treated as the program's own type, not an import.
            if (isDeclaredType(typeName)) {
                return false;
            }

            if (NameParser.isQualifiedName(typeName)) {

                foreach (string importedNamespace in importedNamespacesHashSet) {

                    string simpleName = WordUtility.getSimpleName(importedNamespace);

                    // The search is case-sensitive unless the app is case-insensitive.
                    int index = Util.indexOfText(typeName, simpleName + ".", 0, false, !App.isCaseInsensitive);

                    // The match counts only if its dot is the last dot of typeName; with simple
                    // name "Y", "a.Y.Z" gives index 2 and last dot 3, so it is true, while
                    // "a.Y.Q.Z" has its last dot at 5 and fails.
                    if (index > -1 && typeName.LastIndexOf('.') == index + simpleName.Length) {
                        return true;
                    }

                }

            }

            return false;

        }

        /// <summary>
        /// Rewrites each key of element to its value inside bodyText; nothing happens for an empty
        /// map or for text containing "enum".
        /// </summary>
        public void cleanUpImportedTypes(ref string bodyText, Dictionary<string, string> element) {

            if (element.Count == 0) {
                return;
            }


            if (Util.indexOf(bodyText, "enum", 0, true) > -1) {
                return;
            }

            string scopeType = "";

            // A class is looked for before an interface, so text holding both words is split at
            // the class keyword.
            int index = Util.indexOf(bodyText, "class", 0, true);

            if (index > -1) {
                scopeType = "class";
            } else {
                index = Util.indexOf(bodyText, "interface", 0, true);
                if (index > -1) {
                    scopeType = "interface";
                }
            }

            if (index > -1) {

                // The text up to the end of the declared type name is kept unchanged so that name
                // itself is never rewritten; e.g. "class Foo extends Bar" keeps "class Foo" and
                // replaces only in " extends Bar".
                int startOfTypeName = index + scopeType.Length;

                if (startOfTypeName < bodyText.Length) {
                    string classOrInterfaceName = NameParser.getTypeName(bodyText, startOfTypeName);

                    if (classOrInterfaceName.Length > 0) {
                        int endOfTypeName = TokenUtility.indexOfToken(bodyText, classOrInterfaceName, startOfTypeName) + classOrInterfaceName.Length;

                        // When the type name ends the text there is no body left, so nothing is
                        // replaced.
                        if (endOfTypeName < bodyText.Length) {
                            string types = bodyText.Substring(0, endOfTypeName);
                            string body = bodyText.Substring(endOfTypeName);

                            foreach (string key in element.Keys) {
                                body = Util.replace(body, key, element[key], true, true);
                            }

                            bodyText = types + body;
                        }
                    }
                }
            } else {

                // Without a class or interface keyword every whole-word occurrence of each key is
                // replaced; the search resumes one character after the previous hit.
                foreach (String key in element.Keys) {

                    int wordStart = -1;

                    while ((wordStart = Util.indexOf(bodyText, key, wordStart + 1, true)) > -1) {

                        if (WordMatcher.isWholeWordAtIndex(bodyText, wordStart, key, false)) {

                            bodyText = Util.replaceString(bodyText, wordStart, key.Length, element[key]);

                        }

                    }

                }

            }

        }

        #region External Members
        /// <summary>
        /// Reverses the map used by cleanUpImportedTypes: each value found in bodyText becomes its
        /// key. Text that CodeAnalyzer reports as using a scope operator is left unchanged.
        /// </summary>
        public void cleanUpExternalMemberreferences(ref string bodyText, Dictionary<string, string> element) {
            if (element.Count == 0) {
                return;
            }

            if (CodeAnalyzer.usesScopeOperator(bodyText)) {
                return;
            }

            foreach (string key in element.Keys) {
                bodyText = Util.replace(bodyText, element[key], key, true, true);
                if (App.isCPlusPlus) {
                    // C++ output may also spell the value with "::" separators, so that form is
                    // replaced with the key as well.
                    bodyText = Util.replace(bodyText, element[key].Replace(".", "::"), key, true, true);
                }
            }

        }
        #endregion External Members

        /// <summary>
        /// Replaces each "Name.this" with a reference built from the utility class name, where Name
        /// is found in the active class hierarchy. The whole span from the start of Name to the end
        /// of ".this" is replaced.
        /// </summary>
        public void replaceThisWithClassName(ref String bodyText, bool isUsingExplicitUtilityClasses) {

            int index = -1;

            // The search restarts one character after the last hit; the loop ends early if the app
            // has recorded an error.
            while ((index = Util.indexOfText(bodyText, ".this", index + 1, false, true)) > -1) {

                if (App.hasError) {
                    return;
                }

                string variableName = WordUtility.getWordToLeftOfIndex(bodyText, index, WordScope.None).Trim();
                int startOfName = TokenUtility.lastIndexOfToken(bodyText, variableName, index);

                string classHierarchy = ConverterSession.ConverterObject.activeClassHierarchyString;

                // Name must appear followed by a dot in the hierarchy string; otherwise the
                // occurrence is left as written.
                int hierarchyIndex = Util.indexOfText(classHierarchy, variableName + ".", 0, false, true);

                if (hierarchyIndex > -1) {
                    // relativeScope counts the dots from Name onward, e.g. hierarchy
                    // "Outer.Mid.Inner" with Name "Outer" gives 2; zero dots leaves the text
                    // unchanged.
                    int relativeScope = Util.countChar(classHierarchy.Substring(hierarchyIndex), '.');

                    if (relativeScope > 0) {
                        int endOfName = index + ".this".Length;

                        string scopeString;

                        // With one level the reference is the utility class name, written twice
                        // with a dot between when explicit utility classes are used.
                        if (relativeScope == 1) {
                            if (isUsingExplicitUtilityClasses)
                                scopeString = ConverterSettings.utilityClassName + "." + ConverterSettings.utilityClassName;
                            else
                                scopeString = ConverterSettings.utilityClassName;
                        } else {
                            // For deeper levels getRight builds the reference from relativeScope
                            // copies (one more when explicit), and the trailing dot is trimmed.
                            if (isUsingExplicitUtilityClasses)
                                scopeString = Util.getRight(relativeScope + 1, ConverterSettings.utilityClassName + ".").TrimEnd(new Char[] { '.' });
                            else
                                scopeString = Util.getRight(relativeScope, ConverterSettings.utilityClassName + ".").TrimEnd(new Char[] { '.' });
                        }

                        bodyText = Util.replaceString(bodyText, startOfName, endOfName - startOfName, scopeString);
                    }
                }
            }

        }

        /// <summary>
        /// Adds outer-instance arguments to constructor calls. The first loop walks from the active
        /// class outward through its enclosing classes, raising depth each step, and the second
        /// rewrites Java "outer.new Inner(...)" expressions.
        /// </summary>
        public void addOuterClassReferences(ref string bodyText, bool isUsingExplicitUtilityClasses) {

            string className = ConverterSession.ConverterObject.activeQualifiedClassName;
            int depth = 1;

            // For "p.A.B" with B nested, "p.A.B" is handled at depth 1 and "p.A" at depth 2; the
            // walk stops at an unknown declaration, a non-nested one or a name with no dot.
            while (className.Length > 0) {

                if (App.hasError) {
                    return;
                }

                SectionTypeDeclaration declaration = getTypeDeclaration(className);

                if (declaration == null) {
                    break;
                }

                addOuterInstanceArguments(ref bodyText, className, depth, isUsingExplicitUtilityClasses);

                int lastDot;

                // Related declarations are processed at the same depth as the class they relate
                // to.
                foreach (SectionTypeDeclaration relatedDeclaration in getRelatedTypeDeclarations(declaration)) {
                    addOuterInstanceArguments(ref bodyText, relatedDeclaration.qualifiedName, depth, isUsingExplicitUtilityClasses);
                }

                if (!declaration.isNested) {
                    break;
                }

                lastDot = className.LastIndexOf('.');

                if (lastDot <= -1) {
                    break;
                }

                className = className.Substring(0, lastDot);
                depth++;
            }

            int index = -1;

            // Each "outer.new Inner(x)" becomes "new Inner(outer, x)", and an undotted Inner is
            // also qualified with the outer class name; e.g. "o.new Inner()" becomes "new
            // Outer.Inner(o)" when the outer class name is "Outer".
            while ((index = Util.indexOfText(bodyText, ".new", index + 1, false, true)) > -1) {

                if (App.hasError) {
                    return;
                }

                string name = WordUtility.getWordToLeftOfIndex(bodyText, index, WordScope.None).Trim();

                string outerClassName = Shared.getOuterClassName(name, false);

                // With explicit utility classes the expression is rewritten only when an outer
                // class name was found.
                if (!isUsingExplicitUtilityClasses || outerClassName.Length != 0) {

                    int startOfName = TokenUtility.lastIndexOfToken(bodyText, name, index);

                    // Removes the instance name plus the dot after it, so the following "new"
                    // starts at startOfName.
                    bodyText = bodyText.Remove(startOfName, name.Length + 1);

                    int startOfNew = TokenUtility.indexOfToken(bodyText, "new", startOfName);

                    // Visual Basic output needs the capitalised keyword, and the replacement keeps
                    // the same length.
                    if (App.isVisualBasicOutput) {
                        bodyText = Util.replaceString(bodyText, startOfNew, "new".Length, "New");
                    }

                    String typeName = NameParser.getTypeName(bodyText, startOfNew + "new".Length);

                    if (typeName.Length > 0) {

                        int startOfTypeName = TokenUtility.indexOfToken(bodyText, typeName, startOfNew + "new".Length);
                        int endOfTypeName = startOfTypeName + typeName.Length;

                        int openParen = -1;

                        char c = Util.charAtIndex(bodyText, endOfTypeName);
                        // Type arguments are skipped so the argument list after "<...>" is found;
                        // if no '(' follows either form, openParen stays -1 and no argument is
                        // inserted.
                        if (c == '<') {

                            int startOfGenerics = bodyText.IndexOf('<', endOfTypeName);

                            int endOfGenerics = GroupUtility.getAngleGroupEnd(bodyText, startOfGenerics);

                            if (endOfGenerics > -1 && Util.charAtIndex(bodyText, endOfGenerics + 1) == '(') {

                                openParen = bodyText.IndexOf('(', endOfGenerics + 1);

                            }
                        } else if (c == '(') {
                            openParen = bodyText.IndexOf('(', endOfTypeName);
                        }

                        if (openParen > -1) {

                            int closeParen = GroupUtility.getGroupEnd(bodyText, openParen);

                            if (closeParen > -1) {

                                // An empty argument list gets just the name; otherwise the name
                                // and a comma go first so existing arguments follow it.
                                if (GroupUtility.getTrimmedStringBetween(bodyText, openParen, closeParen).Length == 0) {

                                    bodyText = bodyText.Insert(openParen + 1, name);

                                } else {

                                    bodyText = bodyText.Insert(openParen + 1, name + ", ");

                                }

                            }

                            // Qualifies only undotted type names, using "::" for C++ and "." for
                            // other targets.
                            if (typeName.IndexOf('.') == -1 && !TokenUtility.isSameWord(typeName, outerClassName)) {

                                if (App.isCPlusPlus) {
                                    bodyText = bodyText.Insert(startOfTypeName, outerClassName + "::");
                                } else {
                                    bodyText = bodyText.Insert(startOfTypeName, outerClassName + ".");
                                }

                            }

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Prepends an outer-instance reference to calls that construct className's inner classes,
        /// unless the first word inside the parentheses is already the utility class name.
        /// </summary>
        private void addOuterInstanceArguments(ref string bodyText, string className, int depth, bool isUsingExplicitUtilityClasses) {

            SectionTypeDeclaration declaration = findTypeDeclaration(className);

            if (declaration == null) {
                return;
            }

            foreach (string innerClassName in declaration.innerClassNames) {

                int index = -1;

                // Every "new" in the text is checked once for each inner class name, restarting
                // from the start for each.
                while ((index = Util.indexOf(bodyText, Keywords.newKeyword, index + 1, true)) > -1) {

                    if (App.hasError) {
                        return;
                    }

                    int startOfTypeName = index + Keywords.newKeyword.Length;

                    string typeName = NameParser.getTypeName(bodyText, startOfTypeName);

                    int endOfTypeName = TokenUtility.indexOfToken(bodyText, typeName, index) + typeName.Length;

                    // A type name that reaches the end of the text cannot be followed by
                    // arguments, so the scan for this inner class stops.
                    if (endOfTypeName == bodyText.Length) {
                        break;
                    }

                    if (Shared.isMatch(typeName, className + "." + innerClassName)) {

                        char nextChar = Util.charAtIndex(bodyText, endOfTypeName);

                        if (nextChar == '<') {

                            int startOfGenerics = bodyText.IndexOf('<', endOfTypeName);
                            int endOfGenerics = GroupUtility.getAngleGroupEnd(bodyText, startOfGenerics);

                            // Unclosed type arguments, or ones closing on the last character, also
                            // stop the scan for this inner class.
                            if (endOfGenerics == -1 || endOfGenerics == bodyText.Length - 1) {
                                break;
                            }

                            endOfTypeName = endOfGenerics + 1;
                            nextChar = Util.charAtIndex(bodyText, endOfGenerics + 1);
                        }

                        if (nextChar == '(') {

                            int openParen = bodyText.IndexOf('(', endOfTypeName);

                            // The check at position 1 of the substring looks right after '(',
                            // which keeps a second pass from adding the reference twice.
                            if (!Util.isWordAtIndex(bodyText.Substring(openParen), 1, ConverterSettings.utilityClassName, true, true, true)) {

                                string outerReference;

                                // Depth 1 uses the this keyword, or the utility class name when
                                // explicit; deeper levels use a getRight chain of depth copies, or
                                // depth - 1 when not explicit, trimmed of its trailing dot.
                                if (depth == 1) {
                                    if (isUsingExplicitUtilityClasses)
                                        outerReference = ConverterSettings.utilityClassName;
                                    else
                                        outerReference = Keywords.thisKeyword;
                                } else {
                                    if (isUsingExplicitUtilityClasses)
                                        outerReference = Util.getRight(depth, ConverterSettings.utilityClassName + ".").TrimEnd(new Char[] { '.' });
                                    else
                                        outerReference = Util.getRight(depth - 1, ConverterSettings.utilityClassName + ".").TrimEnd(new Char[] { '.' });
                                }

                                // An empty argument list receives only the reference; otherwise a
                                // comma separates it from the existing arguments.
                                if (GroupUtility.getTrimmedStringBetween(bodyText, openParen).Length == 0) {

                                    bodyText = bodyText.Insert(openParen + 1, outerReference);

                                } else {

                                    bodyText = bodyText.Insert(openParen + 1, outerReference + ", ");

                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Tells whether bodyText constructs an inner class of the active declaration or contains
        /// an "x.new T(...)" expression, in either case meaning an outer reference is needed.
        /// </summary>
        public bool needToCreateOuterClassReference(string bodyText) {

            SectionTypeDeclaration activeDeclaration = activeTypeDeclaration;

            if (activeDeclaration != null) {

                foreach (string innerClassName in activeDeclaration.innerClassNames) {

                    // A qualified "new ActiveClass.Inner" anywhere is enough, with no check of
                    // what follows.
                    if (Util.indexOfText(bodyText, Keywords.newKeyword + " " + ConverterSession.ConverterObject.activeQualifiedClassName + "." + innerClassName, 0, false, true) > -1) {
                        return true;
                    }

                    int innerIndex = -1;

                    // An unqualified "new Inner" counts only when a '(' follows, directly or after
                    // type arguments; case sensitivity is off for Visual Basic.
                    while ((innerIndex = Util.indexOf(bodyText, Keywords.newKeyword + " " + innerClassName, innerIndex + 1, !App.isVisualBasic)) > -1) {

                        if (App.hasError) {
                            return false;
                        }

                        int endOfTypeName = innerIndex + Keywords.newKeyword.Length + " ".Length + innerClassName.Length;

                        if (endOfTypeName == bodyText.Length) {
                            break;
                        }

                        char nextChar = Util.charAtIndex(bodyText, endOfTypeName);

                        if (nextChar == '<') {

                            int startOfGenerics = bodyText.IndexOf('<', endOfTypeName);
                            int endOfGenerics = GroupUtility.getAngleGroupEnd(bodyText, startOfGenerics);

                            if (endOfGenerics == -1 || endOfGenerics == bodyText.Length - 1) {
                                break;
                            }

                            nextChar = Util.charAtIndex(bodyText, endOfGenerics + 1);
                        }

                        if (nextChar == '(') {
                            return true;
                        }
                    }
                }
            }

            // Any "x.new T(...)" with a closed argument list also needs an outer reference.
            int index = -1;

            while ((index = Util.indexOfText(bodyText, ".new", index + 1, false, true)) > -1) {

                if (App.hasError) {
                    return false;
                }

                string name = WordUtility.getWordToLeftOfIndex(bodyText, index, WordScope.None).Trim();

                int startOfName = TokenUtility.lastIndexOfToken(bodyText, name, index);

                // bodyText is passed by value, so this removal changes only the method's own copy,
                // not the caller's text.
                bodyText = bodyText.Remove(startOfName, name.Length + 1);

                int startOfNew = TokenUtility.indexOfToken(bodyText, "new", startOfName);

                String typeName = NameParser.getTypeName(bodyText, startOfNew + "new".Length);

                if (typeName.Length > 0) {

                    int endOfTypeName = TokenUtility.indexOfToken(bodyText, typeName, startOfNew + "new".Length) + typeName.Length;

                    int openParen = -1;

                    char c = Util.charAtIndex(bodyText, endOfTypeName);
                    if (c == '<') {

                        int startOfGenerics = bodyText.IndexOf('<', endOfTypeName);

                        int endOfGenerics = GroupUtility.getAngleGroupEnd(bodyText, startOfGenerics);

                        if (endOfGenerics > -1 && Util.charAtIndex(bodyText, endOfGenerics + 1) == '(') {

                            openParen = bodyText.IndexOf('(', endOfGenerics + 1);

                        }
                    } else if (c == '(') {
                        openParen = bodyText.IndexOf('(', endOfTypeName);
                    }

                    if (openParen > -1 && GroupUtility.getGroupEnd(bodyText, openParen) > -1) {
                        return true;
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// True only for a declared type with at least one type parameter; an unknown name gives
        /// false.
        /// </summary>
        public bool isGenericType(string typeName) {

            SectionTypeDeclaration declaration = getTypeDeclaration(typeName);

            return declaration != null && declaration.typeParameters != null && declaration.typeParameters.Count > 0;

        }

        /// <summary>
        /// For each type convert, scans the lines from startLine until the first line that mentions
        /// its name; a local declaration there adds the convert, while a preceding ']', a generic
        /// type name or another non-keyword name ends the search for that convert.
        /// </summary>
        public bool findTypeConvertsInDeclarations(List<string> lines, int startLine, List<TypeConvert> foundTypeConverts) {

            foreach (TypeConvert typeConvert in typeConvertList) {

                for (int lineIndex = startLine; lineIndex < lines.Count; lineIndex++) {

                    string line = lines[lineIndex].Trim();

                    // Blank lines and the enclosing-class marker line are skipped without ending
                    // the search.
                    if (line.Length == 0 || TokenUtility.isSameWord(line, Constants.TOKEN_ENCLOSING_CLASS_TYPE_INDICATOR)) {
                        continue;
                    }

                    int index;

                    if ((index = Util.indexOf(line, typeConvert.name, 0, true)) > -1) {

                        if (index > 0) {

                            char previousChar = Util.charToLeftOfIndex(line, index - 1);

                            // A ']' just before the name stops checking this convert on any later
                            // line.
                            if (previousChar == ']') {
                                break;
                            }

                            // When type arguments precede the name, the name before the angle
                            // group is tested; a non-keyword name there ends the search.
                            if (previousChar == '>') {

                                int endOfGenerics = line.LastIndexOf('>', index - 1);
                                int startOfGenerics = GroupUtility.getAngleGroupStart(line, endOfGenerics);

                                if (startOfGenerics > 0) {

                                    string genericTypeName = NameParser.getNameToLeft(line.Substring(0, startOfGenerics), -1);

                                    if (genericTypeName.Length > 0 && !Keywords.isKeyword(genericTypeName)) {
                                        break;
                                    }
                                }
                            } else {

                                string previousName = NameParser.getNameToLeft(line.Substring(0, index), -1);

                                if (previousName.Length > 0 && !Keywords.isKeyword(previousName)) {
                                    break;
                                }
                            }
                        }

                        string declaredName;
                        int startOfDeclaration, endOfDeclaration;

                        // Only a hit that parses as a local declaration adds the convert, after
                        // which its remaining lines are skipped.
                        if (DeclarationParser.isDeclarationAtIndex(line, typeConvert.name, index, DeclarationScope.Local, false, "", typeConvert.targetClassQualifiedName, typeConvert.declaringClassNames, out declaredName, typeConvert.javaName, out startOfDeclaration, out endOfDeclaration, false, MemberType.UserCode, false)) {
                            foundTypeConverts.Add(typeConvert);
                            break;
                        }
                    }
                }
            }

            // The result also counts converts that were already in the list passed in.
            return foundTypeConverts.Count > 0;

        }

        /// <summary>
        /// Records each type after the implements keyword on the active declaration; nothing
        /// happens without an active declaration or when the keyword lies inside angle brackets.
        /// </summary>
        public void addImplementedInterfaces(string declarationText) {

            SectionTypeDeclaration activeDeclaration = activeTypeDeclaration;

            if (activeDeclaration == null) {
                return;
            }

            int index = Util.indexOf(declarationText, JavaKeywords.implementsKeyword, 0, true);

            if (index > -1 && !GroupUtility.isInsideGroup(declarationText, index, GroupType.Angle)) {

                // Entries split on commas, e.g. "implements Comparable<A>, Runnable" gives
                // "Comparable<A>" and "Runnable", each split into its name and type arguments.
                foreach (string implementedEntry in Util.split(declarationText.Substring(index + JavaKeywords.implementsKeyword.Length).Trim(), ',', false)) {

                    string typeName, typeArguments;

                    WordUtility.splitTypeAndArguments(implementedEntry.Trim(), out typeName, out typeArguments);

                    string fullTypeName = Shared.getFullTypeName(typeName, GenericArguments.split(typeArguments));

                    TypeReference implementedType = new TypeReference(WordUtility.getSimpleName(typeName), typeName, fullTypeName, typeArguments);

                    activeDeclaration.addImplementedType(implementedType);
                }
            }

        }

        /// <summary>
        /// Recursively checks whether a declared type implements Serializable through itself, its
        /// base type or the types it implements; unknown types give false.
        /// </summary>
        public bool isSerializable(string typeName, int typeArgumentCount) {

            SectionTypeDeclaration declaration = getTypeDeclaration(typeName, typeArgumentCount);

            if (declaration != null) {

                if (declaration.extendedType != null) {

                    if (App.hasError) {
                        return false;
                    }

                    // A base type whose simple name equals the declaration's own Java name is not
                    // followed, which keeps the recursion from re-entering the same declaration.
                    if (declaration.extendedType.simpleName != declaration.javaName && isSerializable(declaration.extendedType.qualifiedName, declaration.extendedType.typeArgumentCount)) {
                        return true;
                    }
                }

                if (declaration.implementedTypes != null) {

                    foreach (TypeReference implementedType in declaration.implementedTypes) {

                        // Both the simple and the fully qualified spelling of the Java interface
                        // count.
                        if (implementedType.writtenName == "Serializable" || implementedType.writtenName == "java.io.Serializable") {
                            return true;
                        }

                        // An implemented type written exactly as the queried name is not followed.
                        if (implementedType.writtenName != typeName) {

                            if (App.hasError) {
                                return false;
                            }

                            if (implementedType.simpleName != declaration.javaName && isSerializable(implementedType.qualifiedName, implementedType.typeArgumentCount)) {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// Looks the type up with zero type arguments.
        /// </summary>
        public bool isUserType(string typeName) {

            SectionTypeDeclaration declaration = getTypeDeclaration(typeName, 0);

            return declaration != null && declaration.isUserType;

        }

        /// <summary>
        /// Returns the active class's members flagged as default; the list is empty when the class
        /// has no entry.
        /// </summary>
        public List<MathFunctionConvert> getDefaultMembers() {

            List<MathFunctionConvert> defaultMembers = new List<MathFunctionConvert>();

            if (classMemberDictionary.ContainsKey(ConverterSession.ConverterObject.activeQualifiedClassName)) {

                List<MathFunctionConvert> members = classMemberDictionary[ConverterSession.ConverterObject.activeQualifiedClassName];

                if (members != null) {

                    foreach (MathFunctionConvert member in members) {

                        if (member.isDefault) {
                            defaultMembers.Add(member);
                        }

                    }
                }
            }

            return defaultMembers;

        }

        /// <summary>
        /// Copies members from each declared base type into the active class unless a member with
        /// the same name and parameter types already exists there. Returns the base members that
        /// were copied, not the copies.
        /// </summary>
        public List<MathFunctionConvert> addInheritedMembers(List<string> baseTypeNames) {

            List<MathFunctionConvert> addedMembers = new List<MathFunctionConvert>();
            List<MathFunctionConvert> existingMembers;

            // This is the same list object that receives the copies below, so once it exists, a
            // later base member with the same signature counts as already declared.
            if (classMemberDictionary.ContainsKey(ConverterSession.ConverterObject.activeQualifiedClassName)) {
                existingMembers = classMemberDictionary[ConverterSession.ConverterObject.activeQualifiedClassName];
            } else {
                existingMembers = null;
            }

            foreach (string baseTypeName in baseTypeNames) {

                SectionTypeDeclaration baseDeclaration;

                if (hasTypeDeclaration(baseTypeName, out baseDeclaration) && classMemberDictionary.ContainsKey(baseDeclaration.qualifiedName)) {

                    foreach (MathFunctionConvert baseMember in classMemberDictionary[baseDeclaration.qualifiedName]) {

                        bool isAlreadyDeclared = false;

                        if (existingMembers != null) {

                            foreach (MathFunctionConvert existingMember in existingMembers) {

                                if (existingMember.name == baseMember.name && haveSameParameters(existingMember.parameterTypes, baseMember.parameterTypes)) {
                                    isAlreadyDeclared = true;
                                    break;
                                }
                            }
                        }

                        if (!isAlreadyDeclared) {

                            addedMembers.Add(baseMember);

                            // The copy has its scope and flags reset, so the base member's entry
                            // is left as it was.
                            MathFunctionConvert inheritedMember = baseMember.copy;
                            inheritedMember.resetScope();
                            inheritedMember.resetFlags();

                            SectionTypeDeclaration activeDeclaration = activeTypeDeclaration;

                            if (activeDeclaration != null) {

                                activeDeclaration.addMember(inheritedMember);

                                // Static members that match a wildcard mark the active declaration
                                // as having static members.
                                if (inheritedMember.isStatic && !inheritedMember.failedToMatchEmptyWildcard) {
                                    activeDeclaration.setHasStaticMembers();
                                }
                            }

                            string activeClassName = ConverterSession.ConverterObject.activeQualifiedClassName;

                            if (!classMemberDictionary.ContainsKey(activeClassName)) {
                                classMemberDictionary.Add(activeClassName, new List<MathFunctionConvert>());
                            }

                            // The copy is registered both per class and by name, so
                            // getMathFunctions and getDefaultMembers find it.
                            classMemberDictionary[activeClassName].Add(inheritedMember);

                            List<MathFunctionConvert> sameNamedMembers;

                            if (mathFunctionConvertDictionary.TryGetValue(inheritedMember.name, out sameNamedMembers)) {
                                sameNamedMembers.Add(inheritedMember);
                            } else {
                                mathFunctionConvertDictionary.Add(inheritedMember.name, new List<MathFunctionConvert>() { inheritedMember });
                            }
                        }
                    }
                }
            }

            return addedMembers;

        }

        /// <summary>
        /// Returns the live member list of a declared interface, so callers changing it change the
        /// dictionary; a class, an unknown type or a type without members gives null.
        /// </summary>
        public List<MathFunctionConvert> getInterfaceMembers(string typeName) {

            SectionTypeDeclaration declaration;

            if (hasTypeDeclaration(typeName, out declaration) && declaration.typeKind == TypeKind.InterfaceType && classMemberDictionary.ContainsKey(declaration.qualifiedName)) {
                return classMemberDictionary[declaration.qualifiedName];
            }

            return null;

        }

        /// <summary>
        /// Appends a variable name under the active class, creating its list on first use;
        /// duplicates are kept.
        /// </summary>
        public void addVariable(string variableName) {

            string activeClassName = ConverterSession.ConverterObject.activeQualifiedClassName;

            if (!VariableList.ContainsKey(activeClassName)) {
                VariableList.Add(activeClassName, new List<string>());
            }

            VariableList[activeClassName].Add(variableName);

        }

        /// <summary>
        /// True when Shared.lookup returns a list for className; variables is null otherwise.
        /// </summary>
        public bool tryGetVariables(string className, out List<string> variables) {

            variables = Shared.lookup<List<string>>(className, VariableList);

            return variables != null;

        }

        /// <summary>
        /// Prefixes "ConverterGlobalScope" to references that start with an enclosing scope name
        /// and name a declared type, using "::" for C++ and "." otherwise.
        /// </summary>
        public void qualifyGlobalScopeReferences(ref string bodyText) {

            string classPath = ConverterSession.ConverterObject.activeClassPath;

            if (classPath.Length > 0) {

                int dotIndex = classPath.Length;

                // Walks dots from the end of the class path; for "ns.Outer.Inner" the dots at 8
                // and 2 yield names taken from "Inner" and "Outer.Inner", and the first segment
                // "ns" is never used.
                while ((dotIndex = classPath.LastIndexOf('.', dotIndex - 1)) > 0) {

                    string scopeName = NameParser.getFirstName(classPath.Substring(dotIndex + 1), 0);

                    if (App.isCPlusPlus) {

                        int index = -1;

                        while ((index = Util.indexOf(bodyText, scopeName + "::", index + 1, true)) > -1) {

                            string typeName = NameParser.getTypeName(bodyText, index + (scopeName + "::").Length);

                            if (typeName.Length > 0 && hasTypeDeclaration(scopeName + "::" + typeName)) {
                                // Only scopeName is replaced, keeping the separator and type name
                                // after it.
                                bodyText = Util.replaceString(bodyText, index, scopeName.Length, "ConverterGlobalScope::" + scopeName);
                                // Moving past the inserted text keeps the next search from
                                // matching the scope name again inside it.
                                index += ("ConverterGlobalScope::" + scopeName).Length;
                            }
                        }

                    } else {

                        int index = -1;

                        while ((index = Util.indexOf(bodyText, scopeName + ".", index + 1, true)) > -1) {

                            string typeName = NameParser.getTypeName(bodyText, index + (scopeName + ".").Length);

                            if (typeName.Length > 0 && hasTypeDeclaration(scopeName + "." + typeName)) {
                                bodyText = Util.replaceString(bodyText, index, scopeName.Length, "ConverterGlobalScope." + scopeName);
                                index += ("ConverterGlobalScope." + scopeName).Length;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Copies the type converts and non-private, non-constructor members of a generic type into
        /// the active class, substituting the type arguments for the type parameters.
        /// </summary>
        public void inheritGenericMembers(string genericTypeName, List<string> typeArguments, List<string> typeParameters, string declaringName, int declarationIndex, string outerClassName, string namespaceName) {

            int typeArgumentCount = typeArguments == null ? 0 : typeArguments.Count;

            // Nothing is copied unless a declaration exists with the given number of type
            // arguments; null typeArguments counts as zero.
            if (!hasTypeDeclaration(genericTypeName, typeArgumentCount)) {
                return;
            }

            string activeClassName = ConverterSession.ConverterObject.activeQualifiedClassName;

            List<TypeConvert> genericTypeConverts;
            List<MathFunctionConvert> existingMembers, activeMembers, genericMembers;

            if (typeConvertDictionary.TryGetValue(genericTypeName, out genericTypeConverts)) {

                foreach (TypeConvert genericTypeConvert in genericTypeConverts) {

                    TypeConvert typeConvert = genericTypeConvert.copy;

                    // Empty parts are dropped, e.g. namespace "p", outer "O" and declaring "D"
                    // give "p.O.D", while two empty parts give "D".
                    string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (outerClassName.Length > 0 ? outerClassName + "." : "") + declaringName;

                    typeConvert.setDeclaringClass(declaringName, qualifiedName, declarationIndex, genericTypeName);

                    // Failed-wildcard and excluded converts keep the copy unused, so neither
                    // dictionary receives it.
                    if (!genericTypeConvert.failedToMatchEmptyWildcard && !genericTypeConvert.isExcluded) {

                        typeConvert.replaceTypeParameters(typeArguments, typeParameters);

                        if (!typeConvertDictionary.ContainsKey(activeClassName)) {
                            typeConvertDictionary.Add(activeClassName, new List<TypeConvert>());
                        }

                        // A convert that Contains reports as already present is not added per
                        // class, but it is still appended by name below.
                        if (!typeConvertDictionary[activeClassName].Contains(typeConvert)) {
                            typeConvertDictionary[activeClassName].Add(typeConvert);
                        }

                        List<TypeConvert> sameNamedConverts;

                        if (typeConvertsByName.TryGetValue(typeConvert.name, out sameNamedConverts)) {
                            sameNamedConverts.Add(typeConvert);
                        } else {
                            typeConvertsByName.Add(typeConvert.name, new List<TypeConvert>() { typeConvert });
                        }
                    }
                }
            }

            // Unlike addInheritedMembers this is a snapshot copy, so members added in this call
            // are not seen by the duplicate check.
            if (classMemberDictionary.TryGetValue(activeClassName, out activeMembers)) {
                existingMembers = new List<MathFunctionConvert>();
                existingMembers.AddRange(activeMembers);
            } else {
                existingMembers = null;
            }

            if (classMemberDictionary.TryGetValue(genericTypeName, out genericMembers)) {

                foreach (MathFunctionConvert genericMember in genericMembers) {

                    if (!genericMember.isConstructor && !genericMember.failedToMatchEmptyWildcard && !genericMember.isPrivate) {

                        if (existingMembers != null) {

                            bool isAlreadyDeclared = false;

                            foreach (MathFunctionConvert existingMember in existingMembers) {

                                // A member with the same static-ness, name and parameter types
                                // already exists, so only the generic type is added to its
                                // declaring classes.
                                if (existingMember.isStatic == genericMember.isStatic && existingMember.name == genericMember.name && haveSameParameters(existingMember.parameterTypes, genericMember.parameterTypes)) {

                                    isAlreadyDeclared = true;

                                    if (!existingMember.declaringClassNames.Contains(genericTypeName)) {
                                        existingMember.declaringClassNames.Add(genericTypeName);
                                    }

                                    break;
                                }
                            }

                            if (isAlreadyDeclared) {
                                continue;
                            }
                        }

                        // The copy is changed so the generic type's own member entry keeps its
                        // type parameters.
                        MathFunctionConvert member = genericMember.copy;

                        string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (outerClassName.Length > 0 ? outerClassName + "." : "") + declaringName;

                        member.setDeclaringClass(declaringName, qualifiedName, declarationIndex, genericTypeName);

                        if (!genericMember.failedToMatchEmptyWildcard && !genericMember.isExcluded) {

                            if (member.genericTypeParameters != null) {
                                member.replaceTypeParameters(typeArguments, typeParameters);
                            }

                            // Parameter types are always substituted; generic type parameters only
                            // when the member declares them.
                            member.replaceParameterTypes(typeArguments, typeParameters);

                            List<MathFunctionConvert> classMembers;

                            if (classMemberDictionary.TryGetValue(activeClassName, out classMembers)) {

                                if (!classMembers.Contains(member)) {
                                    classMembers.Add(member);
                                }

                            } else {

                                classMemberDictionary.Add(activeClassName, new List<MathFunctionConvert>());
                                classMemberDictionary[activeClassName].Add(member);

                            }

                            List<MathFunctionConvert> sameNamedMembers;

                            if (mathFunctionConvertDictionary.TryGetValue(member.name, out sameNamedMembers)) {
                                sameNamedMembers.Add(member);
                            } else {
                                mathFunctionConvertDictionary.Add(member.name, new List<MathFunctionConvert>() { member });
                            }
                        }
                    }
                }
            }

        }

        #endregion ReplacementMethods


        #region Previously kept in ConverterObject

        /// <summary>
        /// Imported namespaces qualified by the class that imported them; filled by
        /// addNamespaceName, read by isClassImported and emptied by clearVariables.
        /// </summary>
        private readonly HashSet<String> importedNamespacesHashSet = new HashSet<String>();

        /// <summary>
        /// Variable names per qualified class name, appended by addVariable and read through
        /// tryGetVariables.
        /// </summary>
        private readonly Dictionary<String, List<String>> VariableList = new Dictionary<String, List<String>>();
        #endregion Previously kept in ConverterObject


    }
#pragma warning restore RCS1018 // Add default label to switch statement.

}
