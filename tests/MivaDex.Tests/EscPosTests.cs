/*
 * Pins the exact bytes of the ESC/POS generator for a whole text job with drawer, buzzer and cut
 * options, for clamped sizes and times, for barcode and 2D symbol layouts and for packed raster
 * rows. Expected output is either joined from literal byte arrays and strings with Bytes or
 * compared with fixed arrays, so any change in command order or length fails these tests.
 */
using System.Linq;
using System.Text;

using MivaDex.StarDocumentMarkup;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

using static Jobs;

public class EscPosTests
{
    readonly EscPosCommandGenerator generator = new EscPosCommandGenerator();

    [Fact]
    public void TextFileConvertsToEscPosWithTheJobOptions()
    {
        string file = WriteFile(".txt", "Tea\n");
        var options = new ConversionOptions
        {
            OpenCashDrawer = DrawerOpenTime.StartOfJob,
            BuzzerStartPattern = 2,
            BuzzerEndPattern = 1,
            JobEndCutType = CutType.Full,
            PaperPresentStatusControlType = PaperPresentStatusControl.Valid,
            HoldPrintControlType = HoldPrintControl.Valid,
        };

        byte[] init = { 0x1b, 0x40, 0x1b, 0x52, 0x00, 0x1b, 0x1e, 0x46, 0x00, 0x1b, 0x20, 0x00, 0x1d, 0x4c, 0x00, 0x00, 0x1b, 0x32 };
        // The job options add commands in this order: the drawer opens after the init block, the
        // start buzzer and one more command come before the text, and the job-end cut precedes the
        // end buzzer.
        Assert.Equal(Bytes(init,
                new byte[] { 0x1b, 0x70, 0x00, 0x64, 0x32 },
                new byte[] { 0x1b, 0x42, 0x02, 0x04 },
                new byte[] { 0x1b, 0x4d, 0x00 },
                "Tea\n",
                new byte[] { 0x1d, 0x56, 0x41, 0x00 },
                new byte[] { 0x1b, 0x42, 0x01, 0x04 }),
            Convert(file, "application/vnd.star.escpos", options));
        // Under the test runner no entry assembly turns the format on.
        Assert.DoesNotContain("application/vnd.star.escpos", Document.GetOutputTypesFromFileName("a.txt"));
    }

    [Fact]
    public void SizesAndTimesAreClamped()
    {
        // A zero width and an over-large height are clamped rather than rejected, and so are the
        // oversized drawer time and the paper feed length below.
        Assert.Equal(new byte[] { 0x1d, 0x21, 0x07 }, generator.GetCharacterExpansionCommand(0, 9));
        Assert.Equal(new byte[] { 0x1d, 0x21, 0x71 }, generator.GetCharacterExpansionCommand(8, 2));
        Assert.Equal(new byte[] { 0x1b, 0x70, 0x01, 0xff, 0x01 }, generator.GetOpenCashDrawerCommand(2, 1000, 0));
        // A buzzer count of 0 gives no command at all, while a count of 12 is clamped.
        Assert.Empty(generator.GetBuzzerCommand(1, 0, 200, 200));
        Assert.Equal(new byte[] { 0x1b, 0x42, 0x09, 0x09 }, generator.GetBuzzerCommand(1, 12, 1000, 200));
        Assert.Equal(new byte[] { 0x1b, 0x42, 0x01, 0x01 }, generator.GetBuzzerCommand(1, 1, 10, 200));
        Assert.Equal(new byte[] { 0x1b, 0x4a, 0xff }, generator.GetPaperFeedCommand(300));
    }

    [Fact]
    public void BarcodeTypesMapToTheirSystemCodes()
    {
        // Code128 data is sent with a "{B" prefix, so the length byte 0x05 counts "{B123" and not
        // just "123"; UPCA sends its 11 digits as they are.
        Assert.Equal(Bytes(new byte[] { 0x1d, 0x68, 0x50, 0x1d, 0x77, 0x06, 0x1d, 0x48, 0x02, 0x1d, 0x6b, 0x49, 0x05 }, "{B123"),
            generator.GetBarcodeCommand(BarcodeType.Code128, "123", 80, true, 9, 0, false));
        Assert.Equal(Bytes(new byte[] { 0x1d, 0x68, 0x01, 0x1d, 0x77, 0x02, 0x1d, 0x48, 0x00, 0x1d, 0x6b, 0x41, 0x0b }, "01234567890"),
            generator.GetBarcodeCommand(BarcodeType.UPCA, "01234567890", 0, false, 1, 0, false));
        // Index 11 is the system-code byte of the barcode command, which is how NW7 is told apart.
        // QR is not a one-dimensional barcode type, so GetBarcodeCommand returns nothing for it.
        Assert.Equal(0x47, generator.GetBarcodeCommand(BarcodeType.NW7, "A1A", 50, false, 2, 0, false)[11]);
        Assert.Empty(generator.GetBarcodeCommand(BarcodeType.Qr, "1", 50, false, 2, 0, false));
    }

    [Fact]
    public void ImageRowsArePackedEightDotsToAByte()
    {
        // A 10-dot-wide image needs two bytes per row. The black dot at (0,0) sets the high bit of
        // the first byte of row one (0x80), and the dark grey dot at (9,1) prints as black and
        // sets bit 0x40 of the second byte of row two.
        using (var image = new Image<Rgba32>(10, 2, Color.White))
        {
            image[0, 0] = Color.Black;
            image[9, 1] = new Rgba32(100, 100, 100);

            Assert.Equal(new byte[] { 0x1d, 0x76, 0x30, 0x00, 0x02, 0x00, 0x02, 0x00, 0x80, 0x00, 0x00, 0x40 },
                generator.GetImageCommand(image));
        }
    }

    [Fact]
    public void SymbolDataLengthCountsTheThreeFunctionBytes()
    {
        // With 300 data bytes the store command's length field is 300 + 3 = 303, written low byte
        // first as 0x2f, 0x01.
        byte[] data = Encoding.ASCII.GetBytes(new string('7', 300));

        byte[] qr = generator.GetQrCodeCommand(QrModel.model2, QrErrorCorrectionLevel.ecH, 20, data, false);
        Assert.Equal(new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00, 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, 0x10,
                0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x45, 0x33, 0x1d, 0x28, 0x6b, 0x2f, 0x01, 0x31, 0x50, 0x30 },
            qr.Take(33));
        // The 33 setup bytes followed by 300 data bytes put the print command at offset 333.
        Assert.Equal(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 }, qr.Skip(333));

        byte[] pdf = generator.GetPdf417Command(ImageSizeMode.sizeFixed, 40, 1, 9, 1, 9, data);
        Assert.Equal(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x41, 0x1e, 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x42, 0x03,
                0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x43, 0x02, 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x44, 0x08,
                0x1d, 0x28, 0x6b, 0x04, 0x00, 0x30, 0x45, 0x30, 0x08, 0x1d, 0x28, 0x6b, 0x2f, 0x01, 0x30, 0x50, 0x30 },
            pdf.Take(49));
        // PDF417 has 49 setup bytes, so its print command starts at 49 + 300 = 349.
        Assert.Equal(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x51, 0x30 }, pdf.Skip(349));
    }
}
