using System;
using System.Collections.Generic;
using System.Text;

internal class KatakanaEncoding : Encoding
{
	/// <summary>
	/// The code page number only identifies this encoding to the Encoding base class.
	/// </summary>
	public KatakanaEncoding()
	  : base(990002, new EncoderReplacementFallback(), new DecoderReplacementFallback())
	{
	}

	public override Encoder GetEncoder()
	{
		// One encoder is cached and reused, so its fallback buffer is shared across calls on this
		// instance.
		if (this.mEncoder == null)
		{
			this.mEncoder = new KatakanaEncoder(EncoderFallback);
		}

		return this.mEncoder;
	}

	public override Decoder GetDecoder()
	{
		return this.mDecoder;
	}

	public override int GetByteCount(char[] chars, int index, int count)
	{
		return this.GetEncoder().GetByteCount(chars, index, count, false);
	}

	public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
	{
		return this.GetEncoder().GetBytes(chars, charIndex, charCount, bytes, byteIndex, false);
	}

	public override int GetCharCount(byte[] bytes, int index, int count)
	{
		return this.GetDecoder().GetCharCount(bytes, index, count, false);
	}

	public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
	{
		return this.GetDecoder().GetChars(bytes, byteIndex, byteCount, chars, charIndex, false);
	}

	public override int GetMaxByteCount(int charCount)
	{
		// Voiced kana such as 'ガ' take two bytes, the most any char maps to.
		return charCount * 2;
	}

	public override int GetMaxCharCount(int byteCount)
	{
		return byteCount;
	}

	private Encoder mEncoder;
	private Decoder mDecoder = new KatakanaDecoder();
}

internal class KatakanaDecoder : Decoder
{
	/// <summary>
	/// ePOS-Print API is Japanese page(pId:7).
	/// Explanation in this class specify Japanese page.
	/// It is necessary to consider something involving for
	/// adding new encoding language in StarDocumentMarkup.   
	/// </summary>
	public override int GetCharCount(byte[] bytes, int index, int count)
	{
		// 1byte code is returned as it is(Lacking codes are returned by other functions), so byte length is not changed.
		return count; // same char(unicode) length.
	}
	
	/// <summary>
	/// Decodes one byte to one char: 0x00–0x7E as ASCII, 0xA1–0xDF to U+FF61–U+FF9F, 0x7F to '░',
	/// and everything else to a space.
	/// </summary>
	public override int GetChars(byte[] bytes, int byteIndexStart, int byteCount,
	  char[] chars, int charIndexStart)
	{
#pragma warning disable IDE0018 // 変数の宣言はインライン化できます
#pragma warning disable IDE0054 // コンパウンド代入を使用する

		for (int i = 0; i < byteCount; i++)
		{
			byte b = bytes[byteIndexStart + i];
			
			// single byte 
			// 0x00～0x7E 
			// half-width katakana    0xA1～0xDF

			// replaced byte 
			// 0xF4～0xF5   filled with space code(0x20).
			// 0x86～0x87   filled with space code(0x20).
			// 0x89～0x97   filled with space code(0x20).
			// 0x9E～0x9F   filled with space code(0x20).

			if (b >= 0x00 && b <= 0x7E)
			{
				chars[charIndexStart + i] =(char)b;
			}
			else if (b >= 0xF4 && b <= 0xF5)
			{
				chars[charIndexStart + i] = (char)0x20; // space
			}
			else if (b >= 0x86 && b <= 0x87)
			{
				chars[charIndexStart + i] = (char)0x20; // space
			}
			else if (b >= 0x89 && b <= 0x97)
			{
				chars[charIndexStart + i] = (char)0x20; // space
			}
			else if (b >= 0x9E && b <= 0x9F)
			{
				chars[charIndexStart + i] = (char)0x20; // space
			}
			else if (b == 0x7F)
			{
				chars[charIndexStart + i] = '░'; // no entry
			}
			else if (b >= 0x80 && b <= 0x9F)
			{
				chars[charIndexStart + i] = (char)0x20; // space
			}
			else if (b == 0xA0)
			{
				chars[charIndexStart + i] = (char)0x20; // space
			}
			else if (b >= 0xA1 && b <= 0xDF)
			{
				// Example: 0xB1 gives 0xFF61 + 0x10 = U+FF71, half-width 'ｱ'.
				chars[charIndexStart + i] = (char)(0xff61 + (b - 0xa1));    // half-width katakana
			}
			else
			{
				chars[charIndexStart + i] = (char)0x20; // space
			}

		}
#pragma warning restore IDE0054 // コンパウンド代入を使用する
#pragma warning restore IDE0018 // 変数の宣言はインライン化できます
		return byteCount;
	}
}

