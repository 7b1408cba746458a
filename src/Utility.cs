/*
 * Rewrites the member accesses that follow a variable in a line of converted source, based on the
 * variable's Java type and its mapped .NET type. The constructor classifies the type once: it sets
 * many flag fields from the type name, its base classes, implemented and related types, and builds
 * child variables for array elements or container items. Replace then walks an access chain such
 * as a[i].get(j).foo. It starts from this variable, or from a cast type, and uses GetNextVariable
 * to step into element or item variables. At each step it hands the line to the rewriter chosen by
 * the first matching flag. All edits go through the ref line, start and end values, so callers
 * must use the updated offsets.
 */
using System.Collections.Generic;

internal partial class Variable : Namespace
{
	private readonly StandardTypeNode _standardTypeNode;
	private readonly List<MemberReplacementInfo> _memberReplacements;
	private readonly bool _isFunctionalInterface;
	private readonly string _functionalInterfaceMethod;
	private readonly bool _checkObjectMembers;
	private readonly bool _isOptional;
	private readonly bool _isObject;
	private readonly bool _isNumeric;
	private readonly bool _isString;
	private readonly bool _isChar;
	private readonly bool _isDecimal;
	private readonly bool _isBigInteger;
	private readonly bool _isJavaUtilDate;
	private readonly bool _isDateTime;
	private readonly bool _isLocalDateTime;
	private readonly bool _isStringBuilder;
	private readonly bool _isGuid;
	private readonly bool _hasTypeArguments;
	private readonly bool _isRandom;
	/// <summary>
	/// These flags are assigned from ClassifyType and BuildItemVariable rather than in the
	/// constructor body, so the language does not allow them to be readonly. Several can be true at
	/// once, because classification runs over the type and then over each of its base, implemented
	/// and related types.
	/// </summary>
	private bool _isOutputStream;
	private bool _isOutputWriter;
	private bool _isInputStream;
	private bool _isInputReader;
	private bool _isIList;
	private bool _isIDictionary;
	private bool _isConcurrentDictionary;
	private bool _isDictionary;
	private bool _isException;
	private bool _isList;
	private bool _isHashSet;
	private bool _isLinkedList;
	private bool _isSortedDictionary;
	private bool _isICollection;
	private bool _isISet;
	private bool _isStack;
	private bool _isSortedSet;
	private bool _isThread;
	private bool _isType;
	private bool _isConstructorInfo;
	private bool _isBitArray;
	private bool _isKeyValuePair;
	private bool _isIComparer;
	private bool _isIComparable;
	private bool _isCollection;
	private bool _isIDisposable;
	private bool _isCountdownEvent;
	/// <summary>
	/// Set only for array variables: the same type with no array dimensions, returned when an index
	/// expression selects one element.
	/// </summary>
	private Variable _elementVariable;
	/// <summary>
	/// Set only for generic containers whose item type argument could be found. It describes one
	/// item and is built recursively, so nesting ends at a type with no type arguments.
	/// </summary>
	private Variable _itemVariable;
	public readonly string ArrayDimensions;
	public bool IsEnumerator { get; private set; }

