using System;
using System.Collections.Generic;
using System.Text;
using Rallato.Perio.Common;
using Rallato.Perio.Business;
using Rallato.Perio.Facades;

namespace Rallato.Perio.Business
{
	/// <summary>The summary of the current exam shown in the main window's summary pane.</summary>
	public class SummaryPaneData
	{
		private IPatientProvider _provider;

		public event SomethingChanged DataChanged;

		public SummaryPaneData(IPatientProvider provider)
		{
			_provider = provider;
		}

		public void OnDataChanged()
		{
			if (DataChanged != null)
				DataChanged();
		}

		/// <summary>Counts of the sites measured, deep pockets (5 mm or more), bleeding and suppuration.</summary>
		public string Summary
		{
			get
			{
				IPerioExam exam = _provider.Patient == null ? null : _provider.Patient.CurrentExam;
				if (exam == null)
					return "";
				int measured = 0, deep = 0, bleeding = 0, suppuration = 0;
				for (byte tooth = 1; tooth <= 32; tooth++)
				{
					for (int site = 0; site < (int)SiteLocationDentistPOV.Max; site++)
					{
						ISite s = exam[tooth].GetSite((SiteLocationDentistPOV)site);
						if (!s.PocketDepthBlank)
						{
							measured++;
							if (s.PocketDepth >= 5)
								deep++;
						}
						if (s.Bleeding)
							bleeding++;
						if (s.Suppuration)
							suppuration++;
					}
				}
				StringBuilder text = new StringBuilder();
				text.AppendLine("Exam of " + exam.DateOfExam.ToShortDateString());
				text.AppendLine("Sites probed: " + measured);
				text.AppendLine("Pockets of 5 mm or more: " + deep);
				text.AppendLine("Bleeding sites: " + bleeding);
				text.AppendLine("Suppurating sites: " + suppuration);
				return text.ToString();
			}
		}
	}
}

namespace Rallato.Perio.Main
{
	/// <summary>The main window's patient, with its exam information and summary.</summary>
	public class MainBusiness : IMainBusiness
	{
		private ITopLevel _topLevel;
		private IPatient _patient;
		private ExamInfoData _examInfoData;
		private SummaryPaneData _summaryPaneData;
		private readonly List<GraphicalPerioData> _charts = new List<GraphicalPerioData>();
		private readonly List<ExamComparisonData> _comparisons = new List<ExamComparisonData>();

		public MainBusiness()
		{
			_examInfoData = new ExamInfoData(this);
			_summaryPaneData = new SummaryPaneData(this);
		}

		public void InjectTopLevel(ITopLevel topLevel)
		{
			_topLevel = topLevel;
		}

		/// <summary>The patient object the database loads the first patient into, its exams not yet filled.</summary>
		public IPatient CreateInitialPatient(IDataBase database)
		{
			_patient = new PerioPatient(database);
			return _patient;
		}

		public IPatient Patient
		{
			get { return _patient; }
		}

		public IExamInfoData ExamInfoData
		{
			get { return _examInfoData; }
		}

		public SummaryPaneData SummaryPaneData
		{
			get { return _summaryPaneData; }
		}

		/// <summary>Picks another patient and shows today's exam of that patient.</summary>
		public bool SelectPatient()
		{
			if (!_topLevel.DataBase.SelectAndLoadPatient(_patient))
				return false;
			_patient.Exams.SelectExam(DateTime.Today, _patient.DefaultDentalProviderID);
			foreach (GraphicalPerioData chart in _charts)
				chart.OnTimeToClose();
			foreach (ExamComparisonData comparison in _comparisons)
				comparison.OnTimeToClose();
			_charts.Clear();
			_comparisons.Clear();
			_summaryPaneData.OnDataChanged();
			return true;
		}

		/// <summary>Keeps the data of a graphic chart or exam comparison that opens, to tell it of changes until the patient changes.</summary>
		public void Watch(GraphicalPerioData chart) { _charts.Add(chart); }
		public void Watch(ExamComparisonData comparison) { _comparisons.Add(comparison); }

		/// <summary>A value of the exam shown changed, or another exam is shown: the open charts and comparisons repaint.</summary>
		public void OnExamDataChanged()
		{
			foreach (GraphicalPerioData chart in _charts)
				chart.OnDataChanged();
			foreach (ExamComparisonData comparison in _comparisons)
				comparison.OnExamsChanged();
		}
	}
}
