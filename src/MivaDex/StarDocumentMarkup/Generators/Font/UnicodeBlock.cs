using System.Collections.Generic;

namespace MivaDex.StarDocumentMarkup.Generators.Font {
    /// <summary>
    /// One inclusive range of characters with a width; subBlocks give exceptions inside the range.
    /// </summary>
    internal class UnicodeBlock {
        public string BlockName;
        public char Start;
        public char End;
        public CharacterWidth Width;
        public List<UnicodeBlock> subBlocks;

        public UnicodeBlock() {
        }

        public UnicodeBlock(string blockName, char start, char end, CharacterWidth width) {
            BlockName = blockName;
            Start = start;
            End = end;
            Width = width;
        }
    }
}