	public Variable(string javaType, string type, string javaTypeArguments, string arrayDimensions, ConversionObject conversion)
	{
		string replacementType, replacementTypeArguments;
		// A registered replacement overrides both the .NET type name and the Java type arguments
		// before anything else reads them.
		if (TypeReplacements.TryGetReplacement(javaType, javaTypeArguments, out replacementType, out replacementTypeArguments))
		{
			type = replacementType;
			javaTypeArguments = replacementTypeArguments;
		}
		Type = type;
		JavaType = javaType;
		JavaTypeArguments = javaTypeArguments;
		_conversion = conversion;
		_hasTypeArguments = javaTypeArguments.Length > 0;

		ClassInfo classInfo;
		bool isKnownClass;
		TypeReference baseType;
		bool isSystemType;
		BasicType typeKind;
		if (_hasTypeArguments)
		{
			string typeArguments = JavaTypeArguments;
			// The Java type arguments are converted into .NET form. The count below is taken from
			// that converted text, not from the Java text.
			TypeArgumentConversion.Convert(ref typeArguments, false);
			TypeArguments = typeArguments;
			TypeArgumentCount = Generics.CountTypeArguments(TypeArguments);
		}
		if (arrayDimensions.Length > 0)
		{
			IsArray = true;
			// The rank is the number of opening brackets. For example, "[][]" gives 2 and "[,]"
			// gives 1.
			ArrayRank = StringHelper.CountChar(arrayDimensions, '[');
			ArraySuffix = Types.ConvertArraySuffix(arrayDimensions);
		}
		GetClassInfo(out classInfo, out isKnownClass);
		if (isKnownClass)
		{
			baseType = classInfo.BaseType;
		}
		else
		{
			baseType = null;
		}
		if (Options.Current.ConvertFunctionalInterfaces)
		{
			_isFunctionalInterface = FunctionalInterfaces.TryGetMethod(Type, out _functionalInterfaceMethod);
		}
		else
		{
			_functionalInterfaceMethod = "";
		}
		isSystemType = Strings.StartsWithOrdinal(Type, "System.");
		// The base type is passed along so that members inherited from a known base class can also
		// get replacements.
		_memberReplacements = GetMemberReplacements(JavaType, JavaTypeArguments, baseType);
		if (isKnownClass && classInfo.Kind == ClassKind.EnumType)
		{
			IsEnum = true;
		}
		// String and built-in types never get the generic object-member rewrite. Classes known to
		// the conversion data and plain Object do. Unknown classes do not, since nothing is known
		// about their members.
		if (Type == "String" || TypeNames.IsBuiltIn(Type))
		{
			_checkObjectMembers = false;
		}
		else if (isKnownClass || Type == "Object")
		{
			_checkObjectMembers = true;
		}
		else
		{
			_checkObjectMembers = false;
		}

		switch (Type)
		{
			case "@Optional":
			case "java.util.@Optional":
				// A generic Optional is flagged only when its item type argument is a value type.
				// The primitive-specialised Optional types are always flagged.
				if (TypeKinds.IsValueType(Generics.GetItemTypeArgument(TypeArguments)))
				{
					_isOptional = true;
				}
				break;
			case "OptionalInt":
			case "java.util.OptionalInt":
			case "OptionalLong":
			case "java.util.OptionalLong":
			case "OptionalDouble":
			case "java.util.OptionalDouble":
				_isOptional = true;
				break;
		}

		if (IsArray)
		{
			ArrayDimensions = arrayDimensions;
		}
		else
		{
			ArrayDimensions = "";
		}

		// This is a single else-if chain, so each type gets at most one of these kind flags. The
		// collection and stream flags are only looked for when the type has no basic kind.
		typeKind = TypeKinds.GetTypeKind(Type);
		if (TypeKinds.IsNumeric(typeKind))
		{
			_isNumeric = true;
		}
		else if (typeKind == BasicType.Object)
		{
			_isObject = true;
		}
		else if (typeKind == BasicType.String)
		{
			_isString = true;
		}
		else if (typeKind == BasicType.Char)
		{
			_isChar = true;
		}
		else if (Type == "Decimal" || Type == "Decimal?" || (Type == "System.Nullable" && TypeArguments == "(Of Decimal)"))
		{
			_isDecimal = true;
		}
		else if (isSystemType && (Type == "System.Numerics.BigInteger" || Type == "System.Numerics.BigInteger?"))
		{
			_isBigInteger = true;
		}
		else if (Type == "System.DateTime" || Type == "System.DateTime?" || (Type == "System.Nullable" && TypeArguments == "(Of Date)"))
		{
			// Three different Java types map to DateTime. The Java name, with any '@' removed,
			// chooses which of the three date flags is set, so each gets its own member rewriting.
			if (JavaType.Replace("@", "") is "java.util.Date" or "Date")
			{
				_isJavaUtilDate = true;
			}
			else if (JavaType == "java.time.LocalDateTime" || JavaType == "LocalDateTime")
			{
				_isLocalDateTime = true;
			}
			else
			{
				_isDateTime = true;
			}
		}
		else if (Type == "System.Text.StringBuilder")
		{
			_isStringBuilder = true;
		}
		else if (Type == "System.Guid" || Type == "System.Guid?")
		{
			_isGuid = true;
		}
		else if (Type == "System.Random")
		{
			_isRandom = true;
		}
		else if (typeKind == BasicType.None)
		{
			ClassifyType(Type, TypeArgumentCount);
			// Base-type walking is skipped for System and java types. Only user types have class
			// data for their hierarchy.
			if (!isSystemType && !Strings.StartsWithOrdinal(Type, "java."))
			{
				ClassifyBaseTypes(baseType, Type, TypeArgumentCount, isKnownClass);
			}
		}

		_standardTypeNode = new StandardTypeNode(Type, TypeArguments, ArraySuffix);
		if (ArraySuffix.Length > 0)
		{
			// The element variable reuses this variable's type but passes empty dimensions. One
			// index step therefore reaches a non-array element, whatever the rank.
			_elementVariable = new Variable(JavaType, Type, JavaTypeArguments, "", _conversion);
		}
		else if (typeKind == BasicType.None)
		{
			BuildItemVariable();
		}
		// This overwrites the value BuildItemVariable may have set. Lists count as indexable even
		// when they are not generic containers.
		IsIndexable = IsGenericContainer || _isList;
	}

