/*
 * Exposes periodontal exam data as ready-to-use letter values. Each property reads through the
 * print facade passed to the constructor at the moment it is called, so nothing is cached and
 * results follow whatever exam, patient and provider the facade holds. Report names are collected
 * with AddReport and checked with IsReportSelected. Status flags stored as bit arrays become
 * comma-separated text, and each note property returns the display string of one exam note.
 */
using System;
using System.Collections;
using Rallato.Common.Reports.Perio;
using Rallato.Perio;
using Rallato.Perio.Common;
using Rallato.Perio.Preferences;
using Rallato.Perio.Business;

namespace Rallato.Perio.Facades
{
	public partial class PerioLetters : IPerioLetters
	{
		/// <summary>
		/// Names of reports chosen for printing, in the order they were added; duplicates are kept.
		/// </summary>
		private ArrayList m_Reports;
		private IPrintFacade m_PrintData;
		/// <summary>
		/// Only stored and returned by PrintAutomatically; nothing else here reads it.
		/// </summary>
		private bool m_PrintLettersAutomatically;

		public PerioLetters(IPrintFacade printData)
		{
			m_PrintData = printData;
			m_Reports = new ArrayList();
		}
		
		public void AddReport(string ReportName)
		{
			// Recreates the list if it has become null, so the add below always has a list to go
			// into.
			if(m_Reports == null)
			{
				m_Reports = new ArrayList();
			}

			// There is no duplicate check, so adding the same name twice stores it twice, which
			// IsReportSelected treats the same as once.
			m_Reports.Add(ReportName);			
		}

		public bool IsReportSelected(string ReportName)
		{
			bool result = false;
			// Linear scan using ordinal, case-sensitive string equality, so "Recall" does not
			// match "recall"; an empty list gives false.
			foreach(string sPrintReport in m_Reports)
			{
				if(sPrintReport == ReportName)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public string LetterPatientName
		{
			get
			{
				return m_PrintData.Patient.Name.Name_FML;
			}
		}

		public string PatientCondition
		{
			get	
			{
				int caseType = m_PrintData.GraphicalPerioData.Exam.CaseType;
				// Diagnosis returns this same text, and DiagnosticCode uses the same case type to
				// look up a code instead.
				return AllPreferences.CaseType(caseType);
			}
		}
        
		public string LetterProviderName
		{
			get
			{
				return m_PrintData.DentalProvider.FullName;
			}
		}

		public string LetterVisitDate
		{	
			get
			{
				// Formatted with the current culture's short date pattern, so the text depends on
				// the machine's regional settings; use ExamDate when the raw value is needed.
				return m_PrintData.GraphicalPerioData.Exam.DateOfExam.ToShortDateString();
			}
		}

		public System.DateTime ExamDate
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.DateOfExam;
			}
		}

		public bool PreviewReport
		{
			get
			{
				// Reflects the print options held by the facade, not a setting stored in this
				// class.
				return m_PrintData.PrintOptionData.PrintPreview;
			}
		}

		public bool PrintAutomatically
		{
			get
			{
				return m_PrintLettersAutomatically;
			}
			set
			{
				m_PrintLettersAutomatically = value;
			}
		}

		public string Diagnosis
		{
			get
			{
				int caseType = m_PrintData.GraphicalPerioData.Exam.CaseType;
				return AllPreferences.CaseType(caseType);
			}
		}

		public string DiagnosticCode
		{
			get
			{
				int caseType = m_PrintData.GraphicalPerioData.Exam.CaseType;
				return AllPreferences.CaseCode(caseType);
			}
		}

		public string PerioStatus
		{
			get
			{
				// Joins the names of the set bits in index order; with names A, B, C and bits 0
				// and 2 set, the result is "A, C". With no bits set, the result is an empty
				// string.
				bool firstValue = true;
				string perioStatus = "";

				NamedBitArray statusArray = m_PrintData.GraphicalPerioData.Exam.PerioStatus;

				for (int i=0; i<statusArray.Length; ++i)
				{
					if (statusArray.GetValue (i))
					{
						// The separator goes before every entry except the first, so there is
						// never a leading or trailing comma.
						if (firstValue)
						{
							firstValue = false;
						} //then
						else
						{
							perioStatus = perioStatus + ", ";
						} //else

						perioStatus = perioStatus + statusArray.Strings[i];
					} //then
				} //for
				return perioStatus;
			}
		}

		public string PatfileReportNotes
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.MiscellaneousNotes;
			}
		}

		public string PatientStatus
		{
			get
			{
				// Same joining as PerioStatus, applied to the exam's patient status bits.
				bool firstValue = true;
				string patientStatus = "";
				NamedBitArray statusArray = m_PrintData.GraphicalPerioData.Exam.PatientStatus;

				for (int i=0; i<statusArray.Length; ++i)
				{
					if (statusArray.GetValue (i))
					{
						if (firstValue)
						{
							firstValue = false;
						} //then
						else
						{
							patientStatus = patientStatus + ", ";
						} //else
						patientStatus = patientStatus + statusArray.Strings[i];
					} //then
				} //for
				return patientStatus;
			}
		}

		public string GingivaColor
		{
			get
			{
				// This and each following note property fetch one note by its type from the exam
				// and return its display text rather than its raw value.
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaColor ).ValueDisplayString;
			}
		}

		public string GingivaTexture
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaTexture ).ValueDisplayString;
			}
		}

		public string GingivaMargins
		{		
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaMargins ).ValueDisplayString;
			}
		}

		public string GingivaAttachment
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaAttachment ).ValueDisplayString;
			}
		}

		public string GingivaPapillae
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaPapillae ).ValueDisplayString;
			}
		}

		public string GingivaSulcus
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaSulcus ).ValueDisplayString;
			}
		}

		public string GingivaContour
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaContour ).ValueDisplayString;
			}
		}

		public string GingivaSuppuration
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaSuppuration ).ValueDisplayString;
			}
		}

		public string GingivaBleeding
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.GingivaBleeding ).ValueDisplayString;
			}
		}

		public string XrayBoneLoss
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.XrayBoneLoss ).ValueDisplayString;
			}
		}

		public string XrayBoneDefects
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.XrayBoneDefects ).ValueDisplayString;
			}
		}

		public string OralHygienePlaque
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.OralHygienePlaque ).ValueDisplayString;
			}
		}	

		public string OralHygieneCalculus
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.OralHygieneCalculus ).ValueDisplayString;
			}
		}

		public string OralHygieneStain
		{
			get
			{
				return m_PrintData.GraphicalPerioData.Exam.GetNote( NoteType.OralHygieneStain ).ValueDisplayString;
			}
		}
	}
}
