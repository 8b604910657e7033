using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Rallato.Imaging
{
	/// <summary>
	/// This filter is employed to remove black speckles from the image, which are common
	/// when scanning an previously printed picture from magazines, or when paper is damaged,
	/// wrinkled or of bad quality. It relies on a median filter to remove specks while 
	/// preserving edges (black lines). 
	/// </summary>
	public class DespeckleFilter
	{
		/// <summary>
		/// This method removes black speckles specifically from the image.
		/// </summary>
		/// <param name="sourceImage">Gray scale image with speckles.</param>
		/// <param name="callback">Progress callback, currently not used</param>
		/// <returns>Image with absent speckles.</returns>
		public static Image Despeckle(Image sourceImage, ImageFilterProgressUpdate callback)
		{ 
			// The cast throws unless the image is a Bitmap. Reads come from the source and writes
			// go to a clone, so each median only sees unfiltered pixels.
			Bitmap srcBmp = (Bitmap)sourceImage;
			Bitmap destBmp = (Bitmap)srcBmp.Clone();
			Image resultImage = null;

			PixelFormat format = srcBmp.PixelFormat;
			// lock images
			BitmapData dataIn = srcBmp.LockBits(
				new Rectangle(0, 0, srcBmp.Width, srcBmp.Height),
				ImageLockMode.ReadWrite, format);
			BitmapData dataOut = destBmp.LockBits(
				new Rectangle(0, 0, destBmp.Width, destBmp.Height),
				ImageLockMode.ReadWrite, format);

			// get some image properties
			int stride = dataIn.Stride;
			// This is the number of bytes per pixel, used to step from one pixel to the next along
			// a row.
			int trideSpan = 3;

			switch (format)
			{
				case PixelFormat.Format24bppRgb:
					trideSpan = 3;
					break;
				case PixelFormat.Format8bppIndexed:
					trideSpan = 1;
					break;
				case PixelFormat.Format32bppArgb:
					trideSpan = 4;
					break;
				// Any other pixel format is returned unchanged, and no copy is made. The clone
				// stays locked only until the unlock calls here.
				default:
					srcBmp.UnlockBits(dataIn);
					destBmp.UnlockBits(dataOut);
					return sourceImage;
			}
			IntPtr scanInput = dataIn.Scan0;
			IntPtr scanOutput = dataOut.Scan0;
			byte[] neighborhood = new byte[9];

			unsafe
			{
				byte * bufferIn = (byte *)(void*)scanInput;
				byte * bufferOut = (byte *)(void*)scanOutput;

				// The outer one-pixel border is skipped because a 3x3 window would read past the
				// image there. Those border pixels keep their cloned values.
				for (int y = 1; y < dataIn.Height - 1; y++)
				{
					byte * lastLine = bufferIn + (y-1) * stride;
					byte * line = bufferIn + y * stride;
					byte * nextLine = bufferIn + (y + 1) * stride;
					// Both bitmaps share the same format and size, so the source stride is also
					// valid for the destination.
					byte * topLine = bufferOut + y * stride;

					for (int x = 1; x < dataIn.Width - 1; x++)
					{
						// start at constituent pixel
						neighborhood[0] = lastLine[(x - 1) * trideSpan];
						neighborhood[1] = lastLine[x * trideSpan];
						neighborhood[2] = lastLine[(x + 1) * trideSpan];
						neighborhood[3] = line[(x - 1) * trideSpan];
						neighborhood[4] = line[x * trideSpan];
						neighborhood[5] = line[(x + 1) * trideSpan];
						neighborhood[6] = nextLine[(x - 1) * trideSpan];
						neighborhood[7] = nextLine[x * trideSpan];
						neighborhood[8] = nextLine[(x + 1) * trideSpan];

						// For gray scale data, calculate the Median of the pixel's circle of 
						// influence.

						byte grayFound;
						grayFound = Median(neighborhood);
						topLine[x * trideSpan] = (byte)grayFound;

						// An indexed image has a single byte per pixel, so it has only one channel
						// to filter.
						if (trideSpan < 2 || format == PixelFormat.Format8bppIndexed)
						{
							continue;
						}

						// duplicate data in additional channels

						neighborhood[0] = lastLine[(x - 1) * trideSpan + 1];
						neighborhood[1] = lastLine[x * trideSpan + 1];
						neighborhood[2] = lastLine[(x + 1) * trideSpan + 1];
						neighborhood[3] = line[(x - 1) * trideSpan + 1];
						neighborhood[4] = line[x * trideSpan + 1];
						neighborhood[5] = line[(x + 1) * trideSpan + 1];
						neighborhood[6] = nextLine[(x - 1) * trideSpan + 1];
						neighborhood[7] = nextLine[x * trideSpan + 1];
						neighborhood[8] = nextLine[(x + 1) * trideSpan + 1];

						grayFound = Median(neighborhood);
						topLine[x * trideSpan + 1] = (byte)grayFound;

						neighborhood[0] = lastLine[(x - 1) * trideSpan + 2];
						neighborhood[1] = lastLine[x * trideSpan + 2];
						neighborhood[2] = lastLine[(x + 1) * trideSpan + 2];
						neighborhood[3] = line[(x - 1) * trideSpan + 2];
						neighborhood[4] = line[x * trideSpan + 2];
						neighborhood[5] = line[(x + 1) * trideSpan + 2];
						neighborhood[6] = nextLine[(x - 1) * trideSpan + 2];
						neighborhood[7] = nextLine[x * trideSpan + 2];
						neighborhood[8] = nextLine[(x + 1) * trideSpan + 2];

						grayFound = Median(neighborhood);
						topLine[x * trideSpan + 2] = (byte)grayFound;
					}
				}
			}

			// finish work

			srcBmp.UnlockBits(dataIn);
			destBmp.UnlockBits(dataOut);
			
			resultImage = destBmp;
			return resultImage;
		}

		/// <summary>
		/// Method uses a bubble sort algorithm. Function sorts an array
		/// and returns value at index found directly in the center.
		/// </summary>
		/// <param name="byteData">array of byte</param>
		/// <returns>the median value</returns>
		private static byte Median(byte[] byteData)
		{
			// Use Bubble sort to sort the array
			for (int i=0; i<=4; i++)
			{
				for(int j=i+1; j<=8; j++)
				{
					if (byteData[i] > byteData[j])
					{
						// swap these values
						byte k = byteData[i];
						byteData[i] = byteData[j];
						byteData[j] = k;
					}
				}
			}

			// return the median
			return byteData[4];
		}
	}
}