	public bool IsSequence
	{
		get { return IsArray || _isString || IsIndexable; }
	}

	/// <summary>
	/// Recursively classifies each known, non-System, non-java base class in the chain. Every type
	/// that base implements is classified too, and finally the related types of the class itself.
	/// The recursive call passes true for isKnownClass, so related types are gathered for each base
	/// found in the class data as well. Cancellation is checked before going deeper in the chain.
	/// </summary>
	private void ClassifyBaseTypes(TypeReference baseType, string typeName, int typeArgumentCount, bool isKnownClass)
	{
		if (baseType != null)
		{
			string baseTypeName = TypeNames.ToNetType(baseType.Name);
			ClassifyType(baseTypeName, baseType.GenericArguments.Count);
			ClassInfo baseClassInfo;
			if (!Strings.StartsWithOrdinal(baseTypeName, "System.") && !Strings.StartsWithOrdinal(baseTypeName, "java.") && ConversionData.Classes.TryGetClass(baseType.Name, baseType.GenericArguments.Count, out baseClassInfo))
			{
				HashSet<TypeReference> implementedTypes = new HashSet<TypeReference>();
				ConversionData.Classes.CollectImplementedTypes(baseClassInfo.Name, baseClassInfo.Arity, implementedTypes);
				foreach (TypeReference implementedType in implementedTypes)
				{
					string implementedTypeName = TypeNames.ToNetType(implementedType.Name);
					ClassifyType(implementedTypeName, implementedType.GenericArguments.Count);
				}
				if (App.IsCancelled)
				{
					return;
				}
				ClassifyBaseTypes(baseClassInfo.BaseType, baseClassInfo.Name, baseClassInfo.Arity, true);
			}
		}
		if (isKnownClass)
		{
			HashSet<TypeReference> relatedTypes = new HashSet<TypeReference>();
			ConversionData.Classes.CollectRelatedTypes(typeName, typeArgumentCount, relatedTypes);
			foreach (TypeReference relatedType in relatedTypes)
			{
				string relatedTypeName = TypeNames.ToNetType(relatedType.Name);
				ClassifyType(relatedTypeName, relatedType.GenericArguments.Count);
			}
		}
	}

