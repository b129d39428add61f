/*
 * Tests conversion of text files into printer command streams. Each case writes a text file,
 * converts it to a media type, and compares the result with an expected stream that Bytes
 * assembles, in the order listed, from generator commands, fixed sequences and text. Conversion
 * options add commands around the text. The remaining tests call the generators and Document
 * directly to check output-type lookup, feed positions, the magnification flag and glyph widths.
 */
using System;

using MivaDex.StarDocumentMarkup;
using MivaDex.StarDocumentMarkup.Generators.Font;
using Xunit;

using static Jobs;

public class TextJobTests
{
    /// <summary>
    /// Expected leading sequences of StarPRNT output: init comes first, then the font-a selection,
    /// then the UTF-8 block just before the text, unless options insert commands between them.
    /// </summary>
    static readonly byte[] StarPrntInit = { 0x1b, 0x40, 0x1b, 0x52, 0x00, 0x1b, 0x1e, 0x46, 0x00, 0x1b, 0x20, 0x00, 0x1b, 0x6c, 0x00, 0x1b, 0x7a, 0x01 };
    static readonly byte[] FontA = { 0x1b, 0x69, 0x00, 0x00, 0x1b, 0x1e, 0x46, 0x00 };
    static readonly byte[] Utf8 = { 0x1b, 0x1d, 0x29, 0x55, 0x02, 0x00, 0x30, 0x01, 0x1b, 0x1d, 0x29, 0x55, 0x02, 0x00, 0x40, 0x00 };

    [Fact]
    public void TextFileConvertsToStarPrntWithPartialCutByDefault()
    {
        string file = WriteFile(".txt", "Tea 2.50\n");

        // With default options the stream ends in 0x1b 0x64 0x03, the partial cut named by the
        // test.
        Assert.Equal(Bytes(StarPrntInit, FontA, Utf8, "Tea 2.50\n", new byte[] { 0x1b, 0x64, 0x03 }),
            Convert(file, "application/vnd.star.starprnt"));
    }

    [Theory]
    [InlineData("application/vnd.star.line")]
    [InlineData("application/vnd.star.linematrix")]
    [InlineData("application/vnd.star.starprntcore")]
    public void EachStarFormatFramesTheTextWithItsGenerator(string format)
    {
        string file = WriteFile(".txt", "Tea");
        // Only the plain line format ends in "line", so linematrix gets its own generator and
        // starprntcore falls through to CommandGenerator.
        ICommandBuilder generator = format.EndsWith("line") ? new LineCommandGenerator()
            : format.EndsWith("linematrix") ? new LinematrixCommandGenerator() : new CommandGenerator();

        Assert.Equal(Bytes(generator.GetInitCommand(), generator.GetFontCommand("a"), Utf8, "Tea", generator.GetCutCommand(true, false)),
            Convert(file, format));
    }

    [Fact]
    public void NarrowDefaultFontSelectsTypefaceB()
    {
        var generator = new CommandGenerator();

        // DeviceFont.Narrow turns the font request from "a" into "b"; the rest of the stream
        // matches the default one.
        Assert.Equal(Bytes(generator.GetInitCommand(), generator.GetFontCommand("b"), Utf8, "Tea", generator.GetCutCommand(true, false)),
            Convert(WriteFile(".txt", "Tea"), "application/vnd.star.starprntcore", new ConversionOptions { DefaultFont = DeviceFont.Narrow }));
    }

    [Fact]
    public void PlainTextPassesThroughAndUnknownFormatWritesNothing()
    {
        string file = WriteFile(".txt", "Tea\r\n");

        // The media type matches despite its casing and charset parameter, and plain text comes
        // back byte for byte, CRLF included, with no framing.
        Assert.Equal(Bytes("Tea\r\n"), Convert(file, "Text/Plain; charset=utf-8"));
        Assert.Empty(Convert(file, "application/pdf"));
    }

    [Fact]
    public void JobOptionsAddTheirCommandsInOrder()
    {
        string file = WriteFile(".txt", "Tea");
        var options = new ConversionOptions
        {
            JobEndCutType = CutType.Full,
            JobEndFeedToCutter = false,
            OpenCashDrawer = DrawerOpenTime.EndOfJob,
            BuzzerStartPattern = 2,
            BuzzerEndPattern = 1,
            PaperPresentStatusControlType = PaperPresentStatusControl.Valid,
            HoldPrintControlType = HoldPrintControl.Invalid,
        };

        // Expected order: init, two option sequences, font, UTF-8, text, the full cut without
        // feed, the drawer sequence, then two closing sequences. The two 14-byte sequences differ
        // only in 0x02 versus 0x01, matching BuzzerStartPattern 2 and BuzzerEndPattern 1.
        Assert.Equal(Bytes(StarPrntInit,
                new byte[] { 0x1b, 0x16, 0x14, 0x01 },
                new byte[] { 0x1b, 0x1d, 0x19, 0x11, 0x01, 0x0a, 0x0a, 0x1b, 0x1d, 0x19, 0x12, 0x01, 0x02, 0x00 },
                FontA, Utf8, "Tea",
                new byte[] { 0x1b, 0x64, 0x00 },
                new byte[] { 0x1b, 0x07, 0x14, 0x0a, 0x07 },
                new byte[] { 0x1b, 0x1d, 0x19, 0x11, 0x01, 0x0a, 0x0a, 0x1b, 0x1d, 0x19, 0x12, 0x01, 0x01, 0x00 },
                new byte[] { 0x1b, 0x16, 0x13, 0x00 }),
            Convert(file, "application/vnd.star.starprnt", options));
    }

