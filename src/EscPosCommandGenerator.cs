/*
 * Builds ESC/POS printer byte sequences, one method per ICommandBuilder operation, each returning
 * a new byte array that the caller appends to its output. Operations this printer language lacks
 * return an empty array instead of failing, so callers can append results without checks. Numeric
 * arguments are clamped into each command's accepted range before the cast to byte, and two-byte
 * quantities are written low byte first. QR and PDF417 codes share WriteSymbolCommand and
 * StoreAndPrintSymbol, which write setup, store and print commands into one MemoryStream in that
 * order.
 */
using System;
using System.IO;
using System.Text;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

using MivaDex.StarDocumentMarkup;
using MivaDex.StarDocumentMarkup.Generators.Font;

internal class EscPosCommandGenerator : ICommandBuilder
{ 
	/// <summary>
	/// Metrics for font A are built once in the constructor and returned by every GetFontMetrics
	/// call for font A or an unknown name.
	/// </summary>
	IFontMetrics mFontAMetrics;
	IFontMetrics mFontBMetrics;

	/// <summary>
	/// Upper bound for one paper feed. GetPaperFeedCommand clamps to it, so a request of 300 with
	/// the default of 255 emits 255. Derived classes may override it.
	/// </summary>
	public virtual uint maxFeedLength { get; } = 255;

	public EscPosCommandGenerator()
	{
		mFontAMetrics = new BitmapFontMetrics(12, 26, 24);
		// Font B reuses font A's metrics table through a cast, which holds because mFontAMetrics
		// was just created as a BitmapFontMetrics.
		mFontBMetrics = new BitmapFontMetrics(9, 26, 24, ((BitmapFontMetrics)mFontAMetrics).metricsTable);
	}

	public byte[] GetBoldCommand(int isEnabled)
	{
		// Any positive value enables bold; zero or a negative value disables it.
		byte c = (byte)((isEnabled > 0) ? 0x01 : 0);
		return new byte[] { 0x1b, (byte)'E', c };
	}