	/// <summary>
	/// The first matching name sets its flag and returns, but flags set by earlier calls for other
	/// types stay set. Names ending in "Exception" or ".Enumerator" are matched by suffix. All
	/// other names must match exactly.
	/// </summary>
	private void ClassifyType(string typeName, int typeArgumentCount)
	{
		if (typeName == "System.IDisposable")
		{
			_isIDisposable = true;
			return;
		}
		if (typeName == "System.Collections.Generic.List")
		{
			_isList = true;
			return;
		}
		if (typeName == "System.Collections.Generic.IList")
		{
			_isList = true;
			_isIList = true;
			return;
		}
		if (Strings.EndsWithOrdinal(typeName, "Exception"))
		{
			_isException = true;
			return;
		}
		if (typeName == "System.Collections.Generic.Dictionary")
		{
			_isDictionary = true;
			return;
		}
		if (typeName == "System.Collections.Generic.IDictionary")
		{
			_isIDictionary = true;
			return;
		}
		if (typeName == "System.Collections.Generic.SortedDictionary")
		{
			_isSortedDictionary = true;
			return;
		}
		if (typeName == "System.Collections.Concurrent.ConcurrentDictionary")
		{
			_isConcurrentDictionary = true;
			return;
		}
		if (typeName == "System.Collections.Generic.KeyValuePair")
		{
			_isKeyValuePair = true;
			return;
		}
		if (typeName == "System.Collections.Generic.HashSet")
		{
			_isHashSet = true;
			return;
		}
		if (typeName == "System.Collections.Generic.IEnumerator" || typeName == "System.Collections.IEnumerator")
		{
			IsEnumerator = true;
			return;
		}
		if (Strings.EndsWithOrdinal(typeName, ".Enumerator"))
		{
			IsEnumerator = true;
			return;
		}
		if (typeName == "System.Collections.Generic.LinkedList")
		{
			_isLinkedList = true;
			return;
		}
		if (typeName == "System.Collections.Generic.ICollection")
		{
			_isICollection = true;
			return;
		}
		if (typeName == "System.Collections.Generic.ISet")
		{
			_isISet = true;
			return;
		}
		if (typeName == "System.Collections.Generic.Stack")
		{
			_isStack = true;
			return;
		}
		if (typeName == "System.Collections.Generic.SortedSet")
		{
			_isSortedSet = true;
			return;
		}
		if (typeName == "System.Threading.Thread")
		{
			_isThread = true;
			return;
		}
		if (typeName == "System.Type")
		{
			_isType = true;
			return;
		}
		if (Type == "System.Reflection.ConstructorInfo")
		{
			_isConstructorInfo = true;
			return;
		}
		if (typeName == "System.Collections.BitArray")
		{
			_isBitArray = true;
			return;
		}
		if (typeName == "System.Threading.CountdownEvent")
		{
			_isCountdownEvent = true;
			return;
		}
		if (typeName == "System.Collections.Generic.IComparer")
		{
			_isIComparer = true;
			return;
		}
		if (typeName == "System.IComparable")
		{
			_isIComparable = true;
			return;
		}
		if (typeName == "System.Collections.ObjectModel.Collection")
		{
			_isCollection = true;
			return;
		}
		// The stream and reader names carry a suffix such as _Output or _Input, so one .NET type
		// can mark both directions. A direction that is already flagged is skipped.
		if (Strings.StartsWithOrdinal(typeName, "System.IO."))
		{
			if (!_isOutputStream)
			{
				if (typeName == "System.IO.FileStream_Output" || typeName == "System.IO.MemoryStream_Output" || typeName == "System.IO.Stream_Output")
				{
					_isOutputStream = true;
					return;
				}
			}
			if (!_isOutputWriter)
			{
				if (typeName == "System.IO.StreamWriter_BufferedWriter" || typeName == "System.IO.StreamWriter_OutputStreamWriter" || typeName == "System.IO.StreamWriter_FileWriter")
				{
					_isOutputWriter = true;
					return;
				}
			}
			if (!_isInputStream)
			{
				if (typeName == "System.IO.FileStream_Input" || typeName == "System.IO.MemoryStream_Input" || typeName == "System.IO.Stream_Input")
				{
					_isInputStream = true;
					return;
				}
			}
			if (!_isInputReader)
			{
				if (typeName == "System.IO.StreamReader_BufferedReader" || typeName == "System.IO.StreamReader_OutputStreamReader" || typeName == "System.IO.StreamReader_FileReader")
				{
					_isInputReader = true;
					return;
				}
			}
		}
	}

	public bool HasEnumItems
	{
		get { return _itemVariable != null && _itemVariable.IsEnum; }
	}

