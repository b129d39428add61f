/*
 * Turns a hex string into bytes, one byte per two characters; null gives an empty array, and any
 * non-hex pair empties the whole result.
 */
using System.Globalization;
using System.IO;

static class HexStringConverter
{
	internal static byte[] HexToBytes(string val)
	{
		if (val == null)
		{
			return new byte[0];
		}
		using (MemoryStream result = new MemoryStream())
		{
			for (int x = 0; x < val.Length; x += 2)
			{
				try
				{
					// With an odd length, Substring throws and the catch drops the last char, so
					// "ABC" gives {0xAB}.
					string byteString = (val.Substring(x, 2));
					if (byteString.Length == 2)
					{
						byte theByte;
						if (byte.TryParse(byteString, NumberStyles.HexNumber, null, out theByte))
						{
							result.Write(new byte[] { theByte }, 0, 1);
						}
						else
						{
							return new byte[0];
						}
					}
				}
				catch
				{
					// Do nothing
				}
			}
			return result.ToArray();
		}
	}
}
