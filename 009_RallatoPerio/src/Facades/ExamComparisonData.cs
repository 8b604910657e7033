/*
 * Serves one exam comparison. It reads sites from the patient's exams by date, keeps the compared
 * dates as short date strings, and exposes the display-option switches of a shared
 * IVisualDisplayOptions. GetSiteData, SiteIsBlank and GetComparison all reach a site through Site,
 * which throws NoExamOnDate when no exam has that date. OnExamsChanged checks every kept date
 * against the patient's exams and raises either TimeToClose or Update, and the views listen to
 * these events.
 */
using System;
using System.Collections;
using BRIVINO.Interfaces.Voice;
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
	/// <summary>Two to five exams of the patient, compared measure by measure.</summary>
	public class ExamComparisonData : IExamComparisonData
	{
		private IPatientProvider _patientProvider;
		private IVisualDisplayOptions _displayOptions;
		/// <summary>
		/// Holds strings, not DateTime values. The ExamDates setter converts dates, and
		/// OnExamsChanged parses them back.
		/// </summary>
		private ArrayList _examDates = new ArrayList();
		private UIToothNumberingSystem _numbering;
		private IVisualPreferencesProvider _preferences;
		private IVoiceProvider _voiceProvider;
		private int _compareSelection;

		/// <summary>
		/// These events are raised through the On methods below, which do nothing when nothing is
		/// subscribed.
		/// </summary>
		public event SomethingChanged TimeToClose;
		public event SomethingChanged Update;
		public event ToothChangedHandler ToothChanged;

		public ExamComparisonData(IPatientProvider patientProvider, IVisualDisplayOptions displayOptions, ArrayList dates,
			UIToothNumberingSystem numbering)
		{
			_patientProvider = patientProvider;
			_displayOptions = displayOptions;
			_numbering = numbering;
			// The property setter is used so that the dates given are converted to strings.
			ExamDates = dates;
		}

		public void InjectVisualPreferencesProvider(IVisualPreferencesProvider preferences)
		{
			_preferences = preferences;
		}

		public IVisualPreferencesProvider GetVisualPreferencesProvider()
		{
			return _preferences;
		}

		public void OnTimeToClose() { if (TimeToClose != null) TimeToClose(); }
		public void OnUpdate() { if (Update != null) Update(); }
		public void OnToothChanged(byte tooth) { if (ToothChanged != null) ToothChanged(tooth); }

		/// <summary>After a change to the patient's exams: closes the comparison when one of its exams is gone (deleted or moved), else repaints it.</summary>
		public void OnExamsChanged()
		{
			// DateTime.Parse reads each stored short date string, which was written by
			// ToShortDateString under the same culture settings.
			foreach (string date in _examDates)
			{
				if (Patient.Exams[DateTime.Parse(date)] == null)
				{
					// Returns after closing, so Update is not raised for a comparison that is
					// closing.
					OnTimeToClose();
					return;
				}
			}
			OnUpdate();
		}

		public int CompareSelection { get { return _compareSelection; } set { _compareSelection = value; } }
		public IVisualDisplayOptions DisplayOptions { get { return _displayOptions; } }
		/// <summary>
		/// Returns the same object as DisplayOptions.
		/// </summary>
		public IVisualDisplayOptions ECVisualDisplayOptions { get { return _displayOptions; } }
		/// <summary>The dates compared; they come as DateTime (from the exam selection) and are kept as short date strings.</summary>
		public ArrayList ExamDates
		{
			get { return _examDates; }
			set
			{
				// A new list is built, so the list passed in is not kept or changed.
				_examDates = new ArrayList();
				foreach (object date in value)
					_examDates.Add(date is DateTime ? ((DateTime)date).ToShortDateString() : date.ToString());
			}
		}
		public IPatient Patient { get { return _patientProvider.Patient; } }
		public UIToothNumberingSystem InternationalNumbers { get { return _numbering; } }
		public IVoiceProvider VoiceProvider { get { return _voiceProvider; } set { _voiceProvider = value; } }

		/// <summary>
		/// Each Show property reads and writes one option in the shared display options, so a
		/// change is seen by every holder of that object.
		/// </summary>
		public bool ShowBleeding { get { return Get(Common.DisplayOptions.Bleeding); } set { Set(Common.DisplayOptions.Bleeding, value); } }
		public bool ShowFurcation { get { return Get(Common.DisplayOptions.Furcation); } set { Set(Common.DisplayOptions.Furcation, value); } }
		public bool ShowMGJ { get { return Get(Common.DisplayOptions.MucogingivalJunction); } set { Set(Common.DisplayOptions.MucogingivalJunction, value); } }
		public bool ShowMobility { get { return Get(Common.DisplayOptions.Mobility); } set { Set(Common.DisplayOptions.Mobility, value); } }
		public bool ShowSuppuration { get { return Get(Common.DisplayOptions.Suppuration); } set { Set(Common.DisplayOptions.Suppuration, value); } }

		private bool Get(Common.DisplayOptions option)
		{
			return _displayOptions.GetDisplayOption(option);
		}

		private void Set(Common.DisplayOptions option, bool on)
		{
			_displayOptions.SetDisplayOption(option, on);
		}

		public string TitleBarText(string title)
		{
			// The result is the title, then " - ", then the patient's full name.
			return title + " - " + Patient.Name.Name_FML;
		}

		private ISite Site(DateTime date, byte tooth, ToothSide side, Laterality laterality)
		{
			IPerioExam exam = Patient.Exams[date];
			// A date with no exam throws instead of returning a site.
			if (exam == null)
				throw new Database.NoExamOnDate(date);
			return exam[tooth].GetSite(side, laterality);
		}

		/// <summary>A measure of a site on the exam of the date; bleeding and suppuration read 1 or 0.</summary>
		public int GetSiteData(DateTime date, Measure measure, byte tooth, MouthQuadrant quadrant, ToothSide side, Laterality laterality)
		{
			ISite site = Site(date, tooth, side, laterality);
			switch (measure)
			{
				case Measure.ProbingDepth:
					return site.PocketDepth;
				case Measure.GingivalMargin:
				case Measure.GraphicalRecessionSite1:
					return site.GingivalMargin;
				case Measure.ClinicalAttachmentLevel:
				case Measure.GraphicalClinicalAttachmentLevelSite1:
					return site.ClinicalAttachmentLevel;
				case Measure.MucogingivalJunction:
				case Measure.GraphicalMucoGingivalJuntionSite1:
					return site.MucogingivalJunction;
				case Measure.Furcation:
				case Measure.GraphicalFurcationSite1:
					return site.FurcationGrade;
				case Measure.Bleeding:
				case Measure.GraphicalBleedingSite1:
					return site.Bleeding ? 1 : 0;
				case Measure.Suppuration:
				case Measure.GraphicalSuppurationSite1:
					return site.Suppuration ? 1 : 0;
				case Measure.Mobility:
				case Measure.GraphicalMobility:
					// Mobility is kept per tooth, so it is read from the tooth rather than the
					// site.
					return Patient.Exams[date][tooth].Mobility;
				default:
					// Any measure not listed above reads 0.
					return 0;
			}
		}

		public bool SiteIsBlank(DateTime date, Measure measure, byte tooth, MouthQuadrant quadrant, ToothSide side, Laterality laterality)
		{
			ISite site = Site(date, tooth, side, laterality);
			switch (measure)
			{
				case Measure.ProbingDepth:
					return site.PocketDepthBlank;
				case Measure.GingivalMargin:
				case Measure.GraphicalRecessionSite1:
					return site.GingivalMarginBlank;
				case Measure.ClinicalAttachmentLevel:
				case Measure.GraphicalClinicalAttachmentLevelSite1:
					return site.ClinicalAttachmentLevelBlank;
				case Measure.MucogingivalJunction:
				case Measure.GraphicalMucoGingivalJuntionSite1:
					return site.MucogingivalJunctionBlank;
				case Measure.Furcation:
				case Measure.GraphicalFurcationSite1:
					return site.FurcationGradeBlank;
				default:
					// Bleeding, suppuration, mobility and every other unlisted measure never count
					// as blank.
					return false;
			}
		}

		/// <summary>How much a measure of a site changed from the first exam to the second.</summary>
		public int GetComparison(DateTime first, DateTime second, Measure measure, byte tooth, MouthQuadrant quadrant, ToothSide side, Laterality laterality)
		{
			// A positive result means the value is larger on the second exam. Example: a depth of
			// 3 on the first date and 5 on the second gives 2.
			return GetSiteData(second, measure, tooth, quadrant, side, laterality) - GetSiteData(first, measure, tooth, quadrant, side, laterality);
		}
	}
}
