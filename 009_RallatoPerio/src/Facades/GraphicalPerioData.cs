/*
 * Gives the graphical chart read-only access to the current exam's per-site measures and per-tooth
 * mobility, plus the preferences, display options and numbering it was built with. Each getter
 * finds the exam through the patient provider at call time and picks a site with the tooth indexer
 * and GetSite. DataChanged and TimeToClose are raised by their On methods to tell the chart to
 * redraw or to close.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
	/// <summary>The current exam's measures by tooth and site, for the graphical chart and its print.</summary>
	public class GraphicalPerioData : IGraphicalPerioData
	{
		private IVisualPreferencesProvider _preferences;
		private IPatientProvider _patientProvider;
		private IVisualDisplayOptions _displayOptions;
		private UIToothNumberingSystem _numbering;

		public event SomethingChanged DataChanged;
		public event SomethingChanged TimeToClose;

		public GraphicalPerioData(IVisualPreferencesProvider preferences, IPatientProvider patientProvider,
			IVisualDisplayOptions displayOptions, UIToothNumberingSystem numbering)
		{
			_preferences = preferences;
			_patientProvider = patientProvider;
			_displayOptions = displayOptions;
			_numbering = numbering;
		}

		/// <summary>
		/// Not cached: it is always the exam the patient provider currently reports, so the chart
		/// follows exam switches.
		/// </summary>
		public IPerioExam Exam { get { return _patientProvider.Patient.CurrentExam; } }
		public IVisualDisplayOptions GCVisualDisplayOptions { get { return _displayOptions; } }
		public IVisualPreferencesProvider VPProvider { get { return _preferences; } }
		public UIToothNumberingSystem InternationalNumbers { get { return _numbering; } }

		public string TitleBarText
		{
			get
			{
				IPatient patient = _patientProvider.Patient;
				// Produces, e.g., "Graphical Chart - <name> - <short date>", using the patient's
				// first-middle-last name and the exam's date.
				return "Graphical Chart - " + patient.Name.Name_FML + " - " + Exam.DateOfExam.ToShortDateString();
			}
		}

		/// <summary>Tells the chart that the exam's data changed, or that it is time to close.</summary>
		public void OnDataChanged()
		{
			// Raising with no subscriber does nothing because of the null check; TimeToClose
			// follows the same rule.
			if (DataChanged != null)
				DataChanged();
		}

		public void OnTimeToClose()
		{
			if (TimeToClose != null)
				TimeToClose();
		}

		/// <summary>
		/// The shared lookup for every site getter below: tooth selects the tooth in the current
		/// exam, and site selects the location on it.
		/// </summary>
		private ISite Site(int tooth, SiteLocationDentistPOV site)
		{
			return Exam[tooth].GetSite(site);
		}

		public int GetPocketDepth(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).PocketDepth; }
		public int GetGingivalMargin(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).GingivalMargin; }
		public int GetClinicalAttachmentLevel(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).ClinicalAttachmentLevel; }
		public int GetMucogingivalJunction(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).MucogingivalJunction; }
		public bool GetBleeding(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).Bleeding; }
		public bool GetSuppuration(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).Suppuration; }
		public int GetFurcation(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).FurcationGrade; }
		public bool HasFurcation(int tooth, SiteLocationDentistPOV site) { return Site(tooth, site).HasFurcationGrade; }
		public int GetMobility(int tooth) { return Exam[tooth].Mobility; }
	}
}
