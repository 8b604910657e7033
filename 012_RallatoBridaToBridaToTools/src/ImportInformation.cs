using System;
using System.Data;
using System.Windows.Forms;
using Rallato.DBThunk;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Reviews the updates patients made to their records on the web. Review takes the selected
	/// update through the patient information, insurance information (when its insurance differs)
	/// and note dialogs, writing what each accepts into the patient's records; Remove drops the
	/// update unapplied.
	/// </summary>
	public class ImportInformation : ImportReviewForm
	{
		public ImportInformation()
			: base("WebSync - Patient Information Updates", "Last Name", "First Name", "Submitted")
		{
			AddButton("Review", delegate { Review(); });
			AddButton("Remove", delegate { Remove(); });
			Load += delegate { Refill(); };
		}

		public int GetPendingImportCount()
		{
			return SP_BridaTo.Sel_BridaToPatientUpdates(0).Rows.Count;
		}

		private void Refill()
		{
			Fill(SP_BridaTo.Sel_BridaToPatientUpdates(0), BridaToPatUpdCol.LastName, BridaToPatUpdCol.FirstName,
				BridaToPatUpdCol.Submitted);
		}

		private void Remove()
		{
			if (SelectedRow == null)
				return;
			SP_BridaTo.Delete_PatientUpdate(Convert.ToInt32(SelectedRow[BridaToPatUpdCol.Id]), 0);
			Refill();
		}

		/// <summary>An Abort in any dialog leaves the update pending.</summary>
		private void Review()
		{
			DataRow update = SelectedRow;
			if (update == null)
				return;
			int patId = Convert.ToInt32(update[BridaToPatUpdCol.PatId]);
			DataRow patient = SP_Patient.Sel_PatientRowById(patId, 0);
			if (patient == null)
				return;
			int addressId = Convert.ToInt32(patient[PatCol.AddressId]);
			DataTable addresses = SP_Address.Sel_AddressById(addressId, 0);
			DataRow original = update.Table.Copy().Rows[update.Table.Rows.IndexOf(update)];

			PatientInformationDialog info = new PatientInformationDialog(patient,
				addresses.Rows.Count > 0 ? addresses.Rows[0] : null, original, update);
			if (info.ShowDialog(this) != DialogResult.OK)
				return;
			info.GetDialogChanges(update);
			// The insurance is compared as the patient had it before this update's names are written.
			DataRow[] insured = { Insurance(patient, "PrimInsuredId"), Insurance(patient, "SecInsuredId"),
				Insurance(patient, "PrimMedInsuredId"), Insurance(patient, "SecMedInsuredId") };
			bool insuranceChanged = InsuranceChanged(update, insured);
			SP_BridaTo.Update_PatientFromUpdate(update, patId, addresses.Rows.Count > 0 ? addressId : 0);

			if (insuranceChanged)
			{
				InsuranceInfoDialog insurance = new InsuranceInfoDialog(update, insured[0], insured[1], insured[2], insured[3], true);
				if (insurance.ShowDialog(this) != DialogResult.OK)
					return;
				bool createAlert;
				insurance.GetDialogChanges(out createAlert);
				if (createAlert)
					AddInsuranceAlert(patId);
			}

			if (update[BridaToPatUpdCol.UpdateNote].ToString() != "")
			{
				NoteInformationForm note = new NoteInformationForm(update, ENoteRecFlavor.ENRFpat);
				if (note.ShowDialog(this) != DialogResult.OK)
					return;
				if (note.NoteFlavor != ENoteRecFlavor.Undefined)
				{
					int noteId = note.NoteFlavor == ENoteRecFlavor.ENRFacc ? Convert.ToInt32(patient["GuarantorId"]) : patId;
					// A patient's note of a type is one row: a web note for one who has it already is added to its text.
					if (!SP_Note.Insert_SingleNote(note.NoteFlavor, noteId, note.NoteText, 0))
						SP_Note.Update_SingleNoteText(note.NoteFlavor, noteId,
							SP_Note.Select_SingleNoteText(note.NoteFlavor, noteId, 0) + "\r\n" + note.NoteText, 0);
				}
			}
			SP_BridaTo.Delete_PatientUpdate(Convert.ToInt32(update[BridaToPatUpdCol.Id]), 0);
			Refill();
		}

		/// <summary>The carrier row of one of the patient's insured records, or null.</summary>
		private static DataRow Insurance(DataRow a_patient, string a_insuredColumn)
		{
			int insuredId = Convert.ToInt32(a_patient[a_insuredColumn]);
			DataTable rows = insuredId != 0 ? SP_Insurance.Sel_InsuranceById(insuredId, 0) : null;
			return rows != null && rows.Rows.Count > 0 ? rows.Rows[0] : null;
		}

		/// <summary>Whether the update names a carrier or subscriber other than the patient's insured records'.</summary>
		private static bool InsuranceChanged(DataRow a_update, DataRow[] a_insured)
		{
			string[] plans = { BridaToPatUpdCol.PInsPlan, BridaToPatUpdCol.SInsPlan, BridaToPatUpdCol.PMedInsPlan, BridaToPatUpdCol.SMedInsPlan };
			string[] subscribers = { BridaToPatUpdCol.PInsSub, BridaToPatUpdCol.SInsSub, BridaToPatUpdCol.PMedInsSub, BridaToPatUpdCol.SMedInsSub };
			for (int i = 0; i < a_insured.Length; i++)
			{
				string plan = a_update[plans[i]].ToString(), subscriber = a_update[subscribers[i]].ToString();
				if (plan != "" && plan != (a_insured[i] != null ? a_insured[i][InsCol.InsCoName].ToString() : "")
					|| subscriber != "" && subscriber != BridaToHelper.GetSubscriberName(a_insured[i], 0))
					return true;
			}
			return false;
		}

		/// <summary>Alerts the practice that the patient changed insurance on the web.</summary>
		private static void AddInsuranceAlert(int a_patId)
		{
			DataTable alerts = SP_Alert.Sel_AlertById(0, 0);
			DataRow alert = alerts.NewRow();
			alert[AlertCol.PatientId] = a_patId;
			alert[AlertCol.Description] = "Web ins. change";
			alerts.Rows.Add(alert);
			SP_Alert.Insert_AlertRow(alert, 0);
		}
	}
}
