/*
 * Small conversion helpers used while translating Java statements to VB. HelperMethods answers a
 * few yes/no and index questions about a line or keyword. EnumeratorConversion rewrites Java
 * iterator loops that use hasNext or hasMoreElements into the .NET enumerator pattern. It does
 * this in two steps: first it changes the loop condition in the current result, then it rewrites
 * the next() calls in the body lines that follow the condition line.
 */
using System;
using System.Collections.Generic;

namespace JavaToVBConverter
{
	internal static class HelperMethods
	{
		public static bool AfterMethodCallKeywordExistsToKeepConditionExpression(JavaToVBConverter.KeywordType keywordType)
		{
			// Only these three keyword types return true; every other type returns false.
			if (keywordType == KeywordType.ConditionWithExpressionBodyAndAfterCode || keywordType == KeywordType.ForEach || keywordType == KeywordType.SwitchWithCases)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Finds the first '(' that does not open a generic "(Of" list, jumping over each such
		/// list. For example, in "Foo(Of T)(x)" the '(' at 3 starts "(Of", so the search jumps to
		/// its ')' at 8 and resumes at 9, returning 9. The result is -1 when no such parenthesis
		/// exists.
		/// </summary>
		public static int GetIndexOfOpenFunctionParenthesis(string line)
		{
			int index = -1;
			while ((index = LineText.IndexOf(line, '(', index + 1)) > -1)
			{
				// The "(Of" text must begin exactly at this '(' for it to count as a type argument
				// list.
				if (LineText.IndexOf(line, "(Of", index, false, true) != index)
				{
					break;
				}
				index = PairMatcher.IndexOfEndMatch(line, index);
			}
			return index;
		}

		public static bool IsVolatileVariable(string varName)
		{
			// The comparison is exact, so only the bare word "volatile" matches.
			if (varName == "volatile")
			{
				return true;
			}
			return false;
		}
	}

	internal static class EnumeratorConversion
	{
		public static void ConvertHasMoreElements(ref string result, List<string> lines, int i)
		{
			// ".hasNext(" is checked first, and ".hasMoreElements(" is tried only when it is
			// absent; whichever is found supplies the variable.
			int index = LineText.IndexOf(result, ".hasNext(", 0, false, true);
			if (index == -1)
			{
				index = LineText.IndexOf(result, ".hasMoreElements(", 0, false, true);
			}
			if (index == -1)
			{
				return;
			}

			// The text just left of the dot is the enumerator variable; with no name there,
			// nothing can be looked up and the line is left as it is.
			string varForEnumerator = StringHelper.GetTextToTheLeftOfIndex(result, index - 1);
			if (varForEnumerator.Length == 0)
			{
				return;
			}

			TypeReference enumeratorVarTypeRef = ConversionTask.TypeInfo.GetReferenceForKeyWordAndJavaDeclaredType(varForEnumerator);
			// Only variables whose declared type maps to a CLR IEnumerator are rewritten; any
			// other type leaves the line unchanged.
			if (enumeratorVarTypeRef == null || !enumeratorVarTypeRef.VB.IsClrIEnumeratorType)
			{
				return;
			}

			string typeOfEnumeratorVar = enumeratorVarTypeRef.VB.Name;
			string clrCollectionClassType = enumeratorVarTypeRef.VB.ClrCollectionClassType;

			// The rewrite proceeds for a ".Enumerator" type, for no collection class type, or for
			// a collection type written as "(Of ...)".
			if (TextMatch.EndsWith(typeOfEnumeratorVar, ".Enumerator") || clrCollectionClassType.Length == 0 || (TextMatch.StartsWith(clrCollectionClassType, "(Of ") && TextMatch.EndsWith(clrCollectionClassType, ')')))
			{
				bool proceed = false;
				int iUse = -1, endInd = -1;

				//find if block surrounded by braces
				if (BlockFinder.ContainsStart(result, lines, i))
				{
					if (BlockFinder.ToEnd(lines, "{", i + 1, true, false, out int foundInd, "", false))
					{
						// The body range excludes both braces: it starts after the "{" line and
						// ends before the closing brace line.
						endInd = BlockFinder.IndexOfEndBlock(lines, foundInd) - 1;
						if (endInd > -1)
						{
							proceed = true;
							iUse = foundInd + 1;
						}
					}
				}
				else //otherwise find block without braces (a single statement)
				{
					// Without braces, the body is just the next code line, so the start and end of
					// the range are the same.
					iUse = StatementExtracter.GetNextLineWithCodeFromSourceIgnoringPreprocessorLines(lines, i + 1);
					endInd = iUse;
					proceed = true;
				}

				if (proceed)
				{
					//replace conditions
					result = LineText.ReplaceOccurrences(result, "hasNext()", "MoveNext()", true, false, true);
					result = LineText.ReplaceOccurrences(result, "hasMoreElements()", "MoveNext()", true, false, true);

					//call method that converts .next()
					ConvertNextInBlock(lines, iUse, endInd, varForEnumerator);
				}
			}
		}

		/// <summary>
		/// Rewrites the enumerator's element access within lines startInd..endInd, both inclusive.
		/// The getKey and getValue forms are replaced before the bare next() call; otherwise
		/// "it.@next().getKey()" would become "it.Current.getKey()" instead of "it.Current.Key".
		/// </summary>
		private static void ConvertNextInBlock(List<string> lines, int startInd, int endInd, string varForEnumeratorInLoop)
		{
			string enumeratorCurrentVarPostFix = varForEnumeratorInLoop + ".Current";
			string nextCallText = varForEnumeratorInLoop + ".@next()";

			for (int i = startInd; i <= endInd; i++)
			{//replace other enumerator info
				// Whole-line comments are skipped; trailing comments are split off so the
				// replacements touch only code.
				if (!LineText.StartsWith(lines[i], 0, App.CommentMarker, true, true, true))
				{
					string s = lines[i];
					string comment;
					StatementExtracter.SeparateLineOfCodeFromAnyRightSideComment(ref s, out comment);
					s = LineText.ReplaceInCode(s, nextCallText + ".getKey()", enumeratorCurrentVarPostFix + ".Key", true, true);
					s = LineText.ReplaceInCode(s, nextCallText + ".getValue()", enumeratorCurrentVarPostFix + ".Value", true, true);
					s = LineText.ReplaceInCode(s, nextCallText, enumeratorCurrentVarPostFix, true, true);
					s = LineText.ReplaceInCode(s, varForEnumeratorInLoop + ".nextElement()", enumeratorCurrentVarPostFix, true, true);
					// The comment is reattached with the VB comment marker, except on lines that
					// became "ignore".
					if (comment.Length > 0 && s != "ignore")
					{
						s = s + " " + App.CommentMarker + comment;
					}
					lines[i] = s;
				}
			}
		}
	}
}
