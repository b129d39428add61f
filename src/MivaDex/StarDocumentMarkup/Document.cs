using System;
using System.Collections.Generic;
using System.IO;

using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Bmp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;

using MivaDex.StarDocumentMarkup.Documents;

namespace MivaDex.StarDocumentMarkup
{
	/// <summary>
	/// Settings holder reached only through ConversionOptions.BaseMagnificationType; the internal
	/// constructor keeps callers from creating their own.
	/// </summary>
	public class BaseMagnificationParameter
	{
		internal BaseMagnificationParameter() { }

		/// <summary>
		/// Get or Set the setting for magnification of base horizontal resolution(180 dpi) of text.
		/// </summary>
		public BaseMagnification Text { get; set; }
	}

	/// <summary>
	/// Per-job settings handed to a document before convertTo. Defaults: 576 dots wide, 8 dots/mm
	/// both ways, UTF-8 allowed, partial cut with feed to cutter at job end.
	/// </summary>
	public class ConversionOptions
	{
		/// <summary>
		/// This indicates in the output image, images that have a width greater than the
		/// device width for which the output is intended, should be scaled down to fit
		/// within the device width.
		/// </summary>
		public bool ScaleToFit { get; set; }

		/// <summary>
		/// This indicates in the output image, images that are greater than 1-bit colour
		/// should be dithered to 1-bit colour.  There are many assumptions that are made
		/// in the dithering process, most of the defaults will be suitable for most app
		/// _use cases, but if more flexibility is required, please let us know, and we
		/// can allow more control here.
		/// </summary>
		public bool PerformDither { get; set; }

		/// <summary>
		/// This is the default device font
		/// </summary>
		private DeviceFont defaultFont = new DeviceFont();
		public DeviceFont DefaultFont 
		{ 
			get 
			{
				return defaultFont;
			}
			set
			{
				defaultFont = value;
			}
		}

		/// <summary>
		/// The device width that the output should be applied to, this value is combined
		/// with ScaleToFit.
		///        Star TSP-100          384
		///        Star TSP-600s         576 
		/// </summary>
		public int DeviceWidth { get; set; } = 576;

		/// <summary>
		/// Vertical resolution.
		/// 8 dot/mm -> 1.8pt/dot (for TSP100, TSP600s)
		/// </summary>
		public float VerticalResolution = 8.0f;

		/// <summary>
		/// Horizontal resolution.
		/// 8 dot/mm -> 1.8pt/dot (for TSP100, TSP600s)
		/// </summary>
		public float HorizontalResolution = 8.0f;

		/// <summary>
		/// Set <Default = true> if UTF-8 is supported. And then over write setting from the markup job.
		/// Set <Default = false> if UTF-8 is not supported. And then cannot overwrite setting from the markup job. 
		/// </summary>
		public bool SupportUTF8 { get; set; } = true;

		/// <summary>
		/// Cut type of job end.
		/// </summary>
		public CutType JobEndCutType { get; set; } = CutType.Partial;

		/// <summary>
		/// Whether [Feed to cutter] of job end
		/// <Ture>  : feed to cutter
		/// <False> : feed some color, if exists depending on printer settings.
		/// </summary>
		public bool JobEndFeedToCutter { get; set; } = true;

		/// <summary>
		/// CloudPRNT `paperPresentStatusControl` setting.
		/// </summary>
		public PaperPresentStatusControl PaperPresentStatusControlType { get; set; } = PaperPresentStatusControl.None;

		/// <summary>
		/// CloudPRNT `holdPrintControl` setting.
		/// </summary>
		public HoldPrintControl HoldPrintControlType { get; set; } = HoldPrintControl.None;

		/// <summary>
		/// Magnification setting to printing text.
		/// </summary>
		private BaseMagnificationParameter baseMagnificationType = new BaseMagnificationParameter();

		/// <summary>
		/// This value is referenced when the Cash Drawer is open time is omitted in markup.
		/// </summary>
		public DrawerOpenTime OpenCashDrawer { get; set; }

		/// <summary>
		/// Set start pattern in the case of ESC/POS
		/// Start pattern: Set number of times to beep at the beginning of pattern output, a range of 0 to 100 times. 
		///       </arg|arg|arg|arg>
		/// </summary>
		public int BuzzerStartPattern { get; set; }

