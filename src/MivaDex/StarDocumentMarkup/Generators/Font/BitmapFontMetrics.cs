/*
 * Gives the printed width in dots of a character or a string for a font where every character
 * takes whole cells. GlyphWidth finds the first table block whose inclusive range holds the
 * character, then the first matching sub-block inside that block. The width of the innermost match
 * becomes two cells, zero or one cell, and a character outside every block takes one cell.
 * StringWidth adds these widths one UTF-16 char at a time, so an empty string measures 0.
 */
using System.Collections.Generic;

namespace MivaDex.StarDocumentMarkup.Generators.Font {
    /// <summary>
    /// Widths in dots of a fixed-cell bitmap font: a character takes 0, 1 or 2 cells as the table
    /// block (or the sub-block inside it) that holds it says.
    /// </summary>
    internal class BitmapFontMetrics : IFontMetrics {
        private int mCellWidth;
        internal List<UnicodeBlock> metricsTable;

        public BitmapFontMetrics(int cellWidth, int lineHeight, int glyphHeight)
            : this(cellWidth, lineHeight, glyphHeight, UnicodeBlockTable.listUnicodeBlock) {
        }

        public BitmapFontMetrics(int cellWidth, int lineHeight, int glyphHeight, UnicodeBlock block)
            : this(cellWidth, lineHeight, glyphHeight, new List<UnicodeBlock> { block }) {
        }

        public BitmapFontMetrics(int cellWidth, int lineHeight, int glyphHeight, List<UnicodeBlock> table) {
            mCellWidth = cellWidth;
            metricsTable = table;
        }

        /// <summary>
        /// Example with cellWidth 12: a character whose block or sub-block is Double gives 24,
        /// Control gives 0, and one matched by no block gives 12.
        /// </summary>
        public int GlyphWidth(char c) {
            UnicodeBlock block = FindBlock(metricsTable, c);
            if (block == null) {
                return mCellWidth;
            }
            UnicodeBlock subBlock = FindBlock(block.subBlocks, c);
            switch ((subBlock ?? block).Width) {
                case CharacterWidth.Double:
                case CharacterWidth.UnsupportedDbl:
                    return mCellWidth * 2;
                case CharacterWidth.Control:
                    return 0;
                default:
                    return mCellWidth;
            }
        }

        public int StringWidth(string sample) {
            int width = 0;
            foreach (char c in sample) {
                width += GlyphWidth(c);
            }
            return width;
        }

        /// <summary>
        /// Blocks are checked in list order, so where ranges overlap the earlier block wins; a null
        /// list finds nothing.
        /// </summary>
        private static UnicodeBlock FindBlock(List<UnicodeBlock> blocks, char c) {
            if (blocks != null) {
                foreach (UnicodeBlock block in blocks) {
                    if (c >= block.Start && c <= block.End) {
                        return block;
                    }
                }
            }
            return null;
        }
    }
}
