/*
 * Turns parsed markup tokens into printer command bytes for the body of one job. Print walks the
 * tokens: words collect in mWord, word breaks flush the word and add a space, and tags go to
 * Command. Command ends the pending word for every tag except space, then writes the matching
 * ICommandBuilder command. Line fill is tracked in dots from the current font's metrics times the
 * width magnification, so text wraps before DeviceWidth and images, logos and barcodes start on a
 * fresh line. Text goes out as UTF-8 or through a code page picked per piece of text, and a page
 * command is written only when the page changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

using MivaDex.StarDocumentMarkup.Generators.Font;
using MivaDex.StarDocumentMarkup.Markup;

namespace MivaDex.StarDocumentMarkup.Documents {
    /// <summary>
    /// Writes the body of a markup job: words wrapped to DeviceWidth, line breaks and tags, each
    /// through its ICommandBuilder member.
    /// </summary>
    internal class MarkupPrinter {
        /// <summary>
        /// Lower-cased barcode type names mapped to symbologies; jan8, jan13 and codabar are
        /// aliases of ean8, ean13 and nw7. qrcode and pdf417 are handled separately in Barcode.
        /// </summary>
        private static readonly Dictionary<string, BarcodeType> BarcodeTypes = new Dictionary<string, BarcodeType> {
            { "upce", BarcodeType.UPCE }, { "upca", BarcodeType.UPCA },
            { "ean8", BarcodeType.EAN8 }, { "jan8", BarcodeType.EAN8 },
            { "ean13", BarcodeType.EAN13 }, { "jan13", BarcodeType.EAN13 },
            { "code39", BarcodeType.Code39 }, { "itf", BarcodeType.ITF },
            { "code128", BarcodeType.Code128 }, { "code93", BarcodeType.Code93 },
            { "nw7", BarcodeType.NW7 }, { "codabar", BarcodeType.NW7 }
        };

        private ICommandBuilder mGenerator;
        private ConversionOptions mOptions;
        private Stream mOutput;
        private IFontMetrics mFontMetrics;
        /// <summary>
        /// Width multiplier from the last magnify or plain tag, kept at 1 or more; TextWidth scales
        /// glyph widths by it.
        /// </summary>
        private int mMagnifyWidth = 1;
        // Dots used on the current line.
        private int mLineWidth;
        // Column indent in dots; it stays until a column tag changes it.
        private int mColumnIndent;
        /// <summary>
        /// Characters of the word being built. The word is printed only when a break or a non-space
        /// tag flushes it, so wrapping moves it as one unit.
        /// </summary>
        private StringBuilder mWord = new StringBuilder();
        // Null when the job is sent as UTF-8.
        private DevicePageSelector mPageSelector;
        /// <summary>
        /// Code page last announced to the printer; WriteText compares each matched page with it
        /// and sends a page command only on a change.
        /// </summary>
        private CharacterEncoding mCodePage = CharacterEncoding.none;

        internal MarkupPrinter(ICommandBuilder commandGenerator, ConversionOptions options, Stream output) {
            mGenerator = commandGenerator;
            mOptions = options;
            mOutput = output;
            // The font is chosen the same way as in the job frame's font command, where Narrow
            // gives b and anything else a, so the measured widths match the font the printer
            // starts with.
            mFontMetrics = commandGenerator.GetFontMetrics(options.DefaultFont == DeviceFont.Narrow ? "b" : "a");
            if (!options.SupportUTF8) {
                // On .NET Standard, the code pages need this provider registered first.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                // The pages are handed to the selector in this order.
                mPageSelector = new DevicePageSelector();
                foreach (CharacterEncoding page in new[] { CharacterEncoding.cp1252, CharacterEncoding.cp1251, CharacterEncoding.cp869, CharacterEncoding.cp1250, CharacterEncoding.katakana }) {
                    mPageSelector.AddDevicePage(page);
                }
            }
        }

        internal void Print(List<MarkupToken> tokens) {
            // With UTF-8, the encoding is set once before any text. With code pages, WriteText
            // sends the encoding when it is needed.
            if (mPageSelector == null) {
                Write(mGenerator.GetCharacterEncodingCommand(CharacterEncoding.utf8));
            }
            foreach (MarkupToken token in tokens) {
                if (token.type == MarkupType.word) {
                    mWord.Append(token.data);
                } else if (token.type == MarkupType.wordBreak) {
                    FlushWord();
                    Space();
                } else if (token.type == MarkupType.command) {
                    Command(token.ToCommand());
                }
            }
            // A word still pending after the last token is printed here; without this, trailing
            // text would be dropped.
            FlushWord();
        }

        private void Command(MarkupCommand c) {
            string name = c.command.ToLower();
            // Spaces belong to the current word; every other tag ends it.
            if (name == "space" || name == "sp") {
                // count defaults to 1; e.g. [space count=3] appends three spaces to the current
                // word, so they wrap together with it.
                mWord.Append(' ', IntValue(c, 1, "count", "c"));
                return;
            }
            // Flushing first keeps the tag's bytes after the text that came before it.
            FlushWord();
            switch (name) {
                case "cr":
                case "lf":
                case "crlf":
                    NewLine();
                    break;
                case "align":
                    // right takes precedence over the centre aliases; any other value, or none,
                    // gives left.
                    Write(mGenerator.GetAlignmentCommand(Has(c, "right") ? TextAlignment.right
                        : Has(c, "centre") || Has(c, "center") || Has(c, "middle") ? TextAlignment.centre : TextAlignment.left));
                    break;
                case "bold":
                    // Only the presence of the on key counts; any other form of the tag turns the
                    // style off.
                    Write(mGenerator.GetBoldCommand(Has(c, "on") ? 1 : 0));
                    break;
                case "underline":
                    Write(mGenerator.GetUnderlineCommand(Has(c, "on") ? 1 : 0));
                    break;
                case "upperline":
                    Write(mGenerator.GetUpperlineCommand(Has(c, "on") ? 1 : 0));
                    break;
                case "negative":
                    Write(mGenerator.GetNegativeCommand(Has(c, "on")));
                    break;
                case "invert":
                    Write(mGenerator.GetUpsideDownCommand(Has(c, "on")));
                    break;
                case "magnify":
                case "mag":
                    Magnify(IntValue(c, 1, "width", "w"), IntValue(c, 1, "height", "h"));
                    break;
                case "font":
                    // b is checked before c, and anything else gives font a. The metrics are
                    // swapped too, so later widths use the new font.
                    string font = Has(c, "b") ? "b" : Has(c, "c") ? "c" : "a";
                    Write(mGenerator.GetFontCommand(font));
                    mFontMetrics = mGenerator.GetFontMetrics(font);
                    break;
                case "plain":
                    Write(mGenerator.GetBoldCommand(0));
                    Write(mGenerator.GetUnderlineCommand(0));
                    Write(mGenerator.GetUpperlineCommand(0));
                    Write(mGenerator.GetNegativeCommand(false));
                    Write(mGenerator.GetUpsideDownCommand(false));
                    // plain also resets magnification to 1x1, so line widths are measured at
                    // normal size again.
                    Magnify(1, 1);
                    break;
                case "linespacing":
                    Write(mGenerator.GetLineSpacingCommand(Has(c, "minimum") ? LineSpacing.minimum : LineSpacing.deviceDefault));
                    break;
                case "column":
                case "col":
                case "2col":
                case "two-column":
                    Column(c);
                    break;
                case "fixedwidth":
                case "fw":
                    FixedWidth(c);
                    break;
                case "cut":
                    // The cut feeds to the cutter unless nofeed is given and is partial unless
                    // full is given.
                    Write(mGenerator.GetCutCommand(!Has(c, "nofeed"), Has(c, "full")));
                    break;
                case "feed":
                    // A feed without a length is just a line break.
                    Feed(Value(c, "length"));
                    break;
                case "drawer":
                    // Drawer 2 opens only when the key 2 is present. The timing values match those
                    // of the job frame's drawer command.
                    Write(mGenerator.GetOpenCashDrawerCommand(Has(c, "2") ? 2 : 1, 200, 100));
                    break;
                case "buzzer":
                    Write(mGenerator.GetBuzzerCommand(1, IntValue(c, 1, "count", "c"), 200, 200));
                    break;
                case "image":
                    PrintImage(c);
                    break;
                case "logo":
                    // scale supplies the default for both sw and sh; e.g. scale=2 with sh=1 gives
                    // width 2 and height 1. A logo without key or id prints nothing.
                    int scale = IntValue(c, 1, "scale", "s");
                    string key = Value(c, "key", "id");
                    if (key != null) {
                        Block(mGenerator.GetLogoCommand(key, IntValue(c, scale, "sw"), IntValue(c, scale, "sh")));
                    }
                    break;
                case "barcode":
                case "bc":
                    Barcode(c);
                    break;
                default:
                    // comment, templateArray and unknown tags print nothing.
                    break;
            }
        }

        private void Magnify(int width, int height) {
            Write(mGenerator.GetCharacterExpansionCommand(width, height));
            // A width below 1 is clamped for measuring only; the command still receives the raw
            // value.
            mMagnifyWidth = Math.Max(1, width);
        }

        /// <summary>
        /// Left text at the indent and right text ending at the right edge; when they don't fit,
        /// short in place of left, and when that doesn't fit either, left and right on two lines.
        /// </summary>
        private void Column(MarkupCommand c) {
            // A column tag with no parameters clears the indent and prints nothing.
            if (c.parameters == null) {
                mColumnIndent = 0;
                return;
            }
            string indent = Value(c, "indent");
            if (indent != null) {
                // The indent may be given in dots, mm or percent. A negative indent counts back
                // from the right edge; e.g. -100 with DeviceWidth 576 gives 476.
                mColumnIndent = Length(indent, mOptions.HorizontalResolution);
                if (mColumnIndent < 0) {
                    mColumnIndent += mOptions.DeviceWidth;
                }
            }
            string left = Value(c, "left") ?? string.Empty;
            string right = Value(c, "right") ?? string.Empty;
            string shortLeft = Value(c, "short");
            int rightWidth = TextWidth(right);
            // fits reads mColumnIndent and rightWidth when it is called and checks that indent,
            // text and right text together stay within DeviceWidth.
            Func<string, bool> fits = text => mColumnIndent + TextWidth(text) + rightWidth <= mOptions.DeviceWidth;

            // short replaces left only when left overflows and short fits.
            if (!fits(left) && shortLeft != null && fits(shortLeft)) {
                left = shortLeft;
            }
            // Column output always starts on a line of its own.
            if (mLineWidth > 0) {
                NewLine();
            }
            if (mColumnIndent > 0) {
                Write(mGenerator.GetRelativePositionCommand(mColumnIndent));
            }
            WriteText(left);
            // When even the chosen left text overflows, the right text moves to the next line.
            if (!fits(left)) {
                NewLine();
            }
            // The right text is placed at an absolute position so that it ends at the right edge;
            // Math.Max makes right text wider than the device start at 0.
            Write(mGenerator.GetAbsolutePositionCommand(Math.Max(0, mOptions.DeviceWidth - rightWidth)));
            WriteText(right);
            // The line counts as full, so the next text starts a new line.
            mLineWidth = mOptions.DeviceWidth;
        }

        /// <summary>
        /// Prints text in exactly width characters, cut off (with an ellipsis for ellipsize-type
        /// end) or padded with spaces; width-type full counts double-width characters twice.
        /// </summary>
        private void FixedWidth(MarkupCommand c) {
            string text = Value(c, "text") ?? string.Empty;
            bool full = (Value(c, "width-type", "wt") ?? "half").ToLower() == "full";
            // One width unit is the width of a space. With full width-type, any glyph wider than a
            // space counts as 2.
            int singleWidth = mFontMetrics.GlyphWidth(' ');
            Func<char, int> units = ch => full && mFontMetrics.GlyphWidth(ch) > singleWidth ? 2 : 1;
            // width defaults to the characters left on the line; e.g. DeviceWidth 576, 100 dots
            // used, a 12-dot space and magnify 1 give 476/12 = 39.
            int width = IntValue(c, (mOptions.DeviceWidth - mLineWidth) / (singleWidth * mMagnifyWidth), "width");

            StringBuilder fitted = new StringBuilder();
            int used = 0;
            bool ellipsize = (Value(c, "ellipsize-type", "et") ?? "none").ToLower() == "end";
            foreach (char ch in text) {
                used += units(ch);
            }
            if (used > width) {
                // The room reserves units for the ellipsis; e.g. width 5 with ellipsize end and
                // half width keeps 4 characters, then adds '…'.
                int room = ellipsize ? width - units('…') : width;
                used = 0;
                foreach (char ch in text) {
                    if (used + units(ch) > room) {
                        break;
                    }
                    fitted.Append(ch);
                    used += units(ch);
                }
                if (ellipsize) {
                    fitted.Append('…');
                    used += units('…');
                }
                text = fitted.ToString();
            }
            // The padding fills up to exactly width units, and right alignment puts it before the
            // text.
            string padding = new string(' ', Math.Max(0, width - used));
            PrintText((Value(c, "align") ?? "left").ToLower() == "right" ? padding + text : text + padding);
        }

        private void Feed(string length) {
            if (length == null) {
                NewLine();
                return;
            }
            int dots = Length(length, mOptions.VerticalResolution);
            // Long feeds are split into steps no larger than maxFeedLength; e.g. 300 dots with a
            // limit of 255 gives 255, then 45.
            while (dots > 0) {
                uint step = Math.Min((uint)dots, mGenerator.maxFeedLength);
                Write(mGenerator.GetPaperFeedCommand(step));
                dots -= (int)step;
            }
            mLineWidth = 0;
        }

        /// <summary>
        /// A base64 data URL image, sized by width and min-width, then prepared as ImageDoc does.
        /// Any other url skips the tag.
        /// </summary>
        private void PrintImage(MarkupCommand c) {
            string url = Value(c, "url");
            // Only data URLs are read, and data that does not decode also skips the tag.
            if (url == null || !url.StartsWith("data:")) {
                return;
            }
            DataUrlDecoder dataUrl = new DataUrlDecoder(url);
            if (dataUrl.DecodedData == null) {
                return;
            }
            using (Image<Rgba32> image = Image.Load<Rgba32>(dataUrl.DecodedData)) {
                string widthValue = Value(c, "width", "w");
                // width may be given in dots, mm or percent. min-width can raise it but never
                // lower it.
                int width = widthValue == null ? image.Width : Length(widthValue, mOptions.HorizontalResolution);
                string minWidth = Value(c, "min-width");
                if (minWidth != null) {
                    width = Math.Max(width, Length(minWidth, mOptions.HorizontalResolution));
                }
                // A width of 0, or the image's own width, leaves the size alone. A height of 0 in
                // Resize keeps the aspect ratio. PrepareImage may still scale the image down to
                // DeviceWidth and dither it.
                if (width > 0 && width != image.Width) {
                    image.Mutate(x => x.Resize(width, 0));
                }
                JobFrame.PrepareImage(image, mOptions);
                Block(mGenerator.GetImageCommand(image));
            }
        }

        private void Barcode(MarkupCommand c) {
            string type = (Value(c, "type") ?? string.Empty).ToLower();
            string data = Value(c, "data") ?? string.Empty;
            BarcodeType symbology;
            if (type == "qrcode") {
                string level = (Value(c, "error-correction", "ec") ?? "m").ToLower();
                // QR defaults are model 2, level M and cell size 3; any model value other than 1
                // gives model 2.
                Block(mGenerator.GetQrCodeCommand(IntValue(c, 2, "model") == 1 ? QrModel.model1 : QrModel.model2,
                    level == "l" ? QrErrorCorrectionLevel.ecL : level == "q" ? QrErrorCorrectionLevel.ecQ : level == "h" ? QrErrorCorrectionLevel.ecH : QrErrorCorrectionLevel.ecM,
                    IntValue(c, 3, "cell", "c"), Encoding.UTF8.GetBytes(data), false));
            } else if (type == "pdf417") {
                // Defaults are columns 0, rows 0, ecc 1, module 2 and aspect 3, passed on
                // unchanged.
                Block(mGenerator.GetPdf417Command(ImageSizeMode.sizeFixed, IntValue(c, 0, "columns"), IntValue(c, 0, "rows"),
                    IntValue(c, 1, "ecc"), IntValue(c, 2, "module"), IntValue(c, 3, "aspect"), Encoding.UTF8.GetBytes(data)));
            } else if (BarcodeTypes.TryGetValue(type, out symbology)) {
                // Linear barcodes default to 10 mm high; a type not in BarcodeTypes prints
                // nothing.
                int height = Length(Value(c, "height", "h") ?? "10mm", mOptions.VerticalResolution);
                Block(mGenerator.GetBarcodeCommand(symbology, data, height, Has(c, "hri"),
                    IntValue(c, 2, "module", "m"), IntValue(c, 0, "wide-module", "wm"), false));
            }
        }

        /// <summary>
        /// An image, logo or barcode goes on a line of its own; an empty command moves nothing.
        /// </summary>
        private void Block(byte[] command) {
            // An empty command leaves the line state as it is, so no line break is forced.
            if (command.Length == 0) {
                return;
            }
            if (mLineWidth > 0) {
                NewLine();
            }
            Write(command);
            // The block takes up its own line, so the next text starts at 0 dots.
            mLineWidth = 0;
        }

        private void FlushWord() {
            if (mWord.Length > 0) {
                PrintText(mWord.ToString());
                mWord.Clear();
            }
        }

        /// <summary>
        /// Starts a new line first when the text would pass DeviceWidth.
        /// </summary>
        private void PrintText(string text) {
            int width = TextWidth(text);
            // Wrapping happens only after some text is on the line, so a word wider than
            // DeviceWidth still prints, alone on its line.
            if (mLineWidth > 0 && mLineWidth + width > mOptions.DeviceWidth) {
                NewLine();
            }
            WriteText(text);
            mLineWidth += width;
        }

        private void Space() {
            int width = TextWidth(" ");
            // A space that would overflow becomes the line break instead of being printed.
            if (mLineWidth + width > mOptions.DeviceWidth) {
                NewLine();
                return;
            }
            Write(mGenerator.GetSpacesCommand(1));
            mLineWidth += width;
        }

        private void NewLine() {
            Write(mGenerator.GetNewLineCommand());
            mLineWidth = 0;
        }

        private int TextWidth(string text) {
            return mFontMetrics.StringWidth(text) * mMagnifyWidth;
        }

        /// <summary>
        /// UTF-8, or the first code page that holds the text, preceded by its code page command
        /// whenever the page changes.
        /// </summary>
        private void WriteText(string text) {
            if (mPageSelector == null) {
                Write(Encoding.UTF8.GetBytes(text));
                return;
            }
            // The text is encoded first, so the page it matched is known before the page command
            // is written.
            byte[] encoded = mPageSelector.FindEncodedText(text);
            if (mPageSelector.GetMatchedCodePage() != mCodePage) {
                mCodePage = mPageSelector.GetMatchedCodePage();
                Write(mGenerator.GetCharacterEncodingCommand(mCodePage));
            }
            Write(encoded);
        }

        private void Write(byte[] command) {
            JobFrame.WriteCommand(mOutput, command);
        }

        /// <summary>
        /// Dots, "N mm" times the resolution, or "N%" of DeviceWidth.
        /// </summary>
        private int Length(string value, float dotsPerMillimetre) {
            // e.g. "10mm" at 8 dots/mm gives 80, "50%" of 576 gives 288, and "120" stays 120 dots.
            value = value.Trim().ToLower();
            float scale = 1;
            if (value.EndsWith("%")) {
                scale = mOptions.DeviceWidth / 100f;
                value = value.TrimEnd('%');
            } else if (value.EndsWith("mm")) {
                scale = dotsPerMillimetre;
                value = value.Substring(0, value.Length - 2);
            }
            float number;
            // A number that does not parse leaves number at 0, so the length becomes 0.
            float.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            return (int)Math.Round(number * scale);
        }

        private static bool Has(MarkupCommand c, string key) {
            return c.parameters != null && c.parameters.ContainsKey(key);
        }

        /// <summary>
        /// The value of the first of the keys (a name and its aliases) that the tag gives.
        /// </summary>
        private static string Value(MarkupCommand c, params string[] keys) {
            foreach (string key in keys) {
                // A key given with a null value is skipped, so a later alias can supply the value.
                if (Has(c, key) && c.parameters[key] != null) {
                    return c.parameters[key];
                }
            }
            return null;
        }

        private static int IntValue(MarkupCommand c, int fallback, params string[] keys) {
            int number;
            // A missing or non-integer value yields the fallback.
            return int.TryParse(Value(c, keys), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : fallback;
        }
    }
}
