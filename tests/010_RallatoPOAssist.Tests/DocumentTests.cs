/*
 * Exercises the document store end to end: categories, image and HTML documents, attachments to
 * patients, to providers or to nothing, the attachment filter, signing, and clinical note
 * templates. DocumentFolder points the static GenericDocumentSettings.DocumentsRootPath at a fresh
 * temporary folder. ImageFile makes small coloured JPEG pages for the image documents. Rows are
 * seeded through TestDatabase with fixed ids in the 9800s, and category and template names carry
 * the same ids so they do not collide between tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.POAssist.CNSupport;
using Rallato.POAssist.Documents;
using Rallato.PORep.CNSupport;
using Rallato.PORep.Signature;
using Rallato.Tests;
using Xunit;

namespace Rallato.POAssistTests
{
	public class DocumentTests
	{
		/// <summary>
		/// Builds a folder name from the temp path and a new GUID, with "/" appended after
		/// Path.Combine, and creates the folder. The root set through the static setting stays in
		/// force until the next call replaces it. Callers ignore the returned path.
		/// </summary>
		internal static string DocumentFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pelnero-docs-" + Guid.NewGuid()) + "/";
			Directory.CreateDirectory(folder);
			GenericDocumentSettings.DocumentsRootPath = folder;
			return folder;
		}

		/// <summary>
		/// Paints a 30 by 20 bitmap in one colour and saves it as a JPEG under a GUID name in the
		/// temp folder. Different colours give different file bytes, which lets a test tell pages
		/// apart by content.
		/// </summary>
		internal static string ImageFile(Color colour)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
			Bitmap image = new Bitmap(30, 20);
			using (Graphics g = Graphics.FromImage(image))
				g.Clear(colour);
			image.Save(file, ImageFormat.Jpeg);
			return file;
		}

		[Fact]
		public void AnImageDocumentIsSavedReadBackFilteredMovedAndDeleted()
		{
			DocumentFolder();
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (9801, 'Doc', 'Holder', 'DR01', 9801)");
			Patient patient = new Patient(9801);
			DocumentManager manager = new DocumentManager();
			DCDocumentCategory xrays = manager.CreateNewCategory("X-Rays 9801");
			string page1 = ImageFile(Color.Red), page2 = ImageFile(Color.Blue);

			DCDocumentAttachment attachment;
			Assert.Equal(EDBResult.Success, manager.CreateNewImageDocument(new List<string> { page1, page2 }, patient.AttachmentKey, xrays, out attachment).Result);
			Assert.True(attachment.ZedFileExists());

			// A separate DocumentManager does the read, so the checks go through
			// LoadAttachmentsForEntity rather than the objects manager already holds.
			DocumentManager reader = new DocumentManager();
			DCDocumentAttachment[] found = reader.LoadAttachmentsForEntity(patient.AttachmentKey);
			Assert.Single(found);
			DCDocument document = found[0].Document;
			Assert.Equal(EDocumentFormat.Image, document.DocumentFormat);
			Assert.Equal(2, document.DocumentPages.Count);
			// Image pages carry a file path in PageData. Matching the bytes of the blue source at
			// index 1 shows that page order was kept and that the JPEG was stored unchanged.
			Assert.Equal(File.ReadAllBytes(page2), File.ReadAllBytes((string)document.DocumentPages[1].PageData));
			Assert.Equal("X-Rays 9801", document.Category.Name);

			DocumentFilter filter = new DocumentFilter(reader, EAttachmentEntityType.Patient);
			filter.DefaultEntity = patient;
			Assert.Contains(filter.GetFilteredAttachments(patient), a => a.Key == found[0].Key);

			// The same document gets a second attachment, to provider DR01; a non-zero Key shows
			// it was stored.
			DCDocumentAttachment moved = document.CreateNewAttachment(new Provider("DR01").AttachmentKey);
			Assert.NotEqual(0, moved.Key);
			// Removing the patient's attachment must leave the document file in place while the
			// provider attachment still points at it. The next line passes only when a fresh load
			// finds no attachments for the patient. Only deleting the last attachment must remove
			// the file.
			Assert.Equal(EDBResult.Success, found[0].DbDelete().Result);
			Assert.Null(new DocumentManager().LoadAttachmentsForEntity(patient.AttachmentKey).Length == 0 ? null : "still attached");
			Assert.True(document.ZedFileExists());

			Assert.Equal(EDBResult.Success, moved.DbDelete().Result);
			Assert.False(document.ZedFileExists());
		}

		[Fact]
		public void TheFilterFindsEntitiesByNameRangeAndKeepsItsDefaults()
		{
			DocumentFolder();
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (9831, 'Ann', 'Rangeabc', 'DR01'), (9832, 'Bob', 'Rangexyz', 'DR01')");
			DocumentManager manager = new DocumentManager();
			manager.CreateNewCategory("Forms 9831");
			string html = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".html");
			File.WriteAllText(html, "<p>consent</p>");
			DCDocumentAttachment attachment;
			Assert.Equal(EDBResult.Success, manager.CreateNewOLEDocument(html, EDocumentFormat.HTML, new Patient(9831).AttachmentKey, out attachment).Result);

			DocumentFilter filter = new DocumentFilter(manager, EAttachmentEntityType.Patient);
			// With bounds "Rangea" and "Rangeb", "Rangeabc" sorts between them and "Rangexyz"
			// sorts after the end, so only patient 9831 is expected back.
			filter.Mode = EFilterMode.ByEntitySearchRange;
			filter.BeginNameRange = "Rangea";
			filter.EndNameRange = "Rangeb";
			List<IDocumentAttachmentEntity> found = filter.FilteredEntities;
			Assert.Equal(new[] { 9831 }, found.ConvertAll(e => e.AttachmentKey.ForiegnKey).ToArray());
			DCDocumentAttachment html1 = filter.GetFilteredAttachments(found[0])[0];
			// Unlike an image page, whose PageData is a file path, this HTML page holds the markup
			// text itself.
			Assert.Equal("<p>consent</p>", html1.Document.DocumentPages[0].PageData);

			// SaveAsDefault persists the range, so a filter built later, even on another
			// DocumentManager, starts with the saved bounds.
			Assert.True(filter.SaveAsDefault());
			DocumentFilter reloaded = new DocumentFilter(new DocumentManager(), EAttachmentEntityType.Patient);
			Assert.Equal("Rangea", reloaded.BeginNameRange);
			Assert.Equal("Rangeb", reloaded.EndNameRange);
		}

		[Fact]
		public void ASignedAttachmentLocksItsDocument()
		{
			DocumentFolder();
			DocumentManager manager = new DocumentManager();
			manager.CreateNewCategory("Scans 9805");
			DCDocumentAttachment attachment;
			Assert.Equal(EDBResult.Success, manager.CreateUnfiledImageDocument(ImageFile(Color.Green), out attachment).Result);
			Assert.Contains(manager.UnfiledAttachments, a => a.Key == attachment.Key);

			SignatureRecord signature = new SignatureRecord();
			signature.SignedDate = DateTime.Today;
			Assert.True(signature.Save());
			Assert.Equal(EDBResult.Success, attachment.SignAttachment(signature).Result);

			// Signing marks the attachment as signed and locks its document. An edit to the locked
			// document's description must then fail to update.
			Assert.True(attachment.IsSigned);
			Assert.True(attachment.Document.IsLocked);
			attachment.Document.Description = "changed";
			Assert.NotEqual(EDBResult.Success, attachment.Document.DbUpdate().Result);
		}

		[Fact]
		public void CategoriesRefuseReservedAndRepeatedNames()
		{
			DocumentManager manager = new DocumentManager();
			DCDocumentCategory letters = manager.CreateNewCategory("Letters 9811");
			Assert.NotNull(letters);
			Assert.True(manager.IsCategoryNameInUse("Letters 9811"));
			// Repeating a name returns null rather than a second category. "Treatment Planner
			// Consent Forms" is refused the same way even though it is never created here. A fresh
			// manager must still list the category that was created.
			Assert.Null(manager.CreateNewCategory("Letters 9811"));
			Assert.Null(manager.CreateNewCategory("Treatment Planner Consent Forms"));
			Assert.Contains(new DocumentManager().Categories, c => c.Name == "Letters 9811");
		}

		[Fact]
		public void ClinicalNoteTemplatesAreKeptByCategory()
		{
			// Works on the cached ClinicalNoteTemplates. The first check needs a database where
			// "Perio 9821" does not yet exist, since the category made here is kept.
			ClinicalNoteTemplates templates = RallatoSysCache.ClinicalNoteTemplates;
			Assert.DoesNotContain(templates.Categories, c => c.Description == "Perio 9821");
			CNCategory perio = templates.CreateNewCategory("Perio 9821");
			Assert.NotNull(perio);
			Assert.True(templates.CategoryNameExist("Perio 9821"));

			CNTemplate scaling = templates.CreateNewTemplate("Scaling 9821", perio.Id);
			Assert.NotNull(scaling);
			Assert.Equal("", scaling.DisplayText);
			scaling.RegenerateRawText("Scaled all quadrants.");
			Assert.Equal(EDBResult.Success, scaling.DbUpdate().Result);

			// After the refresh, the template is found by description in the reloaded array.
			// Array.Find returns null when nothing matches, which would make the next line throw.
			RallatoSysCache.Refresh();
			CNTemplate reloaded = Array.Find(RallatoSysCache.ClinicalNoteTemplates.Templates, t => t.Description == "Scaling 9821");
			Assert.Equal("Scaled all quadrants.", reloaded.DisplayText);
			Assert.Equal(perio.Id, reloaded.CategoryId);
		}
	}
}
