/*
 * Checks the file-dialog filter that DocumentImportDialog's private GetFilterString builds for
 * image and OLE types.
 */
using System.Linq;
using Rallato.Document.CommonUtils.Import;
using Xunit;
using static Rallato.Tests.Dialogs;

namespace Rallato.DocumentCenterTests
{
	public class ImportFilterTests
	{
		[Fact]
		public void TheImportDialogListsEachFileTypeWithItsOwnPattern()
		{
			// Splitting on '|' alternates description and pattern, so even positions hold the
			// eight descriptions and odd positions their patterns; image extensions come uppercase
			// and joined by semicolons.
			string[] parts = ((string)Call(null, typeof(DocumentImportDialog), "GetFilterString", EImportableFileTypes.ImageAndOleTypes)).Split('|');

			Assert.Equal(new[] { "All Files (*.*)", "Portable Document Format (*.pdf)", "Word Document (*.doc)", "Excel Workbook (*.xls)", "Power Point (*.ppt)", "Image Files (*.bmp, *.gif, *.jpg, *.png, *.tif)", "PlainText (*.txt)", "RichText Format (*.rtf)" },
				parts.Where((p, i) => i % 2 == 0));
			Assert.Equal(new[] { "*.*", "*.pdf", "*.doc", "*.xls", "*.ppt", "*.BMP;*.GIF;*.JPG;*.PNG;*.TIF", "*.txt", "*.rtf" },
				parts.Where((p, i) => i % 2 == 1));
		}
	}
}
