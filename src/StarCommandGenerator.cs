using MivaDex.StarDocumentMarkup;
using MivaDex.StarDocumentMarkup.Generators.Font;

internal class StarCommandGenerator : ICommandBuilder
{ 
	IFontMetrics mFontAMetrics;
	IFontMetrics mFontBMetrics;
	ConversionOptions mOptions = new ConversionOptions();

	/// <summary>
	/// Upper bound a caller may feed in one step; 255 is the largest one-byte count.
	/// </summary>
	public virtual uint maxFeedLength { get; } = 255;

	public StarCommandGenerator()
	{
		mFontAMetrics = new FontMetrics(12, 24);
		mFontBMetrics = new FontMetrics(9, 24);
	}

	public byte[] GetMarginCommand(int isEnabled)
	{
		// Any positive value enables it; zero or negative disables.
		byte c = (byte)((isEnabled > 0) ? 0x01 : 0);
		return new byte[] { 0x1b, (byte)'E', c };
	}

	/// <summary>
	/// Encodings without a selection sequence give an empty array, so the printer's current table
	/// stays in use.
	/// </summary>
	public byte[] GetCharacterEncodingCommand(CharacterEncoding codeTable)
	{
		switch (codeTable)
		{
			case CharacterEncoding.utf8:
				return new byte[0];
			case CharacterEncoding.cp1252:
				return new byte[] { 0x1b, (byte)'t', 0x10 };
			case CharacterEncoding.cp1251:
				return new byte[0];
			case CharacterEncoding.cp1250:
				return new byte[0];
			case CharacterEncoding.cp869:
				return new byte[0];
			case CharacterEncoding.katakana:
				return new byte[] { 0x1b, (byte)'t', 0x01 };
			default:
				return new byte[0];
		}
	}

	public byte[] GetCutCommand(bool isFeed, bool isCut)
	{
		byte[] cutOutput = { 0x1d, (byte)'V', 0x00 };
		// Feed variants add a fourth byte; the plain variants replace the third byte with ASCII
		// '0' or '1'.
		if (isFeed && isCut) cutOutput = new byte[] { 0x1d, (byte)'V', (byte)'A', 0x00 };
		else if (isFeed) cutOutput = new byte[] { 0x1d, (byte)'V', (byte)'B', 0x00 };
		else if (isCut) cutOutput[2] = (byte)'0';
		else cutOutput[2] = (byte)'1';
		return cutOutput;
	}

	public IFontMetrics GetFontMetrics(string fontName)
	{
		switch (fontName.ToLower())
		{
			case "a":
				return mFontAMetrics;
			case "b":
				return mFontBMetrics;
			default:
				// Unknown font names fall back to font A, so a caller never gets null.
				return mFontAMetrics;
		}
	}

	public byte[] GetInitializeCommand()
	{
		// Reset comes first so the settings that follow apply on top of a cleared state.
		byte[] initializeCommand = { 0x1b, (byte)'@', 0x1b, (byte)'R', 0x00,
            0x1b, (byte)'\x1e', (byte)'F', 0x00, 0x1b, (byte)'\x20', 0x00, 0x1d, (byte)'L', 0x00,
            0x00, 0x1b, (byte)'2' };
		return initializeCommand;
	}

	public byte[] GetDefaultSettingsCommand()
	{
		return new byte[] { 0x0a };
	}

	public byte[] GetMagnificationCommand(BaseMagnificationParameter parameter)
	{
		return new byte[0];
	}

	public bool IsFontSupported(string command)
	{
		return false;
	}
}
