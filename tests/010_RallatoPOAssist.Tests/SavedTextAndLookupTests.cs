/*
 * Checks that text stored through documents and clinical note templates comes back as written:
 * accented text pages, a category created by another DocumentManager, quotes and ampersands in
 * template and prompt text, a template too long to save, and a procedure code whose category row
 * is absent. Template and prompt tests work through RallatoSysCache.ClinicalNoteTemplates and call
 * Refresh before reading back, so the reload comes from the database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.POAssist.CNSupport;
using Rallato.POAssist.Documents;
using Rallato.PORep.CNSupport;
using Rallato.Tests;
using Xunit;

namespace Rallato.POAssistTests
{
	public class SavedTextAndLookupTests
	{
		[Fact]
		public void ATextPageWithAccentsReadsBackUnchanged()
		{
			DocumentTests.DocumentFolder();
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (10501, 'Zoë', 'Müller', 'DR01')");
			string text = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			// File.WriteAllText writes UTF-8, so the accented characters must survive the import
			// as a text document and the read back.
			File.WriteAllText(text, "Crème brûlée, señor Müller.");
			DCDocumentAttachment attachment;
			Assert.Equal(EDBResult.Success, new DocumentManager().CreateNewOLEDocument(text, EDocumentFormat.Text, new Patient(10501).AttachmentKey, out attachment).Result);

			DCDocument stored = new DocumentManager().LoadAttachmentsForEntity(new Patient(10501).AttachmentKey).Single().Document;
			Assert.Equal("Crème brûlée, señor Müller.", stored.DocumentPages[0].PageData);
		}

		[Fact]
		public void ADocumentShowsACategoryAddedAfterItsManagerLoadedTheCategories()
		{
			DocumentTests.DocumentFolder();
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (10502, 'Ivy', 'Labs', 'DR01')");
			DocumentManager viewer = new DocumentManager();
			// The viewer's categories are loaded here, before the other manager creates "Labs
			// 10502".
			Assert.NotEmpty(viewer.Categories);

			DocumentManager other = new DocumentManager();
			DCDocumentCategory labs = other.CreateNewCategory("Labs 10502");
			DCDocumentAttachment attachment;
			Assert.Equal(EDBResult.Success, other.CreateNewImageDocument(new List<string> { DocumentTests.ImageFile(Color.Gray) }, new Patient(10502).AttachmentKey, labs, out attachment).Result);

			DCDocument shown = viewer.LoadAttachmentsForEntity(new Patient(10502).AttachmentKey).Single().Document;
			// The viewer still resolves the new category by name, so its lookup is not limited to
			// the categories it loaded earlier.
			Assert.Equal("Labs 10502", shown.Category.Name);
		}

		[Fact]
		public void ATemplateTextWithDoubleQuotesIsKeptWithSingleQuotes()
		{
			ClinicalNoteTemplates templates = RallatoSysCache.ClinicalNoteTemplates;
			CNCategory category = templates.CreateNewCategory("Quotes 10503");
			CNTemplate template = templates.CreateNewTemplate("Complaint 10503", category.Id);
			template.RegenerateRawText("Patient says \"it aches\".");
			Assert.Equal(EDBResult.Success, template.DbUpdate().Result);
			// Before the reload only the words are checked, not the exact quotes.
			Assert.Contains("it aches", template.DisplayText);

			RallatoSysCache.Refresh();
			CNTemplate reloaded = Array.Find(RallatoSysCache.ClinicalNoteTemplates.Templates, t => t.Description == "Complaint 10503");
			Assert.False(reloaded.ContiansPrompt(null));
			// After the reload the double quotes read back as single quotes.
			Assert.Equal("Patient says 'it aches'.", reloaded.DisplayText);
		}

		[Fact]
		public void ATemplateTooLongToSaveGoesBackToItsStoredPrompts()
		{
			ClinicalNoteTemplates templates = RallatoSysCache.ClinicalNoteTemplates;
			CNPromptRecord record = new CNPromptRecord();
			record.Description = "Tooth 10506";
			CNPrompt prompt = templates.CreateNewPrompt(record);
			CNTemplate template = templates.CreateNewTemplate("Long 10506", templates.CreateNewCategory("Long 10506").Id);
			template.Prompts = new[] { prompt };
			// The raw text names the prompt's description between tildes.
			template.RegenerateRawText("Tooth ~Tooth 10506~");
			Assert.Equal(EDBResult.Success, template.DbUpdate().Result);

			template.RegenerateRawText(new string('x', CNTemplate.MAX_XLM_LENGTH));
			// A text of MAX_XLM_LENGTH characters is too long to store.
			Assert.Equal(EDBResult.DataLenghtExceededAllowed, template.DbUpdate().Result);
			// After the failed save the template returns to its stored text and keeps its one
			// prompt.
			Assert.Equal("Tooth ~Tooth 10506~", template.DisplayText);
			Assert.Single(template.Prompts);
		}

		[Fact]
		public void APromptItemWithAnAmpersandIsKept()
		{
			CNPromptRecord record = new CNPromptRecord();
			record.Description = "Restoration 10504";
			CNPrompt prompt = RallatoSysCache.ClinicalNoteTemplates.CreateNewPrompt(record);
			prompt.DisplayText = "Restoration";
			// A value containing an ampersand must be stored and reloaded as one unchanged value.
			prompt.PromptControl.AddValue("Crown & bridge");
			Assert.Equal(EDBResult.Success, prompt.DbUpdate().Result);

			RallatoSysCache.Refresh();
			CNPrompt reloaded = RallatoSysCache.ClinicalNoteTemplates.GetPromptById(prompt.Id);
			Assert.Equal("Restoration", reloaded.DisplayText);
			Assert.Equal(new[] { "Crown & bridge" }, reloaded.PromptControl.Values);
		}

		[Fact]
		public void ACodeWhoseCategoryIsMissingHasAnEmptyCategoryDescription()
		{
			TestDatabase.Execute("INSERT INTO ProcCode_dat (CodeId, ADACode, Description, Category) VALUES (10505, 'D9505', 'Unlisted 10505', 10505)");
			RallatoSysCache.Refresh();

			// A code whose category id has no row gets an empty description, not null or an
			// exception.
			Assert.Equal("", RallatoSysCache.CodeCategories.LookUpById(RallatoSysCache.ProcedureCodes.LookUpById(10505)));
		}
	}
}
