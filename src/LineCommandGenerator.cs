using System;
using System.Globalization;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

using MivaDex.StarDocumentMarkup.Generators.Font;

/// <summary>
/// Line mode dialect: the base commands plus numbered stored logos, and it also accepts the
/// StarPRNT core emulation names.
/// </summary>
class LineCommandGenerator : CommandGenerator
{
    public LineCommandGenerator()
    {
        _emulationTargetNames = new string[] { "vnd.star.line", "star.line", "line", "vnd.star.starprntcore", "star.starprntcore", "starprntcore" };
    }

    /// <summary>
    /// Same mapping as the line matrix generator: "42" gives 42, " A" gives 133 and "!!" gives 196.
    /// 0 means invalid.
    /// </summary>
    private byte GetLogoIndex(string index){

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
            low  = (byte)(index[0]);
        } else {
            high = (byte)(index[0]);
            low  = (byte)(index[1]);
        }

        if ((high >= 0x30)&&(high <= 0x39)) {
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
    /// Either axis above 1 sets its expansion bit; horizontal is 1, vertical 2 and both 3.
    /// </summary>
    public override byte[] GetLogoCommand(string key, int hExpansion, int vExpansion)
    {
        byte index;
        byte expansion = 0x00;

        if ((hExpansion > 1) && (vExpansion <= 1)) {
            expansion = 0x01;
        } else if ((hExpansion <= 1) && (vExpansion > 1)) {
            expansion = 0x02;
        } else if ((hExpansion > 1) && (vExpansion > 1)) {
            expansion = 0x03;
        }

        try {
            // Numeric text is taken as the slot number; text that is not a number falls back to
            // the character mapping. Values over 255 give the invalid slot 0.
            index = byte.Parse(key, NumberStyles.None);
        } catch (FormatException) {
            index = GetLogoIndex(key);
        } catch (OverflowException) {
            index = 0;
        }

        if (index == 0) {
            return new byte[0];
        } 

        return new byte[] { 0x1b, 0x1c, 0x70, index, expansion };
    }

}
