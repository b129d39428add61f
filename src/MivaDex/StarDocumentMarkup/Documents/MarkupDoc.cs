using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Newtonsoft.Json.Linq;

using MivaDex.StarDocumentMarkup.Markup;

namespace MivaDex.StarDocumentMarkup.Documents {
    /// <summary>
    /// Converts one markup document (text/vnd.star.markup), from a file name or a stream, into the
    /// output format requested. Each constructor sets only its own source.
    /// </summary>
    public class MarkupDoc : ICpDocument {
        private const string MediaType = "text/vnd.star.markup";
        private Stream mInputStream;
        private string mFilename = string.Empty;
        private string[] mOutputFormats = JobFrame.GetOutputFormats(MediaType);

        public ConversionOptions JobConversionOptions { get; set; } = new ConversionOptions();

        /// <summary>
        /// Set the filename containing the markup
        /// </summary>
        public MarkupDoc(string filename) {
            this.mFilename = filename;
        }

        /// <summary>
        /// Set the stream containing the markup. The stream may be null when only OutputFormats is
        /// read.
        /// </summary>
        public MarkupDoc(Stream dataStream) {
            this.mInputStream = dataStream;
        }

        public string[] OutputFormats {
            get { return mOutputFormats; }
        }

        /// <summary>
        /// The markup media type passes the input through; an unknown format writes nothing. A
        /// document that holds a [cut] gets no job-end cut or feed.
        /// </summary>
        public void convertTo(string outputFormat, Stream resultStream) {
            byte[] fileData = JobFrame.ReadInput(mInputStream, mFilename);
            ICommandBuilder commandGenerator = JobFrame.GetGenerator(outputFormat, MediaType, fileData, resultStream);
            if (commandGenerator == null) {
                return;
            }
            int unparsedLength;
            List<MarkupToken> tokens = MarkupParser.ParseTokens(ReadText(fileData), out unparsedLength);
            bool hasCut = tokens.Exists(t => t.type == MarkupType.command && t.ToCommand().command.ToLower() == "cut");
            JobFrame.Write(commandGenerator, JobConversionOptions, resultStream, !hasCut,
                output => new MarkupPrinter(commandGenerator, JobConversionOptions, output).Print(tokens));
        }

        /// <summary>
        /// Fills the ${path%format} specifiers of a markup file with values from a JSON file and
        /// writes the markup, as UTF-8, to output, left at position 0. An array block is written
        /// once for each element of its array.
        /// </summary>
        public static void apply_template(string markupFile, string jsonFile, Stream output) {
            JObject data = JObject.Parse(File.ReadAllText(jsonFile));
            int unparsedLength;
            List<MarkupToken> tokens = MarkupParser.ParseTokens(ReadText(File.ReadAllBytes(markupFile)), out unparsedLength);
            StringBuilder result = new StringBuilder();

            foreach (Tuple<List<MarkupToken>, bool> block in MarkupParser.ExpandTemplates(MarkupParser.SplitTemplateArrays(tokens), data)) {
                string text = MarkupParser.ToText(block.Item1);
                List<string> specifiers = ReplacementSpecifierParser.ExtractSpecifiers(text);
                int rows = 1;
                if (block.Item2) {
                    foreach (string specifier in specifiers) {
                        string arrayPath = JsonPathReader.GetPathBeforeArray(data, ReplacementSpecifierParser.SplitOnFirstPercent(specifier).Item1);
                        if (arrayPath != string.Empty) {
                            rows = (data.SelectToken(arrayPath) as JArray)?.Count ?? 1;
                            break;
                        }
                    }
                }
                for (int row = 0; row < rows; row++) {
                    string line = text;
                    foreach (string specifier in specifiers) {
                        line = line.Replace("${" + specifier + "}", FillSpecifier(data, specifier, row));
                    }
                    result.Append(line);
                }
            }
            byte[] mappedJob = Encoding.UTF8.GetBytes(result.ToString());
            output.Write(mappedJob, 0, mappedJob.Length);
            output.Position = 0;
        }

        /// <summary>
        /// A value read through an array takes the row's element, any other its single value; a
        /// path the data lacks gives empty text.
        /// </summary>
        private static string FillSpecifier(JObject data, string specifier, int row) {
            Tuple<string, string> pathAndFormat = ReplacementSpecifierParser.SplitOnFirstPercent(specifier);
            Tuple<List<string>, bool> values = JsonPathReader.CollectValues(data, pathAndFormat.Item1);
            int index = values.Item2 ? row : 0;
            if (index >= values.Item1.Count) {
                return string.Empty;
            }
            if (pathAndFormat.Item2 == string.Empty) {
                return values.Item1[index];
            }
            return NumericFormatter.FormatPrintf("%" + pathAndFormat.Item2, values.Item1[index]);
        }

        /// <summary>
        /// A byte-order mark picks UTF-8 or UTF-16; otherwise the text is UTF-8.
        /// </summary>
        private static string ReadText(byte[] data) {
            using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) {
                return reader.ReadToEnd();
            }
        }
    }
}
