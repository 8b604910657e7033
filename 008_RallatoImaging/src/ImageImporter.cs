using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace Rallato.Imaging
{
	/// <summary>
	/// Root class for imaging. Responsible for read, write operations.
	/// </summary>
	public class ImageImporter
	{
		private const int THUMBNAIL_DATA_PROPID = 0x501B;
		private const int MAX_SIZE_OF_DISPLAYIMAGE = 2000;

		/// <summary>
		/// Function to load a file into an Image object
		/// </summary>
		/// <param name="fileName">image file name with full path</param>
		/// <returns>An image object of the file requested</returns>
		public static Image SafeLoadImage(string fileName)
		{
			Image i = null;

			#region Read image
			// The file stream is closed after loading. The image is read from an in-memory copy,
			// which stays open for the image's lifetime.
			System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			System.IO.MemoryStream copy = new System.IO.MemoryStream();
			fs.CopyTo(copy);
			i = System.Drawing.Image.FromStream(copy);
			fs.Close();
			fs.Dispose();
			#endregion

			return i;
		}

		/// <summary>
		/// Function to load a file into an Image object.
		/// If the image is too large, it will be resized.
		/// </summary>
		/// <param name="fileName">image file name with full path</param>
		/// <returns>An image object of the file requested</returns>
		public static Image SafeLoadDisplayImage(string fileName)
		{
			Image i = null;

			#region Read image
			try
			{
				// load the image and resize if necessary
				Image pBmp = ImageImporter.SafeLoadImage(fileName);
				// The image is resized only when both sides exceed 2000. A 5000x1000 image is kept
				// at full size.
				if (pBmp != null && 
					(pBmp.Height > ImageImporter.MAX_SIZE_OF_DISPLAYIMAGE && 
                    pBmp.Width > ImageImporter.MAX_SIZE_OF_DISPLAYIMAGE))
				{
					i = ImageFilters.ResizeImageMaintainAspectRatio(pBmp, ImageImporter.MAX_SIZE_OF_DISPLAYIMAGE, ImageImporter.MAX_SIZE_OF_DISPLAYIMAGE);
					pBmp.Dispose();
				}
				else
					i = pBmp;
			}
			catch (Exception e)
			{
				// On any failure this returns null instead of throwing, and the message goes to
				// the console.
				Console.WriteLine ("Error loading safe resize Image : " + e.Message);
			}
			#endregion

			return i;
		}

		/// <summary>
		/// This function will allow the loading of thumbnail images from files.
		/// </summary>
		/// <param name="fileName">File name surce of thumbnail.</param>
		/// <param name="Width">Desired thumb width</param>
		/// <param name="Height">Desired thumb height</param>
		/// <returns>Returns the thumbnail image from the source image</returns>
		public static Image SafeGetThumbnailFromFile(string fileName, int Width, int Height)
		{
			Image i = null;

			// optimize load
			System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			Image img = Image.FromStream(fs);
			// The thumbnail is stretched to exactly Width x Height, so proportions are not kept.
			// It is taken before the image and stream are released.
			i = img.GetThumbnailImage(Width, Height, null, System.IntPtr.Zero);
			img.Dispose();
			fs.Close();
			fs.Dispose();

			return i;
		}
	}
}
