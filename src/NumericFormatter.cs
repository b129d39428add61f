/*
 * Formats one number with a printf-style specifier. The conversion letters decide which integer or
 * floating type the value is converted to, and the cleaned specifier and that value are passed to
 * PrintfFormat.SprintF. Every failure, including an unknown conversion, comes out as
 * ArgumentException.
 */
using System;
using MivaDex.PrintfFormatter;

internal class NumericFormatter
{
	/// <summary>
	/// Number Format
	/// </summary>
	/// <typeparam name="T">string or number</typeparam>
	/// <param name="numberFormatSpecifier">[0][0][-|+| ][0|#][.[0-9]][d|x|lx|u|lu] - []-> omissible</param>
	/// <param name="arg"></param>
	/// <returns></returns>
	public static String FormatPrintf<T>(string numberFormatSpecifier, T arg)
	{
		string res = String.Empty;
		try
		{
			string type = numberFormatSpecifier;

			// Removing digits, flags, '.' and '%' leaves only the conversion letters: "%08.2lf"
			// leaves "lf", and "%#x" leaves "x".
			foreach (string st in new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", ".", "#", " ", "+", "-", "%" })
			{
				type = type.Replace(st, "");
			}

			string[] symbolStrs = new string[] { "#", "l" };
			bool hasAlternateForm = false;
			// '#' and 'l' are removed from the specifier that is passed on, so "%#lx" becomes
			// "%x". The '#' is remembered so the hex cases can prefix "0x" or "0X".
			foreach (string symbolStr in symbolStrs)
			{
				if (symbolStr.Equals("#") && numberFormatSpecifier.Contains(symbolStr))
				{
					hasAlternateForm = true;
				}
				numberFormatSpecifier = numberFormatSpecifier.Replace(symbolStr, "");
			}

			// Every argument goes through double first, so a numeric string such as "12.5" is
			// accepted, and integer conversions round: 2.5 becomes 2 under "d".
			double arg_d = System.Convert.ToDouble(arg);

			if (type.Equals("d"))
			{
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToInt32(arg_d));
			}
			else if (type.Equals("x"))
			{
				if (hasAlternateForm)
				{
					numberFormatSpecifier = "0x" + numberFormatSpecifier;
				}
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToInt32(arg_d));
			}
			else if (type.Equals("X"))
			{
				if (hasAlternateForm)
				{
					numberFormatSpecifier = "0X" + numberFormatSpecifier;
				}
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToInt32(arg_d));
			}
			else if (type.Equals("u"))
			{
				// A negative value makes ToUInt32 throw OverflowException, which the catch below
				// turns into ArgumentException.
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToUInt32(arg_d));
			}
			else if (type.Equals("f"))
			{
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToSingle(arg_d));
			}
			else if (type.Equals("ld"))
			{
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToInt64(arg_d));
			}
			else if (type.Equals("lx"))
			{
				if (hasAlternateForm)
				{
					numberFormatSpecifier = "0x" + numberFormatSpecifier;
				}
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToInt64(arg_d));
			}
			else if (type.Equals("lX"))
			{
				if (hasAlternateForm)
				{
					numberFormatSpecifier = "0X" + numberFormatSpecifier;
				}
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToInt64(arg_d));
			}
			else if (type.Equals("lu"))
			{
				res = PrintfFormat.SprintF(numberFormatSpecifier, System.Convert.ToUInt64(arg_d));
			}
			else if (type.Equals("lf"))
			{
				res = PrintfFormat.SprintF(numberFormatSpecifier, arg_d);
			}
			else
			{
				// Any other set of letters, such as "s" or an empty one, is rejected through the
				// catch.
				throw new Exception();
			}
			return res;
		}
		catch (Exception)
		{
			throw new ArgumentException("Number format specifier is out of specification.");
		}
	}
}