	/// <summary>
	/// Marks the variable as a generic container only when the Java type is a known container and
	/// an item type argument can be found. An empty item type clears the flag again.
	/// </summary>
	private void BuildItemVariable()
	{
		string typeArguments = JavaTypeArguments;
		if (typeArguments.Length > 0)
		{
			IsGenericContainer = Types.IsGenericContainer(JavaType);
			if (IsGenericContainer)
			{
				string itemType = Generics.GetItemTypeArgument(typeArguments);
				if (itemType.Length == 0)
				{
					IsGenericContainer = false;
					return;
				}
				IsIndexable = true;
				string itemJavaType, itemTypeArguments, itemArraySuffix;
				Types.SplitType(itemType, out itemJavaType, out itemTypeArguments, out itemArraySuffix);
				string itemNetType = TypeNames.ToNetType(itemJavaType);
				// The item suffix is turned back into bracket form so the nested constructor can
				// count its rank by '['. For example, "()" becomes "[]" and gives rank 1.
				string itemArrayDimensions = itemArraySuffix.Replace('(', '[').Replace(')', ']');
				_itemVariable = new Variable(itemJavaType, itemNetType, itemTypeArguments, itemArrayDimensions, new ConversionObject());
			}
		}
	}

	/// <summary>
	/// Moves one step along an access chain. It returns the element or item variable when the text
	/// at end indexes this array or container, and it extends expression and end to cover that
	/// index. It returns null when no step applies.
	/// </summary>
	private Variable GetNextVariable(ref string line, ref string expression, ref int end, out AccessKind accessKind)
	{
		accessKind = AccessKind.None;
		if (IsArray)
		{
			if (end < line.Length && StringHelper.CharAt(line, end) == '[')
			{
				int openIndex = line.IndexOf('[', end);
				char nextChar = StringHelper.CharAt(line, openIndex + 1);
				// An empty bracket, a comma or a nested '[' right after the opening bracket is not
				// an index expression.
				if (nextChar != ']' && nextChar != ',' && nextChar != '[')
				{
					int foundRank;
					int closeIndex = Brackets.FindIndexEnd(line, openIndex, ArrayRank, out foundRank);
					if (closeIndex > -1)
					{
						end = closeIndex + 1;
						// The element variable is returned only when the brackets index every
						// dimension. Otherwise end still moves past the brackets, a following
						// length is rewritten to Length, and the walk stops.
						if (foundRank == ArrayRank)
						{
							expression = expression + line.Substring(openIndex, 1 + closeIndex - openIndex);
							if (_elementVariable != null)
							{
								accessKind = AccessKind.ArrayObjectType;
								return _elementVariable;
							}
							return null;
						}
						MemberAccess.ReplaceProperty(ref line, end, "length", "Length");
						return null;
					}
				}
			}
		}
		else if (IsGenericContainer)
		{
			if (_itemVariable == null)
			{
				return null;
			}
			if (end < line.Length)
			{
				// Three index forms are accepted for containers: square brackets, a parenthesized
				// argument list, and a .get( call. Each one appends the full access text to
				// expression and returns the item variable.
				if (StringHelper.CharAt(line, end) == '[')
				{
					int openIndex = line.IndexOf('[', end);
					int closeIndex = Brackets.FindClosing(line, openIndex);
					if (closeIndex > -1)
					{
						expression = expression + line.Substring(end, 1 + closeIndex - end);
						end = closeIndex + 1;
						accessKind = AccessKind.CollectionObjectType;
						return _itemVariable;
					}
				}
				else if (StringHelper.CharAt(line, end) == '(')
				{
					int openIndex = line.IndexOf('(', end);
					int closeIndex = Brackets.FindClosing(line, openIndex);
					if (closeIndex > -1)
					{
						expression = expression + line.Substring(end, 1 + closeIndex - end);
						end = closeIndex + 1;
						accessKind = AccessKind.CollectionObjectType;
						return _itemVariable;
					}
				}
				else if (StringHelper.MatchesAt(line, end, ".get(", true, true, true))
				{
					int openIndex = line.IndexOf('(', end);
					int closeIndex = Brackets.FindClosing(line, openIndex);
					if (closeIndex > -1)
					{
						expression = expression + line.Substring(end, 1 + closeIndex - end);
						end = closeIndex + 1;
						accessKind = AccessKind.CollectionObjectType;
						return _itemVariable;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Rewrites the members used after the expression found between start and end in line. It first
	/// widens the range to include any enclosing parentheses. A cast in castExpression takes the
	/// place of this variable's own type. The loop goes on into elements or items as long as the
	/// current variable is an array or a generic container, and it stops when GetNextVariable finds
	/// no further index.
	/// </summary>
	public void Replace(ref string line, string context, ref int start, ref int end, string castExpression)
	{
		string javaType = JavaType;
		string javaTypeArguments = JavaTypeArguments;
		string arraySuffix = ArraySuffix;
		Variable current;
		bool isParenthesized;
		// A cast that can be resolved gives a fresh variable for the cast type. Its members are
		// then rewritten as that type, not as the declared one.
		if (Generics.TryGetCastType(castExpression, _conversion, context, ref javaType, ref javaTypeArguments, ref arraySuffix, true))
		{
			CastTypes.Normalize(ref javaTypeArguments, ref arraySuffix);
			string netType = TypeNames.ToNetType(javaType);
			current = new Variable(javaType, netType, javaTypeArguments, arraySuffix, new ConversionObject());
		}
		else
		{
			current = this;
		}
		isParenthesized = Types.IsParenthesized(line, start, end);
		if (isParenthesized)
		{
			end = end + 1;
			start = start - 1;
		}
		// The finally block narrows start and end back to exclude the parentheses. This happens on
		// every early return as well.
		try
		{
			string expression = line.Substring(start, end - start);
			bool isFirst = true;
			// The first pass handles the variable itself. Each later pass moves into the next
			// element or item.
			while (isFirst || (current.IsGenericContainer || current.IsArray))
			{
				if (isFirst)
				{
					isFirst = false;
				}
				else
				{
					current = current.GetNextVariable(ref line, ref expression, ref end, out _);
					if (current == null)
					{
						return;
					}
				}

				// A char array is not itself a char, so only non-array chars get the char-member
				// rewrites.
				if (current._isChar && !current.IsArray)
				{
					CommonMembers.ReplaceCharMembers(ref line, expression, ref start, ref end);
				}
				current._standardTypeNode.Apply(ref line, ref start, ref end);
				// When the converted type's own member rewrite matches, nothing else is tried.
				if (current._standardTypeNode.IsConverted && TypeMembers.ReplaceConvertedTypeMembers(ref line, current._standardTypeNode.JavaName, expression, start, end))
				{
					return;
				}

				if (current.IsArray)
				{
					// At the end of the line nothing follows. The next pass calls GetNextVariable,
					// which returns null, and that ends the walk.
					if (end >= line.Length)
					{
						continue;
					}
					if (MemberAccess.ReplaceProperty(ref line, end, "length", "Length"))
					{
						return;
					}
					// A cloned array is wrapped in a cast to its own type. For example,
					// arr.Clone() becomes CType(arr.Clone(), Integer()). Here start moves forward
					// by six characters so it still points at arr.
					if (MemberAccess.ReplaceMethod(ref line, end, "clone", "Clone", 0))
					{
						int cloneIndex = Strings.IndexOfOrdinal(line, "Clone()", end);
						if (cloneIndex <= -1)
						{
							break;
						}
						int insertIndex = cloneIndex + "Clone()".Length;
						string castType = current.Type + current.TypeArguments + current.ArraySuffix;
						line = line.Insert(insertIndex, ", " + castType + ")");
						line = line.Insert(start, "CType(");
						start = start + "CType(".Length;
						return;
					}
					// A following index goes around the loop again, so the element's members are
					// handled by the next pass.
					if (StringHelper.CharAt(line, end) == '[')
					{
						continue;
					}
					CommonMembers.ReplaceObjectMembers(ref line, expression, "", ref start, ref end);
					return;
				}

				MemberReplacementInfo memberReplacement;
				// Registered member replacements take priority over everything below. A match ends
				// the rewrite.
				if (current._memberReplacements != null && MemberReplacements.TryReplace(ref line, current._memberReplacements, expression, ref start, ref end, out memberReplacement))
				{
					return;
				}

				// The Optional and IDisposable rewrites are applied in addition to the
				// type-specific chain below, not in place of it.
				if (current._isOptional)
				{
					TypeMembers.ReplaceOptional(ref line, current.JavaTypeArguments, expression, ref start, ref end);
				}
				if (current._isIDisposable)
				{
					TypeMembers.ReplaceDisposable(ref line, end);
				}

				// From here, only the first matching flag applies. For example, a type flagged as
				// both list and dictionary gets only the list rewrites.
				if (current._isString)
				{
					TypeMembers.ReplaceString(ref line, expression, ref start, ref end);
					if (end < line.Length && StringHelper.MatchesAt(line, end, ".Chars(", false, true, true))
					{
						int openIndex = line.IndexOf('(', end);
						// A string literal as the argument is not a character index, so it is left
						// alone.
						if (line[openIndex + 1] != '"')
						{
							int closeIndex = Brackets.FindClosing(line, openIndex);
							if (closeIndex > -1)
							{
								int charEnd = closeIndex + 1;
								int previousStart = start;
								// Chars(i) yields a Char, so the char type node and the char
								// member rewrites are applied to that subexpression. Its end is
								// tracked separately in charEnd.
								new StandardTypeNode("Char", "", "").Apply(ref line, ref start, ref charEnd);
								string charExpression = line.Substring(start, 1 + closeIndex - start);
								CommonMembers.ReplaceCharMembers(ref line, charExpression, ref start, ref charEnd);
								// Text inserted before start moves the whole expression. end is
								// shifted by the same amount so it still marks the end of the
								// string expression.
								if (previousStart != start)
								{
									end = end + (start - previousStart);
								}
							}
						}
					}
					CommonMembers.ReplaceStringMembers(ref line, expression, ref start, ref end);
				}
				else if (current._isDecimal)
				{
					TypeMembers.ReplaceDecimal(ref line, expression, ref start, ref end);
				}
				else if (current._isBigInteger)
				{
					TypeMembers.ReplaceBigInteger(ref line, expression, ref start, ref end);
				}
				else if (current._isException)
				{
					TypeMembers.ReplaceException(ref line, expression, ref start, ref end);
				}
				else if (current._isStringBuilder)
				{
					TypeMembers.ReplaceStringBuilder(ref line, expression, start, end);
				}
				else if (current._isList)
				{
					TypeMembers.ReplaceList(ref line, expression, ref start, ref end, current.TypeArguments, current._isIList);
					if (end < line.Length && StringHelper.MatchesAt(line, end, ".Add(", false, true, true))
					{
						int openIndex = line.IndexOf('(', end);
						int closeIndex = Brackets.FindClosing(line, openIndex);
						if (closeIndex > -1)
						{
							string arguments = Brackets.GetContents(line, openIndex, closeIndex);
							// Only a single-argument Add has its argument converted, using the
							// item variable's type node. The text between the parentheses is then
							// replaced.
							if (arguments.Length > 0 && StringHelper.SplitOutsideBrackets(arguments, ',', false).Length == 1 && current._itemVariable != null)
							{
								string argument = arguments;
								if (argument.Length > 0 && current._itemVariable._standardTypeNode.ConvertArgument(ref argument))
								{
									line = StringHelper.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, argument);
								}
							}
						}
					}
					else if (end < line.Length && StringHelper.MatchesAt(line, end, ".Insert(", false, true, true))
					{
						int openIndex = line.IndexOf('(', end);
						int closeIndex = Brackets.FindClosing(line, openIndex);
						if (closeIndex > -1)
						{
							string arguments = Brackets.GetContents(line, openIndex, closeIndex);
							if (arguments.Length > 0)
							{
								string[] argumentList = StringHelper.SplitOutsideBrackets(arguments, ',', false);
								if (argumentList.Length == 2 && current._itemVariable != null)
								{
									// For Insert, only the second argument, the item, is
									// converted. The index argument is kept as it was, with
									// surrounding spaces trimmed.
									string argument = argumentList[1].Trim();
									if (argument.Length > 0 && current._itemVariable._standardTypeNode.ConvertArgument(ref argument))
									{
										line = StringHelper.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, argumentList[0].Trim() + ", " + argument);
									}
								}
							}
						}
					}
				}
				else if (current._isDictionary || current._isIDictionary || current._isSortedDictionary || current._isConcurrentDictionary)
				{
					TypeMembers.ReplaceDictionary(ref line, expression, ref start, ref end, current._hasTypeArguments, current._isIDictionary, current._isConcurrentDictionary);
				}
				else if (current._isICollection)
				{
					TypeMembers.ReplaceICollection(ref line, expression, ref start, ref end);
				}
				else if (current._isISet)
				{
					TypeMembers.ReplaceISet(ref line, expression, ref start, ref end);
				}
				else if (current._isStack)
				{
					TypeMembers.ReplaceStack(ref line, expression, current.TypeArguments, ref start, ref end);
				}
				else if (current._isSortedSet)
				{
					TypeMembers.ReplaceSortedSet(ref line, expression, ref start, ref end);
				}
				else if (current._isLinkedList)
				{
					TypeMembers.ReplaceLinkedList(ref line, expression, ref start, ref end, current.TypeArguments);
				}
				else if (current._isHashSet)
				{
					TypeMembers.ReplaceHashSet(ref line, expression, ref start, ref end);
				}
				else if (current.IsEnumerator)
				{
					TypeMembers.ReplaceEnumerator(ref line, end);
				}
				else if (current._isThread)
				{
					TypeMembers.ReplaceThread(ref line, end);
				}
				else if (current._isRandom)
				{
					TypeMembers.ReplaceRandom(ref line, end);
				}
				else if (current._isType)
				{
					TypeMembers.ReplaceType(ref line, expression, ref start, ref end);
				}
				else if (current._isConstructorInfo)
				{
					TypeMembers.ReplaceConstructorInfo(ref line, start, end);
				}
				else if (current._isJavaUtilDate)
				{
					TypeMembers.ReplaceJavaUtilDate(ref line, end);
				}
				else if (current._isDateTime)
				{
					TypeMembers.ReplaceDateTime(ref line, expression, ref start, ref end);
				}
				else if (current._isLocalDateTime)
				{
					TypeMembers.ReplaceLocalDateTime(ref line, expression, start, end);
				}
				else if (current._isBitArray)
				{
					TypeMembers.ReplaceBitArray(ref line, expression, ref start, ref end);
				}
				else if (current._isGuid)
				{
					TypeMembers.ReplaceGuid(ref line, expression, ref start, ref end);
				}
				else if (current._isCountdownEvent)
				{
					TypeMembers.ReplaceCountdownEvent(ref line, expression, ref start, ref end);
				}
				else if (current._isKeyValuePair)
				{
					TypeMembers.ReplaceKeyValuePair(ref line, end);
				}
				else if (current._isIComparer)
				{
					TypeMembers.ReplaceComparer(ref line, start, end);
				}
				else if (current._isIComparable)
				{
					TypeMembers.ReplaceComparable(ref line, start, end);
				}
				else if (current._isCollection)
				{
					TypeMembers.ReplaceCollection(ref line, expression, current.TypeArguments, start, end);
				}
				else if (current._isOutputStream || current._isOutputWriter)
				{
					TypeMembers.ReplaceOutputStream(ref line, start, end, current._isOutputWriter);
				}
				else if (current._isInputStream || current._isInputReader)
				{
					TypeMembers.ReplaceInputStream(ref line, start, end, current._isInputReader);
				}
				else if (current._isFunctionalInterface && Options.Current.ConvertFunctionalInterfaces && end < line.Length)
				{
					if (current._functionalInterfaceMethod.Length > 0)
					{
						if (StringHelper.MatchesAt(line, end, "." + current._functionalInterfaceMethod + "(", false, true, true))
						{
							line = line.Remove(end, 1 + current._functionalInterfaceMethod.Length);
						}
					}
					else
					{
						foreach (string methodName in FunctionalInterfaces.MethodNames)
						{
							if (StringHelper.MatchesAt(line, end, "." + methodName + "(", false, true, true))
							{
								line = line.Remove(end, 1 + methodName.Length);
								break;
							}
						}
					}
				}

				// Object members are rewritten last, after any type-specific rewrite, so they only
				// see text the earlier steps left alone.
				if (current._checkObjectMembers)
				{
					CommonMembers.ReplaceObjectMembers(ref line, expression, "", ref start, ref end);
				}
			}
		}
		finally
		{
			if (isParenthesized)
			{
				start = start + 1;
				end = end - 1;
			}
		}
	}
}
