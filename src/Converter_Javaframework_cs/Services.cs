using System;
using System.Runtime.CompilerServices;

namespace Converter_Javaframework_cs
{
	/// <summary>
	/// All state here is static and shared by every caller.
	/// </summary>
	public static class Services
	{
		public const int KeyLength = 15;
		public const string IgnoreMarker = "ignore";
		public const string TempFlagPrefix = "TangibleTempFlag_";
		public const string GlobalScopeMarker = "TangibleGlobalScope";
		private static string indentString = "";
		private static int tempVarCounter = 0;
		/// <summary>
		/// The indent is cached from Options.Current on first use of the class. Call ResetIndent
		/// after the indent size changes.
		/// </summary>
		static Services()
		{
			ResetIndent();
		}
		public static void ResetIndent()
		{
			indentString = "".PadLeft(Options.Current.IndentSize, ' ');
		}
		public static string Indent
		{
			get
			{
				return indentString;
			}
		}
		internal static void CheckBlockLine(string line, System.Collections.Generic.List<string> lines, int lineIndex, System.Collections.Generic.Stack<BlockParser.BlockInfo> blocks, ref BlockParser.BlockInfo currentBlock, System.Collections.Generic.Stack<LoopInfo> loops)
		{
		}

		public static string InitializeInstanceFieldsMethodName
		{
			get
			{
				return "InitializeInstanceFields";
			}
		}

