/*
 * Defines a fixed lookup table that assigns a CharacterWidth classification to ranges of UTF-16
 * code units in the Basic Multilingual Plane. The table is built once, when the type is first
 * initialized, and is read from a single public static list. Each top-level UnicodeBlock covers
 * one named Unicode block. Its Width is the default for every character in that range. An entry
 * may also carry subBlocks: narrower ranges inside the same block whose Width differs from the
 * block default. For example, Latin Extended-A defaults to Single but lists 0x0101 as Double. Code
 * that needs the width of a character finds its block and then any matching sub-range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MivaDex.StarDocumentMarkup.Generators.Font;

/// <summary>
/// Static holder whose only member is the width table, so no instances exist and all callers share
/// the same list object.
/// </summary>
internal static class UnicodeBlockTable
{
    /// <summary>
    /// Top-level blocks are listed in ascending code order, from 0x0000 up to 0xFFFF, but with
    /// gaps, so some code units fall in no block. One gap is 0x0870 to 0x089F. Another is the
    /// surrogate range 0xD800 to 0xDFFF, which means a surrogate char matches no entry. Start and
    /// End are inclusive; single-character entries such as 0x2010 to 0x2010 rely on that.
    /// Sub-ranges sit inside their parent's range, and the parent Width applies wherever no
    /// sub-range matches. Entries such as 0x2248 in Mathematical Operators break the ascending
    /// order. The field is neither readonly nor copied, so changes made through it are seen by
    /// every reader.
    /// </summary>
    public static List<UnicodeBlock> listUnicodeBlock = new List<UnicodeBlock>
    {
        new UnicodeBlock { BlockName = "Basic Latin", Start = (char)(0x0000), End = (char)(0x007F), Width = CharacterWidth.Single, subBlocks = new List<UnicodeBlock> { new UnicodeBlock { BlockName = "Control", Start = (char)(0x0000), End = (char)(0x001F), Width = CharacterWidth.Control } } },
        new UnicodeBlock { BlockName = "Latin-1 Supplement", Start = (char)(0x0080), End = (char)(0x00FF), Width = CharacterWidth.Single, subBlocks = new List<UnicodeBlock> { new UnicodeBlock { BlockName = "", Start = (char)(0x0080), End = (char)(0x009F), Width = CharacterWidth.UnsupportedSgl } } },
        new UnicodeBlock { BlockName = "Latin Extended-A", Start = (char)(0x0100), End = (char)(0x017F), Width = CharacterWidth.Single, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x100), End = (char)(0x0100), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x101), End = (char)(0x0101), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0108), End = (char)(0x010B), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0112), End = (char)(0x0112), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0113), End = (char)(0x0113), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0114), End = (char)(0x0117), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x011C), End = (char)(0x011D), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0120), End = (char)(0x0125), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0126), End = (char)(0x0127), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x012B), End = (char)(0x012B), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x012C), End = (char)(0x012F), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0132), End = (char)(0x0133), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0134), End = (char)(0x0137), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0138), End = (char)(0x0138), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x013B), End = (char)(0x013C), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x013F), End = (char)(0x0140), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0145), End = (char)(0x0146), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0149), End = (char)(0x014B), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x014C), End = (char)(0x014C), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x014D), End = (char)(0x014D), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x014E), End = (char)(0x014F), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0156), End = (char)(0x0157), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x015C), End = (char)(0x015D), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0166), End = (char)(0x0167), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0168), End = (char)(0x016A), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x016B), End = (char)(0x016B), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x016C), End = (char)(0x016D), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0172), End = (char)(0x0177), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x017F), End = (char)(0x017F), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Latin Extended-B", Start = (char)(0x0180), End = (char)(0x024F), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x0192), End = (char)(0x0192), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01CE), End = (char)(0x01CE), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01D0), End = (char)(0x01D0), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01D2), End = (char)(0x01D2), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01D4), End = (char)(0x01D4), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01D6), End = (char)(0x01D6), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01D8), End = (char)(0x01D8), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01DA), End = (char)(0x01DA), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01DC), End = (char)(0x01DC), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x01F9), End = (char)(0x01F9), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "IPA Extensions", Start = (char)(0x0250), End = (char)(0x02AF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x0251), End = (char)(0x0251), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0261), End = (char)(0x0261), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Spacing Modifier Letters", Start = (char)(0x02B0), End = (char)(0x02FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x02C6), End = (char)(0x02C7), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x02C9), End = (char)(0x02CB), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x02CD), End = (char)(0x02CD), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x02D0), End = (char)(0x02D0), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x02D8), End = (char)(0x02D9), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x02DA), End = (char)(0x02DA), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x02DB), End = (char)(0x02DD), Width = CharacterWidth.Single }
            }
        },
        new UnicodeBlock { BlockName = "Combining Diacritical Marks", Start = (char)(0x0300), End = (char)(0x036F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Greek and Coptic", Start = (char)(0x0370), End = (char)(0x03FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x0384), End = (char)(0x03CE), Width = CharacterWidth.Single }
            }
        },
        new UnicodeBlock { BlockName = "Cyrillic", Start = (char)(0x0400), End = (char)(0x04FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x0401), End = (char)(0x045F), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0490), End = (char)(0x0491), Width = CharacterWidth.Single }
            }
        },
        new UnicodeBlock { BlockName = "Cyrillic Supplement", Start = (char)(0x0500), End = (char)(0x052F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Armenian", Start = (char)(0x0530), End = (char)(0x058F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Hebrew", Start = (char)(0x0590), End = (char)(0x05FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x05D0), End = (char)(0x05EA), Width = CharacterWidth.Single }
            }
        },
        new UnicodeBlock { BlockName = "Arabic", Start = (char)(0x0600), End = (char)(0x06FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Syriac", Start = (char)(0x0700), End = (char)(0x074F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Arabic Supplement", Start = (char)(0x0750), End = (char)(0x077F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Thaana", Start = (char)(0x0780), End = (char)(0x07BF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "NKo", Start = (char)(0x07C0), End = (char)(0x07FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Samaritan", Start = (char)(0x0800), End = (char)(0x083F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Mandaic", Start = (char)(0x0840), End = (char)(0x085F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Syriac Supplement", Start = (char)(0x0860), End = (char)(0x086F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Arabic Extended-A", Start = (char)(0x08A0), End = (char)(0x08FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Devanagari", Start = (char)(0x0900), End = (char)(0x097F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Bengali", Start = (char)(0x0980), End = (char)(0x09FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Gurmukhi", Start = (char)(0x0A00), End = (char)(0x0A7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Gujarati", Start = (char)(0x0A80), End = (char)(0x0AFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Oriya", Start = (char)(0x0B00), End = (char)(0x0B7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tamil", Start = (char)(0x0B80), End = (char)(0x0BFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Telugu", Start = (char)(0x0C00), End = (char)(0x0C7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Kannada", Start = (char)(0x0C80), End = (char)(0x0CFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Malayalam", Start = (char)(0x0D00), End = (char)(0x0D7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Sinhala", Start = (char)(0x0D80), End = (char)(0x0DFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Thai", Start = (char)(0x0E00), End = (char)(0x0E7F), Width = CharacterWidth.Single, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x0E3B), End = (char)(0x0E3E), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x0E5C), End = (char)(0x0E7F), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Lao", Start = (char)(0x0E80), End = (char)(0x0EFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tibetan", Start = (char)(0x0F00), End = (char)(0x0FFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Myanmar", Start = (char)(0x1000), End = (char)(0x109F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Georgian", Start = (char)(0x10A0), End = (char)(0x10FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Hangul Jamo", Start = (char)(0x1100), End = (char)(0x11FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x1100), End = (char)(0x115F), Width = CharacterWidth.UnsupportedDbl }
            }
        },
        new UnicodeBlock { BlockName = "Ethiopic", Start = (char)(0x1200), End = (char)(0x137F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Ethiopic Supplement", Start = (char)(0x1380), End = (char)(0x139F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Cherokee", Start = (char)(0x13A0), End = (char)(0x13FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Unified Canadian Aboriginal Syllabics", Start = (char)(0x1400), End = (char)(0x167F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Ogham", Start = (char)(0x1680), End = (char)(0x169F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Runic", Start = (char)(0x16A0), End = (char)(0x16FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tagalog", Start = (char)(0x1700), End = (char)(0x171F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Hanunoo", Start = (char)(0x1720), End = (char)(0x173F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Buhid", Start = (char)(0x1740), End = (char)(0x175F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tagbanwa", Start = (char)(0x1760), End = (char)(0x177F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Khmer", Start = (char)(0x1780), End = (char)(0x17FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Mongolian", Start = (char)(0x1800), End = (char)(0x18AF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Unified Canadian Aboriginal Syllabics Extended", Start = (char)(0x18B0), End = (char)(0x18FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Limbu", Start = (char)(0x1900), End = (char)(0x194F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tai Le", Start = (char)(0x1950), End = (char)(0x197F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "New Tai Lue", Start = (char)(0x1980), End = (char)(0x19DF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Khmer Symbols", Start = (char)(0x19E0), End = (char)(0x19FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Buginese", Start = (char)(0x1A00), End = (char)(0x1A1F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tai Tham", Start = (char)(0x1A20), End = (char)(0x1AAF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Combining Diacritical Marks Extended", Start = (char)(0x1AB0), End = (char)(0x1AFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Balinese", Start = (char)(0x1B00), End = (char)(0x1B7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Sundanese", Start = (char)(0x1B80), End = (char)(0x1BBF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Batak", Start = (char)(0x1BC0), End = (char)(0x1BFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Lepcha", Start = (char)(0x1C00), End = (char)(0x1C4F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Ol Chiki", Start = (char)(0x1C50), End = (char)(0x1C7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Cyrillic Extended-C", Start = (char)(0x1C80), End = (char)(0x1C8F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Sundanese Supplement", Start = (char)(0x1CC0), End = (char)(0x1CCF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Vedic Extensions", Start = (char)(0x1CD0), End = (char)(0x1CFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Phonetic Extensions", Start = (char)(0x1D00), End = (char)(0x1D7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Phonetic Extensions Supplement", Start = (char)(0x1D80), End = (char)(0x1DBF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Combining Diacritical Marks Supplement", Start = (char)(0x1DC0), End = (char)(0x1DFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Latin Extended Additional", Start = (char)(0x1E00), End = (char)(0x1EFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Greek Extended", Start = (char)(0x1F00), End = (char)(0x1FFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "General Punctuation", Start = (char)(0x2000), End = (char)(0x206F), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2010), End = (char)(0x2010), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2013), End = (char)(0x2015), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2016), End = (char)(0x2016), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2017), End = (char)(0x2022), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2025), End = (char)(0x2025), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2026), End = (char)(0x2026), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2027), End = (char)(0x2027), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2030), End = (char)(0x2030), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2032), End = (char)(0x2033), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2035), End = (char)(0x2035), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2039), End = (char)(0x203A), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x203B), End = (char)(0x203B), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x203E), End = (char)(0x203E), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Superscripts and Subscripts", Start = (char)(0x2070), End = (char)(0x209F), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2074), End = (char)(0x2074), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x207f), End = (char)(0x207f), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2081), End = (char)(0x2084), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Currency Symbols", Start = (char)(0x20A0), End = (char)(0x20CF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x20A7), End = (char)(0x20A7), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x20AC), End = (char)(0x20AC), Width = CharacterWidth.Single }
            }
        },
        new UnicodeBlock { BlockName = "Combining Diacritical Marks for Symbols", Start = (char)(0x20D0), End = (char)(0x20FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Letterlike Symbols", Start = (char)(0x2100), End = (char)(0x214F), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "degrees C", Start = (char)(0x2103), End = (char)(0x2103), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "percentage", Start = (char)(0x2105), End = (char)(0x2105), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "degrees F", Start = (char)(0x2109), End = (char)(0x2109), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2113), End = (char)(0x2113), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2116), End = (char)(0x2116), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2121), End = (char)(0x2121), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2122), End = (char)(0x2122), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2126), End = (char)(0x2126), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x212B), End = (char)(0x212B), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Number Forms", Start = (char)(0x2150), End = (char)(0x218F), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2150), End = (char)(0x2152), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2155), End = (char)(0x215A), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x215F), End = (char)(0x215F), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x216C), End = (char)(0x216F), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x217A), End = (char)(0x218F), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Arrows", Start = (char)(0x2190), End = (char)(0x21FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2190), End = (char)(0x2199), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x21D2), End = (char)(0x21D2), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x21D4), End = (char)(0x21D4), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Mathematical Operators", Start = (char)(0x2200), End = (char)(0x22FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2200), End = (char)(0x2200), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2202), End = (char)(0x2203), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2207), End = (char)(0x2208), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x220B), End = (char)(0x220B), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x220F), End = (char)(0x220F), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2211), End = (char)(0x2212), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2215), End = (char)(0x2215), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2219), End = (char)(0x221A), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x221D), End = (char)(0x221D), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x221E), End = (char)(0x221E), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x221F), End = (char)(0x2220), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2223), End = (char)(0x2223), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2225), End = (char)(0x2225), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2227), End = (char)(0x2228), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2229), End = (char)(0x2229), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x222A), End = (char)(0x222C), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x222E), End = (char)(0x222E), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2234), End = (char)(0x2237), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x223C), End = (char)(0x223D), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x224C), End = (char)(0x224C), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2252), End = (char)(0x2252), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2260), End = (char)(0x2260), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2261), End = (char)(0x2261), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2264), End = (char)(0x2265), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2266), End = (char)(0x2267), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x226a), End = (char)(0x226b), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x226e), End = (char)(0x226f), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2282), End = (char)(0x2283), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2286), End = (char)(0x2287), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2295), End = (char)(0x2295), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2299), End = (char)(0x2299), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x22A5), End = (char)(0x22A5), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x22BF), End = (char)(0x22BF), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2248), End = (char)(0x2248), Width = CharacterWidth.Single }
            }
        },
        new UnicodeBlock { BlockName = "Miscellaneous Technical", Start = (char)(0x2300), End = (char)(0x23FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2310), End = (char)(0x2310), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2312), End = (char)(0x2312), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2320), End = (char)(0x2321), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2329), End = (char)(0x232A), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Control Pictures", Start = (char)(0x2400), End = (char)(0x243F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Optical Character Recognition", Start = (char)(0x2440), End = (char)(0x245F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Enclosed Alphanumerics", Start = (char)(0x2460), End = (char)(0x24FF), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x24B6), End = (char)(0x24CF), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x24EA), End = (char)(0x24FF), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Box Drawing", Start = (char)(0x2500), End = (char)(0x257F), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2500), End = (char)(0x2500), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2502), End = (char)(0x2502), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x250C), End = (char)(0x250C), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2510), End = (char)(0x2510), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2514), End = (char)(0x2514), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2518), End = (char)(0x2518), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x251C), End = (char)(0x251C), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2524), End = (char)(0x2524), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x252C), End = (char)(0x252C), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2534), End = (char)(0x2534), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x253C), End = (char)(0x253C), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x254C), End = (char)(0x254F), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2550), End = (char)(0x256C), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2575), End = (char)(0x257F), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Block Elements", Start = (char)(0x2580), End = (char)(0x259F), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2580), End = (char)(0x2580), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2584), End = (char)(0x2584), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2588), End = (char)(0x2588), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x258C), End = (char)(0x258C), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2590), End = (char)(0x2593), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2596), End = (char)(0x259F), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Geometric Shapes", Start = (char)(0x25A0), End = (char)(0x25FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x25A0), End = (char)(0x25A0), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25A1), End = (char)(0x25A1), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25A2), End = (char)(0x25A2), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25A3), End = (char)(0x25A9), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25B2), End = (char)(0x25B3), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25B6), End = (char)(0x25B7), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25BC), End = (char)(0x25BD), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25C0), End = (char)(0x25C1), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25C6), End = (char)(0x25C8), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25CB), End = (char)(0x25CB), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25CE), End = (char)(0x25D1), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25E2), End = (char)(0x25E5), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x25EF), End = (char)(0x25EF), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Miscellaneous Symbols", Start = (char)(0x2600), End = (char)(0x26FF), Width = CharacterWidth.UnsupportedSgl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "Stars", Start = (char)(0x2605), End = (char)(0x2606), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2609), End = (char)(0x2609), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "Telephone", Start = (char)(0x260E), End = (char)(0x260F), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x261C), End = (char)(0x261C), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x261E), End = (char)(0x261E), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2640), End = (char)(0x2640), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2642), End = (char)(0x2642), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2660), End = (char)(0x2661), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2663), End = (char)(0x2665), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2667), End = (char)(0x266A), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x266C), End = (char)(0x266D), Width = CharacterWidth.Single },
                new UnicodeBlock { BlockName = "", Start = (char)(0x266F), End = (char)(0x266F), Width = CharacterWidth.Double }
            }
        },
        new UnicodeBlock { BlockName = "Dingbats", Start = (char)(0x2700), End = (char)(0x27BF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Miscellaneous Mathematical Symbols-A", Start = (char)(0x27C0), End = (char)(0x27EF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Supplemental Arrows-A", Start = (char)(0x27F0), End = (char)(0x27FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Braille Patterns", Start = (char)(0x2800), End = (char)(0x28FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Supplemental Arrows-B", Start = (char)(0x2900), End = (char)(0x297F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Miscellaneous Mathematical Symbols-B", Start = (char)(0x2980), End = (char)(0x29FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Supplemental Mathematical Operators", Start = (char)(0x2A00), End = (char)(0x2AFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Miscellaneous Symbols and Arrows", Start = (char)(0x2B00), End = (char)(0x2BFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Glagolitic", Start = (char)(0x2C00), End = (char)(0x2C5F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Latin Extended-C", Start = (char)(0x2C60), End = (char)(0x2C7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Coptic", Start = (char)(0x2C80), End = (char)(0x2CFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Georgian Supplement", Start = (char)(0x2D00), End = (char)(0x2D2F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tifinagh", Start = (char)(0x2D30), End = (char)(0x2D7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Ethiopic Extended", Start = (char)(0x2D80), End = (char)(0x2DDF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Cyrillic Extended-A", Start = (char)(0x2DE0), End = (char)(0x2DFF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Supplemental Punctuation", Start = (char)(0x2E00), End = (char)(0x2E7F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "CJK Radicals Supplement", Start = (char)(0x2E80), End = (char)(0x2EFF), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2E81), End = (char)(0x2E81), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2E84), End = (char)(0x2E84), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2E88), End = (char)(0x2E88), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2E8B), End = (char)(0x2E8C), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2E97), End = (char)(0x2E97), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2E9A), End = (char)(0x2E9A), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2EA7), End = (char)(0x2EA7), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2EAA), End = (char)(0x2EAA), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2EAE), End = (char)(0x2EAE), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2EB3), End = (char)(0x2EB3), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2EB6), End = (char)(0x2EB7), Width = CharacterWidth.Unknown },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2EBB), End = (char)(0x2EBB), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2ECA), End = (char)(0x2ECA), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x2EF4), End = (char)(0x2EFF), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Kangxi Radicals", Start = (char)(0x2F00), End = (char)(0x2FDF), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2fd6), End = (char)(0x2FDF), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Ideographic Description Characters", Start = (char)(0x2FF0), End = (char)(0x2FFF), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x2FFC), End = (char)(0x2FFF), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "CJK Symbols and Punctuation", Start = (char)(0x3000), End = (char)(0x303F), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x3018), End = (char)(0x301B), Width = CharacterWidth.UnsupportedDbl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3020), End = (char)(0x3020), Width = CharacterWidth.UnsupportedDbl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x302a), End = (char)(0x303d), Width = CharacterWidth.UnsupportedDbl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x303F), End = (char)(0x303F), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Hiragana", Start = (char)(0x3040), End = (char)(0x309f), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x3040), End = (char)(0x3040), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3094), End = (char)(0x3096), Width = CharacterWidth.UnsupportedDbl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3097), End = (char)(0x3098), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3099), End = (char)(0x309a), Width = CharacterWidth.UnsupportedDbl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x309F), End = (char)(0x309F), Width = CharacterWidth.UnsupportedDbl }
            }
        },
        new UnicodeBlock { BlockName = "Katakana", Start = (char)(0x30a0), End = (char)(0x30ff), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x30a0), End = (char)(0x30a0), Width = CharacterWidth.UnsupportedDbl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x30f7), End = (char)(0x30fa), Width = CharacterWidth.UnsupportedDbl }
            }
        },
        new UnicodeBlock { BlockName = "Bopomofo", Start = (char)(0x3100), End = (char)(0x312f), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x3100), End = (char)(0x3104), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x312a), End = (char)(0x312d), Width = CharacterWidth.UnsupportedDbl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x312e), End = (char)(0x312f), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Hangul Compatibility Jamo", Start = (char)(0x3130), End = (char)(0x318F), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x3130), End = (char)(0x3130), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x318F), End = (char)(0x318F), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Kanbun", Start = (char)(0x3190), End = (char)(0x319f), Width = CharacterWidth.UnsupportedDbl },
        new UnicodeBlock { BlockName = "Bopomofo Extended", Start = (char)(0x31a0), End = (char)(0x31bf), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x31bb), End = (char)(0x31bf), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "CJK Strokes", Start = (char)(0x31c0), End = (char)(0x31ef), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x31e4), End = (char)(0x31ef), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Katakana Phonetic Extensions", Start = (char)(0x31f0), End = (char)(0x31ff), Width = CharacterWidth.UnsupportedDbl },
        new UnicodeBlock { BlockName = "Enclosed CJK Letters and Months", Start = (char)(0x3200), End = (char)(0x32ff), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0x3200), End = (char)(0x321C), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x321F), End = (char)(0x321F), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3220), End = (char)(0x3229), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3231), End = (char)(0x3232), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3239), End = (char)(0x3239), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3248), End = (char)(0x324F), Width = CharacterWidth.UnsupportedSgl },
                new UnicodeBlock { BlockName = "", Start = (char)(0x3260), End = (char)(0x327B), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x327F), End = (char)(0x327F), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x32A3), End = (char)(0x32A8), Width = CharacterWidth.Double },
                new UnicodeBlock { BlockName = "", Start = (char)(0x32FF), End = (char)(0x32FF), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "CJK Compatibility", Start = (char)(0x3300), End = (char)(0x33FF), Width = CharacterWidth.Double },
        new UnicodeBlock { BlockName = "CJK Unified Ideographs Extension A", Start = (char)(0x3400), End = (char)(0x4dbf), Width = CharacterWidth.Double },
        new UnicodeBlock { BlockName = "Yijing Hexagram Symbols", Start = (char)(0x4dc0), End = (char)(0x4dff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "CJK Unified Ideographs", Start = (char)(0x4E00), End = (char)(0x9fff), Width = CharacterWidth.Double },
        new UnicodeBlock { BlockName = "Yi Syllables", Start = (char)(0xa000), End = (char)(0xa48f), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0xa48d), End = (char)(0xa48f), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Yi Radicals", Start = (char)(0xa490), End = (char)(0xa4cf), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0xa4c7), End = (char)(0xa4cf), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Lisu", Start = (char)(0xa4d0), End = (char)(0xa4ff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Vai", Start = (char)(0xa500), End = (char)(0xa63f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Cyrillic Extended-B", Start = (char)(0xa640), End = (char)(0xa69F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Bamum", Start = (char)(0xa6a0), End = (char)(0xa6ff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Modifier Tone Letters", Start = (char)(0xa700), End = (char)(0xa71F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Latin Extended-D", Start = (char)(0xa720), End = (char)(0xa7ff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Syloti Nagri", Start = (char)(0xa800), End = (char)(0xa82f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Common Indic Number Forms", Start = (char)(0xa830), End = (char)(0xa83f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Phags-pa", Start = (char)(0xa840), End = (char)(0xa87f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Saurashtra", Start = (char)(0xa880), End = (char)(0xa8df), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Devanagari Extended", Start = (char)(0xa8e0), End = (char)(0xa8ff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Kayah Li", Start = (char)(0xa900), End = (char)(0xa92f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Rejang", Start = (char)(0xa930), End = (char)(0xa95f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Hangul Jamo Extended-A", Start = (char)(0xa960), End = (char)(0xa97f), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0xa97d), End = (char)(0xa97f), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Javanese", Start = (char)(0xa980), End = (char)(0xa9df), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Myanmar Extended-B", Start = (char)(0xa9e0), End = (char)(0xA9FF), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Cham", Start = (char)(0xaa00), End = (char)(0xaa5F), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Myanmar Extended-A", Start = (char)(0xaa60), End = (char)(0xaa7f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Tai Viet", Start = (char)(0xaa80), End = (char)(0xaadf), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Meetei Mayek Extensions", Start = (char)(0xaae0), End = (char)(0xaaff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Ethiopic Extended-A", Start = (char)(0xab00), End = (char)(0xab2f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Latin Extended-E", Start = (char)(0xab30), End = (char)(0xab6f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Cherokee Supplement", Start = (char)(0xab70), End = (char)(0xabbf), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Meetei Mayek", Start = (char)(0xabc0), End = (char)(0xabff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Hangul Syllables", Start = (char)(0xac00), End = (char)(0xd7af), Width = CharacterWidth.Double },
        new UnicodeBlock { BlockName = "Hangul Jamo Extended-B", Start = (char)(0xd7b0), End = (char)(0xd7ff), Width = CharacterWidth.Unknown },
        new UnicodeBlock { BlockName = "Private Use Area", Start = (char)(0xe000), End = (char)(0xf8ff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "CJK Compatibility Ideographs", Start = (char)(0xf900), End = (char)(0xfaff), Width = CharacterWidth.Double },
        new UnicodeBlock { BlockName = "Alphabetic Presentation Forms", Start = (char)(0xfb00), End = (char)(0xfb4f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Arabic Presentation Forms-A", Start = (char)(0xfb50), End = (char)(0xfdff), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Variation Selectors", Start = (char)(0xfe00), End = (char)(0xfe0f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "Vertical Forms", Start = (char)(0xfe10), End = (char)(0xfe1f), Width = CharacterWidth.UnsupportedDbl, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0xfe1a), End = (char)(0xfe1f), Width = CharacterWidth.UnsupportedSgl }
            }
        },
        new UnicodeBlock { BlockName = "Combining Half Marks", Start = (char)(0xfe20), End = (char)(0xfe2f), Width = CharacterWidth.UnsupportedSgl },
        new UnicodeBlock { BlockName = "CJK Compatibility Forms", Start = (char)(0xfe30), End = (char)(0xfe4f), Width = CharacterWidth.Double },
        new UnicodeBlock { BlockName = "Small Form Variants", Start = (char)(0xfe50), End = (char)(0xfe6f), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0xfe6c), End = (char)(0xfe6f), Width = CharacterWidth.UnsupportedSgl}
            }
        },
        new UnicodeBlock { BlockName = "Arabic Presentation Forms-B", Start = (char)(0xfe70), End = (char)(0xfeff), Width = CharacterWidth.Single },
        new UnicodeBlock { BlockName = "Halfwidth and Fullwidth Forms", Start = (char)(0xff00), End = (char)(0xffef), Width = CharacterWidth.Double, subBlocks = new List<UnicodeBlock>
            {
                new UnicodeBlock { BlockName = "", Start = (char)(0xff00), End = (char)(0xff00), Width = CharacterWidth.UnsupportedSgl},
                new UnicodeBlock { BlockName = "Half-width Katakana", Start = (char)(0xFF61), End = (char)(0xFF9F), Width = CharacterWidth.Single},
                new UnicodeBlock { BlockName = "", Start = (char)(0xFFA0), End = (char)(0xFFDF), Width = CharacterWidth.UnsupportedSgl},
                new UnicodeBlock { BlockName = "", Start = (char)(0xFFE7), End = (char)(0xFFEF), Width = CharacterWidth.UnsupportedSgl}
            }
        },
        new UnicodeBlock { BlockName = "Specials", Start = (char)(0xFFF0), End = (char)(0xFFFF), Width = CharacterWidth.Control }
    };
}
