/*
 * Declares a character width classification enum and a font metrics interface that measures one
 * glyph or a whole string.
 */
namespace MivaDex.StarDocumentMarkup.Generators.Font {
    public enum CharacterWidth {
        Single,
        Double,
        OutOfRange,
        UnsupportedSgl,
        Unknown,
        Control,
        UnsupportedDbl
    };
    public interface IFontMetrics {
        int GlyphWidth(char c);
        int StringWidth(string sample);
    }
}
