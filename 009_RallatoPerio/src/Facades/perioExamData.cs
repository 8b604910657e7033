/*
 * Collects the pages of a perio exam printout and answers the report layer's questions about them.
 * AddReport sorts each entry into either a graphical or a data Report, creating each on first use.
 * IsReportSelected looks for specific entry titles in those two Reports to decide which printouts
 * were requested. Patient, provider, option, colour and limit getters read through the
 * IPrintFacade given to InjectPrintFacade on every access, so that call must come before them. The
 * constructor leaves both Reports null and the facade unset.
 */
using System;
using Rallato.Perio.Common;
using Rallato.POAssist;
using Rallato.Common.Reports.Perio;


namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for perioExamData.
	/// </summary>
	public class perioExamData: IPerioExams, IAllPerioExamReports
	{
		#region Accessors (get and set)
		public System.Drawing.Bitmap ExamGraphic
		{
			get{ return m_ExamGraphic;}
			set{ m_ExamGraphic = value;}
		}
		#endregion

		#region Fields private
		private System.Drawing.Bitmap m_ExamGraphic;
		private Report m_graphicChartReport;
		private Report m_dataChartReport;
		private IPrintFacade m_PrintData;
		#endregion

		#region Methods

		public void InjectPrintFacade(IPrintFacade printData)
		{
			m_PrintData = printData;
		}

		public perioExamData()
		{
			m_graphicChartReport = null;
			m_dataChartReport = null;
		}

		/// <summary>
		/// isGraphicReport picks the bucket, and each bucket always receives the same type, so the
		/// graphic Report stays Graphical and the data Report stays Data. Example: AddReport("Data
		/// Chart", bmp, false, f) followed by AddReport("Pocket Depths Only", bmp, false, f) leaves
		/// one data Report with Count 2.
		/// </summary>
		public void AddReport(string title, System.Drawing.Bitmap bmp, bool isGraphicReport, EPerioViewFlavor viewFlavor)
		{
			if(isGraphicReport)
			{
				if(m_graphicChartReport == null)
				{
					m_graphicChartReport = new Report(title, bmp, Rallato.Perio.Common.PerioReportType.Graphical, viewFlavor);
				}
				else
				{
					m_graphicChartReport.AddReport(title, bmp, Rallato.Perio.Common.PerioReportType.Graphical, viewFlavor);
				}
			}
			else
			{
				if(m_dataChartReport == null)
				{
					m_dataChartReport = new Report(title, bmp, PerioReportType.Data, viewFlavor);
				}
				else
				{
					m_dataChartReport.AddReport(title, bmp, PerioReportType.Data, viewFlavor);
				}
			}
		}

		#endregion

		#region IPerioExam

		public IReport GraphicChartReport
		{
			get
			{
				return m_graphicChartReport;
			}
		}

		public IPerioExam Exam
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam;
			}
		}

		public IReportGraphicalPerioData GraphicalPeroExamData
		{
			get
			{
				return m_PrintData.GraphicalPerioData;
			}
		}

		/// <summary>
		/// Its ReportType is Data, so GetReportDetails on it returns null for every index; only
		/// Count and ContainsDetail give useful answers.
		/// </summary>
		public IReport DataChartReport
		{
			get
			{
				return m_dataChartReport;
			}
		}

		public string ExamDate
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.DateOfExam.ToShortDateString();
			}
		}

		/// <summary>
		/// This flag and the next two ask the facade's VisualDisplayOption at each read, so that
		/// property must be set on the facade.
		/// </summary>
		public bool FurcationData
		{
			get
			{
				return m_PrintData.VisualDisplayOption.GetDisplayOption(DisplayOptions.Furcation);
			}
		}

		public bool GingivalMarginData
		{
			get
			{
				return m_PrintData.VisualDisplayOption.GetDisplayOption(DisplayOptions.GingivalMarginAttribute);
			}
		}

		public bool MobilityData
		{
			get
			{
				return m_PrintData.VisualDisplayOption.GetDisplayOption(DisplayOptions.ToothMobility);
			}
		}

		/// <summary>
		/// A fixed value, not taken from preferences; PrintExamComparisonData returns 4 for the
		/// same property.
		/// </summary>
		public int ClinicalAttachmentLevelData
		{
			get
			{
				return 7;
			}
		}
		#endregion

		#region IPEComparisonData
		public string ReportDate
		{
			get
			{
				// CurrentInfo is a DateTimeFormatInfo, so the cast holds. The result is today in
				// the current culture's short date pattern, not the exam date.
				System.IFormatProvider format = System.Globalization.DateTimeFormatInfo.CurrentInfo;
				System.Globalization.DateTimeFormatInfo dtFormat = (System.Globalization.DateTimeFormatInfo)format;
				return System.DateTime.Today.ToString(dtFormat.ShortDatePattern);
			}
		}
		#endregion
		#region IAllPerioExamReports
		/// <summary>
		/// Each name maps to titles that must have been passed to AddReport exactly as written.
		/// "DataChartReport" and "PocketDepthsOnlyReport" search the data Report and the other
		/// three search the graphic Report, while a missing Report or an unknown name gives false.
		/// With only "Data Chart" added, "DataChartReport" is true and "PocketDepthsOnlyReport" is
		/// false.
		/// </summary>
		public bool IsReportSelected(string ReportName)
		{
			bool rv = false;
			switch(ReportName)
			{
				case "DataChartReport":
					if (m_dataChartReport != null && m_dataChartReport.ContainsDetail("Data Chart"))
					{
						rv = true;
					}
					break;
				case "PocketDepthsOnlyReport":
					if (m_dataChartReport != null && m_dataChartReport.ContainsDetail("Pocket Depths Only"))
					{
						rv = true;
					}
					break;
				// Either of the two comparison titles is enough to select this report.
				case "ExamComparisonReport":
					if (m_graphicChartReport != null && 
						(m_graphicChartReport.ContainsDetail("Perio Exam Comparison Chart") ||
						m_graphicChartReport.ContainsDetail("Perio Exam Comparison Data")))
					{
						rv = true;
					}
					break;
				case "GraphicAndDataChartReport":
					if (m_graphicChartReport != null && m_graphicChartReport.ContainsDetail("Perio Data and Graphic Chart"))
					{
						rv = true;
					}
					break;
				case "GraphicChartReport":
					if (m_graphicChartReport != null && m_graphicChartReport.ContainsDetail("Perio Graphic Chart"))
					{
						rv = true;
					}
					break;
			}
			return rv;
		}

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

		/// <summary>
		/// Taken from the facade at each read, so it follows whatever the facade holds at print
		/// time.
		/// </summary>
		public UIToothNumberingSystem NumberingSystem
		{
			get
			{
				return m_PrintData.NumberingSystem;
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
				// Rebuilt from the practice cache on every read, so the returned object is not
				// shared between reads.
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
		/// The line colours here come from the graphical chart preferences, while the three red
		/// flag colours below each come from a different preference group.
		/// </summary>
		public System.Drawing.Color GingivalMarginLineColor
		{
			get
			{
				System.Drawing.Color color = this.m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.GraphicalChartPrefs.GC_GMColor;
				return color;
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
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.DataEntryPrefs.DE_RedFlagColor;
				return color;
			}
		}

		public System.Drawing.Color ComparisonRedFlagLimitRectangleColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.ExamComparisonPrefs.EC_RedFlagColor;
				return color;
			}
		}


		public System.Drawing.Color MucogingivalJunctionLineColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.GraphicalChartPrefs.GC_MGJColor;
				return color;
			}
		}

		public System.Drawing.Color ClinicalAttachmentLevelLineColor
		{
			get
			{
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.GraphicalChartPrefs.GC_CALColor;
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
				System.Drawing.Color color = m_PrintData.Preferences.VisualPreferencesProvider.VisualPreferences.GraphicalChartPrefs.GC_PDColor;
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

		#endregion

		/// <summary>
		/// Compares the facade's numbering system directly, the same source NumberingSystem above
		/// uses.
		/// </summary>
		public bool IsUSToothNumbering()
		{
			return (m_PrintData.NumberingSystem == UIToothNumberingSystem.US);
		}

		/// <summary>
		/// A fixed style name, the same one PrintExamComparisonData returns.
		/// </summary>
		public string ReportStyle
		{
			get 
			{ 
				return "Simple";
			}
		}
	}
}
