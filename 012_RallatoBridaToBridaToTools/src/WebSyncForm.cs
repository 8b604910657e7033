using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rallato.BridaTo.BridaToTools.UploadFuncs;
using Rallato.DBThunk;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Runs a WebSync: the uploads of the native WebSync library (patients, claim tracking,
	/// eligibility, correspondence), then the downloads from the eCentral web service (appointment
	/// confirmations, payments, account requests, patient updates), listing how each step went.
	/// The downloads are kept in the WebSync tables for the import reviews. Started automatically,
	/// it closes when done.
	/// </summary>
	public class WebSyncForm : DialogForm
	{
		private bool m_isAuto;
		private ListBox m_log = new ListBox();

		public WebSyncForm() : this(false)
		{
		}

		public WebSyncForm(bool isAuto)
			: base("WebSync", 460, 260)
		{
			m_isAuto = isAuto;
			m_log.Location = new Point(12, 12);
			m_log.Size = new Size(436, 205);
			Controls.Add(m_log);
			CancelButton = AddButton("Close", 373, 226, delegate { DialogResult = DialogResult.OK; });
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Cursor = Cursors.WaitCursor;
			RunSync();
			Cursor = Cursors.Default;
			if (m_isAuto)
				BeginInvoke((MethodInvoker)Close);
		}

		private void RunSync()
		{
			string uid, pwd;
			UserFuncs.GetUserInfo(out uid, out pwd);
			IdentServices.IdentServices ident = new IdentServices.IdentServices();

			int[] patients;
			int size, uploaded = 0;
			if (BridaToLegacyLink.SelectPatientsForSync(out patients, out size))
				for (int i = 0; i < size; i++)
					if (BridaToLegacyLink.UploadPatient(patients[i]))
						uploaded++;
			Report("Patient upload", uploaded + " patient(s)");
			Report("Claim tracking upload", BridaToLegacyLink.GetUploadClaimCount() == 0 ? "nothing to send" : Done(BridaToLegacyLink.UploadClaimTrack()));
			Report("Eligibility upload", BridaToLegacyLink.GetUploadEligCount() == 0 ? "nothing to send" : Done(BridaToLegacyLink.UploadElig(false)));
			Report("Correspondence upload", Done(BridaToLegacyLink.UploadCorr(false)));

			ApptConfirmDownload confirmations = new ApptConfirmDownload();
			Report("Appointment confirmations", confirmations.DownloadApptConfirm(ident, uid, pwd) ? "done" : confirmations.ErrorString);
			Report("Payments", Store(DxTableName.BridaToPayments, ident.downloadPaymentInformation(uid, pwd)));
			Report("Account requests", Store(DxTableName.BridaToReq, ident.downloadPatientRequestAccountInformation(uid, pwd)));
			Report("Patient updates", Store(DxTableName.BridaToPatUpd, ident.downloadUpdatedPatientInformation(uid, pwd)));
		}

		/// <summary>
		/// True when the eCentral web service offers a newer version of the WebSync than the one
		/// installed.
		/// </summary>
		public bool DownloadUpdates(bool a_showProgress)
		{
			string uid, pwd;
			UserFuncs.GetUserInfo(out uid, out pwd);
			ulong installed = BridaToLegacyLink.GetInternalVersion();
			ulong offered;
			return ulong.TryParse(new IdentServices.IdentServices().checkAvailableUpdates(uid, pwd, "WebSync", installed.ToString()), out offered)
				&& offered > installed;
		}

		private static string Done(bool a_result)
		{
			return a_result ? "done" : "failed";
		}

		/// <summary>Keeps a download: an XML list of rows whose elements are the table's columns.</summary>
		private static string Store(string a_table, string a_xml)
		{
			if (a_xml == null || a_xml.Trim() == "")
				return "nothing new";
			DataSet rows = new DataSet();
			try
			{
				rows.ReadXml(new StringReader(a_xml));
			}
			catch (Exception)
			{
				return a_xml;
			}
			return rows.Tables.Count == 0 ? "nothing new" : SP_BridaTo.Insert_WebRows(a_table, rows.Tables[0]) + " new";
		}

		private void Report(string a_step, string a_result)
		{
			m_log.Items.Add(a_step + ": " + a_result);
			m_log.Refresh();
		}
	}
}
