/*
 * Converts markup with image, logo and barcode tags and compares the output with the commands the
 * generator builds for the same parameters. The static constructor builds one 100 x 50 PNG with a
 * 50-dot diagonal as a quoted data URL that every image tag shares. ImageSize reads the width and
 * height back out of the first StarPRNT raster header, so the width tests can check the sizes the
 * tags resolve to in dots.
 */
using System;
using System.IO;
using System.Text;

using MivaDex.StarDocumentMarkup;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using Xunit;

using static Jobs;

public class MarkupGraphicsTests
{
    static readonly string DataUrl;

    /// <summary>
    /// The diagonal keeps the image from being blank, and the surrounding quotes let the URL sit in
    /// a tag parameter as one value.
    /// </summary>
    static MarkupGraphicsTests()
    {
        using (var image = new Image<Rgba32>(100, 50, Color.White))
        using (var stream = new MemoryStream())
        {
            for (int x = 0; x < 50; x++)
            {
                image[x, x] = Color.Black;
            }
            image.SaveAsPng(stream);
            DataUrl = "\"data:image/png;base64," + System.Convert.ToBase64String(stream.ToArray()) + "\"";
        }
    }

    static byte[] Markup(string markup, string format = "application/vnd.star.starprnt", ConversionOptions options = null)
    {
        return Convert(WriteFile(".stm", markup), format, options);
    }

    [Fact]
    public void ImageLogoAndBarcodesGiveTheirGeneratorCommands()
    {
        var g = new StarPrntCommandGenerator();
        // Decodes the same PNG and resizes it to 288 dots, which is 50% of the default 576-dot
        // width; a height of 0 keeps the 2:1 aspect ratio.
        var resized = Image.Load<Rgba32>(System.Convert.FromBase64String(DataUrl.Split(',')[1].TrimEnd('"')));
        resized.Mutate(x => x.Resize(288, 0));
        byte[] data = Encoding.UTF8.GetBytes("hello");

        byte[] output = Markup(
            "[image: url " + DataUrl + "; width 50%]\n" +
            "[logo: key 7]\n" +
            "[barcode: type code128; data 12345; hri; height 10mm]\n" +
            "[barcode: type qrcode; data hello; ec h]\n" +
            "[bc: type pdf417; data hello]\n");

        // Each tag on its own line adds a "\r\n" after its command. "height 10mm" becomes 80 dots,
        // and the barcode module defaults to 2.
        Assert.Equal(Bytes(g.GetInitCommand(), g.GetFontMagnificationCommand(new ConversionOptions().BaseMagnificationType), g.GetFontCommand("a"),
                g.GetCharacterEncodingCommand(CharacterEncoding.utf8),
                g.GetImageCommand(resized), "\r\n",
                g.GetLogoCommand("7", 1, 1), "\r\n",
                g.GetBarcodeCommand(BarcodeType.Code128, "12345", 80, true, 2, 0, false), "\r\n",
                g.GetQrCodeCommand(QrModel.model2, QrErrorCorrectionLevel.ecH, 3, data, false), "\r\n",
                g.GetPdf417Command(ImageSizeMode.sizeFixed, 0, 0, 1, 2, 3, data), "\r\n",
                g.GetCutCommand(true, false)),
            output);
    }

    [Fact]
    public void LineMatrixBarcodesAndOutOfRangeLogoSlotsAddNothing()
    {
        string text = "A";
        string barcodes = "[barcode: type code128; data 1][barcode: type qrcode; data 1][barcode: type pdf417; data 1][logo: key 300]A";

        // On linematrix, all three barcode types and a logo key of 300 produce no bytes, so the
        // output equals that of plain "A". On line, the out-of-range logo key is dropped as well.
        Assert.Equal(Markup(text, "application/vnd.star.linematrix"), Markup(barcodes, "application/vnd.star.linematrix"));
        Assert.Equal(Markup(text, "application/vnd.star.line"), Markup("[logo: key 300]A", "application/vnd.star.line"));
    }

    [Fact]
    public void DataUrlsTakeAnyMediaTypeAndKeepEscapedLineFeeds()
    {
        // The media type and its parameters in the data URL do not change the decoded image, and
        // "%0A" is decoded to a line feed.
        Assert.Equal(Markup("[image: url " + DataUrl + "]"), Markup("[image: url " + DataUrl.Replace("image/png", "image/x-png;charset=utf-8") + "]"));
        Assert.Equal("a\nb", new DataUrlDecoder("data:text/plain,a%0Ab").Data);
    }

    [Fact]
    public void OtherUrlsAndUnknownBarcodeTypesSkipTheTag()
    {
        // An http URL image and an unknown barcode type are both dropped, leaving only the text.
        Assert.Equal(Markup("A"), Markup("[image: url http://localhost/a.png]A[barcode: type nosuch; data 1]"));
    }

    /// <summary>
    /// Width and height in rows from the StarPRNT raster header of the first image.
    /// </summary>
    static int[] ImageSize(byte[] output)
    {
        int header = IndexOf(output, new byte[] { 0x1b, 0x1d, 0x53, 0x01 });
        // The width byte counts 8-dot bytes, and the height is two bytes, low byte first.
        return new[] { output[header + 4] * 8, output[header + 6] + 256 * output[header + 7] };
    }

    [Fact]
    public void ImageWidthsTakeDotsMillimetresPercentAndMinimum()
    {
        // Widths work out at 8 dots per mm: 20mm gives 160 dots and the height follows at 80. 10%
        // of 576 is 57.6, which is raised to the 200 minimum. 1000 dots with ScaleToFit is cut to
        // 576. With no width, 100 dots are rounded up to 13 bytes, giving 104.
        Assert.Equal(new[] { 160, 80 }, ImageSize(Markup("[image: url " + DataUrl + "; w 20mm]")));
        Assert.Equal(new[] { 40, 20 }, ImageSize(Markup("[image: url " + DataUrl + "; width 40]")));
        Assert.Equal(new[] { 200, 100 }, ImageSize(Markup("[image: url " + DataUrl + "; width 10%; min-width 200]")));
        Assert.Equal(new[] { 576, 288 }, ImageSize(Markup("[image: url " + DataUrl + "; width 1000]", options: new ConversionOptions { ScaleToFit = true })));
        Assert.Equal(new[] { 104, 50 }, ImageSize(Markup("[image: url " + DataUrl + "]")));
    }

    [Fact]
    public void BarcodeHeightTakesDotsOrMillimetres()
    {
        var g = new StarPrntCommandGenerator();

        Assert.True(IndexOf(Markup("[barcode: type ean13; data 123456789012; h 30]"),
            g.GetBarcodeCommand(BarcodeType.EAN13, "123456789012", 30, false, 2, 0, false)) > 0);
        // With VerticalResolution 12, "5mm" gives 60 dots; "module 3" and "wm 4" become the module
        // and width arguments, and "jan8" maps to EAN8.
        Assert.True(IndexOf(Markup("[barcode: type jan8; data 1234567; height 5mm; module 3; wm 4]", options: new ConversionOptions { VerticalResolution = 12 }),
            g.GetBarcodeCommand(BarcodeType.EAN8, "1234567", 60, false, 3, 4, false)) > 0);
    }
}
