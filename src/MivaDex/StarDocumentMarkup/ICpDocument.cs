/*
 * Declares the option enums that TextDoc reads while generating a job, and the ICpDocument
 * contract. Callers read OutputFormats, assign JobConversionOptions, and then call convertTo with
 * a MIME type and a destination stream.
 */
using System.IO;

namespace MivaDex.StarDocumentMarkup {
    public enum PaperPresentStatusControl {
        Default,
        Valid,
        Invalid,
        None
    };

    public enum DrawerOpenTime {
        None,
        StartOfJob,
        EndOfJob
    }

    public enum CutType {
        None,
        Full,
        Partial
    }

    public enum HoldPrintControl {
        Default,
        Valid,
        Invalid,
        None
    };


    public interface ICpDocument {
        string[] OutputFormats { get; }

        ConversionOptions JobConversionOptions { set; }

        void convertTo(string outputFormat, Stream resultStream);
    }
}
