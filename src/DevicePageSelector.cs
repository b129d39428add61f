using System.Collections.Generic;
using System.Text;

/// <summary>
/// Select code page in a printer from the DevicePageSelector class.
/// 
/// DevicePageSelector holds list of code pages. Which code pages it 
/// has depends on the pages added by AddDevicePage.
/// </summary>
class DevicePageSelector
{
	/// <summary>
	/// Default constructor for DevicePageSelector.
	/// </summary>
	public DevicePageSelector()
	{
	}

	/// <summary>
	/// Adds page specified to the DevicePageSelector class.
	/// </summary>
	/// <param name="codePage">Code page to add</param>
	public void AddDevicePage(CharacterEncoding codePage)
	{
		// A code page the runtime cannot create, for example a missing provider, is silently left
		// out of the list.
		try
		{
			mDevicePages.Add(new CodePageEncoder(codePage));
		}
		catch
		{
			// do nothing, code page not supported
		}
	}

	/// <summary>
	/// Function returns the string specified in its code page format.
	/// The code page specified by GetMatchedCodePage().
	/// </summary>
	/// <param name="arg">Specified string</param>
	public byte[] FindEncodedText(string arg)
	{
		byte[] mappedString = null;
		// The page that last worked is tried first, so consecutive strings stay on one code page
		// and avoid needless switches.
		if (mLastMatchingPage != null)
		{
			mappedString = mLastMatchingPage.EncodeText(arg);
			if (mappedString != null)
			{
				return mappedString;
			}
		}

		for (int i = 0; i < mDevicePages.Count; i++)
		{
			mappedString = mDevicePages[i].EncodeText(arg);
			if (mappedString != null)
			{
				mLastMatchingPage = mDevicePages[i];
				return mappedString;
			}
		}

		// no page to destination string
		return new byte[] { };
	}

	/// <summary>
	/// Return the current code page from the DevicePageSelector class.
	/// </summary>
	public CharacterEncoding GetMatchedCodePage()
	{
		if (mLastMatchingPage != null)
		{
			return mLastMatchingPage.MappedCodePage;
		}

		return CharacterEncoding.none;
	}

	private List<CodePageEncoder> mDevicePages = new List<CodePageEncoder>();
	private CodePageEncoder mLastMatchingPage = null;
}

internal class CodePageEncoder
{
	internal CodePageEncoder(CharacterEncoding codePage)
	{
		this.mCodePage = codePage;

		switch (this.mCodePage)
		{
			case CharacterEncoding.utf8:
				// EncoderExceptionFallback makes GetBytes throw on any character the page lacks;
				// EncodeText relies on this to return null and reject the page.
				this.mEncoding = Encoding.GetEncoding("utf-8", mTestEncoderFallback,
				  new DecoderReplacementFallback());
				break;

			case CharacterEncoding.cp1252:
				try
				{
					// use not "iso-8859-1" but "Windows-1252" styled when on .Net Framework
					// .Net Framework has an incompatible name, ".Net Standard" and ".Net Core" are compatible
					this.mEncoding = Encoding.GetEncoding("Windows-1252", mTestEncoderFallback,
					  new DecoderReplacementFallback());
				}
				catch
				{
					this.mEncoding = Encoding.GetEncoding("iso-8859-1", mTestEncoderFallback,
					  new DecoderReplacementFallback());
				}

				break;

			case CharacterEncoding.cp1251:
				this.mEncoding = Encoding.GetEncoding("windows-1251", mTestEncoderFallback,
				  new DecoderReplacementFallback());
				break;

			case CharacterEncoding.cp1250:
				this.mEncoding = Encoding.GetEncoding("windows-1250", mTestEncoderFallback,
				  new DecoderReplacementFallback());
				break;

			case CharacterEncoding.cp869:
				this.mEncoding = Encoding.GetEncoding("ibm869", mTestEncoderFallback,
				  new DecoderReplacementFallback());
				break;

			case CharacterEncoding.katakana:
				this.mEncoding = (Encoding)new KatakanaEncoding().Clone();
				this.mEncoding.EncoderFallback = mTestEncoderFallback;
				break;
		}
	}

	public CharacterEncoding MappedCodePage
	{
		get { return this.mCodePage; }
	}

	public byte[] EncodeText(string str)
	{
		try
		{
			return mEncoding.GetBytes(str);
		}
		catch
		{
			return null;
		}
	}

	private Encoding mEncoding;
	private EncoderFallback mTestEncoderFallback = new EncoderExceptionFallback();
	/// <summary>
	/// An unlisted CharacterEncoding leaves mEncoding null, so EncodeText always returns null for
	/// it and the page never matches.
	/// </summary>
	private CharacterEncoding mCodePage = CharacterEncoding.utf8;
}
