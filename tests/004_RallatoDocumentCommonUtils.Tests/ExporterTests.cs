/*
 * Checks how Exporter.SaveToFile writes documents out: an image in the requested format, a file
 * named from the description when no file name is given, and an HTML document as its own text.
 * Each test imports a fresh document and writes into its own new temp folder from NewFolder, so
 * the folder's contents belong to that test alone.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Rallato.Document.CommonUtils.Export;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;
using Rallato.POAssist.Documents;
using Xunit;
using static Rallato.Tests.Dialogs;

namespace Rallato.DocumentCenterTests
{
	public class ExporterTests
	{
		/// <summary>An unfiled image document in a new document folder.</summary>
		private static DCDocument ImageDocument()
		{
			DocumentImporter importer = new DocumentImporter();
			Assert.Equal(EImportDocumentResult.Success, importer.FromFile(DocumentCenterTests.Documents(), null, ImageFile(Color.Green), false));
			// ClearStaticPages resets Exporter's static state before the document is handed to the
			// test.
			Exporter.ClearStaticPages();
			return importer.LastImportedAttachment.Document;
		}

		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pelnero-out-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void AnImageExportedAsPngIsWrittenAsPng()
		{
			DCDocument document = ImageDocument();
			string copy = Path.Combine(NewFolder(), "scan.png");

			// The full path is given as the file name, and the format is checked by the decoded
			// image's RawFormat rather than by the extension.
			Exporter.SaveToFile(Path.GetTempPath(), copy, document, EImageExportFormat.Png);

			using (Image written = Image.FromFile(copy))
				Assert.Equal(ImageFormat.Png.Guid, written.RawFormat.Guid);
		}

		[Fact]
		public void ADocumentIsExportedUnderItsDescriptionWithoutTheSlash()
		{
			DCDocument document = ImageDocument();
			document.Description = "Bitewing 1/2";
			string folder = NewFolder();

			// With an empty file name the description becomes the name: "Bitewing 1/2" loses its
			// slash and gets .jpg for JPeg, which gives "Bitewing 12.jpg".
			Exporter.SaveToFile(folder, "", document, EImageExportFormat.JPeg);

			Assert.True(File.Exists(folder + "\\" + "Bitewing 12.jpg"));
		}

		[Fact]
		public void AnHtmlDocumentIsExportedWithItsText()
		{
			string page = Path.Combine(NewFolder(), "recall.html");
			File.WriteAllText(page, "<p>Recall in May</p>");
			DocumentImporter importer = new DocumentImporter();
			Assert.Equal(EImportDocumentResult.Success, importer.FromFile(DocumentCenterTests.Documents(), null, page, false));
			string folder = NewFolder();

			// JPeg is requested, yet the HTML document is written as its original markup, read
			// back from the folder's only file.
			Exporter.SaveToFile(folder, "", importer.LastImportedAttachment.Document, EImageExportFormat.JPeg);

			Assert.Equal("<p>Recall in May</p>", File.ReadAllText(Directory.GetFiles(folder)[0]));
		}
	}
}
