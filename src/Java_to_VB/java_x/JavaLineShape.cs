using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

// Stage 2 reads Java with one statement per line and a block's braces on lines of their own. Each line is cut there
// ("header {", "} else {", "{ a; b; }", "a; b;", "case 1: a;"), with the source's indentation one step deeper inside
// a block; a control statement's body on its header's line ("if (x) a;") goes below it between braces.
// Braces inside an expression stay in their line: an array initializer, and a lambda body that closes on the same
// line; so do a for header's semicolons, strings and comments, and a do-while's "} while (...);".
internal static class JavaLineShape
{
	private static readonly Regex ControlHeader = new Regex(@"^(?:else\s+if|if|for|while)\s*\(");
	private static readonly Regex Label = new Regex(@"^(?:case\b|default\s*:|[A-Za-z_]\w*\s*:)");
	private static readonly Regex AnonymousClassStart = new Regex(@"\bnew\s+[\w.]+\s*(?:<.*>)?\s*$");

	private class Piece
	{
		public int Level;
		public string Text;
	}

	// the braces open at the end of the previous line: an expression's (inline) or a block's, with the parenthesis depth around it
	private static readonly Stack<KeyValuePair<bool, int>> braces = new Stack<KeyValuePair<bool, int>>();
	private static int parentheses;

	public static void Normalize(List<string> lines)
	{
		braces.Clear();
		parentheses = 0;
		string statementIndentation = ""; // of the line where the statement the line goes on began
		bool continued = false;
		for (int index = 0; index < lines.Count; index++)
		{
			string line = lines[index];
			if (line == "ignore" || line.TrimStart().StartsWith("//"))
				continue;
			int commentIndex = LineText.IndexOfOutsideStrings(line, "//", 0, false, true);
			string code = commentIndex > -1 ? line.Substring(0, commentIndex) : line;
			string indentation = LineText.GetIndentation(line);
			if (!continued)
				statementIndentation = indentation;
			if (code.Trim().Length > 0)
				continued = !Regex.IsMatch(code, @"[;{}:]\s*$");
			List<Piece> pieces = Split(code);
			if (pieces.Count < 2)
				continue;
			int firstLevel = pieces[0].Level;
			int commented = pieces.FindIndex(piece => piece.Text != "{" && piece.Text != "}");
			lines.RemoveAt(index);
			for (int i = 0; i < pieces.Count; i++)
			{
				string text = Indent(i == 0 ? indentation : statementIndentation, pieces[i].Level - firstLevel) + pieces[i].Text;
				if (commentIndex > -1 && i == (commented > -1 ? commented : 0))
					text += " " + line.Substring(commentIndex);
				lines.Insert(index + i, text);
			}
			index += pieces.Count - 1;
		}
	}

	private static string Indent(string indentation, int steps)
	{
		for (; steps > 0; steps--)
			indentation += Indentation.Unit;
		for (; steps < 0 && indentation.Length > 0; steps++)
			indentation = indentation.EndsWith(Indentation.Unit) ? indentation.Substring(0, indentation.Length - Indentation.Unit.Length) : indentation.Substring(0, indentation.Length - 1);
		return indentation;
	}

	// The line's statements and block braces, each with its block level relative to the line's start.
	private static List<Piece> Split(string code)
	{
		var pieces = new List<Piece>();
		var current = new StringBuilder();
		int level = 0;
		for (int i = 0; i < code.Length; i++)
		{
			char c = code[i];
			bool inExpression = braces.Count > 0 && braces.Peek().Key;
			if (c == '"' || c == '\'')
			{
				int next = Brackets.SkipLiteral(code, i);
				current.Append(code, i, next - i);
				i = next - 1;
			}
			else if (c == '/' && i + 1 < code.Length && code[i + 1] == '*')
			{
				int end = code.IndexOf("*/", i + 2);
				int next = end == -1 ? code.Length : end + 2;
				current.Append(code, i, next - i);
				i = next - 1;
			}
			else if (c == '(' || c == ')')
			{
				parentheses = c == '(' ? parentheses + 1 : System.Math.Max(0, parentheses - 1);
				current.Append(c);
			}
			else if (c == '{')
			{
				bool inline = inExpression || IsExpressionBrace(code, i, current.ToString());
				braces.Push(new KeyValuePair<bool, int>(inline, parentheses));
				if (inline)
					current.Append(c);
				else
				{
					Add(pieces, current, level);
					pieces.Add(new Piece { Level = level++, Text = "{" });
					parentheses = 0;
				}
			}
			else if (c == '}')
			{
				bool inline = braces.Count > 0 && braces.Peek().Key;
				if (braces.Count > 0)
					parentheses = braces.Pop().Value;
				if (inline)
				{
					current.Append(c);
					continue;
				}
				Add(pieces, current, level--);
				string rest = code.Substring(i + 1).TrimStart();
				if (Regex.IsMatch(rest, @"^(?:while\b|[;),.\]])"))
					current.Append(c);
				else
					pieces.Add(new Piece { Level = level, Text = "}" });
			}
			else
			{
				current.Append(c);
				if (c == ';' && parentheses == 0 && !inExpression && !Regex.IsMatch(current.ToString(), @"^\s*do\b(?!.*\bwhile\s*\()") &&
				    !(ControlHeader.IsMatch(current.ToString().TrimStart()) && Regex.IsMatch(code.Substring(i + 1), @"^\s*else\b")))
					Add(pieces, current, level);
			}
		}
		Add(pieces, current, level);
		IndentCaseBodies(pieces);
		return pieces;
	}

