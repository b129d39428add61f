/*
 * Fills the first printf-style specifier in a format string with one argument and keeps the text
 * around it. The regex yields the flags, width, optional precision and conversion. The argument
 * becomes digits without a sign plus a separate negative flag. Precision, sign and width padding
 * are then applied in that order, and the result is spliced back into the format text.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MivaDex.PrintfFormatter
{
	/// <summary>
	/// C's printf for one argument: the flags '-', '+', ' ' and '0', a width, a precision and the
	/// conversions d, u, x, X and f. Text around the specifier is kept.
	/// </summary>
	internal static class PrintfFormat
	{
		private static readonly Regex mSpecifier = new Regex(@"%([-+ 0]*)(\d*)(?:\.(\d*))?([duxXf])");

		public static string SprintF(string format, object arg)
		{
			Match m = mSpecifier.Match(format);
			if (!m.Success)
			{
				throw new FormatException("No conversion specifier in \"" + format + "\".");
			}
			string flags = m.Groups[1].Value;
			// A width of 0 means no padding, since padding to 0 leaves the text unchanged.
			int width = m.Groups[2].Length > 0 ? int.Parse(m.Groups[2].Value) : 0;
			int? precision = null;
			if (m.Groups[3].Success)
			{
				precision = m.Groups[3].Length > 0 ? int.Parse(m.Groups[3].Value) : 0;
			}
			char conversion = m.Groups[4].Value[0];

			bool negative = false;
			string digits;
			if (conversion == 'f')
			{
				double value = Convert.ToDouble(arg);
				negative = value < 0;
				// For f, precision defaults to 6 digits after the point; e.g. -2.5 with %.2f gives
				// digits "2.50" and negative true, and the sign is added later.
				digits = Math.Abs(value).ToString("F" + (precision ?? 6), CultureInfo.InvariantCulture);
			}
			else if (conversion == 'x' || conversion == 'X')
			{
				// Negative values print as their two's complement, as C's unsigned conversion does.
				ulong value = arg is int ? (uint)(int)arg : arg is long ? (ulong)(long)arg : Convert.ToUInt64(arg);
				digits = value.ToString(conversion.ToString());
			}
			else
			{
				decimal value = Convert.ToDecimal(arg);
				negative = value < 0;
				digits = Math.Abs(value).ToString(CultureInfo.InvariantCulture);
			}
			bool integerPrecision = precision.HasValue && conversion != 'f';
			if (integerPrecision)
			{
				digits = digits.PadLeft(precision.Value, '0');
			}

			string sign = string.Empty;
			if (conversion == 'd' || conversion == 'f')
			{
				sign = negative ? "-" : flags.Contains("+") ? "+" : flags.Contains(" ") ? " " : string.Empty;
			}
			string body = sign + digits;
			if (flags.Contains("-"))
			{
				body = body.PadRight(width);
			}
			else if (flags.Contains("0") && !integerPrecision)
			{
				// Zeros go between the sign and the digits: %05d with -42 gives "-" plus "42"
				// padded to 4, so "-0042". A precision on an integer conversion turns zero padding
				// off.
				body = sign + digits.PadLeft(Math.Max(0, width - sign.Length), '0');
			}
			else
			{
				body = body.PadLeft(width);
			}
			return format.Substring(0, m.Index) + body + format.Substring(m.Index + m.Length);
		}
	}
}
