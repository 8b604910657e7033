/*
 * Pins two contracts of the common document types: EDocumentFormat spellings that must be equal
 * values, and the identity rules of DocumentAttachmentKey.
 */
using Rallato.Common.Documents;
using Xunit;

namespace Rallato.Common.Tests
{
	public class DocumentContractTests
	{
		[Fact]
		public void EachFormatSpellingNamesTheFormatThatTheReaderSwitchesOn()
		{
			// What 004 imports and exports, and 010 stores, is what 015 prints.
			Assert.Equal(EDocumentFormat.DC_FORMAT_PDF_DOCUMENT, EDocumentFormat.Pdf);
			Assert.Equal(EDocumentFormat.DC_FORMAT_PDF_DOCUMENT, EDocumentFormat.keDocumentPdf);
			Assert.Equal(EDocumentFormat.DC_FORMAT_WORD_DOCUMENT, EDocumentFormat.WordDoc);
			Assert.Equal(EDocumentFormat.DC_FORMAT_EXCEL_DOCUMENT, EDocumentFormat.ExcelDoc);
			Assert.Equal(EDocumentFormat.DC_FORMAT_POWERPOINT_DOCUMENT, EDocumentFormat.Powerpoint);
			Assert.Equal(EDocumentFormat.DC_FORMAT_RTF_DOCUMENT, EDocumentFormat.Rtf);
			Assert.Equal(EDocumentFormat.DC_FORMAT_IMAGE, EDocumentFormat.JPEG);
			Assert.Equal(EDocumentFormat.BOOK_OF_PAGES, EDocumentFormat.keDocumentImage);
			Assert.Equal(EDocumentFormat.TEXT_DOCUMENT, EDocumentFormat.keDocumentTxt);
			Assert.Equal(EDocumentFormat.IMPORTED_HTML, EDocumentFormat.keDocumentHtml);
			// Unlike the aliases above, the header-footer RTF format and RichText must stay
			// separate values from plain RTF and Text.
			Assert.NotEqual(EDocumentFormat.DC_FORMAT_RTF_DOCUMENT, EDocumentFormat.DC_FORMAT_RTF_HEADERFOOTER_DOCUMENT);
			Assert.NotEqual(EDocumentFormat.Text, EDocumentFormat.RichText);
		}

		[Fact]
		public void AttachmentKeysOfDifferentEntitiesNeverShareALongKey()
		{
			// Keys of different entity types must differ in both LongKey and Equals. A key with
			// the same type and foreign key must compare as 0.
			DocumentAttachmentKey patient = new DocumentAttachmentKey { Type = EAttachmentEntityType.Patient, ForiegnKey = 257 };
			DocumentAttachmentKey provider = new DocumentAttachmentKey { Type = EAttachmentEntityType.Provider, ForiegnKey = 1 };

			Assert.NotEqual(patient.LongKey, provider.LongKey);
			Assert.False(patient.Equals(provider));
			Assert.Equal(0, patient.CompareTo(new DocumentAttachmentKey { Type = EAttachmentEntityType.Patient, ForiegnKey = 257 }));
		}
	}
}