		/// <summary>
		/// Set end pattern in the case of ESC/POS
		/// End pattern: Set number of times to beep at the beginning of pattern output, a range of 0 to 100 times.
		///       </arg|arg|arg|arg>
		/// </summary>
		public int BuzzerEndPattern { get; set; } 

		/// <summary>
		/// Read-only: settings are made on the instance this object already holds.
		/// </summary>
		public BaseMagnificationParameter BaseMagnificationType 
		{ 
			get 
			{
				return baseMagnificationType;
			}
		}
	}

	/// <summary>
	/// Entry points that map a file extension or media type to a document class and run a
	/// conversion.
	/// </summary>
	public static class Document
	{
		public static string[] GetOutputTypesFromType(string mediaType)
		{
			List<string> types = new List<string>();
			// Called with a null stream only to read OutputFormats, so the document constructors
			// must tolerate a null input for this to work.
			ICpDocument doc = GetDocument(null, mediaType);
			types.AddRange(doc.OutputFormats);
			return types.ToArray();
		}

		public static string[] GetOutputTypesFromFileName(string filename)
		{
			return GetOutputTypesFromType(media_type(filename));
		}

		/// <summary>
		/// Extension matching is case-insensitive; ".JPG" and ".jpeg" both give "image/jpeg". Any
		/// other extension, or none, throws rather than guessing.
		/// </summary>
		internal static string media_type(string filename)
		{
			FileInfo fileInfo = new FileInfo(filename);
			switch (fileInfo.Extension.ToLower())
			{
				case ".png":  return "image/png";
				case ".jpg":
				case ".jpeg": return "image/jpeg";
				case ".gif":  return "image/gif";
				case ".bmp":  return "image/bmp";
				case ".txt":  return "text/plain";
				case ".stm":  return "text/vnd.star.markup";
				default:      throw new ArgumentException("Unrecognised file type extension \"" + fileInfo.Extension + "\".", "filename");
			}
		}

		/// <summary>
		/// Media type strings must match exactly and in lower case; "image/PNG" throws.
		/// </summary>
		public static ICpDocument GetDocument(Stream input, string mediaType)
		{
			switch (mediaType)
			{
				case "image/jpeg":
				case "image/png":
				case "image/bmp":
				case "image/gif":
					return new ImageDoc(input, mediaType);

				case "text/plain":
					return new TextDoc(input);

				case "text/vnd.star.markup":
					return new MarkupDoc(input);

				default:
					throw new ArgumentException("Unsupported media type", "mediaType");
			}
		}

		public static ICpDocument GetDocumentFromFile(string filename)
		{
			string type = media_type(filename);
			return GetDocumentFromFile(filename, type);
		}

		/// <summary>
		/// The existence check runs before the media type is looked at, so a missing file reports
		/// FileNotFoundException even when the type is unsupported.
		/// </summary>
		public static ICpDocument GetDocumentFromFile(string filename, string mediaType)
		{
			FileInfo fileInfo = new FileInfo(filename);

			if (fileInfo.Exists == false)
			{
				throw new FileNotFoundException("Unable to find specified file", filename);
			}

			switch (mediaType)
			{
				case "image/jpeg":
				case "image/png":
				case "image/bmp":
				case "image/gif":
					return new ImageDoc(filename);

				case "text/plain":
					return new TextDoc(filename);

				case "text/vnd.star.markup":
					return new MarkupDoc(filename);

				default:
					throw new ArgumentException("Unsupported media type", "mediaType");
			}
		}

		/// <summary>
		/// The media type always comes from the file extension here; there is no overload taking an
		/// explicit type.
		/// </summary>
		public static void ConvertFile(string filename, Stream output, string outputType, ConversionOptions options)
		{
			ICpDocument doc = GetDocumentFromFile(filename);
			doc.JobConversionOptions = options;
			doc.convertTo(outputType, output);
		}

		/// <summary>
		/// The template output goes into an in-memory stream that is handed straight to MarkupDoc.
		/// When options is null, the document keeps whatever options it already has.
		/// </summary>
		public static void ConvertFileWithApplyTemplate(string filename, string templateFile, Stream output, string outputType, ConversionOptions options)
		{
			MemoryStream mappedJob = new MemoryStream();
			MarkupDoc.apply_template(filename, templateFile, mappedJob);
			MarkupDoc doc = new MarkupDoc(mappedJob);
			if (options != null)
			{
				doc.JobConversionOptions = options;
			}
			doc.convertTo(outputType, output);
		}
	}
}