	// The statements after a case label cut from its line are one step deeper than the label, up to the next label
	// (a case's block stays at the label's level).
	private static void IndentCaseBodies(List<Piece> pieces)
	{
		int labelLevel = int.MinValue;
		foreach (Piece piece in pieces)
		{
			bool isCase = Regex.IsMatch(piece.Text, @"^(?:case\b.*|default\s*):$");
			if (piece.Level < labelLevel || isCase || piece.Level == labelLevel && piece.Text == "{")
				labelLevel = isCase ? piece.Level : int.MinValue;
			else if (labelLevel != int.MinValue)
				piece.Level++;
		}
	}

	private static void Add(List<Piece> pieces, StringBuilder current, int level)
	{
		string text = current.ToString().Trim();
		current.Clear();
		if (text.Length > 0)
			AddStatement(pieces, text, level);
	}

	// A label ("case 1:", "default:", "outer:") ends its line. A control statement with its single-statement body on
	// the header's line ("if (x) y;", "else y;", "do y; while (x);") gets the body on a line of its own, between braces.
	private static void AddStatement(List<Piece> pieces, string text, int level)
	{
		int colon = Label.IsMatch(text) ? LineText.IndexOf(text, ':', 0) : -1;
		if (colon > -1 && colon + 1 < text.Length && text[colon + 1] != ':' && !text.Substring(0, colon).Contains("->") && text.Substring(colon + 1).Trim().Length > 0)
		{
			pieces.Add(new Piece { Level = level, Text = text.Substring(0, colon + 1) });
			AddStatement(pieces, text.Substring(colon + 1).Trim(), level);
			return;
		}
		var doWhile = Regex.Match(text, @"^do\b\s*(.+?;)\s*(while\s*\(.*\)\s*;)$");
		if (doWhile.Success)
		{
			pieces.Add(new Piece { Level = level, Text = "do" });
			pieces.Add(new Piece { Level = level, Text = "{" });
			AddStatement(pieces, doWhile.Groups[1].Value, level + 1);
			pieces.Add(new Piece { Level = level, Text = "} " + doWhile.Groups[2].Value });
			return;
		}
		string header = null;
		var control = ControlHeader.Match(text);
		if (text.EndsWith(";") && control.Success)
		{
			int close = Brackets.FindClosing(text, control.Length - 1);
			if (close > -1)
				header = text.Substring(0, close + 1);
		}
		else if (text.EndsWith(";") && Regex.IsMatch(text, @"^else\b(?!\s*if\b)"))
			header = "else";
		int bodyEnd = header != null ? StatementEnd(text, header.Length) : 0;
		string body = header != null ? text.Substring(header.Length, bodyEnd - header.Length).Trim() : "";
		if (body.Length == 0 || body == ";")
		{
			pieces.Add(new Piece { Level = level, Text = text });
			return;
		}
		pieces.Add(new Piece { Level = level, Text = header });
		pieces.Add(new Piece { Level = level, Text = "{" });
		AddStatement(pieces, body, level + 1);
		pieces.Add(new Piece { Level = level, Text = "}" });
		if (bodyEnd < text.Length)
			AddStatement(pieces, text.Substring(bodyEnd).Trim(), level); // the else of an if
	}

	// The end of the statement that starts at index: an if's takes its else (the else of "for (...) if (a) b; else c;"
	// belongs to the if, in the for's body).
	private static int StatementEnd(string text, int index)
	{
		string rest = text.Substring(index);
		var control = Regex.Match(rest, @"^\s*(if|for|while)\s*\(");
		int close = control.Success ? Brackets.FindClosing(text, index + control.Length - 1) : -1;
		if (close > -1)
		{
			int end = StatementEnd(text, close + 1);
			var elseWord = Regex.Match(text.Substring(end), @"^\s*else\b");
			return control.Groups[1].Value == "if" && elseWord.Success ? StatementEnd(text, end + elseWord.Length) : end;
		}
		int depth = 0;
		for (int i = index; i < text.Length; i++)
		{
			if (text[i] == '"' || text[i] == '\'')
				i = Brackets.SkipLiteral(text, i) - 1;
			else if ("([{".IndexOf(text[i]) > -1)
				depth++;
			else if (")]}".IndexOf(text[i]) > -1)
				depth--;
			else if (text[i] == ';' && depth <= 0)
				return i + 1;
		}
		return text.Length;
	}

	// An array initializer's brace; a lambda's body if it closes on this line (stage 2 converts a one-line block lambda;
	// one that goes on below is cut like a block's). An anonymous class's body is a block: stage 2 reads its members
	// from the lines below its header.
	private static bool IsExpressionBrace(string code, int index, string before)
	{
		string text = before.TrimEnd();
		if (text.Length == 0)
			return false;
		if ("=],({".IndexOf(text[text.Length - 1]) > -1)
			return true;
		if (text.EndsWith(")"))
		{
			int open = Brackets.FindOpening(text, text.Length - 1);
			if (open > 0 && AnonymousClassStart.IsMatch(text.Substring(0, open)))
				return false;
		}
		return (text.EndsWith("->") || parentheses > 0) && Brackets.FindClosing(code, index) > -1;
	}
}
