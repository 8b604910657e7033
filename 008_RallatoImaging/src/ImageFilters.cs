using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace Rallato.Imaging
{
	/// <summary>
	/// This enum is to be used for determining to what degree you want to
	/// adjust your color intensity.
	/// </summary>
	public enum EAdjustColorValue 
	{
		Undefined = 0,
		Saturate,
		Desaturate,
		MoreBlue,
		MoreRed,
		MoreGreen,
		MoreYellow,
		MoreCyan,
		MoreMagenta,
		IncreaseContrast,
		DecreaseContrast,
		MakeDarker,
		MakeLighter,
		cvSaturate = Saturate,
		cvDesaturate = Desaturate,
		cvBlue = MoreBlue,
		cvRed = MoreRed,
		cvGreen = MoreGreen,
		cvYellow = MoreYellow,
		cvCyan = MoreCyan,
		cvMagenta = MoreMagenta,
		cvContrastInc = IncreaseContrast,
		cvContrastDec = DecreaseContrast,
		cvLighter = MakeLighter,
		cvDarker = MakeDarker
	}

	/// <summary>
	/// Used with callback objects to update progress.
	/// </summary>
	public delegate void ImageFilterProgressUpdate(ImageFilterArg ifa);

	/// <summary>
	/// This class represets a filtering manager. This class will be tasked
	/// with transforming an image in various ways. Currently the image is transformed
	/// using a Matrix.
	/// </summary>
	public abstract class ImageFilters
	{
		// color matrix - could have refactored this to an internal class though it would
		// need to be inherited among functions 
		#region color matrix
		private static readonly float[][] CM_IDENTITY = 
			{
				new float[]{1,0,0,0,0},
				new float[]{0,1,0,0,0},
				new float[]{0,0,1,0,0},
				new float[]{0,0,0,1,0},
				new float[]{0,0,0,0,1}
			};
		const int CM_R = 0;
		const int CM_G = 1;
		const int CM_B = 2;
		const int CM_A = 3;
		const int CM_W = 4;
		// luminance factors
		const float LUM_R	= 0.3086f;
		const float LUM_G	= 0.6094f;
		const float LUM_B	= 0.0820f;
		#endregion

		#region Filter routines
		/// <summary>
		/// This function can be used to call despeckel without specifically going
		/// through the despeckel class.
		/// </summary>
		/// <param name="sourceImage">Gray scale image</param>
		/// <param name="callback">Progress callback, currently not used</param>
		/// <returns>Image with removed speckles.</returns>
		public static Image Despeckel(Image sourceImage, ImageFilterProgressUpdate callback)
		{ 
			return DespeckleFilter.Despeckle(sourceImage, callback);
		}

		/// <summary>
		/// This function will resize an image using the Bicubic rendering method, while
		/// maintaining the images original aspect ratio.
		/// </summary>
		/// <param name="sourceImage">Image to resize</param>
		/// <param name="MaxWidth">Desired Maximum Width of resulting image</param>
		/// <param name="MaxHeight">Desired Maximum Height of resulting image</param>
		/// <returns>Image resized image with aspect ratio maintained</returns>
		public static Image  ResizeImageMaintainAspectRatio(Image sourceImage, int MaxWidth, int MaxHeight)
		{
            // AspectRatio takes height first, so the arguments are swapped here on purpose.
            AspectRatio ar = new AspectRatio(MaxHeight, MaxWidth, sourceImage.Height, sourceImage.Width);
			Image resultImage;

			switch(sourceImage.PixelFormat)
			{
					// create a default 32-bit bitmap because indexed and 16 bit formats are unsupported for modification
				case PixelFormat.Format1bppIndexed :
				case PixelFormat.Format4bppIndexed :
				case PixelFormat.Format8bppIndexed :
				case PixelFormat.Format16bppArgb1555:
				case PixelFormat.Format16bppGrayScale:
				case PixelFormat.Format16bppRgb555:
				case PixelFormat.Format16bppRgb565:
					resultImage = new Bitmap(ar.NewWidth, ar.NewHeight);
					break;
				default:
					resultImage = new Bitmap(ar.NewWidth, ar.NewHeight, sourceImage.PixelFormat);
					break;
			}
			((Bitmap)resultImage).SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(resultImage);
			// set various rendering options - these are near the maximum
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.CompositingQuality = CompositingQuality.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;

			// Scaling the drawing, rather than passing a destination rectangle, makes the output
			// depend on NewRatio.
			g.ScaleTransform(ar.NewRatio, ar.NewRatio, MatrixOrder.Append);
			g.DrawImage(sourceImage, 0, 0);
			g.Dispose();

			return resultImage;
		}

		/// <summary>
		/// Function to generate an image which has been converted to grey scale using the
		/// a simple Red Green Blue color channel average.
		/// </summary>
		/// <param name="sourceImage">sourceImag to process</param>
		/// <returns>Image resulting in a grey scale image</returns>
		public static Image GreyScale(Image sourceImage)
		{
			float[][] matrix =
				{
					new float[] { 1f/3f, 1f/3f, 1f/3f, 0, 0 },
					new float[] { 1f/3f, 1f/3f, 1f/3f, 0, 0 },
					new float[] { 1f/3f, 1f/3f, 1f/3f, 0, 0 },
					new float[] { 0    , 0    , 0    , 1, 0 },
					new float[] { 0    , 0    , 0    , 0, 1 }
				};
			ColorMatrix greyMatrix = new ColorMatrix (matrix);
			Image i = DrawableCopy(sourceImage);
			ApplyColorMatrix(i, greyMatrix);
			return i;
		}

		/// <summary>
		/// Function to invert the color of the image passed in.
		/// </summary>
		/// <param name="sourceImage">image to process</param>
		/// <returns>image who's color has been invertex</returns>
		public static Image InvertColor(Image sourceImage)
		{
			float[][] matrix =
				{
					new float[] { -1,    0,    0,    0, 0 },
					new float[] { 0,   -1,    0,    0, 0 },
					new float[] { 0,    0,   -1,    0, 0 },
					new float[] { 0,    0,    0,    1, 0 },
					new float[] { 1,    1,    1,    0, 1 }
				};
			ColorMatrix invertMatrix = new ColorMatrix(matrix);
			Image i = DrawableCopy(sourceImage);
			ApplyColorMatrix(i, invertMatrix);
			return i;
		}

		/// <summary>
		/// Function to rotate and flip an image. Look at the RotateFlip Type.
		/// </summary>
		/// <param name="sourceImage">imag eto process</param>
		/// <param name="rotateFlipType">Rotate Flip type to determine orientation of image.</param>
		/// <returns>Image of the processed image</returns>
		public static Image RotateFlip(System.Drawing.Image sourceImage, System.Drawing.RotateFlipType rotateFlipType)
		{
			System.Drawing.Image returnImage = (System.Drawing.Image)sourceImage.Clone();
			returnImage.RotateFlip(rotateFlipType);
			return returnImage;
		}

		public static Image CropImage(Image sourceImage, Rectangle cropRect)
		{
			Image returnImage;

			// An empty or negative rectangle returns an uncropped copy instead of failing.
			if (cropRect.Width > 0 && cropRect.Height > 0)
			{
				returnImage = new Bitmap(cropRect.Width, cropRect.Height);
				Graphics g = Graphics.FromImage(returnImage);
				Rectangle dest = new Rectangle(0, 0, cropRect.Width, cropRect.Height);
				g.DrawImage(sourceImage, dest, cropRect.X, cropRect.Y, cropRect.Width, cropRect.Height, GraphicsUnit.Pixel);
				g.Dispose();
			}
			else
				returnImage = (Image)sourceImage.Clone();
			return returnImage;
		}
		#endregion

		#region thumbnail and color adjust
		/// <summary>
		/// This function will create a thumbnail image from the one passed in.
		/// It will use a width and height list in the function, and assume a portrait
		/// mode using a ration of 75 (w) x 100 (h).
		/// NOTE: This method is has been depracated
		/// </summary>
		[Obsolete("This method is no longer being used, use ThumbnailImage(Image sourceImage, int thumbWidth, int thumbHeight) to specify thumb size")]
		public static Image ThumbnailImage(Image sourceImage)
		{
			Image m_image = sourceImage.GetThumbnailImage(95, 125, null, IntPtr.Zero);
			return m_image;
		}

		/// <summary>
		/// This method will attempt to create a thumbnail image for the sourceImage.
		/// </summary>
		/// <param name="sourceImage">Image to create the thumbnail from</param>
		/// <param name="thumbWidth">Desired thumb size</param>
		/// <param name="thumbHeight">Desired thumb size</param>
		/// <returns>Thumbnail image</returns>
		public static Image ThumbnailImage(Image sourceImage, int thumbWidth, int thumbHeight)
		{
			Image m_image = sourceImage.GetThumbnailImage(thumbWidth, thumbHeight, null, IntPtr.Zero);
			return m_image;
		}

		/// <summary>
		/// This function will allow the adjustment of color values for images. Usefut to
		/// adjust contrasts, saturation, and colorization.
		/// </summary>
		/// <param name="sourceImage">Image to adjust</param>
		/// <param name="eAdjustColor">Enum that represents adjust color type</param>
		/// <param name="degree">Degree of color adjust</param>
		/// <returns>Image with color adjust</returns>
		public static Image AdjustColorValues(Image sourceImage, EAdjustColorValue eAdjustColor, System.Single degree)
		{
			ColorMatrix cm = new ColorMatrix(CM_IDENTITY);
			Image i = DrawableCopy(sourceImage);

			// Degree is converted to a multiplier or offset first. For the colour shifts and lightness
			// a result of exactly 0 means no change and skips the matrix; for saturation and contrast
			// 0 is a full grey or flat image.
			degree = AdjustColorDegree(eAdjustColor, degree);
			if (degree != 0f || eAdjustColor == EAdjustColorValue.Saturate || eAdjustColor == EAdjustColorValue.Desaturate ||
				eAdjustColor == EAdjustColorValue.IncreaseContrast || eAdjustColor == EAdjustColorValue.DecreaseContrast)
			{
				switch (eAdjustColor)
				{
					case EAdjustColorValue.Saturate:
					case EAdjustColorValue.Desaturate:
						SetupSaturationMatrix (eAdjustColor, degree, cm);
						break;
					case EAdjustColorValue.MoreRed:
						// The translation row adds degree to red and subtracts it from green and
						// blue. For example, 0.2 gives +0.2 red and -0.2 green and blue.
						cm[CM_W,CM_B] = cm[CM_W,CM_G] = -(cm[CM_W,CM_R] = degree);
						break;
					case EAdjustColorValue.MoreGreen:
						cm[CM_W,CM_R] = cm[CM_W,CM_B] = -(cm[CM_W,CM_G] = degree);
						break;
					case EAdjustColorValue.MoreBlue:
						cm[CM_W,CM_G] = cm[CM_W,CM_R] = -(cm[CM_W,CM_B] = degree);
						break;
					case EAdjustColorValue.MoreCyan:
						cm[CM_W,CM_G] = cm[CM_W,CM_B] = degree;
						cm[CM_W,CM_R] = -degree;
						break;
					case EAdjustColorValue.MoreYellow:
						cm[CM_W,CM_R] = cm[CM_W,CM_G] = degree;
						cm[CM_W,CM_B] = -degree;
						break;
					case EAdjustColorValue.MoreMagenta:
						cm[CM_W,CM_R] = cm[CM_W,CM_B] = degree;
						cm[CM_W,CM_G] = -degree;
						break;
					case EAdjustColorValue.IncreaseContrast:
					case EAdjustColorValue.DecreaseContrast:
					// Undefined and any unlisted value fall through to contrast.
					default:
						SetupContrastMatrix(degree, cm);
						break;
					case EAdjustColorValue.MakeLighter:
					case EAdjustColorValue.MakeDarker:
						// +1 = all white, -1 = all black
						cm[CM_W,CM_R] = cm[CM_W,CM_G] = cm[CM_W,CM_B] = degree;
						break;
				}
				ApplyColorMatrix (i, cm);
			}
			return i;
		}

		/// <summary>
		/// adds or subtracts from R,G, or B values to alter image condition. Example
		/// Making an image look lighter by adding 50 to the RGB channels.
		/// </summary>
		/// <param name="sourceImage">Image to be processed</param>
		/// <param name="adjustColor">Color channel</param>
		/// <returns>Image with modified color channel</returns>
		public static Image AdjustToColor(Image sourceImage, Color adjustColor)
		{
			Image i = DrawableCopy(sourceImage);
			ColorMatrix colorMatrix = new ColorMatrix(CM_IDENTITY);
			// Each channel is both scaled and offset by the same fraction. Example: R=255 keeps
			// red at full scale and adds 1, which saturates it.
			colorMatrix[CM_W, CM_R] = adjustColor.R/255f;
			colorMatrix[CM_W, CM_G] = adjustColor.G/255f;
			colorMatrix[CM_W, CM_B] = adjustColor.B/255f;

			colorMatrix[CM_R, CM_R] = adjustColor.R/255f;
			colorMatrix[CM_G, CM_G] = adjustColor.G/255f;
			colorMatrix[CM_B, CM_B] = adjustColor.B/255f;

			ApplyColorMatrix(i, colorMatrix);

			return i;
		}

		/// <summary>
		/// This function will adjust the contrast of the color via multipliying. A
		/// degree of 1 means no change.
		/// </summary>
		/// <param name="degree">multiplication factor of color</param>
		/// <param name="cm">resulting ColorMatrix</param>
		private static void SetupContrastMatrix (float degree, ColorMatrix cm)
		{
			// The offset keeps mid-grey fixed. Example: degree 3 gives offset -1, so 0.5 maps to 3
			// x 0.5 - 1 = 0.5.
			float scaleFactor = (1.0f - degree)/2;
			cm[CM_R,CM_R] = cm[CM_G,CM_G] = cm[CM_B,CM_B] = degree;
			cm[CM_W,CM_R] = cm[CM_W,CM_G] = cm[CM_W,CM_B] = scaleFactor;
		}

		/// <summary>
		/// Adjust the saturation level of a color via the eAdjustColor enum
		/// </summary>
		/// <param name="eAdjustColor">Level of saturation to adjust</param>
		/// <param name="degree">degree to which to adjustment will take place</param>
		/// <param name="cm">resulting ColorMatrix.</param>
		private static void SetupSaturationMatrix (EAdjustColorValue eAdjustColor, float degree, ColorMatrix cm)
		{
			float dsi = (1.0f - degree) * LUM_R;
			float dsc = (1.0f - degree) * LUM_G;
			float dst = (1.0f - degree) * LUM_B;

			// A degree of 1 gives the identity, 0 gives full luminance grey, and values above 1
			// oversaturate.
			cm[CM_R,CM_R] = dsi + degree;
			cm[CM_R,CM_G] = dsi;
			cm[CM_R,CM_B] = dsi;

			cm[CM_G,CM_R] = dsc;
			cm[CM_G,CM_G] = dsc + degree;
			cm[CM_G,CM_B] = dsc;

			cm[CM_B,CM_R] = dst;
			cm[CM_B,CM_G] = dst;
			cm[CM_B,CM_B] = dst + degree;
		}

		/// <summary>
		/// A copy of the image that a Graphics can draw on: an indexed image (an 8-bit GIF, say)
		/// takes no Graphics, so it is copied to a 32-bit bitmap.
		/// </summary>
		private static Image DrawableCopy(Image sourceImage)
		{
			return (sourceImage.PixelFormat & PixelFormat.Indexed) != 0 ? new Bitmap(sourceImage) : (Image)sourceImage.Clone();
		}

		/// <summary>
		/// This function will modifying the GDI+ draw matreix on the image. This
		/// function allows an image to be modified on its RGBA values.
		/// </summary>
		/// <param name="image">Image to manipulate</param>
		/// <param name="cm">ColorMatrix to use in the manipulation</param>
		private static void ApplyColorMatrix (Image image, ColorMatrix cm)
		{
			using (ImageAttributes ia = new ImageAttributes())
			using(Graphics g = Graphics.FromImage(image))
			{
				ia.SetColorMatrix (cm);
				Rectangle r = new Rectangle(0, 0, image.Width, image.Height);
				// The image is drawn onto itself through the matrix, which modifies it in place.
				g.DrawImage (image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ia);
			}
		}

		/// <summary>
		/// This function will modify the degree to which the color is adjusted. It
		/// is only called internally and is not meant to be published.
		/// </summary>
		/// <param name="eAdjustColor">ENum that represents adjust color type</param>
		/// <param name="degree">Degree of color adjust</param>
		/// <returns>the adjusted degree</returns>
		private static float AdjustColorDegree(EAdjustColorValue eAdjustColor, float degree)
		{
			switch(eAdjustColor)
			{
				// increase/decrease the saturation or contrast
				case EAdjustColorValue.Saturate:
				case EAdjustColorValue.Desaturate:
				case EAdjustColorValue.IncreaseContrast:
				case EAdjustColorValue.DecreaseContrast:
				default:
					// A negative degree flips the direction. For example, Saturate with -0.5
					// becomes Desaturate with 0.5.
					if (degree < 0)
					{
						// calling saturation (+) with a negative is a desaturation (-)
						if (eAdjustColor == EAdjustColorValue.Desaturate || eAdjustColor == EAdjustColorValue.DecreaseContrast)
							eAdjustColor = EAdjustColorValue.Saturate;
						else
							eAdjustColor = EAdjustColorValue.Desaturate;
						degree = Math.Abs(degree);
					}

					if (eAdjustColor == EAdjustColorValue.Saturate || eAdjustColor == EAdjustColorValue.IncreaseContrast)
						degree = (degree * 2) + 1f;
					else
						degree = 1f - degree;
					break;
				// color degree is used as is
				case EAdjustColorValue.MoreRed:
				case EAdjustColorValue.MoreGreen:
				case EAdjustColorValue.MoreBlue:
				case EAdjustColorValue.MoreCyan:
				case EAdjustColorValue.MoreYellow:
				case EAdjustColorValue.MoreMagenta:
				case EAdjustColorValue.MakeLighter:
					break;
				case EAdjustColorValue.MakeDarker:
					// Darker is applied as a negative offset, so a positive degree darkens.
					degree *= -1;
					break;
			}
			return degree;
		}

		#endregion
	}
}
