/*
 * Runs the ThirdPartyPrint report through ReportGenerator with a PrintData object implementing
 * IThirdPartyPrint, then inspects the page files that appear in PrintedPages.Folder. Image
 * documents are checked for page size, placement under the DocCenter PrinterPageSetup setting, and
 * a drawn footer. RTF documents are checked for the text and footer fields handed to the RTF
 * report. Data of any other type must give a null status.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Pelnero.Stubs.Printer;
using Rallato.Common.Documents;
using Rallato.Common.Reports;
using Rallato.ReportBase;
using Rallato.ReportEngine;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.ReportTests
{
	public class ThirdPartyPrintTests
	{
		/// <summary>
		/// The printer, date and footer fields are fixed; only the format and document data vary
		/// per test.
		/// </summary>
		private class PrintData : IThirdPartyPrint
		{
			public EDocumentFormat DocumentFormat { get; set; }
			public object DocumentData { get; set; }
			public string DefaultPrinterName { get { return "Front"; } }
			public string Date { get { return "2026-12-14"; } }
			public string Field2 { get { return "Patient"; } }
			public string Field2Value { get { return "Doe, John"; } }
			public bool IncludeFooters { get { return true; } }
		}

		private static List<string> Print(PrintData data, out EReportStatus? status)
		{
			// Files present before the run are subtracted, so only pages written by this run are
			// returned.
			string[] before = Directory.GetFiles(PrintedPages.Folder);
			status = new ReportGenerator().RunReport("ThirdPartyPrint", "", data);
			return Directory.GetFiles(PrintedPages.Folder).Except(before).ToList();
		}

		[Fact]
		public void ImagePagesArePrintedWithTheLayoutOfTheSettings()
		{
			string file = Path.Combine(Path.GetTempPath(), "tpp-page.png");
			using (Bitmap image = new Bitmap(100, 50))
			{
				using (Graphics g = Graphics.FromImage(image))
					g.Clear(Color.Red);
				image.Save(file);
			}
			PrintData data = new PrintData { DocumentFormat = EDocumentFormat.DC_FORMAT_IMAGE, DocumentData = new List<string> { file } };

			// With maximize-by-enlarging, the 100x50 red image is scaled up across the page, so
			// the point (700, 100) near the top right is red.
			RegFuncs.WriteAppSettings("DocCenter", "PrinterPageSetup", (uint)EDCPrinterPageLayoutSettings.DC_PRINTER_PAGE_MAXIMIZE_BY_ENLARGING);
			EReportStatus? status;
			List<string> pages = Print(data, out status);
			Assert.Equal(EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED, status);
			Assert.Single(pages);
			using (Bitmap page = new Bitmap(pages[0]))
			{
				// 850x1100 pixels is an 8.5 by 11 inch page at 100 pixels per inch.
				Assert.Equal(new Size(850, 1100), page.Size);
				Assert.Equal(Color.Red.ToArgb(), page.GetPixel(700, 100).ToArgb());
				// Range(60, 700) covers x from 60 to 759; any dark pixel on row 1035 shows the
				// footer was drawn.
				Assert.True(Enumerable.Range(60, 700).Any(x => page.GetPixel(x, 1035).R < 128), "footer");
			}

			// At actual size the image stays small near the top left: red at (100, 60) but white
			// at (700, 100).
			RegFuncs.WriteAppSettings("DocCenter", "PrinterPageSetup", (uint)EDCPrinterPageLayoutSettings.ActualSize);
			pages = Print(data, out status);
			using (Bitmap page = new Bitmap(pages[0]))
			{
				Assert.Equal(Color.Red.ToArgb(), page.GetPixel(100, 60).ToArgb());
				Assert.Equal(Color.White.ToArgb(), page.GetPixel(700, 100).ToArgb());
			}
		}

		[Fact]
		public void RtfTextIsHandedToTheRtfReportWithItsFooterFields()
		{
			EReportStatus? status;
			List<string> printed = Print(new PrintData { DocumentFormat = EDocumentFormat.DC_FORMAT_RTF_DOCUMENT, DocumentData = @"{\rtf1 Tooth 3 sealed.}" }, out status);

			Assert.Equal(EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED, status);
			string text = File.ReadAllText(printed.Single());
			Assert.Contains(@"RtfText: {\rtf1 Tooth 3 sealed.}", text);
			Assert.Contains("Field2: Patient:", text);
			// The file name starts with the DefaultPrinterName value, showing the job went to that
			// printer.
			Assert.StartsWith("Front-", Path.GetFileName(printed[0]));
		}

		[Fact]
		public void DataThatIsNotAThirdPartyPrintIsRefused()
		{
			// A plain string does not implement IThirdPartyPrint, and RunReport returns null for
			// it.
			Assert.Null(new ReportGenerator().RunReport("ThirdPartyPrint", "", "not a document"));
		}
	}
}
