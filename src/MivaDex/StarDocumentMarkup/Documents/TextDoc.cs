/*
 * Turns a text source, either a file path or a stream, into output for a chosen format. convertTo
 * reads the whole input into memory, then uses the first MIME type of a semicolon-separated list
 * either to copy the bytes unchanged or to pick a command builder. generateRaster then writes a
 * fixed order: init, paper-present setting, start-of-job drawer and buzzer, font, encoding with
 * text, cut or feed, end-of-job drawer and buzzer, hold print. JobConversionOptions drives every
 * choice and must be set before convertTo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MivaDex.StarDocumentMarkup.Documents {
    public class TextDoc : ICpDocument {
        /// <summary>
        /// When this is set it takes precedence over mFilename, and the finalizer closes it.
        /// </summary>
        private Stream mInputStream;
        private string mFilename = string.Empty;
        /// <summary>
        /// Built once per instance, so EscPosSupportDetector.EnableEscPos is read at construction
        /// time and not on each access.
        /// </summary>
        private string[] mOutputFormats;

        public ConversionOptions JobConversionOptions { get; set; } = new ConversionOptions();

        /// <summary>
        /// Set the filename containing the source data for conversion
        /// </summary>
        public TextDoc(string filename) {
            this.mFilename = filename;
            this.mOutputFormats = GetOutputFormats();
        }

        /// <summary>
        /// The only place that closes the input stream, and it runs only when the object is garbage
        /// collected.
        /// </summary>
        ~TextDoc() {
            if(mInputStream != null) {
                mInputStream.Close();
            }
        }
        /// <summary>
        /// Set the stream containing the source data for conversion
        /// </summary>
        public TextDoc(Stream dataStream) {
            this.mInputStream = dataStream;
            this.mOutputFormats = GetOutputFormats();
        }

        public string[] OutputFormats {
            get { return mOutputFormats; }
        }

        public void convertTo(string outputFormat, Stream resultStream) {
            // Only formats[0] is used, and any text after the first semicolon is ignored.
            string[] formats = outputFormat.Split(';');

            byte[] fileData = null;
            // The input is read before the format is checked, so a missing file or an unreadable
            // stream throws even when the format turns out to be unsupported.
            if (mInputStream != null) {
                fileData = StreamToByteArray(mInputStream);
            }
            else if (!string.IsNullOrEmpty(mFilename)){
                fileData = File.ReadAllBytes(mFilename);
            } else {
                throw new NotSupportedException("Can not generate output if no input source was provided");
            }

            // Lowercasing and trimming make matching ignore case and surrounding spaces, so "
            // Text/Plain ;x" splits into " Text/Plain ", which becomes "text/plain".
            switch (formats[0].ToLower().Trim()) {
                case "text/plain":
                    generateTxt(fileData, resultStream);
                    return;
                case "application/vnd.star.starprnt":
                    generateRaster(fileData, new StarPrntCommandGenerator(), resultStream);
                    return;
                case "application/vnd.star.line":
                    generateRaster(fileData, new LineCommandGenerator(), resultStream);
                    return;
                case "application/vnd.star.starprntcore":
                    generateRaster(fileData, new CommandGenerator(), resultStream);
                    return;
                case "application/vnd.star.linematrix":
                    generateRaster(fileData, new LinematrixCommandGenerator(), resultStream);
                    return;
                // The switch does not consult OutputFormats, so this case runs whether or not the
                // format was listed.
                case "application/vnd.star.escpos":
                    generateRaster(fileData, new EscPosCommandGenerator(), resultStream);
                    return;
                // Nothing is written and no exception is raised, which leaves resultStream empty.
                default:
                    // Unsupported format
                    return;
            }
        }
        private void generateRaster(byte[] txtToProcess, ICommandBuilder commandGenerator, Stream resultStream) {

            // Generate the buzzer start pattern buffer
            var buzzerStartPattern = commandGenerator.GetBuzzerCommand(1, this.JobConversionOptions.BuzzerStartPattern, 200, 200);
            // Generate the buzzer end pattern buffer
            var buzzerEndPattern = commandGenerator.GetBuzzerCommand(1, this.JobConversionOptions.BuzzerEndPattern, 200, 200);
            // Generate the open cash drawer buffer
            var openCashDrawer = commandGenerator.GetOpenCashDrawerCommand(1, 200, 100);
            // Generate the cut paper command buffer
            byte[] cutPaperCommand;
            // With no cut, the job either feeds to the cutter position or gets an empty array, so
            // the later write is a no-op. A Partial cut passes fullCut as false.
            if (this.JobConversionOptions.JobEndCutType == CutType.None) {
                cutPaperCommand = this.JobConversionOptions.JobEndFeedToCutter
                ? commandGenerator.GetFeedPositionCommand(FeedStopPosition.cutter)
                : new byte[0];
            } else {
                cutPaperCommand = commandGenerator.GetCutCommand(this.JobConversionOptions.JobEndFeedToCutter, this.JobConversionOptions.JobEndCutType == CutType.Full);
            }
            // Initialise the printer
            var setupCommand = commandGenerator.GetInitCommand();

            byte[] setFontCommand;
            // Narrow maps to typeface "b", and any other DeviceFont maps to "a".
            if (this.JobConversionOptions.DefaultFont == DeviceFont.Narrow) {
                setFontCommand = commandGenerator.GetFontCommand("b");
            } else {
                setFontCommand = commandGenerator.GetFontCommand("a");
            }
            // The init command goes first so that every later setting follows it.
            resultStream.Write(setupCommand, 0, setupCommand.Length);
            // None skips the command entirely. Valid sends 1, Invalid sends 0, and Default falls
            // through to 255.
            if (this.JobConversionOptions.PaperPresentStatusControlType != PaperPresentStatusControl.None) {
                // Enable / Disable Check Paper Present Option
                byte[] papPresentOptCommand;
                if (this.JobConversionOptions.PaperPresentStatusControlType == PaperPresentStatusControl.Valid) {
                    papPresentOptCommand = commandGenerator.GetPaperPresentStatusCommand(1);
                } else if (this.JobConversionOptions.PaperPresentStatusControlType == PaperPresentStatusControl.Invalid) {
                    papPresentOptCommand = commandGenerator.GetPaperPresentStatusCommand(0);
                } else {
                    papPresentOptCommand = commandGenerator.GetPaperPresentStatusCommand(255);
                }
                resultStream.Write(papPresentOptCommand, 0, papPresentOptCommand.Length);
            }
            // StartOfJob and EndOfJob are exclusive, so the drawer opens at most once, and None
            // opens it never.
            if (this.JobConversionOptions.OpenCashDrawer == DrawerOpenTime.StartOfJob) {
                resultStream.Write(openCashDrawer, 0, openCashDrawer.Length);
            }
            // A pattern value of 0 means the buzzer is not sounded at the start.
            if (this.JobConversionOptions.BuzzerStartPattern != 0) {
                resultStream.Write(buzzerStartPattern, 0, buzzerStartPattern.Length);
            }
            // The font is set after the start-of-job actions and just before the text.
            resultStream.Write(setFontCommand, 0, setFontCommand.Length);

            if (this.JobConversionOptions.SupportUTF8) {
                ProcessUtf8(txtToProcess, commandGenerator, resultStream);
            } else {
                ProcessNorm(txtToProcess, commandGenerator, resultStream);
            }
            // The cut or feed comes after the text, so the whole body prints before the paper is
            // cut.
            resultStream.Write(cutPaperCommand, 0, cutPaperCommand.Length);
            if (this.JobConversionOptions.OpenCashDrawer == DrawerOpenTime.EndOfJob) {
                resultStream.Write(openCashDrawer, 0, openCashDrawer.Length);
            }
            if (this.JobConversionOptions.BuzzerEndPattern != 0) {
                resultStream.Write(buzzerEndPattern, 0, buzzerEndPattern.Length);
            }
            // As with paper present, None sends nothing and Default sends 255.
            if (this.JobConversionOptions.HoldPrintControlType != HoldPrintControl.None) {
                // Enable / Disable Hold Print
                byte[] holdPrintCommand;
                if (this.JobConversionOptions.HoldPrintControlType == HoldPrintControl.Valid) {
                    holdPrintCommand = commandGenerator.GetHoldPrintCommand(1);
                }
                else if (this.JobConversionOptions.HoldPrintControlType == HoldPrintControl.Invalid) {
                    holdPrintCommand = commandGenerator.GetHoldPrintCommand(0);
                }
                else {
                    holdPrintCommand = commandGenerator.GetHoldPrintCommand(255);
                }
                resultStream.Write(holdPrintCommand, 0, holdPrintCommand.Length);
            }
        }

        /// <summary>
        /// Copies from the stream's current position to its end without rewinding. Reading Length
        /// makes streams that do not support seeking fail with NotSupportedException before any
        /// copy starts.
        /// </summary>
        private byte[] StreamToByteArray(Stream inputStream) {
            var results = new MemoryStream();
            _ = inputStream.Length;
            inputStream.CopyTo(results);
            return results.ToArray();
        }
        /// <summary>
        /// These entries can be shown to callers as choices, and the ESC/POS type is appended last
        /// only when the detector enables it.
        /// </summary>
        private string[] GetOutputFormats() {
            var formats = new List<string>();
            formats.Add("application/vnd.star.line");
            formats.Add("application/vnd.star.linematrix");
            formats.Add("application/vnd.star.starprnt");
            formats.Add("application/vnd.star.starprntcore");
            formats.Add("text/plain");
            if (EscPosSupportDetector.EnableEscPos) {
                formats.Add("application/vnd.star.escpos");
            }

            return formats.ToArray();
        }
        /// <summary>
        /// Plain text output is the input bytes written unchanged, with no printer commands added.
        /// </summary>
        private void generateTxt(byte[] inputData, Stream resultStream) {
            resultStream.Write(inputData, 0, inputData.Length);
        }
        /// <summary>
        /// Selects code page 1252 on the device, then decodes the input as UTF-8 and re-encodes it
        /// as Windows-1252. For example "é", stored as the UTF-8 bytes C3 A9, is written as the
        /// single byte E9.
        /// </summary>
        private void ProcessNorm(byte[] data, ICommandBuilder commandGenerator, Stream resultStream) {
            var encodingCommand = commandGenerator.GetCharacterEncodingCommand(CharacterEncoding.cp1252);
            resultStream.Write(encodingCommand, 0, encodingCommand.Length);
            var str = Encoding.UTF8.GetString(data);
            // On .NET Core code page 1252 needs CodePagesEncodingProvider to be registered before
            // GetEncoding(1252) can return it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var encodedText = Encoding.GetEncoding(1252).GetBytes(str);

            resultStream.Write(encodedText, 0, encodedText.Length);
        }
        // The generator's command for using the UTF8 font styles
        private void ProcessUtf8(byte[] data, ICommandBuilder commandGenerator, Stream resultStream) {
            // The input bytes pass through unchanged after the UTF-8 encoding command, with no
            // decoding or validation.
            var encodingCommand = commandGenerator.GetCharacterEncodingCommand(CharacterEncoding.utf8);
            resultStream.Write(encodingCommand, 0, encodingCommand.Length);
            resultStream.Write(data, 0, data.Length);
        }

    }
}