internal class KatakanaEncoder : Encoder
{
	internal KatakanaEncoder(EncoderFallback fallback)
	{
		mFallback = fallback;
		initMappings();
	}

	public override int GetByteCount(char[] charArray, int index, int count, bool flush)
	{
		int byteLength = 0;

		// This must count the same bytes as GetBytes, since Encoding.GetBytes sizes its output
		// from this result.
		for (int i = index; i < index + count; i++)
		{
			byte[] match = getMappingForChar(charArray[i]);
			if (match != null)
			{
				byteLength += match.Length;
			}
			else
			{
				if (mFallbackBuffer == null)
				{
					mFallbackBuffer = mFallback.CreateFallbackBuffer();
				}

				// An unmapped char is counted as the fallback's replacement char.
				if (mFallbackBuffer.Fallback(charArray[i], i))
				{
					match = getMappingForChar(mFallbackBuffer.GetNextChar());
					if (match != null)
					{
						byteLength += match.Length;
					}
				}
			}
		}

		return byteLength;
	}

	public override int GetBytes(char[] charArray, int charIndex, int charCount, byte[] destination, int arrayIndex, bool flush)
	{
		int bytesUsed = arrayIndex;

		for (int i = charIndex; i < charIndex + charCount; i++)
		{
			byte[] match = getMappingForChar(charArray[i]);
			if (match != null)
			{
				match.CopyTo(destination, bytesUsed);
				bytesUsed += match.Length;
			}
			else
			{
				if (mFallbackBuffer == null)
				{
					mFallbackBuffer = mFallback.CreateFallbackBuffer();
				}

				if (mFallbackBuffer.Fallback(charArray[i], i))
				{
					match = getMappingForChar(mFallbackBuffer.GetNextChar());
					if (match != null)
					{
						match.CopyTo(destination, bytesUsed);
						bytesUsed += match.Length;
					}
				}
			}
		}

		return bytesUsed - arrayIndex;
	}

	private byte[] getMappingForChar(char ch)
	{
			// 0x20–0x7F pass through as single bytes; control codes below 0x20 are not mapped and
			// are dropped.
			if (ch >= 0x20 && ch <= 0x7F)
			{
				return new byte[] { (byte)ch };
			}
			else if (this.mMapping.ContainsKey(ch))
			{
				return this.mMapping[ch];
			}
			else
			{
				return null;
			}
	}

