/*
 * Gives the exam information pane read and write access to the current exam's case type, patient
 * and perio statuses, notes and miscellaneous notes. It goes straight through to whichever exam
 * the patient provider reports at each call. Statuses and case types travel as display strings and
 * are turned into positions in the exam's string lists or in the AllPreferences case-type table.
 * OnCurrentExamChanged raises its two events so listeners reload, and CopyToClipboard renders the
 * same data as plain text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rallato.Perio.Common;
using Rallato.Perio.Preferences;

namespace Rallato.Perio.Facades
{
	/// <summary>The exam information of the patient's current exam: notes, case type, statuses.</summary>
	public class ExamInfoData : IExamInfoData
	{
		private IPatientProvider _provider;

		public event ExamChangedEventHandler CurrentExamChanged;
		public event SomethingChanged DataChanged;

		public ExamInfoData(IPatientProvider provider)
		{
			_provider = provider;
		}

		public IPatientProvider Provider
		{
			get { return _provider; }
		}

		/// <summary>
		/// Resolved on every access rather than stored, so after the patient switches exams each
		/// member works on the new exam without re-injection.
		/// </summary>
		private IPerioExam Exam
		{
			get { return _provider.Patient.CurrentExam; }
		}

		/// <summary>Tells the exam information pane that another exam is shown.</summary>
		public void OnCurrentExamChanged()
		{
			// Listeners get the new exam first, then the general data-changed notice; with no
			// subscribers nothing is raised.
			if (CurrentExamChanged != null)
				CurrentExamChanged(Exam);
			if (DataChanged != null)
				DataChanged();
		}

		public int CaseTypeSel
		{
			get { return Exam.CaseType; }
		}

		public string MiscellaneousNotes
		{
			get { return Exam.MiscellaneousNotes; }
			set { Exam.MiscellaneousNotes = value; }
		}

		public INotes Notes
		{
			get { return Exam.GetNotesList(); }
		}

		public IEnumerable<string> CaseTypeStrings()
		{
			return AllPreferences.CaseTypes();
		}

		public IEnumerable<string> PatientStatusStrings()
		{
			return Exam.PatientStatus.Strings;
		}

		public IEnumerable<string> PerioStatusStrings()
		{
			return Exam.PerioStatus.Strings;
		}

		public bool GetPatientStatus(string status)
		{
			// The status name is mapped to its position in the exam's own string list, so it must
			// match an entry exactly, case included, to read or write the right flag.
			return Exam.PatientStatus.GetValue(Array.IndexOf(Exam.PatientStatus.Strings, status));
		}

		public bool GetPerioStatus(string status)
		{
			return Exam.PerioStatus.GetValue(Array.IndexOf(Exam.PerioStatus.Strings, status));
		}

		public void SetPatientStatus(string status, bool value)
		{
			// Uses the same name-to-position mapping as GetPatientStatus.
			Exam.PatientStatus.SetValue(Array.IndexOf(Exam.PatientStatus.Strings, status), value);
		}

		public void SetPerioStatus(string status, bool value)
		{
			Exam.PerioStatus.SetValue(Array.IndexOf(Exam.PerioStatus.Strings, status), value);
		}

		public void SetCaseType(string caseType)
		{
			// The stored case type is the name's position in AllPreferences.CaseTypes: "Type II -
			// Chronic Periodontitis" gives 2 and "<None>" gives 0.
			Exam.CaseType = Array.IndexOf(AllPreferences.CaseTypes(), caseType);
		}

		public void SetExamDirty(bool dirty)
		{
			Exam.Dirty = dirty;
		}

		/// <summary>The exam information as text: date, case type, statuses, notes.</summary>
		public string CopyToClipboard()
		{
			IPerioExam exam = Exam;
			StringBuilder text = new StringBuilder();
			text.AppendLine("Perio exam of " + exam.DateOfExam.ToShortDateString());
			// AllPreferences.CaseType turns the stored index back into its name, and gives an
			// empty string for an index outside the table.
			text.AppendLine("Periodontal case type: " + AllPreferences.CaseType(exam.CaseType));
			AppendChecked(text, "Patient status", exam.PatientStatus);
			AppendChecked(text, "Perio status", exam.PerioStatus);
			// Walks every note type from Color up to, but not including, NoteTypeMax. A note with
			// an empty display value is left out; the others print as the enum name, a colon and
			// the value.
			for (NoteType type = NoteType.Color; type < NoteType.NoteTypeMax; type++)
			{
				string value = exam.GetNote(type).ValueDisplayString;
				if (value.Length > 0)
					text.AppendLine(type + ": " + value);
			}
			if (!string.IsNullOrEmpty(exam.MiscellaneousNotes))
				text.AppendLine(exam.MiscellaneousNotes);
			return text.ToString();
		}

		private static void AppendChecked(StringBuilder text, string title, NamedBitArray bits)
		{
			List<string> set = new List<string>();
			for (int i = 0; i < bits.Length; i++)
			{
				if (bits.GetValue(i))
					set.Add(bits.Strings[i]);
			}
			// Checked names are joined with commas, e.g. "Patient status: Adult, Pregnant"; with
			// none set, the line ends after the colon.
			text.AppendLine(title + ": " + string.Join(", ", set.ToArray()));
		}
	}
}
