/*
 * Converts PNG and JPEG files to printer formats and checks the framing, scaling and dithering of
 * the raster output. Expected bytes come from the same generator that the format uses, so
 * PngFileConvertsToInitImageAndCut compares whole jobs, while the other tests read fixed offsets
 * in the StarPRNT output. The conversion itself goes through Jobs.Convert, so each case writes a
 * real file first.
 */
using System.IO;
using System.Linq;

using MivaDex.StarDocumentMarkup;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

using static Jobs;

public class ImageJobTests
{
    /// <summary>
    /// Every test image gets one black dot at (0,0), so even an all-white image has a non-blank
    /// first row.
    /// </summary>
    static byte[] Png(int width, int height, Rgba32 colour)
    {
        using (var image = new Image<Rgba32>(width, height, colour))
        using (var stream = new MemoryStream())
        {
            image[0, 0] = Color.Black;
            image.SaveAsPng(stream);
            return stream.ToArray();
        }
    }

    [Theory]
    [InlineData("application/vnd.star.line")]
    [InlineData("application/vnd.star.linematrix")]
    [InlineData("application/vnd.star.starprnt")]
    [InlineData("application/vnd.star.starprntcore")]
    public void PngFileConvertsToInitImageAndCut(string format)
    {
        byte[] png = Png(20, 30, Color.White);
        string file = WriteFile(".png", png);
        // The checks run in this order because "starprntcore" does not end with "starprnt" and
        // "linematrix" does not end with "line"; each suffix picks exactly one generator.
        ICommandBuilder generator = format.EndsWith("line") ? new LineCommandGenerator()
            : format.EndsWith("linematrix") ? new LinematrixCommandGenerator()
            : format.EndsWith("starprnt") ? new StarPrntCommandGenerator() : new CommandGenerator();
        var options = new ConversionOptions();

        byte[] imageCommand = generator.GetImageCommand(Image.Load<Rgba32>(png));
        // An image job has no character encoding command, unlike a markup job: only init,
        // magnification, font a, the image and the job-end cut.
        Assert.Equal(Bytes(generator.GetInitCommand(), generator.GetFontMagnificationCommand(options.BaseMagnificationType),
                generator.GetFontCommand("a"), imageCommand, generator.GetCutCommand(true, false)),
            Convert(file, format, options));
    }

    [Fact]
    public void JpegConvertsAndItsOwnTypePassesTheBytesThrough()
    {
        string file;
        using (var image = new Image<Rgba32>(16, 8, Color.Black))
        using (var stream = new MemoryStream())
        {
            image.SaveAsJpeg(stream);
            file = WriteFile(".jpg", stream.ToArray());
        }

        byte[] output = Convert(file, "application/vnd.star.starprnt");
        // The 16-dot-wide image gives 2 bytes per row and 8 rows in the raster header, and the
        // all-black first row is two 0xff bytes.
        Assert.Equal(new byte[] { 0x1b, 0x1d, 0x53, 0x01, 0x02, 0x00, 0x08, 0x00, 0x00, 0xff, 0xff }, output.Skip(34).Take(11));
        // Asking for the file's own type returns the input bytes unchanged.
        Assert.Equal(File.ReadAllBytes(file), Convert(file, "image/jpeg"));
        Assert.Contains("image/png", Document.GetOutputTypesFromFileName("logo.png"));
        Assert.Equal(new[] { "application/vnd.star.line", "application/vnd.star.linematrix", "application/vnd.star.starprnt", "application/vnd.star.starprntcore", "image/png" },
            Document.GetOutputTypesFromType("image/png"));
    }

    [Fact]
    public void ScaleToFitShrinksOnlyWiderImagesToTheDeviceWidth()
    {
        string file = WriteFile(".png", Png(800, 40, Color.White));

        // The StarPRNT raster header gives the width in bytes and the height in rows.
        byte[] scaled = Convert(file, "application/vnd.star.starprnt", new ConversionOptions { ScaleToFit = true });
        byte[] unscaled = Convert(file, "application/vnd.star.starprnt");
        byte[] narrow = Convert(file, "application/vnd.star.starprnt", new ConversionOptions { ScaleToFit = true, DeviceWidth = 1000 });

        // With the default 576-dot width, the 800-dot image shrinks to 72 bytes (576 dots) per row
        // and 40 * 576 / 800 = 28.8, giving 29 rows. Unscaled it keeps 800 / 8 = 100 bytes and 40
        // rows, and a 1000-dot device leaves it unscaled because it already fits.
        Assert.Equal(new byte[] { 72, 29, 0 }, new[] { scaled[38], scaled[40], scaled[41] });
        Assert.Equal(new byte[] { 100, 40, 0 }, new[] { unscaled[38], unscaled[40], unscaled[41] });
        Assert.Equal(new byte[] { 100, 40, 0 }, new[] { narrow[38], narrow[40], narrow[41] });
    }

    [Fact]
    public void DitheringTurnsGreyIntoADotPattern()
    {
        string file = WriteFile(".png", Png(64, 64, new Rgba32(110, 110, 110)));

        // Offset 43 is the start of the raster rows, and 8 * 64 bytes cover 64 rows of 64 dots.
        byte[] Rows(bool dither) => Convert(file, "application/vnd.star.starprnt", new ConversionOptions { PerformDither = dither })
            .Skip(43).Take(8 * 64).ToArray();

        // Without dithering this grey falls on the black side of the threshold, so every byte
        // after the first row is solid.
        Assert.All(Rows(false).Skip(8), b => Assert.Equal(0xff, b));
        byte[] dithered = Rows(true);
        int dots = dithered.Sum(b => Enumerable.Range(0, 8).Count(bit => (b >> bit & 1) == 1));
        // Dithering must set between a quarter and three quarters of the 4096 dots, not all or
        // none.
        Assert.InRange(dots, 64 * 64 / 4, 64 * 64 * 3 / 4);
    }
}
