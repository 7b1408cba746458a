/*
 * Rewrites expression text so that a value fits the declared type described by the parsed type
 * name, producing Visual Basic forms such as ChrW, If/IIf and (Of ...). The constructor classifies
 * the type once into list, dictionary, comparer or numeric flags. TryConvertValue then tries the
 * rewrites in a fixed order and stops at the first that succeeds, recursing through conditional
 * branches. ConvertOperands finds the operand on the far side of an operator next to a typed span
 * of a line, converts it the same way, and keeps the span indices aligned with the edited line.
 */
using System;
using System.Collections.Generic;

internal class TypedValueConverter : ParsedType
{
	private readonly bool IsList;
	private readonly bool IsDictionary;
	private readonly bool IsComparer;
	private readonly bool IsNumeric;
	/// <summary>
	/// Flags are set only for types without an array suffix, and at most one is true. The
	/// collection flags also need TypeKind 0 and generic arguments, while any other kind only
	/// decides IsNumeric.
	/// </summary>
	public TypedValueConverter(string typeName, string declaredType, string arrayPart) : base(typeName, declaredType, arrayPart)
	{
		if (ArraySuffix.Length == 0)
		{
			if (TypeKind == 0)
			{
				if (GenericArguments.Length > 0)
				{
					if (TypeName == "System.Collections.Generic.IList" || TypeName == "System.Collections.Generic.List")
					{
						IsList = true;
					}
					else if (TypeName == "System.Collections.Generic.IDictionary" || TypeName == "System.Collections.Generic.Dictionary" || TypeName == "System.Collections.Generic.SortedDictionary" || TypeName == "System.Collections.Concurrent.ConcurrentDictionary")
					{
						IsDictionary = true;
					}
					else if (TypeName == "System.Collections.Generic.IComparer")
					{
						IsComparer = true;
					}
				}
			}
			else
			{
				IsNumeric = TypeKinds.IsNumericType(TypeKind);
			}
		}
	}
	/// <summary>
	/// Rewrites the expression in place and returns true on the first conversion that applies.
	/// Conditionals go first so each branch is converted on its own. The generic step can already
	/// normalize spacing before it returns false.
	/// </summary>
	public bool TryConvertValue(ref string expression)
	{
		if (TryConvertConditional(ref expression))
		{
			return true;
		}

		if (IsNumeric)
		{
			if (NumericLiterals.TryConvertLiteral(ref expression))
			{
				return true;
			}
		}
		else if (TypeKind == BuiltInType.Char && TypeKinds.IsIntegerLiteral(expression))
		{
			// An integer literal assigned to a Char is wrapped, so 65 becomes ChrW(65).
			expression = "ChrW(" + expression + ")";
			return true;
		}

		// Nullable types skip the per-kind conversion.
		if (!IsNullable && ExpressionConversions.TryConvertForType(ref expression, TypeKind))
		{
			return true;
		}

		if (GenericArguments.Length > 0)
		{
			// Joins "Name (Of )" into "Name(Of )". An empty "(Of )" outside round brackets is then
			// filled with the type's generic argument text.
			expression = StringUtilities.Replace(expression, TypeName + " (Of )", TypeName + "(Of )", true, true);
			int emptyOfIndex = StringUtilities.IndexOf(expression, "(Of )", 0, false, true);
			if (emptyOfIndex > -1 && !Brackets.IsInsideBrackets(expression, emptyOfIndex, BracketKind.Round))
			{
				expression = StringUtilities.Replace(expression, "(Of )", GenericArguments, true, true);
				TypeReplacements.ReplaceTypes(ref expression, false);
				return true;
			}
		}

		if (IsList)
		{
			if (CollectionConversions.TryConvertListInitializer(ref expression, TypeName, GenericArguments))
			{
				return true;
			}
		}
		else if (IsDictionary)
		{
			if (CollectionConversions.TryConvertDictionaryInitializer(ref expression, TypeName, GenericArguments))
			{
				return true;
			}
		}
		else if (IsComparer)
		{
			if (ExpressionConversions.TryConvertComparer(ref expression, TypeName, GenericArguments))
			{
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Each branch goes back through TryConvertValue, so nested conditionals and typed literals
	/// inside branches are converted too. Branches that are null or Nothing are left alone.
	/// </summary>
	private bool TryConvertConditional(ref string expression)
	{
		int truePartIndex;
		string truePart;
		int falsePartIndex;
		string falsePart;
		if (ExpressionParser.TrySplitTernary(expression, out truePartIndex, out truePart, out falsePartIndex, out falsePart))
		{
			// The false part is converted first because it lies after the true part, so replacing
			// it leaves truePartIndex valid.
			bool falseConverted = false;
			if (!ExpressionParser.IsNullOrNothing(falsePart))
			{
				int length = falsePart.Length;
				if (TryConvertValue(ref falsePart))
				{
					falseConverted = true;
					expression = StringUtilities.ReplaceAt(expression, falsePartIndex, length, falsePart);
				}
			}

			bool trueConverted = false;
			if (!ExpressionParser.IsNullOrNothing(truePart))
			{
				int length = truePart.Length;
				if (TryConvertValue(ref truePart))
				{
					trueConverted = true;
					expression = StringUtilities.ReplaceAt(expression, truePartIndex, length, truePart);
				}
			}

			if (trueConverted || falseConverted)
			{
				return true;
			}
		}
		else if (TextSearch.StartsWithWord(expression, "If(") || TextSearch.StartsWithWord(expression, "IIf("))
		{
			int openIndex = expression.IndexOf('(');
			int closeIndex = Brackets.FindClosingBracket(expression, openIndex);
			// Only handled when the If/IIf call spans the whole expression.
			if (closeIndex > -1 && closeIndex == expression.Length - 1)
			{
				string arguments = Brackets.ContentsBetween(expression, openIndex, (int)closeIndex);
				if (arguments.Length > 0)
				{
					string[] parts = StringUtilities.Split(arguments, ',', false);
					// Two arguments are the If(value, fallback) form, and three add a leading
					// condition that is kept unconverted. The rebuilt argument list is joined with
					// ", ", so the original spacing between arguments is not kept.
					if (parts.Length == 2)
					{
						truePart = parts[0].Trim();
						falsePart = parts[1].Trim();
						bool firstConverted = false;
						if (!ExpressionParser.IsNullOrNothing(truePart) && TryConvertValue(ref truePart))
						{
							firstConverted = true;
						}

						bool secondConverted = false;
						if (!ExpressionParser.IsNullOrNothing(falsePart) && TryConvertValue(ref falsePart))
						{
							secondConverted = true;
						}

						if (firstConverted || secondConverted)
						{
							expression = StringUtilities.ReplaceAt(expression, openIndex + 1, (int)(closeIndex - openIndex - 1), truePart + ", " + falsePart);
							return true;
						}
					}
					else if (parts.Length == 3)
					{
						string condition = parts[0].Trim();
						truePart = parts[1].Trim();
						falsePart = parts[2].Trim();
						bool trueConverted = false;
						if (!ExpressionParser.IsNullOrNothing(truePart) && TryConvertValue(ref truePart))
						{
							trueConverted = true;
						}

						bool falseConverted = false;
						if (!ExpressionParser.IsNullOrNothing(falsePart) && TryConvertValue(ref falsePart))
						{
							falseConverted = true;
						}

						if (trueConverted || falseConverted)
						{
							expression = StringUtilities.ReplaceAt(expression, openIndex + 1, (int)(closeIndex - openIndex - 1), condition + ", " + truePart + ", " + falsePart);
							return true;
						}
					}
				}
			}
		}

		return false;
	}
	/// <summary>
	/// startIndex and endIndex bound a typed span in line. An operand on either side of an adjacent
	/// operator is converted to that type.
	/// </summary>
	public void ConvertOperands(ref string line, ref int startIndex, ref int endIndex)
	{
		// A span right after ')' is skipped.
		if (startIndex > 0 && StringUtilities.LastNonSpaceCharAt(line, startIndex - 1) == ')')
		{
			return;
		}

		// An operator after the span takes priority. Edits there lie past endIndex, so the indices
		// need no update.
		if (endIndex < line.Length)
		{
			string followingOperator;
			bool isAssignment;
			followingOperator = ExpressionParser.GetFollowingOperator(line, endIndex, out isAssignment);
			if (followingOperator.Length > 0)
			{
				int operandStart = TextSearch.IndexOfWord(line, followingOperator, endIndex) + followingOperator.Length;
				string operand = ExpressionParser.GetOperandAfter(line, operandStart - 1, OperandOptions.None).Trim();
				int operandLength = operand.Length;
				if (operandLength == 0)
				{
					return;
				}

				int operandIndex = TextSearch.IndexOfWord(line, operand, operandStart);
				if (TryConvertValue(ref operand))
				{
					line = StringUtilities.ReplaceAt(line, operandIndex, operandLength, operand);
				}

				return;
			}
		}

		if (startIndex > 0)
		{
			// A span followed by '.' is a member access, so the left side is not converted.
			if (endIndex < line.Length && StringUtilities.FirstNonSpaceCharAt(line, endIndex) == '.')
			{
				return;
			}

			string precedingOperator = ExpressionParser.GetPrecedingOperator(line, startIndex);
			if (precedingOperator.Length > 0)
			{
				int operatorIndex = TextSearch.LastIndexOfWord(line, precedingOperator, startIndex - 1);
				string operand = ExpressionParser.GetOperandBefore(line, operatorIndex, OperandOptions.None).Trim();
				int operandLength = operand.Length;
				if (operandLength == 0)
				{
					return;
				}

				int operandIndex = TextSearch.LastIndexOfWord(line, operand, operatorIndex);
				if (TryConvertValue(ref operand))
				{
					line = StringUtilities.ReplaceAt(line, operandIndex, operandLength, operand);
					// Both indices shift by the growth of the operand. For example, 65 becoming
					// ChrW(65) adds 6 characters, so both indices move by 6.
					startIndex = startIndex + (operand.Length - operandLength);
					endIndex = endIndex + (operand.Length - operandLength);
				}
			}
		}
	}
}
