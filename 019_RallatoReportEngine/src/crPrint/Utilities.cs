using System;
using System.IO;

namespace Rallato.crPrint
{
	/// <summary>The report engine's temp folder, where documents are copied before a program prints them.</summary>
	public static class Utilities
	{
		public static string GetTmpPath()
		{
			return Path.Combine(Path.GetTempPath(), "PelneroPrint");
		}

		public static void PrepareTempFolder()
		{
			Directory.CreateDirectory(GetTmpPath());
		}

		public static string GetUniqueFileName(int number, string extension)
		{
			return "Print" + number + "_" + Guid.NewGuid().ToString("N") + "." + extension;
		}

		public static void CopyFileToFlashTempPath(string sourcePath, string uniqueFileName)
		{
			File.Copy(sourcePath, Path.Combine(GetTmpPath(), uniqueFileName), true);
		}
	}
}
