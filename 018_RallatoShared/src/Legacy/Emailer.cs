using Rallato.Common.Documents;

namespace Rallato.Shared.Legacy
{
	/// <summary>How documents go out as files: the file extension of each document format.</summary>
	public static class Emailer
	{
		public static string GetFormatExtension(EDocumentFormat format)
		{
			switch (format)
			{
				case EDocumentFormat.Image:
					return ".jpg";
				case EDocumentFormat.PDF:
					return ".pdf";
				case EDocumentFormat.Word:
					return ".doc";
				case EDocumentFormat.Excel:
					return ".xls";
				case EDocumentFormat.PowerPoint:
					return ".ppt";
				case EDocumentFormat.Text:
					return ".txt";
				case EDocumentFormat.RichText:
				case EDocumentFormat.DC_FORMAT_RTF_HEADERFOOTER_DOCUMENT:
					return ".rtf";
				case EDocumentFormat.Html:
					return ".html";
				case EDocumentFormat.DCXML:
				case EDocumentFormat.DCXMLContainer:
				case EDocumentFormat.CDA:
				case EDocumentFormat.CCDA:
					return ".xml";
				case EDocumentFormat.VSD2003:
				case EDocumentFormat.VSD2007:
					return ".vsd";
				case EDocumentFormat.IWB:
					return ".iwb";
			}
			return "";
		}
	}
}
