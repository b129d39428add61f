/*
 * Parses a data URL into its payload text and, when a ;base64 marker is present, the bytes decoded
 * from that payload.
 */
using System;
using System.Text.RegularExpressions;

class DataUrlDecoder
{
	/// <summary>
	/// The lazy media type stops at the first comma or ;base64 marker: for "data:a/b;base64,xyz"
	/// the groups are "a/b", ";base64" and "xyz".
	/// </summary>
	private Regex mParseDataUrl = new Regex("data:(?<mediatype>[^,]*?)(?<base>;base64)?,(?<data>.*)", RegexOptions.Singleline);

	internal DataUrlDecoder(string url)
	{
		mUrl = Uri.UnescapeDataString(url);
		Match m = mParseDataUrl.Match(mUrl);
		if (!m.Success) { throw new Exception("Unable to decode data url"); }
		MediaType = m.Groups["mediatype"].Value;
		if (String.IsNullOrWhiteSpace(m.Groups["base"].Value))
			isBase64 = false;
		else
			isBase64 = true;

		Data = m.Groups["data"].Value;

		// DecodedData stays null for payloads without the marker.
		if (isBase64)
			DecodedData = Convert.FromBase64String(Data);
	}

	private string mUrl = "";
	public string Data { get; private set; } = "";
	public bool isBase64 { get; private set; }
	private string mMediaType = "";
	private string MediaType
	{
		set
		{
			mMediaType = value;
		}
	}
	public byte[] DecodedData { get; private set; }
}
