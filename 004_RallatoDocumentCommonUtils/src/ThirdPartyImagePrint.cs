/*
 * Adapts a list of image file names, a date and one labelled field to IThirdPartyPrint for an
 * external print routine. The printer name comes from DCSettingsManager when the object is
 * constructed, with the default-printer sentinel replaced by an empty string. Copies and collate
 * start at one copy, uncollated, and can be set later. IncludeFooters, by contrast, reads the
 * setting again on each access.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Rallato.Common.Documents;
using Rallato.Common.Reports;
using Rallato.Document.CommonUtils.Settings;


namespace Rallato.Document.CommonUtils
{
	/// <summary>
	/// Derived class for Third Party Print Interface 
	/// </summary>
	public class ThirdPartyImagePrint : IThirdPartyPrint
	{
		//From Interface
		private EDocumentFormat m_documentFormat;
		/// <summary>
		/// Kept by reference; later changes the caller makes to the list are visible through
		/// DocumentData.
		/// </summary>
		private List<string> m_imageFileNames;
		private string m_date;
		private string m_field2; 
		private string m_field2Value;

		//Derived Member
		private string m_printerName;
		private int m_numberOfCopies;
		private bool m_collate;
		
		public ThirdPartyImagePrint(EDocumentFormat documentFormat, List<string> imageFileNames, string date, string field2, string field2Value)
		{
			m_documentFormat = documentFormat;      
			m_imageFileNames = imageFileNames;
			m_date = date;
			m_field2 = field2;
			m_field2Value = field2Value;
						
			m_printerName = DCSettingsManager.Printer.DefaultPrinterName;
			// A case-sensitive match against the sentinel; only the exact sentinel becomes the
			// empty name.
			if(String.Compare(m_printerName, DCPrinterSettings.DEFAULT_PRINTER_STRING) == 0)
				m_printerName = "";
			m_numberOfCopies = 1;
			m_collate = false;
		}
			
		#region IThirdPartyPrint Members
		EDocumentFormat IThirdPartyPrint.DocumentFormat
		{
			get { return m_documentFormat; }
		}

		/// <summary>
		/// Exposes the List&lt;string&gt; of file names as object, so the consumer must cast it
		/// back.
		/// </summary>
		object IThirdPartyPrint.DocumentData
		{
			get { return m_imageFileNames; }
		}

		string IThirdPartyPrint.Date
		{
			get { return m_date; }
		}

		string IThirdPartyPrint.Field2
		{
			get { return m_field2; }
		}

		string IThirdPartyPrint.Field2Value
		{
			get { return m_field2Value; }
		}

		/// <summary>
		/// Read from settings on every access rather than captured at construction.
		/// </summary>
		bool IThirdPartyPrint.IncludeFooters
		{
			get { return DCSettingsManager.Printer.IncludeFooter; }
		}
		#endregion
		#region Added Abstract Methods IDocererPrint Members
		/// <summary>
		/// Default printer name
		/// </summary>
		public string DefaultPrinterName
		{   
			get{return m_printerName;}
			set { m_printerName = value; }
		}
		/// <summary>
		/// Number of copies
		/// </summary>
		public int NumberOfCopies
		{
			get { return m_numberOfCopies; }
			set { m_numberOfCopies = value; }
		}
		/// <summary>
		/// Collate
		/// </summary>
		public bool Collate
		{
			get { return m_collate; }
			set { m_collate = value; }
		}
		#endregion
	}
}
