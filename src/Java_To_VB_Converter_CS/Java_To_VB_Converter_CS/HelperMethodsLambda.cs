/*
 * Extracts Java lambda bodies from converted lines and translates them later as VB lambda blocks.
 * During line conversion, ReplaceInLineExpressionInLambdaIfSingleLineAndAddLines swaps each "->"
 * body for a numbered token and stores the body lines under that token in a shared dictionary. A
 * multi-line body is also removed from the source list, along with any trailing lines that
 * complete the statement. Later, FinishCode finds the tokens in a translated result, translates
 * each stored body as a method fragment, and emits the header line followed by the bodies in their
 * original order. InitializeJavaLambdaManager must run between conversions so the numbering and
 * the dictionary start empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JavaToVBConverter
{
	internal static class HelperMethodsLambda
	{
		/// <summary>
		/// Tokens are this prefix plus a counter, e.g. "ConvLambdaExprToken3"; FinishCode finds
		/// them by the prefix and reads the whole word.
		/// </summary>
		private const string LambdaExpressionToken = "ConvLambdaExprToken";
		/// <summary>
		/// Incremented before each token is built, so within one conversion every token differs and
		/// Dictionary.Add never sees a duplicate.
		/// </summary>
		private static int _lambdaNumber = 0;

		public static void InitializeJavaLambdaManager()
		{
			_lambdaNumber = 0;
			AllLambdas.Clear();
		}

		/// <summary>
		/// Handles every "-&gt;" on the line: a body in braces on the same line becomes a token in
		/// place, while an arrow at the end of the line pulls the following lines into a stored
		/// body. The method calls itself on inner lines so nested lambdas are tokenized first.
		/// </summary>
		public static void ReplaceInLineExpressionInLambdaIfSingleLineAndAddLines(ref string line, List<string> lines, int i, ref int madeChanges_ifSoSetTo1, MethodTranslator.TaskState taskState, StringBuilder lambdaNonClosedIterations)
		{
			string dash1gt = "->";

			int index = -1;
			while ((index = LineText.IndexOf(line, dash1gt, index + 1, false, true)) > -1)
			{
				int indAfter = index + dash1gt.Length;

				// An arrow that ends the trimmed line means the body starts on a later line;
				// otherwise a '{' right after the arrow means a same-line block.
				bool isEnd = indAfter == line.TrimEnd().Length;
				bool isInBlock = isEnd ? false : indAfter < line.Length && LineText.CharAt(line, indAfter) == '{';

				if (App.CancelRequested)
				{
					return;
				}

				if (isInBlock)
				{
					int indOpen = line.IndexOf('{', indAfter);
					int indClose = PairMatcher.IndexOfEndMatch(line, indOpen);

					if (indClose > -1)
					{
						_lambdaNumber++;
						string lambdaToken = LambdaExpressionToken + _lambdaNumber;
						string dataBetweenInOriginalLine = line.Substring(indOpen + 1, indClose - indOpen - 1).Trim();

						//remove from line that contains lambda exp
						line = LineText.ReplaceAt(line, indOpen, indClose - indOpen + 1, lambdaToken);

						//save new lambda exp
						TextPreprocessor.Preprocess(ref dataBetweenInOriginalLine);
						int unused;
						dataBetweenInOriginalLine = CommentConverter.ConvertTextWithinTopOfCommentsOnLinesAndToRight(dataBetweenInOriginalLine, out unused, true, false, "", true);
						List<string> overallSplitTextLines = new List<string>(LineText.SplitLines(dataBetweenInOriginalLine));

						List<string> codeForSub = new List<string>();

						string spacesLeftBraceText = LineText.GetIndentation(line);

						// The stored body is rebuilt as brace lines at the header's indentation,
						// with each inner line indented one unit further.
						codeForSub.Add(spacesLeftBraceText + "{");

						foreach (string overallSplitTextLine in overallSplitTextLines)
						{
							codeForSub.Add(spacesLeftBraceText + Indentation.Unit + overallSplitTextLine);
						}

						codeForSub.Add(spacesLeftBraceText + "}");

						AllLambdas.Add(lambdaToken, codeForSub);
					}
				}
				else if (isEnd)
				{//multiple lines

					List<string> codeForSub = new List<string>();

					bool endOfStatementFound = false;
					bool inMethodBlock = false;
					string fullLambdaText = "";
					bool firstBraceFound = false;

					// Lines before the first '{' are copied as they are; brace matching starts
					// only once the opening brace is seen.
					for (int i2 = i + 1; i2 < lines.Count; i2++)
					{
						string origLine = lines[i2].TrimEnd();
						if (!firstBraceFound && LineText.StartsWith(origLine, 0, '{', true))
						{
							firstBraceFound = true;
						}

						if (firstBraceFound)
						{
							// Blank, source-comment, '#' preprocessor and "ignore" lines go
							// straight into the body without brace matching or recursion.
							if (origLine.Length > 0 && !LineText.StartsWith(origLine, 0, App.SourceCommentMarker, true, true, true) && origLine.TrimStart()[0] != '#' && origLine != "ignore")
							{
								string appendOrigLineAfter;
								StatementExtracter.SeparateLineOfCodeFromAnyRightSideComment(ref origLine, out appendOrigLineAfter);

								if (App.CancelRequested)
								{
									return;
								}

								ConversionTask.TypeInfo.ExpandTypeArgumentShortcuts(ref origLine, taskState.ExtendsVB);
								ConversionTask.TypeInfo.ExpandTypeArgumentShortcuts(ref origLine, taskState.SuperVB);

								ReplaceInLineExpressionInLambdaIfSingleLineAndAddLines(ref origLine, lines, i2, ref madeChanges_ifSoSetTo1, taskState, lambdaNonClosedIterations);

								// This is the offset where this line begins inside fullLambdaText,
								// so the closing brace's offset within this line is
								// finalBraceCloseIndex minus it.
								int firstBraceOpenIndexOnLine = fullLambdaText.Length;

								fullLambdaText += origLine;

								int firstBraceOpenIndex = fullLambdaText.IndexOf('{');
								int finalBraceCloseIndex = PairMatcher.IndexOfEndMatch(fullLambdaText, firstBraceOpenIndex);

								if (finalBraceCloseIndex > -1)
								{
									_lambdaNumber++;
									string lambdaToken = LambdaExpressionToken + _lambdaNumber.ToString();

									// A line that starts with the multi-line pattern sets one of
									// two flags. If the line is exactly that pattern, it marks a
									// method block; otherwise it marks the end of a statement.
									// Only the second case, with no method block, makes the lambda
									// return a value.
									bool lambdaReturnsValue = !inMethodBlock && endOfStatementFound;
									LambdaSignatureConverter.ConvertLambdaStart(ref line, lambdaReturnsValue);

									// For example, if fullLambdaText was "{a;" (length 3) and this
									// line is "}); x", the close brace is at 3, giving 0. So "}"
									// goes into the body and "); x" stays after the token.
									int numCharsToIgnoreSinceAddedInLater = finalBraceCloseIndex - firstBraceOpenIndexOnLine;

									if (numCharsToIgnoreSinceAddedInLater + 1 < origLine.Length)
									{
										line = line + " " + lambdaToken + origLine.Substring(numCharsToIgnoreSinceAddedInLater + 1);
									}
									else
									{
										line = line + " " + lambdaToken;
									}

									// If the statement is still unfinished, following lines are
									// appended until one ends in ';'.
									if (!StatementCompletion.EndsWithIncompleteResult(line) && !TextMatch.EndsWith(line, ';'))
									{
										//get additional lines needed to complete statement
										for (int i3 = i2 + 1; i3 < lines.Count; i3--, i3++)
										{
											string nextOrigLine = lines[i3].TrimEnd();
											string appendNextOrigLineAfter;
											StatementExtracter.SeparateLineOfCodeFromAnyRightSideComment(ref nextOrigLine, out appendNextOrigLineAfter);

											if (App.CancelRequested)
											{
												return;
											}

											ReplaceInLineExpressionInLambdaIfSingleLineAndAddLines(ref nextOrigLine, lines, i3, ref madeChanges_ifSoSetTo1, taskState, lambdaNonClosedIterations);

											line = line + nextOrigLine.TrimStart();

											lines.RemoveAt(i3);
											if (TextMatch.EndsWith(nextOrigLine, ';'))
											{
												if (appendNextOrigLineAfter.Length > 0)
												{
													line = line + " " + App.CommentMarker + appendNextOrigLineAfter;
												}

												break;
											}
										}
									}

									int end9 = i2;
									// The consumed body lines i+1..i2 are removed from the end
									// backwards, so the earlier indexes stay valid during removal.
									for (int i9 = end9; i9 >= i + 1; i9--)
									{
										lines.RemoveAt(i9);
									}

									if (appendOrigLineAfter.Length > 0)
									{
										// Only the part up to the closing brace belongs to the
										// body; the rest was already moved onto the header line.
										codeForSub.Add(origLine.Substring(0, numCharsToIgnoreSinceAddedInLater + 1) + " " + App.CommentMarker + appendOrigLineAfter);
									}
									else
									{
										codeForSub.Add(origLine.Substring(0, numCharsToIgnoreSinceAddedInLater + 1));
									}

									AllLambdas.Add(lambdaToken, codeForSub);

									break;
								}
								else
								{
									if (appendOrigLineAfter.Length > 0)
									{
										codeForSub.Add(origLine + " " + App.CommentMarker + appendOrigLineAfter);
									}
									else
									{
										codeForSub.Add(origLine);
									}

									if (!inMethodBlock && !endOfStatementFound && LineText.StartsWith(origLine, 0, LambdaPatterns.Method_segment_MultipleLines_begin, true, false, true))
									{
										// Trailing semicolons are ignored when comparing, so the
										// pattern with or without ';' counts as an exact match.
										if (origLine.Trim().TrimEnd(';') == LambdaPatterns.Method_segment_MultipleLines_begin)
										{
											inMethodBlock = true;
										}
										else
										{
											endOfStatementFound = true;
										}
									}
								}
							}
							else
							{
								codeForSub.Add(origLine);
							}
						}
						else
						{
							codeForSub.Add(origLine);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when at least one token was expanded and everything was appended to
		/// conversionResult. It returns false when no token is present, when a token is unreadable
		/// or unknown, or when cancelled.
		/// </summary>
		public static bool FinishCode(ref string result, StringBuilder conversionResult, MethodTranslator.TaskState taskState)
		{
			Stack<List<string>> stackOfLambdaLists = null;

			//go backwards in result
			int indLambdaExpInResult;

			// Tokens are handled from right to left, so each cut of result leaves the earlier
			// tokens' positions unchanged.
			while ((indLambdaExpInResult = TextMatch.LastIndexOf(result, LambdaExpressionToken, result.Length - 1)) > -1)
			{
				if (App.CancelRequested)
				{
					return false;
				}

				string lambdaToken = StringHelper.GetSubString_FromIndexToFirstNonWordChar(result, indLambdaExpInResult);
				//get the token
				if (lambdaToken.Length == 0)
				{
					return false;
				}

				//see if the index was added to AllLambdas for this lambdaToken
				if (!AllLambdas.ContainsKey(lambdaToken))
				{
					return false;
				}

				string rightSide;
				int indRight = indLambdaExpInResult + lambdaToken.Length;
				if (indRight < result.Length)
				{
					rightSide = result.Substring(indRight);
				}
				else
				{
					rightSide = "";
				}

				// Text after the token is kept in rightSide and later attached to the end of the
				// translated body.
				result = result.Substring(0, indLambdaExpInResult).TrimEnd();

				bool pausedTranslatingMethodBodies = false;
				// A header ending in ')' whose matching '(' follows "Function" opens a function
				// lambda block; any other ')' opens a sub lambda block.
				if (TextMatch.EndsWith(result, ')'))
				{
					int indOpen = PairMatcher.IndexOfStartMatch(result, result.Length - 1);
					if (indOpen > -1)
					{
						if (LineText.EndsWithAt(result, indOpen - 1, "Function", true, true, true))
						{
							taskState.BlockStack.Push(new Block(KeywordType.FunctionLambdaBlock, Section.HeaderState, LineText.GetIndentation(result), taskState));
						}
						else
						{
							taskState.BlockStack.Push(new Block(KeywordType.SubLambdaBlock, Section.HeaderState, LineText.GetIndentation(result), taskState));
						}
					}
				}

				// The pause flag is set only if it was not already set, and only that case clears
				// it afterwards, so an outer pause is left in place.
				if (taskState.PausedTranslatingMethodBodies)
				{
					pausedTranslatingMethodBodies = false;
				}
				else
				{
					taskState.PausedTranslatingMethodBodies = true;
					pausedTranslatingMethodBodies = true;
				}

				List<string> lambdaLines = AllLambdas[lambdaToken];
				//iterate through brace to get results
				TranslateLambdaInMethod(lambdaLines, taskState);

				if (rightSide.Length > 0)
				{
					//add back any text that followed based on how many chars were added to the first added line
					lambdaLines[lambdaLines.Count - 1] += rightSide;
				}

				if (pausedTranslatingMethodBodies)
				{
					taskState.PausedTranslatingMethodBodies = false;
				}

				if (stackOfLambdaLists == null)
				{
					stackOfLambdaLists = new Stack<List<string>>();
				}
				// Tokens were found right to left, so popping the stack later emits bodies from
				// left to right.
				stackOfLambdaLists.Push(lambdaLines);
				AllLambdas.Remove(lambdaToken);
			}

			//put the lambda lines in
			if (stackOfLambdaLists != null)
			{
				// The header line goes first, then each body in source order.
				if (result.Length > 0)
				{
					conversionResult.Append("\r\n" + result);
				}

				while (stackOfLambdaLists.Count > 0)
				{
					List<string> lambdaLines = stackOfLambdaLists.Pop();
					for (int x = 0; x < lambdaLines.Count; x++)
					{
						string s = lambdaLines[x];
						//replace any lambda expression detokenizations needed
						taskState.LambdaAssignment.AmendLine(ref s);

						lambdaLines[x] = s;

						conversionResult.Append("\r\n" + lambdaLines[x]);
					}
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Joins the lines with "\r\n", translates them as one block and refills the same list.
		/// Because the list instance is changed in place, the object held by FinishCode sees the
		/// translated lines.
		/// </summary>
		private static void TranslateLambdaInMethod(List<string> lines, MethodTranslator.TaskState taskState)
		{
			//get all lines into one string, so we can do our replacing

			string allLines = "";
			for (int i = 0; i < lines.Count; i++)
			{
				string line = lines[i];
				if (i > 0)
				{
					allLines += "\r\n";
				}

				allLines += line;
			}

			// Line translation state is reset first, so the fragment is not translated with state
			// left over from the surrounding method.
			LineTranslation.Initialize();
			allLines = MethodTranslator.TranslateLinesAsIs(allLines, true, true, taskState, taskState.PausedTranslatingMethodBodies, "").TrimEnd().TrimStart('\n', '\r');

			lines.Clear();
			lines.AddRange(LineText.SplitLines(allLines));
		}

		/// <summary>
		/// Maps each token to its untranslated body lines. Entries are added during line
		/// conversion, removed as FinishCode expands them, and cleared by
		/// InitializeJavaLambdaManager.
		/// </summary>
		private static readonly Dictionary<string, List<string>> AllLambdas = new Dictionary<string, List<string>>();
	}
}
