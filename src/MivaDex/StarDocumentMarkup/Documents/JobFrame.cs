using System;
using System.Collections.Generic;
using System.IO;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Processing.Processors.Dithering;

namespace MivaDex.StarDocumentMarkup.Documents {
    /// <summary>
    /// What ImageDoc and MarkupDoc share: their output formats, the generator for each format,
    /// image preparation and the job frame, written in the same order as TextDoc.generateRaster.
    /// </summary>
    internal static class JobFrame {
        /// <summary>
        /// TextDoc's formats in its order, with the document's own media type in place of
        /// text/plain.
        /// </summary>
        internal static string[] GetOutputFormats(string inputMediaType) {
            var formats = new List<string>();
            formats.Add("application/vnd.star.line");
            formats.Add("application/vnd.star.linematrix");
            formats.Add("application/vnd.star.starprnt");
            formats.Add("application/vnd.star.starprntcore");
            formats.Add(inputMediaType);
            if (EscPosSupportDetector.EnableEscPos) {
                formats.Add("application/vnd.star.escpos");
            }
            return formats.ToArray();
        }

        /// <summary>
        /// The generator for a format; only the part before the first ';' counts, trimmed and
        /// lower-cased, as in TextDoc. The document's own media type writes the input through and,
        /// like an unknown format, gives null.
        /// </summary>
        internal static ICommandBuilder GetGenerator(string outputFormat, string inputMediaType, byte[] fileData, Stream resultStream) {
            string format = outputFormat.Split(';')[0].ToLower().Trim();
            if (format == inputMediaType) {
                resultStream.Write(fileData, 0, fileData.Length);
                return null;
            }
            switch (format) {
                case "application/vnd.star.starprnt":
                    return new StarPrntCommandGenerator();
                case "application/vnd.star.line":
                    return new LineCommandGenerator();
                case "application/vnd.star.starprntcore":
                    return new CommandGenerator();
                case "application/vnd.star.linematrix":
                    return new LinematrixCommandGenerator();
                case "application/vnd.star.escpos":
                    return new EscPosCommandGenerator();
                default:
                    return null;
            }
        }

        /// <summary>
        /// A stream takes precedence over a file name, as in TextDoc.
        /// </summary>
        internal static byte[] ReadInput(Stream inputStream, string filename) {
            if (inputStream != null) {
                var results = new MemoryStream();
                inputStream.CopyTo(results);
                return results.ToArray();
            }
            if (!string.IsNullOrEmpty(filename)) {
                return File.ReadAllBytes(filename);
            }
            throw new NotSupportedException("Can not generate output if no input source was provided");
        }

        /// <summary>
        /// Scales an image wider than the device down to its width, then dithers it to black and
        /// white, as the options ask.
        /// </summary>
        internal static void PrepareImage(Image<Rgba32> image, ConversionOptions options) {
            if (options.ScaleToFit && image.Width > options.DeviceWidth) {
                image.Mutate(x => x.Resize(options.DeviceWidth, 0));
            }
            if (options.PerformDither) {
                image.Mutate(x => x.BinaryDither(KnownDitherings.FloydSteinberg));
            }
        }

        /// <summary>
        /// Writes init, paper-present setting, start drawer and buzzer, base magnification, font,
        /// the body, the job-end cut or feed (when jobEndCut), end drawer and buzzer, hold-print.
        /// </summary>
        internal static void Write(ICommandBuilder commandGenerator, ConversionOptions options, Stream resultStream, bool jobEndCut, Action<Stream> writeBody) {
            var openCashDrawer = commandGenerator.GetOpenCashDrawerCommand(1, 200, 100);
            WriteCommand(resultStream, commandGenerator.GetInitCommand());
            if (options.PaperPresentStatusControlType != PaperPresentStatusControl.None) {
                WriteCommand(resultStream, commandGenerator.GetPaperPresentStatusCommand(ControlValue((int)options.PaperPresentStatusControlType)));
            }
            if (options.OpenCashDrawer == DrawerOpenTime.StartOfJob) {
                WriteCommand(resultStream, openCashDrawer);
            }
            if (options.BuzzerStartPattern != 0) {
                WriteCommand(resultStream, commandGenerator.GetBuzzerCommand(1, options.BuzzerStartPattern, 200, 200));
            }
            WriteCommand(resultStream, commandGenerator.GetFontMagnificationCommand(options.BaseMagnificationType));
            WriteCommand(resultStream, commandGenerator.GetFontCommand(options.DefaultFont == DeviceFont.Narrow ? "b" : "a"));

            writeBody(resultStream);

            if (jobEndCut && options.JobEndCutType != CutType.None) {
                WriteCommand(resultStream, commandGenerator.GetCutCommand(options.JobEndFeedToCutter, options.JobEndCutType == CutType.Full));
            } else if (jobEndCut && options.JobEndFeedToCutter) {
                WriteCommand(resultStream, commandGenerator.GetFeedPositionCommand(FeedStopPosition.cutter));
            }
            if (options.OpenCashDrawer == DrawerOpenTime.EndOfJob) {
                WriteCommand(resultStream, openCashDrawer);
            }
            if (options.BuzzerEndPattern != 0) {
                WriteCommand(resultStream, commandGenerator.GetBuzzerCommand(1, options.BuzzerEndPattern, 200, 200));
            }
            if (options.HoldPrintControlType != HoldPrintControl.None) {
                WriteCommand(resultStream, commandGenerator.GetHoldPrintCommand(ControlValue((int)options.HoldPrintControlType)));
            }
        }

        internal static void WriteCommand(Stream resultStream, byte[] command) {
            resultStream.Write(command, 0, command.Length);
        }

        /// <summary>
        /// Both control settings are declared Default, Valid, Invalid: Valid sends 1, Invalid 0 and
        /// Default 255, as in TextDoc.
        /// </summary>
        private static int ControlValue(int setting) {
            return setting == (int)HoldPrintControl.Valid ? 1 : setting == (int)HoldPrintControl.Invalid ? 0 : 255;
        }
    }
}
