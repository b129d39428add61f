using System.IO;
using System.Linq;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

using MivaDex.StarDocumentMarkup.Generators.Font;

/// <summary>
/// StarPRNT dialect: stored logos are chosen by a two-byte key and images are sent as one
/// raster block.
/// </summary>
class StarPrntCommandGenerator : CommandGenerator
{
    public StarPrntCommandGenerator()
    {
        _emulationTargetNames = new string[] { "vnd.star.starprnt", "star.starprnt", "starprnt", "vnd.star.starprntcore", "star.starprntcore", "starprntcore" };
    }

    public override byte[] GetLogoCommand(string key, int hExpansion, int vExpansion)
    {
        // Keys must be one or two characters; a single character is padded with a leading '0', so
        // "A" becomes '0','A'. The characters are sent as raw bytes and are not checked.
        if (key.Length == 0 || key.Length > 2) {
            return new byte[0];
        }

        // Expansion is sent as 1 or 2 per axis, not as bit flags as in the line dialects.
        byte expandH = (byte)(hExpansion > 1 ? 0x02 : 0x01);
        byte expandV = (byte)(vExpansion > 1 ? 0x02 : 0x01);
        byte high;
        byte low;

        if (key.Length == 1) {
            high = 0x30;
            low = (byte)(key[0]);
        } else {
            high = (byte)(key[0]);
            low = (byte)(key[1]);
        }

        byte[] commands = { 0x1b, 0x1d, 0x28, 0x4c, 0x06, 0x00, 0x30, 0x45, 
                                high, low, expandH, expandV };

        return commands;
    }

    public override byte[] GetImageCommand(Image<Rgba32> img) 
    {
        // define resulting command buffer
        MemoryStream outputBuffer = new MemoryStream();

        // define commands
        byte xL = (byte)((img.Width + 7) / 8);
        // Height goes little-endian in two bytes, so up to 65535 rows fit in one command; width in
        // bytes is one byte, up to 2040 pixels.
        byte yM = (byte)(img.Height / 256);
        byte yL = (byte)(img.Height % 256);
        byte[] bitImageCommand = { 0x1b, 0x1d, 0x53, 0x01, xL, 0x00, yL, yM, 0x00 };
        outputBuffer.Write(bitImageCommand, 0, bitImageCommand.Length);
        WriteRasterRows(img, outputBuffer);

        return outputBuffer.ToArray();
    }

    /// <summary>
    /// Writes the image row by row, 8 pixels a byte; ESC/POS raster images use the same packing.
    /// </summary>
    internal static void WriteRasterRows(Image<Rgba32> img, Stream outputBuffer)
    {
        byte xL = (byte)((img.Width + 7) / 8);
        // define commands (for each row)
        byte[] imageLine = new byte[xL];

        for (int y = 0; y < img.Height; y++)
        {
            for (int x = 0; x < xL; x++)
            {
                int imgX = x * 8;
                imageLine[x] = 0;

                // process each set of 8 pixels as 1 byte
                for (byte lastBit = 0; lastBit < 8; lastBit++)
                {
                    // Padding bits to the right of the image stay 0 (white).
                    if (imgX + lastBit >= img.Width)
                    {
                        break;
                    }

                    // convert to monochrome, setting bits for ON pixels
                    Rgba32 pixel = img[imgX + lastBit, y];
                    byte val = (byte)((pixel.R + pixel.G + pixel.B) / 3); // Greyscale average.

                    if (val < 128)
                    {
                        imageLine[x] |= (byte)(0x80 >> lastBit);
                    }
                }
            }

            outputBuffer.Write(imageLine, 0, xL);
        }
    }
}
