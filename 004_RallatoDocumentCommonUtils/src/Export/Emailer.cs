using System;
using System.Collections.Generic;
using System.IO;
using Pelnero.Stubs.Mail;
using Rallato.Common.Documents;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.Export
{
	/// <summary>How documents go out by e-mail: as files, in a new message of the e-mail program.</summary>
	public static class Emailer
	{
		/// <summary>
		/// Opens a new message with the pages of the selected attachments' documents attached: their page
		/// files, or for text pages the text written to a file. Selected entities and categories are left out.
		/// </summary>
		public static void SendDocument(IntPtr owner, object[] selection)
		{
			List<string> files = new List<string>();
			List<string> descriptions = new List<string>();
			foreach (object item in selection)
			{
				DCDocumentAttachment attachment = item as DCDocumentAttachment;
				if (attachment == null)
					continue;
				DCDocument document = attachment.Document;
				descriptions.Add(document.Description);
				foreach (IDocumentPage page in document.DocumentPages)
				{
					string data = page.PageData as string;
					if (data != null && File.Exists(data))
					{
						files.Add(data);
					}
					else if (data != null)
					{
						string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + GetFormatExtension(document.DocumentFormat));
						File.WriteAllText(file, data);
						files.Add(file);
					}
				}
			}
			if (files.Count > 0)
				MailProgram.NewMessage(string.Join(", ", descriptions.ToArray()), files);
		}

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
