/*
 * Declares public enums for the device font and the base magnification, plus an internal
 * MarkupType enum whose none value is zero.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace MivaDex.StarDocumentMarkup {
    public enum DeviceFont {
        Standard,
        Narrow
    }

    public enum BaseMagnification {
        Standard,
        X1_5
    };

}

namespace MivaDex.StarDocumentMarkup.Markup {
    internal enum MarkupType { none = 0, incomplete, command, word, wordBreak }
}
