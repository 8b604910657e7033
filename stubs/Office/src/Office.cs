// Stand-in for the Office programs' automation (Microsoft.Office.Core, Excel, PowerPoint, Word): each open and print call is recorded in the print-output folder.
using System.IO;
using Pelnero.Stubs.Printer;

namespace Microsoft.Office.Core
{
	public enum MsoTriState
	{
		msoTrue = -1,
		msoFalse = 0
	}
}

namespace Excel
{
	public class ApplicationClass
	{
		public Workbooks Workbooks = new Workbooks();

		public void Quit()
		{
		}
	}

	public class Workbooks
	{
		public object Open(string fileName, object updateLinks, object readOnly, object format, object password, object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable, object notify, object converter, object addToMru, object local, object corruptLoad)
		{
			// Only the file name is kept: the file is neither opened nor checked, while Excel
			// opens the workbook and raises an error when the file is missing.
			return new WorkbookClass(fileName);
		}
	}

	public class WorkbookClass
	{
		private readonly string m_fileName;
		public Sheets Worksheets = new Sheets();

		public WorkbookClass(string fileName)
		{
			m_fileName = fileName;
		}

		public void PrintOut(object from, object to, object copies, object preview, object activePrinter, object printToFile, object collate, object prToFileName)
		{
			PrintedPages.Print((string)activePrinter, m_fileName, "Excel PrintOut " + m_fileName + " pages " + from + "-" + to + ", " + copies + " copy");
		}

		public void Close(object saveChanges, object fileName, object routeWorkbook)
		{
		}
	}

	/// <summary>The workbook's sheets; each sheet prints as one page.</summary>
	public class Sheets
	{
		/// <summary>
		/// The count is fixed at one sheet whatever the file holds, while Excel counts the
		/// workbook's sheets.
		/// </summary>
		public int Count = 1;
		public PageBreaks HPageBreaks = new PageBreaks();
		public PageBreaks VPageBreaks = new PageBreaks();
	}

	public class PageBreaks
	{
		public int Count;
	}
}

namespace PowerPoint
{
	using Microsoft.Office.Core;

	public class ApplicationClass
	{
		public Presentations Presentations = new Presentations();

		public void Quit()
		{
		}
	}

	public class Presentations
	{
		public object Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
		{
			return new PresentationClass(fileName);
		}
	}

	public class PresentationClass
	{
		private readonly string m_fileName;
		public PrintOptions PrintOptions = new PrintOptions();
		public Slides Slides = new Slides();

		public PresentationClass(string fileName)
		{
			m_fileName = fileName;
		}

		public void PrintOut(int from, int to, string printToFile, int copies, MsoTriState collate)
		{
			PrintedPages.Print(PrintOptions.ActivePrinter, m_fileName, "PowerPoint PrintOut " + m_fileName + " slides " + from + "-" + to + ", " + copies + " copy");
		}

		public void Close()
		{
		}
	}

	public class PrintOptions
	{
		public string ActivePrinter = "";
	}

	public class Slides
	{
		public int Count = 1;
	}
}

namespace Word
{
	public class ApplicationClass
	{
		public string ActivePrinter = "";
		public Documents Documents;

		public ApplicationClass()
		{
			Documents = new Documents(this);
		}

		public ApplicationClass Application
		{
			get { return this; }
		}

		/// <summary>Printing is done at once, so nothing is left in the background.</summary>
		public int BackgroundPrintingStatus
		{
			get { return 0; }
		}

		public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
		}
	}

	public class Documents
	{
		private readonly ApplicationClass m_application;

		internal Documents(ApplicationClass application)
		{
			m_application = application;
		}

		public Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
		{
			// A template file that does not exist gives null here, while Word raises an error
			// instead.
			return File.Exists((string)template) ? new Document(m_application, (string)template) : null;
		}
	}

	public class Document
	{
		private readonly ApplicationClass m_application;
		private readonly string m_fileName;

		internal Document(ApplicationClass application, string fileName)
		{
			m_application = application;
			m_fileName = fileName;
		}

		public void PrintOut(ref object background, ref object append, ref object range, ref object outputFileName, ref object from, ref object to, ref object item, ref object copies, ref object pages, ref object pageType, ref object printToFile, ref object collate, ref object activePrinterMacGX, ref object manualDuplexPrint, ref object printZoomColumn, ref object printZoomRow, ref object printZoomPaperWidth, ref object printZoomPaperHeight)
		{
			PrintedPages.Print(m_application.ActivePrinter, m_fileName, "Word PrintOut " + m_fileName);
		}
	}
}
