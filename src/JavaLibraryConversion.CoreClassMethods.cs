/*
 * Rewrites Java collection method calls in one piece of source text into .NET equivalents for a C#
 * or VB target. Each public converter receives the text, the collection variable's name, where
 * that variable starts (variable_index) and where its member access begins (index). It then tries
 * a fixed sequence of candidate rewrites and stops at the first that reports success, so earlier
 * candidates take priority over later ones. Stack, list and set converters fall back to the shared
 * list and collection converters. Some candidates record a conversion note or flag a helper class
 * instead of, or as well as, changing text. AdjustEnumeratedCollectionType works on declarations
 * instead, using a map's declared type to pick a nested KeyCollection, ValueCollection or
 * Enumerator type.
 */
using System;
using System.Collections.Generic;


static partial class JavaLibraryConversion
{
	public static void ConvertSortedSetMethods(ref string matching_text, string variable_name, ref int variable_index, ref int index)
	{
		// The shared collection rewrites get the first chance. Otherwise first() becomes Min and
		// last() becomes Max, as property reads without parentheses.
		if (ConvertCommonCollectionMethods(ref matching_text, variable_name, ref variable_index, ref index))
			return;
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "first()", "Min"))
			return;
		MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "last()", "Max");
	}

	/// <summary>
	/// Java's Stack inherits index-based Vector methods. For those calls this method records a note
	/// and leaves the text as it is. Other calls go through add/addElement, then the shared list
	/// and collection rewrites, then peek, pop, push and empty().
	/// </summary>
	public static void ConvertStackMethods(ref string matching_text, string variable_name, string generic_type_argument, ref int variable_index, ref int index)
	{
		//================= Stack Methods ==================

		if (index < matching_text.Length)
		{
			// The index < Length guard keeps MatchesAt from being asked about a position past the
			// end of the text.
			if (StringFunctions.MatchesAt(matching_text, index, ".search(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".get(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".set(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".elementAt(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".indexOf(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".lastIndexOf(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".insertElementAt(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".removeElementAt(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".removeRange(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".setElementAt(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".remove(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".subList(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".copyInto(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".toArray(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".setSize(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".trimToSize(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".firstElement(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".lastElement(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".iterator(", false, true, true)
				|| StringFunctions.MatchesAt(matching_text, index, ".listIterator(", false, true, true))
			{
				// Returning here also stops the shared list converter below from rewriting these
				// calls, for example turning .get(i) into an indexer.
				ConversionNotes.Add(ConversionNoteKey.StackIndexing);
				return;
			}
		}

		// add and addElement are tested before the shared list converter so that they become Push
		// rather than a list-style Add.
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "add(", "Push("))
			return;
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "addElement(", "Push("))
			return;
		if (ConvertCommonListMethods(ref matching_text, variable_name, generic_type_argument, ref variable_index, ref index))
			return;
		if (ConvertCommonCollectionMethods(ref matching_text, variable_name, ref variable_index, ref index))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "peek", "Peek", 0))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "pop", "Pop", 0))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "push", "Push", 1))
			return;
		// empty() becomes a Count == 0 comparison. AdjustCountComparison receives both positions
		// by ref so they stay aligned with the edited condition.
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "empty()", "Count == 0"))
		{
			ConditionHelper.AdjustCountComparison(ref matching_text, ref variable_index, ref index);
			return;
		}
	}

	/// <summary>
	/// isConcurrentMap selects IsEmpty, GetOrAdd and TryAdd and turns containsValue into a note.
	/// isHashtable without isGeneric selects Contains for containsKey. All other maps get
	/// dictionary-style members. The final fallbacks turn get and put into indexer access.
	/// </summary>
	public static void ConvertMapMethods(ref string matching_text, string variable_name, ref int variable_index, ref int index, bool isGeneric, bool isHashtable, bool isConcurrentMap)
	{
		//================= Map Methods ==================

		if (isConcurrentMap)
		{
			// Concurrent maps keep IsEmpty as a property. Every other map gets the same Count == 0
			// rewrite and condition adjustment used for stack empty().
			if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "isEmpty()", "IsEmpty"))
				return;
		}
		else if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "isEmpty()", "Count == 0"))
		{
			ConditionHelper.AdjustCountComparison(ref matching_text, ref variable_index, ref index);
			return;
		}

		if (isConcurrentMap)
		{
			// Only concurrent maps map putIfAbsent directly to GetOrAdd. For other maps the whole
			// statement is rebuilt below.
			if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "putIfAbsent", "GetOrAdd", 2))
				return;
		}
		else if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".putIfAbsent(", false, true, true))
		{
			// only a statement that begins with the map variable can become a conditional statement
			if (variable_index == 0 || matching_text.Substring(0, variable_index).Trim().Length == 0)
			{
				int open_paren_index = matching_text.IndexOf('(', index);
				// A -1 result, meaning no matching close parenthesis was found, leaves the text
				// unchanged.
				int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
				if (close_paren_index > -1)
				{
					string parameter_text = BracketHelper.GetTextInside(matching_text, open_paren_index, close_paren_index);
					if (parameter_text.Length > 0)
					{
						// Splitting only at top-level commas keeps commas inside nested calls
						// within one argument. For example, 'f(a, b), v' gives exactly two
						// parameters.
						string[] parameters = StringFunctions.SplitAtTopLevel(parameter_text, ',', false);
						if (parameters.Length == 2)
						{
							string key = parameters[0].Trim();
							string value = parameters[1].Trim();
							if (App.IsCSharpTarget)
							{
								// The line is rebuilt from its indentation alone, so
								// m.putIfAbsent(k, v) becomes 'if (!m.ContainsKey(k)) m.Add(k,
								// v);'. Any other text on the line is not carried over.
								matching_text = StringFunctions.GetIndentation(matching_text) + "if (!" + variable_name + ".ContainsKey(" + key + ")) " + variable_name + ".Add(" + key + ", " + value + ");";
							}
							else if (App.IsVBTarget)
							{
								// The VB form joins the test and the Add with a colon on one line.
								matching_text = StringFunctions.GetIndentation(matching_text) + "If Not " + variable_name + ".ContainsKey(" + key + ") : " + variable_name + ".Add(" + key + ", " + value + ")";
							}
						}
					}
				}
			}
		}

		// Control reaches here after the putIfAbsent block whether or not that block rewrote the
		// text, so the remaining candidates still run.
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "size()", "Count"))
			return;

		if (isConcurrentMap)
		{
			// Concurrent maps map add to TryAdd; every other map maps it to Add.
			if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "add", "TryAdd", 2))
				return;
		}
		else if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "add", "Add", 2))
			return;

		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "clear", "Clear", 0))
			return;
		// contains becomes ContainsValue, because Java's map-style contains tests values, not
		// keys.
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "contains", "ContainsValue", 1))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "remove", "Remove", 1))
			return;

		// The helper class is flagged only when the rename succeeds, so the HashMap helper is
		// emitted just when a putAll call was actually converted to its method.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".putAll(", false, true, true) && MethodCallConverter.ReplaceMethodName(ref matching_text, index, "putAll", JavaToVBHelperClasses.HashMapPutAllHelperMethodName, 1))
		{
			HelperClassTracker.Require(HelperClassKind.HashMapHelper);
			return;
		}
		// entrySet() is replaced by a call to the helper's entry-set method, and the same helper
		// class is flagged.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".entrySet()", false, true, true) && MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "entrySet()", JavaToVBHelperClasses.HashMapEntrySetHelperMethodName + "()"))
		{
			HelperClassTracker.Require(HelperClassKind.HashMapHelper);
			return;
		}

		if (isHashtable && !isGeneric)
		{
			// The non-generic Hashtable tests keys with Contains; every other map gets
			// ContainsKey.
			if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "containsKey(", "Contains("))
				return;
		}
		else if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "containsKey(", "ContainsKey("))
			return;

		if (isConcurrentMap)
		{
			// Concurrent maps get no ContainsValue rewrite. Only a note is recorded, and the call
			// text stays as written.
			if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".containsValue(", false, true, true))
			{
				ConversionNotes.Add(ConversionNoteKey.NoDoNetDictionaryContainsValueMethod);
				return;
			}
		}
		else if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "containsValue(", "ContainsValue("))
			return;

		// values() becomes the Values property. The shared collection rewrites then run on the
		// text just past it, with m.Values as the variable, so a call chained onto the view such
		// as m.values().size() is handled too.
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "values()", "Values"))
		{
			string values_expression = variable_name + ".Values";
			// index points at the dot before values(), so adding the length of '.Values' gives the
			// position right after the property, where a chained member access would start.
			int values_end_index = index + ".Values".Length;
			ConvertCommonCollectionMethods(ref matching_text, values_expression, ref variable_index, ref values_end_index);
			return;
		}
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "keySet()", "Keys"))
		{
			string keys_expression = variable_name + ".Keys";
			int keys_end_index = index + ".Keys".Length;
			ConvertCommonCollectionMethods(ref matching_text, keys_expression, ref variable_index, ref keys_end_index);
			return;
		}

		// elements() and keys() return enumerations in Java, so they become GetEnumerator on the
		// Values or Keys collection.
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "elements", "Values.GetEnumerator", 0))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "keys", "Keys.GetEnumerator", 0))
			return;

		// With the ConvertMapGetToGetValueOrNull option on, get is redirected to the helper's
		// GetValueOrNull and the helper is flagged. Otherwise the call falls to the indexer
		// rewrite below.
		if (Options.Current.ConvertMapGetToGetValueOrNull && MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "get", "GetValueOrNull"))
		{
			HelperClassTracker.Require(HelperClassKind.HashMapHelper);
			return;
		}
		if (MethodCallConverter.ConvertGetterToIndexer(ref matching_text, variable_name, variable_index, "get"))
			return;

		// getOrDefault is renamed to the helper's method and flags the HashMap helper, as putAll
		// and entrySet do.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".getOrDefault(", false, true, true) && MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "getOrDefault", JavaToVBHelperClasses.HashMapGetOrDefaultHelperMethodName))
		{
			HelperClassTracker.Require(HelperClassKind.HashMapHelper);
			return;
		}

		// put(key, value) is the last fallback and becomes an indexer assignment. Its result is
		// not checked because nothing follows it.
		MethodCallConverter.ConvertSetterToIndexer(ref matching_text, variable_name, "put");
	}

	/// <summary>
	/// generic_type_argument is appended directly after 'List' to form a type name, so it carries
	/// its own brackets, for example '&lt;String&gt;'. needsListCast makes the toArray and addAll
	/// rewrites wrap the variable in a cast to a generic List. The order of candidates matters: the
	/// toArray and add blocks return before the shared converters run.
	/// </summary>
	public static void ConvertListMethods(ref string matching_text, string variable_name, ref int variable_index, ref int index, string generic_type_argument, bool needsListCast)
	{
		//================= ArrayList and Vector Methods ==================

		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "forEach(", "ForEach("))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "trimToSize", "TrimExcess", 0))
			return;

		// In Java the toArray array argument only supplies the element type. With a type argument
		// the call becomes ToArray() with no argument; without one, the element type is passed
		// through typeof or GetType.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".toArray(", false, true, true))
		{
			int open_paren_index = matching_text.IndexOf('(', index);
			int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
			if (close_paren_index > -1)
			{
				string parameter0 = BracketHelper.GetTextInside(matching_text, open_paren_index, close_paren_index);
				if (parameter0.Length > 0)
				{
					bool isArrayCreation;
					if (App.IsVBTarget)
					{
						// VB text may already have the capitalized New keyword, so both spellings
						// count as an array creation.
						isArrayCreation = OrdinalString.StartsWith(parameter0, "new ") || OrdinalString.StartsWith(parameter0, "New ");
					}
					else
					{
						isArrayCreation = OrdinalString.StartsWith(parameter0, "new ");
					}
					if (isArrayCreation)
					{
						if (generic_type_argument.Length > 0)
						{
							// This replaces everything from the dot through the closing
							// parenthesis. For example, with index 4 and close_paren_index 30, it
							// replaces 1 + 30 - 4 = 27 characters.
							matching_text = StringFunctions.ReplaceRange(matching_text, index, 1 + close_paren_index - index, ".ToArray()");
							if (needsListCast)
							{
								if (App.IsCSharpTarget)
								{
									string cast = "(System.Collections.Generic.List" + generic_type_argument + ")";
									// The variable becomes
									// ((System.Collections.Generic.List<T>)list). variable_index
									// moves past the inserted '(' and cast so it still points at
									// the variable name.
									matching_text = StringFunctions.ReplaceRange(matching_text, variable_index, variable_name.Length, "(" + cast + variable_name + ")");
									variable_index = variable_index + (1 + cast.Length);
									index = index + (1 + cast.Length);
									return;
								}
								if (App.IsVBTarget)
								{
									// In VB the cast is CType(list, List(Of T)). Only 'CType(' is
									// inserted before the name, so variable_index moves by that
									// length.
									matching_text = StringFunctions.ReplaceRange(matching_text, variable_index, variable_name.Length, "CType(" + variable_name + ", System.Collections.Generic.List" + generic_type_argument + ")");
									variable_index = variable_index + "CType(".Length;
									index = index + "CType(".Length;
									return;
								}
							}
						}
						else
						{
							// The text after 'new ' is handed to ConvertArrayCreationType to
							// obtain the type name that goes inside typeof or GetType.
							string type = TypeHelper.ConvertArrayCreationType(parameter0.Substring("new ".Length).Trim(), 0);
							if (App.IsCSharpTarget)
							{
								matching_text = StringFunctions.ReplaceRange(matching_text, index, 1 + close_paren_index - index, ".ToArray(typeof(" + type + "))");
								return;
							}
							if (App.IsVBTarget)
							{
								matching_text = StringFunctions.ReplaceRange(matching_text, index, 1 + close_paren_index - index, ".ToArray(GetType(" + type + "))");
							}
						}
						// Any array-creation argument ends the method here. An argument that does
						// not start with new falls through to the later candidates.
						return;
					}
				}
			}
		}

		// add(x) becomes Add, and add(i, x) becomes Insert with the same argument order, since
		// both take the index first. Any other argument count, or empty parentheses, leaves the
		// call untouched. The method returns in every case.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".add(", false, true, true))
		{
			int open_paren_index = matching_text.IndexOf('(', index);
			string parameter_text = BracketHelper.GetParameterText(matching_text, open_paren_index);
			if (parameter_text.Length > 0)
			{
				string[] parameters = StringFunctions.SplitAtTopLevel(parameter_text, ',', false);
				if (parameters.Length == 1)
				{
					// Only the name is replaced. '.add' and '.Add' have equal length, so the
					// arguments keep their positions.
					matching_text = StringFunctions.ReplaceRange(matching_text, index, ".add".Length, ".Add");
					return;
				}
				if (parameters.Length == 2)
				{
					matching_text = StringFunctions.ReplaceRange(matching_text, index, ".add".Length, ".Insert");
				}
			}
			return;
		}

		if (ConvertCommonListMethods(ref matching_text, variable_name, generic_type_argument, ref variable_index, ref index))
			return;
		if (ConvertCommonCollectionMethods(ref matching_text, variable_name, ref variable_index, ref index))
			return;
		// ensureCapacity(n) becomes an assignment to the Capacity property.
		if (MethodCallConverter.ConvertSetterToProperty(ref matching_text, variable_name, "ensureCapacity", "Capacity"))
			return;
		if (MethodCallConverter.ConvertSetterToIndexer(ref matching_text, variable_name, "set"))
			return;
		if (MethodCallConverter.ConvertGetterToIndexer(ref matching_text, variable_name, variable_index, "get"))
			return;

		// When a cast is needed, addAll becomes AddRange and its argument's type argument is
		// rewritten against IList. An empty new java.util.ArrayList<>() argument is replaced by a
		// new List of the element type, and the variable is cast as in toArray.
		if (needsListCast && generic_type_argument.Length > 0)
		{
			if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".addAll(", false, true, true))
			{
				matching_text = StringFunctions.ReplaceRange(matching_text, index, ".addAll".Length, ".AddRange");
				int open_paren_index = matching_text.IndexOf('(', index);
				int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
				string collectionValue = BracketHelper.GetTextInside(matching_text, open_paren_index, close_paren_index);
				CoreClassTypeHelper.ReplaceTypeArgumentInCoreClassMethodArgument(ref collectionValue, "System.Collections.Generic.IList", generic_type_argument);
				matching_text = StringFunctions.ReplaceRange(matching_text, open_paren_index + 1, close_paren_index - open_paren_index - 1, collectionValue);
				// The argument text may have changed length, so the closing parenthesis is found
				// again before the next replacement uses it.
				close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
				if (App.IsCSharpTarget)
				{
					// Whitespace is removed from both sides, so 'new  java.util.ArrayList<> ()'
					// with extra spaces also matches.
					if (OrdinalString.RemoveWhiteSpace(collectionValue) == OrdinalString.RemoveWhiteSpace("new java.util.ArrayList<>()"))
					{
						matching_text = StringFunctions.ReplaceRange(matching_text, open_paren_index + 1, close_paren_index - open_paren_index - 1, "new System.Collections.Generic.List" + generic_type_argument + "()");
					}
					string cast = "(System.Collections.Generic.List" + generic_type_argument + ")";
					matching_text = StringFunctions.ReplaceRange(matching_text, variable_index, variable_name.Length, "(" + cast + variable_name + ")");
					variable_index = variable_index + (1 + cast.Length);
					index = index + (1 + cast.Length);
					return;
				}
				if (App.IsVBTarget)
				{
					if (OrdinalString.RemoveWhiteSpace(collectionValue) == OrdinalString.RemoveWhiteSpace("New java.util.ArrayList<>()"))
					{
						matching_text = StringFunctions.ReplaceRange(matching_text, open_paren_index + 1, close_paren_index - open_paren_index - 1, "New System.Collections.Generic.List" + generic_type_argument + "()");
					}
					matching_text = StringFunctions.ReplaceRange(matching_text, variable_index, variable_name.Length, "CType(" + variable_name + ", System.Collections.Generic.List" + generic_type_argument + ")");
					variable_index = variable_index + "CType(".Length;
					index = index + "CType(".Length;
				}
				return;
			}
		}
		else if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "addAll", "AddRange", 1))
		{
			// Without the cast condition, addAll is simply renamed to AddRange. Its argument's
			// type argument is rewritten against List rather than IList.
			int open_paren_index = matching_text.IndexOf('(', index);
			int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
			string collectionValue = BracketHelper.GetTextInside(matching_text, open_paren_index, close_paren_index);
			CoreClassTypeHelper.ReplaceTypeArgumentInCoreClassMethodArgument(ref collectionValue, "System.Collections.Generic.List", generic_type_argument);
			matching_text = StringFunctions.ReplaceRange(matching_text, open_paren_index + 1, close_paren_index - open_paren_index - 1, collectionValue);
			return;
		}

		// Java's removeRange(from, to) ends before 'to', while RemoveRange takes a start and a
		// count. GetCountFromBounds converts the bounds: for example, bounds 2 and 5 cover
		// elements 2 to 4, a count of 3.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".removeRange(", false, true, true))
		{
			int open_paren_index = matching_text.IndexOf('(', index);
			string parameter_text = BracketHelper.GetParameterText(matching_text, open_paren_index);
			if (parameter_text.Length > 0)
			{
				string[] parameters = StringFunctions.SplitAtTopLevel(parameter_text, ',', false);
				if (parameters.Length == 2)
				{
					string from_index = parameters[0].Trim();
					string to_index = parameters[1].Trim();
					bool isConstantCount;
					string count = RangeHelper.GetCountFromBounds(from_index, to_index, out isConstantCount);
					string range_arguments = from_index + ", " + count;
					int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
					matching_text = StringFunctions.ReplaceRange(matching_text, open_paren_index + 1, close_paren_index - open_paren_index - 1, range_arguments);
					// The name is replaced after the arguments. '.removeRange' and '.RemoveRange'
					// have equal length, so index stays valid either way.
					matching_text = StringFunctions.ReplaceRange(matching_text, index, ".removeRange".Length, ".RemoveRange");
				}
			}
			return;
		}

		// Only two chained forms are rewritten: subList(...).clear(), and a subList that is the
		// sole argument of new ArrayList. Any other subList call falls through to later candidates
		// with its text unchanged.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".subList(", false, true, true))
		{
			int open_paren_index = matching_text.IndexOf('(', index);
			int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
			if (close_paren_index > -1)
			{
				string parameter_text = BracketHelper.GetTextInside(matching_text, open_paren_index, close_paren_index);
				if (parameter_text.Length > 0)
				{
					string[] parameters = StringFunctions.SplitAtTopLevel(parameter_text, ',', false);
					// This requires some text after the closing parenthesis, because both forms
					// are recognized by what follows subList(...).
					if (parameters.Length == 2 && close_paren_index + 1 < matching_text.Length)
					{
						if (StringFunctions.MatchesAt(matching_text, close_paren_index + 1, ".clear()", false, true, true))
						{
							// list.subList(from, to).clear() becomes list.RemoveRange(from, count)
							int clear_close_paren_index = matching_text.IndexOf(')', close_paren_index + 1);
							// clear_close_paren_index is the ')' of clear(), so the replacement
							// spans from the dot before subList through the end of clear().
							string from_index = parameters[0].Trim();
							string to_index = parameters[1].Trim();
							bool isConstantCount;
							string count = RangeHelper.GetCountFromBounds(from_index, to_index, out isConstantCount);
							string range_arguments = from_index + ", " + count;
							matching_text = StringFunctions.ReplaceRange(matching_text, index, 1 + clear_close_paren_index - index, ".RemoveRange(" + range_arguments + ")");
						}
						else if (variable_index > 0 && StringFunctions.NextNonWhiteSpaceChar(matching_text, close_paren_index + 1) == ')')
						{
							// new ArrayList<>(list.subList(from, to)) becomes list.GetRange(from, count)
							int outer_close_paren_index = matching_text.IndexOf(')', close_paren_index + 1);
							// Whitespace is stripped from the text before the variable and from
							// each candidate suffix, so 'new ArrayList<>( list' and 'new
							// ArrayList<>(list' compare alike.
							string preceding_text = OrdinalString.RemoveWhiteSpace(matching_text.Substring(0, variable_index));
							if (App.IsCSharpTarget)
							{
								if (OrdinalString.EndsWith(preceding_text, Keywords.New + "ArrayList<>(") || OrdinalString.EndsWith(preceding_text, Keywords.New + "java.util.ArrayList<>(") || OrdinalString.EndsWith(preceding_text, Keywords.New + "ArrayList" + OrdinalString.RemoveWhiteSpace(generic_type_argument) + "(") || OrdinalString.EndsWith(preceding_text, Keywords.New + "java.util.ArrayList" + OrdinalString.RemoveWhiteSpace(generic_type_argument) + "("))
								{
									// new_index is the last New keyword before the variable, where
									// the constructor expression starts. From there through the
									// outer ')' becomes list.GetRange(from, count). Both positions
									// are then reset: variable_index to the variable and index to
									// just after its name.
									int new_index = OrdinalString.LastIndexOf(matching_text, Keywords.New, variable_index);
									string from_index = parameters[0].Trim();
									string to_index = parameters[1].Trim();
									bool isConstantCount;
									string count = RangeHelper.GetCountFromBounds(from_index, to_index, out isConstantCount);
									string range_arguments = from_index + ", " + count;
									matching_text = StringFunctions.ReplaceRange(matching_text, new_index, 1 + outer_close_paren_index - new_index, variable_name + ".GetRange(" + range_arguments + ")");
									variable_index = new_index;
									index = variable_index + variable_name.Length;
								}
							}
							else if (App.IsVBTarget)
							{
								// The VB forms also accept an empty '(Of)' type argument list,
								// mirroring '<>' in C#.
								if (OrdinalString.EndsWith(preceding_text, Keywords.New + "ArrayList(Of)(") || OrdinalString.EndsWith(preceding_text, Keywords.New + "java.util.ArrayList(Of)(") || OrdinalString.EndsWith(preceding_text, Keywords.New + "ArrayList" + OrdinalString.RemoveWhiteSpace(generic_type_argument) + "(") || OrdinalString.EndsWith(preceding_text, Keywords.New + "java.util.ArrayList" + OrdinalString.RemoveWhiteSpace(generic_type_argument) + "("))
								{
									int new_index = OrdinalString.LastIndexOf(matching_text, Keywords.New, variable_index);
									string from_index = parameters[0].Trim();
									string to_index = parameters[1].Trim();
									bool isConstantCount;
									string count = RangeHelper.GetCountFromBounds(from_index, to_index, out isConstantCount);
									string range_arguments = from_index + ", " + count;
									matching_text = StringFunctions.ReplaceRange(matching_text, new_index, 1 + outer_close_paren_index - new_index, variable_name + ".GetRange(" + range_arguments + ")");
									variable_index = new_index;
									index = variable_index + variable_name.Length;
								}
							}
						}
					}
				}
			}
		}

		if (index < matching_text.Length)
		{
			// firstElement() becomes element 0 and lastElement() the element at Count - 1, using
			// parentheses for VB and brackets for C#. For example, v.lastElement() becomes
			// v[v.Count - 1].
			if (StringFunctions.MatchesAt(matching_text, index, ".firstElement()", false, true, true))
			{
				if (App.IsVBTarget)
				{
					matching_text = StringFunctions.ReplaceRange(matching_text, index, ".firstElement()".Length, "(0)");
					return;
				}
				matching_text = StringFunctions.ReplaceRange(matching_text, index, ".firstElement()".Length, "[0]");
				return;
			}
			if (StringFunctions.MatchesAt(matching_text, index, ".lastElement()", false, true, true))
			{
				if (App.IsVBTarget)
				{
					matching_text = StringFunctions.ReplaceRange(matching_text, index, ".lastElement()".Length, "(" + variable_name + ".Count - 1)");
					return;
				}
				matching_text = StringFunctions.ReplaceRange(matching_text, index, ".lastElement()".Length, "[" + variable_name + ".Count - 1]");
				return;
			}
		}

		// elements() becomes GetEnumerator, and the Vector-only names below map to their list
		// equivalents.
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "elements", "GetEnumerator", 0))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "addElement", "Add", 1))
			return;
		if (MethodCallConverter.ReplaceMemberCall(ref matching_text, index, "copyInto", "CopyTo"))
			return;

		// This block does not return. After the arguments are swapped into index-first order, the
		// call continues to ConvertSetterToIndexer, which treats it like set.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".setElementAt(", false, true, true))
		{
			// setElementAt(obj, index) takes its arguments in the reverse order of set(index, obj)
			int open_paren_index = matching_text.IndexOf('(', index);
			string parameter_text = BracketHelper.GetParameterText(matching_text, open_paren_index);
			if (parameter_text.Length > 0)
			{
				string[] parameters = StringFunctions.SplitAtTopLevel(parameter_text, ',', false);
				if (parameters.Length == 2)
				{
					string element = parameters[0].Trim();
					string swapped_arguments = parameters[1].Trim() + ", " + element;
					int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
					matching_text = StringFunctions.ReplaceRange(matching_text, open_paren_index + 1, close_paren_index - open_paren_index - 1, swapped_arguments);
				}
			}
		}
		if (MethodCallConverter.ConvertSetterToIndexer(ref matching_text, variable_name, "setElementAt"))
			return;
		if (MethodCallConverter.ConvertGetterToIndexer(ref matching_text, variable_name, variable_index, "elementAt"))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "removeAllElements", "Clear", 0))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "removeElement", "Remove", 1))
			return;
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "removeElementAt", "RemoveAt", 1))
			return;
		// setSize is redirected to the list helper's method, so the ListHelper class is marked as
		// required.
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "setSize", JavaToVBHelperClasses.ListSetSizeHelperMethodName, 1))
		{
			HelperClassManager.SetRequired(HelperClass.ListHelper);
			return;
		}

		// The arguments are swapped first, and only then is the name replaced. The index found
		// before the swap still points at the dot, because the arguments come after it.
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".insertElementAt(", false, true, true))
		{
			// insertElementAt(obj, index) becomes Insert(index, obj)
			int open_paren_index = matching_text.IndexOf('(', index);
			string parameter_text = BracketHelper.GetParameterText(matching_text, open_paren_index);
			if (parameter_text.Length > 0)
			{
				string[] parameters = StringFunctions.SplitAtTopLevel(parameter_text, ',', false);
				if (parameters.Length == 2)
				{
					string element = parameters[0].Trim();
					string swapped_arguments = parameters[1].Trim() + ", " + element;
					int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
					matching_text = StringFunctions.ReplaceRange(matching_text, open_paren_index + 1, close_paren_index - open_paren_index - 1, swapped_arguments);
					matching_text = StringFunctions.ReplaceRange(matching_text, index, ".insertElementAt".Length, ".Insert");
				}
			}
			return;
		}
	}

	/// <summary>
	/// Rewrites toArray(new ...) to ToArray() with no argument, marks the change with ChangeTracker
	/// and reports success. It returns false when there is no toArray call, no closing parenthesis,
	/// an empty argument, or an argument that is not an array creation.
	/// </summary>
	private static bool ConvertToArrayWithArrayArgument(ref string matching_text, string variable_name, ref int variable_index, ref int index)
	{
		if (index < matching_text.Length && StringFunctions.MatchesAt(matching_text, index, ".toArray(", false, true, true))
		{
			int open_paren_index = matching_text.IndexOf('(', index);
			int close_paren_index = BracketHelper.IndexOfClosingParenthesis(matching_text, open_paren_index);
			if (close_paren_index > -1)
			{
				string parameter0 = BracketHelper.GetTextInside(matching_text, open_paren_index, close_paren_index);
				if (parameter0.Length > 0)
				{
					bool isArrayCreation;
					if (App.IsVBTarget)
					{
						isArrayCreation = OrdinalString.StartsWith(parameter0, "new ") || OrdinalString.StartsWith(parameter0, "New ");
					}
					else
					{
						isArrayCreation = OrdinalString.StartsWith(parameter0, "new ");
					}
					if (isArrayCreation)
					{
						matching_text = StringFunctions.ReplaceRange(matching_text, index, 1 + close_paren_index - index, ".ToArray()");
						ChangeTracker.MarkChanged();
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// For an ICollection or HashSet declaration initialized from a map's keySet() or values(), or
	/// an IEnumerator of Map.Entry initialized from iterator() or listIterator(), the type becomes
	/// the map type's nested KeyCollection, ValueCollection or Enumerator. For example,
	/// 'Dictionary' with '&lt;string, int&gt;' gives 'Dictionary&lt;string, int&gt;.KeyCollection'.
	/// type_arguments is cleared because the map's arguments are already in type_name. All three
	/// values stay unchanged when no declared map type is found.
	/// </summary>
	public static void AdjustEnumeratedCollectionType(ref string type_name, ref string type_arguments, ref string initializer)
	{
		if (type_name == "System.Collections.Generic.ICollection" || type_name == "System.Collections.Generic.HashSet")
		{
			if (initializer.Length > 0)
			{
				int key_set_index = OrdinalString.IndexOf(initializer, ".keySet()");
				int values_index;
				if (key_set_index > -1)
				{
					// The map name is taken from the text ending just before '.keySet()' and then
					// looked up among the recorded declarations.
					string map_name = TypeHelper.GetTrailingIdentifier(initializer.Substring(0, key_set_index), -1);
					if (map_name.Length > 0)
					{
						string map_type, map_type_arguments, array_suffix;
						ConversionContext.Declarations.GetDeclaredType(map_name, out map_type, out map_type_arguments, out array_suffix);
						if (map_type.Length > 0)
						{
							type_name = map_type + map_type_arguments + ".KeyCollection";
							type_arguments = "";
							return;
						}
					}
				}
				// values() is tried only when keySet() is absent or did not lead to a declared map
				// type.
				values_index = OrdinalString.IndexOf(initializer, ".values()");
				if (values_index > -1)
				{
					string map_name = TypeHelper.GetTrailingIdentifier(initializer.Substring(0, values_index), -1);
					if (map_name.Length > 0)
					{
						string map_type, map_type_arguments, array_suffix;
						ConversionContext.Declarations.GetDeclaredType(map_name, out map_type, out map_type_arguments, out array_suffix);
						if (map_type.Length > 0)
						{
							type_name = map_type + map_type_arguments + ".ValueCollection";
							type_arguments = "";
							return;
						}
					}
				}
			}
		}
		else if (type_name == "System.Collections.Generic.IEnumerator" || type_name == "System.Collections.Generic.IEnumerator" || type_name == "System.Collections.IEnumerator")
		{
			string type_argument_opening;
			if (App.IsVBTarget)
			{
				type_argument_opening = "(Of ";
			}
			else
			{
				type_argument_opening = "<";
			}
			// The prefix is built from the target's type argument opening, so a C# match needs
			// '<Map.Entry<' and a VB match needs '(Of Map.Entry(Of'.
			if (OrdinalString.StartsWith(type_arguments, type_argument_opening + "Map.Entry" + type_argument_opening) || OrdinalString.StartsWith(type_arguments, type_argument_opening + "java.util.Map.Entry" + type_argument_opening))
			{
				if (initializer.Length > 0)
				{
					int iterator_index = OrdinalString.IndexOf(initializer, ".iterator()");
					if (iterator_index == -1)
					{
						// listIterator() is the fallback when iterator() does not appear in the
						// initializer.
						iterator_index = OrdinalString.IndexOf(initializer, ".listIterator()");
					}
					if (iterator_index > -1)
					{
						string map_name = TypeHelper.GetTrailingIdentifier(initializer.Substring(0, iterator_index), -1);
						if (map_name.Length > 0)
						{
							string map_type, map_type_arguments, array_suffix;
							ConversionContext.Declarations.GetDeclaredType(map_name, out map_type, out map_type_arguments, out array_suffix);
							if (map_type.Length > 0)
							{
								type_name = map_type + map_type_arguments + ".Enumerator";
								type_arguments = "";
								return;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// equals on a set becomes SetEquals, which compares contents; otherwise the shared collection
	/// rewrites run. Unlike the other converters, this one returns whether any rewrite matched.
	/// </summary>
	public static bool ConvertSetMethods(ref string matching_text, string variable_name, ref int variable_index, ref int index)
	{
		if (MethodCallConverter.ReplaceMethodName(ref matching_text, index, "equals", "SetEquals", 1))
			return true;
		if (ConvertCommonCollectionMethods(ref matching_text, variable_name, ref variable_index, ref index))
			return true;
		return false;
	}
}
