/*
 * Applies JSON data to markup templates and checks both the expanded text and the printed StarPRNT
 * bytes. Placeholders take a dotted path into the data and an optional printf-style format, and a
 * templateArray block, or a line outside a block that uses an array path, is written once for each
 * array item. FormatPrintf is also checked on its own against flags, widths and precision.
 */
using System;
using System.IO;
using System.Text;

using MivaDex.StarDocumentMarkup;
using Xunit;

using static Jobs;

public class TemplateTests
{
    const string Receipt =
        "${shop}\n" +
        "[templateArray: start]\n" +
        "[column: left ${items.name}; right ${items.price%.2lf}]\n" +
        "[templateArray: end]\n" +
        "Total ${total%08.2lf}\n";

    const string Data = "{\"shop\":\"Corner Cafe\",\"total\":9.5,\"items\":[{\"name\":\"Tea\",\"price\":2.5},{\"name\":\"Cake\",\"price\":3},{\"name\":\"Bun\",\"price\":4}]}";

    static byte[] Apply(string template, string json, string format)
    {
        var output = new MemoryStream();
        Document.ConvertFileWithApplyTemplate(WriteFile(".stm", template), WriteFile(".json", json), output, format, null);
        return output.ToArray();
    }

    static string ApplyText(string template, string json)
    {
        return Encoding.UTF8.GetString(Apply(template, json, "text/vnd.star.markup"));
    }

    [Fact]
    public void ArrayBlockIsWrittenOnceForEachItem()
    {
        // Prices are formatted with "%.2lf", so 3 becomes "3.00", and "%08.2lf" pads 9.5 to eight
        // characters as "00009.50".
        Assert.Equal("Corner Cafe\n" +
            "[column: left Tea; right 2.50]\n" +
            "[column: left Cake; right 3.00]\n" +
            "[column: left Bun; right 4.00]\n" +
            "Total 00009.50\n",
            ApplyText(Receipt, Data));

        var g = new StarPrntCommandGenerator();
        byte[] printed = Apply(Receipt, Data, "application/vnd.star.starprnt");
        // Each row's right text ends at the 576-dot edge: four 12-dot cells gives 528.
        Assert.True(IndexOf(printed, Bytes("Cake", g.GetAbsolutePositionCommand(576 - 48), "3.00")) > 0);
        Assert.True(IndexOf(printed, Bytes("Bun", g.GetAbsolutePositionCommand(576 - 48), "4.00")) > 0);
    }

    [Fact]
    public void NestedPathsAndArrayLinesOutsideABlockRepeatToo()
    {
        // The "- ${order.items.name}" line repeats for each of the two items with no templateArray
        // block.
        Assert.Equal("Order 12\n- Tea\n- Cake\n.",
            ApplyText("Order ${order.id}\n- ${order.items.name}\n.", "{\"order\":{\"id\":12,\"items\":[{\"name\":\"Tea\"},{\"name\":\"Cake\"}]}}"));
    }

    [Fact]
    public void MissingPathGivesEmptyTextAndABadFormatThrows()
    {
        // A missing path, or a path into a string value, gives empty text even when it has a
        // format. An unknown conversion, or "%d" on a string, throws ArgumentException.
        Assert.Equal("[] []", ApplyText("[${nothing}] [${nothing%d}]", Data));
        Assert.Equal("[]", ApplyText("[${shop.name}]", Data));
        Assert.Throws<ArgumentException>(() => ApplyText("${total%q}", Data));
        Assert.Throws<ArgumentException>(() => ApplyText("${shop%d}", Data));
    }

    [Theory]
    [InlineData("%-6d", 42, "42    ")]
    [InlineData("%+d", 42, "+42")]
    [InlineData("% d", 42, " 42")]
    [InlineData("%05d", -42, "-0042")]
    [InlineData("%.4d", 42, "0042")]
    [InlineData("%u", 7, "7")]
    [InlineData("%x", 255, "ff")]
    [InlineData("%#X", 255, "0XFF")]
    [InlineData("%#08lx", 255, "0x000000ff")]
    [InlineData("%f", 2.5, "2.500000")]
    [InlineData("%08.2lf", -3.14159, "-0003.14")]
    [InlineData("%+.1f", 2.25, "+2.2")]
    [InlineData("%7.2lf", 3, "   3.00")]
    public void PrintfFlagsWidthsAndPrecision(string format, double value, string expected)
    {
        Assert.Equal(expected, NumericFormatter.FormatPrintf(format, value));
    }
}
