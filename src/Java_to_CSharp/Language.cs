/*
 * Rewrites Java source held in a string into C# or VB text, choosing the output form from
 * App.IsCSharp and App.IsVB. Each method takes the code by ref and rebuilds it in place.
 * Zero-argument get/is calls lose their prefix and parentheses to become property reads, and
 * setter calls go through SetterConverter. Class literals become typeof/GetType, reflection calls
 * map to System.Type members, and string-literal expressions are handed to
 * InfoNode.ProcessMemberAccess as String receivers. A property layer (GetPropertyModifier,
 * IsPropertyMethod, GetPropertyName, EscapeKeyword) decides from a method name and parameter list
 * whether it becomes a property and under what name, and the call converters depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;

namespace Java_to_CSharp
{
	internal static partial class JavaLanguage
	{
		/// <summary>
		/// Turns a call at index i such as "getName()" or "get_Name()" into a property read. It
		/// returns true only when s was rewritten. Nothing here checks that s reads "get" at i;
		/// only the character after the three-letter prefix is examined.
		/// </summary>
		public static bool ConvertGetterCall(ref string s, int i)
		{
			// A letter, digit or underscore before i means the match sits inside a longer
			// identifier, such as "forgetX()", so it is left alone.
			if (i > 0)
			{
				if (CharHelper.IsLetter(s[i - 1]) || char.IsDigit(s[i - 1]) || s[i - 1] == '_')
				{
					return false;
				}
			}

			// The bound check keeps s[i + 3] in range. The upper-case test separates "getName"
			// from words like "getter" or "gets".
			if (i + "get".Length < s.Length && char.IsUpper(s[i + "get".Length]))
			{
				// The whole identifier is read from i, so methodName still carries the "get"
				// prefix, and its length locates the call's parenthesis.
				string methodName = CharHelper.GetWordAt(s, i);
				if (StringHelper.NextNonSpaceChar(s, i + methodName.Length) == '(')
				{
					int parenStart = s.IndexOf('(',i + methodName.Length);
					int parenEnd = Brackets.FindClosing(s, parenStart);
					if (parenEnd > -1)
					{
						string parameterList = Brackets.GetContents(s, parenStart, parenEnd);
						// Calls that pass arguments cannot be property reads and fall through to
						// return false.
						if (parameterList.Length == 0) //no parameters
						{
							// The parentheses are removed before the prefix because they lie after
							// i. Removing "get" first would shift parenStart and parenEnd left by
							// three. Example: "a.getName()" with i = 2 gives parenStart 9 and
							// parenEnd 10; dropping "()" and then "get" leaves "a.Name".
							s = s.Remove(parenStart, 1 + parenEnd - parenStart);
							s = s.Remove(i, "get".Length);
							string originalName = methodName.Substring("get".Length);
							// GetPropertyName strips the same prefix again and may substitute a
							// reserved-word spelling, and EscapeKeyword may add "@". Only when the
							// result differs is the text now starting at i replaced.
							string name = GetPropertyName(methodName, PropertyModifier.Get);
							name = EscapeKeyword(name);
							if (name != originalName)
							{
								s = StringHelper.ReplaceAt(s, i, originalName.Length, name);
							}
							return true;
						}
					}
				}
			}
			else if (i + "get_".Length < s.Length && s[i + "get".Length] == '_')
			{
				string methodName = CharHelper.GetWordAt(s, i);
				if (StringHelper.NextNonSpaceChar(s, i + methodName.Length) == '(')
				{
					int parenStart = s.IndexOf('(',i + methodName.Length);
					int parenEnd = Brackets.FindClosing(s, parenStart);
					if (parenEnd > -1)
					{
						string parameterList = Brackets.GetContents(s, parenStart, parenEnd);
						if (parameterList.Length == 0) //no parameters
						{
							// Same order as above: drop the parentheses, then the four-character
							// prefix at i.
							s = s.Remove(parenStart, 1 + parenEnd - parenStart);
							s = s.Remove(i, "get_".Length);
							string originalName = methodName.Substring("get_".Length);
							string name = GetPropertyName(methodName, PropertyModifier.Get);
							name = EscapeKeyword(name);
							if (name != originalName)
							{
								s = StringHelper.ReplaceAt(s, i, originalName.Length, name);
							}
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Mirrors ConvertGetterCall for boolean-style "isX()" and "is_X()" calls. It uses a
		/// two-character prefix and PropertyModifier.Is when naming the property.
		/// </summary>
		public static bool ConvertIsCall(ref string s, int i)
		{
			if (i > 0)
			{
				if (CharHelper.IsLetter(s[i - 1]) || char.IsDigit(s[i - 1]) || s[i - 1] == '_')
				{
					return false;
				}
			}

			// The bound check keeps s[i + 2] in range before the upper-case test.
			if (i + "is".Length < s.Length && char.IsUpper(s[i + "is".Length]))
			{
				string methodName = CharHelper.GetWordAt(s, i);
				if (StringHelper.NextNonSpaceChar(s, i + methodName.Length) == '(')
				{
					int parenStart = s.IndexOf('(',i + methodName.Length);
					int parenEnd = Brackets.FindClosing(s, parenStart);
					if (parenEnd > -1)
					{
						string parameterList = Brackets.GetContents(s, parenStart, parenEnd);
						if (parameterList.Length == 0) //no parameters
						{
							// The parentheses go first so their indices stay valid; then the
							// prefix at i is removed.
							s = s.Remove(parenStart, 1 + parenEnd - parenStart);
							s = s.Remove(i, "is".Length);
							string originalName = methodName.Substring("is".Length);
							string name = GetPropertyName(methodName, PropertyModifier.Is);
							name = EscapeKeyword(name);
							if (name != originalName)
							{
								s = StringHelper.ReplaceAt(s, i, originalName.Length, name);
							}
							return true;
						}
					}
				}
			}
			else if (i + "is_".Length < s.Length && s[i + "is".Length] == '_')
			{
				string methodName = CharHelper.GetWordAt(s, i);
				if (StringHelper.NextNonSpaceChar(s, i + methodName.Length) == '(')
				{
					int parenStart = s.IndexOf('(',i + methodName.Length);
					int parenEnd = Brackets.FindClosing(s, parenStart);
					if (parenEnd > -1)
					{
						string parameterList = Brackets.GetContents(s, parenStart, parenEnd);
						if (parameterList.Length == 0) //no parameters
						{
							s = s.Remove(parenStart, 1 + parenEnd - parenStart);
							s = s.Remove(i, "is_".Length);
							string originalName = methodName.Substring("is_".Length);
							string name = GetPropertyName(methodName, PropertyModifier.Is);
							name = EscapeKeyword(name);
							if (name != originalName)
							{
								s = StringHelper.ReplaceAt(s, i, originalName.Length, name);
							}
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Converts a setter call at i. The argument text arrives from the caller in parameterList,
		/// and SetterConverter.TryConvertSetter performs the actual rewrite of s. Renaming happens
		/// only after that rewrite succeeds, and it relies on the property name then sitting at
		/// index i.
		/// </summary>
		public static bool ConvertSetterCall(ref string s, int i, string parameterList)
		{
			if (i > 0)
			{
				if (CharHelper.IsLetter(s[i - 1]) || char.IsDigit(s[i - 1]) || s[i - 1] == '_')
				{
					return false;
				}
			}

			if (i + "set".Length < s.Length && char.IsUpper(s[i + "set".Length]))
			{
				string methodName = CharHelper.GetWordAt(s, i);
				string originalName = methodName.Substring("set".Length);
				// When the setter rewrite declines, s is returned as TryConvertSetter left it and
				// the method reports false.
				if (!SetterConverter.TryConvertSetter(ref s, parameterList, methodName, originalName))
				{
					return false;
				}
				string name = GetPropertyName(methodName, PropertyModifier.Set);
				name = EscapeKeyword(name);
				if (name != originalName)
				{
					s = StringHelper.ReplaceAt(s, i, originalName.Length, name);
				}
				return true;

			}
			else if (i + "set_".Length < s.Length && s[i + "set".Length] == '_')
			{
				string methodName = CharHelper.GetWordAt(s, i);
				string originalName = methodName.Substring("set_".Length);
				if (!SetterConverter.TryConvertSetter(ref s, parameterList, methodName, originalName))
				{
					return false;
				}
				string name = GetPropertyName(methodName, PropertyModifier.Set);
				name = EscapeKeyword(name);
				if (name != originalName)
				{
					s = StringHelper.ReplaceAt(s, i, originalName.Length, name);
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Replaces Java class literals, e.g. "String.class", with typeof(String) in C# or
		/// GetType(String) in VB. It also records the type as a required import when the target is
		/// .NET.
		/// </summary>
		public static void ConvertClassLiterals(ref string s)
		{
			// Code without a '.' cannot contain ".class", so the scan is skipped.
			if (s.IndexOf('.') == -1)
			{
				return; //no type in code
			}
			int i = -1;
			// Each search resumes one past the last match. After a replacement this lands inside
			// the new text, which holds no ".class", so no match is processed twice.
			while ((i = StringHelper.IndexOfCode(s, ".class", i + 1, false, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				int end = i + ".class".Length;
				// A '(' after ".class" means a member call rather than a literal, and it is left
				// unchanged.
				if (StringHelper.NextNonSpaceChar(s, end) != '(')
				{
					string type = ExpressionParser.GetPrecedingExpression(s, i, ExpressionOptions.None).Trim();
					if (type.Length > 0)
					{
						// Example: in "x = String.class" the type is "String", start is 4 and end
						// is 16. The 12 characters from 4 are replaced, giving "x =
						// typeof(String)".
						int start = TextHelper.FindExpressionStart(s, type, i);
						if (App.IsCSharp)
						{
							s = StringHelper.ReplaceAt(s, start, end - start, "typeof(" + type + ")");
						}
						else if (App.IsVB)
						{
							s = StringHelper.ReplaceAt(s, start, end - start, "GetType(" + type + ")");
						}

						if (App.TargetIsDotNet)
						{
							RequiredImports.AddType(type);
						}
					}
				}
			}
		}

		/// <summary>
		/// Feeds every GetType call, both bare "GetType(" and member ".GetType(", to an InfoNode
		/// typed as System.Type. ProcessMemberAccess can then rewrite the member accesses that
		/// follow the call.
		/// </summary>
		public static void ConvertGetTypeCalls(ref string s)
		{
			int i = -1;
			while ((i = StringHelper.IndexOfWord(s, "GetType(", i + 1, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				int parenStart = s.IndexOf('(',i);
				int parenEnd = Brackets.FindClosing(s, parenStart);
				if (parenEnd > -1)
				{
					// i is passed by ref, so ProcessMemberAccess may move the position the next
					// search starts from.
					InfoNode node = new InfoNode("Class", "System.Type", "", "", new ClassNodeInfo());
					// The access region ends just past the call's closing parenthesis.
					int parameterEnd = parenEnd + 1;
					node.ProcessMemberAccess(ref s, "", ref i, ref parameterEnd, "");
				}
			}

			i = -1;
			// Second pass for member-style calls. The receiver expression before the dot is
			// located so that processing starts at the receiver rather than at the dot.
			while ((i = StringHelper.IndexOfCode(s, ".GetType(", i + 1, false, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				int parenStart = s.IndexOf('(',i);
				int parenEnd = Brackets.FindClosing(s, parenStart);
				if (parenEnd > -1)
				{
					InfoNode node = new InfoNode("Class", "System.Type", "", "", new ClassNodeInfo());
					string type = ExpressionParser.GetPrecedingExpression(s, i, ExpressionOptions.None);
					if (type.Length > 0)
					{
						int start = TextHelper.FindExpressionStart(s, type, i);
						int parameterEnd = parenEnd + 1;
						// start is passed here, not i, so the scan position i is left unchanged by
						// this call.
						node.ProcessMemberAccess(ref s, "", ref start, ref parameterEnd, "");
					}
				}
			}
		}

		/// <summary>
		/// Gives each raw generic type listed in _g1904 a default type argument: "&lt;object&gt;"
		/// in C# or "(Of Object)" in VB. Occurrences already followed by an argument list are left
		/// alone.
		/// </summary>
		private static void AddRawTypeArguments(ref string s)
		{
			foreach (string type in _g1904)
			{
				int i = -1;
				while ((i = StringHelper.IndexOfWord(s, type, i + 1, true)) > -1)
				{
					if (App.Cancelled)
					{
						return;
					}
					int end = i + type.Length;
					if (App.IsVB)
					{
						// At the very end of the text the argument is appended. The FollowedBy
						// check right after then sees it and skips a second insert.
						if (end == s.Length)
						{
							s = s + "(Of Object)";
						}
						if (!StringHelper.FollowedBy(s, end, "(Of ",true,true,true))
						{
							s = s.Insert(end, "(Of Object)");
						}
					}
					else if (App.IsCSharp)
					{
						if (end == s.Length)
						{
							s = s + "<object>";
						}
						if (!StringHelper.FollowedBy(s, end, '<', true))
						{
							s = s.Insert(end, "<object>");
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps fully qualified generic collection names onto their non-generic System.Collections
		/// counterparts. This applies only where no type-argument list follows, e.g.
		/// "System.Collections.Generic.List x" becomes "System.Collections.ArrayList x".
		/// </summary>
		private static void ConvertToNonGenericCollections(ref string s)
		{
			ReplaceGenericType(ref s, "System.Collections.Generic.List", "System.Collections.ArrayList");
			ReplaceGenericType(ref s, "System.Collections.Generic.IList", "System.Collections.IList");
			ReplaceGenericType(ref s, "System.Collections.Generic.Dictionary", "System.Collections.Hashtable");
			ReplaceGenericType(ref s, "System.Collections.Generic.IDictionary", "System.Collections.IDictionary");
			ReplaceGenericType(ref s, "System.Collections.Generic.KeyValuePair", "System.Collections.DictionaryEntry");
			ReplaceGenericType(ref s, "System.Collections.Generic.ICollection", "System.Collections.ICollection");
			ReplaceGenericType(ref s, "System.Collections.Generic.IComparer", "System.Collections.IComparer");
			ReplaceGenericType(ref s, "System.Collections.Generic.IEnumerable", "System.Collections.IEnumerable");
			ReplaceGenericType(ref s, "System.Collections.Generic.IEnumerator", "System.Collections.IEnumerator");
			ReplaceGenericType(ref s, "System.Collections.Generic.Stack", "System.Collections.Stack");
		}

		/// <summary>
		/// Replaces each whole-word occurrence of type with newType unless it is followed by "&lt;"
		/// in C# or "(Of " in VB. When neither language is set, only an occurrence at the very end
		/// of s is replaced.
		/// </summary>
		private static void ReplaceGenericType(ref string s, string type, string newType)
		{
			int i = -1;
			while ((i = StringHelper.IndexOfWord(s, type, i + 1, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				int end = i + type.Length;
				if (end == s.Length)
				{
					// A match that ends the text has nothing after it that could be a
					// type-argument list, so it is always replaced.
					s = s.Substring(0, i) + newType;
				}
				else if (App.IsCSharp && StringHelper.NextNonSpaceChar(s, end) != '<')
				{
					s = s.Substring(0, i) + newType + s.Substring(end);
				}
				else if (App.IsVB && !s.Substring(end).TrimStart().StartsWith("(Of "))
				{
					s = s.Substring(0, i) + newType + s.Substring(end);
				}
			}
		}

		/// <summary>
		/// Maps Java reflection calls onto System.Type and Assembly members through ordered text
		/// replacements, then reshapes isAssignableFrom calls.
		/// </summary>
		public static void ConvertReflectionCalls(ref string s)
		{
			//getClass
			s = StringHelper.ReplaceCode(s, ".getClass()", ".GetType()", true, false, true);
			// The member form runs first and turns ".getClass()" into ".GetType()", so this
			// bare-word pass only meets unqualified calls, which gain an explicit receiver.
			s = StringHelper.ReplaceWord(s, "getClass()", Keywords.This + ".GetType()", true, true);

			//superclass
			s = StringHelper.ReplaceCode(s, ".getSuperclass()", ".BaseType", true, false, true);

			//package
			s = StringHelper.ReplaceCode(s, ".getPackage()", ".Assembly", true, false, true);

			// This runs after the getPackage mapping, so a chained "getPackage().getName()"
			// becomes ".Assembly.GetName().Name".
			s = StringHelper.ReplaceCode(s, ".Assembly.getName()", ".Assembly.GetName().Name", true, false, true);

			//class
			s = StringHelper.ReplaceWord(s, "java.lang.Class.forName(", "System.Type.GetType(", true, true);
			s = StringHelper.ReplaceWord(s, "Class.forName(", "System.Type.GetType(", true, true);
			if (App.IsVB)
			{
				// In VB, Class is spelled "@Class", the same spelling InitializeKnownMethods uses,
				// so those forms are matched too.
				s = StringHelper.ReplaceWord(s, "@Class.forName(", "System.Type.GetType(", true, true);
				s = StringHelper.ReplaceWord(s, "java.lang.@Class.forName(", "System.Type.GetType(", true, true);
			}

			//annotation
			if (App.IsVB)
			{
				// getAnnotations maps to GetCustomAttributes(True), which includes inherited
				// attributes. getDeclaredAnnotations maps to False. VB spells the Boolean literals
				// capitalised.
				s = StringHelper.ReplaceCode(s, ".getAnnotations()", ".GetCustomAttributes(True)", true, false, true);
				s = StringHelper.ReplaceCode(s, ".getDeclaredAnnotations()", ".GetCustomAttributes(False)", true, false, true);
			}
			else
			{
				s = StringHelper.ReplaceCode(s, ".getAnnotations()", ".GetCustomAttributes(true)", true, false, true);
				s = StringHelper.ReplaceCode(s, ".getDeclaredAnnotations()", ".GetCustomAttributes(false)", true, false, true);
			}

			//isAssignableFrom
			int i = -1;
			// Only single-argument calls whose receiver ends in ')' and was opened by typeof (C#)
			// or GetType (otherwise) are rewritten. That is the shape ConvertClassLiterals
			// produces.
			while ((i = StringHelper.IndexOfCode(s, ".isAssignableFrom(", i + 1, false, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				int parenStart = s.IndexOf('(',i);
				int parenEnd = Brackets.FindClosing(s, parenStart);
				if (parenEnd > -1)
				{
					string parameterList = Brackets.GetContents(s, parenStart, parenEnd);
					// SplitOutsideBrackets counts top-level commas only, so an argument like "f(a,
					// b)" still counts as one parameter.
					if (parameterList.Length > 0 && StringHelper.SplitOutsideBrackets(parameterList, ',', false).Length == 1)
					{
						string preceding = s.Substring(0, i);
						if (TextHelper.EndsWithChar(preceding, ')'))
						{
							int index = Brackets.FindOpening(preceding, preceding.Length - 1);
							if (App.IsCSharp)
							{
								if (index > -1 && StringHelper.PrecededBy(preceding, index - 1, "typeof",true,false,true))
								{
									string type = ExpressionParser.GetPrecedingExpression(s, i, ExpressionOptions.None).Trim();
									int start = TextHelper.FindExpressionStart(s, type, i);
									// Example: "typeof(Foo).isAssignableFrom(bar)" becomes
									// "typeof(Foo).IsAssignableFrom(bar)". The receiver text is
									// kept and the method name is re-cased.
									s = StringHelper.ReplaceAt(s, start, 1 + parenEnd - start, type + ".IsAssignableFrom(" + parameterList + ")");
								}
							}
							else
							{
								if (index > -1 && StringHelper.PrecededBy(preceding, index - 1, "GetType",true,false,true))
								{
									string type = ExpressionParser.GetPrecedingExpression(s, i, ExpressionOptions.None).Trim();
									int start = TextHelper.FindExpressionStart(s, type, i);
									s = StringHelper.ReplaceAt(s, start, 1 + parenEnd - start, type + ".IsAssignableFrom(" + parameterList + ")");
								}
							}
						}
					}
				}
			}
		}

		//Java Types //////////////////////////////////////////////////////////

		private static void InitializeKnownMethods()
		{
			// The Class type name depends on the target language; VB uses the "@Class" spelling.
			string Class;
			if (App.IsCSharp)
			{
				Class = "java.lang.Class";
			}
			else
			{
				Class = "java.lang.@Class";
			}
			// Entries are appended in order, and ApplyKnownMethods later walks them in that same
			// order. A name may appear once per value of the fourth argument, e.g. getInstance for
			// 0, 1 and 2.
			_g1917.Add(new KnownMethod("getSuperclass", Class, false, 0, Class, "", ""));
			_g1917.Add(new KnownMethod("getDeclaringclass", Class, false, 0, Class, "", ""));
			_g1917.Add(new KnownMethod("getEnclosingclass", Class, false, 0, Class, "", ""));
			_g1917.Add(new KnownMethod("getClass", "", false, 0, Class, "", ""));
			_g1917.Add(new KnownMethod("currentThread", "java.lang.Thread", true, 0, "java.lang.Thread", "", ""));
			_g1917.Add(new KnownMethod("valueOf", "java.math.BigDecimal", true, 1, "java.math.BigDecimal", "", ""));
			_g1917.Add(new KnownMethod("valueOf", "java.math.BigInteger", true, 1, "java.math.BigInteger", "", ""));
			_g1917.Add(new KnownMethod("getTime", "java.util.Calendar", false, 0, "java.util.Date", "", ""));
			_g1917.Add(new KnownMethod("getInstance", "java.util.Calendar", true, 0, "java.util.Calendar", "", ""));
			_g1917.Add(new KnownMethod("getInstance", "java.util.Calendar", true, 1, "java.util.Calendar", "", ""));
			_g1917.Add(new KnownMethod("getInstance", "java.util.Calendar", true, 2, "java.util.Calendar", "", ""));
			_g1917.Add(new KnownMethod("valueOf", "java.lang.String", true, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("replace", "java.lang.String", false, 2, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("trim", "java.lang.String", false, 0, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("concat", "java.lang.String", false, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("toString", "", false, 0, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("toString", "", false, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("toUpperCase", "", false, 0, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("toUpperCase", "", false, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("toLowerCase", "", false, 0, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("toLowerCase", "", false, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("substring", "", false, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("substring", "", false, 2, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("ToString", "System.Convert", true, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("ToStringTangibleNameManglePostfix", "System.Convert", true, 1, "java.lang.String", "", ""));
			_g1917.Add(new KnownMethod("ToInt32TangibleNameManglePostfix", "System.Convert", true, 1, "int", "", ""));
			_g1917.Add(new KnownMethod("ToInt64TangibleNameManglePostfix", "System.Convert", true, 1, "long", "", ""));
			_g1917.Add(new KnownMethod("ToInt16TangibleNameManglePostfix", "System.Convert", true, 1, "short", "", ""));
			_g1917.Add(new KnownMethod("ToBooleanTangibleNameManglePostfix", "System.Convert", true, 1, "boolean", "", ""));
			_g1917.Add(new KnownMethod("ToDoubleTangibleNameManglePostfix", "System.Convert", true, 1, "double", "", ""));
			_g1917.Add(new KnownMethod("ToSingleTangibleNameManglePostfix", "System.Convert", true, 1, "float", "", ""));
			_g1917.Add(new KnownMethod("ToCharTangibleNameManglePostfix", "System.Convert", true, 1, "char", "", ""));
		}

		/// <summary>
		/// Rewrites calls to the methods registered in _g1917, passing along the configured long
		/// type name and the addImports flag.
		/// </summary>
		public static void ApplyKnownMethods(ref string s, bool addImports)
		{
			string jlong = Settings.Current.GetLongTypeName();
			// The Timestamp patterns all contain a dot, so text without one skips them. The four
			// spellings cover qualified and unqualified Timestamp and Calendar. They run before
			// the table, while the chain is still in the Java spelling these patterns match.
			if (s.IndexOf('.') > -1)
			{
				s = StringHelper.ReplaceWord(s, Keywords.New + " java.sql.Timestamp(Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
				s = StringHelper.ReplaceWord(s, Keywords.New + " java.sql.Timestamp(java.util.Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
				s = StringHelper.ReplaceWord(s, Keywords.New + " Timestamp(Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
				s = StringHelper.ReplaceWord(s, Keywords.New + " Timestamp(java.util.Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
			}

			// Each registered method rewrites s in turn, so a later entry sees the output of the
			// earlier ones.
			foreach (KnownMethod node in _g1917)
			{
				node.Copyright_LorriVik_g1916(ref s, jlong, addImports);
			}
		}

		//Java String Concatenation Fix ///////////////////////////////////////

		public static void FixStringConcatenation(ref string s)
		{
			// Runs member access on string values through InfoNode as String receivers. First it
			// handles each string prefix from StringPrefixes.All. Then it handles each string
			// literal that is followed by a member access or takes part in '+' concatenation.
			foreach (string delimiter in StringPrefixes.All)
			{
				int i = -1;
				while ((i = StringHelper.IndexOfWord(s, delimiter, i + 1, true)) > -1)
				{
					if (App.Cancelled)
					{
						return;
					}
					int end = i + delimiter.Length;
					InfoNode node = new InfoNode("String", "String", "", "", new ClassNodeInfo());
					// i and end are passed by ref, so ProcessMemberAccess may shift where the next
					// prefix search begins.
					node.ProcessMemberAccess(ref s, delimiter, ref i, ref end, "");
				}
			}

			int quoteIndex = -1;
			// Second phase: walk literal by literal. Each iteration resumes after the closing
			// quote found for the previous literal.
			while ((quoteIndex = StringHelper.IndexOfCode(s, "\"", quoteIndex + 1, false, true)) > -1)
			{
				if (App.Cancelled)
				{
					return;
				}
				int end = StringHelper.FindStringLiteralEnd(s, quoteIndex);
				// An unterminated literal ends the whole pass, because no later position can be
				// trusted.
				if (end == -1)
				{
					return;
				}
				if (end + 1 < s.Length)
				{
					int checkIndex = -1;
					string concatenated = "";
					int concatenatedStart = -1;
					// A literal directly followed by '.' is itself the receiver, e.g.
					// "\"abc\".length()", and the member access starts at that dot.
					if (s[end + 1] == '.')
					{
						checkIndex = end + 1;
						concatenated = s.Substring(quoteIndex, 1 + end - quoteIndex);
						concatenatedStart = quoteIndex;
					}
					else //check for concatenation involving an adjacent variable, method call, or string literal
					{
						// Otherwise the literal only counts when a '+' follows it or precedes it,
						// ignoring spaces.
						if (StringHelper.NextNonSpaceChar(s, end + 1) == '+' || (quoteIndex > 0 && StringHelper.PreviousNonSpaceChar(s, quoteIndex - 1) == '+')) //check for first string to be concatenated
						{
							if (Brackets.IsInside(s, quoteIndex, BracketType.Round)) //first string is in parentheses
							{
								int parenStart = Brackets.FindEnclosingOpening(s, quoteIndex, BracketType.Round);
								// An opening parenthesis preceded by a type-name character is
								// treated as a cast, so only the literal itself is used.
								if (parenStart > 0 && CharHelper.IsTypeNameChar(StringHelper.PreviousNonSpaceChar(s, parenStart - 1))) //part of a cast
								{
									concatenated = s.Substring(quoteIndex, 1 + end - quoteIndex);
									concatenatedStart = quoteIndex;
								}
								else //method call
								{
									// Otherwise the whole parenthesised group is the operand. A
									// '.' right after the group marks where a member access on it
									// begins.
									int parenEnd = Brackets.FindClosing(s, parenStart);
									if (parenEnd > -1 && parenEnd + 1 < s.Length)
									{
										if (s[parenEnd + 1] == '.')
										{
											checkIndex = parenEnd + 1;
										}
										concatenated = s.Substring(parenStart, 1 + parenEnd - parenStart);
										concatenatedStart = parenStart;
									}
								}
							}
							else if (App.IsCSharp || (App.IsVB && StringHelper.NextNonSpaceChar(s, end + 1) != 'c')) //variable
							{
								concatenated = s.Substring(quoteIndex, 1 + end - quoteIndex);
								concatenatedStart = quoteIndex;
							}
						}
					}

					if (concatenated.Length > 0)
					{
						if (checkIndex > -1)
						{
							// A trailing ToString call on a string adds nothing, so it is removed
							// and this literal needs no further processing.
							if (StringHelper.FollowedBy(s, checkIndex, ".ToString()",false,true,true) || StringHelper.FollowedBy(s, checkIndex, ".toString()",false,true,true))
							{
								s = s.Remove(checkIndex, ".ToString()".Length);
								continue;
							}
						}

						// The operand is swapped for the identifier "uniquetempvar" so
						// ProcessMemberAccess sees a plain name of type String. ReplaceWord then
						// puts the original text back. Example: "\"abc\".length()" becomes
						// "uniquetempvar.length()", is processed, and the literal is restored.
						s = StringHelper.ReplaceAt(s, concatenatedStart, concatenated.Length, "uniquetempvar");
						int prefixEnd = concatenatedStart + "uniquetempvar".Length;
						InfoNode node = new InfoNode("String", "String", "", "", new ClassNodeInfo());
						node.ProcessMemberAccess(ref s, "uniquetempvar", ref concatenatedStart, ref prefixEnd, "");
						s = StringHelper.ReplaceWord(s, "uniquetempvar", concatenated, true, true);
					}
				}
				quoteIndex = end;
			}
		}

		//Java Properties /////////////////////////////////////////////////////

		public static PropertyModifier GetPropertyModifier(string name)
		{
			// Classifies an accessor name by prefix. Examples: "getName" and "get_x" give Get;
			// "get", "getname" and "get_" give None; "isValid" gives Is only when
			// ConvertIsMethodsToProperties is on. Get is tested before Is, and Is before Set.
			if (name.Length > 3 && TextHelper.StartsWithText(name, JavaAccessors.Get) && char.IsUpper(name[3]))
			{
				return PropertyModifier.Get;
			}
			else if (name.Length > 4 && TextHelper.StartsWithText(name, JavaAccessors.Get + "_"))
			{
				return PropertyModifier.Get;
			}
			else if (Options.Current.ConvertIsMethodsToProperties && name.Length > 2 && TextHelper.StartsWithText(name, "is") && char.IsUpper(name[2]))
			{
				return PropertyModifier.Is;
			}
			else if (Options.Current.ConvertIsMethodsToProperties && name.Length > 3 && TextHelper.StartsWithText(name, "is_"))
			{
				return PropertyModifier.Is;
			}
			else if (name.Length > 3 && TextHelper.StartsWithText(name, JavaAccessors.Set) && char.IsUpper(name[3]))
			{
				return PropertyModifier.Set;
			}
			else if (name.Length > 4 && TextHelper.StartsWithText(name, JavaAccessors.Set + "_"))
			{
				return PropertyModifier.Set;
			}
			return PropertyModifier.None;
		}

		/// <summary>
		/// Decides whether a method named name with the given parameter list may become a property.
		/// On true, modifier holds its kind. Nothing qualifies while
		/// ConvertGetSetMethodsToProperties is off.
		/// </summary>
		public static bool IsPropertyMethod(string parameterList, string name, out PropertyModifier modifier)
		{
			modifier = PropertyModifier.None;
			if (Options.Current.ConvertGetSetMethodsToProperties)
			{
				PropertyModifier mod = GetPropertyModifier(name);
				if (mod != PropertyModifier.None)
				{
					// An empty list, or one without a parenthesised group, skips the arity checks
					// and is accepted on the name alone.
					if (parameterList.Length > 0)
					{
						int parenStart = parameterList.IndexOf('(');
						if (parenStart > -1)
						{
							int parenEnd = Brackets.FindClosing(parameterList, parenStart);
							if (parenEnd > -1)
							{
								string parameters = Brackets.GetContents(parameterList, parenStart, parenEnd);
								if (mod == PropertyModifier.Get || mod == PropertyModifier.Is)
								{
									if (parameters.Length > 0)
									{
										return false; //Get/Is modifiers are not allowed to have a parameter, and in this case the method is invalid
									}
								}
								else if (mod == PropertyModifier.Set)
								{
									if (parameters.Length == 0)
									{
										return false; //Set modifier is required to have 1 parameter, and in this case the method is invalid
									}
									else if (StringHelper.SplitOutsideBrackets(parameters, ',', false).Length != 1)
									{
										return false; //Set modifier is required to have exactly 1 parameter, and in this case the method is invalid
									}
								}
							}
						}
					}

					modifier = mod;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Prefixes "@" when name is a keyword of the target language. It returns an empty string
		/// when neither C# nor VB is selected.
		/// </summary>
		private static string EscapeKeyword(string name)
		{
			if (App.IsCSharp)
			{
				if (Keywords.IsCSharpKeyword(name))
				{
					return "@" + name;
				}
				return name;
			}
			else if (App.IsVB)
			{
				if (Keywords.IsVBKeyword(name))
				{
					return "@" + name;
				}
				return name;
			}
			return "";
		}

		/// <summary>
		/// Appends a marker field followed by name to output when the method qualifies as a
		/// property, chosen by modifier and by ptype (normal, interface or abstract). It returns
		/// true when such a case was matched and false otherwise.
		/// </summary>
		public static bool AppendTempPropertyMarker(string parameterList, string name, PropertyType ptype, ref string output)
		{
			PropertyModifier modifier;
			if (IsPropertyMethod(parameterList, name, out modifier))
			{
				string matches = ParameterParser.GetParameterList(parameterList);
				if (modifier == PropertyModifier.Get)
				{
					bool missingMethodSignature = false;
					// A getter qualifies only when ParameterParser finds no parameters and
					// parameterList does not contain "Sub " followed by the name.
					if (matches.Length == 0 && StringHelper.IndexOfWord(parameterList, "Sub " + name, 0, true) == -1)
					{
						missingMethodSignature = true;
					}
					if (missingMethodSignature == true)
					{
						if (ptype == PropertyType.NormalProperty)
						{
							output += _g1867 + name;
						}
						else if (ptype == PropertyType.InterfaceProperty)
						{
							output += Copyright_LorriVik_g1871 + name;
						}
						else if (ptype == PropertyType.AbstractProperty)
						{
							output += _g1869 + name;
						}
						return true;
					}
				}
				else if (Options.Current.ConvertIsMethodsToProperties && modifier == PropertyModifier.Is)
				{
					bool missingMethodSignature = false;
					// The "is" case checks for "Sub name" in VB and "void name" in C#, and
					// qualifies only when that text is absent.
					if (matches.Length == 0 && ((App.IsVB && StringHelper.IndexOfWord(parameterList, "Sub " + name, 0, true) == -1) || (App.IsCSharp && StringHelper.IndexOfWord(parameterList, "void " + name, 0, true) == -1)))
					{
						missingMethodSignature = true;
					}
					if (missingMethodSignature == true)
					{
						if (ptype == PropertyType.NormalProperty)
						{
							output += _g1867 + name;
						}
						else if (ptype == PropertyType.InterfaceProperty)
						{
							output += Copyright_LorriVik_g1871 + name;
						}
						else if (ptype == PropertyType.AbstractProperty)
						{
							output += _g1869 + name;
						}
						return true;
					}
				}
				else if (modifier == PropertyModifier.Set && matches.Length > 0)
				{
					string[] parameters = StringHelper.SplitOutsideBrackets(matches, ',', false);
					bool missingMethodSignature = false;
					// The setter case requires exactly one top-level parameter and, unlike the
					// getter case, requires "Sub " + name to be present in parameterList.
					if (parameters.Length == 1 && StringHelper.IndexOfWord(parameterList, "Sub " + name, 0, true) > -1)
					{
						missingMethodSignature = true;
					}
					if (missingMethodSignature == true)
					{
						if (ptype == PropertyType.NormalProperty)
						{
							output += _g1868 + name;
						}
						else if (ptype == PropertyType.InterfaceProperty)
						{
							output += _g1872 + name;
						}
						else if (ptype == PropertyType.AbstractProperty)
						{
							output += _g1870 + name;
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Strips the accessor prefix matching modifier. The underscore form is tested first, so
		/// "get_Name" yields "Name" rather than "_Name". It returns "" for None, and for Is while
		/// ConvertIsMethodsToProperties is off.
		/// </summary>
		public static string GetPropertyName(string name, PropertyModifier modifier)
		{
			string newName;
			if (modifier == PropertyModifier.Get)
			{
				if (TextHelper.StartsWithText(name, JavaAccessors.Get + "_"))
				{
					newName = name.Substring((JavaAccessors.Get + "_").Length);
				}
				else
				{
					newName = name.Substring(JavaAccessors.Get.Length);
				}
			}
			else if (modifier == PropertyModifier.Set)
			{
				if (TextHelper.StartsWithText(name, JavaAccessors.Set + "_"))
				{
					newName = name.Substring((JavaAccessors.Set + "_").Length);
				}
				else
				{
					newName = name.Substring(JavaAccessors.Set.Length);
				}
			}
			else if (Options.Current.ConvertIsMethodsToProperties && modifier == PropertyModifier.Is)
			{
				if (TextHelper.StartsWithText(name, "is_"))
				{
					newName = name.Substring("is_".Length);
				}
				else
				{
					newName = name.Substring(("is").Length);
				}
			}
			else
			{
				return "";
			}
			string keyword;
			// ReservedWords may substitute a different spelling for the stripped name; otherwise
			// it is returned as is, e.g. "setValue" with Set gives "Value".
			if (ReservedWords.TryGetEscapedName(newName, out keyword))
			{
				return keyword;
			}
			return newName;
		}

		public static bool IsConvertedProperty(string propertyName)
		{
			// A property counts as converted when its name is a key in _g1927.
			return _g1927.ContainsKey(propertyName);
		}

		public static bool IsExcludedProperty(string propertyName)
		{
			return Copyright_LorriVik_g1926.ContainsKey(propertyName);
		}

		public static bool IsExcludedMethod(string propertyName)
		{
			// This checks the same dictionary as IsExcludedProperty, so a name excluded as a
			// property is also excluded as a method.
			return Copyright_LorriVik_g1926.ContainsKey(propertyName);
		}
	}
}
