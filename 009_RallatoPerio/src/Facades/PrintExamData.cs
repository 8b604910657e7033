/*
 * Ties an exam printing interface to one patient supplied at construction. Its working behaviour
 * is ShowPatientAlerts, which pops up that patient's alerts through the legacy layer.
 */
using System;
using System.Collections;
using Rallato.Perio.Common;
using Rallato.Common.Perio.Printing;
using Rallato.Common.Reports.Perio;
using Rallato.Shared.Legacy;

using Rallato.Shared.Forms ;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for PrintExamData.
	/// </summary>
	public class PrintExamData: IPrintExamData
	{
		private IPatient m_Patient;

		#region Constructor
		public PrintExamData(IPatient patient)
		{
			m_Patient = patient;
		}
		#endregion

		#region Methods

		public System.Collections.ArrayList GetChartsList()
		{
			throw new NotImplementedException();
		}

		public void Print()
		{
			throw new NotImplementedException();
		}

		public void ShowPatientAlerts()
		{
			// With no patient the call does nothing rather than raising an error.
			if(m_Patient != null)
			{
				// A default IntPtr is passed as the control handle, and the alerts requested are
				// those for the PORECALL display area.
				IntPtr controlHandle = new System.IntPtr();
				LegacyFuncs.PopupPatientAlert(controlHandle, m_Patient.PatientId.Value, EPatientAlertDisplayAreas.PORECALL);
			}
		}

		public string GetLastReport()
		{
			throw new NotImplementedException();
		}

		public ReportOptionList GetReportList()
		{
			throw new NotImplementedException();
		}

		public IReportsToPrint GetReportsToPrint()
		{
			throw new NotImplementedException();
		}

		public ILetterMerge GetLetterMerges()
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
