/*
 * Exercises the image filters, resizing, export, import and ink overlay of Rallato.Imaging on
 * small bitmaps built in memory, checking results through pixel colours and sizes. Filled paints a
 * bitmap one colour in a chosen pixel format, and FromFile round-trips a bitmap through PNG so it
 * behaves like one loaded from disk. InkWithLine builds the Ink that the overlay test draws over a
 * background.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Ink;
using Rallato.Imaging;
using Xunit;

namespace Rallato.Imaging.Tests
{
	public class ImagingTests
	{
		private static Bitmap Filled(int w, int h, Color c, PixelFormat format)
		{
			Bitmap bmp = new Bitmap(w, h, format);
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(c);
			return bmp;
		}

		/// <summary>An image as read from a file, with its resolution.</summary>
		private static Bitmap FromFile(Bitmap bmp)
		{
			MemoryStream png = new MemoryStream();
			bmp.Save(png, ImageFormat.Png);
			// The returned Bitmap is backed by a new stream over a copy of the bytes; GDI+ needs
			// the stream a Bitmap was made from to stay open for the image's lifetime, so it is
			// not disposed here.
			return new Bitmap(new MemoryStream(png.ToArray()));
		}

		[Fact]
		public void DespeckleRemovesALoneDarkPixel()
		{
			Bitmap bmp = Filled(9, 9, Color.White, PixelFormat.Format24bppRgb);
			bmp.SetPixel(4, 4, Color.Black);

			// The centre must come back white, so a single black pixel with white on every side
			// counts as a speckle.
			Bitmap result = (Bitmap)ImageFilters.Despeckel(bmp, null);

			Assert.Equal(255, result.GetPixel(4, 4).R);
		}

		[Fact]
		public void ResizeKeepsTheAspectOfTheSource()
		{
			// 800x400 fitted into 400x300: the width limit scales by 0.5 and the height limit by
			// 0.75, so the smaller factor wins and gives 400x200.
			Image result = ImageFilters.ResizeImageMaintainAspectRatio(FromFile(Filled(800, 400, Color.Gray, PixelFormat.Format24bppRgb)), 400, 300);
			Assert.Equal(new Size(400, 200), result.Size);

			AspectRatio tall = new AspectRatio(300, 400, 600, 300);
			Assert.Equal(300, tall.NewHeight);
			Assert.Equal(150, tall.NewWidth);
			Assert.False(tall.CenterVertically);

			// A zero in the third argument yields a width of 0 and a ratio of 1.
			AspectRatio none = new AspectRatio(300, 400, 0, 300);
			Assert.Equal(0, none.NewWidth);
			Assert.Equal(1f, none.NewRatio);
		}

		[Fact]
		public void ColourAdjustmentsChangeTheirChannels()
		{
			Bitmap grey = Filled(4, 4, Color.FromArgb(128, 128, 128), PixelFormat.Format32bppArgb);

			Color lighter = ((Bitmap)ImageFilters.AdjustColorValues(grey, EAdjustColorValue.MakeLighter, 0.2f)).GetPixel(1, 1);
			Color redder = ((Bitmap)ImageFilters.AdjustColorValues(grey, EAdjustColorValue.MoreRed, 0.2f)).GetPixel(1, 1);
			Color tinted = ((Bitmap)ImageFilters.AdjustToColor(Filled(4, 4, Color.White, PixelFormat.Format32bppArgb), Color.Red)).GetPixel(1, 1);

			Assert.True(lighter.R > 150 && lighter.B > 150);
			Assert.True(redder.R > 150 && redder.G < 110);
			// The grey source still reads 128 after both adjustments, so each filter works on a
			// copy.
			Assert.Equal(128, grey.GetPixel(1, 1).R);
			Assert.True(tinted.R > 200 && tinted.G < 30 && tinted.B < 30);

			// Full desaturation turns a colour to grey, and an indexed GIF is filtered too.
			Color desaturated = ((Bitmap)ImageFilters.AdjustColorValues(Filled(4, 4, Color.Red, PixelFormat.Format32bppArgb), EAdjustColorValue.Desaturate, 1f)).GetPixel(1, 1);
			Assert.True(desaturated.R < 200 && desaturated.R == desaturated.G && desaturated.G == desaturated.B);
			MemoryStream gif = new MemoryStream();
			Filled(4, 4, Color.White, PixelFormat.Format24bppRgb).Save(gif, ImageFormat.Gif);
			Image indexed = Image.FromStream(new MemoryStream(gif.ToArray()));
			// A GIF read back has an indexed pixel format, which Graphics.FromImage cannot draw
			// on, so InvertColor must cope with it; inverted white reads near black.
			Assert.True(((Bitmap)ImageFilters.InvertColor(indexed)).GetPixel(1, 1).R < 20);
		}

		[Fact]
		public void SaveToStreamWritesAReadableImageOrRefusesTheFormat()
		{
			Bitmap bmp = Filled(6, 5, Color.Blue, PixelFormat.Format24bppRgb);

			MemoryStream png = ImageExporter.SaveToStream(bmp, ImageFormat.Png, 100);
			Bitmap back = new Bitmap(new MemoryStream(png.ToArray()));
			MemoryStream jpeg = ImageExporter.SaveToStream(bmp, ImageFormat.Jpeg, 90);

			Assert.Equal(new Size(6, 5), back.Size);
			Assert.Equal(255, back.GetPixel(2, 2).B);
			Assert.True(jpeg.Length > 0);
			// GIF is refused with NotSupportedException.
			Assert.Throws<NotSupportedException>(() => ImageExporter.SaveToStream(bmp, ImageFormat.Gif, 100));
		}

		[Fact]
		public void ImporterLoadsImagesAndThumbnailsFromFiles()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			Filled(40, 20, Color.Green, PixelFormat.Format24bppRgb).Save(file, ImageFormat.Png);
			try
			{
				Bitmap loaded = (Bitmap)ImageImporter.SafeLoadImage(file);
				Image display = ImageImporter.SafeLoadDisplayImage(file);
				Image thumb = ImageImporter.SafeGetThumbnailFromFile(file, 10, 8);

				// Color.Green is (0, 128, 0), so a green channel of 128 shows the pixels survived
				// the PNG save and load.
				Assert.Equal(128, loaded.GetPixel(5, 5).G);
				Assert.Equal(new Size(40, 20), display.Size);
				// The thumbnail has exactly the requested 10x8 even though the source is 2:1.
				Assert.Equal(new Size(10, 8), thumb.Size);
				// A path that does not exist gives null rather than an exception.
				Assert.Null(ImageImporter.SafeLoadDisplayImage(file + ".missing"));
			}
			finally
			{
				File.Delete(file);
			}
		}

		private static Ink InkWithLine(int x1, int y1, int x2, int y2)
		{
			MemoryStream data = new MemoryStream();
			BinaryWriter w = new BinaryWriter(data);
			// Six 32-bit integers are written in order, the last four being the method's
			// arguments, and the bytes are handed to Ink.Load.
			w.Write(1); w.Write(2); w.Write(x1); w.Write(y1); w.Write(x2); w.Write(y2);
			Ink ink = new Ink();
			ink.Load(data.ToArray());
			return ink;
		}

		[Fact]
		public void InkIsDrawnOverACopyOfTheImageScaledForTheChart()
		{
			Bitmap background = Filled(488, 736, Color.White, PixelFormat.Format32bppArgb);
			RallatoInk rallatoInk = new RallatoInk(InkWithLine(10, 10, 100, 10), background);

			Bitmap plain = (Bitmap)rallatoInk.GetOverlaidImage(false);
			Bitmap chart = (Bitmap)rallatoInk.GetOverlaidImage(true);

			Assert.True(plain.GetPixel(50, 10).R < 100);
			// The chart overlay is scaled: the plain stroke covers (50, 10), while the chart one
			// covers (100, 20) and leaves (100, 10) white, as if coordinates were doubled.
			Assert.True(chart.GetPixel(100, 20).R < 100);
			Assert.True(chart.GetPixel(100, 10).R > 200);
			// The background bitmap is untouched, so both overlays are drawn on copies.
			Assert.Equal(255, background.GetPixel(50, 10).R);
			Assert.NotNull(rallatoInk.GetOverlayImageBytes(false));
		}
	}
}
