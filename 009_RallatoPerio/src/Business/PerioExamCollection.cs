using System;
using System.Collections;
using Rallato.Perio.Common;
using Rallato.Perio.Database;

namespace Rallato.Perio.Business
{
	/// <summary>
	/// The exams of a patient, one a date, and the exam shown. Exams are loaded, created, moved and
	/// deleted through the database facade.
	/// </summary>
	public class PerioExamCollection : IExams
	{
		private IDataBase _database;
		private ArrayList _exams = new ArrayList();
		private IPerioExam _currentExam;

		public PerioExamCollection(IDataBase database)
		{
			_database = database;
		}

		public int Count
		{
			get { return _exams.Count; }
		}

		public IPerioExam this[DateTime date]
		{
			get
			{
				foreach (IPerioExam exam in _exams)
				{
					if (exam.DateOfExam.Date == date.Date)
						return exam;
				}
				return null;
			}
		}

		public IPerioExam CurrentExam
		{
			get { return _currentExam; }
			set { _currentExam = value; }
		}

		/// <summary>The exam before the current one, by date.</summary>
		private IPerioExam PreviousExam
		{
			get
			{
				IPerioExam previous = null;
				foreach (IPerioExam exam in _exams)
				{
					if (_currentExam != null && exam.DateOfExam < _currentExam.DateOfExam &&
						(previous == null || exam.DateOfExam > previous.DateOfExam))
						previous = exam;
				}
				return previous;
			}
		}

		/// <summary>A never-saved current exam shows the data of the exam before it where it has none of its own.</summary>
		public bool DoesCurrentExamContainDataFromPreviousExam
		{
			get { return _currentExam != null && !_currentExam.HasExamBeenSaved && PreviousExam != null; }
		}

		/// <summary>The previous exam while the current exam shows its data (see CurrentPlusPreviousExam), else null.</summary>
		public IPerioExam PreviousExamShown
		{
			get { return DoesCurrentExamContainDataFromPreviousExam ? PreviousExam : null; }
		}

		/// <summary>
		/// A copy of the current exam, its blank measures filled from the previous exam. The copy takes
		/// the current exam's place, so that once written it is the exam listed and shown.
		/// </summary>
		public IPerioExam CurrentPlusPreviousExam
		{
			get
			{
				IPerioExam previous = PreviousExam;
				PerioExam merged = (PerioExam)CreateEmptyExam();
				EnsureToothStates(_currentExam);
				_database.CopyExam(_currentExam, merged);
				merged.InjectDatabase(_currentExam.MouthState);
				_exams.Remove(_currentExam);
				Add(merged);
				_currentExam = merged;
				if (previous == null)
					return merged;
				for (byte tooth = 1; tooth <= 32; tooth++)
				{
					for (int location = 0; location < (int)SiteLocationDentistPOV.Max; location++)
					{
						ISite site = merged[tooth].GetSite((SiteLocationDentistPOV)location);
						ISite old = previous[tooth].GetSite((SiteLocationDentistPOV)location);
						if (site.PocketDepthBlank && !old.PocketDepthBlank)
							site.PocketDepth = old.PocketDepth;
						if (site.GingivalMarginBlank && !old.GingivalMarginBlank)
							site.GingivalMargin = old.GingivalMargin;
						if (site.ClinicalAttachmentLevelBlank && !old.ClinicalAttachmentLevelBlank)
							site.ClinicalAttachmentLevel = old.ClinicalAttachmentLevel;
						if (site.MucogingivalJunctionBlank && !old.MucogingivalJunctionBlank)
							site.MucogingivalJunction = old.MucogingivalJunction;
						site.PocketDepthBlank &= old.PocketDepthBlank;
						site.GingivalMarginBlank &= old.GingivalMarginBlank;
						site.ClinicalAttachmentLevelBlank &= old.ClinicalAttachmentLevelBlank;
						site.MucogingivalJunctionBlank &= old.MucogingivalJunctionBlank;
					}
				}
				return merged;
			}
		}

		public void Add(IPerioExam exam)
		{
			_exams.Add(exam);
		}

		public void ClearExams()
		{
			_exams.Clear();
			_currentExam = null;
		}

		public IPerioExam CreateEmptyExam()
		{
			return new PerioExam();
		}

		public bool HasExamOn(DateTime date)
		{
			return this[date] != null;
		}

		private void EnsureToothStates(IPerioExam exam)
		{
			if (exam.MouthState == null)
				((PerioExam)exam).InjectDatabase(_database.GetToothCodeStates(exam.DateOfExam));
		}

		/// <summary>Makes the exam on the date current, first making a new one when there is none.</summary>
		public void SelectExam(DateTime date, ProviderID provider)
		{
			IPerioExam exam = this[date];
			if (exam == null)
			{
				exam = CreateEmptyExam();
				_database.InitNewExam(exam, date.Date, provider);
				exam.Dirty = false;
				Add(exam);
			}
			EnsureToothStates(exam);
			_currentExam = exam;
		}

