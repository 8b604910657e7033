/*
 * Gathers signature and page data from document attachments for a report printout.
 * SigImageReportData reads the printer defaults from DCSettingsManager.Printer once, when it is
 * constructed. It then turns each attachment passed to FillAllImagesData or FillSignatureData into
 * a DocSigImage and appends it to one list, exposed as ISigImageList. Each DocSigImage fills
 * itself in its constructor. For a signed attachment in one of the accepted formats, it copies the
 * signer details and signature bitmap, then adds one date, label and value entry per document
 * page. Any other attachment still yields an entry, holding only the constructor defaults.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Reports;

using Rallato.POAssist.Documents;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils
{
	/// <summary>
	/// Summary description for SigImageReportData
	/// </summary>
	internal class SigImageReportData : IDocSigImageList
	{
		#region Member Variables
		/// <summary>
		/// Printer options for the report; only the name, copies, collate, dialog flag and start
		/// page can be changed after construction.
		/// </summary>
		private string m_defaultPrinterName;
		private int m_numberOfCopies;
		private bool m_collate;
		private bool m_showPrintDialog;
		private EDCPrinterPageLayoutSettings m_pageLayoutSetting;
		private bool m_includeFooters;
		private int m_pageNumberStart;
		private List<ISigImage> m_sigImageList;
		#endregion
		#region Constructor
		public SigImageReportData()
		{
			// These three values are a snapshot taken at construction, so later changes in
			// DCSettingsManager do not reach an existing instance.
			m_defaultPrinterName = DCSettingsManager.Printer.DefaultPrinterName;
			// PageLayoutSetting and IncludeFooters have no setters, so these two stay fixed for
			// the life of the instance.
			m_pageLayoutSetting = DCSettingsManager.Printer.PageLayoutSettings;
			m_includeFooters = DCSettingsManager.Printer.IncludeFooter;
			m_sigImageList = new List<ISigImage>();
			//
			m_numberOfCopies = 1;
			m_collate = false;
			m_showPrintDialog = true;
			m_pageNumberStart = 1;       
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Only attachments whose document format is Image are added; the rest are skipped, and
		/// list order is kept. Each call appends without clearing, so repeated calls accumulate
		/// entries, and an empty list adds nothing.
		/// </summary>
		public void FillAllImagesData(DocumentFilter filter, List<DCDocumentAttachment> docAttachmentList, string activeEntityName)
		{
			foreach (DCDocumentAttachment docAttachment in docAttachmentList)
			{
				if (docAttachment.Document.DocumentFormat == EDocumentFormat.Image)
				{
					AddImageAttachmentToArray(filter, docAttachment, activeEntityName);
				}
			}
		}
		/// <summary>
		/// Adds the attachment whatever its format; DocSigImage decides whether it contributes
		/// signature and page data.
		/// </summary>
		public void FillSignatureData(DocumentFilter filter, DCDocumentAttachment curAttachment, string activeEntityName)
		{
			AddImageAttachmentToArray(filter, curAttachment, activeEntityName);
		}
		#endregion
		#region Helper Methods
		/// <summary>
		/// All data extraction happens inside the DocSigImage constructor, so the entry is complete
		/// by the time it is added.
		/// </summary>
		private void AddImageAttachmentToArray(DocumentFilter filter, DCDocumentAttachment docAttachment, string activeEntityName)
		{
			DocSigImage docSigImage = new DocSigImage(filter, docAttachment, activeEntityName);
			m_sigImageList.Add(docSigImage);
		}
		#endregion
		#region Private Members
		public string DefaultPrinterName
		{
			get { return m_defaultPrinterName; }
			set { m_defaultPrinterName = value; }
		}
		public int NumberOfCopies
		{
			get { return m_numberOfCopies; }
			set { m_numberOfCopies = value; }
		}
		public bool Collate
		{
			get { return m_collate; }
			set { m_collate = value; }
		}
		public bool ShowPrintDialog
		{
			get { return m_showPrintDialog; }
			set { m_showPrintDialog = value; }
		}
		public int PageNumberStart
		{
			get { return m_pageNumberStart; }
			set { m_pageNumberStart = value; }
		}
		public EDCPrinterPageLayoutSettings PageLayoutSetting
		{
			get { return m_pageLayoutSetting; }
		}
		public bool IncludeFooters
		{
			get { return m_includeFooters; }
		}
		/// <summary>
		/// Returns the live list rather than a copy, so callers can add or remove entries directly.
		/// </summary>
		public List<ISigImage> ISigImageList
		{
			get { return m_sigImageList; }
		}
		#endregion
	}

	/// <summary>
	/// One report entry for a single attachment: signature fields plus per-page lists.
	/// </summary>
	internal class DocSigImage : ISigImage
	{
		#region Member Variables
		private string m_sigDescription;
		private string m_sigNote;
		
		private ESignatureDataType m_sigDataType;
		private byte[] m_sigImage;
		private int m_sigImageHeight;
		private int m_sigImageWidth;
		
		private string m_sigName;
		private DateTime m_sigDate;
		private List<Image> m_imageArray;
		/// <summary>
		/// DateArray, FieldNameArray and FieldValueArray are parallel lists, one entry per document
		/// page, with the same index in each.
		/// </summary>
		private List<DateTime> m_dateArray;
		private List<string> m_fieldNameArray;
		private List<string> m_fieldValueArray;		   
		#endregion
		#region Constructors
		/// <summary>
		/// Despite its name, docAttachmentList is a single attachment. Every field gets a default
		/// first, so an unsigned or unsupported attachment still gives a usable entry: empty
		/// strings, today's date, type None, a null image and a 0x0 size.
		/// </summary>
		public DocSigImage(DocumentFilter filter, DCDocumentAttachment docAttachmentList, string activeEntityName)
		{
			m_sigDescription = "";
			m_sigNote = "";
					
			

			m_sigName = "";
			m_sigDate = DateTime.Today;
			m_imageArray = new List<Image>();
			m_dateArray = new List<DateTime>();
			m_fieldNameArray = new List<string>();
			m_fieldValueArray = new List<string>();

			m_sigDataType = ESignatureDataType.None;
			m_sigImage = null;			 
			m_sigImageHeight = 0;		 
			m_sigImageWidth = 0;		 
			
			FillReportData(filter, docAttachmentList, activeEntityName);
		}
		#endregion
		#region Private Methods
		private void FillReportData(DocumentFilter filter, DCDocumentAttachment curAttachment, string activeEntityName)
		{
			// Seven formats are accepted; any other format leaves the defaults in place.
			if (curAttachment.Document.DocumentFormat == EDocumentFormat.Image || curAttachment.Document.DocumentFormat == EDocumentFormat.Word || curAttachment.Document.DocumentFormat == EDocumentFormat.Excel || curAttachment.Document.DocumentFormat == EDocumentFormat.Powerpoint || curAttachment.Document.DocumentFormat == EDocumentFormat.PlainText || curAttachment.Document.DocumentFormat == EDocumentFormat.RichText || curAttachment.Document.DocumentFormat == EDocumentFormat.PDFStandard)
			{
				// The signature is copied before the page entries are added, and only for signed
				// attachments.
				if (curAttachment.IsSigned == true)
				{
					AddSignature(curAttachment);
					AddBlankImageToArray(filter, curAttachment, activeEntityName);
				}
			}
		}
		private void AddSignature(DCDocumentAttachment curAttachment)
		{
			if (curAttachment.IsSigned == true)
			{
				m_sigDate = curAttachment.Signature.SignedDate;
				m_sigName = curAttachment.Signature.SignerName;
				m_sigDescription = curAttachment.Document.Description;
				m_sigNote = curAttachment.Document.Note;

				m_sigDataType = curAttachment.Signature.DataType;
				// Stores the array returned by Signature.Data as is; SigDataType, height and width
				// are kept alongside it to describe it.
				m_sigImage = curAttachment.Signature.Data;
				m_sigImageHeight = curAttachment.Signature.Height;
				
				m_sigImageWidth = curAttachment.Signature.Width;		
					
			}
		}
		private void AddBlankImageToArray(DocumentFilter filter, DCDocumentAttachment curAttachment, string activeEntityName)
		{
			// The page object itself is not read; each page adds the same three values. For
			// example, a three-page document filtered by DCPatient gives three dates equal to
			// ModifiedDate, three "Patient" labels and three copies of activeEntityName.
			foreach(IDocumentPage DocumentPageComponentItem in curAttachment.Document.DocumentPages)
			{
				DateArray.Add(curAttachment.Document.ModifiedDate);
				FieldNameArray.Add(GetAttachmentEntityTypeName(filter.FilterType));
				FieldValueArray.Add(activeEntityName);
			}
		}
		/// <summary>
		/// Maps the filter's entity type to a display label; any value not listed returns
		/// "Undefined".
		/// </summary>
		public string GetAttachmentEntityTypeName(EAttachmentEntityType eAttachmentType)
		{
			string name = "Undefined";
			switch(eAttachmentType)
			{
				case EAttachmentEntityType.DCReferredBy:
					name = "Referred BY";
					break;
				case EAttachmentEntityType.DCDental:
					name = "Dental Insurance";
					break;
				case EAttachmentEntityType.DCEmployer:
					name = "Employer";
					break;
				case EAttachmentEntityType.DCMedical:
					name = "Medical Insurance";
					break;
				case EAttachmentEntityType.DCPatient:
					name = "Patient";
					break;
				case EAttachmentEntityType.DCProvider:
					name = "Provider";
					break;
				case EAttachmentEntityType.DCReferredTo:
					name = "Referred TO";
					break;
				default:
					name = "Undefined";
					break;
			}
			return name;
		}
		#endregion
		#region Private Members
		/// <summary>
		/// All properties below are read-only, so an entry cannot change after construction; the
		/// lists, though, are returned live.
		/// </summary>
		public string SigDescription
		{
			get{ return m_sigDescription; }
		}
		public string SigNote
		{
			get{ return m_sigNote; }
		}
		public ESignatureDataType SigDataType
		{
			get{ return m_sigDataType; }
		}		
		public byte[] SigImage
		{
			get{ return m_sigImage; }
		}
		public int SigImageHeight
		{
			get{ return m_sigImageHeight; }
		}
		public int SigImageWidth
		{
			get{ return m_sigImageWidth; }
		}
		public string SigName
		{
			get{ return m_sigName; }
		}
		public DateTime SigDate
		{
			get{ return m_sigDate; }
		}		
		public List<Image> ImageArray
		{
			get{ return m_imageArray; }
		}
		public List<DateTime> DateArray
		{
			get{ return m_dateArray; }
		}
		public List<string> FieldNameArray
		{
			get{ return m_fieldNameArray; }
		}
		public List<string> FieldValueArray
		{
			get{ return m_fieldValueArray; }
		}
		#endregion
	}
}
