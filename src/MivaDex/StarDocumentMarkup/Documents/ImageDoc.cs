using System.IO;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace MivaDex.StarDocumentMarkup.Documents {
    /// <summary>
    /// Converts one PNG, JPEG, GIF or BMP image, from a file name or a stream, into the output
    /// format requested. Each constructor sets only its own source.
    /// </summary>
    public class ImageDoc : ICpDocument {
        private Stream mInputStream;
        private string mFilename = string.Empty;
        private string mMediaType;
        private string[] mOutputFormats;

        public ConversionOptions JobConversionOptions { get; set; } = new ConversionOptions();

        /// <summary>
        /// Set the filename containing the image; its extension gives the media type.
        /// </summary>
        public ImageDoc(string filename) {
            this.mFilename = filename;
            this.mMediaType = Document.media_type(filename);
            this.mOutputFormats = JobFrame.GetOutputFormats(mMediaType);
        }

        /// <summary>
        /// Set the stream containing the image and its media type. The stream may be null when
        /// only OutputFormats is read.
        /// </summary>
        public ImageDoc(Stream dataStream, string mediaType) {
            this.mInputStream = dataStream;
            this.mMediaType = mediaType;
            this.mOutputFormats = JobFrame.GetOutputFormats(mMediaType);
        }

        public string[] OutputFormats {
            get { return mOutputFormats; }
        }

        /// <summary>
        /// The image's own media type passes the input through; an unknown format writes nothing.
        /// </summary>
        public void convertTo(string outputFormat, Stream resultStream) {
            byte[] fileData = JobFrame.ReadInput(mInputStream, mFilename);
            ICommandBuilder commandGenerator = JobFrame.GetGenerator(outputFormat, mMediaType, fileData, resultStream);
            if (commandGenerator == null) {
                return;
            }
            using (Image<Rgba32> image = Image.Load<Rgba32>(fileData)) {
                JobFrame.PrepareImage(image, JobConversionOptions);
                byte[] imageCommand = commandGenerator.GetImageCommand(image);
                JobFrame.Write(commandGenerator, JobConversionOptions, resultStream, true,
                    output => JobFrame.WriteCommand(output, imageCommand));
            }
        }
    }
}
