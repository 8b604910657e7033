/*
 * Exposes dialog launchers and data helpers through a COM-visible class, with a small helper that
 * formats a subscriber's name. Most methods open a modal form and return true once it closes.
 * ShowWebSync hands on to ShowPatientImports, which runs the account, import and payment dialogs
 * in that order. ShowCommServices reads communication-type flags from a web service and may show a
 * reminder form. It may then post the user's choices back to the same service.
 */
#region Using Directives

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using Rallato.BizRules;
using Rallato.BridaTo.BridaToTools.SetupWizard;

using Rallato.BridaTo.BridaToTools.IdentServices;

#endregion

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// With ClassInterfaceType.None, COM clients reach these members only through
	/// IBridaToToolsClass, not through a generated class interface.
	/// </summary>
	[Guid("2C8AF23C-608F-4e81-AF48-8BDB4C333F85")]
	[ClassInterface(ClassInterfaceType.None)]
    public class BridaToToolsClass : IBridaToToolsClass
	{
        public bool ShowWebSync(bool isAuto)
        {
            WebSyncForm dlg = new WebSyncForm(isAuto);
            dlg.ShowDialog();

            // Pending account requests, imports and payments are offered right after the sync
            // dialog closes, whatever its result.
            this.ShowPatientImports();
            
            return true;
        }


        public bool ShowPatQuestUploadOverride()
        {
            PatQuestUploadOverride dlg = new PatQuestUploadOverride();
            dlg.ShowDialog();
            return true;
        }

        public bool ShowPatientImports()
        {
            // Starts at OK so that, when a stage has nothing pending and shows no dialog, the
            // later stages still run.
            DialogResult dlgResult = DialogResult.OK;

            ImportAccounts       acctDlg = new ImportAccounts();
            ImportInformation    dlgImport = new ImportInformation();

            if (acctDlg.GetPendingAccountRequestCount() > 0)
            {
                dlgResult = acctDlg.ShowDialog();
            }

            // An Abort result from any stage skips every later stage; the method returns true
            // either way.
            if (dlgResult != DialogResult.Abort)
            {
                // If someone stopped by accepting a new account request, don't go any further with the import.
                if(dlgImport.GetPendingImportCount() > 0)
                {
                    dlgResult = dlgImport.ShowDialog();
                }

                if (dlgResult != DialogResult.Abort)
                {
                    ImportPayments paymentDlg = new ImportPayments();
                    if (paymentDlg.GetPendingPaymentCount() != 0)
                    {
                        paymentDlg.ShowDialog();
                    }
                }
            }

            return true;
        }

        public bool GetUpdates()
        {
            WebSyncForm wsf = new WebSyncForm();
            // The form is built only to call DownloadUpdates and is never shown.
            return wsf.DownloadUpdates(false);
        }

        public bool ShowWebSyncSettings()
        {
            WebSyncSettingsForm dlg = new WebSyncSettingsForm();
            dlg.ShowDialog();
            return true;
        }


		public bool ShowCommServices()
		{

            string uid; string pwd;
			UserFuncs.GetUserInfo(out uid,out pwd); 
			string result_from_webserv;
			
			//create the website service for communications services
			IdentServices.IdentServices comm = new IdentServices.IdentServices();

			string corrH = "CommTypes";
			string doNot = "doNotShow";

			string doNotShow = InfFuncs.GetPrivateInfEntry(corrH,doNot,"false");
			// Only the first character is checked, so "True" or "t" suppresses the reminder, while
			// an empty entry or "false" does not.
			bool bDoNotShow = doNotShow.Length > 0 && (doNotShow[0] == 't' || doNotShow[0] == 'T');
			if(bDoNotShow)return true;

			string root = "";
			string[,] types = new string[4,2];
			XmlTextReader xml;
			try
			{
                result_from_webserv = comm.getCorrespondenceStatus(uid, pwd);
				if(result_from_webserv != null)
				{
					StringReader read_from_webserv = new StringReader(result_from_webserv);
					xml = new XmlTextReader(read_from_webserv);
				}
				else
					xml = new XmlTextReader(@"Y:\BridaTo Transfer\5.6\WebServSample.xml");
				
				
				xml.WhitespaceHandling = WhitespaceHandling.None;
				xml.XmlResolver = null;
		
				int side=0;
				// Each comm_type element fills one row of types, holding its name attribute and
				// its text. Any other element name is kept in root, so root ends up as the last
				// such element in document order.
				while(xml.Read())
				{
					if(xml.NodeType == XmlNodeType.Element)           
					{
						if(xml.Name == "comm_type")
						{
							types[side,0] = xml.GetAttribute("name");
							// Moves onto the element's text node, so Value gives its content, for
							// example "false".
							xml.Read();
							types[side,1] = xml.Value;
							// Only four rows exist, so a fifth comm_type element throws, and the
							// catch then returns false.
							side++;
						}
						else
						{
							root = xml.Name;
						}
					}
				}
				xml.Close();
			}
			catch(Exception err)
			{
				string msg = err.Message;
				return false;
			}
			// The reminder appears only if some type is exactly "false". A type missing from the
			// reply leaves null, which never matches.
			if(types[0,1] == "false" || types[1,1] == "false" || types[2,1] == "false" || types[3,1] == "false")
			{
				CommServicesReminder reminder = new CommServicesReminder();
				for(int item=0;item<4;item++)
				{
					// Hides each type that is not "false", so the form offers only the services
					// currently off.
					if(types[item,0] == "email" && types[item,1] != "false")
						reminder.emailInvisible();
					else if(types[item,0] == "text_messaging" && types[item,1] != "false")
						reminder.textMsgInvisible();
					else if(types[item,0] == "postcards" && types[item,1] != "false")
						reminder.postcardsInvisible();
					else if(types[item,0] == "voice_messaging" && types[item,1] != "false")
						reminder.voiceInvisible();
				}
				reminder.ShowDialog();

                if (reminder.OKClicked)
                {
                    // After OK the entry makes later calls return early, even if nothing is sent
                    // back.
                    InfFuncs.WritePrivateInfEntry(corrH, doNot, "true");
                }
                
                if (reminder.boxChecked && reminder.OKClicked)
				{
					string xmlToSendBack;
					
					//set up the xml data structure to send to the webserv
					xmlToSendBack = "<?xml version=\"1.0\"?>";
					// Reuses the root element name read from the service reply, so the reply keeps
					// the same outer element.
					xmlToSendBack += ("<"+root+">");
					if(reminder.emailChecked)
						xmlToSendBack += "<comm_type name=\"email\">true</comm_type>";
					if(reminder.textMsgChecked)
					{
						int timeZone = reminder.timeZoneOffset();
						xmlToSendBack += ("<comm_type name=\"text_messaging\" timezone=\"" + timeZone + "\">true</comm_type>");
					}
					if(reminder.postcardsChecked)
						xmlToSendBack += "<comm_type name=\"postcards\">true</comm_type>";
					if(reminder.voiceMailChecked)
						xmlToSendBack += "<comm_type name=\"voice_messaging\">true</comm_type>";

                    xmlToSendBack += ("</" + root + ">");

                    comm.setCorrespondenceStatus(uid, pwd, xmlToSendBack);
				}
				
			}
			return true;
		}
		#region IBridaToToolsClass Members
		public string GetTreatmentPlanData(long patID, bool bEstimates, bool bNotes, bool bFriendly)
		{
			TreatmentPlan tp = new TreatmentPlan();
			return tp.GetXMLString(patID, bEstimates, bNotes,bFriendly);
		}
		#endregion

		#region IBridaToToolsClass Members
		public bool ShowWebSyncWizard()
		{
			SetupWizardMain wizMain = new SetupWizardMain();
			wizMain.ShowDialog();
			return true;
		}
		#endregion
	}

    public sealed class BridaToHelper
    {
        /// <summary>
        /// Returns "" when the insurance row is null or no patient matches its party id. Otherwise
        /// it adds a formatted-name column to the patient row's table and reads the name from it.
        /// The (int) cast throws unless the party-id column holds a boxed int.
        /// </summary>
        public static string GetSubscriberName(System.Data.DataRow a_insuranceRow, long l_clinicId)
        {
            string sName = "";
            if (a_insuranceRow != null)
            {
                int iPatId = (int)a_insuranceRow[Rallato.DBThunk.InsCol.InsPartyId];
                System.Data.DataRow dRow = Rallato.DBThunk.SP_Patient.Sel_PatientRowById(iPatId, l_clinicId);
                if (dRow != null)
                {
                    Rallato.DBThunk.AddFormatColumn.Name(Rallato.DBThunk.ENameFormat.EFirstLastMiddle, dRow.Table);
                    sName = dRow[Rallato.DBThunk.AddFormatColumn.FormattedNameColumn].ToString();
                }
            }
            return sName;
        }
    }
}
