using System;
using System.Security.Cryptography;
using Rallato.POAssist;
using Rallato.BridaTo.BridaToTools.SetupWizard;

using Rallato.POAssist.Misc;

using Rallato.BridaTo.BridaToTools.IdentServices;
namespace Rallato.BridaTo.BridaToTools.UploadFuncs
{
	/// <summary>
	/// This class download the appointment confirmation from the uworld server.
	/// </summary>
	public class ApptConfirmDownload
	{
		private string m_errorString;
		public ApptConfirmDownload()
		{
		}

		#region properties
		public string ErrorString
		{
			get { return m_errorString; }
		}
		#endregion

		/// <summary>
		/// function to download the appointment confirmation from the server.
		/// </summary>
		/// <param name="a_identService">an identService instance</param>
		/// <param name="a_username">the user name for the service</param>
		/// <param name="a_password">the password for the service</param>
		/// <returns>true if the download successes.</returns>
		public bool DownloadApptConfirm(IdentServices.IdentServices a_identService, string a_username, string a_password)
		{
			bool res = false;

			try
			{
				// The service call is made inside the try, so network or service faults come back
				// as false with the message kept in ErrorString.
				string eresult = a_identService.downloadApptConfirmation(a_username, a_password);
				res = StoreApptConfirmation(eresult);
				if (res)
				{
					// ErrorString is only set on success or on an exception. A false result from
					// StoreApptConfirmation without an exception leaves the previous value in
					// place.
					m_errorString = "Success";
				}
			}
			catch(System.Exception e)
			{
				res = false;
				m_errorString = e.Message;
			}
			return res;
		}

		private bool StoreApptConfirmation(string a_confirmXML)
		{
			WizardSettings settings = new WizardSettings();
			settings.LoadSettings();

			string confirmStatus = settings.CorrSettings.confirmStatus.ToString();
			// Without a configured confirmed status, nothing is stored and false is returned.
			if(confirmStatus == "")
				return false;
			int pos;
			int indexa;
			int indexb;
			try
			{
				pos = 0;
				// Scans the reply text for each <appointment_id> element by hand instead of
				// parsing it as XML.
				indexb = a_confirmXML.IndexOf("<appointment_id>");
				while(indexb != -1)
				{
					// 16 is the length of "<appointment_id>", so indexa points at the first digit
					// of the id.
					indexa = indexb + 16;
					pos = a_confirmXML.IndexOf("</appointment_id>", indexb);
					string str = a_confirmXML.Substring(indexa, pos - indexa);
					int apptid = Convert.ToInt32(str);
					ApptRecord rec = new ApptRecord(apptid);
					rec.Status = Convert.ToInt16(confirmStatus);
					// Stops at the first failed update. Appointments updated before it keep their
					// new status.
					if(!rec.Update())
						return false;
					// Resumes the search after the closing tag, so each id is read once.
					indexb = a_confirmXML.IndexOf("<appointment_id>", pos);
				}
			}
			catch( System.Exception e )
			{
				m_errorString = e.Message;
				return false;
			}
			return true;
		}
	}
}