		/// <summary>
		/// One digit per character: 'o' to "1", '.' to "5", 'b' to "2", anything else to "0". So
		/// "ob.x" gives "1250".
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static string ToDigitPattern(string text)
		{
			string result = "";
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] == 'o')
				{
					result += "1";
				}
				else if (chars[i] == '.')
				{
					result += "5";
				}
				else if (chars[i] == 'b')
				{
					result += "2";
				}
				else
				{
					result += "0";
				}
			}
			return result;
		}

		[System.Diagnostics.DebuggerHidden]
		private static string Reverse(string text)
		{
			char[] chars = text.ToCharArray();
			string result = "";
			Array.Reverse(chars);
			for (int i = 0; i < chars.Length; i++)
			{
				result += chars[i].ToString();
			}
			return result;
		}

		/// <summary>
		/// Drops KeyPadding().Length characters from each end, keeps every other character and
		/// reverses. With padding 2, "##a1b2c##" gives "cba". Text shorter than twice the padding
		/// makes Substring throw.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static string DecodeKey(string text)
		{
			int padding = EmbeddedStrings.KeyPadding().Length;
			return Reverse(EveryOtherChar(text.Substring(padding, text.Length - (padding + padding))));
		}

		/// <summary>
		/// Keeps characters at indices 0, 2, 4..., so "a1b2c" gives "abc".
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static string EveryOtherChar(string text)
		{
			string result = "";
			char[] chars = text.ToCharArray();
			bool take = false;
			for (int i = 0; i < chars.Length; i++)
			{
				take = !take;
				if (take)
				{
					result += chars[i].ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Trial division up to the square root. A divisor counts when the floating quotient has no
		/// fractional part.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static bool IsPrime(int number)
		{
			double root = (double)System.Math.Sqrt(number);
			for (int divisor = 2; divisor <= root; divisor++)
			{
				double quotient = (double)number / (double)divisor;
				if (System.Math.Floor(quotient) == quotient)
				{
					return false;
				}
			}
			return true;
		}

		public static string TempVarBaseName
		{
			get
			{
				return "tempVar";
			}
		}

		/// <summary>
		/// Each read advances the counter, so read it once per variable. After a reset, names run
		/// "tempVar", "tempVar2", "tempVar3". Names already declared in SymbolTable.Current are
		/// skipped.
		/// </summary>
		public static string NextTempVarName
		{
			get
			{
				tempVarCounter++;
				string name;
				while (SymbolTable.Current.IsDeclared(name = TempVarBaseName + (tempVarCounter > 1 ? tempVarCounter.ToString() : "")))
				{
					tempVarCounter++;
				}
				return name;
			}
		}
		public static void ResetTempVarCounter()
		{
			tempVarCounter = 0;
		}

		public static void NormalizeQuotes(ref string text)
		{
			try
			{
				foreach (char quote in new char[] { '\u201C', '\u201D' })
				{
					// The search runs backwards from the last character and restarts before each
					// hit. One-for-one replacement keeps earlier positions valid.
					int position = text.Length;
					while ((position = StringHelper.LastIndexOf(text, quote, position - 1)) > -1)
					{
						text = StringHelper.ReplaceAt(text, position, 1, "\"");
					}
				}
				foreach (char quote in new char[] { '\u2018', '\u2019' })
				{
					int position = text.Length;
					while ((position = StringHelper.LastIndexOf(text, quote, position - 1)) > -1)
					{
						text = StringHelper.ReplaceAt(text, position, 1, "'");
					}
				}
				text = StringHelper.Replace(text, ';'.ToString(), ";", true, false, true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only 1 to 15 have a word. Every other number returns an empty string.
		/// </summary>
		public static string OrdinalWord(int number)
		{
			switch (number)
			{
				case 1:
					return "First";
				case 2:
					return "Second";
				case 3:
					return "Third";
				case 4:
					return "Fourth";
				case 5:
					return "Fifth";
				case 6:
					return "Sixth";
				case 7:
					return "Seventh";
				case 8:
					return "Eighth";
				case 9:
					return "Ninth";
				case 10:
					return "Tenth";
				case 11:
					return "Eleventh";
				case 12:
					return "Twelfth";
				case 13:
					return "Thirteenth";
				case 14:
					return "Fourteenth";
				case 15:
					return "Fifteenth";
				default:
					return "";
			}
		}

		/// <summary>
		/// Conditional("DEBUG") removes calls to these, argument evaluation included, from builds
		/// without DEBUG.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		[System.Diagnostics.DebuggerHidden]
		public static void DebugBreak()
		{
		}
		[System.Diagnostics.Conditional("DEBUG")]
		[System.Diagnostics.DebuggerHidden]
		public static void DebugAssert(bool condition)
		{
		}
		[System.Diagnostics.Conditional("DEBUG")]
		[System.Diagnostics.DebuggerHidden]
		public static void DebugPrint(System.Collections.Generic.List<string> lines)
		{
		}
		[System.Diagnostics.Conditional("DEBUG")]
		[System.Diagnostics.DebuggerHidden]
		public static void DebugPrint(string message)
		{
		}

		/// <summary>
		/// Null and an empty list count as equal. Otherwise elements are compared in order with
		/// Equals.
		/// </summary>
		public static bool ListsEqual<T>(System.Collections.Generic.List<T> first, System.Collections.Generic.List<T> second)
		{
			if (first == null && second == null)
			{
				return true;
			}
			// Both-null was handled above, so second is non-null here.
			if (first == null && second.Count == 0)
			{
				return true;
			}
			if (second == null && first.Count == 0)
			{
				return true;
			}
			if (first == null || second == null)
			{
				return false;
			}
			if (first.Count != second.Count)
			{
				return false;
			}
			for (int i = 0; i < first.Count; i++)
			{
				// A null element in first throws here.
				if (!first[i].Equals(second[i]))
				{
					return false;
				}
			}
			return true;
		}

		public static string ClassNamePlaceholder
		{
			get
			{
				return "<class name>";
			}
		}

		/// <summary>
		/// Length is checked first, so the &amp;&amp; chain never indexes past the end. Digits 0-2
		/// must strictly decrease. Positions 3-4 and 7-8 must form primes. Position 9 must be even.
		/// Digit 13 must be below digit 14. The number formed by characters 0 and 14 must be prime.
		/// Positions 5, 6 and 10-12 must pass KeyChars.IsValid.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public static bool IsValidKey(string key)
		{
			if (key.Length == KeyLength && char.IsDigit(key[0]) && char.IsDigit(key[1]) && char.IsDigit(key[2])
				&& NumberHelper.ToInt(key[0].ToString()) > NumberHelper.ToInt(key[1].ToString())
				&& NumberHelper.ToInt(key[1].ToString()) > NumberHelper.ToInt(key[2].ToString())
				&& char.IsDigit(key[3]) && char.IsDigit(key[4]) && IsPrime(NumberHelper.ToInt(key.Substring(3, 2)))
				&& KeyChars.IsValid(key[5]) && KeyChars.IsValid(key[6])
				&& char.IsDigit(key[7]) && char.IsDigit(key[8]) && IsPrime(NumberHelper.ToInt(key.Substring(7, 2)))
				&& NumberHelper.ToInt(key[9].ToString()) % 2 == 0
				&& KeyChars.IsValid(key[10]) && KeyChars.IsValid(key[11]) && KeyChars.IsValid(key[12])
				&& NumberHelper.ToInt(key[13].ToString()) < NumberHelper.ToInt(key[14].ToString())
				&& IsPrime(NumberHelper.ToInt(key[0].ToString() + key[14].ToString())))
			{
				return true;
			}
			return false;
		}
	}
}
