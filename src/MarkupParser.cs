/*
 * Tokenizes markup text into words, word breaks and bracketed commands, then regroups the tokens
 * for template expansion. ParseTokens calls ParseToken repeatedly; each call classifies one token
 * starting at a position and returns how many characters it consumed, and a command cut off at the
 * end of the input is left out and counted in unparsedLength. MarkupCommand splits a command
 * token's text into a name and a parameter dictionary, undoing the escapes ParseToken kept in it.
 * ToText writes tokens back as markup text, which SplitTemplateArrays and ExpandTemplates search
 * when cutting the token list into blocks flagged true for templatearray sections and for lines
 * using template variables found in the data.
 */
using Newtonsoft.Json.Linq;
using MivaDex.StarDocumentMarkup.Markup;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One token from ParseToken: data has escapes resolved for words and kept in place for commands.
/// </summary>
internal class MarkupToken
{
	public string data = string.Empty;
	public MarkupType type;

	public MarkupCommand ToCommand()
	{
		return new MarkupCommand(data);
	}

	/// <summary>
	/// Equal when both type and data match; any other kind of object falls through to the base
	/// comparison.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is MarkupToken)
		{
			MarkupToken markup = (MarkupToken)obj;
			if (markup.type == type && markup.data == data)
			{
				return true;
			}
			return false;
		}
		return base.Equals(obj);
	}

	public override int GetHashCode()
	{
		// Combines the same two fields Equals compares, so equal tokens hash alike; data must stay
		// non-null, which its initializer and ParseToken keep.
		return type.GetHashCode() * 23 + data.GetHashCode();
	}
}

/// <summary>
/// Parsed form of a command token's text such as templatearray: start; parameters stays null when
/// nothing follows the colon.
/// </summary>
internal class MarkupCommand
{
	public string command = null;
	public Dictionary<string, string> parameters = null;

	public MarkupCommand(string commandString)
	{
		// Splits on the first colon only, so later colons stay in the parameter text.
		string[] commandComponents = commandString.Split(new char[] { ':' }, 2);
		command = commandComponents[0].Trim();

		// Parse the parameters
		if (commandComponents.Length > 1 && commandComponents[1].Length > 0)
		{
			parameters = new Dictionary<string, string>();

			// Parameters are separated by ';'. A ';' meant as data arrives from ParseToken as \s
			// and is turned back into ';' by UnescapeParameters only after this split.
			string[] parameterSplit = commandComponents[1].Split(new char[] { ';' });
			foreach (string parameter in parameterSplit)
			{
				string key;
				string value = null;

				// Each parameter is a key, then optionally a value after the first space, and a
				// trailing colon on the key is dropped: width: 3 gives key width with value 3,
				// while start alone gives key start with a null value.
				string[] keyValueSplit = parameter.Trim().Split(new char[] { ' ' }, 2);
				key = keyValueSplit[0].Trim().ToLower().TrimEnd(':');
				if (keyValueSplit.Length > 1)
				{
					value = UnescapeParameters(keyValueSplit[1].Trim());
				}

				// A key repeated within one command makes Dictionary.Add throw ArgumentException.
				parameters.Add(key, value);
			}
		}
	}

	string UnescapeParameters(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return value;
		}

		string sourceString = value;
		StringBuilder result = new StringBuilder();

		if (!string.IsNullOrEmpty(sourceString))
		{
			// Strip any quotes that appear to be first-level qualifiers
			if (sourceString.Length >= 2 && sourceString.StartsWith("\"") && sourceString.EndsWith("\""))
			{
				// Only one pair of enclosing quotes is removed; quotes inside the value stay as
				// written.
				sourceString = sourceString.Substring(1, sourceString.Length - 2);
			}

			for (int i = 0; i < sourceString.Length; i++)
			{
				char currentChar = sourceString[i];

				// A backslash is dropped and the next character kept literally, except \s, which
				// becomes ';': the text a\sb yields a;b and a\]b yields a]b. A backslash as the
				// last character is dropped.
				if (currentChar == '\\')
				{
					if (i < sourceString.Length - 1)
					{
						currentChar = sourceString[++i];
						switch (currentChar)
						{
						case 's':
							result.Append(';');
							break;
						default:
							result.Append(currentChar);
							break;
						}
					}
				}
				else
				{
					result.Append(currentChar);
				}
			}
		}

		return result.ToString();
	}
}