	public byte[] GetCharacterEncodingCommand(CharacterEncoding codeTable)
	{
		// Only cp1252 and katakana emit a code table selection; every other encoding returns an
		// empty array and leaves the printer's current table in place.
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

	public byte[] GetCutCommand(bool feedToCutter, bool fullCut)
	{
		// The feeding variants use a four-byte form with a trailing zero; the non-feeding variants
		// overwrite the third byte of this three-byte form, so a full cut without feed yields
		// 0x1d, 'V', '0'.
		byte[] cutOutput = { 0x1d, (byte)'V', 0x00 };
		if (feedToCutter && fullCut) cutOutput = new byte[] { 0x1d, (byte)'V', (byte)'A', 0x00 };
		else if (feedToCutter) cutOutput = new byte[] { 0x1d, (byte)'V', (byte)'B', 0x00 };
		else if (fullCut) cutOutput[2] = (byte)'0';
		else cutOutput[2] = (byte)'1';
		return cutOutput;
	}

	public IFontMetrics GetFontMetrics(string fontName)
	{
		// Matching is case-insensitive, and any name other than a or b falls back to font A, in
		// line with GetFontCommand selecting font B only for b.
		switch (fontName.ToLower())
		{
			case "a":
				return mFontAMetrics;
			case "b":
				return mFontBMetrics;
			default:
				return mFontAMetrics;
		}
	}

	public byte[] GetInitCommand()
	{
		// Fixed setup sequence; it ends with the same bytes GetLineSpacingCommand returns for
		// non-minimum spacing.
		byte[] initializeCommand = { 0x1b, (byte)'@', 0x1b, (byte)'R', 0x00,
            0x1b, (byte)'\x1e', (byte)'F', 0x00, 0x1b, (byte)'\x20', 0x00, 0x1d, (byte)'L', 0x00,
            0x00, 0x1b, (byte)'2' };
		return initializeCommand;
	}

	public byte[] GetNewLineCommand()
	{
		return new byte[] { 0x0a };
	}

	public byte[] GetFontMagnificationCommand(BaseMagnificationParameter parameter)
	{
		return new byte[0];
	}

	public bool IsEmulationSupported(string emulation)
	{
		return false;
	}

	public byte[] GetSpacesCommand(uint length)
	{
		// One space byte per unit: a length of 0 gives an empty array, 3 gives three 0x20 bytes.
		byte[] spaces = new byte[length];
		for (int i = 0; i < length; i++)
		{
			spaces[i] = 0x20;
		}
		return spaces;
	}

	public byte[] GetPaperFeedCommand(uint length)
	{
		return new byte[] { 0x1b, (byte)'J', (byte)Math.Min(length, maxFeedLength) };
	}

	public byte[] GetFeedPositionCommand(FeedStopPosition position)
	{
		// Tear bar and cutter print and feed four lines; black mark and form feed to the mark.
		if (position == FeedStopPosition.tearbar || position == FeedStopPosition.cutter)
		{
			return new byte[] { 0x1b, (byte)'d', 0x04 };
		}
		return new byte[] { 0x1d, (byte)'<' };
	}

	public byte[] GetFontCommand(string typeface)
	{
		return new byte[] { 0x1b, (byte)'M', (byte)(typeface.ToLower() == "b" ? 0x01 : 0x00) };
	}

	public byte[] GetAlignmentCommand(TextAlignment alignment)
	{
		// Left and any other alignment value send 0.
		byte n = 0x00;
		if (alignment == TextAlignment.centre) n = 0x01;
		else if (alignment == TextAlignment.right) n = 0x02;
		return new byte[] { 0x1b, (byte)'a', n };
	}

	/// <summary>
	/// Character size: width and height each clamped to 1..8, width in the high nibble.
	/// </summary>
	public byte[] GetCharacterExpansionCommand(int width, int height)
	{
		width = Math.Max(1, Math.Min(8, width));
		height = Math.Max(1, Math.Min(8, height));
		// Example: width 2 and height 3 give ((2 - 1) << 4) + (3 - 1) = 0x12; out-of-range values
		// such as 0 or 12 become 1 or 8 first.
		return new byte[] { 0x1d, (byte)'!', (byte)(((width - 1) << 4) + (height - 1)) };
	}

	/// <summary>
	/// Underline on or off, as CommandGenerator.GetUnderlineCommand.
	/// </summary>
	public byte[] GetUnderlineCommand(int underline)
	{
		return new byte[] { 0x1b, (byte)'-', (byte)(underline > 0 ? 0x01 : 0x00) };
	}

	/// <summary>
	/// ESC/POS has no upperline.
	/// </summary>
	public byte[] GetUpperlineCommand(int upperline)
	{
		return new byte[0];
	}

	/// <summary>
	/// White on black printing on or off.
	/// </summary>
	public byte[] GetNegativeCommand(bool negative)
	{
		return new byte[] { 0x1d, (byte)'B', (byte)(negative ? 0x01 : 0x00) };
	}

	/// <summary>
	/// Upside-down printing on or off.
	/// </summary>
	public byte[] GetUpsideDownCommand(bool upsideDown)
	{
		return new byte[] { 0x1b, (byte)'{', (byte)(upsideDown ? 0x01 : 0x00) };
	}

	/// <summary>
	/// Prints a stored logo; the key is padded as in StarPrntCommandGenerator.
	/// </summary>
	public byte[] GetLogoCommand(string key, int hExpansion, int vExpansion)
	{
		// Keys must have one or two characters; anything else produces no command.
		if (key.Length == 0 || key.Length > 2)
		{
			return new byte[0];
		}
		// A one-character key gets 0x30 in front, so key A sends 0x30, 0x41 while key AB sends
		// 0x41, 0x42.
		byte high = (byte)(key.Length == 1 ? 0x30 : key[0]);
		byte low = (byte)key[key.Length - 1];
		// Each expansion is reduced to a flag: any value above 1 sends 2, otherwise 1.
		return new byte[] { 0x1d, (byte)'(', (byte)'L', 0x06, 0x00, 0x30, 0x45, high, low,
			(byte)(hExpansion > 1 ? 0x02 : 0x01), (byte)(vExpansion > 1 ? 0x02 : 0x01) };
	}

	public byte[] GetImageCommand(Image<Rgba32> image)
	{
		MemoryStream outputBuffer = new MemoryStream();
		// Rows are packed eight pixels per byte, rounded up, so a 100-pixel-wide image needs 13
		// bytes per row.
		int widthBytes = (image.Width + 7) / 8;
		// Width in bytes and height in rows go low byte first; a height of 300 is written as 44,
		// 1.
		byte[] rasterCommand = { 0x1d, (byte)'v', 0x30, 0x00, (byte)(widthBytes % 256), (byte)(widthBytes / 256),
			(byte)(image.Height % 256), (byte)(image.Height / 256) };
		outputBuffer.Write(rasterCommand, 0, rasterCommand.Length);
		// The row data is written by StarPrntCommandGenerator.WriteRasterRows straight into the
		// same buffer after this header.
		StarPrntCommandGenerator.WriteRasterRows(image, outputBuffer);
		return outputBuffer.ToArray();
	}

	/// <summary>
	/// Maps a barcode type to its system byte; 0x00 marks a type this generator does not print.
	/// </summary>
	private byte GetBarcodeSystem(BarcodeType type)
	{
		switch (type)
		{
			case BarcodeType.UPCA: return 0x41;
			case BarcodeType.UPCE: return 0x42;
			case BarcodeType.EAN13: return 0x43;
			case BarcodeType.EAN8: return 0x44;
			case BarcodeType.Code39: return 0x45;
			case BarcodeType.ITF: return 0x46;
			case BarcodeType.NW7: return 0x47;
			case BarcodeType.Code93: return 0x48;
			case BarcodeType.Code128: return 0x49;
			default: return 0x00;
		}
	}

	public byte[] GetBarcodeCommand(BarcodeType type, string barcodeData, int height, bool hri, int module, int wideModule, bool feedCut)
	{
		byte system = GetBarcodeSystem(type);
		// Unsupported types produce no bytes at all, not even the setup commands.
		if (system == 0x00)
		{
			return new byte[0];
		}
		if (type == BarcodeType.Code128)
		{
			// The prefix is added before encoding, so the length byte below counts it: data 1234
			// becomes {B1234 with length 6.
			barcodeData = "{B" + barcodeData;
		}
		byte[] data = Encoding.ASCII.GetBytes(barcodeData);
		MemoryStream outputBuffer = new MemoryStream();
		// Height is clamped to 1..255 and module width to 2..6; the readable text under the bars
		// is sent as 2 when enabled and 0 when not.
		byte[] setup = { 0x1d, (byte)'h', (byte)Math.Max(1, Math.Min(255, height)),
			0x1d, (byte)'w', (byte)Math.Max(2, Math.Min(6, module)),
			0x1d, (byte)'H', (byte)(hri ? 0x02 : 0x00),
			0x1d, (byte)'k', system, (byte)data.Length };
		outputBuffer.Write(setup, 0, setup.Length);
		outputBuffer.Write(data, 0, data.Length);
		return outputBuffer.ToArray();
	}

	/// <summary>
	/// Writes GS ( k with the two length bytes counting the parameters that follow them.
	/// </summary>
	private static void WriteSymbolCommand(Stream output, params byte[] parameters)
	{
		// Parameter count goes low byte first: 3 parameters give 3, 0 and 300 give 44, 1.
		byte[] header = { 0x1d, (byte)'(', (byte)'k', (byte)(parameters.Length % 256), (byte)(parameters.Length / 256) };
		output.Write(header, 0, header.Length);
		output.Write(parameters, 0, parameters.Length);
	}

	/// <summary>
	/// Stores the data (symbol type cn and function 80 with m = 0x30) then prints it (function 81).
	/// </summary>
	private static byte[] StoreAndPrintSymbol(MemoryStream output, byte cn, byte[] data)
	{
		// The store payload is cn, 0x50, 0x30 and then the data, so 5 data bytes make an 8-byte
		// payload with length 8, 0.
		byte[] store = new byte[data.Length + 3];
		store[0] = cn;
		store[1] = 0x50;
		store[2] = 0x30;
		data.CopyTo(store, 3);
		WriteSymbolCommand(output, store);
		WriteSymbolCommand(output, cn, 0x51, 0x30);
		// Returns the whole stream, so setup commands the caller wrote earlier come before the
		// store and print commands.
		return output.ToArray();
	}

	public byte[] GetQrCodeCommand(QrModel model, QrErrorCorrectionLevel level, int cellSize, byte[] data, bool feedCut)
	{
		MemoryStream outputBuffer = new MemoryStream();
		// Model, cell size and error correction are written first; StoreAndPrintSymbol is called
		// last so the store and print commands follow the settings in the stream.
		WriteSymbolCommand(outputBuffer, 0x31, 0x41, (byte)(model == QrModel.model1 ? 0x31 : 0x32), 0x00);
		// Cell size is clamped to 1..16.
		WriteSymbolCommand(outputBuffer, 0x31, 0x43, (byte)Math.Max(1, Math.Min(16, cellSize)));
		// The level byte is 0x30 plus the enum's numeric value, so a level whose value is 1 sends
		// 0x31.
		WriteSymbolCommand(outputBuffer, 0x31, 0x45, (byte)(0x30 + (int)level));
		return StoreAndPrintSymbol(outputBuffer, 0x31, data);
	}

	/// <summary>
	/// PDF417, with its arguments in the order MarkupDoc passes them.
	/// </summary>
	public byte[] GetPdf417Command(ImageSizeMode sizeMode, int columns, int rows, int ecc, int module, int aspect, byte[] data)
	{
		// A positive row count is clamped to 3..90; zero or a negative count is sent as 0.
		if (rows > 0)
		{
			rows = Math.Max(3, Math.Min(90, rows));
		}
		MemoryStream outputBuffer = new MemoryStream();
		// Columns clamp to 0..30, module and aspect to 2..8, and the error correction level to
		// 0..8.
		WriteSymbolCommand(outputBuffer, 0x30, 0x41, (byte)Math.Max(0, Math.Min(30, columns)));
		WriteSymbolCommand(outputBuffer, 0x30, 0x42, (byte)Math.Max(0, rows));
		WriteSymbolCommand(outputBuffer, 0x30, 0x43, (byte)Math.Max(2, Math.Min(8, module)));
		WriteSymbolCommand(outputBuffer, 0x30, 0x44, (byte)Math.Max(2, Math.Min(8, aspect)));
		WriteSymbolCommand(outputBuffer, 0x30, 0x45, 0x30, (byte)Math.Max(0, Math.Min(8, ecc)));
		return StoreAndPrintSymbol(outputBuffer, 0x30, data);
	}

	/// <summary>
	/// Absolute print position in dots from the left.
	/// </summary>
	public byte[] GetAbsolutePositionCommand(int position)
	{
		// Low byte then high byte: a position of 300 dots becomes 44, 1.
		return new byte[] { 0x1b, (byte)'$', (byte)(position % 256), (byte)(position / 256) };
	}

	/// <summary>
	/// Relative print position in dots to the right.
	/// </summary>
	public byte[] GetRelativePositionCommand(int position)
	{
		return new byte[] { 0x1b, (byte)'\\', (byte)(position % 256), (byte)(position / 256) };
	}

	/// <summary>
	/// Drawer kick pulse: drawer 2 uses pin 5, any other drawer pin 2; times go in 2 ms units.
	/// </summary>
	public byte[] GetOpenCashDrawerCommand(int drawerNumber, int onTime, int offTime)
	{
		// Times are halved before clamping to 1..255, so 100 ms sends 50 and 0 ms sends 1.
		return new byte[] { 0x1b, (byte)'p', (byte)(drawerNumber == 2 ? 0x01 : 0x00),
			(byte)Math.Max(1, Math.Min(255, onTime / 2)), (byte)Math.Max(1, Math.Min(255, offTime / 2)) };
	}

	public byte[] GetBuzzerCommand(int buzzerConfiguration, int count, int onTime, int offTime)
	{
		// A zero or negative count emits nothing.
		if (count <= 0)
		{
			return new byte[0];
		}
		// The count is capped at 9 and the on time is taken in 50 ms steps clamped to 1..9, so 200
		// ms sends 4.
		return new byte[] { 0x1b, (byte)'B', (byte)Math.Min(9, count), (byte)Math.Max(1, Math.Min(9, onTime / 50)) };
	}

	/// <summary>
	/// ESC/POS has no paper-present setting.
	/// </summary>
	public byte[] GetPaperPresentStatusCommand(int paperPresentStatus)
	{
		return new byte[0];
	}

	/// <summary>
	/// ESC/POS has no hold-print setting.
	/// </summary>
	public byte[] GetHoldPrintCommand(int holdPrintOnOff)
	{
		return new byte[0];
	}

	public byte[] GetLineSpacingCommand(LineSpacing spacing)
	{
		// Minimum spacing sends a fixed spacing value; every other setting sends ESC 2, the
		// default line spacing, as the init command also does.
		if (spacing == LineSpacing.minimum)
		{
			return new byte[] { 0x1b, (byte)'3', 0x18 };
		}
		return new byte[] { 0x1b, (byte)'2' };
	}
}
