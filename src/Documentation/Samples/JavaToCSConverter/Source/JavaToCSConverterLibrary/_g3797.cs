/*
 * Keeps symbol tables for the code being converted and uses them to rename clashing names and
 * rewrite member references in converted code text. The tables hold fields grouped by class,
 * fields and variables grouped by name, methods grouped by class and by name, a list of scoped
 * variables, and declared types with their base types. Declaration methods fill the tables as
 * declarations are parsed. The rewriting methods then scan a code string, look names up and hand
 * each edit to the stored field, variable or method object. Most lookups key on the current class
 * name held by _g3780's shared instance, so the tables must be filled and the current class set
 * before rewriting runs.
 */
using System;
using System.Collections.Generic;

using col = System.Collections;
using diag = System.Diagnostics;
using io = System.IO;
using lang = System.Threading;
using JavaToVBConverter;

namespace JavaToVBConverter {
/// <summary>
/// Has a private constructor, so the static field at the end of the class is the only instance. The
/// tables it uses but does not declare (_g2632, _g2633, _g2634, _g2492 and the scoped variable
/// list) come from the base _g1845.
/// </summary>
sealed class _g3925:_g1845 {
	/// <summary>
	/// Keyed by class name. Each key holds a list because one name can be registered several times,
	/// with different generic parameter counts or containers. _g3934, _g3950 and the type existence
	/// check read it, and the reset method clears it.
	/// </summary>
	private System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<_g3819>> typeDeclarations = new System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<_g3819>>();
	private _g3925():base() {
	}
    /// <summary>
    /// Registers a name as a variable of the given type. The record goes into _g2632 under the type
    /// name and into _g2633 under the variable name. An empty name is ignored. Duplicates are not
    /// checked, so registering the same pair twice stores two records.
    /// </summary>
    public void _g3927(System.String name, System.String typeName) {
		if (name.Length == 0)
			return;
		// Only when a type with this name is found is the variable name also recorded on that type
		// through _g2482.
		_g3848 typeInfo = Copyright_LorriVik_g2646(typeName, 0);
		if (typeInfo != null)
			typeInfo._g2482(name, false, _g180.UserCode);
		// The record gets no conflict and an empty converted name, so no rename applies to it.
		Copyright_LorriVik_g3856 variable = new Copyright_LorriVik_g3856(name, true, typeName, false, false, typeName, true, _g3924.None, "", 0, true, true, "", "", typeName, "");
		System.Collections.Generic.List<Copyright_LorriVik_g3856> variablesOfType;
		// Get-or-create: the first record for a key creates its list, and later records are
		// appended to that list.
		if (_g2632.TryGetValue(typeName, out variablesOfType))
			variablesOfType.Add(variable);
		else
			_g2632.Add(typeName, new System.Collections.Generic.List<Copyright_LorriVik_g3856>(){variable});
		System.Collections.Generic.List<Copyright_LorriVik_g3856> variablesWithName;
		if (_g2633.TryGetValue(name, out variablesWithName))
			variablesWithName.Add(variable);
		else
			_g2633.Add(name, new System.Collections.Generic.List<Copyright_LorriVik_g3856>(){variable});
	}
	/// <summary>
	/// Registers a local variable or parameter in the scoped list. It returns null, without
	/// registering anything, when _g2667 already reports the name. Otherwise it decides on a
	/// rename, emits a note when one is needed, and returns the new record.
	/// </summary>
	public Copyright_LorriVik_g3856 _g3928(System.String name, System.Boolean isParameter, System.String typeName, System.Int32 scopeLevel, System.Boolean option, System.String details, System.String extraDetails, System.String enclosingName, System.Boolean checkEnclosingName, System.String qualifiedTypeName) {
		if (_g2667(name))
			return null;
		_g3924 conflict;
		// scopeLevel is passed through so that top-level variables (level 0) skip the other-local
		// and class-member clash checks in FindNameConflict.
		FindNameConflict(true, name, false, enclosingName, checkEnclosingName, scopeLevel, out conflict);
		// The converted name is requested with a flag that says whether a conflict was found, so a
		// rename only happens when there is a clash.
		System.String convertedName = Options._g204._g240(name, "", conflict != _g3924.None);
		if (conflict != _g3924.None)
			_g3954(name, isParameter, conflict);
		Copyright_LorriVik_g3856 variable = new Copyright_LorriVik_g3856(name, false, "", false, false, typeName, false, conflict, convertedName, scopeLevel, option, false, details, extraDetails, qualifiedTypeName, "");
		if (_g2667(name))
			_g337._g368(name, Copyright_LorriVik_g2631);
		Copyright_LorriVik_g2631.Add(variable);
		return variable;
	}
	/// <summary>
	/// Registers a field. The record is always filed under the current class from _g3780, not under
	/// declaringType; declaringType is only stored on the record. The conflict check runs as a
	/// field at scope level 0.
	/// </summary>
	public Copyright_LorriVik_g3856 _g3929(System.String name, System.Boolean isStatic, System.Boolean isConstant, System.String declaringType, System.String typeName, System.Boolean option, System.Boolean updatesType, System.String details, System.String extraDetails, System.String qualifiedTypeName, System.String initializer) {
		_g3924 conflict;
		FindNameConflict(true, name, true, "", false, 0, out conflict);
		System.String convertedName = Options._g204.Copyright_LorriVik_g241(name, "", isStatic, conflict != _g3924.None);
		Copyright_LorriVik_g3856 field = new Copyright_LorriVik_g3856(name, true, declaringType, isStatic, isConstant, typeName, false, conflict, convertedName, 0, option, updatesType, details, extraDetails, qualifiedTypeName, initializer);
		System.String currentClass = _g3780.Copyright_LorriVik_g3781._g2425;
		if (!_g2632.ContainsKey(currentClass))
			_g2632.Add(currentClass, new System.Collections.Generic.List<Copyright_LorriVik_g3856>());
		_g2632[currentClass].Add(field);
		// Only non-static fields are indexed by name in _g2633. Static fields are therefore never
		// candidates in the dot-based rewrite of _g3938.
		if (!isStatic) {
			System.Collections.Generic.List<Copyright_LorriVik_g3856> fieldsWithName;
			if (_g2633.TryGetValue(name, out fieldsWithName))
				fieldsWithName.Add(field);
			else
				_g2633.Add(name, new System.Collections.Generic.List<Copyright_LorriVik_g3856>(){field});
		}
		// A non-static field with updatesType set makes this instance's current type, when there
		// is one, run _g3855.
		if (updatesType && !isStatic) {
			_g3848 currentType = Copyright_LorriVik_g3781._g2644;
			if (currentType != null)
				currentType._g3855();
		}
		return field;
	}
	/// <summary>
	/// Registers a method. It detects constructors, parses parameters and the return type, pairs
	/// property accessors with earlier ones, renames fields that clash with the method, and files
	/// the method by class and by name.
	/// </summary>
	public void _g3930(System.String declaration, System.String methodName, System.String className, System.Boolean isInterfaceMember, System.Boolean option1, System.Boolean option2, System.Boolean option3) {
		// A declaration for which _g2519 reports ']' is not registered at all.
		if (Copyright_LorriVik_g2516._g2519(declaration, ']'))
			return;
		// When the _g398 keyword is present, the declaration is treated as neither a constructor
		// nor a method with a return type.
		System.Boolean hasSpecialKeyword = _g2548._g2594(declaration, _g398.Copyright_LorriVik_g476, 0, true) > -1;
		System.Boolean isConstructor = false;
		if (!hasSpecialKeyword) {
			// When a class name is given, the method is a constructor exactly when its name equals
			// the class name, compared case-sensitively.
			if (className.Length > 0)
				isConstructor = methodName == className;
			else {
				// When no class name is given, a textual pattern decides instead. For a method
				// named Foo, the declaration must contain the modifier from _g1772 followed by "
				// Foo(", or the keyword _g460 followed by " Foo(".
				System.String modifier = _g1748._g1772(declaration);
				if (_g2548.Copyright_LorriVik_g2571(declaration, 0, modifier + " " + methodName + "(", true, true, true) || _g2548.Copyright_LorriVik_g2571(declaration, 0, _g398._g460 + " " + methodName + "(", true, true, true))
					isConstructor = true;
			}
		}
		// Constructors and declarations with the keyword have no return type; the else branch
		// below sets all return strings to empty.
		System.Boolean hasReturnType = !isConstructor && !hasSpecialKeyword;
		System.String currentClass = _g3780.Copyright_LorriVik_g3781._g2425;
		System.Int32 parameterCount = 0;
		System.Int32 requiredParameterCount = 0;
		System.Boolean hasVariableArguments = false;
		System.Collections.Generic.List<_g3734> parameters = null;
		// With an empty declaration the counts stay 0 and parameters stays null.
		if (declaration.Length > 0)
			Copyright_LorriVik_g3931(declaration, methodName, className, out parameterCount, out requiredParameterCount, out hasVariableArguments, out parameters);
		System.String returnType;
		System.String returnTypeKey;
		System.String typeArguments;
		System.String typeSuffix;
		if (hasReturnType) {
			System.String remainder;
			// _g1756 yields the part of the declaration that holds the return type. _g2760 splits
			// it into base type, type arguments and suffix.
			_g2719._g2760(_g1748.Copyright_LorriVik_g1756(declaration, out remainder), out returnType, out typeArguments, out typeSuffix);
			if (typeArguments.Length > 0)
				JavaToVBConverter.Copyright_LorriVik_g3676._g3690(ref typeArguments);
			returnTypeKey = JavaToVBConverter._g3958._g3964(returnType);
			// When option _g2085 is on and there are no type arguments, the return type is wrapped
			// as Nullable. This applies to a type accepted by _g1862, or by _g3957 when _g2083 is
			// off. Example: for return type X, returnType becomes "System.Nullable", typeArguments
			// becomes "(Of X)" and the key becomes "System.Nullable".
			if (Options._g2057._g2085 && typeArguments.Length == 0 && (_g1862(returnType) || !Options._g2057._g2083 && _g3957(returnType))) {
				typeArguments = "(Of " + returnType + ")";
				returnType = "System.Nullable";
				returnTypeKey = "System.Nullable";
			}
		}
		else {
			returnType = "";
			returnTypeKey = "";
			typeArguments = "";
			typeSuffix = "";
		}
		System.String propertyName = "";
		Copyright_LorriVik_g1871 accessorKind;
		// For a property accessor, the derived property name is kept only if no earlier accessor
		// of the same property in this class has an incompatible type. The first entry with _g3827
		// set and the same property name decides. Compatible types end the search and keep the
		// name. Incompatible types make the earlier entry run _g3834 and clear the new property
		// name, so both stay ordinary methods.
		if (_g1873._g1939(declaration, methodName, out accessorKind)) {
			propertyName = _g1873._g1942(methodName, accessorKind);
			System.Boolean isNewProperty = true;
			if (_g2492.ContainsKey(currentClass)) {
				foreach (ArgumentConverter existingMethod in _g2492[currentClass]) {
					if (existingMethod._g3827 && existingMethod.Copyright_LorriVik_g3826 == propertyName) {
						// A setter is compared by its first parameter's type against the parameter
						// stored on the earlier entry. When that stored parameter is null, the
						// setter always counts as incompatible.
						if (accessorKind == Copyright_LorriVik_g1871.Set) {
							if (existingMethod.Copyright_LorriVik_g3821 != null) {
								// Types are compatible when they are equal, or when the shorter
								// name relates to the longer one by the TypeInference check. This
								// line tests the stored type as the shorter one; the next test
								// reverses the roles.
								if (existingMethod.Copyright_LorriVik_g3821._g317 == parameters[0]._g317 || existingMethod.Copyright_LorriVik_g3821._g317.Length < parameters[0]._g317.Length && TypeInference.Copyright_LorriVik_g3146(existingMethod.Copyright_LorriVik_g3821._g317, parameters[0]._g317))
									break;
								if (existingMethod.Copyright_LorriVik_g3821._g317.Length > parameters[0]._g317.Length && TypeInference.Copyright_LorriVik_g3146(parameters[0]._g317, existingMethod.Copyright_LorriVik_g3821._g317))
									break;
							}
							isNewProperty = false;
							existingMethod._g3834();
							break;
						}
						// A getter is compared by its return type key against the first entry of
						// the earlier method's _g2470. When _g2470 is null, the loop moves on to
						// the next entry.
						if (existingMethod._g2470 != null) {
							if (existingMethod._g2470[0]._g317 == returnTypeKey || returnTypeKey.Length < existingMethod._g2470[0]._g317.Length && TypeInference.Copyright_LorriVik_g3146(returnTypeKey, existingMethod._g2470[0]._g317))
								break;
							if (returnTypeKey.Length > existingMethod._g2470[0]._g317.Length && TypeInference.Copyright_LorriVik_g3146(existingMethod._g2470[0]._g317, returnTypeKey))
								break;
							isNewProperty = false;
							existingMethod._g3834();
							break;
						}
					}
				}
			}
			if (!isNewProperty)
				propertyName = "";
		}
		_g3848 currentType = _g2644;
		// Unless option2 is set, a constructor is reported to the current type through _g2499.
		if (isConstructor && !option2 && currentType != null)
			currentType._g2499();
		// lacksKeyword is true when the _g422 keyword is missing from a non-interface declaration
		// with option3 off. hasKeyword requires that _g422 is present and _g399 is present too.
		System.Boolean lacksKeyword = !isInterfaceMember && !option3 && _g2548._g2594(declaration, _g398._g422, 0, true) == -1;
		System.Boolean hasKeyword = !isInterfaceMember && !option3 && !lacksKeyword && _g2548._g2594(declaration, _g398._g399, 0, true) > -1;
		// conflict is never reassigned later in this method, so the method name is always
		// converted with the no-conflict flag.
		_g3924 conflict = _g3924.None;
		// For a non-constructor, at most one field of the current class is renamed: the first
		// whose name matches the property name, or the method name when there is no property name.
		// Names are compared case-insensitively after removing leading '@'. Fields whose name
		// satisfies _g1947 are skipped. Example: a method count and a field @Count match.
		if (!isConstructor) {
			if (_g2632.ContainsKey(currentClass)) {
				System.String memberName;
				if (propertyName.Length > 0)
					memberName = propertyName;
				else
					memberName = methodName;
				System.Collections.Generic.List<Copyright_LorriVik_g3856> fields = _g2632[currentClass];
				for (System.Int32 index = 0; index < fields.Count; index++) {
					if (!_g1873._g1947(fields[index].Copyright_LorriVik_g511)) {
						// A field that was already renamed is compared only by its new name. When
						// that differs from the member name, the loop moves on without checking
						// the field's original name.
						if (fields[index]._g3823.Length > 0) {
							if (!System.String.Equals(memberName.TrimStart(new System.Char[]{'@'}), fields[index]._g3823.TrimStart(new System.Char[]{'@'}), System.StringComparison.OrdinalIgnoreCase))
								continue;
							else {
								System.String renamedName;
								// _g2460 selects the private-field rename style, and a cleared
								// flag selects the non-private one. The name passed to _g233 is
								// the field's current name, which may already be a renamed one.
								if (fields[index]._g2460)
									 renamedName = Options._g204._g233(fields[index]._g3823, _g185.PrivateField);
								else
									 renamedName = Options._g204._g233(fields[index]._g3823, _g185.NonPrivateField);
								fields[index]._g3833(_g3924.FieldSameNameAsOtherClassMember, renamedName);
								break;
							}
						}
						else {
							if (System.String.Equals(memberName.TrimStart(new System.Char[]{'@'}), fields[index].Copyright_LorriVik_g511.TrimStart(new System.Char[]{'@'}), System.StringComparison.OrdinalIgnoreCase)) {
								System.String renamedField;
								if (fields[index]._g2460)
									 renamedField = Options._g204._g233(fields[index].Copyright_LorriVik_g511, _g185.PrivateField);
								else
									 renamedField = Options._g204._g233(fields[index].Copyright_LorriVik_g511, _g185.NonPrivateField);
								fields[index]._g3833(_g3924.FieldSameNameAsOtherClassMember, renamedField);
								break;
							}
						}
					}
				}
			}
		}
		System.String convertedName = Options._g204._g239(methodName, "", conflict != _g3924.None);
		ArgumentConverter method = new ArgumentConverter(methodName, propertyName, className, isInterfaceMember, option1, returnTypeKey, typeArguments, typeSuffix, hasReturnType, isConstructor, option2, parameterCount, requiredParameterCount, parameters, hasVariableArguments, returnType, conflict, convertedName, lacksKeyword, hasKeyword);
		// The current type receives every method. Only a method with _g305 set and _g2460 clear
		// also triggers the type's further notification call.
		if (currentType != null) {
			currentType._g2498(method);
			if (method._g305 && !method._g2460)
				currentType.Copyright_LorriVik_g3851();
		}
		// _g2358 receives the per-class table before this method is added to it, so it sees only
		// methods registered earlier.
		_g2357._g2358(method, _g2492);
		if (!_g2492.ContainsKey(currentClass))
			_g2492.Add(currentClass, new System.Collections.Generic.List<ArgumentConverter>());
		_g2492[currentClass].Add(method);
		// Interface members are not indexed by name. Lookups through _g2634 in _g3940, _g3939 and
		// _g3948 therefore never return them.
		if (!isInterfaceMember) {
			System.Collections.Generic.List<ArgumentConverter> methodsWithName;
			if (_g2634.TryGetValue(methodName, out methodsWithName))
				methodsWithName.Add(method);
			else
				_g2634.Add(methodName, new System.Collections.Generic.List<ArgumentConverter>(){method});
		}
	}
	/// <summary>
	/// Parses the parameter list of a declaration into counts and parameter records. Every output
	/// is reset first, so a declaration with no opening parenthesis yields 0, 0, false and null.
	/// </summary>
	public void Copyright_LorriVik_g3931(System.String declaration, System.String methodName, System.String className, out System.Int32 parameterCount, out System.Int32 requiredParameterCount, out System.Boolean hasVariableArguments, out System.Collections.Generic.List<_g3734> parameters) {
		parameterCount = 0;
		requiredParameterCount = 0;
		hasVariableArguments = false;
		parameters = null;
		System.Int32 openParenthesis = JavaToVBConverter._g3720._g3722(declaration);
		if (openParenthesis > -1) {
			System.String parameterList = Copyright_LorriVik_g136._g142(declaration, openParenthesis);
			// A constructor of a type whose outer type (found through _g3141 and _g2645) has
			// _g2493 set gets an extra first parameter. It is built from _g2419, the outer type
			// name and _g1726, and it raises the parameter count by one.
			if (methodName == className) {
				System.String outerClassName = TypeInference.Copyright_LorriVik_g3141(className, 0);
				_g3848 outerType = _g2645(outerClassName);
				if (outerType != null && outerType._g2493) {
					System.String outerTypeName = _g3780.Copyright_LorriVik_g3781._g2445;
					// The comma is only added when the original list is non-empty, so the extra
					// parameter alone never leaves a trailing separator.
					parameterList = _g3780.Copyright_LorriVik_g3781._g2419 + outerTypeName + " " + _g1718.Copyright_LorriVik_g1726 + (parameterList.Length > 0 ? ", " + parameterList : "");
				}
			}
			if (parameterList.Length > 0) {
				System.String[] parameterTexts = _g2548._g2592(parameterList, ',', false);
				parameterCount = parameterTexts.Length;
				requiredParameterCount = parameterCount;
				parameters = new System.Collections.Generic.List<_g3734>();
				for (System.Int32 index = 0; index < parameterTexts.Length; index++) {
					System.String parameterText = parameterTexts[index].Trim();
					System.String parameterName;
					System.String parameterType;
					System.String typeArguments;
					System.String arraySuffix;
					System.String simpleTypeName;
					System.Boolean isVariableArgument;
					System.Boolean otherFlag;
					_g1873._g2035(ref parameterText, out parameterName, out parameterType, out typeArguments, out arraySuffix, out simpleTypeName, out isVariableArgument, out otherFlag);
					// requiredParameterCount becomes the index of the variable-argument parameter.
					// Example: if the second of two parameters is reported as variable, the count
					// is 2 and the required count is 1.
					if (isVariableArgument) {
						hasVariableArguments = true;
						requiredParameterCount = index;
					}
					_g770 typeInfo = new _g770(parameterType, arraySuffix);
					parameters.Add(new _g3734(parameterName, parameterType, typeArguments, arraySuffix, typeInfo, isVariableArgument));
				}
			}
		}
	}
	/// <summary>
	/// Resets state: clears this class's type declarations, then runs the base reset _g1847.
	/// </summary>
	public void Copyright_LorriVik_g86() {
		typeDeclarations.Clear();
		base._g1847();
	}
	/// <summary>
	/// Drops scoped variables whose _g2504 is -1. The index is decremented after each removal so
	/// the element that shifts into the freed slot is still checked. Example: entries at 2 and 3
	/// both -1; after index 2 is removed, the old 3 sits at 2 and is examined next.
	/// </summary>
	public void _g3932() {
		for (System.Int32 index = 0; index < Copyright_LorriVik_g2631.Count; index++) {
			if (Copyright_LorriVik_g2631[index]._g2504 == -1) {
				Copyright_LorriVik_g2631.RemoveAt(index);
				index--;
			}
		}
	}
	/// <summary>
	/// Passes the level and the scoped variable list to _g337._g362.
	/// </summary>
	public void _g362(System.Int32 level) {
		_g337._g362(level, Copyright_LorriVik_g2631);
	}
	public void _g3933() {
		Copyright_LorriVik_g2631.Clear();
	}
    /// <summary>
    /// Adds a method signature to every registered type declaration whose stored name equals
    /// className exactly and whose generic parameter count matches. The lookup key is normalized by
    /// _g2770.
    /// </summary>
    public void _g3934(System.String declaration, System.String className, System.Int32 genericParameterCount) {
		System.String typeKey = _g2719._g2770(className);
		if (typeDeclarations.ContainsKey(typeKey)) {
			// The declaration is normalized by _g3690 before both the parameter signature and the
			// name and return type are read from it.
			JavaToVBConverter.Copyright_LorriVik_g3676._g3690(ref declaration);
			System.Int32 parameterCount;
			System.String signature;
			GetParameterSignature(declaration, out parameterCount, out signature);
			System.String methodName;
			System.String returnType;
			System.Boolean isArray;
			_g1748._g1782(declaration, out methodName, out returnType, out isArray);
			// An array return type is marked with a trailing backtick, the same marker
			// GetParameterSignature uses for array parameters. This keeps stored keys and the
			// lookup keys in _g3950 consistent.
			if (isArray)
				returnType += "`";
			foreach (_g3819 typeDeclaration in typeDeclarations[typeKey]) {
				if (genericParameterCount == typeDeclaration.Copyright_LorriVik_g326 && typeDeclaration.Copyright_LorriVik_g1926 == className)
					typeDeclaration.AddMethod(methodName, parameterCount, signature, returnType);
			}
		}
	}
	/// <summary>
	/// Files an already-built method under the current class and under its name. Unlike _g3930, it
	/// does no accessor pairing, field renaming or interface check.
	/// </summary>
	public void _g3935(ArgumentConverter method) {
		System.String currentClass = _g3780.Copyright_LorriVik_g3781._g2425;
		if (!_g2492.ContainsKey(currentClass))
			_g2492.Add(currentClass, new System.Collections.Generic.List<ArgumentConverter>());
		_g2492[currentClass].Add(method);
		System.Collections.Generic.List<ArgumentConverter> methodsWithName;
		if (_g2634.TryGetValue(method.Copyright_LorriVik_g511, out methodsWithName))
			methodsWithName.Add(method);
		else
			_g2634.Add(method.Copyright_LorriVik_g511, new System.Collections.Generic.List<ArgumentConverter>(){method});
	}
	/// <summary>
	/// Registers a type declaration with its base types. Only the first occurrence of the _g419
	/// keyword counts, and everything after it is split on commas into base type names normalized
	/// by _g2770. When _g155 returns true for that keyword position with angle brackets, no base
	/// types are recorded.
	/// </summary>
	public void Copyright_LorriVik_g3936(System.String declaration, System.String className, System.String containerName, System.Int32 genericParameterCount) {
		if (!typeDeclarations.ContainsKey(className))
			typeDeclarations.Add(className, new System.Collections.Generic.List<_g3819>());
		System.Collections.Generic.List<System.String> baseTypes = new System.Collections.Generic.List<System.String>();
		System.Int32 keywordIndex = _g2548._g2594(declaration, _g398._g419, 0, true);
		if (keywordIndex > -1) {
			if (!Copyright_LorriVik_g136._g155(declaration, keywordIndex, BracketType.Angle)) {
				System.String[] baseTypeNames = _g2548._g2592(declaration.Substring(keywordIndex + _g398._g419.Length).Trim(), ',', false);
				for (System.Int32 index = 0; index < baseTypeNames.Length; index++)
						baseTypes.Add(_g2719._g2770(baseTypeNames[index].Trim()));
			}
		}
		_g3819 typeDeclaration = new _g3819(className, containerName, baseTypes, genericParameterCount);
		typeDeclarations[className].Add(typeDeclaration);
	}
	/// <summary>
	/// Lets every field of the current class rewrite the code. Nothing happens when the field table
	/// is empty.
	/// </summary>
	public void _g3860(ref System.String code, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		if (_g2632.Count == 0)
			return;
		System.Collections.Generic.List<Copyright_LorriVik_g3856> fields;
		if (_g2632.TryGetValue(_g3780.Copyright_LorriVik_g3781._g2425, out fields)) {
			foreach (Copyright_LorriVik_g3856 field in fields) {
				field._g3860(ref code, scopeName, option, state, markers);
			}
		}
	}
	/// <summary>
	/// Handles only the first field of the current class named "Me". It inserts "Me." at position
	/// so the field's rewrite works on a qualified reference. If the text at position still starts
	/// with "Me." afterwards, the inserted prefix is removed. The method returns after that field
	/// either way.
	/// </summary>
	public void _g3937(ref System.String code, System.Int32 position, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state) {
		if (_g2632.Count == 0)
			return;
		System.Collections.Generic.List<Copyright_LorriVik_g3856> fields;
		if (_g2632.TryGetValue(_g3780.Copyright_LorriVik_g3781._g2425, out fields)) {
			foreach (Copyright_LorriVik_g3856 field in fields) {
				if (field.Copyright_LorriVik_g511 == "Me") {
					code = code.Insert(position, "Me.");
					field._g3860(ref code, scopeName, option, state, null);
					if (position < code.Length && _g2548.Copyright_LorriVik_g2571(code, position, "Me.", false, true, true)) {
						code = code.Remove(position, "Me.".Length);
					}
					return;
				}
			}
		}
	}
	/// <summary>
	/// Applies only when the current class name (_g2417) contains a dot. Fields of each class in
	/// _g2424 rewrite the code, with level counting 1, 2, … in that list's order.
	/// </summary>
	public void Copyright_LorriVik_g3861(ref System.String code, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		if (_g2632.Count == 0)
			return;
		if (_g3780.Copyright_LorriVik_g3781._g2417.IndexOf('.') > -1) {
			System.Int32 level = 0;
			foreach (System.String outerClass in _g3780.Copyright_LorriVik_g3781._g2424) {
				level++;
				System.Collections.Generic.List<Copyright_LorriVik_g3856> fields;
				if (_g2632.TryGetValue(outerClass, out fields)) {
					foreach (Copyright_LorriVik_g3856 field in fields) {
						field.Copyright_LorriVik_g3861(ref code, scopeName, outerClass, level, option, state, markers);
					}
				}
			}
		}
	}
    /// <summary>
    /// Every scoped variable gets the chance to rewrite the code, with no filter by class.
    /// </summary>
    public void _g3862(ref System.String code, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		foreach (Copyright_LorriVik_g3856 variable in Copyright_LorriVik_g2631) {
			variable._g3862(ref code, scopeName, option, state, markers);
		}
	}
	/// <summary>
	/// Scans each '.' from the start of the code and reads the name after it. Dots preceded by
	/// _g3410 or _g3414 are skipped. The first candidate with that name in _g2633 that reports a
	/// rewrite moves the scan to the nameStart it returns, so rewritten text is not rescanned. When
	/// App._g79 is set, the scan stops and earlier edits remain.
	/// </summary>
	public void _g3938(ref System.String code, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		if (_g2633.Count == 0)
			return;
		System.Int32 dotIndex = - 1;
		while ((dotIndex = _g2548._g2593(code, '.', dotIndex + 1)) > -1) {
			if (App._g79)
				return;
			System.Int32 nameStart = dotIndex + 1;
			System.String memberName = Copyright_LorriVik_g1686._g1695(code, nameStart);
			System.Collections.Generic.List<Copyright_LorriVik_g3856> candidates;
			if (memberName.Length != 0 && !_g2548._g2572(code, dotIndex - 1, _g3352._g3410, false, false, true) && !_g2548._g2572(code, dotIndex - 1, _g3352._g3414, false, false, true) && _g2633.TryGetValue(memberName, out candidates)) {
				foreach (Copyright_LorriVik_g3856 candidate in candidates) {
					if (candidate._g3859(ref code, scopeName, ref nameStart, option, state, markers)) {
						dotIndex = nameStart;
						break;
					}
				}
			}
		}
	}
    /// <summary>
    /// Lets each method of the current class without _g303 rewrite the code.
    /// </summary>
    public void _g3839(ref System.String code, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		if (_g2492.Count == 0)
			return;
		System.Collections.Generic.List<ArgumentConverter> methods;
		if (_g2492.TryGetValue(_g3780.Copyright_LorriVik_g3781._g2425, out methods)) {
			foreach (ArgumentConverter method in methods) {
				if (!method._g303)
					method._g3839(ref code, scopeName, option, state, markers);
			}
		}
	}
    /// <summary>
    /// Same outer-class walk as the field version above, but for methods. Level counts 1, 2, … over
    /// _g2424.
    /// </summary>
    public void _g3840(ref System.String code, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		if (_g2492.Count == 0)
			return;
		if (_g3780.Copyright_LorriVik_g3781._g2417.IndexOf('.') > -1) {
			System.Int32 level = 0;
			foreach (System.String outerClass in _g3780.Copyright_LorriVik_g3781._g2424) {
				level++;
				System.Collections.Generic.List<ArgumentConverter> methods;
				if (_g2492.TryGetValue(outerClass, out methods)) {
					foreach (ArgumentConverter method in methods) {
						method._g3840(ref code, scopeName, outerClass, level, option, state, markers);
					}
				}
			}
		}
	}
	/// <summary>
	/// Works in three passes. The current class's methods with _g303 rewrite until one reports
	/// success. Then methods named after the base class rewrite the first "MyBase.New". Finally
	/// each _g3352 token is found, the type name after it is read, and methods of that type are
	/// tried, first from the per-class table and then from the name table.
	/// </summary>
	public void _g3939(ref System.String code, JavaToVBConverter._g3739._g3742 state, System.String scopeName, System.Boolean option, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		System.String baseClassName = _g3780.Copyright_LorriVik_g3781._g3798;
		if (_g2492.Count > 0) {
			System.Collections.Generic.List<ArgumentConverter> classMethods;
			if (_g2492.TryGetValue(_g3780.Copyright_LorriVik_g3781._g2425, out classMethods)) {
				foreach (ArgumentConverter classMethod in classMethods) {
					if (classMethod._g303) {
						if (classMethod.Copyright_LorriVik_g3841(ref code, scopeName, option, state, markers))
							break;
					}
				}
			}
		}
		if (_g2634.Count > 0 && baseClassName.Length > 0) {
			System.Collections.Generic.List<ArgumentConverter> baseMethods;
			// Methods indexed under the base class name are those named like the base class, which
			// _g3930 treats as constructors when a class name is given.
			if (_g2634.TryGetValue(baseClassName, out baseMethods)) {
				System.Int32 baseCallIndex = _g2548._g2594(code, "MyBase.New", 0, true);
				if (baseCallIndex > -1) {
					foreach (ArgumentConverter baseMethod in baseMethods) {
						if (baseMethod._g3842(ref code, ref baseCallIndex, _g3780.Copyright_LorriVik_g3781._g3799, scopeName, option, state, markers))
							break;
					}
				}
			}
		}
		System.Int32 index = -1;
		while ((index = _g2548._g2594(code, _g3352.Copyright_LorriVik_g441, index + 1, true)) > -1) {
			if (App._g79)
				return;
			System.Int32 nameStart = index + _g3352.Copyright_LorriVik_g441.Length;
			System.String typeName = Copyright_LorriVik_g1686.Copyright_LorriVik_g1696(code, nameStart);
			if (typeName.Length > 0) {
				System.String typeKey = _g2719._g2770(typeName);
				System.Collections.Generic.List<ArgumentConverter> typeMethods;
				if (_g2492.TryGetValue(typeKey, out typeMethods)) {
					System.Boolean handled = false;
					foreach (ArgumentConverter typeMethod in typeMethods) {
						if (typeMethod._g3843(ref code, typeKey, nameStart, scopeName, option, state, markers)) {
							handled = true;
							break;
						}
					}
					// Once a per-class method has handled an occurrence, the name table is not
					// consulted. The scan resumes one character after the token.
					if (handled)
						continue;
				}
				System.Collections.Generic.List<ArgumentConverter> namedMethods;
				if (_g2634.TryGetValue(typeKey, out namedMethods)) {
					foreach (ArgumentConverter namedMethod in namedMethods) {
						if (namedMethod._g3843(ref code, typeKey, nameStart, scopeName, option, state, markers))
							break;
					}
				}
			}
		}
	}
    /// <summary>
    /// Does the same dot scan as _g3938, but over methods indexed by name in _g2634. The nameStart
    /// returned by the successful candidate becomes the next search start.
    /// </summary>
    public void _g3940(ref System.String code, System.String scopeName, System.Boolean option, JavaToVBConverter._g3739._g3742 state, System.Collections.Generic.List<Copyright_LorriVik_g851> markers) {
		if (_g2634.Count == 0)
			return;
		System.Int32 dotIndex = - 1;
		while ((dotIndex = _g2548._g2593(code, '.', dotIndex + 1)) > -1) {
			if (App._g79)
				return;
			System.Int32 nameStart = dotIndex + 1;
			System.String memberName = Copyright_LorriVik_g1686._g1695(code, nameStart);
			System.Collections.Generic.List<ArgumentConverter> candidates;
			if (memberName.Length != 0 && !_g2548._g2572(code, dotIndex - 1, _g3352._g3410, false, false, true) && !_g2548._g2572(code, dotIndex - 1, _g3352._g3414, false, false, true) && _g2634.TryGetValue(memberName, out candidates)) {
				foreach (ArgumentConverter candidate in candidates) {
					if (candidate._g3838(ref code, scopeName, ref nameStart, option, state, markers)) {
						dotIndex = nameStart;
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns true when the current class has a method without _g303 whose name equals name,
	/// ignoring case.
	/// </summary>
	public System.Boolean Copyright_LorriVik_g3941(System.String name) {
		System.String currentClass = _g3780.Copyright_LorriVik_g3781._g2425;
		if (_g2492.ContainsKey(currentClass)) {
			System.Collections.Generic.List<ArgumentConverter> methods = _g2492[currentClass];
			for (System.Int32 index = 0; index < methods.Count; index++) {
				if (!methods[index]._g303 && System.String.Equals(methods[index].Copyright_LorriVik_g511, name, System.StringComparison.OrdinalIgnoreCase)) {
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Like the method above, but also accepts an accessor whose name without its prefix matches.
	/// </summary>
	public System.Boolean _g3942(System.String name) {
		System.String currentClass = _g3780.Copyright_LorriVik_g3781._g2425;
		if (_g2492.ContainsKey(currentClass)) {
			System.Collections.Generic.List<ArgumentConverter> methods = _g2492[currentClass];
			for (System.Int32 index = 0; index < methods.Count; index++) {
				if (!methods[index]._g303 && MatchesMemberName(name, methods[index].Copyright_LorriVik_g511)) {
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// After a plain _g2569 test, an accessor name loses its first 2 characters for the Is kind and
	/// its first 3 otherwise. Example: if _g1939 classifies getCount as a non-Is accessor, name
	/// count matches "Count" ignoring case.
	/// </summary>
	private System.Boolean MatchesMemberName(System.String name, System.String methodName) {
		if (_g2548._g2569(name, methodName))
			return true;
		Copyright_LorriVik_g1871 accessorKind;
		if (_g1873._g1939("", methodName, out accessorKind)) {
			if (accessorKind == Copyright_LorriVik_g1871.Is) {
				if (System.String.Equals(name, methodName.Substring(2), System.StringComparison.OrdinalIgnoreCase))
					return true;
			}
			else {
				if (System.String.Equals(name, methodName.Substring(3), System.StringComparison.OrdinalIgnoreCase))
					return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns true when a field of the current class matches the name through _g2569.
	/// </summary>
	public System.Boolean _g3944(System.String name) {
		System.String currentClass = _g3780.Copyright_LorriVik_g3781._g2425;
		if (_g2632.ContainsKey(currentClass)) {
			System.Collections.Generic.List<Copyright_LorriVik_g3856> fields = _g2632[currentClass];
			for (System.Int32 index = 0; index < fields.Count; index++) {
				if (_g2548._g2569(fields[index].Copyright_LorriVik_g511, name)) {
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// A name rejected by _g1691 is never reported. Otherwise any scoped variable whose original
	/// name matches through _g2569 counts.
	/// </summary>
	public System.Boolean _g3945(System.String name) {
		if (!Copyright_LorriVik_g1686.Copyright_LorriVik_g1691(name))
			return false;
		for (System.Int32 index = 0; index < Copyright_LorriVik_g2631.Count; index++) {
			if (_g2548._g2569(Copyright_LorriVik_g2631[index].Copyright_LorriVik_g511, name))
				return true;
		}
		return false;
	}
	/// <summary>
	/// Same test as _g3945, but compared against each variable's _g3858 instead of its original
	/// name.
	/// </summary>
	public System.Boolean Copyright_LorriVik_g3946(System.String name) {
		if (!Copyright_LorriVik_g1686.Copyright_LorriVik_g1691(name))
			return false;
		for (System.Int32 index = 0; index < Copyright_LorriVik_g2631.Count; index++) {
			if (_g2548._g2569(Copyright_LorriVik_g2631[index]._g3858, name))
				return true;
		}
		return false;
	}
	/// <summary>
	/// Only scoped variables with _g2504 equal to 0 are considered.
	/// </summary>
	public System.Boolean _g3947(System.String name) {
		if (!Copyright_LorriVik_g1686.Copyright_LorriVik_g1691(name))
			return false;
		for (System.Int32 index = 0; index < Copyright_LorriVik_g2631.Count; index++) {
			if (Copyright_LorriVik_g2631[index]._g2504 == 0 && _g2548._g2569(Copyright_LorriVik_g2631[index].Copyright_LorriVik_g511, name))
				return true;
		}
		return false;
	}
	/// <summary>
	/// Collects methods from all of _g2634. For a type name containing '(', the name read by _g1696
	/// from its start is used. A dotted name keeps any method whose _g1926 relates by the
	/// TypeInference check; an undotted name also requires _g840 to equal the name.
	/// </summary>
	public System.Collections.Generic.List<ArgumentConverter> _g3948(System.String typeName) {
		System.String name;
		if (typeName.IndexOf('(') > -1)
			name = Copyright_LorriVik_g1686.Copyright_LorriVik_g1696(typeName, 0);
		else
			name = typeName;
		System.Collections.Generic.List<ArgumentConverter> result = new System.Collections.Generic.List<ArgumentConverter>();
		foreach (System.String key in _g2634.Keys) {
			System.Collections.Generic.List<ArgumentConverter> methods = _g2634[key];
			if (name.IndexOf('.') > -1) {
				foreach (ArgumentConverter method in methods) {
					if (TypeInference.Copyright_LorriVik_g3146(name, method.Copyright_LorriVik_g1926))
						result.Add(method);
				}
			}
			else {
				foreach (ArgumentConverter method in methods) {
					if (method._g840 == name && TypeInference.Copyright_LorriVik_g3146(name, method.Copyright_LorriVik_g1926))
						result.Add(method);
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Collects fields with _g2460 clear, the flag that picks the non-private rename style, from
	/// every class key related to the name by the TypeInference check.
	/// </summary>
	public System.Collections.Generic.List<Copyright_LorriVik_g3856> _g3949(System.String typeName) {
		System.String name;
		if (typeName.IndexOf('(') > -1)
			name = Copyright_LorriVik_g1686.Copyright_LorriVik_g1696(typeName, 0);
		else
			name = typeName;
		System.Collections.Generic.List<Copyright_LorriVik_g3856> result = new System.Collections.Generic.List<Copyright_LorriVik_g3856>();
		foreach (System.String key in _g2632.Keys) {
			if (TypeInference.Copyright_LorriVik_g3146(name, key)) {
				foreach (Copyright_LorriVik_g3856 field in _g2632[key]) {
					if (!field._g2460)
						result.Add(field);
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Finds the class that declares a method by searching declarations with a matching generic
	/// count and an equal or related name, then their base types recursively. The method key is the
	/// concatenation of name, count, signature and suffix. Example: add, 2, "intString", "" gives
	/// "add2intString".
	/// </summary>
	public System.Boolean _g3950(System.String className, System.Int32 genericParameterCount, System.String methodName, System.Int32 parameterCount, System.String signature, System.String returnSuffix, out System.String declaringClass, System.Boolean isRecursive) {
		System.String typeKey = _g2719._g2770(className);
		if (typeDeclarations.ContainsKey(typeKey)) {
			foreach (_g3819 typeDeclaration in typeDeclarations[typeKey]) {
				if (genericParameterCount == typeDeclaration.Copyright_LorriVik_g326) {
					if (className == typeDeclaration.Copyright_LorriVik_g1926 || TypeInference.Copyright_LorriVik_g3146(className, typeDeclaration.Copyright_LorriVik_g1926)) {
						if (typeDeclaration._g2492.Contains(methodName + parameterCount.ToString() + signature + returnSuffix)) {
							declaringClass = typeDeclaration.Copyright_LorriVik_g1926;
							return true;
						}
						foreach (System.String baseType in typeDeclaration._g2485) {
							// In recursive calls, a base type equal to the class being searched is
							// skipped, so a type listing itself as a base does not recurse
							// forever. Base types are searched with the same generic count.
							if (!isRecursive || className != baseType) {
								if (_g3950(baseType, genericParameterCount, methodName, parameterCount, signature, returnSuffix, out declaringClass, true)) {
									return true;
								}
							}
						}
					}
				}
			}
		}
		declaringClass = "";
		return false;
	}
	/// <summary>
	/// Returns true when a declaration with this generic count exists whose name equals or relates
	/// to className.
	/// </summary>
	public System.Boolean Copyright_LorriVik_g3951(System.String className, System.Int32 genericParameterCount) {
		System.String typeKey = _g2719._g2770(className);
		if (typeDeclarations.ContainsKey(typeKey)) {
			foreach (_g3819 typeDeclaration in typeDeclarations[typeKey]) {
				if (typeDeclaration.Copyright_LorriVik_g326 == genericParameterCount) {
					if (className == typeDeclaration.Copyright_LorriVik_g1926 || TypeInference.Copyright_LorriVik_g3146(className, typeDeclaration.Copyright_LorriVik_g1926)) {
						return true;
					}
				}
			}
		}
		return false;
	}
    /// <summary>
    /// Builds the parameter part of a method key. Each parameter contributes its simple type name
    /// plus type arguments, followed by a backtick for arrays. Example: an int array and a String
    /// parameter give count 2 and "int`String".
    /// </summary>
    private void GetParameterSignature(System.String declaration, out System.Int32 parameterCount, out System.String signature) {
		parameterCount = 0;
		signature = "";
		System.Int32 openParenthesis = JavaToVBConverter._g3720._g3722(declaration);
		if (openParenthesis > -1) {
			System.String parameterList = Copyright_LorriVik_g136._g142(declaration, openParenthesis);
			if (parameterList.Length > 0) {
				System.String[] parameterTexts = _g2548._g2592(parameterList, ',', false);
				parameterCount = parameterTexts.Length;
				for (System.Int32 index = 0; index < parameterCount; index++) {
					System.String parameterText = parameterTexts[index].Trim();
					System.String parameterName;
					System.String parameterType;
					System.String typeArguments;
					System.String arraySuffix;
					System.String simpleTypeName;
					System.Boolean isVariableArgument;
					System.Boolean otherFlag;
					_g1873._g2035(ref parameterText, out parameterName, out parameterType, out typeArguments, out arraySuffix, out simpleTypeName, out isVariableArgument, out otherFlag);
					System.String parameterSignature = simpleTypeName + typeArguments;
					if (arraySuffix.Length > 0) {
						parameterSignature += "`";
					}
					signature += parameterSignature;
				}
			}
		}
	}
	/// <summary>
	/// Uses the exact class key, or else the first key related by the TypeInference check. Returns
	/// true for a method with exactly this name and with _g2460 and _g305 both clear.
	/// </summary>
	public System.Boolean _g3953(System.String className, System.String methodName) {
		System.Collections.Generic.List<ArgumentConverter> methods = null;
		if (_g2492.ContainsKey(className))
			methods = _g2492[className];
		else {
			foreach (System.String key in _g2492.Keys) {
				if (TypeInference.Copyright_LorriVik_g3146(className, key)) {
					methods = _g2492[key];
					break;
				}
			}
		}
		if (methods != null) {
			for (System.Int32 index = 0; index < methods.Count; index++) {
				if (!methods[index]._g2460 && !methods[index]._g305 && methods[index].Copyright_LorriVik_g511 == methodName) {
					return true;
				}
			}
		}
		return false;
	}
    /// <summary>
    /// Emits a note about a rename, with any '@' removed from the name. Conflict kinds with no case
    /// here, including None, emit nothing.
    /// </summary>
    public void _g3954(System.String name, System.Boolean isParameter, _g3924 conflict) {
		switch (conflict) {
		case _g3924.SameNameAsType:
				if (isParameter)
					_g2200._g2222(_g2199.Note, "The parameter " + name.Replace("@", "") + " was renamed since it may cause conflicts with calls to static members of the user-defined type with this name:");
				else
					_g2200._g2222(_g2199.Note, "The variable " + name.Replace("@", "") + " was renamed since it may cause conflicts with calls to static members of the user-defined type with this name:");
				break;
		case _g3924.FieldSameNameAsOtherClassMember:
				_g2200._g2222(_g2199.Note, "The field " + name.Replace("@", "") + " was renamed since Visual Basic does not allow fields to have the same name as other class members:");
				break;
		case _g3924.SameNameAsEnclosingMethod:
				if (isParameter)
					_g2200._g2222(_g2199.Note, "The parameter " + name.Replace("@", "") + " was renamed since Visual Basic will not allow parameters with the same name as their enclosing function or property:");
				else
					_g2200._g2222(_g2199.Note, "The local variable " + name.Replace("@", "") + " was renamed since Visual Basic will not allow local variables with the same name as their enclosing function or property:");
				break;
		case _g3924.SameNameOtherLocal:
				_g2200._g2222(_g2199.Note, "The variable " + name.Replace("@", "") + " was renamed since Visual Basic will not allow local variables with the same name as parameters or other local variables:");
				break;
		case _g3924.LocalSameNameAsClassMember:
				_g2200._g2222(_g2199.Note, "The variable " + name.Replace("@", "") + " was renamed since Visual Basic does not handle local variables named the same as class members well:");
				break;
		case _g3924.SameNameLocalAsMethodGenericTypeParameter:
				if (isParameter)
					_g2200._g2222(_g2199.Note, "The parameter " + name.Replace("@", "") + " was renamed since Visual Basic does not allow parameters with the same name as method-level generic type parameters:");
				else
					_g2200._g2222(_g2199.Note, "The variable " + name.Replace("@", "") + " was renamed since Visual Basic does not allow local variables with the same name as method-level generic type parameters:");
				break;
		case _g3924.SameNameFieldAsClassGenericTypeParameter:
				_g2200._g2222(_g2199.Note, "The field " + name.Replace("@", "") + " was renamed since Visual Basic does not allow fields with the same name as class-level generic type parameters:");
				break;
		}
	}
	/// <summary>
	/// The checks run in order and the first one found wins: a type with the other first-letter
	/// casing, then the field checks or the local checks. A name satisfying _g1947, or
	/// checkConflicts false, always gives None.
	/// </summary>
	private void FindNameConflict(System.Boolean checkConflicts, System.String name, System.Boolean isField, System.String enclosingName, System.Boolean checkEnclosingName, System.Int32 scopeLevel, out _g3924 conflict) {
		conflict = _g3924.None;
		if (_g1873._g1947(name))
			return;
		if (checkConflicts) {
			System.String otherCaseName;
			// An uppercase first letter lowercases the whole name; otherwise only the first letter
			// is uppercased. Example: "MyType" becomes "mytype", and "point" becomes "Point".
			if (Char.IsUpper(name[0]))
				otherCaseName = name.ToLower();
			else {
				System.Char firstLetter = Char.ToUpper(name[0]);
				otherCaseName = firstLetter.ToString() + name.Substring(1);
			}
			if (otherCaseName.Length > 0) {
				_g3848 matchingType = _g2645(otherCaseName, 0);
				if (matchingType != null && matchingType._g3850) {
					conflict = _g3924.SameNameAsType;
					return;
				}
			}
			if (isField) {
				// A new field clashes with an existing field or a method of the current class, and
				// after that with the class generic type parameters.
				if (_g3944(name) || Copyright_LorriVik_g3941(name)) {
					conflict = _g3924.FieldSameNameAsOtherClassMember;
					return;
				}
				System.Collections.Generic.List<System.String> classTypeParameters = _g3780.Copyright_LorriVik_g3781.Copyright_LorriVik_g2406;
				if (classTypeParameters != null) {
					foreach (System.String typeParameter in classTypeParameters) {
						if (_g2548._g2569(name, typeParameter)) {
							conflict = _g3924.SameNameFieldAsClassGenericTypeParameter;
							return;
						}
					}
				}
			}
			if (!isField) {
				System.Boolean isTopLevel = scopeLevel == 0;
				if (checkEnclosingName && _g2548._g2570(name, enclosingName)) {
					conflict = _g3924.SameNameAsEnclosingMethod;
					return;
				}
				// Clashes with other scoped variables and with fields are reported only for nested
				// scopes (scopeLevel not 0). Method generic parameters are checked only when the
				// name is not a field name.
				if (!isTopLevel && _g3945(name)) {
					conflict = _g3924.SameNameOtherLocal;
					return;
				}
				System.Boolean isFieldName = _g3944(name);
				if (isFieldName) {
					if (!isTopLevel) {
						conflict = _g3924.LocalSameNameAsClassMember;
						return;
					}
				}
				else if (_g3780.Copyright_LorriVik_g3781.Copyright_LorriVik_g2396 != null) {
					foreach (System.String typeParameter in _g3780.Copyright_LorriVik_g3781.Copyright_LorriVik_g2396) {
						if (_g2548._g2569(name, typeParameter)) {
							conflict = _g3924.SameNameLocalAsMethodGenericTypeParameter;
							return;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Reports the conflict and new name of the variable found by _g2671. Returns true only when
	/// that variable has a non-empty new name.
	/// </summary>
	public System.Boolean Copyright_LorriVik_g3956(System.String name, out System.String newName, out _g3924 conflict) {
		Copyright_LorriVik_g3856 variable = Copyright_LorriVik_g2671(name);
		if (variable != null) {
			conflict = variable._g3822;
			newName = variable._g3823;
			return newName.Length > 0;
		}
		conflict = _g3924.None;
		newName = "";
		return false;
	}
	/// <summary>
	/// Same as the variable version, for the method held in _g2678.
	/// </summary>
	public System.Boolean _g2679(out System.String newName, out _g3924 conflict) {
		ArgumentConverter method = _g2678;
		if (method != null && method._g3823.Length > 0) {
			newName = method._g3823;
			conflict = method._g3822;
			return true;
		}
		newName = "";
		conflict = _g3924.None;
		return false;
	}
	public System.Boolean _g3957(System.String typeName) {
		System.Boolean firstFlag;
		System.Boolean secondFlag;
		return _g3957(typeName, out firstFlag, out secondFlag);
	}
	/// <summary>
	/// Looks the type up through _g2645 and defers to its _g3853. An unknown type gives false, with
	/// both flags false.
	/// </summary>
	public System.Boolean _g3957(System.String typeName, out System.Boolean firstFlag, out System.Boolean secondFlag) {
		_g3848 typeInfo = _g2645(typeName, 0);
		if (typeInfo != null)
			return typeInfo._g3853(out firstFlag, out secondFlag);
		firstFlag = false;
		secondFlag = false;
		return false;
	}
	/// <summary>
	/// The single shared instance of this class.
	/// </summary>
	public static readonly _g3925 Copyright_LorriVik_g3781 = new _g3925();
};
}
