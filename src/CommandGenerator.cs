/*
 * Builds the raw byte sequences for one printer command set, one method per operation, each
 * returning a new array that the caller concatenates into a print job. The composite methods
 * (image, barcode, QR code, PDF417) assemble several sub-commands in a MemoryStream, and the image
 * method calls GetPaperFeedCommand, so the virtual maxFeedLength limits its feeds. The constructor
 * fills the state the methods share: metrics for fonts A and B, where B reuses A's metrics table,
 * and the list of emulation names that IsEmulationSupported checks. Nearly every method is
 * virtual, so subclass dialects replace single commands and overwrite the emulation names in their
 * own constructors.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

using MivaDex.StarDocumentMarkup;
using MivaDex.StarDocumentMarkup.Generators.Font;

/// <summary>
/// Base dialect behind ICommandBuilder; subclasses keep these byte layouts unless they override a
/// method.
/// </summary>
class CommandGenerator : ICommandBuilder
{
    /// <summary>
    /// Returned by GetFontMetrics for "a" and for any unrecognised font name.
    /// </summary>
    private IFontMetrics mFontAMetrics;
    /// <summary>
    /// Built from font A's metrics table, so both fonts share one table.
    /// </summary>
    private IFontMetrics mFontBMetrics;
    /// <summary>
    /// Internal so subclass constructors can replace it; IsEmulationSupported reads whatever array
    /// is current.
    /// </summary>
    internal string[] _emulationTargetNames;

    /// <summary>
    /// Upper bound applied by GetPaperFeedCommand; 255 is the largest value its single length byte
    /// can carry.
    /// </summary>
    public virtual uint maxFeedLength { get; } = 255;

    public CommandGenerator()
    {
        mFontAMetrics = new BitmapFontMetrics(12, 26, 24);
        // The cast holds because mFontAMetrics was created as a BitmapFontMetrics on the line
        // above.
        mFontBMetrics = new BitmapFontMetrics(9, 26, 24, ((BitmapFontMetrics)mFontAMetrics).metricsTable);

        // Subclass constructors run after this one and replace the array, so these names apply to
        // the base class only.
        _emulationTargetNames = new string[] { "vnd.star.starprntcore", "star.starprntcore", "starprntcore" };
    }

    /// <summary>
    /// The third byte maps the two flags to a cut mode: both gives 2, feed only 3, full cut
    /// only 0, neither 1.
    /// </summary>
    public virtual byte[] GetCutCommand(bool feedToCutter, bool fullCut)
    {
        // The third byte is a placeholder that one of the four branches below always overwrites.
        byte[] commands = { 0x1b, 0x64, 0x00 };

        if (feedToCutter && fullCut)
        {
            commands[2] = 0x02;
        }
        else if (feedToCutter)
        {
            commands[2] = 0x03;
        }
        else if (fullCut)
        {
            commands[2] = 0x00;
        }
        else
        {
            commands[2] = 0x01;
        }

        return commands;
    }

    public virtual byte[] GetPaperFeedCommand(uint length)
    {
        // Clamping before the byte cast keeps large lengths from wrapping: 300 becomes 255 rather
        // than 44.
        if (length > maxFeedLength)
        {
            length = maxFeedLength;
        }

        return new byte[] { 0x1b, 0x49, (byte)length };
    }

    public virtual byte[] GetAlignmentCommand(TextAlignment align)
    {
        // Left alignment, and any value not matched below, sends 0; centre sends 1 and right sends
        // 2.
        byte alignment = 0x00;
        switch (align)
        {
            case TextAlignment.right:
                alignment = 0x02;
                break;
            case TextAlignment.centre:
                alignment = 0x01;
                break;
        }

        return new byte[] { 0x1b, 0x1d, 0x61, alignment };
    }

    public virtual byte[] GetInitCommand()
    {
        return new byte[] {
                    0x1b, 0x40,             // CP_CLEAR
                    0x1b, 0x52, 0x00,       // CP_SETCHARSETSTANDARD_REGIONCODEUS
                    0x1b, 0x1e, 0x46, 0x00, // CP_SETCODEPAGEINDEX_CHARCODE=0
                    0x1b, 0x20, 0x00,       // CP_SETRIGHTSPACE (default) 
                    0x1b, 0x6c, 0x00,       // CP_SETLEFTSPACE (default) 
                    0x1b, 0x7a, 0x01        // CP_SETEXPANDEDMODEVERTICAL (normal)
                };
    }

    /// <summary>
    /// Height goes in the byte sent first and width in the byte sent last.
    /// Each is clamped to 1..6 and sent as value minus one, so 0 or less gives 0 and 9 gives 5.
    /// </summary>
    public virtual byte[] GetCharacterExpansionCommand(int width, int height)
    {
        byte w;
        byte h;

        if (width < 1)
        {
            w = 0x00;
        }
        else if (width > 6)
        {
            w = 0x05;
        }
        else
        {
            w = (byte)(width - 1);
        }

        if (height < 1)
        {
            h = 0x00;
        }
        else if (height > 6)
        {
            h = 0x05;
        }
        else
        {
            h = (byte)(height - 1);
        }

        return new byte[] { 0x1b, 0x69, h, w };
    }

    public virtual byte[] GetNewLineCommand()
    {
        // Carriage return followed by line feed.
        return new byte[] { 0x0d, 0x0a };
    }

    /// <summary>
    /// Emphasis on when emphasized is positive, else off.
    /// </summary>
    public virtual byte[] GetBoldCommand(int emphasized)
    {
        byte mode = emphasized > 0 ? (byte)0x45 : (byte)0x46;

        return new byte[] { 0x1b, mode };
    }

    public virtual byte[] GetUnderlineCommand(int underline)
    {
        // Any positive value turns the underline on; zero or a negative value turns it off.
        byte mode = (byte)(underline > 0 ? 0x01 : 0x00);

        return new byte[] { 0x1b, 0x2d, mode };
    }

    public virtual byte[] GetUpperlineCommand(int upperline)
    {
        // Uses the same on/off rule as underline, with its own command byte.
        byte mode = (byte)(upperline > 0 ? 0x01 : 0x00);

        return new byte[] { 0x1b, 0x5f, mode };
    }
    /// <summary>
    /// The base dialect has no stored logo command and returns an empty array; subclasses
    /// override this.
    /// </summary>
    public virtual byte[] GetLogoCommand(string key, int hExpansion, int vExpansion)
    {
        return new byte[0];
    }

    /// <summary>
    /// Sends the image in bands of 24 rows, each band headed by the bit-image command and followed
    /// by a 24-unit feed. Each row becomes xL bytes with 8 pixels per byte. For a 100x50 image, xL
    /// is 13 and yH is 3, so 72 rows are sent, and rows 50 to 71 are all zero bytes.
    /// </summary>
    public virtual byte[] GetImageCommand(Image<Rgba32> img) 
    {
        // define resulting command buffer
        MemoryStream outputBuffer = new MemoryStream();

        // define commands
        byte[] setMaxFeed = GetPaperFeedCommand(24);
        // Bytes per row, rounded up so a partial last byte still counts: a width of 100 gives 13.
        byte xL = (byte)((img.Width + 7) / 8);
        // The number of 24-row bands: a height of 50 gives 3.
        int yH = (img.Height + 23) / 24;   //round to a multiple of 24
        byte[] bitImageCommand = { 0x1b, 0x6B, xL, 0x00 };
        // One row buffer is reused for every row; each byte is cleared before its bits are set.
        byte[] imageLine = new byte[xL];

        // loop through for each block of 24 lines.
        for (int y = 0; y < yH * 24; y++)
        {
            if (y % 24 == 0)
            {
                if (y > 0)
                {
                    outputBuffer.Write(setMaxFeed, 0, setMaxFeed.Length);
                }
                outputBuffer.Write(bitImageCommand, 0, bitImageCommand.Length);
            }

            for (int x = 0; x < xL; x++)
            {
                int imgX = x * 8;
                imageLine[x] = 0;

                // process each set of 8 pixels as 1 byte
                for (byte lastBit = 0; lastBit < 8; lastBit++)
                {
                    // Stops at the image's right edge; the unused low bits of the last byte stay
                    // 0.
                    if (imgX + lastBit >= img.Width)
                    {
                        break;
                    }

                    // convert to monochrome, setting bits for ON pixels
                    if ((imgX + lastBit) < img.Width && y < img.Height)
                    {
                        Rgba32 pixel = img[imgX + lastBit, y];
                        // Alpha is ignored. A pixel of (10, 20, 30) averages 20, which is below
                        // 128, so it is printed as a dot.
                        byte val = (byte)((pixel.R + pixel.G + pixel.B) / 3); // Greyscale average.

                        if (val < 128)
                        {
                            // The leftmost pixel of each group takes the high bit: lastBit 0 sets
                            // 0x80 and lastBit 7 sets 0x01.
                            imageLine[x] |= (byte)(0x80 >> lastBit);
                        }
                    }
                }
            }

            outputBuffer.Write(imageLine, 0, xL);
        }

        outputBuffer.Write(setMaxFeed, 0, setMaxFeed.Length);
        return outputBuffer.ToArray();
    }


    /// <summary>
    /// Types not listed throw ArgumentException. GetBarcodeCommand calls this first, so such types
    /// fail before any output is built.
    /// </summary>
    private byte GetSymbology(BarcodeType type) {
        switch (type) {
            case BarcodeType.UPCE:
                return 0x00;
            case BarcodeType.UPCA:
                return 0x01;
            case BarcodeType.EAN8:
                return 0x02;
            case BarcodeType.EAN13:
                return 0x03;
            case BarcodeType.Code39:
                return 0x04;
            case BarcodeType.ITF:
                return 0x05;
            case BarcodeType.Code128:
                return 0x06;
            case BarcodeType.Code93:
                return 0x07;
            case BarcodeType.NW7:
                return 0x08;
            default:
                throw new ArgumentException("Unsupported Barcode Type", "type");
        }
    }

    /// <summary>
    /// Returns the mode byte that selects the module widths, from fixed tables keyed on symbology,
    /// the module and wide module widths and the nonprintable flag. Any combination not covered
    /// falls back to 1.
    /// </summary>
    private byte GetBarcodeMode(BarcodeType type, int module, int wideModule, bool nonprintableCharactersExist) {

        // For these symbologies only module and the nonprintable flag matter, and wideModule is
        // ignored. Without the flag, module 3 gives 2 and 4 or more gives 3. With the flag the
        // scale goes on, so module 6 or more gives 5.
        if (type == BarcodeType.UPCE || type == BarcodeType.UPCA || type == BarcodeType.EAN8 || type == BarcodeType.EAN13 || type == BarcodeType.Code128 || type == BarcodeType.Code93) {
            if (nonprintableCharactersExist == false) {
                if (module <= 2) {
                    return 1;
                } else if (module >= 4) {
                    return 3;
                } else {
                    return 2;
                }
            } else {
                if (module <= 2) {
                    return 1;
                } else if (module == 3) {
                    return 2;
                } else if (module == 4) {
                    return 3;
                } else if (module == 5) {
                    return 4;
                } else if (module >= 6) {
                    return 5;
                } else {
                    return 2;
                }
            }
        }

        // Here both widths count, and the nonprintable flag only matters once module is 4 or more.
        // For example, module 5 with wideModule 12 gives 3 without the flag and 11 with it.
        if (type == BarcodeType.Code39 || type == BarcodeType.NW7) {
            if (module <= 2) {
                if (wideModule <= 4) {
                    return 7;
                } else if (wideModule == 5) {
                    return 4;
                } else {
                    return 1;
                }
            } else if (module == 3) {
                if (wideModule <= 6) {
                    return 8;
                } else if ((wideModule > 6) && (wideModule <= 8)) {
                    return 5;
                } else if (wideModule >= 9) {
                    return 2;
                }
            } else if (module >= 4) {
                if (nonprintableCharactersExist == false) {
                    if (wideModule <= 9) {
                        return 9;
                    } else if ((wideModule > 9) && (wideModule <= 11)) {
                        return 6;
                    } else if (wideModule >= 12) {
                        return 3;
                    }
                } else {
                    if (module == 4) {
                        if (wideModule <= 9) {
                            return 9;
                        } else if ((wideModule > 9) && (wideModule <= 11)) {
                            return 6;
                        } else if (wideModule >= 12) {
                            return 3;
                        }
                    } else if (module == 5) {
                        if (wideModule <= 10) {
                            return 12;
                        } else if ((wideModule > 10) && (wideModule <= 14)) {
                            return 11;
                        } else if (wideModule >= 15) {
                            return 10;
                        }
                    } else if (module >= 6) {
                        if (wideModule <= 12) {
                            return 15;
                        } else if ((wideModule > 12) && (wideModule <= 17)) {
                            return 14;
                        } else if (wideModule >= 18) {
                            return 13;
                        }
                    }
                }
            }
        } else if (type == BarcodeType.ITF) {
            if (module <= 2) {
                if (wideModule <= 4) {
                    return 4;
                } else if (wideModule == 5) {
                    return 1;
                } else {
                    return 7;
                }
            } else if (module == 3) {
                return 8;
            } else if ((module >= 4) && (module <= 5)) {
                if (wideModule <= 9) {
                    return 5;
                } else if ((wideModule >= 10) && (wideModule <= 11)) {
                    return 2;
                } else {
                    return 9;
                }
            } else if (module >= 6) {
                if (wideModule <= 14) {
                    return 6;
                } else {
                    return 3;
                }
            }
        }

        // Reached only when no branch above returned a value.
        return 1;
    }

    public virtual byte[] GetBarcodeCommand(BarcodeType type,
                                            string barcodeData,
                                            int barcodeHeight,
                                            bool performsHRIBarcodeExpression,
                                            int module,
                                            int wideModule,
                                            bool nonprintedCharactersExist) {

        // The HRI byte is 2 when the flag is set and 1 otherwise.
        byte functionTypeOfHRIBarcodeExpression = 0x01;
        if (performsHRIBarcodeExpression == true) {
            functionTypeOfHRIBarcodeExpression = 0x02;
        }

        // define resulting command buffer
        MemoryStream outputBuffer = new MemoryStream(barcodeData.Length + 7);

        // define commands
        byte n1 = GetSymbology(type);
        byte n2 = functionTypeOfHRIBarcodeExpression;
        byte n3 = GetBarcodeMode(type, module, wideModule, nonprintedCharactersExist);
        byte n4 = (byte)(barcodeHeight);

        // The test uses the original int, so a height of 300 sends 255 instead of the 44 that the
        // cast alone would give.
        if (barcodeHeight > 255) {
            n4 = 255;
        }

        // The six-byte header carries the symbology, HRI, mode and height bytes built above.
        byte[] barcodeCommand = { 0x1b, 0x62, n1, n2, n3, n4 };
        outputBuffer.Write(barcodeCommand, 0, 6);

        // Encoding.ASCII replaces each non-ASCII character with '?', so the printed data can
        // differ from the input.
        byte[] barcodeDataBytes = System.Text.Encoding.ASCII.GetBytes(barcodeData);
        outputBuffer.Write(barcodeDataBytes, 0, barcodeDataBytes.Length);

        // This byte ends the barcode data after its variable-length run.
        outputBuffer.WriteByte(0x1e);

        return outputBuffer.ToArray();
    }

    public virtual byte[] GetSpacesCommand(uint length) {

        // A length of 0 gives an empty array.
        byte[] commands = new byte[length];

        for (int i = 0; i < length; i++) {
            commands[i] = 0x20;
        }

        return commands;
    }

    public virtual byte[] GetFontCommand(string typeface) {
        byte font = 0x00;

        // Matching ignores case, and any other name selects the same value as "a".
        if (typeface.ToLower() == "a") {
            font = 0x00;
        } else if (typeface.ToLower() == "b") {
            font = 0x01;
        }
        // The first four bytes equal GetCharacterExpansionCommand(1, 1), so choosing a font also
        // resets the expansion to normal size.
        return new byte[] { 0x1b, 0x69, 0x00, 0x00, 0x1b, 0x1e, 0x46, font };
    }

    public virtual byte[] GetAbsolutePositionCommand(int position) {
        // The position is sent low byte first: 300 gives 44 then 1.
        return new byte[] { 0x1B, 0x1D, 0x41, (byte)(position % 256), (byte)(position / 256) };
    }

    public virtual byte[] GetRelativePositionCommand(int position) {
        return new byte[] { 0x1B, 0x1D, 0x52, (byte)(position % 256), (byte)(position / 256) };
    }

    public byte[] GetFeedPositionCommand(FeedStopPosition type) {
        switch (type) {
            case FeedStopPosition.tearbar:
            case FeedStopPosition.cutter:
                // Tearbar and cutter share one command, as do black mark and form; any other value
                // returns an empty array.
                return new byte[] { 0x1B, 0x64, 0x74 };
            case FeedStopPosition.blackMark:
            case FeedStopPosition.form:
                return new byte[] { 0x0C };
        }
        return new byte[0];
    }

    /// <summary>
    /// Writes the model, error correction level and cell size settings, then the data length and
    /// data, then the print command, in that order.
    /// </summary>
    public virtual byte[] GetQrCodeCommand(QrModel model,
                                           QrErrorCorrectionLevel level,
                                           int cellSize,
                                           byte[] data,
                                           bool performerFormat) {

        // Only a capacity hint; the stream grows if the data needs more room.
        MemoryStream outputBuffer = new MemoryStream(30 + data.Length);

        byte[] setModel = new byte[]{ 0x1B, 0x1D, 0x79, 0x53, 0x30,
                                      GetQrModel(model) };
        outputBuffer.Write(setModel, 0, setModel.Length);

        byte[] setErrorCorrectionLevel = new byte[]{ 0x1B, 0x1D, 0x79, 0x53, 0x31,
                                                     GetQrErrorCorrectionLevel(level) };
        outputBuffer.Write(setErrorCorrectionLevel, 0, setErrorCorrectionLevel.Length);

        byte[] setCellSize = new byte[]{ 0x1B, 0x1D, 0x79, 0x53, 0x32,
                                         GetQrCellSize(cellSize, performerFormat) };
        outputBuffer.Write(setCellSize, 0, setCellSize.Length);

        byte[] beginDataProvision = new byte[]{ 0x1B, 0x1D, 0x79, 0x44, 0x31, 0x00,
                                                (byte)(data.Length%256), (byte)(data.Length/256) };
        outputBuffer.Write(beginDataProvision, 0, beginDataProvision.Length);

        outputBuffer.Write(data, 0, data.Length);

        byte[] printing = new byte[] { 0x1B, 0x1D, 0x79, 0x50 };
        outputBuffer.Write(printing, 0, printing.Length);

        return outputBuffer.ToArray();
    }

    private byte GetQrModel(QrModel model) {

        switch (model) {
            case QrModel.model1:
                return 0x01;
            case QrModel.model2:
                return 0x02;
            default:
                // Any unrecognised model falls back to model 2.
                return 0x02;
        }
    }

    private byte GetQrErrorCorrectionLevel(QrErrorCorrectionLevel level) {

        switch (level) {
            case QrErrorCorrectionLevel.ecL:
                return 0;
            case QrErrorCorrectionLevel.ecM:
                return 1;
            case QrErrorCorrectionLevel.ecQ:
                return 2;
            case QrErrorCorrectionLevel.ecH:
                return 3;
            default:
                // Any unrecognised level falls back to level L, sent as 0.
                return 0;
        }
    }

    /// <summary>
    /// Clamps the cell size to 1..8, or 1..12 when performerFormat is set; 20 gives 8 or 12
    /// respectively.
    /// </summary>
    private byte GetQrCellSize(int count, Boolean performerFormat) {

        if (count <= 1) {
            // Zero and negative sizes also give 1.
            return 1;
        } else {
            int temp = 8;
            if (performerFormat == true) {
                temp = 12;
            }

            if (count > temp) {
                return (byte)(temp);
            } else {
                return (byte)(count);
            }
        }
    }

    public byte[] GetCharacterEncodingCommand(CharacterEncoding encoding) {
        switch (encoding) {
            case CharacterEncoding.utf8:
                // UTF-8 needs two sub-commands, sent together in one array.
                return new byte[] { 27, 0x1D, 0x29, 0x55, 0x02, 0x00, 0x30, 0x01,
                                    27, 0x1D, 0x29, 0x55, 0x02, 0x00, 0x40, 0x00 };
            case CharacterEncoding.cp1252:
                return new byte[] { 27, 0x1D, 0x74, 0x20 };
            case CharacterEncoding.cp1251:
                return new byte[] { 27, 0x1d, 0x74, 0x22 };
            case CharacterEncoding.cp1250:
                return new byte[] { 27, 0x1D, 0x74, 0x21 };
            case CharacterEncoding.cp869:
                return new byte[] { 27, 0x1d, 0x74, 0x11 };
            case CharacterEncoding.katakana:
                return new byte[] { 27, 0x1d, 0x74, 0x02 };
            default:
                // An unrecognised encoding returns nothing, so the printer keeps its current
                // encoding.
                return new byte[] { };
        }
    }

    /// <summary>
    /// Writes the size, error correction, module and aspect settings, then the data, then the print
    /// command. Each parameter is forced into its range first.
    /// </summary>
    public virtual byte[] GetPdf417Command(ImageSizeMode sizeMode,
                                           int columns,
                                           int rows,
                                           int ecc,
                                           int module,
                                           int aspect,
                                           byte[] data) {

        // define resulting command buffer
        MemoryStream outputBuffer = new MemoryStream(32 + data.Length + 4); // add the length for 'print' command

        // define commands
        byte n2 = (byte)(sizeMode != 0 ? 1 : 0);
        byte n3 = (byte)(rows);
        byte n4 = (byte)(columns);

        // Mode 1 with both rows and columns at zero switches to mode 0 with 1 and 2.
        if ((n2 == 1) && (n3 == 0) && (n4 == 0)) {
            n2 = 0x00;
            n3 = 0x01;
            n4 = 0x02;
        }

        if (n2 == 0) {
            // Mode 0 keeps columns at most 99 times rows, and rows at most 10 times columns. Rows
            // 1 with columns 200 gives columns 99; rows 50 with columns 2 gives rows 20.
            if (n4 > (n3 * 99))
                n4 = (byte)(n3 * 99);
            else if (n3 > (n4 * 10))
                n3 = (byte)(n4 * 10);
        } else {
            // In mode 1 a zero row or column value is left as zero. Rows of 1 or 2 rise to 3 and
            // rows above 90 drop to 90; columns are capped at 30.
            if (n3 > 0 && n3 < 3) {
                n3 = 3;
            } else if (n3 > 90) {
                n3 = 90;
            }

            if (n4 > 30) {
                n4 = 30;
            }
        }

        byte[] pdf417SelectSize = { 0x1B, 0x1D, 0x78, 0x53, 0x30, n2, n3, n4 };
        outputBuffer.Write(pdf417SelectSize, 0, 8);

        // define commands
        byte n5 = (byte)(ecc);

        // The cap applies after the byte cast, so 12 becomes 8.
        if (n5 > 8) {
            n5 = 8;
        }

        byte[] pdf417SelectEcc = { 0x1B, 0x1D, 0x78, 0x53, 0x31, n5 };
        outputBuffer.Write(pdf417SelectEcc, 0, 6);

        // define commands
        byte n6 = (byte)(module);

        // Module width is held to the range 1 to 10.
        if (n6 < 1) {
            n6 = 1;
        } else if (n6 > 10) {
            n6 = 10;
        }

        byte[] pdf417SelectModule = { 0x1B, 0x1D, 0x78, 0x53, 0x32, n6 };
        outputBuffer.Write(pdf417SelectModule, 0, 6);

        // define commands
        byte n7 = (byte)(aspect);

        // Aspect is held to the same 1 to 10 range.
        if (n7 < 1) {
            n7 = 1;
        } else if (n7 > 10) {
            n7 = 10;
        }

        byte[] pdf417SelectAspect = { 0x1B, 0x1D, 0x78, 0x53, 0x33, n7 };
        outputBuffer.Write(pdf417SelectAspect, 0, 6);

        // compute pL and pH for sending data
        byte pL = (byte)(data.Length % 256);
        byte pH = (byte)(data.Length / 256);

        byte[] pdf417SendData = { 0x1B, 0x1D, 0x78, 0x44, pL, pH };
        outputBuffer.Write(pdf417SendData, 0, 6);

        outputBuffer.Write(data, 0, data.Length);

        byte[] pdf417Print = { 0x1B, 0x1D, 0x78, 0x50 };
        outputBuffer.Write(pdf417Print, 0, 4);

        return outputBuffer.ToArray();
    }

    public virtual IFontMetrics GetFontMetrics(string fontType) {
        switch (fontType.ToLower()) {
            case "a":
                return mFontAMetrics;
            case "b":
                return mFontBMetrics;
            default:
                // Unknown font names get font A's metrics.
                return mFontAMetrics;
        }
    }


    /// <summary>
    /// Drawers 0 and 1 (and below) get a timed pulse command, drawer 2 a single-byte signal, and
    /// other drawers nothing.
    /// </summary>
    public byte[] GetOpenCashDrawerCommand(int drawerNumber, int onTime, int offTime) {

        if (drawerNumber <= 1) {
            // On and off times are given in tens, so 250 becomes 25. Each is clamped to 1..127; the
            // byte cast comes before the clamp, so values of 2560 or more wrap.
            byte usOnTime = (byte)(onTime / 10);
            byte usOffTime = (byte)(offTime / 10);

            if (usOnTime < 1) {
                usOnTime = 1;
            } else if (usOnTime > 0x7F) {
                usOnTime = 0x7F;
            }

            if (usOffTime < 1) {
                usOffTime = 1;
            } else if (usOffTime > 0x7F) {
                usOffTime = 0x7F;
            }

            return new byte[] { 0x1B, 0x07, usOnTime, usOffTime, 0x07 };
        } else if (drawerNumber == 2) {
            return new byte[] { 0x1A };
        } else {
            return new byte[0];
        }
    }

    public byte[] GetNegativeCommand(bool status) {

        if (status == true) {
            // On and off each send a different two-byte command.
            return new byte[] { 0x1B, 0x34 };
        } else {
            return new byte[] { 0x1B, 0x35 };
        }
    }

    public byte[] GetUpsideDownCommand(bool status) {

        if (status == true) {
            // A single control byte turns upside-down printing on, and another turns it off.
            return new byte[] { 0x0F };
        } else {
            return new byte[] { 0x12 };
        }
    }

    public byte[] GetBuzzerCommand(int type, int count, int onTime, int offTime) {

        // A count of 0 or less disables the command entirely.
        if (count <= 0) {
            return new byte[0];
        }

        byte commandType = (byte)type;
        if (commandType < 1) {
            commandType = 1;
        }
        if (commandType > 2) {
            commandType = 2;
        }

        // Times are clamped to 0..5100 and divided by 20 so they fit one byte: 5100 gives 255, and
        // 250 gives 12 after integer division.
        if (onTime < 0) {
            onTime = 0;
        } else if (onTime > 5100) {
            onTime = 5100;
        }

        if (offTime < 0) {
            offTime = 0;
        } else if (offTime > 5100) {
            offTime = 5100;
        }

        byte tmpOnTime = (byte)(onTime / 20);
        byte tmpOffTime = (byte)(offTime / 20);

        // The count is cast before it is clamped to 1..20, so 30 gives 20.
        byte tmpCount = (byte)count;
        if (tmpCount < 1) {
            tmpCount = 1;
        }

        if (tmpCount > 20) {
            tmpCount = 20;
        }

        // The first sub-command sets the on and off times for the buzzer type, and the second sets
        // the repeat count.
        return new byte[] {
                   0x1b, 0x1d, 0x19, 0x11, commandType, tmpOnTime, tmpOffTime,
                   0x1b, 0x1d, 0x19, 0x12, commandType, tmpCount, 0x00,
               };
    }

    public byte[] GetPaperPresentStatusCommand(int paperPresentStatus) {
        // Only the low byte of the parameter is sent.
        return new byte[] { 0x1b, 0x16, 0x14, (byte)paperPresentStatus };
    }

    public byte[] GetHoldPrintCommand(int holdPrintOnOff) {
        // Only the low byte of the parameter is sent.
        return new byte[] { 0x1b, 0x16, 0x13, (byte)holdPrintOnOff };
    }

    public byte[] GetLineSpacingCommand(LineSpacing spacing) {
        // Sends 0x31 unless minimum spacing is requested, which sends 0x30.
        byte[] commands = new byte[] { 0x1b, 0x7a, 0x31 };

        if (spacing == LineSpacing.minimum) {
            commands[2] = 0x30;
        }

        return commands;
    }

    public byte[] GetFontMagnificationCommand(BaseMagnificationParameter parameter) {

        byte[] result = new byte[] { 0x1b, 0x1d, 0x29, 0x45, 0x02, 0x00, 0x30, 0x00 };
        BaseMagnification text = parameter.Text;

        // This test is true only when the text is X1_5, and only then is the last byte set to 1.
        if ((!(text == BaseMagnification.Standard))&&(text == BaseMagnification.X1_5)) {
            result[7] = 0x01;
        } else {
            result[7] = 0x00;
        }

        return result;
    }

    public bool IsEmulationSupported(string emulation) {
        // Matching is exact and case-sensitive, against whichever name array the constructor left
        // in place.
        return _emulationTargetNames.Contains(emulation);
    }
}