    [Fact]
    public void DrawerAtStartAndFeedToCutterWithoutCut()
    {
        string file = WriteFile(".txt", "Tea");
        var options = new ConversionOptions { JobEndCutType = CutType.None, OpenCashDrawer = DrawerOpenTime.StartOfJob };

        // StartOfJob moves the drawer sequence from after the cut to right after init, and
        // CutType.None ends the job with the bytes GetFeedPositionCommand returns for cutter.
        Assert.Equal(Bytes(StarPrntInit, new byte[] { 0x1b, 0x07, 0x14, 0x0a, 0x07 }, FontA, Utf8, "Tea", new byte[] { 0x1b, 0x64, 0x74 }),
            Convert(file, "application/vnd.star.starprnt", options));
    }

    [Fact]
    public void WithoutUtf8TextIsSentInCodePage1252()
    {
        string file = WriteFile(".txt", "Café");

        byte[] output = Convert(file, "application/vnd.star.starprnt", new ConversionOptions { SupportUTF8 = false });

        // With SupportUTF8 off, another sequence replaces the UTF-8 block, and é becomes the
        // single code page 1252 byte 0xe9 rather than two UTF-8 bytes.
        Assert.Equal(Bytes(StarPrntInit, FontA, new byte[] { 0x1b, 0x1d, 0x74, 0x20, (byte)'C', (byte)'a', (byte)'f', 0xe9, 0x1b, 0x64, 0x03 }), output);
    }

    [Fact]
    public void OutputTypesComeFromTheExtensionOrMediaType()
    {
        string[] expected = { "application/vnd.star.line", "application/vnd.star.linematrix", "application/vnd.star.starprnt", "application/vnd.star.starprntcore", "text/plain" };

        // The extension match ignores case, and both lookups give the same five types; an unknown
        // extension or media type throws instead of returning an empty list.
        Assert.Equal(expected, Document.GetOutputTypesFromFileName("a.TXT"));
        Assert.Equal(expected, Document.GetOutputTypesFromType("text/plain"));
        Assert.Throws<ArgumentException>(() => Document.GetOutputTypesFromFileName("a.doc"));
        Assert.Throws<ArgumentException>(() => Document.GetOutputTypesFromType("text/html"));
    }

    [Fact]
    public void FeedPositionsMapToTheirCommands()
    {
        var generator = new CommandGenerator();

        // Tearbar and cutter share one command, and blackMark and form share the single byte 0x0c.
        Assert.Equal(new byte[] { 0x1b, 0x64, 0x74 }, generator.GetFeedPositionCommand(FeedStopPosition.tearbar));
        Assert.Equal(new byte[] { 0x1b, 0x64, 0x74 }, generator.GetFeedPositionCommand(FeedStopPosition.cutter));
        Assert.Equal(new byte[] { 0x0c }, generator.GetFeedPositionCommand(FeedStopPosition.blackMark));
        Assert.Equal(new byte[] { 0x0c }, generator.GetFeedPositionCommand(FeedStopPosition.form));
    }

    [Fact]
    public void BaseMagnificationOneAndAHalfSetsItsFlag()
    {
        var options = new ConversionOptions();
        var generator = new CommandGenerator();

        // Byte 7 of the magnification command is 0x00 by default and becomes 0x01 once the text
        // magnification is X1_5.
        Assert.Equal(0x00, generator.GetFontMagnificationCommand(options.BaseMagnificationType)[7]);
        options.BaseMagnificationType.Text = BaseMagnification.X1_5;
        Assert.Equal(0x01, generator.GetFontMagnificationCommand(options.BaseMagnificationType)[7]);
    }

    [Fact]
    public void GlyphWidthsFollowTheBlockOrItsSubBlock()
    {
        IFontMetrics fontA = new CommandGenerator().GetFontMetrics("a");

        // In font a a single-width glyph is 12 dots and a double-width one 24; a sub-block
        // covering the character overrides its block's width.
        Assert.Equal(12, fontA.GlyphWidth('A'));
        Assert.Equal(0, fontA.GlyphWidth('\u0007'));       // Basic Latin's control sub-block
        Assert.Equal(12, fontA.GlyphWidth('\u0100'));      // UnsupportedSgl sub-block
        Assert.Equal(24, fontA.GlyphWidth('\u0101'));      // Double sub-block inside a single block
        Assert.Equal(24, fontA.GlyphWidth('\u3042'));      // Hiragana
        // StringWidth adds the glyph widths: in font b 'A' is 9 and the double-width U+0101 is 18,
        // giving 27.
        Assert.Equal(9 + 18, new CommandGenerator().GetFontMetrics("b").StringWidth("A\u0101"));
        // In linematrix font a, a character that no block holds gets a width of 6.
        Assert.Equal(6, new LinematrixCommandGenerator().GetFontMetrics("a").GlyphWidth('\u3042')); // held by no block
    }
}
