/*
 * Declares the printer command builder contract: each Get method returns the raw bytes for one
 * device command, and the caller decides which arrays to write to an output stream and in what
 * order. The enums are the typed options those methods take, and several of them pin explicit
 * integer values. TextDoc picks one implementation for each output format and writes its init,
 * font, encoding, cut, feed, buzzer, drawer, paper-present and hold-print commands around the job
 * text.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using MivaDex.StarDocumentMarkup;
using MivaDex.StarDocumentMarkup.Generators.Font;

enum TextAlignment { left = 0, right = 1, centre = 2 };
/// <summary>
/// Only unknown and UPCE have explicit values, so the later members count on from UPCE, running
/// from UPCA at 2 to PDF417 at 11.
/// </summary>
enum BarcodeType { unknown = 0, UPCE = 1, UPCA, EAN8, EAN13, Code39, ITF, Code128, Code93, NW7, Qr, PDF417 };
enum LineSpacing { deviceDefault = 0, minimum };
enum FeedStopPosition { tearbar = 0, cutter = 1, blackMark = 2, form = 3 };
enum QrModel { model1 = 0, model2 };
enum QrErrorCorrectionLevel { ecL = 0, ecM, ecQ, ecH };
enum ImageSizeMode { sizeRatio = 0, sizeFixed = 1 };
interface ICommandBuilder {
    uint maxFeedLength { get; }

    IFontMetrics GetFontMetrics(string fixedFontName);
    bool IsEmulationSupported(string emulation);
    byte[] GetInitCommand();
    byte[] GetSpacesCommand(uint count);
    byte[] GetCutCommand(bool feedToCutter, bool fullCut);
    byte[] GetPaperFeedCommand(uint length);
    byte[] GetFeedPositionCommand(FeedStopPosition position);
    byte[] GetFontCommand(string typeface);
    byte[] GetNewLineCommand();
    byte[] GetAlignmentCommand(TextAlignment alignment);
    byte[] GetCharacterExpansionCommand(int width, int height);
    byte[] GetBoldCommand(int bold);
    byte[] GetUnderlineCommand(int underline);
    byte[] GetUpperlineCommand(int upperline);
    byte[] GetNegativeCommand(bool negative);
    byte[] GetUpsideDownCommand(bool upsideDown);
    byte[] GetLogoCommand(string key, int hExpansion, int vExpansion);
    byte[] GetImageCommand(Image<Rgba32> image);
    byte[] GetBarcodeCommand(BarcodeType symbology, string barcodeContent, int height, bool hri, int module, int wideModule, bool feedCutAfterBarcode);
    byte[] GetQrCodeCommand(QrModel model, QrErrorCorrectionLevel level, int cellSize, byte[] barcodeContent, bool feedCutAfterBarcode);
    byte[] GetPdf417Command(ImageSizeMode sizeMode, int columns, int rows, int ecc, int module, int aspect, byte[] data);
    byte[] GetAbsolutePositionCommand(int position);
    byte[] GetRelativePositionCommand(int position);
    byte[] GetCharacterEncodingCommand(CharacterEncoding encoding);
    byte[] GetOpenCashDrawerCommand(int drawerNumber, int onTime, int offTime);
    byte[] GetBuzzerCommand(int buzzerConfiguration, int buzzerPattern, int buzzerOnTime, int buzzerOffTime);
    byte[] GetPaperPresentStatusCommand(int paperPresentStatus);
    byte[] GetHoldPrintCommand(int holdPrintOnOff);
    byte[] GetLineSpacingCommand(LineSpacing spacing);
    byte[] GetFontMagnificationCommand(BaseMagnificationParameter baseMagnification);
}

/// <summary>
/// TextDoc only ever passes utf8 or cp1252, and chooses between them with the SupportUTF8 option.
/// </summary>
enum CharacterEncoding { none = 0, utf8 = 1, cp1252 = 2, cp1251 = 3, cp869 = 4, cp1250 = 5, katakana = 6 };