	/// <summary>
	/// ePOS-Print API is Japanese page(pId:7).
	/// Explanation in this class specify Japanese page.
	/// It is necessary to consider something involving for
	/// adding new encoding language in StarDocumentMarkup module.   
	/// </summary>
	private void initMappings()
	{
#pragma warning disable IDE0018 // 変数の宣言はインライン化できます
#pragma warning disable IDE0054 // コンパウンド代入を使用する
		// single byte 
		mMapping.Add('░', new byte[] { 0x7F }); // no entry

		// half-width katakana    0xA1～0xDF
		for (int i = 0; i <= (0xdf - 0xa1); i++)
		{
			// Maps U+FF61–U+FF9F to 0xA1–0xDF, the inverse of the decoder. The full-width entries
			// below reuse these bytes, with voiced sounds sent as base kana plus 0xDE or 0xDF.
			mMapping.Add((char)(0xff61 + i), new byte[] { (byte)(0xa1 + i) }); 
		}

		// 0x00～0x1F  control codes
		// 0x20～0x7F  ASCII half symbols 
		// A1A4  '、
		mMapping.Add('、', new byte[] { 0xa4 });
		// A1A2  '。
		mMapping.Add('。', new byte[] { 0xa1 });
		// A1A3  '「
		mMapping.Add('「', new byte[] { 0xa2 });
		// A1A4  '」
		mMapping.Add('」', new byte[] { 0xa3 });
		// A1AB  ゛ -> half-width dakuten
		mMapping.Add('゛', new byte[] { 0xde });
		// A1AC  ゜ -> half-width handakuten
		mMapping.Add('゜', new byte[] { 0xdf });
		// A1DC  ゠ -> half-width '='
		mMapping.Add('゠', new byte[] { 0x3d }); // "="
		// A5A1
		mMapping.Add('ァ', new byte[] { 0xa7 });
		// A5A2
		mMapping.Add('ア', new byte[] { 0xb1 });
		// A5A3
		mMapping.Add('ィ', new byte[] { 0xa8 });
		// A5A4
		mMapping.Add('イ', new byte[] { 0xb2 });
		// A5A5
		mMapping.Add('ゥ', new byte[] { 0xa9 });
		// A5A6
		mMapping.Add('ウ', new byte[] { 0xb3 });
		// A5A7
		mMapping.Add('ェ', new byte[] { 0xaa });
		// A5A8
		mMapping.Add('エ', new byte[] { 0xb4 });
		// A5A9
		mMapping.Add('ォ', new byte[] { 0xab });
		// A5AA
		mMapping.Add('オ', new byte[] { 0xb5 });
		// A5AB
		mMapping.Add('カ', new byte[] { 0xb6 });
		// A5AC
		mMapping.Add('ガ', new byte[] { 0xb6, 0xde });
		// A5AD
		mMapping.Add('キ', new byte[] { 0xb7 });
		// A5AE
		mMapping.Add('ギ', new byte[] { 0xb7, 0xde });
		// A5AF
		mMapping.Add('ク', new byte[] { 0xb8 });
		// A5B0
		mMapping.Add('グ', new byte[] { 0xb8, 0xde });
		// A5B1
		mMapping.Add('ケ', new byte[] { 0xb9 });
		// A5B2
		mMapping.Add('ゲ', new byte[] { 0xb9, 0xde });
		// A5B3
		mMapping.Add('コ', new byte[] { 0xba });
		// A5B4
		mMapping.Add('ゴ', new byte[] { 0xba, 0xde });
		// A5B5
		mMapping.Add('サ', new byte[] { 0xbb });
		// A5B6
		mMapping.Add('ザ', new byte[] { 0xbb, 0xde });
		// A5B7
		mMapping.Add('シ', new byte[] { 0xbc });
		// A5B8
		mMapping.Add('ジ', new byte[] { 0xbc, 0xde });
		// A5B9
		mMapping.Add('ス', new byte[] { 0xbd });
		// A5BA
		mMapping.Add('ズ', new byte[] { 0xbd, 0xde });
		// A5BB
		mMapping.Add('セ', new byte[] { 0xbe });
		// A5BC
		mMapping.Add('ゼ', new byte[] { 0xbe, 0xde });
		// A5BD
		mMapping.Add('ソ', new byte[] { 0xbf });
		// A5BE
		mMapping.Add('ゾ', new byte[] { 0xbf, 0xde });
		// A5BF
		mMapping.Add('タ', new byte[] { 0xc0 });
		// A5C0
		mMapping.Add('ダ', new byte[] { 0xc0, 0xde });
		// A5C1
		mMapping.Add('チ', new byte[] { 0xc1 });
		// A5C2
		mMapping.Add('ヂ', new byte[] { 0xc1, 0xde });
		// A5C3
		mMapping.Add('ッ', new byte[] { 0xaf });
		// A5C4
		mMapping.Add('ツ', new byte[] { 0xc2 });
		// A5C5
		mMapping.Add('ヅ', new byte[] { 0xc2, 0xde });
		// A5C6
		mMapping.Add('テ', new byte[] { 0xc3 });
		// A5C7
		mMapping.Add('デ', new byte[] { 0xc3, 0xde });
		// A5C8
		mMapping.Add('ト', new byte[] { 0xc4 });
		// A5C9
		mMapping.Add('ド', new byte[] { 0xc4, 0xde });
		// A5CA
		mMapping.Add('ナ', new byte[] { 0xc5 });
		// A5CB
		mMapping.Add('ニ', new byte[] { 0xc6 });
		// A5CC
		mMapping.Add('ヌ', new byte[] { 0xc7 });
		// A5CD
		mMapping.Add('ネ', new byte[] { 0xc8 });
		// A5CE
		mMapping.Add('ノ', new byte[] { 0xc9 });
		// A5CF
		mMapping.Add('ハ', new byte[] { 0xca });
		// A5D0
		mMapping.Add('バ', new byte[] { 0xca, 0xde });
		// A5D1
		mMapping.Add('パ', new byte[] { 0xca, 0xdf });
		// A5D2
		mMapping.Add('ヒ', new byte[] { 0xcb });
		// A5D3
		mMapping.Add('ビ', new byte[] { 0xcb, 0xde });
		// A5D4
		mMapping.Add('ピ', new byte[] { 0xcb, 0xdf });
		// A5D5
		mMapping.Add('フ', new byte[] { 0xcc });
		// A5D6
		mMapping.Add('ブ', new byte[] { 0xcc, 0xde  });
		// A5D7
		mMapping.Add('プ', new byte[] { 0xcc, 0xdf  });
		// A5D8
		mMapping.Add('ヘ', new byte[] { 0xcd });
		// A5D9
		mMapping.Add('ベ', new byte[] { 0xcd, 0xde  });
		// A5DA
		mMapping.Add('ペ', new byte[] { 0xcd, 0xdf  });
		// A5DB
		mMapping.Add('ホ', new byte[] { 0xce  });
		// A5DC
		mMapping.Add('ボ', new byte[] { 0xce, 0xde  });
		// A5DD
		mMapping.Add('ポ', new byte[] { 0xce, 0xdf  });
		// A5DE
		mMapping.Add('マ', new byte[] { 0xcf  });
		// A5DF
		mMapping.Add('ミ', new byte[] { 0xd0  });
		// A5E0
		mMapping.Add('ム', new byte[] { 0xd1  });
		// A5E1
		mMapping.Add('メ', new byte[] { 0xd2  });
		// A5E2
		mMapping.Add('モ', new byte[] { 0xd3  });
		// A5E3
		mMapping.Add('ャ', new byte[] { 0xac  });
		// A5E4
		mMapping.Add('ヤ', new byte[] { 0xd4  });
		// A5E5
		mMapping.Add('ュ', new byte[] { 0xad  });
		// A5E6
		mMapping.Add('ユ', new byte[] { 0xd5  });
		// A5E7
		mMapping.Add('ョ', new byte[] { 0xae  });
		// A5E8
		mMapping.Add('ヨ', new byte[] { 0xd6  });
		// A5E9
		mMapping.Add('ラ', new byte[] { 0xd7  });
		// A5EA
		mMapping.Add('リ', new byte[] { 0xd8  });
		// A5EB
		mMapping.Add('ル', new byte[] { 0xd9  });
		// A5EC
		mMapping.Add('レ', new byte[] { 0xda  });
		// A5ED
		mMapping.Add('ロ', new byte[] { 0xdb  });
		// A5EF
		mMapping.Add('ヮ', new byte[] { 0xdc  });
		// A5F0
		mMapping.Add('ワ', new byte[] { 0xdc  });
		// A5F2
		mMapping.Add('ヲ', new byte[] { 0xa6  });
		// A5F3
		mMapping.Add('ン', new byte[] { 0xdd  });
		// A5F4
		mMapping.Add('ヴ', new byte[] { 0xb3, 0xde  });
		// A5F5
		mMapping.Add('ヵ', new byte[] { 0xb6  });
		// A5F6
		mMapping.Add('ヶ', new byte[] { 0xb9  });
		// A5F7
		mMapping.Add('ヺ', new byte[] { 0xa6, 0xde  });
		// A1A5 ・
		mMapping.Add('・', new byte[] { 0xa5 });
		// A1BC ー
		mMapping.Add('ー', new byte[] { 0xb0 });
#pragma warning restore IDE0054 // コンパウンド代入を使用する
#pragma warning restore IDE0018 // 変数の宣言はインライン化できます
	}

	private EncoderFallback mFallback = null;
	private EncoderFallbackBuffer mFallbackBuffer = null;
	private Dictionary<char, byte[]> mMapping = new Dictionary<char, byte[]>();
}
