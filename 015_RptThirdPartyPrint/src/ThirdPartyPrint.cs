/*
 * Prints a document handed over by a calling program, without showing a print dialog, by
 * implementing the IBaseReport steps. VerifyExeData must run first: it stores the data as
 * IThirdPartyPrint, and the later steps and every print helper read the printer name from that
 * stored object. The gather and format steps do nothing. SendReportToDestination switches on
 * DocumentFormat and hands off to one helper per format: Office automation for Excel, PowerPoint
 * and Word, the Acrobat reader process or an MSOfficeForm for PDF, a report dataset for RTF, and
 * ImagePrint for image lists. Below the class are a spooler job structure, enums of spooler
 * constants and two delegates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Rallato.Common.Documents;
using Rallato.Common.Reports;
using Rallato.crPrint;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;

namespace RptThirdPartyPrint
{
	public class ThirdPartyPrint : IBaseReport
	{
		/// <summary>
		/// Stays null until VerifyExeData runs, so GetDataForTheDialog, GetFormattedData and the
		/// print helpers throw NullReferenceException if called first.
		/// </summary>
		private IThirdPartyPrint m_thirdPartyPrintData;	// data from the EXE to process in the dll
		private object m_exeData;						// raw data received in VerifyExeData
		
		#region Constructor
		public ThirdPartyPrint()
		{
			m_thirdPartyPrintData = null;
		}
		#endregion

		/// <summary>
		/// Returns true only when the runtime type has an interface named IThirdPartyPrint. The
		/// cast runs whether or not that check passed, so a type without the interface throws
		/// InvalidCastException, which is logged, and false is returned. A null argument fails at
		/// GetType the same way, after m_exeData has already been set to null.
		/// </summary>
		public bool VerifyExeData(object exeData)
		{
			bool bRetValue = false;

			try
			{
				m_exeData = exeData;

				System.Type objTypeExeStruct = exeData.GetType();
				// GetInterface matches on the interface's simple name, so a differently namespaced
				// interface with the same name passes this test and then fails the cast below.
				System.Type interfaceThirdPartyPrint = objTypeExeStruct.GetInterface("IThirdPartyPrint");

				if (interfaceThirdPartyPrint != null)
				{
					bRetValue = true;
				}
				else
				{
					String strFailed = "Invalid Data for Report";
					Console.WriteLine(strFailed);
				}

				m_thirdPartyPrintData = (IThirdPartyPrint)m_exeData;
			}
			catch (System.Exception exceptText)
			{
				Console.WriteLine(exceptText.Message);
			}
			
			return bRetValue;
		}
		//---------------------------------------------------------------------------------
		public object GetDataForTheDialog()
		{
			// Passes the printer name straight through; the dialog step does not change it,
			// because RunDialog always returns OK.
			return m_thirdPartyPrintData.DefaultPrinterName;
		}
		//---------------------------------------------------------------------------------
		public DialogResult RunDialog(object data)
		{
			//Note: We are printing the documents without showing the print dialog. This
			//call will always return OK
			DialogResult retResult = DialogResult.OK;

			return retResult;
		}
		//---------------------------------------------------------------------------------
		public object GetDataForGathering()
		{
			return null;
		}
		//---------------------------------------------------------------------------------
		public EReportStatus GatherReportData(object data)
		{
			// NOTE: We do not save RTF content to the database so there is
			// no need to get information from the DB.
			return EReportStatus.REPORT_GATHER_DATA_SUCCESS;
		}
		//---------------------------------------------------------------------------------
		public object GetDataForFormatting()
		{
			return null;
		}
		//---------------------------------------------------------------------------------
		public EReportStatus FormatData(object data)
		{
			// NOTE: We do not save RTF content to the database so there is
			// no need to format that information.
			return EReportStatus.REPORT_FORMAT_DATA_SUCCESS;
		}
		//---------------------------------------------------------------------------------
		public object GetFormattedData()
		{
			// Returns the verified input object itself; the format step builds nothing new.
			return m_thirdPartyPrintData;
		}
		//---------------------------------------------------------------------------------
		public EReportStatus SetupDataDestinationObject(object data)
		{
			EReportStatus retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_SUCCESS;
			// A null argument casts to null and then throws at DocumentFormat. A
			// non-IThirdPartyPrint argument throws InvalidCastException, and this method does not
			// catch it.
			IThirdPartyPrint thirdPartyPrintData = (IThirdPartyPrint)data;

			// Every listed format, PDF included, gives REPORT_DATA_DESTINATION_SETTING_SUCCESS.
			// Any other format value keeps the REPORT_SEND_TO_DESTINATION_SUCCESS default.
			switch (thirdPartyPrintData.DocumentFormat)
			{
				case EDocumentFormat.DC_FORMAT_PDF_DOCUMENT:
					retVal = EReportStatus.REPORT_DATA_DESTINATION_SETTING_SUCCESS;
					break;
				case EDocumentFormat.DC_FORMAT_EXCEL_DOCUMENT:
				case EDocumentFormat.DC_FORMAT_WORD_DOCUMENT:
				case EDocumentFormat.DC_FORMAT_POWERPOINT_DOCUMENT:
				case EDocumentFormat.DC_FORMAT_IMAGE:
				case EDocumentFormat.DC_FORMAT_RTF_DOCUMENT:
				case EDocumentFormat.DC_FORMAT_RTF_HEADERFOOTER_DOCUMENT:
					retVal = EReportStatus.REPORT_DATA_DESTINATION_SETTING_SUCCESS;
					break;
			}

			return retVal;
		}
		//---------------------------------------------------------------------------------
		public object GetDataDestinationObject()
		{
			return null;
		}
		//---------------------------------------------------------------------------------
		public EReportStatus SendReportToDestination(object data, object destinationObject)
		{
			// Stays at SUCCESS unless a helper reports a finished print, which raises it to
			// COMPLETED. So a false helper result, an exception or an unlisted format all return
			// SUCCESS rather than COMPLETED.
			EReportStatus retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_SUCCESS;
			String pathAndFileName = "";

			try
			{
				IThirdPartyPrint thirdPartyPrintData = (IThirdPartyPrint)data;

				switch (thirdPartyPrintData.DocumentFormat)
				{
					case EDocumentFormat.DC_FORMAT_IMAGE:
						// PrintAllImages returns nothing, so COMPLETED is set whenever it returns
						// without throwing.
						PrintAllImages(thirdPartyPrintData);
						retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
						break;
					case EDocumentFormat.DC_FORMAT_EXCEL_DOCUMENT:
						// Excel prints straight from the path the caller supplied, with no temp
						// copy; the other Office formats and PDF print from a temp copy.
						pathAndFileName = (String)thirdPartyPrintData.DocumentData;
						if (this.PrintExcelDocument(pathAndFileName) == true)
						{
							retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
						}
						break;
					case EDocumentFormat.DC_FORMAT_POWERPOINT_DOCUMENT:
						// Looks for powerpnt.exe under the machine App Paths key.
						// PrintPowerPointDocument runs the same check again before opening the
						// file.
						RegistryKey PowerPointKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\powerpnt.exe");
						if (PowerPointKey == null)
						{
							MessageBoxButtons customButtons = MessageBoxButtons.OK;
							MessageBox.Show("This document cannot be printed because Microsoft PowerPoint is not installed.", "Pelnero", customButtons, MessageBoxIcon.Hand);							
						}
						else
						{
							pathAndFileName = (String)thirdPartyPrintData.DocumentData;									
							// With no dot in the path, LastIndexOf returns -1 and Substring(0)
							// yields the whole path.
							int nLastIndex = pathAndFileName.LastIndexOf('.');
							String strFileExtension = pathAndFileName.Substring(nLastIndex + 1);
							
							Utilities.PrepareTempFolder();
							// The presentation is copied into the temp folder under a unique .ppt
							// name. The helper gets the folder and the file name separately and
							// joins them with a backslash.
							String strUniqueFileName = Utilities.GetUniqueFileName(1, "ppt");
							String strTmpPath = Utilities.GetTmpPath();
							Utilities.CopyFileToFlashTempPath(pathAndFileName, strUniqueFileName);
							if (this.PrintPowerPointDocument(strTmpPath, strUniqueFileName) == true)
							{
								retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
							}
						}					
						break;
					case EDocumentFormat.DC_FORMAT_PDF_DOCUMENT:
						{	
							Utilities.PrepareTempFolder();
							String strUniqueFileName = Utilities.GetUniqueFileName(1, "pdf");
							pathAndFileName = (String)thirdPartyPrintData.DocumentData;							
							String strTmpPath = Utilities.GetTmpPath();
							Utilities.CopyFileToFlashTempPath(pathAndFileName, strUniqueFileName);
														
							// Starts true and becomes false only when the DocCenter Adobie key
							// exists under the current user, so that key alone sends PDFs to
							// MSOfficeForm. A missing Acrobat is otherwise found only when
							// starting the reader throws.
							bool bAdobeIsInstalled = true;							
							Version ver = Environment.OSVersion.Version;

							RegistryKey PDFKey = Registry.CurrentUser.OpenSubKey("Software\\Pelnero Dental Systems, Inc.\\Pelnero\\DocCenter\\Adobie");
							if (PDFKey != null)
							{
								bAdobeIsInstalled = false;
							}
						
							if (bAdobeIsInstalled == true)
							{
								//	Print if Adobe is installed
								if (this.PrintPDFDocument(strTmpPath, strUniqueFileName) == true)
								{
									retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
								}
							}
							else
							{
								//	If adobe is not there do not try to print it use MSOffice
								MSOfficeForm frmOffice = new MSOfficeForm("", pathAndFileName, true);
								// The form gets the caller's original path, not the temp copy.
								// ShowDialog blocks until the form closes, and its DocumentPrinted
								// flag decides the result.
								frmOffice.ShowDialog();
								if (frmOffice.DocumentPrinted == true)
								{
									retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
								}
							}
						}
						break;
					case EDocumentFormat.DC_FORMAT_WORD_DOCUMENT:
						{
							Utilities.PrepareTempFolder();
							String strUniqueFileName = Utilities.GetUniqueFileName(1, "doc");
							pathAndFileName = (String)thirdPartyPrintData.DocumentData;
							String strTmpPath = Utilities.GetTmpPath();
							Utilities.CopyFileToFlashTempPath(pathAndFileName, strUniqueFileName);
								
							// Word receives one full path, so the temp folder and unique name are
							// joined here with a backslash.
							if (this.PrintWordDocument(strTmpPath + "\\" + strUniqueFileName) == true)
							{
								retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
							}
						}
						break;
					case EDocumentFormat.DC_FORMAT_RTF_DOCUMENT:
					case EDocumentFormat.DC_FORMAT_RTF_HEADERFOOTER_DOCUMENT:
						{
							if (m_thirdPartyPrintData.DefaultPrinterName.Length > 1)
							{
								String s = m_thirdPartyPrintData.DefaultPrinterName;
							}

							// PrintRtfDocument catches its own exceptions and returns false, so
							// RTF failures never reach the catch below.
							if (this.PrintRtfDocument(thirdPartyPrintData) == true)
							{
								retVal = EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
							}
						}
						break;
				}
			}
			catch (System.Exception exceptText)
			{
				// Any exception in the switch, including a DocumentData value of the wrong type,
				// is logged and shown to the user, and retVal keeps whatever value it had reached.
				Console.WriteLine(exceptText.Message);
				MessageBox.Show(exceptText.Message, "");
			}

			return retVal;
		}
		//---------------------------------------------------------------------------------
		private bool PrintExcelDocument(String fileName)
		{
			bool retVal = false;
			// Returns false without printing when Excel's App Paths key is absent. When present,
			// it starts a separate Excel instance and closes it again after printing.
			RegistryKey ExcelKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\excel.exe");

			if (ExcelKey == null)
			{
				MessageBoxButtons customButtons = MessageBoxButtons.OK;
				MessageBox.Show("This document cannot be printed because Microsoft Excel is not installed.", "Pelnero", customButtons, MessageBoxIcon.Hand);
			}
			else
			{
				Excel.ApplicationClass oExcel = new Excel.ApplicationClass();
				Excel.WorkbookClass oExcelBook;
								
				object nullValue = System.Reflection.Missing.Value;
				String printerName = "";

				// Printer names of zero or one character are ignored and the empty printerName is
				// passed on; the PowerPoint and Word helpers use the same length test.
				if (m_thirdPartyPrintData.DefaultPrinterName.Length > 1)
				{
					printerName = m_thirdPartyPrintData.DefaultPrinterName;
				}
				
				//Open workbook
				oExcelBook = (Excel.WorkbookClass)oExcel.Workbooks.Open(fileName, nullValue, nullValue, nullValue, 
					nullValue, nullValue, nullValue, nullValue, nullValue, nullValue, nullValue, nullValue, 
					nullValue, nullValue, nullValue); 
			
				//Print
				int totalPrintedPages = oExcelBook.Worksheets.Count;
				// The last page to print is the sheet count times (horizontal breaks + 1) times
				// (vertical breaks + 1). For example, 3 sheets with 2 horizontal breaks and 1
				// vertical break give 3 × 3 × 2 = 18, so pages 1 to 18 are requested.
				if (oExcelBook.Worksheets.HPageBreaks.Count > 0)
				{
					totalPrintedPages = totalPrintedPages * (oExcelBook.Worksheets.HPageBreaks.Count + 1);
				}
				if (oExcelBook.Worksheets.VPageBreaks.Count > 0)
				{
					totalPrintedPages = totalPrintedPages * (oExcelBook.Worksheets.VPageBreaks.Count + 1);
				}
				
				// PrintOut arguments in order: from page 1 to the computed page, 1 copy, no
				// preview, the chosen printer, not to a file, not collated, no output file name.
				oExcelBook.PrintOut(1, totalPrintedPages, 1, false, printerName, false, false, "");

				//Close books
				oExcelBook.Close(false, null, null);
			
				//clean-up everything.
				oExcel.Quit();
				
				// True means only that PrintOut and Quit returned; an exception from opening or
				// printing propagates to SendReportToDestination's catch.
				retVal = true;
			}

			return retVal;
		}
		//---------------------------------------------------------------------------------
		private bool PrintPowerPointDocument(String documentPath, String fileName)
		{
			bool retVal = false;
			
			Version ver = Environment.OSVersion.Version;
			bool useOfficeForm = false;

			if (ver.Major > 6)
            {
				useOfficeForm = false;
			}

			RegistryKey powerPointKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\powerpnt.exe");

			if (powerPointKey == null)
			{
				MessageBoxButtons customButtons = MessageBoxButtons.OK;
				MessageBox.Show("This document cannot be printed because Microsoft PowerPoint is not installed.", "Pelnero", customButtons, MessageBoxIcon.Hand);
			}
			else
			{
				if (useOfficeForm == true)
				{
					MSOfficeForm frmOffice = new MSOfficeForm(documentPath, fileName, false);
					frmOffice.ShowDialog();
					retVal = frmOffice.DocumentPrinted;
				}
				else
				{
					// Automates a separate PowerPoint instance, which is quit after printing.
					PowerPoint.ApplicationClass oPPT = new PowerPoint.ApplicationClass();

					//Open presentation
					object oMissing = System.Reflection.Missing.Value;
					// Opens the temp copy with all three tri-state flags set to msoFalse: not
					// read-only, not untitled, and with no window.
					PowerPoint.PresentationClass oPresentation = 
						(PowerPoint.PresentationClass) oPPT.Presentations.Open( documentPath + "\\" + fileName,
																					MsoTriState.msoFalse, 
																					MsoTriState.msoFalse, 
																					MsoTriState.msoFalse);

					if (m_thirdPartyPrintData.DefaultPrinterName.Length > 1)
					{
						oPresentation.PrintOptions.ActivePrinter = m_thirdPartyPrintData.DefaultPrinterName;
					}
					
					//Print the presentation
					oPresentation.PrintOut(1, oPresentation.Slides.Count, "", 1, MsoTriState.msoFalse);

					//Close presentation and file
					oPresentation.Close();

					//clean-up everything.
					oPPT.Quit();

					retVal = true;
				}
			}

			return retVal;
		}
		//---------------------------------------------------------------------------------
		private bool PrintWordDocument(String fileName)
		{
			bool retVal = false;
			RegistryKey wordKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\Winword.exe");

			if (wordKey == null)
			{
				MessageBoxButtons customButtons = MessageBoxButtons.OK;
				MessageBox.Show("This document cannot be printed because Microsoft Word is not installed.", "Pelnero", customButtons, MessageBoxIcon.Hand);
			}
			else
			{
				// Documents.Add uses the file as a template, so Word prints a new document built
				// from the temp copy rather than the file opened directly.
				Word.ApplicationClass oWord = new Word.ApplicationClass();
				Word.Document oDoc ;
				
				//Set all the default values that word needs to open a document
				object nullValue = System.Reflection.Missing.Value;
				object readOnly = false;
				object filename = fileName;

				if (m_thirdPartyPrintData.DefaultPrinterName.Length > 1)
				{
					oWord.ActivePrinter = m_thirdPartyPrintData.DefaultPrinterName;
				}

				//Open a document
				oDoc = oWord.Documents.Add(ref filename, ref nullValue, ref nullValue, ref nullValue);
							
				if (oDoc != null)
				{
					//Print the document
					oDoc.PrintOut(ref nullValue, ref nullValue, ref nullValue, ref nullValue, ref nullValue, 
								  ref nullValue, ref nullValue, ref nullValue, ref nullValue, ref nullValue,
								  ref nullValue, ref nullValue, ref nullValue, ref nullValue, ref nullValue,
								  ref nullValue, ref nullValue, ref nullValue);

					// Polls every 250 ms until Word reports no background printing, so Quit does
					// not run while pages are still being sent.
					while (oWord.Application.BackgroundPrintingStatus > 0)
					{
						Thread.Sleep(250);
					}
																				
					//Close Word
					oWord.Application.Quit(ref readOnly, ref nullValue, ref nullValue);
				}			 

				retVal = true;
			}

			return retVal;
		}
		//---------------------------------------------------------------------------------
		private bool PrintRtfDocument(IThirdPartyPrint thirdPartyData)
		{
			bool retVal = false;

			try
			{
				// Builds a one-row MainData table for the report. Field2 gets a colon appended, so
				// "Name" becomes "Name:".
				RtfDataSet rtfDataSet = new RtfDataSet();
				DataTable mainDataTable = null;
				mainDataTable = rtfDataSet.Tables["MainData"];
				DataRow newMainDataRow = mainDataTable.NewRow();
				newMainDataRow["RtfText"] = (String)(thirdPartyData.DocumentData);
				newMainDataRow["Date"] = thirdPartyData.Date;
				newMainDataRow["Field2"] = thirdPartyData.Field2 + ":";
				newMainDataRow["Field2Value"] = thirdPartyData.Field2Value;
				newMainDataRow["IncludeFooters"] = thirdPartyData.IncludeFooters;
				mainDataTable.Rows.Add(newMainDataRow);

				RtfReport rtf = new RtfReport();
				// Unlike the Office helpers, this sets the printer name with no length test, so an
				// empty or one-character name is passed on as is.
				rtf.PrintOptions.PrinterName = thirdPartyData.DefaultPrinterName;
				PrintPreviewDlg previewDlg = CR_Runner.GetPrintPreviewDlg(rtfDataSet, rtf);

				previewDlg.PrintToPrinter(1, 1, -1);

				// The report is closed only after PrintToPrinter returns. An exception before this
				// point skips Close and goes to the message box.
				rtf.Close();
				rtfDataSet = null;

				retVal = true;
			}
			catch (System.Exception exceptText)
			{
				MessageBox.Show(exceptText.Message);
			}

			return retVal;
		}
		//---------------------------------------------------------------------------------
		private bool PrintPDFDocument(String tmpPath, String tmpFileName)
		{
			bool retVal = false;
			// Two reader processes are used: the first opens the file with /n /h, and the second
			// sends it with /t. Both use the temp folder as their working directory, so the quoted
			// bare file name resolves there. The quotes keep names with spaces as one argument.
			Process myPDF = new System.Diagnostics.Process();
			Process myPDFPrint = new System.Diagnostics.Process();
			myPDF.StartInfo.FileName = "AcroRd32.exe"; 
			myPDFPrint.StartInfo.FileName = "AcroRd32.exe";

			myPDF.StartInfo.WorkingDirectory = tmpPath; 
			myPDFPrint.StartInfo.WorkingDirectory = tmpPath;

			myPDF.StartInfo.Arguments="/n /h " + "\"" + tmpFileName +"\""; 
			myPDFPrint.StartInfo.Arguments = "/t " + "\"" + tmpFileName + "\"";

			Process[] p = Process.GetProcessesByName("AcroRd32"); 
			int lstCount = p.Length;

			try
			{
				myPDF.Start(); 
				// Waits until the first reader is ready for input before starting the print
				// process.
				myPDF.WaitForInputIdle();

				myPDFPrint.Start();  	
				// The PrintJob calls run before the hidden reader's window is closed, so that
				// reader stays open until they return.
				PrintJob pjj = new PrintJob("", tmpFileName);
				pjj.JobStatus2();
				pjj.ClosePrinter();

				myPDF.CloseMainWindow();

				retVal = true;
			}
			catch (Exception eee)    
			{
				// Process.Start throws Win32Exception when the executable cannot be started, which
				// is reported as Acrobat not being installed. Any other exception returns false
				// with no message.
				if (eee is System.ComponentModel.Win32Exception)
				{
					MessageBoxButtons customButtons = MessageBoxButtons.OK;
					MessageBox.Show("This document cannot be printed because Adobe Acrobat is not installed.", "Pelnero", customButtons, MessageBoxIcon.Hand);
				}
			}
			return retVal;
		}
		//---------------------------------------------------------------------------------
		private void PrintAllImages(IThirdPartyPrint thirdPartyPrint)
		{
			// Reads the DocCenter PrinterPageSetup setting, defaulting to 1. Values that match
			// neither named layout fall through to the last branch.
			uint nCurrentSetting = RegFuncs.GetAppSettingsInt("DocCenter", "PrinterPageSetup", 1);
			EDCPrinterPageLayoutSettings CurrentSetting = (EDCPrinterPageLayoutSettings)nCurrentSetting;

			ImagePrint imgPrint = new ImagePrint(thirdPartyPrint.Date, thirdPartyPrint.Field2 + ":", 
				thirdPartyPrint.Field2Value, thirdPartyPrint.IncludeFooters, thirdPartyPrint.DefaultPrinterName);
			// For images, DocumentData must be a List<String>. Anything else throws
			// InvalidCastException here, which is caught in SendReportToDestination.
			List<String> documentPathList = (List<String>)thirdPartyPrint.DocumentData;

			// The layout selects the two flags: maximize by enlarging gives (false, false),
			// maximize and remove whitespace gives (false, true), and any other value gives (true,
			// false).
			if (CurrentSetting == EDCPrinterPageLayoutSettings.DC_PRINTER_PAGE_MAXIMIZE_BY_ENLARGING)
			{
				imgPrint.SendImagesToPrinter(documentPathList, false, false);
			}
			else if (CurrentSetting == EDCPrinterPageLayoutSettings.DC_PRINTER_PAGE_MAXIMIZE_AND_REMOVE_WHITESPACE)
			{
				imgPrint.SendImagesToPrinter(documentPathList, false, true);
			}
			else
			{
				imgPrint.SendImagesToPrinter(documentPathList, true, false);
			}
		}
		//---------------------------------------------------------------------------------
	}

	/// <summary>
	/// Fields are laid out sequentially in declaration order, so reordering them changes the
	/// marshalled layout. The string fields are marshalled as ANSI pointers by their own MarshalAs
	/// attributes, whatever CharSet.Auto selects.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	internal struct JOB_INFO_1
	{
		public uint   JobId;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pPrinterName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pMachineName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pUserName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pDocument;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pDatatype;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pStatus;
		public uint   Status;
		public uint   Priority;
		public uint   Position;
		public uint   TotalPages;
		public uint   PagesPrinted;
		public SYSTEMTIME   Submitted;
	}

	public enum JobInfoLevels
	{
		JobInfoLevel1 = 1,
		JobInfoLevel2 = 2,
		JobInfoLevel3 = 3
	}

	/// <summary>
	/// The implicit values run from 0 for SETJOB to 7 for LAST_PAGE_EJECTED in declaration order,
	/// so inserting or moving a member renumbers the commands.
	/// </summary>
	public enum PrintJobControlCommands
	{
		JOB_CONTROL_SETJOB        ,
		JOB_CONTROL_PAUSE         ,
		JOB_CONTROL_RESUME        ,
		JOB_CONTROL_CANCEL        ,
		JOB_CONTROL_RESTART       ,
		JOB_CONTROL_DELETE        ,
		JOB_CONTROL_SENT_TO_PRINTER,
		JOB_CONTROL_LAST_PAGE_EJECTED  
	}

	/// <summary>
	/// NOT_FOUND (-1) and FOUND (0) are sentinels, not bits, so compare them with ==. A bit test
	/// against FOUND is always true, and -1 has every bit set.
	/// </summary>
	[Flags]
	public enum PrintJobStatuses
	{
		JOB_STATUS_NOT_FOUND           = -1,
		JOB_STATUS_FOUND               = 0 ,
		JOB_STATUS_PAUSED              = 1 ,
		JOB_STATUS_ERROR               = 2 ,
		JOB_STATUS_DELETING            = 4 ,
		JOB_STATUS_SPOOLING            = 8 ,
		JOB_STATUS_PRINTING            = 16,
		JOB_STATUS_OFFLINE             = 32,
		JOB_STATUS_PAPEROUT            = 64,
		JOB_STATUS_PRINTED             = 128,
		JOB_STATUS_DELETED             = 256,
		JOB_STATUS_BLOCKED_DEVICEQUEUE = 512,
		JOB_STATUS_USER_INTERVENTION    =  1024,
		JOB_STATUS_RESTART             =  2048
	} 

	public enum PrinterInfoLevels 
	{
		PrinterInfoLevel1 = 1,
		PrinterInfoLevel2 = 2,
		PrinterInfoLevel3 = 3,
		PrinterInfoLevel4 = 4,
		PrinterInfoLevel5 = 5,
		PrinterInfoLevel6 = 6,
		PrinterInfoLevel7 = 7,
		PrinterInfoLevel8 = 8,
		PrinterInfoLevel9 = 9
	}

	[Flags]
	public enum PrinterAccessRights
	{
		READ_CONTROL                     = 0x00020000,
		WRITE_DAC                        = 0x00040000,
		WRITE_OWNER                      = 0x00080000,
		SERVER_ACCESS_ADMINISTER         = 0x00000001,
		SERVER_ACCESS_ENUMERATE          = 0x00000002,
		PRINTER_ACCESS_ADMINISTER        = 0x00000004,
		PRINTER_ACCESS_USE               = 0x00000008,
		/// <summary>
		/// PRINTER_ALL_ACCESS is 0x000F0000 combined with PRINTER_ACCESS_ADMINISTER (0x4) and
		/// PRINTER_ACCESS_USE (0x8), which gives 0x000F000C. SERVER_ALL_ACCESS combines the same
		/// high part with 0x1 and 0x2.
		/// </summary>
		PRINTER_ALL_ACCESS               = 0x000F000C,
		SERVER_ALL_ACCESS                = 0x000F0003
	}

	public enum Printer_Change_Notification_Printer_Flags 
	{
		PRINTER_CHANGE_ADD_PRINTER             = 0x00000001,      
		PRINTER_CHANGE_SET_PRINTER             = 0x00000002,
		PRINTER_CHANGE_DELETE_PRINTER          = 0x00000004,
		PRINTER_CHANGE_FAILED_CONNECTION_PRINTER = 0x00000008
	}

	public enum Printer_Change_Notification_Job_Flags 
	{
		PRINTER_CHANGE_ADD_JOB                 = 0x00000100,
		PRINTER_CHANGE_SET_JOB                 = 0x00000200,
		PRINTER_CHANGE_DELETE_JOB              = 0x00000400,
		PRINTER_CHANGE_WRITE_JOB               = 0x00000800
	}

	public enum Printer_Change_Notification_Port_Flags 
	{
		PRINTER_CHANGE_ADD_PORT                = 0x00100000,
		PRINTER_CHANGE_CONFIGURE_PORT          = 0x00200000,
		PRINTER_CHANGE_DELETE_PORT             = 0x00400000,
	}

	public enum Printer_Change_Notification_Form_Flags 
	{
		PRINTER_CHANGE_ADD_FORM                = 0x00010000,
		PRINTER_CHANGE_SET_FORM                = 0x00020000,
		PRINTER_CHANGE_DELETE_FORM             = 0x00040000,
	}

	public enum Printer_Change_Notification_Driver_Flags
	{		
		PRINTER_CHANGE_ADD_PRINTER_DRIVER      = 0x10000000,
		PRINTER_CHANGE_SET_PRINTER_DRIVER      = 0x20000000,
		PRINTER_CHANGE_DELETE_PRINTER_DRIVER   = 0x40000000,
	}

	public enum Printer_Change_Notification_Processor_Flags
	{
		PRINTER_CHANGE_ADD_PRINT_PROCESSOR     = 0x01000000,
		PRINTER_CHANGE_DELETE_PRINT_PROCESSOR  = 0x04000000,
	}
			
	/// <summary>
	/// Each value is a mask over one group of flags above. FORM 0x00070000 covers 0x10000, 0x20000
	/// and 0x40000. PORT 0x00700000 covers the three port flags. JOB 0xFF00 covers 0x100 to 0x800.
	/// PRINTER 0xFF covers 0x1 to 0x8.
	/// </summary>
	public enum Printer_Change_Notification_General_Flags
	{
		PRINTER_CHANGE_FORM     = 0x00070000,
		PRINTER_CHANGE_PORT     = 0x00700000,
		PRINTER_CHANGE_JOB      = 0x0000FF00,
		PRINTER_CHANGE_PRINTER  = 0x000000FF,
	}

	public enum ChangeNotificationTypes 
	{
		PRINTER_NOTIFY_TYPE  = 0x00,
		JOB_NOTIFY_TYPE		 = 0x01
	}

	/// <summary>
	/// The implicit values run from 0 for PRINTER_NAME to 23 for BYTES_PRINTED, so the member order
	/// fixes each index.
	/// </summary>
	public enum Job_Notify_Field_Indexes
	{
		JOB_NOTIFY_FIELD_PRINTER_NAME,
		JOB_NOTIFY_FIELD_MACHINE_NAME,
		JOB_NOTIFY_FIELD_PORT_NAME,
		JOB_NOTIFY_FIELD_USER_NAME,
		JOB_NOTIFY_FIELD_NOTIFY_NAME,
		JOB_NOTIFY_FIELD_DATATYPE,
		JOB_NOTIFY_FIELD_PRINT_PROCESSOR,
		JOB_NOTIFY_FIELD_PARAMETERS,
		JOB_NOTIFY_FIELD_DRIVER_NAME,
		JOB_NOTIFY_FIELD_DEVMODE,
		JOB_NOTIFY_FIELD_STATUS,
		JOB_NOTIFY_FIELD_STATUS_STRING,
		JOB_NOTIFY_FIELD_SECURITY_DESCRIPTOR,
		JOB_NOTIFY_FIELD_DOCUMENT,
		JOB_NOTIFY_FIELD_PRIORITY,
		JOB_NOTIFY_FIELD_POSITION,
		JOB_NOTIFY_FIELD_SUBMITTED,
		JOB_NOTIFY_FIELD_START_TIME,
		JOB_NOTIFY_FIELD_UNTIL_TIME,
		JOB_NOTIFY_FIELD_TIME,
		JOB_NOTIFY_FIELD_TOTAL_PAGES,
		JOB_NOTIFY_FIELD_PAGES_PRINTED,
		JOB_NOTIFY_FIELD_TOTAL_BYTES,
		JOB_NOTIFY_FIELD_BYTES_PRINTED
	}
					
	/// <summary>
	/// The status passed may be one of the sentinels or a combination of flag bits, as described
	/// for PrintJobStatuses.
	/// </summary>
	public delegate void OnPrintJobFoundEventHandler(PrintJobStatuses PrintJobStatus);
	public delegate void OnPrintJobChange();
}
