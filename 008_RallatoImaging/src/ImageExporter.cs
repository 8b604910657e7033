using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;

namespace Rallato.Imaging
{
	/// <summary>
	/// This class represents a manager of the save functions. This class will be
	/// tasked with saving images in variety of formats. It is used by indicating 
	/// the ImageFormat and image quality.
	/// </summary>
	public abstract class ImageExporter
	{
		#region File Type MIME 
		private const string MIME_JPEG = "image/jpeg";
		private const string MIME_GIF = "image/gif";
		private const string MIME_BMP = "image/bmp";
		private const string MIME_TIFF = "image/tiff";
		private const string MIME_PNG = "image/x-png";
		#endregion

		/// <summary>
		/// This function will write an image to a MemoryStream type using any of the
		/// following file formats: PNG, JPEG, BMP.
		/// </summary>
		/// <param name="image">Image to write out</param>
		/// <param name="format">File format</param>
		/// <param name="quality">File quality if applicable</param>
		/// <returns>MemoryStream with image in it</returns>
		public static MemoryStream SaveToStream (System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format, int quality)
		{
			// create an empty stream we are going to write to
			System.IO.MemoryStream memStream = new MemoryStream();
			
			// Save appropriatly according to arguments
			if (format == ImageFormat.Png || format == ImageFormat.Bmp)
			{
				// Copying into a new Bitmap lets the save avoid writing through the source image.
				using (Bitmap bm = new Bitmap(image))
					bm.Save(memStream, format);
			}
			else if (format == ImageFormat.Jpeg)
			{
				// The int quality is widened to long, since the encoder quality parameter is read
				// as a long.
				SaveJPGWithCompressionSetting(image, memStream, quality);
			}
			else
				throw new System.NotSupportedException("Encountered unexcepted image format file type");

			return memStream;
		}

		/// <summary>
		/// This function will write an image to a file using any of the
		/// following file formats: PNG, JPEG, BMP.
		/// </summary>
		/// <param name="fileName">File name to write to</param>
		/// <param name="image">Image to write out</param>
		/// <param name="format">File format</param>
		/// <param name="quality">File quality if applicable</param>
		public static void SaveToFile (string fileName, System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format, int quality)
		{
			// The stream is returned at its end position, so callers of SaveToStream must rewind
			// it before reading. ToArray does not depend on the position.
			MemoryStream mStream = SaveToStream (image, format, quality);

			// open file and dump our memstream into the filestream
			File.WriteAllBytes (fileName, mStream.ToArray());
		}

		/// <summary>
		/// Helper function to retreive information on a formatter. This will return us
		/// a structure containing the different options that a formatter can take.
		/// </summary>
		/// <param name="mimeType">MIME string type</param>
		/// <returns>null if formatter wasnt found</returns>
		private static ImageCodecInfo GetEncoderInfo (string mimeType)
		{
			// get all available encoders and go throug them until the one we want is found
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			for (int i = 0; i < encoders.Length; i++)
			{
				// An exact string match is needed, because MIME types are compared
				// case-sensitively.
				if (encoders[i].MimeType == mimeType)
					return encoders[i];
			}
			return null;
		}

		/// <summary>
		/// This function will save an image using the JPEG encoder in order to
		/// save an image with a set compression.
		/// </summary>
		/// <param name="image">image to process</param>
		/// <param name="ms">Stream to write to</param>
		/// <remarks>Saves as MIME_JPEG</remarks>
		/// <param name="quality">A quality of 1 means highest compression, 100 means no compression.</param>
		private static void SaveJPGWithCompressionSetting (System.Drawing.Image image, MemoryStream ms, long quality)
		{
			// Establish all image parameters
			EncoderParameters encoderParameters = new EncoderParameters(1);

			// Establish quality. The value of quality can range from 1 to 100 (100 is best).
			encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);

			// Retreive our JPEG save options
			System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = ImageExporter.GetEncoderInfo(ImageExporter.MIME_JPEG);