internal class MarkupParser
{
	/// <summary>
	/// unparsedLength is the count of trailing characters left unparsed because the last token was
	/// incomplete, not the count parsed; it stays 0 when everything was tokenized.
	/// </summary>
	public static List<MarkupToken> ParseTokens(string input, out int unparsedLength)
	{
		List<MarkupToken> tokenizedMarkups = new List<MarkupToken>();
		unparsedLength = 0;

		int position = 0;
		// Each call that does not report incomplete consumes at least the character at position,
		// so the loop always advances.
		while (position < input.Length)
		{
			MarkupToken markup = new MarkupToken();
			int length = ParseToken(input, position, markup);

			// We don't know if there is more data on the other end, so we
			// can't mark the last inclompete marked as complete.
			if (markup.type == MarkupType.incomplete)
			{
				unparsedLength = input.Length - position;
				break;
			}

			// A token of type none, from text made only of control characters, is added as well.
			tokenizedMarkups.Add(markup);
			position += length;
		}

		return tokenizedMarkups;
	}

	// Can not be terminated with \
	internal static int ParseToken(string input, int startCharacterIndex, MarkupToken currentMarkup)
	{
		// The first significant character fixes the token's type: '[' starts a command, a space or
		// an escaped line break starts a word break, a raw line break gives a one-token command,
		// and anything else starts a word. A word or break ends before the character that closes
		// it, which the next call then reads, while a command also consumes its closing bracket.
		StringBuilder previousDataBuilder = new StringBuilder();
		// Tracks double quotes inside a command only; while set, ']' and ';' are kept as text.
		bool isQuoted = false;
		int currentMarkupLength = 0;

		currentMarkup.data = string.Empty;
		currentMarkup.type = MarkupType.none;

		while ((currentMarkupLength + startCharacterIndex) < input.Length)
		{
			int currentInputCharacterIndex = startCharacterIndex + currentMarkupLength;
			char current = input[currentInputCharacterIndex];
			switch (current)
			{
			case '\"':
				// A quote ends a word break, starts a word from none and is plain text inside a
				// word.
				if (currentMarkup.type == MarkupType.wordBreak)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}
				if (currentMarkup.type == MarkupType.none)
				{
					currentMarkup.type = MarkupType.word;
					previousDataBuilder.Append(current);
				}
				else if (currentMarkup.type == MarkupType.command)
				{
					isQuoted = !isQuoted;
					previousDataBuilder.Append(current);
				}
				else if (currentMarkup.type == MarkupType.word)
				{
					previousDataBuilder.Append(current);
				}
				currentMarkupLength += 1;
				break;
			case ';':
				if (currentMarkup.type == MarkupType.wordBreak)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}
				if (currentMarkup.type == MarkupType.none)
				{
					currentMarkup.type = MarkupType.word;
					previousDataBuilder.Append(current);
				}
				else if (currentMarkup.type == MarkupType.command)
				{
					if (isQuoted) // Only <\;> is valid in a quoted command section
					{
						// The quoted ';' is stored as \s so MarkupCommand's split on ';' keeps it
						// inside one parameter.
						previousDataBuilder.Append('\\');
						previousDataBuilder.Append('s');
					}
					else
					{
						previousDataBuilder.Append(current);
					}
				}
				else if (currentMarkup.type == MarkupType.word)
				{
					previousDataBuilder.Append(current);
				}

				currentMarkupLength += 1;
				break;
			case '[':
				// A '[' inside a command is kept as text; in a word or break it ends the token
				// unconsumed, so the next call starts a command there.
				if (currentMarkup.type == MarkupType.none)
				{
					currentMarkup.type = MarkupType.command;
				}
				else if (currentMarkup.type == MarkupType.command)
				{
					previousDataBuilder.Append(current);
				}
				else if (currentMarkup.type == MarkupType.word)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}
				else if (currentMarkup.type == MarkupType.wordBreak)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}

				currentMarkupLength += 1;
				break;
			case ']':
				// An unmatched ']' outside a command is plain word text.
				if (currentMarkup.type == MarkupType.none || currentMarkup.type == MarkupType.word)
				{
					currentMarkup.type = MarkupType.word;
					previousDataBuilder.Append(current);
				}
				else if (currentMarkup.type == MarkupType.command)
				{
					if (isQuoted)
					{
						previousDataBuilder.Append(current);
					}
					else
					{
						currentMarkup.data = previousDataBuilder.ToString();
						// The + 1 consumes the closing bracket, which is not part of data.
						return currentMarkupLength + 1;
					}
				}
				else if (currentMarkup.type == MarkupType.wordBreak)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}

				currentMarkupLength += 1;
				break;
			case '\\':
				string foundEscapedString = "";

				// if the '\' is the last character in the input, it's an invalid command.
				if (currentInputCharacterIndex + 1 < input.Length)
				{
					// The escaped unit is the next character, or CR and LF together when both
					// follow the backslash, making backslash, CR, LF one three-character escape.
					char nextChar = input[currentInputCharacterIndex + 1];
					foundEscapedString += nextChar.ToString();
					// If this is \r, see if \n is the next character for a possiblr \r\n escape.
					if (nextChar == '\r' && currentInputCharacterIndex + 2 < input.Length)
					{
						char followingChar = input[currentInputCharacterIndex + 2];
						if (followingChar == '\n')
						{
							foundEscapedString += followingChar.ToString();
						}
					}
				}
				else
				{
					// Returning incomplete makes ParseTokens stop and count everything from this
					// token's start as unparsed.
					currentMarkup.type = MarkupType.incomplete;
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}

				if (currentMarkup.type == MarkupType.command)
				{
					// In a command the backslash is kept so UnescapeParameters can resolve it when
					// the command is parsed; an escaped ';' is stored as \s, as a quoted one is.
					previousDataBuilder.Append('\\');
					previousDataBuilder.Append(foundEscapedString == ";" ? "s" : foundEscapedString);
					currentMarkupLength += foundEscapedString.Length + 1;
				}
				else if (currentMarkup.type == MarkupType.word)
				{
					// If we have a valid cr, lf or crlf escape sequence, exit the word.
					if (foundEscapedString[0] == '\r' || foundEscapedString[0] == '\n')
					{
						// The escaped line break is not consumed here; the next call reads it from
						// none and turns it into a word break.
						currentMarkup.data = previousDataBuilder.ToString();
						return currentMarkupLength;
					}

					previousDataBuilder.Append(foundEscapedString);
					currentMarkupLength += 1 + foundEscapedString.Length;
				}
				else if (currentMarkup.type == MarkupType.none)
				{
					if (foundEscapedString[0] == '\r' || foundEscapedString[0] == '\n')
					{
						// If we have a valid cr, lf or crlf escape sequence, convert it to a word break.
						currentMarkup.type = MarkupType.wordBreak;
						// Example: backslash, CR, LF is consumed as 3 characters and yields one
						// word break with empty data.
						currentMarkupLength += 1;
						currentMarkupLength += foundEscapedString.Length;
					}
					else
					{
						currentMarkup.type = MarkupType.word;
						previousDataBuilder.Append(foundEscapedString);
						currentMarkupLength += 1;
						currentMarkupLength += foundEscapedString.Length;
					}
				}
				else if (currentMarkup.type == MarkupType.wordBreak)
				{
					// Further escaped line breaks are absorbed into the same break; any other
					// escape ends it unconsumed.
					if (foundEscapedString[0] == '\r' || foundEscapedString[0] == '\n')
					{
						currentMarkupLength += 1;
						currentMarkupLength += foundEscapedString.Length;
					}
					else
					{
						currentMarkup.data = previousDataBuilder.ToString();
						return currentMarkupLength;
					}
				}
				else
				{
					currentMarkupLength += 1;
				}

				break;
			case ' ':
				if (currentMarkup.type == MarkupType.command)
				{
					previousDataBuilder.Append(current);
				}
				else if (currentMarkup.type == MarkupType.word)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}
				else if (currentMarkup.type == MarkupType.none)
				{
					// A word break keeps empty data; ToText writes it as a single space whatever
					// it covered.
					currentMarkup.type = MarkupType.wordBreak;
				}
				else if (currentMarkup.type == MarkupType.wordBreak)
				{
					// Already a word break, okay to collapse multiple spaces for now.
				}
				currentMarkupLength += 1;
				break;
			case '\n':
			case '\r':
				if (currentMarkup.type == MarkupType.command)
				{
					previousDataBuilder.Append(current);
				}
				else if (currentMarkup.type == MarkupType.word)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}
				else if (currentMarkup.type == MarkupType.none)
				{
					int consumeAmt = 1;
					// A raw line break becomes a command token named cr, lf or crlf, handled like
					// a bracketed command from here on; CR followed by LF consumes both
					// characters.
					currentMarkup.type = MarkupType.command;
					if (current == '\r')
					{
						if (currentInputCharacterIndex + 1 < input.Length)
						{
							if (input[currentInputCharacterIndex + 1] == '\n')
							{
								previousDataBuilder.Append("crlf");
								consumeAmt = 2;
							}
							else
							{
								previousDataBuilder.Append("cr");
							}
						}
						else
						{
							// Last characters in stream, mark as CR for best effort
							previousDataBuilder.Append("cr");
						}
					}
					else if (current == '\n')
					{
						previousDataBuilder.Append("lf");
					}
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength + consumeAmt;
				}
				else if (currentMarkup.type == MarkupType.wordBreak)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}
				currentMarkupLength += 1;
				break;
			default:
				if (currentMarkup.type == MarkupType.wordBreak)
				{
					currentMarkup.data = previousDataBuilder.ToString();
					return currentMarkupLength;
				}

				// Control characters are skipped.
				if (current >= ' ')
				{
					if (currentMarkup.type == MarkupType.none)
					{
						currentMarkup.type = MarkupType.word;
					}
					previousDataBuilder.Append(current);
				}
				// Skipped control characters still count toward the consumed length.
				currentMarkupLength += 1;
				break;
			}
		}

		// An unterminated command is reported as incomplete; words and breaks that reach the end
		// of input are returned as complete tokens.
		if (currentMarkup.type == MarkupType.command)
		{
			currentMarkup.type = MarkupType.incomplete;
		}

		currentMarkup.data = previousDataBuilder.ToString();
		
		return currentMarkupLength;
	}

	public static string ToText(List<MarkupToken> markups)
	{
		StringBuilder builder = new StringBuilder();
		foreach (MarkupToken markup in markups)
		{
			if (markup.type == MarkupType.word)
			{
				// Backslashes are doubled first so the escapes added next are not doubled too; a
				// word holding a b is written as a\ b.
				string wordReplacement = markup.data.Replace("\\", "\\\\");
				wordReplacement = wordReplacement.Replace(" ", "\\ ");
				wordReplacement = wordReplacement.Replace("[", "\\[");
				wordReplacement = wordReplacement.Replace("]", "\\]");
				builder.Append(wordReplacement);
			}
			if (markup.type == MarkupType.wordBreak)
			{
				builder.Append(" ");
			}
			// Line break commands go back out as the raw characters ParseToken made them from,
			// other commands are rewrapped in brackets, and tokens of type none or incomplete
			// produce no text.
			if (markup.type == MarkupType.command)
			{
				if (markup.data == "cr")
				{
					builder.Append('\r');
				}
				else if (markup.data == "lf")
				{
					builder.Append('\n');
				}
				else if (markup.data == "crlf")
				{
					builder.Append("\r\n");
				}
				else
				{
					builder.Append("[" + markup.data + "]");
				}
			}
		}
		return builder.ToString();
	}
	public static List<Tuple<List<MarkupToken>, bool>> SplitTemplateArrays(List<MarkupToken> markups)
	{
		// Each tuple holds a token list and a flag that is true for the section between
		// templatearray start and end markers. The markers themselves are left out; a start inside
		// a section, an end outside one, or a marker without parameters is dropped with no other
		// effect.
		List<Tuple<List<MarkupToken>, bool>> tokenizedBlocks = new List<Tuple<List<MarkupToken>, bool>>();
		List<MarkupToken> currentTokenGroup = new List<MarkupToken>();
		bool insideArrayBlock = false;
		bool sawTemplateArray = false;
		foreach (MarkupToken markup in markups)
		{
			if (markup.type != MarkupType.command)
			{
				currentTokenGroup.Add(markup);
			}
			if (markup.type == MarkupType.command)
			{
				MarkupCommand c = markup.ToCommand();
				// The first command after a templatearray marker is skipped when it is cr, lf or
				// crlf, even if words come in between, so the line break ending a marker line is
				// dropped.
				if (sawTemplateArray)
				{
					sawTemplateArray = false;

					if (c.command.ToLower() == "crlf" || c.command.ToLower() == "cr" || c.command.ToLower() == "lf")
					{
						continue;
					}
				}
				if (c.command.ToLower() == "templatearray")
				{
					sawTemplateArray = true;
					if (c.parameters != null)
					{
						if (!insideArrayBlock)
						{
							if (c.parameters.ContainsKey("start"))
							{
								insideArrayBlock = true;
								// The tokens before the start marker become an unflagged block,
								// which is empty when the marker comes first.
								tokenizedBlocks.Add(new Tuple<List<MarkupToken>, bool>(currentTokenGroup, false));
								currentTokenGroup = new List<MarkupToken>();
							}
						}
						else
						{
							if (c.parameters.ContainsKey("end"))
							{
								insideArrayBlock = false;
								tokenizedBlocks.Add(new Tuple<List<MarkupToken>, bool>(currentTokenGroup, true));
								currentTokenGroup = new List<MarkupToken>();
							}
						}
					}
				}
				else
				{
					currentTokenGroup.Add(markup);
				}
			}
		}

		// Leftover tokens keep the current flag, so a section without an end marker is still
		// flagged true; an empty leftover list is not added.
		if (currentTokenGroup.Count > 0)
		{
			tokenizedBlocks.Add(new Tuple<List<MarkupToken>, bool>(currentTokenGroup, insideArrayBlock));
		}
		return tokenizedBlocks;
	}
	static bool HasPrintableUnit(List<MarkupToken> markups, List<string> templateVariables)
	{
		// True when the markup text contains ${name} for any listed name; an empty list gives
		// false.
		bool hasPrintableUnit = false;
		string reference = ToText(markups);
		foreach (string templateVariable in templateVariables)
		{
			if (reference.Contains("${" + templateVariable + "}"))
			{
				hasPrintableUnit = true;
				break;
			}
		}
		return hasPrintableUnit;
	}
	public static List<Tuple<List<MarkupToken>, bool>> ExpandTemplates(
		List<Tuple<List<MarkupToken>, bool>> rawBlocks, JObject data)
	{
		// Flagged blocks pass through unchanged. An unflagged block stays whole unless it refers
		// to a template variable found in data; then it is cut into lines, each ending after a cr,
		// lf or crlf command and flagged true when it contains one of those variables.
		List<Tuple<List<MarkupToken>, bool>> newTokenizedBlocks = new List<Tuple<List<MarkupToken>, bool>>();
		foreach (Tuple<List<MarkupToken>, bool> block in rawBlocks)
		{
			if (block.Item2 == true)
			{
				newTokenizedBlocks.Add(new Tuple<List<MarkupToken>, bool>(block.Item1, block.Item2));
				continue;
			}
			//
			// get templates that reside in non-TemplateArray portion
			//
			List<string> singleTemplateVariables = new List<string>();
			foreach (string templateVariable in ReplacementSpecifierParser.ExtractSpecifiers(ToText(block.Item1)))
			{
				// The first item of SplitOnFirstPercent is looked up with
				// JsonPathReader.CollectValues, and the variable counts only when the second item
				// of that result is true; HasPrintableUnit later searches for the full specifier.
				Tuple<string, string> specifier = ReplacementSpecifierParser.SplitOnFirstPercent(templateVariable);
				if (JsonPathReader.CollectValues(data, specifier.Item1).Item2)
				{
					singleTemplateVariables.Add(templateVariable);
				}
			}

			if (singleTemplateVariables.Count == 0)
			{
				newTokenizedBlocks.Add(new Tuple<List<MarkupToken>, bool>(block.Item1, block.Item2));
				continue;
			}

			//
			// at least one template variable is in non-TemplateArray portion
			//

			List<MarkupToken> newTokenizedMarkups = new List<MarkupToken>();
			foreach (MarkupToken markup in block.Item1)
			{
				newTokenizedMarkups.Add(markup);

				if (markup.type == MarkupType.command)
				{
					MarkupCommand c = markup.ToCommand();
					if (c.command.ToLower() == "crlf" ||
						c.command.ToLower() == "cr" ||
						c.command.ToLower() == "lf")
					{
						// The line break command stays at the end of its own line before the line
						// is flagged and stored.
						newTokenizedBlocks.Add(new Tuple<List<MarkupToken>, bool>(newTokenizedMarkups,
							HasPrintableUnit(newTokenizedMarkups, singleTemplateVariables)));
						newTokenizedMarkups = new List<MarkupToken>();
					}
				}
			}

			// The remainder after the last line break is always added, so a block ending in a line
			// break leaves an empty unflagged block.
			newTokenizedBlocks.Add(new Tuple<List<MarkupToken>, bool>(newTokenizedMarkups,
				HasPrintableUnit(newTokenizedMarkups, singleTemplateVariables)));
		}
		return newTokenizedBlocks;
	}
}
