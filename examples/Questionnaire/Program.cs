using System;
using System.Windows.Forms;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire;
using Rallato.Questionnaire.QManagerForms;

namespace Rallato.Examples
{
	/// <summary>
	/// Does the host's part for Document Center's launch "Questionnaire.exe /ID&lt;patient&gt;": picks a
	/// form with the Select Questionnaire Form dialog and prints it with the Print Questionnaire
	/// dialog, for the patient's latest answers to it (or a new set prefilled for the patient). Without
	/// a patient the form alone is printed.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			int patientId = 0;
			if (args.Length > 0 && args[0].StartsWith("/ID", StringComparison.OrdinalIgnoreCase))
				int.TryParse(args[0].Substring(3), out patientId);

			SelectQForm select = new SelectQForm("", patientId > 0 ? (short)FormRespondentTypes.Patient : (short)0);
			if (select.ShowDialog() != DialogResult.OK || select.QFormRecord == null)
				return;
			QFormRecord form = select.QFormRecord;

			if (patientId == 0)
			{
				QuestionnaireManager manager = new QuestionnaireManager();
				manager.SetQuestionnaireByObject(form);
				new PrintQuestionnaireDialog(manager, false, false).Launch();
				return;
			}
			QResponseSetManager sets = new QResponseSetManager();
			QResponseSetRecord latest = null;
			foreach (QResponseSetRecord set in QFiltering.MostRecentByFormIDAndResponseDate(QResponseSetRecord.LoadByPatient(null, patientId)))
				if (set.FormID == form.FormID)
					latest = set;
			if (latest != null)
				sets.OpenExistingResponseSet(latest);
			else
				sets.OpenNewResponseSet(form.FormUniqueID, patientId, false);
			new PrintQuestionnaireDialog(sets).Launch();
		}
	}
}
