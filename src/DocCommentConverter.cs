internal static class DocCommentConverter
{
	public static void ConvertDocCommentLine(ref string line, bool isLastCommentLine, ref DocCommentTag currentTag, System.Collections.Generic.List<string> lines, ref int lineIndex, ref bool summaryStarted, ref bool keepTagOpen, ref string deprecatedMessage, string indent, ref bool paragraphOpen)
	{
		// The search returns -1 when '<p>' is absent. Only the first '<p>' on a line is rewritten.
		int paraStart = _g2525.Copyright_LorriVik_g2571(line, "<p>", 0, false, true);
		if (paraStart > -1)
		{
			// A new '<p>' first closes any paragraph left open by an earlier line, so each <para>
			// gets a matching </para> even when the Java text has no '</p>'.
			CloseParagraph(lines, ref lineIndex, ref paragraphOpen, indent);
			paragraphOpen = true;
			line = _g2525.Copyright_LorriVik_g2566(line, paraStart, "<p>".Length, "<para>");
		}
		if (paragraphOpen)
		{
			int paraEnd = _g2525.Copyright_LorriVik_g2571(line, "</p>", 0, false, true);
			if (paraEnd > -1)
			{
				paragraphOpen = false;
				line = _g2525.Copyright_LorriVik_g2566(line, paraEnd, "</p>".Length, "</para>");
			}
		}
		// '{@linkplain ' is folded into '{@link ' so that both forms go through the same rewrite.
		line = _g2525._g2567(line, "{@linkplain ", "{@link ", true, true, true);
		for (var linkStart = -1; (linkStart = _g2525.Copyright_LorriVik_g2571(line, "{@link ", linkStart + 1, true, true)) > -1;)
		{
			if (App._g69)
				return;
			// When linkEnd is -1, the link is left as written and the search moves on to the next
			// one.
			var linkEnd = _g153.Copyright_LorriVik_g161(line, linkStart);
			if (linkEnd > -1)
			{
				// Example, ignoring any change made by _g3587._g3607: '{@link Foo#bar}' first gets
				// its brace replaced, then its hash turned into '.', then its prefix replaced,
				// which gives <seealso cref="Foo.bar"/>.
				line = _g2525.Copyright_LorriVik_g2566(line, linkEnd, 1, "\"/>");
				var targetStart = linkStart + "{@link ".Length;
				string target = line.Substring(targetStart);
				_g3587._g3607(ref target, false);
				line = line.Substring(0, targetStart) + target;
				// A target that starts with '#' has that hash removed, so '{@link #size}' yields
				// cref "size".
				if (_g2525._g2587(line, targetStart) == '#')
				{
					int leadingHash = line.IndexOf('#', targetStart);
					line = line.Remove(leadingHash, 1);
				}
				{
					int hashPos = targetStart;
					// targetEnd stays valid inside the loop because each replacement swaps one
					// character for one. It also keeps hashes that come after the link untouched.
					int targetEnd = line.IndexOf("\"/>", targetStart);
					while ((hashPos = _g2525.Copyright_LorriVik_g2571(line, '#', hashPos + 1)) > -1 && hashPos < targetEnd)
					{
						line = _g2525.Copyright_LorriVik_g2566(line, hashPos, 1, ".");
					}
				}
				line = _g2525.Copyright_LorriVik_g2566(line, linkStart, targetStart - linkStart, "<seealso cref=\"");
			}
		}
		// Every '@' is examined. Unrecognised tags such as '@author' hit the continue and stay in
		// the text unchanged.
		for (var atPos = -1; (atPos = _g2525.Copyright_LorriVik_g2571(line, "@", atPos + 1, true, true)) > -1;)
		{
			if (App._g69)
				return;
			DocCommentTag tag;
			string rest = line.Substring(atPos);
			if (_g2493._g2497(rest, "@param "))
			{
				tag = DocCommentTag.DocParameter;
			}
			else if (_g2493._g2497(rest, "@return "))
			{
				tag = DocCommentTag.DocReturns;
			}
			else if (_g2493._g2497(rest, "@exception "))
			{
				tag = DocCommentTag.DocException;
			}
			else if (_g2493._g2497(rest, "@throws "))
			{
				tag = DocCommentTag.DocThrows;
			}
			else if (_g2493._g2497(rest, "@see "))
			{
				tag = DocCommentTag.DocSeeAlso;
			}
			else if (_g2493._g2497(rest, "@deprecated "))
			{
				tag = DocCommentTag.DocDeprecated;
				deprecatedMessage = line.Substring(atPos + "@deprecated ".Length).TrimEnd();
				// Quotes are escaped as backslash-quote, so the message can be placed inside a
				// double-quoted string.
				deprecatedMessage = deprecatedMessage.Replace("\"", "\\\"");
			}
			else
				continue;
			{
				// Starting a tag ends the open paragraph and the previous tag. If a '</para>' line
				// was inserted, the previous closing tag goes on its own line. Otherwise it is
				// appended to lines[lineIndex - 1], with no space before a self-closing '/>'.
				bool closedParagraph = CloseParagraph(lines, ref lineIndex, ref paragraphOpen, indent);
				if (currentTag != DocCommentTag.DocNone)
				{
					string closingTag = GetClosingTag(currentTag);
					if (closedParagraph)
					{
						if (App._g25)
						{
							lines.Insert(lineIndex, indent + "//'' " + closingTag);
						}
						else
						{
							lines.Insert(lineIndex, indent + "/// " + closingTag);
						}
						lineIndex++;
					}
					else if (closingTag == "/>")
					{
						lines[lineIndex - 1] = lines[lineIndex - 1].TrimEnd() + closingTag;
					}
					else
					{
						lines[lineIndex - 1] = lines[lineIndex - 1].TrimEnd() + " " + closingTag;
					}
				}
				currentTag = tag;
				switch (currentTag)
				{
					case DocCommentTag.DocParameter:
					{
						var nameStart = atPos + "@param ".Length;
						string paramName = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(line.Substring(nameStart), 0);
						if (paramName.Length > 0)
						{
							var nameEnd = _g2525.Copyright_LorriVik_g2571(line, paramName, nameStart, true, true) + paramName.Length;
							// Example: '@param count the total' becomes <param name="count"> the
							// total. When no name is extracted, the '@param' text is left as it
							// is.
							line = _g2525.Copyright_LorriVik_g2566(line, atPos, nameEnd - atPos, "<param name=\"" + paramName + "\">");
						}
						break;
					}
					case DocCommentTag.DocException:
					case DocCommentTag.DocThrows:
					{
						int typeStart;
						if (currentTag == DocCommentTag.DocException)
						{
							typeStart = atPos + "@exception ".Length;
						}
						else
						{
							typeStart = atPos + "@throws ".Length;
						}
						string exceptionType = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(line.Substring(typeStart), 0);
						if (exceptionType.Length > 0)
						{
							var typeEnd = _g2525.Copyright_LorriVik_g2571(line, exceptionType, typeStart, true, true) + exceptionType.Length;
							line = _g2525.Copyright_LorriVik_g2566(line, atPos, typeEnd - atPos, "<exception cref=\"" + exceptionType + "\">");
						}
						break;
					}
					case DocCommentTag.DocReturns:
						// Only the word itself is replaced, so the text after it ends up inside
						// <returns>.
						line = _g2525._g2567(line, "@return", "<returns>", false, false, true);
						break;
					case DocCommentTag.DocSeeAlso:
					{
						var seePos = _g2493._g2502(line, "@see");
						if (seePos > -1)
						{
							string seeTarget = line.Substring(seePos + "@see".Length).TrimStart();
							seeTarget = seeTarget.Replace('#', '.');
							// Everything after '@see' becomes the cref, and the element is left
							// unterminated. GetClosingTag supplies the '/>' when the tag is later
							// closed.
							line = line.Substring(0, seePos) + "<seealso cref=\"" + seeTarget + "\"";
						}
						break;
					}
				}
			}
		}
		// The first text line of a comment with no tag open starts the summary. '<summary>' is
		// inserted as a separate line before it, and lineIndex is advanced so it still points at
		// the current line.
		if ((!summaryStarted) && currentTag == DocCommentTag.DocNone)
		{
			string prefix;
			if (App._g25)
				prefix = "//''";
			else
				prefix = "///";
			var prefixPos = _g2493._g2502(line, prefix);
			char nextChar = _g2525._g2587(line, prefixPos + prefix.Length);
			// A zero character is treated as nothing following the prefix, so an empty comment
			// line does not start a summary.
			if (nextChar != 0)
			{
				currentTag = DocCommentTag.DocSummary;
				line.IndexOf(nextChar, prefixPos + prefix.Length);
				lines.Insert(lineIndex, indent + prefix + " <summary>");
				lineIndex++;
				summaryStarted = true;
			}
		}
		else if ((!keepTagOpen) && currentTag != DocCommentTag.DocNone)
		{
			string closingTag = GetClosingTag(currentTag);
			if (currentTag == DocCommentTag.DocSummary)
			{
				if (App._g25)
				{
					lines.Insert(lineIndex + 1, indent + "//'' " + closingTag);
				}
				else
				{
					lines.Insert(lineIndex + 1, indent + "/// " + closingTag);
				}
				int afterLineIndex = lineIndex + 1;
				CloseParagraph(lines, ref afterLineIndex, ref paragraphOpen, indent);
			}
			else if (closingTag == "/>")
			{
				lines[lineIndex - 1] += closingTag;
			}
			else
			{
				lines[lineIndex - 1] += " " + closingTag;
			}
			currentTag = DocCommentTag.DocNone;
		}
		// The final line closes any tag still open on the line itself, and clears keepTagOpen for
		// the next comment.
		if (isLastCommentLine)
		{
			keepTagOpen = false;
			if (currentTag != DocCommentTag.DocNone)
			{
				string closingTag = GetClosingTag(currentTag);
				if (closingTag == "/>")
				{
					line = line.TrimEnd() + closingTag;
				}
				else
				{
					line = line.TrimEnd() + " " + closingTag;
				}
				currentTag = DocCommentTag.DocNone;
			}
		}
	}

	/// <summary>
	/// Returns true only when it inserted '&lt;/para&gt;' at lineIndex. That result tells the
	/// caller the previous tag's closing must go on its own line.
	/// </summary>
	private static bool CloseParagraph(System.Collections.Generic.List<string> lines, ref int lineIndex, ref bool paragraphOpen, string indent)
	{
		if (paragraphOpen)
		{
			if (App._g25)
			{
				lines.Insert(lineIndex, indent + "//'' </para>");
			}
			else
			{
				lines.Insert(lineIndex, indent + "/// </para>");
			}
			lineIndex++;
			paragraphOpen = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A "/&gt;" result marks a self-closing element. DocNone and DocDeprecated yield an empty
	/// string.
	/// </summary>
	private static string GetClosingTag(DocCommentTag tag)
	{
		switch (tag)
		{
			case DocCommentTag.DocSummary:
				return "</summary>";
			case DocCommentTag.DocParameter:
				return "</param>";
			case DocCommentTag.DocReturns:
				return "</returns>";
			case DocCommentTag.DocException:
			case DocCommentTag.DocThrows:
				return "</exception>";
			case DocCommentTag.DocSeeAlso:
				return "/>";
			default:
				return "";
		}
	}
}