		/// <summary>Removes the exam from the list and the database; the current exam stays current until another is selected, and deleting it again once dropped does nothing.</summary>
		public void DeleteExam(DateTime date)
		{
			IPerioExam exam = this[date];
			if (exam == null && _currentExam != null && _currentExam.DateOfExam.Date == date.Date)
				return;
			if (exam == null)
				throw new NoExamOnDate(date);
			if (exam.HasExamBeenSaved)
				_database.DeleteExam(exam);
			exam.HasExamBeenSaved = false;
			_exams.Remove(exam);
		}

		/// <summary>Writes the exam under its new date and removes the old one.</summary>
		public void ChangeExamDate(DateTime oldDate, DateTime newDate)
		{
			IPerioExam exam = this[oldDate];
			if (exam == null)
				throw new NoExamOnDate(oldDate);
			if (oldDate.Date == newDate.Date)
				return;
			EnsureToothStates(exam);
			IPerioExam moved = CreateEmptyExam();
			_database.ChangeExamDate(exam, moved, newDate.Date, exam.DentalProviderId);
			DeleteExam(oldDate);
			Add(moved);
			_currentExam = moved;
		}

		public ArrayList ExistingExamDates()
		{
			return ExistingExamDates(false);
		}

		/// <summary>The exam dates, latest first; today's exam is left out when asked and it was never saved.</summary>
		public ArrayList ExistingExamDates(bool excludeTodaysExamIfNew)
		{
			ArrayList dates = new ArrayList();
			foreach (IPerioExam exam in _exams)
			{
				if (excludeTodaysExamIfNew && exam.DateOfExam.Date == DateTime.Today && !exam.HasExamBeenSaved)
					continue;
				dates.Add(exam.DateOfExam);
			}
			dates.Sort(new ReverseDateComparison());
			return dates;
		}

		/// <summary>The exams; a current exam taken off the list and then saved is listed again.</summary>
		public IEnumerator GetEnumerator()
		{
			if (_currentExam != null && _currentExam.HasExamBeenSaved && !_exams.Contains(_currentExam))
				Add(_currentExam);
			return _exams.GetEnumerator();
		}
	}

	/// <summary>A patient's name parts.</summary>
	[Serializable]
	public class PatientName : IPatientName
	{
		private string _fml = "", _last = "", _middleInitial = "", _first = "", _preferred = "";

		public string FirstName { get { return _first; } }
		public string LastName { get { return _last; } }
		public string MiddleInitial { get { return _middleInitial; } }
		public string PreferredName { get { return _preferred; } }
		public string Name_FML { get { return _fml; } }

		public void SetAll(string fml, string last, string middleInitial, string first, string preferred)
		{
			_fml = fml ?? "";
			_last = last ?? "";
			_middleInitial = middleInitial ?? "";
			_first = first ?? "";
			_preferred = preferred ?? "";
		}
	}

	/// <summary>The patient Perio shows, with the exams loaded from the database.</summary>
	public class PerioPatient : IPatient
	{
		private IDataBase _database;
		private IExams _exams;
		private PatientID _patientId = new PatientID(0);
		private ProviderID _defaultDentalProviderId = new ProviderID("DDS1");
		private bool _hasPrivacyRequests;
		private PatientName _name = new PatientName();
		private string _chartNumber = "", _ssn = "", _dob = "";

		public PerioPatient(IDataBase database)
		{
			_database = database;
			_exams = new PerioExamCollection(database);
		}

		public PatientID PatientId { get { return _patientId; } set { _patientId = value; } }
		public ProviderID DefaultDentalProviderID { get { return _defaultDentalProviderId; } set { _defaultDentalProviderId = value; } }
		public bool HasPrivacyRequests { get { return _hasPrivacyRequests; } set { _hasPrivacyRequests = value; } }
		public IExams Exams { get { return _exams; } set { _exams = value; } }
		public IPerioExam CurrentExam { get { return _exams.CurrentExam; } }
		public IPatientName Name { get { return _name; } }
		public string ChartNumber { get { return _chartNumber; } set { _chartNumber = value; } }
		public string SSN { get { return _ssn; } set { _ssn = value; } }
		public string DOB { get { return _dob; } set { _dob = value; } }

		/// <summary>Adds a new, unsaved exam on the date; SelectExam then shows it.</summary>
		public IPerioExam CreateNewExam(DateTime date, ProviderID provider)
		{
			IPerioExam exam = _exams[date];
			if (exam != null)
				return exam;
			exam = _exams.CreateEmptyExam();
			_database.InitNewExam(exam, date.Date, provider);
			exam.Dirty = false;
			_exams.Add(exam);
			return exam;
		}
	}
}
