/*
 * Adapts the base command set to a dialect with three fonts, at most double-size characters and
 * images sent in 8-row bands. The constructor builds metrics for fonts A, B and C, which
 * GetFontMetrics returns, and replaces the emulation names that the base IsEmulationSupported
 * checks. Barcode, QR code and PDF417 requests return empty arrays, and positions are doubled
 * before the base byte layout is applied. Logo keys go through byte parsing, with GetLogoIndex as
 * the fallback for text that is not a number, and a slot of 0 yields no command.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

using MivaDex.StarDocumentMarkup.Generators.Font;

/// <summary>
/// Overrides only the base methods whose bytes differ in this dialect.
/// </summary>
class LinematrixCommandGenerator : CommandGenerator
{
    /// <summary>
    /// These private fields are separate from the base class's fields of the same names; only this
    /// class's GetFontMetrics reads them.
    /// </summary>
    private IFontMetrics mFontAMetrics;
    private IFontMetrics mFontBMetrics;
    private IFontMetrics mFontCMetrics;

    public LinematrixCommandGenerator()
    {
        UnicodeBlock singleByteBlock = new UnicodeBlock("SBCS", '\0', '\u00ff', CharacterWidth.Single);
        mFontAMetrics = new BitmapFontMetrics(6, 18, 9, singleByteBlock);
        mFontBMetrics = new BitmapFontMetrics(5, 18, 9, singleByteBlock);
        mFontCMetrics = new BitmapFontMetrics(9, 18, 9, singleByteBlock);

        // Unlike the other dialects, these names do not include the StarPRNT core emulation names.
        _emulationTargetNames = new string[] { "vnd.star.linematrix", "star.linematrix", "linematrix" };
    }

    /// <summary>
    /// A single character is read as '0' plus that character. Two digits give 0 to 99, so "42"
    /// gives 42. A leading space gives 100 plus the second character minus 0x20, so " A" gives 133.
    /// A leading '!' gives 195 plus the same offset, up to 255. Anything else gives 0, which
    /// GetLogoCommand treats as no logo.
    /// </summary>
    private byte GetLogoIndex(string index) {

        if (string.IsNullOrEmpty(index)) {
            return 0x00;
        }
        if (index.Length > 2) {
            return 0x00;
        }

        byte high;
        byte low;
        if (index.Length == 1) {
            high = 0x30;
            low = (byte)(index[0]);
        } else {
            high = (byte)(index[0]);
            low = (byte)(index[1]);
        }

        if ((high >= 0x30) && (high <= 0x39)) {
            if ((low >= 0x30) && (low <= 0x39)) {
                return (byte)(10 * (high - 0x30) + (low - 0x30));
            } else {
                return 0;
            }
        } else if (high == 0x20) {
            if ((low >= 0x20) && (low <= 0x7E)) {
                return (byte)(100 + (low - 0x20));
            } else {
                return 0;
            }
        } else if (high == 0x21) {
            if ((low >= 0x20) && (low <= 0x5c)) {
                return (byte)(195 + (low - 0x20));
            } else {
                return 0;
            }
        }

        return 0;
    }

    /// <summary>
    /// Differs from the base by selecting font A in place of the code page step; those two bytes
    /// match GetFontCommand("a").
    /// </summary>
    public override byte[] GetInitCommand()
    {
        return new byte[] {
                    0x1b, 0x40,             // CP_CLEAR
                    0x1b, 0x52, 0x00,       // CP_SETCHARSETSTANDARD_REGIONCODEUS
                    0x1b, 0x50,             // CP_SETANKAFONTA
                    0x1b, 0x20, 0x00,       // CP_SETRIGHTSPACE (default) 
                    0x1b, 0x6c, 0x00,       // CP_SETLEFTSPACE (default) 
                    0x1b, 0x7a, 0x01        // CP_SETEXPANDEDMODEVERTICAL (normal)
                };
    }

    /// <summary>
    /// Adds font "c"; unknown names fall back to font A.
    /// </summary>
    public override IFontMetrics GetFontMetrics(string fontType) {
        switch (fontType.ToLower()) {
            case "a":
                return mFontAMetrics;
            case "b":
                return mFontBMetrics;
            case "c":
                return mFontCMetrics;
            default:
                return mFontAMetrics;
        }
    }

    public override byte[] GetCharacterExpansionCommand(int width, int height)
    {
        byte width_ = 0;
        byte height_ = 0;

        // Each size is clamped to 1..2 and sent as 0 or 1; width feeds the
        // first byte and height the second.
        if (width < 1) {
            width_ = 0x00;
        } else if (width > 2) {
            width_ = 0x01;
        } else {
            width_ = (byte)(width - 1);
        }

        if (height < 1) {
            height_ = 0x00;
        } else if (height > 2) {
            height_ = 0x01;
        } else {
            height_ = (byte)(height - 1);
        }

        byte sca;
        if (width_ == 1) {
            sca = 0x00;
        } else {
            sca = 0x00;
        }

        // sfat is the inverse of height_: doubled height sends 0 and normal height sends 1.
        byte sfat;
        if (height_ == 1) {
            sfat = 0x00;
        } else {
            sfat = 0x01;
        }

        // Sends the width, sca, height and sfat settings as four commands in a row.
        return new byte[] { 0x1b, 0x57, width_, 0x1b, 0x75, sca, 0x1b, 0x68, height_, 0x1b, 0x78, sfat};
    }

    /// <summary>
    /// Each band covers 8 rows and sends one byte per pixel column, with the top row in the high
    /// bit, followed by a 16-unit feed. A 100x20 image gives xL 100 and yH 3; the third band holds
    /// rows 16 to 19, so the low 4 bits of each of its bytes are 0.
    /// </summary>
    public override byte[] GetImageCommand(Image<Rgba32> img) 
    {
        // define resulting command buffer
        MemoryStream outputBuffer = new MemoryStream();

        // define commands (for each row)
        byte[] setMaxFeed = GetPaperFeedCommand(16);
        // The width is given in dots, not bytes, because each byte here is one column.
        byte xL = (byte)(img.Width);
        byte yH = (byte)((img.Height + 7) / 8);   //round to a multiple of 8
        byte[] bitImageCommand = { 0x1b, 0x4B, xL, 0x00 };

        // loop through for each block of 8 lines.
        for (int y = 0; y < yH; y++)
        {
            outputBuffer.Write(bitImageCommand, 0, bitImageCommand.Length);
            for (int x = 0; x < xL; x++)
            {
                byte imgByte = 0;

                // process each set of 8 pixels as 1 byte
                for (byte lastBit = 0; lastBit < 8; lastBit++)
                {
                    // Stops at the image's bottom edge, leaving the remaining bits 0.
                    if (y*8+lastBit >= img.Height)
                    {
                        break;
                    }

                    // convert to monochrome, setting bits for ON pixels
                    Rgba32 pixel = img[x, y*8+lastBit];
                    byte val = (byte)((pixel.R + pixel.G + pixel.B) / 3); // Greyscale average.

                    if (val < 128)
                    {
                        imgByte |= (byte)(0x80 >> lastBit);
                    }
                }

                outputBuffer.WriteByte(imgByte);
            }
            // The feed follows every band, including the last one.
            outputBuffer.Write(setMaxFeed, 0, setMaxFeed.Length);
        }
        return outputBuffer.ToArray();
    }

    public override byte[] GetFontCommand(string typeface) {
        byte[] commands = null;
        switch (typeface.ToLower()) {
            case "b":
                commands = new byte[] { 0x1b, 0x4d };
                break;
            case "c":
                commands = new byte[] { 0x1b, 0x3a };
                break;
            case "a":
            default:
                // Any name other than "b" or "c" selects font A, the same bytes that the init
                // sequence sends.
                commands = new byte[] { 0x1b, 0x50 };
                break;
        }
        return commands;
    }

    public override byte[] GetBarcodeCommand(BarcodeType type,
                                             string barcodeData,
                                             int barcodeHeight,
                                             Boolean performsHRIBarcodeExpression,
                                             int module,
                                             int wideModule,
                                             Boolean nonprintedCharactersExist) {

        // not supported
        return new byte[0];
    }

    public override byte[] GetQrCodeCommand(QrModel model,
                                            QrErrorCorrectionLevel level,
                                            int cellSize,
                                            byte[] data,
                                            bool performerFormat) {

        // not supported
        return new byte[0];
    }

    public override byte[] GetPdf417Command(ImageSizeMode sizeMode,
                                            int columns,
                                            int rows,
                                            int ecc,
                                            int module,
                                            int aspect,
                                            byte[] data) {

        // not supported
        return new byte[0];
    }

    public override byte[] GetAbsolutePositionCommand(int position) {

        // The position is doubled before the base splits it into low and high bytes: 200 becomes
        // 400, sent as 144 and 1.
        return base.GetAbsolutePositionCommand(position * 2);
    }

    public override byte[] GetRelativePositionCommand(int position) {

        return base.GetRelativePositionCommand(position * 2);
    }

    public override byte[] GetLogoCommand(string key, int hExpansion, int vExpansion) {

        byte index;
        byte expansion = 0x00;

        // The expansion byte is 1 for horizontal only, 2 for vertical only, 3 for both, and 0 when
        // neither value exceeds 1.
        if ((hExpansion > 1) && (vExpansion <= 1)) {
            expansion = 0x01;
        } else if ((hExpansion <= 1) && (vExpansion > 1)) {
            expansion = 0x02;
        } else if ((hExpansion > 1) && (vExpansion > 1)) {
            expansion = 0x03;
        }

        try {
            // A plain decimal number selects the slot directly, so "150" gives 150. Numbers above
            // 255 give the invalid slot 0; only FormatException falls back to the character mapping.
            index = byte.Parse(key, NumberStyles.None);
        } catch (FormatException) {
            index = GetLogoIndex(key);
        } catch (OverflowException) {
            index = 0;
        }

        // Slot 0 means the key gave no usable logo, so no command is sent.
        if (index == 0) {
            return new byte[0];
        }

        return new byte[] { 0x1b, 0x1c, 0x70, index, expansion };
    }
}
