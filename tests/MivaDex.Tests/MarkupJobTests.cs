/*
 * Converts markup to StarPRNT and line output and checks text styling, word wrapping, columns,
 * fixed-width fields, code page switching and parameter parsing. Job builds the expected frame:
 * init, base magnification, font a and the UTF-8 encoding command, then the body, then optionally
 * the default job-end cut. Most expected bodies use the generator's own commands, so the tests fix
 * the order and arguments of commands rather than their bytes.
 */
using System.Linq;
using System.Text;

using MivaDex.StarDocumentMarkup;
using Xunit;

using static Jobs;

public class MarkupJobTests
{
    static byte[] Markup(string markup, string format = "application/vnd.star.starprnt", ConversionOptions options = null)
    {
        return Convert(WriteFile(".stm", markup), format, options);
    }

    /// <summary>
    /// The frame around a UTF-8 markup body, with the default job-end cut when cut is set.
    /// </summary>
    static byte[] Job(ICommandBuilder g, bool cut, params object[] body)
    {
        return Bytes(Bytes(g.GetInitCommand(), g.GetFontMagnificationCommand(new ConversionOptions().BaseMagnificationType),
                g.GetFontCommand("a"), g.GetCharacterEncodingCommand(CharacterEncoding.utf8)),
            Bytes(body), cut ? g.GetCutCommand(true, false) : new byte[0]);
    }

    [Theory]
    [InlineData("application/vnd.star.starprnt")]
    [InlineData("application/vnd.star.line")]
    public void ReceiptTagsGiveTheirCommandsInDocumentOrder(string format)
    {
        // Words are written separately, with a one-space command between them. [plain] turns off
        // bold, underline, upperline, negative and upside-down and resets expansion to 1 x 1, in
        // that order. A bare [font] returns to font a.
        ICommandBuilder g = format.EndsWith("line") ? new LineCommandGenerator() : new StarPrntCommandGenerator();
        string receipt =
            "[align: centre][bold: on]Corner Cafe[bold]\n" +
            "[align]\n" +
            "[underline: on]u[underline] [upperline: on]o[upperline] [negative: on]n[negative] [invert: on]i[invert]\n" +
            "[magnify: width 2; height 2]Big[plain]\n" +
            "[font: b]small[font]\n" +
            "[linespacing: minimum]a[space: count 2]b[linespacing]\n" +
            "[column: left Tea; right 2.50]\n" +
            "[fw: text Hi; width 4]|\n" +
            "[comment: not printed][templateArray: start]\n" +
            "[feed: length 2mm][drawer: 2][buzzer: count 3][cut: full]\n";
        byte[] nl = g.GetNewLineCommand();
        byte[] sp = g.GetSpacesCommand(1);

        // The job is built without the job-end cut because the document's own [cut: full] is its
        // last command before the final new line. The comment and templateArray line leaves only a
        // new line, and "2mm" becomes a 16-dot feed.
        Assert.Equal(Job(g, false,
                g.GetAlignmentCommand(TextAlignment.centre), g.GetBoldCommand(1), "Corner", sp, "Cafe", g.GetBoldCommand(0), nl,
                g.GetAlignmentCommand(TextAlignment.left), nl,
                g.GetUnderlineCommand(1), "u", g.GetUnderlineCommand(0), sp, g.GetUpperlineCommand(1), "o", g.GetUpperlineCommand(0), sp,
                g.GetNegativeCommand(true), "n", g.GetNegativeCommand(false), sp, g.GetUpsideDownCommand(true), "i", g.GetUpsideDownCommand(false), nl,
                g.GetCharacterExpansionCommand(2, 2), "Big", g.GetBoldCommand(0), g.GetUnderlineCommand(0), g.GetUpperlineCommand(0),
                g.GetNegativeCommand(false), g.GetUpsideDownCommand(false), g.GetCharacterExpansionCommand(1, 1), nl,
                g.GetFontCommand("b"), "small", g.GetFontCommand("a"), nl,
                g.GetLineSpacingCommand(LineSpacing.minimum), "a  b", g.GetLineSpacingCommand(LineSpacing.deviceDefault), nl,
                "Tea", g.GetAbsolutePositionCommand(576 - 4 * 12), "2.50", nl,
                "Hi  |", nl,
                nl,
                g.GetPaperFeedCommand(16), g.GetOpenCashDrawerCommand(2, 200, 100), g.GetBuzzerCommand(1, 3, 200, 200), g.GetCutCommand(true, true), nl),
            Markup(receipt, format));
        Assert.Contains("text/vnd.star.markup", Document.GetOutputTypesFromFileName("r.stm"));
    }

    [Fact]
    public void WordsWrapAtTheDeviceWidthWithMagnification()
    {
        var g = new StarPrntCommandGenerator();

        // 384 dots hold 16 cells of font a at double width: "aaaa bbbb cccc " is 15.
        Assert.Equal(Job(g, true, g.GetCharacterExpansionCommand(2, 1), "aaaa", " ", "bbbb", " ", "cccc", " ", "\r\n", "dddd"),
            Markup("[magnify: w 2]aaaa bbbb cccc dddd", options: new ConversionOptions { DeviceWidth = 384 }));
    }

