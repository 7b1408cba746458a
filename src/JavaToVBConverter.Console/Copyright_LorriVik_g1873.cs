/*
 * Rewrites Java member calls that follow an identifier in a source string into .NET form, with one
 * entry point for strings and others for several collection kinds. Each entry point gets the whole
 * code text by ref, the identifier, identifierPos at its start and memberPos after it, and tries
 * its patterns in a fixed order; the first one that matches edits code and returns, so earlier
 * patterns shadow later ones. Rewrites that start at identifierPos replace the receiver too, while
 * those that start at memberPos replace only the member text. App._g18 selects output such as
 * string.ReferenceEquals and !, and App._g20 output such as String.ReferenceEquals and Not.
 */
using System;

internal static partial class _g1873
{
	/// <summary>
	/// Handles members on a String receiver. The checks inside the memberPos &lt; code.Length guard
	/// run first; only getBytes with an unbalanced paren and getChars without exactly four
	/// arguments fall out of that chain to the next group of checks. The checks after the guard run
	/// whatever memberPos is.
	/// </summary>
	public static void _g2010(ref string code, string identifier, ref int identifierPos, ref int memberPos)
	{
	if (memberPos < code.Length)
	{
		// Replaces everything from identifierPos through the end of the right operand, so s == t
		// becomes string.ReferenceEquals(s, t). endPos is where rightOperand is found, searching
		// from two past the first '=' to skip the second one, plus its length. An empty operand
		// leaves code unchanged but still returns.
		if (_g2548.Copyright_LorriVik_g2571(code, memberPos, "==", true, true, true))
		{
			int equalsPos = code.IndexOf('=', memberPos);
			string rightOperand = _g2719._g2790(code, equalsPos + 1, OperandOptions.None).Trim();
			if (rightOperand.Length > 0)
			{
				int endPos = Copyright_LorriVik_g2516._g2525(code, rightOperand, equalsPos + 2) + rightOperand.Length;
				if (App._g18)
				{
					code = _g2548._g2588(code, identifierPos, endPos - identifierPos, "string.ReferenceEquals(" + identifier + ", " + rightOperand + ")");
				}
				else if (App._g20)
				{
					code = _g2548._g2588(code, identifierPos, endPos - identifierPos, "String.ReferenceEquals(" + identifier + ", " + rightOperand + ")");
				}
			}
			return;
		}
		else if (_g2548.Copyright_LorriVik_g2571(code, memberPos, "!=", true, true, true))
		{
			// The same as ==, but negated; searching from notPos + 2 skips the '=' of "!=".
			int notPos = code.IndexOf('!', memberPos);
			string rightOperand = _g2719._g2790(code, notPos + 1, OperandOptions.None).Trim();
			if (rightOperand.Length > 0)
			{
				int endPos = Copyright_LorriVik_g2516._g2525(code, rightOperand, notPos + 2) + rightOperand.Length;
				if (App._g18)
				{
					code = _g2548._g2588(code, identifierPos, endPos - identifierPos, "!string.ReferenceEquals(" + identifier + ", " + rightOperand + ")");
				}
				else if (App._g20)
				{
					code = _g2548._g2588(code, identifierPos, endPos - identifierPos, "Not String.ReferenceEquals(" + identifier + ", " + rightOperand + ")");
				}
			}
			return;
		}
		else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "toUpperCase(java.util.Locale.ROOT)", "ToUpperInvariant()"))
		{
			return;
		}
		else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "toUpperCase(Locale.ROOT)", "ToUpperInvariant()"))
		{
			return;
		}
		else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "toLowerCase(java.util.Locale.ROOT)", "ToLowerInvariant()"))
		{
			return;
		}
		else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "toLowerCase(Locale.ROOT)", "ToLowerInvariant()"))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "endsWith", "EndsWith", 1))
		{
			AddOrdinalComparison(ref code, memberPos, "endsWith");
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "startsWith", "StartsWith", 1))
		{
			AddOrdinalComparison(ref code, memberPos, "startsWith");
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "indexOf", "IndexOf", 1) || _g2262._g2267(ref code, memberPos, "indexOf", "IndexOf", 2))
		{
			AddOrdinalComparison(ref code, memberPos, "indexOf");
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "lastIndexOf", "LastIndexOf", 1) || _g2262._g2267(ref code, memberPos, "lastIndexOf", "LastIndexOf", 2))
		{
			AddOrdinalComparison(ref code, memberPos, "lastIndexOf");
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "toCharArray", "ToCharArray", 0))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "toLowerCase", "ToLower", 0))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "toLowerCase", "ToLower", 1))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "toUpperCase", "ToUpper", 0))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "toUpperCase", "ToUpper", 1))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "trim", "Trim", 0))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "strip", "Trim", 0))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "stripLeading", "TrimStart", 0))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "stripTrailing", "TrimEnd", 0))
		{
			return;
		}
		else if (memberPos < code.Length && _g2548.Copyright_LorriVik_g2571(code, memberPos, ".isBlank()", false, true, true))
		{
			code = _g2548._g2588(code, memberPos, ".isBlank()".Length, ".Trim().Length == 0");
			_g337.Copyright_LorriVik_g366(ref code, ref identifierPos, ref memberPos);
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "substring", "Substring", 1))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "substring", "Substring", 2))
		{
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "startsWith", "StartsWith", 2) || _g2262._g2267(ref code, memberPos, "getBytes", "GetBytes", 0))
		{
			JavaToVBConverter._g3705._g3714(JavaToVBConverter._g3704.StringHelper);
			return;
		}
		else if (_g2262._g2267(ref code, memberPos, "getBytes", "GetBytes", 1))
		{
			// The argument list between the parens is replaced by the output of _g1965. If no
			// closing paren is found, nothing returns here and control goes on to the compareTo
			// check.
			int openParen = code.IndexOf('(', memberPos);
			int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
			if (closeParen > -1)
			{
				string arguments = _g1965(Copyright_LorriVik_g136._g142(code, openParen, closeParen));
				code = _g2548._g2588(code, openParen + 1, closeParen - openParen - 1, arguments);
				JavaToVBConverter._g3705._g3714(JavaToVBConverter._g3704.StringHelper);
				return;
			}
		}
		// A single argument becomes CompareOrdinal(identifier, argument), covering 1 + closeParen
		// - identifierPos characters so that the closing paren is consumed. With several arguments
		// or an unbalanced paren, code is left as it is, but the method still returns.
		if (_g2548.Copyright_LorriVik_g2571(code, memberPos, ".compareTo(", false, false, true))
		{
			int openParen = code.IndexOf('(', memberPos);
			int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
			if (closeParen > -1)
			{
				string argument = Copyright_LorriVik_g136._g142(code, openParen, closeParen);
				if (_g2548._g2592(argument, ',', false).Length == 1)
				{
					if (App._g20)
					{
						code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, "String.CompareOrdinal(" + identifier + ", " + argument + ")");
					}
					else
					{
						code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, "string.CompareOrdinal(" + identifier + ", " + argument + ")");
					}
				}
			}
			return;
		}
		else if (_g2548.Copyright_LorriVik_g2571(code, memberPos, ".codePointAt(", false, true, true))
		{
			int openParen = code.IndexOf('(', memberPos);
			int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
			if (closeParen > -1)
			{
				string argument = Copyright_LorriVik_g136._g142(code, openParen, closeParen);
				// Both output modes use the lowercase char keyword here; there is no App._g20
				// branch.
				code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, "char.ConvertToUtf32(" + identifier + ", " + argument + ")");
			}
			return;
		}
		else if (_g2548.Copyright_LorriVik_g2571(code, memberPos, ".getChars(", false, true, true))
		{
			int openParen = code.IndexOf('(', memberPos);
			int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
			if (closeParen > -1)
			{
				string[] args = _g2548._g2592(Copyright_LorriVik_g136._g142(code, openParen, closeParen), ',', false);
				if (args.Length == 4)
				{
					string sourceBegin = args[0].Trim();
					string sourceEnd = args[1].Trim();
					string count;
					_g183 beginType, endType;
					// When both bounds are typed Int, the count is computed now; otherwise it
					// stays as text, so getChars(a, b, buf, 0) becomes .CopyTo(a, buf, 0, b - a).
					if (Copyright_LorriVik_g2286._g2290(sourceBegin, out beginType) && beginType == _g183.Int && Copyright_LorriVik_g2286._g2290(sourceEnd, out endType) && endType == _g183.Int)
					{
						count = (Copyright_LorriVik_g2286._g2313(sourceEnd) - Copyright_LorriVik_g2286._g2313(sourceBegin)).ToString();
					}
					else
					{
						count = sourceEnd + " - " + sourceBegin;
					}
					string destination = args[2].Trim();
					string destinationBegin = args[3].Trim();
					string copyArguments = sourceBegin + ", " + destination + ", " + destinationBegin + ", " + count;
					code = _g2548._g2588(code, memberPos, 1 + closeParen - memberPos, ".CopyTo(" + copyArguments + ")");
					return;
				}
			}
		}
		if (_g2548.Copyright_LorriVik_g2571(code, memberPos, ".concat(", false, true, true))
		{
			int openParen = code.IndexOf('(', memberPos);
			int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
			if (closeParen > -1)
			{
				string argument = Copyright_LorriVik_g136._g142(code, openParen, closeParen);
				if (_g2548._g2592(argument, ',', false).Length == 1)
				{
					// The result is wrapped in parentheses so that text around the call keeps its
					// grouping: s.concat(t) becomes (s + t).
					code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, "(" + identifier + " + " + argument + ")");
				}
			}
			return;
		}
		else if (_g2548.Copyright_LorriVik_g2571(code, memberPos, ".equalsIgnoreCase(", false, true, true))
		{
			int openParen = code.IndexOf('(', memberPos);
			int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
			if (closeParen > -1)
			{
				string argument = Copyright_LorriVik_g136._g142(code, openParen, closeParen);
				if (_g2548._g2592(argument, ',', false).Length == 1)
				{
					// Only the single-argument form is rewritten, to an instance Equals with
					// OrdinalIgnoreCase; in every case the method returns.
					code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, identifier + ".Equals(" + argument + ", System.StringComparison.OrdinalIgnoreCase)");
				}
			}
			return;
		}
		else if (_g2548.Copyright_LorriVik_g2571(code, memberPos, ".compareToIgnoreCase(", false, true, true))
		{
			int openParen = code.IndexOf('(', memberPos);
			int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
			if (closeParen > -1)
			{
				string argument = Copyright_LorriVik_g136._g142(code, openParen, closeParen);
				if (_g2548._g2592(argument, ',', false).Length == 1)
				{
					if (App._g20)
					{
						// The receiver moves into the first argument of the static Compare, so the
						// whole span from identifierPos is replaced.
						code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, "String.Compare(" + identifier + ", " + argument + ", System.StringComparison.OrdinalIgnoreCase)");
					}
					else
					{
						code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, "string.Compare(" + identifier + ", " + argument + ", System.StringComparison.OrdinalIgnoreCase)");
					}
				}
			}
			return;
		}
	}
	if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "length()", "Length"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "insert", "Insert"))
	{
		_g2023(ref code, "java.lang.String", ref identifierPos, memberPos);
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "contains", "Contains"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "replace", "Replace"))
	{
		_g2023(ref code, "java.lang.String", ref identifierPos, memberPos);
		return;
	}
	else if (memberPos < code.Length && _g2548.Copyright_LorriVik_g2571(code, memberPos, ".replaceAll(", false, true, true))
	{
		_g2023(ref code, "java.lang.String", ref identifierPos, memberPos);
		return;
	}
	else if (App._g20 ? _g2262.Copyright_LorriVik_g2266(ref code, memberPos, "charAt", "Chars") : App._g18 && _g2262._g2279(ref code, identifier, identifierPos, "charAt"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "isEmpty()", "Length == 0"))
	{
		_g337.Copyright_LorriVik_g366(ref code, ref identifierPos, ref memberPos);
		return;
	}
	else if (memberPos < code.Length && _g2548.Copyright_LorriVik_g2571(code, memberPos, ".split(", false, true, true))
	{
		int openParen = code.IndexOf('(', memberPos);
		int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
		if (closeParen == -1)
		{
			return;
		}
		string[] args = _g2548._g2592(Copyright_LorriVik_g136._g142(code, openParen, closeParen), ',', false);
		bool removeEmpty = false;
		bool negativeLimit = false;
		// A single argument, or a limit of "0", means trailing empty strings are dropped, so
		// removeEmpty is true; a limit that starts with '-' keeps them. Any other limit, for
		// example split(",", 3), leaves code unchanged.
		if (args.Length == 1)
		{
			removeEmpty = true;
		}
		else if (args.Length == 2)
		{
			if (args[1].Trim() == "0")
			{
				removeEmpty = true;
			}
			else if (_g2548.Copyright_LorriVik_g2571(args[1], 0, '-', true))
			{
				negativeLimit = true;
			}
		}
		if (removeEmpty || negativeLimit)
		{
			string removeEmptyText;
			if (App._g20)
			{
				// In _g20 mode bool.ToString gives "True"; otherwise it is lowercased to "true".
				// So s.split(",") becomes s.Split(",", true), and s.split(",", -1) becomes
				// s.Split(",", false).
				removeEmptyText = removeEmpty.ToString();
			}
			else
			{
				removeEmptyText = removeEmpty.ToString().ToLower();
			}
			code = _g2548._g2588(code, identifierPos, 1 + closeParen - identifierPos, identifier + ".Split(" + args[0].Trim() + ", " + removeEmptyText + ")");
			// The replaced text changes the length of code, so identifierPos is looked up again
			// and memberPos is placed right after the identifier.
			identifierPos = _g2548._g2594(code, identifier, identifierPos, true);
			memberPos = identifierPos + identifier.Length;
			JavaToVBConverter._g3705._g3714(JavaToVBConverter._g3704.StringHelper);
			return;
		}
	}
	}
	/// <summary>
	/// This runs only when Options._g2057._g2073 is set. It inserts ",
	/// System.StringComparison.Ordinal" just before the closing paren, so s.EndsWith(x) becomes
	/// s.EndsWith(x, System.StringComparison.Ordinal). An empty argument list or an unbalanced
	/// paren leaves code unchanged.
	/// </summary>
	private static void AddOrdinalComparison(ref string code, int memberPos, string methodName)
	{
	if (Options._g2057._g2073)
	{
	int openParen = code.IndexOf('(', memberPos);
	int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
	if (closeParen > -1)
	{
		string arguments = Copyright_LorriVik_g136._g142(code, openParen, closeParen);
		if (arguments.Length > 0)
		{
			string[] args = _g2548._g2592(arguments, ',', false);
			if (args.Length != 0)
			{
				bool addComparison = true;
				// For indexOf and lastIndexOf, the argument is added only when
				// TypeInference._g3125 types the first argument as String; any other inferred type
				// skips it.
				if (methodName == "indexOf" || methodName == "lastIndexOf")
				{
					if (TypeInference._g3125(args[0].Trim()) != _g183.String)
					{
						addComparison = false;
					}
				}
				if (addComparison)
				{
					code = code.Insert(closeParen, ", System.StringComparison.Ordinal");
				}
			}
		}
	}
	}
	}
	/// <summary>
	/// _g2022 gets the first chance; when it declines, remove is renamed to Remove.
	/// </summary>
	public static void _g2012(ref string code, string identifier, ref int identifierPos, ref int memberPos)
	{
	if (_g2022(ref code, identifier, ref identifierPos, ref memberPos))
	{
		return;
	}
	_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "remove", "Remove");
	}
	/// <summary>
	/// Maps Java queue and deque members onto the replacements written below, such as
	/// RemoveFirst(), AddLast( and First.Value. Members that match nothing are passed to the
	/// typeName helper and then to _g2022.
	/// </summary>
	public static void _g2013(ref string code, string identifier, ref int identifierPos, ref int memberPos, string typeName)
	{
	// get(i) calls _g509._g519() first, then becomes .ToList()[i] in _g18 mode or .ToList()(i) in
	// _g20 mode. An empty index or an unbalanced paren returns without any change.
	if (memberPos < code.Length && _g2548.Copyright_LorriVik_g2571(code, memberPos, ".get(", false, true, true))
	{
		int openParen = code.IndexOf('(', memberPos);
		int closeParen = Copyright_LorriVik_g136._g144(code, openParen);
		if (closeParen > -1)
		{
			string index = Copyright_LorriVik_g136._g142(code, openParen, closeParen);
			if (index.Length > 0)
			{
				_g509._g519();
				if (App._g18)
				{
					code = _g2548._g2588(code, memberPos, 1 + closeParen - memberPos, ".ToList()[" + index + "]");
					return;
				}
				else if (App._g20)
				{
					code = _g2548._g2588(code, memberPos, 1 + closeParen - memberPos, ".ToList()(" + index + ")");
					return;
				}
			}
		}
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "poll()", "RemoveFirst()"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "remove()", "RemoveFirst()"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "offer(", "AddLast("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "peek()", "First.Value"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "element()", "First.Value"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "pop()", "RemoveFirst()"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "push(", "AddFirst("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "offerLast(", "AddLast("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "pollFirst()", "RemoveFirst()"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "peekFirst()", "First.Value"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "addFirst(", "AddFirst("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "addLast(", "AddLast("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "getFirst()", "First.Value"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "getLast()", "Last.Value"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "removeFirst(", "RemoveFirst("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "removeLast(", "RemoveLast("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "descendingIterator()", "GetReverse().GetEnumerator()"))
	{
		return;
	}
	else if (memberPos < code.Length && _g2548.Copyright_LorriVik_g2571(code, memberPos, ".remove(", false, true, true))
	{
		_g2200._g2222(_g329.NoDoNetLinkedListRemoveMethod_JavaToDotNet);
		return;
	}
	else if (memberPos < code.Length && _g2548.Copyright_LorriVik_g2571(code, memberPos, ".add(", false, true, true))
	{
		// One argument renames the member to .AddLast, and two arguments report a code instead.
		// This branch does not return, so the helpers below still run after it.
		int openParen = code.IndexOf('(', memberPos);
		string arguments = Copyright_LorriVik_g136.Copyright_LorriVik_g141(code, openParen);
		if (arguments.Length > 0)
		{
			string[] args = _g2548._g2592(arguments, ',', false);
			if (args.Length == 1)
			{
				code = _g2548._g2588(code, memberPos, ".add".Length, ".AddLast");
			}
			else if (args.Length == 2)
			{
				_g2200._g2222(_g329.NoDoNetLinkedListTwoParameterAddMethod_JavaToDotNet);
			}
		}
	}
	// When the typeName helper reports success, _g2022 is skipped.
	if (Copyright_LorriVik_g2021(ref code, identifier, typeName, ref identifierPos, ref memberPos))
	{
		return;
	}
	_g2022(ref code, identifier, ref identifierPos, ref memberPos);
	}
	/// <summary>
	/// After _g2022 declines, first() becomes Min and last() becomes Max.
	/// </summary>
	public static void _g2014(ref string code, string identifier, ref int identifierPos, ref int memberPos)
	{
	if (_g2022(ref code, identifier, ref identifierPos, ref memberPos))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "first()", "Min"))
	{
		return;
	}
	_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "last()", "Max");
	}
	/// <summary>
	/// Maps Java Stack members. Index-based and Vector-inherited members are not rewritten; they
	/// only report StackIndexing_JavaToDotNet.
	/// </summary>
	public static void _g2015(ref string code, string identifier, string typeName, ref int identifierPos, ref int memberPos)
	{
	if (memberPos < code.Length)
	{
		if (_g2548.Copyright_LorriVik_g2571(code, memberPos, ".search(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".get(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".set(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".elementAt(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".indexOf(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".lastIndexOf(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".insertElementAt(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".removeElementAt(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".removeRange(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".setElementAt(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".remove(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".subList(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".copyInto(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".toArray(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".setSize(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".trimToSize(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".firstElement(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".lastElement(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".iterator(", false, true, true) || _g2548.Copyright_LorriVik_g2571(code, memberPos, ".listIterator(", false, true, true))
		{
			_g2200._g2222(_g329.StackIndexing_JavaToDotNet);
			return;
		}
	}
	// add( and addElement( become Push( before the shared helpers run, so those helpers never see
	// them.
	if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "add(", "Push("))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "addElement(", "Push("))
	{
		return;
	}
	else if (Copyright_LorriVik_g2021(ref code, identifier, typeName, ref identifierPos, ref memberPos))
	{
		return;
	}
	else if (_g2022(ref code, identifier, ref identifierPos, ref memberPos))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "peek", "Peek"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "pop", "Pop"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "push", "Push"))
	{
		return;
	}
	else if (_g2262.Copyright_LorriVik_g2266(ref code, memberPos, "empty()", "Count == 0"))
	{
		_g337.Copyright_LorriVik_g366(ref code, ref identifierPos, ref memberPos);
		return;
	}
	}
}
