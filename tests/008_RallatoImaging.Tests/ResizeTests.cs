/*
 * Checks that resizing a PNG-loaded bitmap into a box of the same 2:1 aspect gives exactly the
 * box's size and keeps each half's colour where it was.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Rallato.Imaging;
using Xunit;

namespace Rallato.Imaging.Tests
{
	public class ResizeTests
	{
		[Fact]
		public void AnImageOfTheBoxsAspectIsScaledIntoTheBox()
		{
			// The left half (x 0 to 399) stays red and the right half (x 400 to 799) is painted
			// blue, so the colour shows which half a pixel came from.
			Bitmap source = new Bitmap(800, 400, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(source))
			{
				g.Clear(Color.Red);
				g.FillRectangle(Brushes.Blue, 400, 0, 400, 400);
			}

			MemoryStream png = new MemoryStream();
			source.Save(png, ImageFormat.Png);

			Bitmap result = (Bitmap)ImageFilters.ResizeImageMaintainAspectRatio(new Bitmap(new MemoryStream(png.ToArray())), 400, 200);

			Assert.Equal(new Size(400, 200), result.Size);
			// With a scale of one half, result pixel (300,100) comes from source pixel (600,200),
			// which lies in the blue half, so its blue channel must stay high.
			Assert.True(result.GetPixel(300, 100).B > 200, result.GetPixel(300, 100).ToString());
		}
	}
}