    [Fact]
    public void ColumnsFallBackToShortTextThenToTwoLines()
    {
        var g = new StarPrntCommandGenerator();
        string longLeft = new string('x', 45);

        // 45 characters take 540 dots, so with "9.99" at 528 the left text doesn't fit. The short
        // text is used when one is given, and otherwise the right text moves to a new line.
        Assert.Equal(Job(g, true, "Short", g.GetAbsolutePositionCommand(528), "9.99"),
            Markup("[column: left " + longLeft + "; short Short; right 9.99]"));
        Assert.Equal(Job(g, true, longLeft, "\r\n", g.GetAbsolutePositionCommand(528), "9.99"),
            Markup("[column: left " + longLeft + "; right 9.99]"));
    }

    [Fact]
    public void ColumnIndentStaysUntilResetAndCountsFromTheRightWhenNegative()
    {
        var g = new StarPrntCommandGenerator();

        // "indent 10mm" moves 80 dots and stays for the next column until a bare [column] resets
        // it. "-50%" counts from the right, giving 288. The right text of one cell ends at 576 -
        // 12 = 564.
        Assert.Equal(Job(g, true,
                g.GetRelativePositionCommand(80), "A", g.GetAbsolutePositionCommand(564), "B", "\r\n",
                g.GetRelativePositionCommand(80), "C", g.GetAbsolutePositionCommand(564), "D", "\r\n",
                "\r\n",
                "E", g.GetAbsolutePositionCommand(564), "F", "\r\n",
                g.GetRelativePositionCommand(288), "G", g.GetAbsolutePositionCommand(564), "H"),
            Markup("[column: indent 10mm; left A; right B]\n[column: left C; right D]\n[column]\n[column: left E; right F]\n[column: indent -50%; left G; right H]"));
    }

    [Fact]
    public void FixedWidthCutsOrPadsToTheWidth()
    {
        var g = new StarPrntCommandGenerator();

        // "et end" cuts to 7 cells plus an ellipsis, "align right" pads on the left, and the
        // default just cuts. With "wt full" each kana counts as two cells, so only two fit in 4.
        Assert.Equal(Job(g, true, "HelloWo…", "   Hello", "HelloWor", "あい", "あいう "),
            Markup("[fw: text HelloWorld; width 8; et end][fw: text Hello; width 8; align right][fw: text HelloWorld; width 8]" +
                "[fw: text あいう; width 4; wt full][fw: text あいう; width 4]"));
        // Without a width the text fills the rest of the line: 48 cells less "ab".
        Assert.Equal(Job(g, true, "ab", "c" + new string(' ', 45)), Markup("ab[fw: text c]"));
    }

    [Fact]
    public void WithoutUtf8EachWordTakesTheFirstCodePageThatHoldsIt()
    {
        var g = new StarPrntCommandGenerator();
        // Without UTF-8, "Hello" takes cp1252 and "Привет" takes cp1251. The second "Hello" gets
        // no new encoding command because cp1251 still holds it.
        byte[] cyrillic = CodePagesEncodingProvider.Instance.GetEncoding(1251).GetBytes("Привет");

        byte[] output = Markup("Hello Привет Hello", options: new ConversionOptions { SupportUTF8 = false });

        Assert.Equal(Bytes(g.GetInitCommand(), g.GetFontMagnificationCommand(new ConversionOptions().BaseMagnificationType), g.GetFontCommand("a"),
                g.GetCharacterEncodingCommand(CharacterEncoding.cp1252), "Hello", " ",
                g.GetCharacterEncodingCommand(CharacterEncoding.cp1251), cyrillic, " ", "Hello", g.GetCutCommand(true, false)),
            output);
    }

    [Fact]
    public void KatakanaReplacesUnmappedCharactersButItsPageRejectsThem()
    {
        var katakana = new KatakanaEncoding();

        // An unmapped character becomes '?' (0x3f) in the encoding, but the code page encoder
        // returns null for the whole text instead.
        Assert.Equal(new byte[] { 0xb1, 0x3f }, katakana.GetBytes("ア漢"));
        Assert.True(katakana.GetMaxByteCount(1) >= katakana.GetByteCount("ガ"));
        Assert.Null(new CodePageEncoder(CharacterEncoding.katakana).EncodeText("漢"));
    }

    [Fact]
    public void EscapedSemicolonStaysInTheParameterValue()
    {
        byte[] quoted = Markup("[barcode: type code128; data \"12;34\"]");

        // A quoted value, a backslash-escaped semicolon and both together all keep "12;34" as one
        // data value.
        Assert.Equal(quoted, Markup("[barcode: type code128; data 12\\;34]"));
        Assert.Equal(quoted, Markup("[barcode: type code128; data \"12\\;34\"]"));
    }

    [Fact]
    public void UnknownTagsAreSkipped()
    {
        // Unknown tags, comments and a templateArray end with no start add nothing.
        Assert.Equal(Markup("AB"), Markup("[nosuchtag: x 1]A[comment: y]B[templateArray: end]"));
    }
}