			// Perform the save.
			using (Bitmap bm = new Bitmap (image))
			// If no JPEG encoder is found, the image is saved with default quality and the quality
			// setting is ignored.
			if (imageCodecInfo == null)
				bm.Save (ms, ImageFormat.Jpeg);
			else
				bm.Save (ms, imageCodecInfo, encoderParameters);
		}

		/// <summary>
		/// Adjust an image to fit the aspects maintained
		/// </summary>
		public static Image AdjustImageForAspectRatio (Image i, int maxX, int maxY)
		{
			// if no maxX or maxY is passed in, use the original image size
			if (maxX <= 0)
				maxX = i.Width;
			if (maxY <= 0)
				maxY = i.Height;
			float xRatio, yRatio;
			int newWidth = i.Width;
			int newHeight = i.Height;
			
			// calculate change ratios and determine which smaller
			xRatio = (float)maxX / (float)i.Width;
			yRatio = (float)maxY / (float)i.Height;

			// If both ratios are 1.0 or more, don't do any scaling
			// New image dimensions are the smaller dimension compared to the ratios
			if (xRatio < 1d || yRatio < 1d)
			{
				// The smaller ratio limits both sides. Example: a 1000x500 image with max 200x200
				// gives ratios 0.2 and 0.4, so the result is 200x100. Images are never enlarged.
				newWidth = (int)(i.Width * Math.Min (xRatio, yRatio));
				newHeight = (int)(i.Height * Math.Min (xRatio, yRatio));
			}

			// create a new bitmap with desired dimensions
			Bitmap bmNew = new Bitmap (newWidth, newHeight);
			bmNew.SetResolution (i.HorizontalResolution, i.VerticalResolution);
			Graphics gr = Graphics.FromImage(bmNew);

			// draw the existing image into the new image
			gr.DrawImage(i, new Rectangle (0, 0, newWidth, newHeight), new Rectangle (0, 0, i.Width, i.Height), GraphicsUnit.Pixel);
			gr.Dispose();

			return bmNew;
		}

		public static Image AddOrientationWatermark(Image i, string orientStr, Point pt, Rectangle rect)
		{
			Bitmap compositeBitmap = new Bitmap(rect.Width, rect.Height);
			Graphics gr = Graphics.FromImage(compositeBitmap);
			Color orientFontColor = Color.FromArgb(100, 150, 150, 200);

			// erase background
			gr.FillRectangle(new SolidBrush(Color.Transparent), rect);

			#region Gets the optimal size for the bitmap font

			// gets the optimal size for the bitmap
			int maxFontSize = 50;
			// assume minimum font of 8
			int minFontSize = 8;
			// The search starts at 9 and stops at the first size that does not fit strictly inside
			// rect, then steps back one. If even 9 does not fit, the size becomes 8. If every size
			// fits, the loop ends at 51.
			int optimalFontSize = minFontSize + 1;
			for (; optimalFontSize <= maxFontSize; optimalFontSize++)
			{
				Font tempFont = new Font("Arial", optimalFontSize, FontStyle.Bold);
				if (!((rect.Width - gr.MeasureString(orientStr, tempFont).Width > 0)
					&& (rect.Height - gr.MeasureString(orientStr, tempFont).Height > 0)))
				{
					// The font that broke the loop is never disposed.
					optimalFontSize--;
					break;
				}
				tempFont.Dispose();
			}

			#endregion

			Font orientFont = new Font("Arial", optimalFontSize, FontStyle.Bold);

			gr.DrawString(orientStr, orientFont, new SolidBrush(orientFontColor), 0, 0);

			// clone layer on top of original image
			Image imageWatermark = (Image)i.Clone();
			Graphics g2 = Graphics.FromImage (imageWatermark);
			// The composite has only rect's size and is placed at pt, not at rect's location.
			g2.DrawImage (compositeBitmap, pt);
			g2.Dispose();
			gr.Dispose();

			compositeBitmap.Dispose();
			orientFont.Dispose();
			return imageWatermark;
		}
	}
}
