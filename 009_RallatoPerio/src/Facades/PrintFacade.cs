/*
 * Holds the shared state that the print data adapters read from: patient, provider, preferences,
 * display options, graphical exam data, print options and tooth numbering system. Each sits behind
 * a plain get/set property with no validation. Callers fill these setters first and then pass the
 * facade to InjectPrintFacade on PrintExamComparisonData or perioExamData. Those adapters follow
 * the references on every read, so later changes here are visible to them.
 */
using Rallato.Customizer;
using Rallato.Perio.Common;
using Rallato.Common.Reports.Perio;

using Rallato.POAssist;
using Rallato.Shared.Legacy;
using Rallato.Shared.Forms;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for PrintFacade.
	/// </summary>
	public class PrintFacade: IPrintFacade
	{
		#region IPrintFacade Members

		#region  Fields
		
		private IPrintOptionsData printOptionData;
		
		private IPatient patient;
		private IDentalProvider dentalProvider;
		private IPreferences preferences;
		private IVisualDisplayOptions visualDisplayOption;
		private IGraphicalPerioData graphicalPerioData;
		
		private Rallato.Perio.Common.UIToothNumberingSystem numberingSystem;
		#endregion

		#region IPrintFacade Members
		
		public void PrintPerioExam(IPrintPerioExamData data)
		{
			
		}

		public void PrintExamComparisons(IPrintExamComparisonData data)
		{
			
		}

		public void PrintGraphicalChart(IPrintGraphicalChartData data)
		{

		}

		#endregion

		#region IPrintFacade PROPERTIES

		/// <summary>
		/// Source of the exam and its date for both adapters' ExamDate.
		/// </summary>
		public IGraphicalPerioData GraphicalPerioData
		{
			get
			{
				return graphicalPerioData;
			}
			set
			{
				graphicalPerioData = value;
			}
		}

		public IVisualDisplayOptions VisualDisplayOption
		{
			get
			{
				return visualDisplayOption;
			}
			set
			{
				visualDisplayOption = value;
			}
		}

		/// <summary>
		/// PrintExamComparisonData.InjectPrintFacade reads through this at once, so it must be set
		/// before injecting.
		/// </summary>
		public IPreferences Preferences
		{
			get
			{
				return preferences;
			}
			set
			{
				preferences = value;
			}
		}

		public IDentalProvider DentalProvider
		{
			get
			{
				return dentalProvider;
			}
			set
			{
				dentalProvider = value;
			}
		}
		public IPatient Patient
		{
			get
			{
				return patient;
			}
			set
			{
				patient = value;
			}
		}
		public IPrintOptionsData PrintOptionData
		{
			get
			{
				return printOptionData;
			}
			set
			{
				printOptionData = value;
			}
		}

		/// <summary>
		/// perioExamData reads this for NumberingSystem and IsUSToothNumbering at each access.
		/// </summary>
		public Rallato.Perio.Common.UIToothNumberingSystem NumberingSystem
		{
			get
			{
				return numberingSystem;
			}
			set
			{
				numberingSystem = value;
			}
		}

		#endregion
		#endregion
	}
}
