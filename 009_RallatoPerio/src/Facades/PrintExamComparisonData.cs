/*
 * Adapts an injected IPrintFacade into the data the exam comparison printout asks for. Patient,
 * provider, practice, print option and colour getters read through that facade or the practice
 * cache on every access; only the report, colours, dates and graphic are held in fields.
 * InjectPrintFacade must run before any facade-backed getter, or those getters dereference a null
 * field, and it also fills ExamColors from the comparison preferences. AddReport builds up a
 * single graphical Report from repeated calls. IsReportSelected tells a caller that the exam
 * comparison report is the only one this object offers.
 */
using System;

using Rallato.Perio.Common;

using Rallato.POAssist;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for PrintExamComparisonData.
	/// </summary>
	public class PrintExamComparisonData: Rallato.Common.Reports.Perio.IPrintExamComparisonData, Rallato.Common.Reports.Perio.IAllPerioExamReports
	{
		#region Accessors (get and set)
		#region Rallato.Perio.Common.IPEComparisonData
		public string ReportStyle
		{
			get 
			{ 
				return "Simple";
			}
		}
		#endregion
		#region IPrintExamComparisonData
		/// <summary>
		/// Only graphic reports are kept, so with isGraphicReport false the call does nothing. The
		/// first call creates the Report and later ones append a detail to it. Two graphic calls
		/// therefore leave one Report with Count 2.
		/// </summary>
		public void AddReport(string title, System.Drawing.Bitmap bmp, bool isGraphicReport, EPerioViewFlavor viewFlavor)
		{
			if(isGraphicReport)
			{
				if(m_examComparison == null)
				{
					m_examComparison = new Report(title, bmp, PerioReportType.Graphical, viewFlavor);
				}
				else
				{
					m_examComparison.AddReport(title, bmp, PerioReportType.Graphical, viewFlavor);
				}
			}
		}
		
		/// <summary>
		/// Reads the exam through the facade's graphical data on each access and formats it with
		/// the current culture's short date pattern.
		/// </summary>
		public string ExamDate
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.DateOfExam.ToShortDateString();
			}
		}

		public string ExamGraphicPath
		{
			get
			{
				throw new Exception("Not Yet Implemented");
			}
			set
			{
				throw new Exception("Not Yet Implemented");
			}
		}

		/// <summary>
		/// Null until the first graphic AddReport call.
		/// </summary>
		public IReport ExamComparisonReport
		{
			get
			{
				return m_examComparison;
			}
		}
		public PerioReportType ExamComparisonReportType
		{
			get{ return m_examComparisonReportType;}
			set{m_examComparisonReportType = value;}
		}
		/// <summary>
		/// InjectPrintFacade fills this with five colours, so a value set here before injection is
		/// replaced there.
		/// </summary>
		public System.Drawing.Color[] ExamColors
		{
			get{ return m_examColorsArray;}
			set{ m_examColorsArray = value;}
		}
		public string[] ExamDates
		{
			get{return m_examDatesArray;}
			set{ m_examDatesArray = value;}
		}

		public System.Drawing.Bitmap ExamGraphic
		{
			get{ return m_ExamGraphic;}
			set{ m_ExamGraphic = value;}
		}

		/// <summary>
		/// Today's date at the moment of reading, not the exam date.
		/// </summary>
		public string ReportDate
		{
			get
			{
				return System.DateTime.Today.ToShortDateString();
			}
		}

		#endregion
		#region IAllPerioExamReports
		/// <summary>
		/// Exact, case-sensitive match on the report name: "ExamComparisonReport" gives true, while
		/// the four other listed names and any unknown name give false.
		/// </summary>
		public bool IsReportSelected(string ReportName)
		{
			bool rv = false;
			switch(ReportName)
			{
				case "DataChartReport":
					rv = false;
					break;
				case "PocketDepthsOnlyReport":
					rv = false;
					break;
				case "GraphicChartReport":
					rv = false;
					break;
				case "GraphicAndDataChartReport":
					rv = false;
					break;
				case "ExamComparisonReport":
					rv = true;
					break;
			}
			return rv;
		}

		/// <summary>
		/// Goes through NumberingSystem, so the answer follows this object's own m_numberingSystem
		/// field rather than the facade's numbering setting.
		/// </summary>
		public bool IsUSToothNumbering()
		{
			return (NumberingSystem == UIToothNumberingSystem.US);
		}

		/// <summary>
		/// This getter and the option getters after it read PrintOptionData on the facade at each
		/// call. Changes made to the options object after injection therefore show up here.
		/// </summary>
		public bool PrintCoverPage
		{
			get
			{
				return m_PrintData.PrintOptionData.PrintCoverPage;
			}
		}
		public string ProviderEMail
		{
			get
			{
				return m_PrintData.PrintOptionData.Email;
			}
		}
		public string ProviderWebAddress
		{
			get
			{
				return m_PrintData.PrintOptionData.WebAddress;
			}
		}
		public bool HideSSN
		{
			get
			{
				return m_PrintData.PrintOptionData.HideSSN;
			}
		}
		public bool HideChartNumber
		{
			get
			{
				return m_PrintData.PrintOptionData.HideChartNumber;
			}
		}
		public bool HideBirthday
		{
			get
			{
				return m_PrintData.PrintOptionData.HideBirthday;
			}
		}

		public UIToothNumberingSystem NumberingSystem
		{
			get
			{
				return m_numberingSystem;
			}
		}

		public bool PreviewReport
		{
			get
			{
				return m_PrintData.PrintOptionData.PrintPreview;
			}
		}
		/// <summary>
		/// Practice Title
		/// </summary>
		public string PracticeName
		{
			get{ return RallatoSysCache.Practice.Title;}
		}

		/// <summary>
		/// Practice Address
		/// </summary>
		public IAddress PracticeAddress
		{
			get
			{
				// A new Address is built from the cached practice record on every read, so editing
				// the returned object changes neither the cache nor later reads.
				IAddress Address = new Rallato.Perio.Business.Address();
				Address.Line1 = RallatoSysCache.Practice.Street;
				Address.Line2 = RallatoSysCache.Practice.Street2;
				Address.City = RallatoSysCache.Practice.City;
				Address.State = RallatoSysCache.Practice.State;
				Address.Zip = RallatoSysCache.Practice.ZipCode;
				return Address;
			}
		}
		/// <summary>
		/// Practice Phone
		/// </summary>
		public string PracticePhone
		{
			get{ return RallatoSysCache.Practice.Phone;}
		}

		/// <summary>
		/// Provider Phone
		/// </summary>
		public string ProviderPhone
		{
			get{ return m_PrintData.DentalProvider.Phone;}
		}

		public string ProviderFullName
		{
			get{return m_PrintData.DentalProvider.FullName;}
		}

		public IAddress ProviderAddress
		{
			get{return m_PrintData.DentalProvider.Address;}
		}

		public string PatientBirthdate
		{
			get{ return m_PrintData.Patient.DOB;}
		}

		public string PatientChartNum
		{
			get{ return m_PrintData.Patient.ChartNumber;}
		}

		public string PatientName_FML
		{
			get{ return m_PrintData.Patient.Name.Name_FML;}
		}

		public string PatientSSN
		{
			get{ return m_PrintData.Patient.SSN;}
		}

		/// <summary>
		/// Line and rectangle colours are looked up through the facade's visual preferences on
		/// every read; they are not copied at injection the way ExamColors is.
		/// </summary>
		public System.Drawing.Color GingivalMarginLineColor
		{
			get
			{
				return this.m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ExamComparisonPrefs.EC_GingivaLinesColor;
			}
		}

		public System.Drawing.Color GraphicRedFlagLimitRectangleColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.GraphicalChartPrefs.GC_RedFlagColor;
				return color;
			}
		}

		public System.Drawing.Color DataRedFlagLimitRectangleColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ExamComparisonPrefs.EC_RedFlagColor;
				return color;
			}
		}

		public System.Drawing.Color ComparisonRedFlagLimitRectangleColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.DataEntryPrefs.DE_RedFlagColor;
				return color;
			}
		}

		public System.Drawing.Color MucogingivalJunctionLineColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ExamComparisonPrefs.EC_MGJColor;
				return color;
			}
		}

		/// <summary>
		/// ClinicalAttachmentLevelLineColor and ProbingDepthRectangleColor both read EC_DataColor,
		/// so they always come out as the same colour.
		/// </summary>
		public System.Drawing.Color ClinicalAttachmentLevelLineColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ExamComparisonPrefs.EC_DataColor;
				return color;
			}
		}

		public int ProbeDepthWarning
		{
			get
			{
				return m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ProbingDepthRedFlagLimit;
			}
		}

		public System.Drawing.Color ProbingDepthRectangleColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ExamComparisonPrefs.EC_DataColor;
				return color;
			}
		}

		public int ClinicalAttachmentLevelWarning
		{
			get
			{
				return m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ClinicalAttachmentLevelRedFlagLimit;
			}
		}

		/// <summary>
		/// A fixed value, not read from preferences; perioExamData returns 7 for the same property.
		/// </summary>
		public int ClinicalAttachmentLevelData
		{
			get
			{
				return 4;
			}
		}
		#endregion
		#endregion

		#region Fields private

		/// <summary>
		/// Set by InjectPrintFacade; every facade-backed getter dereferences it without a null
		/// check.
		/// </summary>
		private IPrintFacade m_PrintData;
		private System.Drawing.Bitmap m_ExamGraphic;
		/// <summary>
		/// Created by the first graphic AddReport call and exposed as ExamComparisonReport.
		/// </summary>
		private Report m_examComparison;
		private PerioReportType m_examComparisonReportType;
		private System.Drawing.Color [] m_examColorsArray;
		private string [] m_examDatesArray;
		private Rallato.Perio.Common.UIToothNumberingSystem m_numberingSystem;

		#endregion

		#region Methods public

		/// <summary>
		/// Resets the report, report type, colours and dates to their empty state and leaves the
		/// facade reference and graphic untouched. Calling it after InjectPrintFacade discards the
		/// colours that injection filled in.
		/// </summary>
		public void ExamComparisonData()
		{
			m_examComparison = null;
			m_examComparisonReportType = PerioReportType.Graphical;
			m_examColorsArray = null;
			m_examDatesArray = null;
		}

		public void InjectPrintFacade(IPrintFacade printData)
		{
			
			m_PrintData = printData;
			// The preferences chain is dereferenced at once, so the facade must already have
			// Preferences set when it is injected.
			IVisualPreferences displayOptions = printData.Preferences.VisualPreferencesProvider.VisualPreferences;
			// The order is fixed: ExamColors[0] is EC_FirstColor and ExamColors[4] is
			// EC_FifthColor.
			System.Drawing.Color [] colors = new System.Drawing.Color[5];
			colors[0] = displayOptions.ExamComparisonPrefs.EC_FirstColor;
			colors[1] = displayOptions.ExamComparisonPrefs.EC_SecondColor;
			colors[2] = displayOptions.ExamComparisonPrefs.EC_ThirdColor;
			colors[3] = displayOptions.ExamComparisonPrefs.EC_FourthColor;
			colors[4] = displayOptions.ExamComparisonPrefs.EC_FifthColor;
			// Replaces any array assigned through ExamColors beforehand.
			m_examColorsArray = colors;
		}
		#endregion
	}
}
