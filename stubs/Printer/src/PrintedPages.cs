// Stand-in for a printer (a device): what is printed is saved as files in the print-output folder, PrintOutput in PELNERO_HOME.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Pelnero.Stubs.Printer
{
	public static class PrintedPages
	{
		private static int m_count;

		public static string Folder
		{
			get
			{
				string home = Environment.GetEnvironmentVariable("PELNERO_HOME");
				if (string.IsNullOrEmpty(home))
					home = AppDomain.CurrentDomain.BaseDirectory;
				string folder = Path.Combine(home, "PrintOutput");
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		/// <summary>Saves one printed page as a PNG named after the printer and the document; returns its path.</summary>
		public static string Print(string printerName, string documentName, Image page)
		{
			string path = NextPath(printerName, documentName, ".png");
			page.Save(path, ImageFormat.Png);
			return path;
		}

		/// <summary>Saves what a host program or renderer was asked to print, as text; returns its path.</summary>
		public static string Print(string printerName, string documentName, string text)
		{
			string path = NextPath(printerName, documentName, ".txt");
			File.WriteAllText(path, text);
			return path;
		}

		private static string NextPath(string printerName, string documentName, string extension)
		{
			string name = (string.IsNullOrEmpty(printerName) ? "Default" : printerName) + "-" + Path.GetFileNameWithoutExtension(documentName ?? "") + "-" + DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + (++m_count);
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return Path.Combine(Folder, name + extension);
		}
	}
}
