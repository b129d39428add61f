using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// Interpret StarMarkup Parameter
/// </summary>
class ReplacementSpecifierParser
{
	// Parameter between ${;	;}
	public static List<string> ExtractSpecifiers(string markupJob)
	{
		// Collects each "${...}" body in order. "${;" bodies are skipped, and a missing closing
		// brace ends the scan.
		List<string> replacers = new List<string>();

		while (true)
		{
			// Find start position
			int startPos = markupJob.IndexOf("${");
			if (startPos == -1)
			{
				// Not found
				break;
			}

			if (markupJob.Substring(startPos).IndexOf("${;") == 0)
			{
				// "${;" is skipped, because "${;;}" must be handled as string comparison.
				markupJob = markupJob.Substring(startPos + 3);
				continue;
			}

			// Find end position
			int escapedBracePos = 0; /// "Include "${token"'<arg>'}"}"" in <args> because "}" included in strings between "${"  and "}". So, this must be escaped.
			int endPos = 0;

			int escapedEndPos = startPos;

			// Skips past each "\}" that comes before the next "}", so an escaped brace does not
			// end the specifier.
			while (true)
			{
				escapedBracePos = markupJob.IndexOf("\\}", escapedEndPos + 2);
				// "}}"
				endPos = markupJob.IndexOf("}", escapedEndPos + 2);
				if (escapedBracePos == -1
					|| escapedBracePos >= endPos)
				{
					break;
				}
				else
				{
					escapedEndPos = escapedBracePos;
				}
			}

			if (endPos == -1)
			{
				// Not found
				break;
			}

			// Seprate them
			string item = String.Empty;
			try
			{
				item = markupJob.Substring(startPos + 2, endPos - startPos - 2);
				item = UnescapeBrace(item);
				item = UnescapeSemicolon(item);
			}
			catch
			{
				break; // Shoud not be fail to seprate..
			}

			// Error handling if Non-ASCII string is inputted.
			const string REGEX_PATTERN = "^[\x00-\x7F]+$";
			// An empty body fails this "+" pattern too, so "${}" throws as well.
			if (!Regex.IsMatch(item, REGEX_PATTERN))
			{
				throw new ArgumentException("Replacing specifier contains Non-ASCII character.");
			}

			// Add them to index list
			replacers.Add(item);

			// Scanning continues after this specifier, so the same text is never matched twice.
			markupJob = markupJob.Substring(endPos + 1);
		}

		return replacers;
	}

	/// <summary>
	/// Splits the string at the first unescaped '%'.
	/// </summary>
	/// <param name="str"> string between {$ and } </param>
	/// <returns>[Number Format Specifier]% or [String format Specifier]% etc..</returns>
	public static Tuple<string, string> SplitOnFirstPercent(string str)
	{
		string tmpStr = "EscapedPercent_DefinedByStar";
		// An escaped percent is restored only in the first part; the second part keeps the
		// placeholder text.
		str = str.Replace("\\\\%", tmpStr);
		string[] splitSymbols = str.Split(new char[]{ '%'}, 2);
		splitSymbols[0] = splitSymbols[0].Replace(tmpStr, "%");

		if(splitSymbols.Length == 1)
		{
			return new Tuple<string, string>(splitSymbols[0], "");
		}
		else
		{
			return new Tuple<string, string>(splitSymbols[0], splitSymbols[1]);
		}
	}


	/// <summary>
	/// Restore escaped end brace
	/// </summary>
	/// <param name="replacer"></param>
	/// <returns></returns>
	internal static string UnescapeBrace(string replacer)
	{
		// "\\}" -> "}"
		return replacer.Replace("\\\\}", "}");
	}

	internal static string UnescapeSemicolon(string replacer)
	{
		// "\\;" -> ";"
		return replacer.Replace("\\\\;", ";");
	}
}
