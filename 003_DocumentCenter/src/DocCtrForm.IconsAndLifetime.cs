/*
 * Handles the Document Center form's toolbar icons and enablement, its status-bar and title text,
 * the launching of other executables, saved layout settings, membership in the Windows
 * clipboard-viewer chain, and its open and close sequence. Most of it reads the shared m_filter,
 * whose DefaultEntity is cast to a patient whenever a single patient is selected. On load, the
 * startup entity comes from the command line, and the form closes without a prompt if no valid
 * entity results. Otherwise it applies saved settings, joins the clipboard chain and refreshes the
 * toolbars. On close, it asks for confirmation unless told to skip, leaves the clipboard chain and
 * saves the settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Diagnostics;

using Rallato.Customizer;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Rallato.Common;
using Infragistics.Win;
using Rallato.Document.CommonUtils;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Export;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.POAssist.Documents;
using Rallato.Document.Viewer;
using Rallato.Common.Forms;
using Rallato.Common.Documents;
using Rallato.Controls;
using Rallato.Shared.Legacy;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;

namespace DocumentCenter
{
	public partial class DocCtrForm : RallatoForm , ICustomizable
	{
		/// <summary>
		/// Starts a program from the configured executable folder and optionally hooks one of three
		/// exit handlers, chosen by name; an unrecognised name starts the program with no handler.
		/// Any exception is swallowed and reported as false. The folder is joined to the file name
		/// with no separator, so the setting must end in a backslash: "D:\\Apps\\" plus "x.exe"
		/// gives "D:\\Apps\\x.exe".
		/// </summary>
		bool LaunchPelneroFlagExit(String ExitEvent,String a_Application,String a_ParamString)
		{
		    String ExePath = RegFuncs.GetAppSettingsString("General","Exepath","C:\\Pelnero\\");
			bool rtn = false;
			// Covers a settings lookup that returns null despite the default passed to it.
			if(ExePath == null)
				ExePath = "C:\\Pelnero\\";

			try
			{

				Process pm = new Process();


				pm.StartInfo.FileName = ExePath + a_Application; 
				pm.StartInfo.Arguments = a_ParamString;
				pm.StartInfo.WorkingDirectory = ExePath;
				// Exited is raised only with EnableRaisingEvents set, and SynchronizingObject
				// makes the handler run on this form's UI thread, so it may touch the toolbar
				// directly.
				pm.EnableRaisingEvents = true;
				pm.SynchronizingObject = this;

				switch (ExitEvent)
				{
					case "PatientPicture_Exited":
						pm.Exited += new System.EventHandler(this.PatientPicture_Exited);
						break;
					case "Rx_Exited":
						pm.Exited += new System.EventHandler(this.Rx_Exited);
						break;
					case "Questionaire_Exited":
						pm.Exited += new System.EventHandler(this.Questionaire_Exited);
						break;
				}
				// Process.Start reports whether a new process was started; that result is what the
				// caller receives.
				rtn = pm.Start();

			}
			catch
			{
			}
			return rtn;

		}

		/// <summary>
		/// Passes the patient id switch only when exactly one patient is selected, otherwise an
		/// empty command line. If "apptbook.exe" fails to launch, "Appt.exe" is tried with the same
		/// arguments.
		/// </summary>
		void SwitchToModule(String ModuleName)
		{
			string newCmdLine = "";
			if (SinglePatientSelected)
				newCmdLine += PATID_CMD_LINE_ARG_SWITCH + ((Rallato.POAssist.Patient)m_filter.DefaultEntity).PatientId.ToString();

			if (!RallatoLauncherFuncs.LaunchPelneroApp(ModuleName, newCmdLine))
			{
				if (ModuleName == "apptbook.exe")
					RallatoLauncherFuncs.LaunchPelneroApp("Appt.exe", newCmdLine);
			}
		}

		/// <summary>
		/// Patient-specific tools are enabled only for a single selected patient; the icons are
		/// then reset for that patient, or for null, which shows every icon unflagged and clears
		/// the name caption.
		/// </summary>
		void EnableToolbarItems()
		{
			bool bSinglePatientSelected = SinglePatientSelected;

			ultraToolbarsManager1.Tools["Medical Alerts"].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["Patient Alerts"].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["PatientPicture"].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["Import from Patient Picture..."].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["PatientReferral"].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["MoreInfo"].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["Quick Labels"].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["Quick Letters"].SharedProps.Enabled = bSinglePatientSelected;
			ultraToolbarsManager1.Tools["Prescriptions"].SharedProps.Enabled = bSinglePatientSelected;

			if (SinglePatientSelected)
				SetPatientRelatedMenuIcons((Rallato.POAssist.Patient)this.m_filter.DefaultEntity);
			else
				SetPatientRelatedMenuIcons(null);

			EnablePrintDocumentListMenuItem();
		}

		public void EnablePrintDocumentListMenuItem()
		{
			// The print-list tool is usable only while the document tree holds at least one node.
			ultraToolbarsManager1.Tools["Document Center List..."].SharedProps.Enabled = (this.documentTreeControl1.NodeCount > 0);  
		}

		/// <summary>
		/// Resets every patient-driven icon, then shows the patient's name as both caption and
		/// tooltip; a null or invalid patient blanks and disables the name tool.
		/// </summary>
		public void SetPatientRelatedMenuIcons(Rallato.POAssist.Patient updateInfo)
		{
			ResetMedicalAlertIcons(updateInfo);
			ResetPatientAlertIcons(updateInfo);
			ResetPatientPictureIcons(updateInfo);
			ResetReferralIcons(updateInfo);
			ResetQuestionaireIcons(updateInfo);

			if (updateInfo != null && updateInfo.IsValid)
			{
				ultraToolbarsManager1.Tools["PatientName"].SharedProps.ToolTipText = updateInfo.Name_LFMP;
				ultraToolbarsManager1.Tools["PatientName"].SharedProps.Caption = updateInfo.Name_LFMP;
				ultraToolbarsManager1.Tools["PatientName"].SharedProps.Enabled = updateInfo.IsValid;
			}
			else
			{
				ultraToolbarsManager1.Tools["PatientName"].SharedProps.ToolTipText = "";
				ultraToolbarsManager1.Tools["PatientName"].SharedProps.Caption = "";
				ultraToolbarsManager1.Tools["PatientName"].SharedProps.Enabled = false;
			}
		}

		/// <summary>
		/// Large and small images come from two parallel image arrays indexed by the same
		/// EToolbarBitmaps value, so both arrays must hold every index used here.
		/// </summary>
		public void ResetMedicalAlertIcons(Rallato.POAssist.Patient updateInfo)
		{
			//If (patient selected has medical alerts) Set to flagged icons
			if (updateInfo != null && updateInfo.IsValid && updateInfo.HasMedicalAlerts)
			{
				((ToolBase)ultraToolbarsManager1.Tools["Medical Alerts"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.MedicalAlert];
				((ToolBase)ultraToolbarsManager1.Tools["Medical Alerts"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.MedicalAlert];
			}
			else
			{
				((ToolBase)ultraToolbarsManager1.Tools["Medical Alerts"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.MedicalAlert_Unflagged];
				((ToolBase)ultraToolbarsManager1.Tools["Medical Alerts"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.MedicalAlert_Unflagged];
			}
		}

		/// <summary>
		/// Any alert value other than NoAlert shows the flagged icon.
		/// </summary>
		public void ResetPatientAlertIcons(Rallato.POAssist.Patient updateInfo)
		{
			//If (patient selected has patient alert) Set to flagged icons
			if (updateInfo != null && updateInfo.IsValid && (EPatientAlert)updateInfo.PatientAlert != EPatientAlert.NoAlert)
			{
				((ToolBase)ultraToolbarsManager1.Tools["Patient Alerts"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.PatientAlerts];
				((ToolBase)ultraToolbarsManager1.Tools["Patient Alerts"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.PatientAlerts];
			}
			else
			{
				((ToolBase)ultraToolbarsManager1.Tools["Patient Alerts"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.PatientAlerts_Unflagged];
				((ToolBase)ultraToolbarsManager1.Tools["Patient Alerts"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.PatientAlerts_Unflagged];
			}
		}

		/// <summary>
		/// A 32 by 32 picture is used for both the large and small appearances; with no picture, or
		/// no valid patient, the missing-picture icon is shown instead.
		/// </summary>
		public void ResetPatientPictureIcons(Rallato.POAssist.Patient updateInfo)
		{
			if (updateInfo != null && updateInfo.IsValid)
			{
				Image Pict = updateInfo.GetPatientPicture(32, 32);
				if (Pict != null)
				{
					((ToolBase)ultraToolbarsManager1.Tools["PatientPicture"]).SharedProps.AppearancesLarge.Appearance.Image = Pict;
					((ToolBase)ultraToolbarsManager1.Tools["PatientPicture"]).SharedProps.AppearancesSmall.Appearance.Image = Pict;
				}
				else
				{
					((ToolBase)ultraToolbarsManager1.Tools["PatientPicture"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.PatientPicture_Missing];
					((ToolBase)ultraToolbarsManager1.Tools["PatientPicture"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.PatientPicture_Missing];
				}
			}
			else
			{
				((ToolBase)ultraToolbarsManager1.Tools["PatientPicture"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.PatientPicture_Missing];
				((ToolBase)ultraToolbarsManager1.Tools["PatientPicture"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.PatientPicture_Missing];
			}
		}

		/// <summary>
		/// The flagged referral icon appears only when the valid patient has a referral.
		/// </summary>
		public void ResetReferralIcons(Rallato.POAssist.Patient updateInfo)
		{
			//If (patient selected is a referral) Set to flagged icons
			if (updateInfo != null && updateInfo.IsValid && updateInfo.HasReferral)
			{
				((ToolBase)ultraToolbarsManager1.Tools["PatientReferral"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.Referral];
				((ToolBase)ultraToolbarsManager1.Tools["PatientReferral"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.Referral];
			}
			else
			{
				((ToolBase)ultraToolbarsManager1.Tools["PatientReferral"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.Referral_Unflagged];
				((ToolBase)ultraToolbarsManager1.Tools["PatientReferral"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.Referral_Unflagged];
			}
		}

		/// <summary>
		/// The flagged questionnaire icon appears only when the valid patient has a questionnaire.
		/// </summary>
		private void ResetQuestionaireIcons(Rallato.POAssist.Patient updateInfo)
		{
			//If (patient selected has a questionaire) Set to flagged icons
			if (updateInfo != null && updateInfo.IsValid && updateInfo.HasQuestionaire)
			{
				((ToolBase)ultraToolbarsManager1.Tools["Questionaires"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.Questionaire];
				((ToolBase)ultraToolbarsManager1.Tools["Questionaires"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.Questionaire];
			}
			else
			{
				((ToolBase)ultraToolbarsManager1.Tools["Questionaires"]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.Questionaire_Unflagged];
				((ToolBase)ultraToolbarsManager1.Tools["Questionaires"]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.Questionaire_Unflagged];
			}
		}

		/// <summary>
		/// Only a DCDocumentAttachment changes the sign icon: locked and signed shows No_Signature,
		/// locked and unsigned shows No_Signature_Locked, and unlocked shows HasSignature. Any
		/// other object, including null (for which the is test is false), shows No_Signature.
		/// </summary>
		public void ResetSignatureIcons(Object obj)
		{
			if (obj is DCDocumentAttachment)
			{
				if ((obj as DCDocumentAttachment).Document.IsLocked) // locked
				{
					if ((obj as DCDocumentAttachment).IsSigned)
					{
						((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.No_Signature];
						((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.No_Signature];
					}
					else
					{
						((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.No_Signature_Locked];
						((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.No_Signature_Locked];
					}
				}
				else // not locked
				{
					((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.HasSignature];
					((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.HasSignature];
				}
			}
			else // all other cases
			{
				((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesSmall.Appearance.Image = m_ImagesSmall[(int) EToolbarBitmaps.No_Signature];
				((ToolBase)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.AppearancesLarge.Appearance.Image = m_ImagesLarge[(int) EToolbarBitmaps.No_Signature];
			}
		}
       
		/// <summary>
		/// Builds the status text from parts joined by " - ": entity scope, date span, category
		/// coverage, and an optional attached-documents note. For example, a patient filter by
		/// range "A" to "M", an open start date, a set end date and all categories gives "By
		/// Patient: A to M - &lt;All&gt; to " followed by the short end date and " - All Types".
		/// </summary>
		private String GetStatusString()
		{
			string statMsg = "";
			if (m_filter != null)
			{
				// Range mode with both name bounds empty counts as "all entries" for whatever
				// entity type is filtered.
				bool bAllEntries = (m_filter.Mode == EFilterMode.ByRange && string.IsNullOrEmpty(m_filter.BeginNameRange) && string.IsNullOrEmpty(m_filter.EndNameRange));
				
				// A filter type not listed here adds no scope words, so the text starts with the
				// range or the date part.
				switch (m_filter.FilterType)
				{
					case EAttachmentEntityType.Patient:
						if (bAllEntries)
							statMsg += "All Patients";
						else if (m_filter.Mode == EFilterMode.ByFamily)
							statMsg += "By Family";
						else
							statMsg += "By Patient";
						break;
					case EAttachmentEntityType.Provider:
						if (bAllEntries)
							statMsg += "All Provider/Staff";
						else
							statMsg += "By Provider/Staff";
						break;
					case EAttachmentEntityType.Employer:
						if (bAllEntries)
							statMsg += "All Employers";
						else 
							statMsg += "By Employer";
						break;
					case EAttachmentEntityType.ReferredBy:
						if (bAllEntries)
							statMsg += "All Referred BY";
						else 
							statMsg += "By Referred BY";
						break;
					case EAttachmentEntityType.ReferredTo:
						if (bAllEntries)
							statMsg += "All Referred TO";
						else 
							statMsg += "By Referred TO";
						break;
					case EAttachmentEntityType.DentalInsurance:
						if (bAllEntries)
							statMsg += "All Dental Insurance";
						else 
							statMsg += "By Dental Insurance";
						break;
					case EAttachmentEntityType.MedicalInsurance:
						if (bAllEntries)
							statMsg += "All Medical Insurance";
						else 
							statMsg += "By Medical Insurance";
						break;
				}
				// Range bounds are appended only for a bounded range; family and by-name modes
				// show just the scope words.
				if (!bAllEntries && m_filter.Mode == EFilterMode.ByRange)
				{
					statMsg = statMsg + ": " + m_filter.BeginNameRange + " to " + m_filter.EndNameRange;
				}
				if (statMsg.Length > 0)
					statMsg = statMsg + " - ";

				// DateTime.MinValue and MaxValue act as open ends, so each side independently
				// prints as "<All>", and both together print "All Dates".
				if (m_filter.FromDate.Date <= DateTime.MinValue.Date && m_filter.ToDate.Date >= DateTime.MaxValue.Date)
				{
					statMsg = statMsg + "All Dates";
				}
				else if (m_filter.ToDate.Date >= DateTime.MaxValue.Date)
				{
					statMsg = statMsg + m_filter.FromDate.Date.ToShortDateString() + " to <All>";
				}
				else if (m_filter.FromDate.Date <= DateTime.MinValue.Date)
				{
					statMsg = statMsg + "<All> to " + m_filter.ToDate.Date.ToShortDateString();
				}
				else 
				{
					statMsg = statMsg + m_filter.FromDate.Date.ToShortDateString() + " to " + m_filter.ToDate.Date.ToShortDateString();
				}


				// Compares counts only: when the filter holds as many categories as the manager
				// knows, the text says "All Types".
				if (m_filter.Categories.Length == m_filter.Manager.Categories.Length)
					statMsg += " - All Types";
				else
					statMsg += " - Selected Types";

				// Any nonzero attachment-type value adds the note.
				if (m_filter.AdditionalAttachmentsTypes != 0)
					statMsg += " - Includes Documents Attached"; 
			}
			return statMsg;

		}

		/// <summary>
		/// Runs on the UI thread once the patient picture program exits, so a picture changed there
		/// is read again into the toolbar.
		/// </summary>
		private void PatientPicture_Exited(object sender, System.EventArgs e)
		{
			//Restore Patient Picture Icon
			ResetPatientPictureIcons((Rallato.POAssist.Patient)this.m_filter.DefaultEntity);
		}
        
		private void ClosePatientPicture()
		{
			// Asks every process with this name to close its main window; this is a request, not a
			// kill, and a process without a main window is left running.
			Process[] ProcessArray =  Process.GetProcessesByName("PatPict");
			foreach (Process myProcess in ProcessArray) 
			{
				myProcess.CloseMainWindow();
			}
		}

		/// <summary>
		/// Does nothing unless exactly one patient is selected.
		/// </summary>
		public void LaunchMoreInfo()
		{
			if (SinglePatientSelected)
			{
				MoreInformationForm.Launch(this, ((Rallato.POAssist.Patient)m_filter.DefaultEntity).PatientId, false);
			}
		}

		/// <summary>
		/// Runs the selection dialog for one entity type. The mode is set to ByName first, so the
		/// range dialog runs only if EnableFamily or KeepChecked has set ByRange by then.
		/// </summary>
		private void ClickByEntity(bool enableFamily, EAttachmentEntityType tool, String toolName)
		{
			bool launched = false;

			// Kept so that a cancelled dialog can put the filter back as it was.
			EFilterMode oldMode = m_filter.Mode;
			m_filter.Mode = EFilterMode.ByName;
			EnableFamily(enableFamily);
			KeepChecked(toolName);

			m_ByOption = tool;

			if (m_filter.Mode == EFilterMode.ByRange)
			{
				m_filter.FilterType = m_ByOption;
				launched = RangeSetupForm.Launch(m_filter);
			}
			else
				launched = SelectEntityForm.Launch(ref m_filter, m_ByOption);

			// On cancel the old mode returns; if that was ByNone the method ends here and leaves
			// the title and status text unchanged, otherwise the previous "By" tool is checked
			// again.
			if (!launched)
			{
				m_filter.Mode = oldMode;
				if (m_filter.Mode == EFilterMode.ByNone)
					return;
				RestoreLastByState();
			}
			else
			{
				// Records the last type chosen successfully; RestoreLastByState reads it after a
				// later cancel.
				m_elastType = tool;
				
				((StateButtonTool)ultraToolbarsManager1.Tools["View Single Unit"]).Checked = true;

				// display the notes for the selected patient
				if (m_filter.Mode == EFilterMode.ByName && m_filter.FilterType == EAttachmentEntityType.Patient &&
					((Rallato.POAssist.Patient)m_filter.DefaultEntity).IsValid)
				{
					// The notes alert pops up only for a valid patient chosen by name.
					LegacyFuncs.PopupPatientAlert(this.Handle, ((Rallato.POAssist.Patient)m_filter.DefaultEntity).PatientId, 
						EPatientAlertDisplayAreas.Notes);
				}

			}


			// The tree contents may have changed, so the print-list tool is re-evaluated, just as
			// in EnablePrintDocumentListMenuItem.
			bool printDocMenuRefersh = (this.documentTreeControl1.NodeCount > 0);  
			((ButtonTool)this.ultraToolbarsManager1.Tools["Document Center List..."]).SharedProps.Enabled = printDocMenuRefersh;    

			// Title and status bar both reflect the filter after any outcome except the early
			// return above.
			this.Text = "Pelnero Document Center - " + m_filter.FilterDescription;

			this.ultraStatusBar1.Text = GetStatusString();
		}

		/// <summary>
		/// Points m_ByOption back at the last successful type and re-checks its tool. The tool
		/// keys, with and without "...", must match the toolbar's keys exactly; any other type
		/// leaves the check marks as they are.
		/// </summary>
		private void RestoreLastByState()
		{
			m_ByOption = m_elastType;
			switch (m_elastType)
			{
				case EAttachmentEntityType.Patient:
					KeepChecked("By Patient...");
					break;
				case EAttachmentEntityType.Provider:
					KeepChecked("By Provider");
					break;
				case EAttachmentEntityType.Employer:
					KeepChecked("By Employer");
					break;
				case EAttachmentEntityType.DentalInsurance:
					KeepChecked("By Dental Insurance...");
					break;
				case EAttachmentEntityType.MedicalInsurance:
					KeepChecked("By Medical Insurance");
					break;
				case EAttachmentEntityType.ReferredBy:
					KeepChecked("By Referred By");
					break;
				case EAttachmentEntityType.ReferredTo:
					KeepChecked("By Referred To...");
					break;
			}

		}

		/// <summary>
		/// Fills the "From Device" popup with acquire devices and subscribes to acquired images. It
		/// is called once from load, and each call adds another subscription.
		/// </summary>
		private void PopulateWiaMenu()
		{
			m_wiaList.AddAcquireDevicesToMenu((PopupMenuTool) this.ultraToolbarsManager1.Tools["From Device"]);
			
			m_wiaList.ImagesAcquiredEvent += new ImagesAcquiredHandler(wiaImportControl1_ImagesAcquiredEvent);
		}

		#region ICustomizable Members

		/// <summary>
		/// Gathers the layout to persist under fixed keys. The note splitter distance is saved as
		/// at least 20, so a distance of 5 is stored as 20.
		/// </summary>
		public Object GetSaveSetting(CustomizationInfo CustInfo)
		{
			CustomizerCollection custColl = new CustomizerCollection();

			custColl.AddItem(SHOWEMPTYENTITIES, this.documentTreeControl1.ShowEmptyEntities);

			custColl.AddFormPosAndSize(FORMSIZEANDPOS_KEY, this);
			
			custColl.AddFormState(FORMSTATE_KEY, this);

			custColl.AddItem(COLLAPSEPREVIEW_KEY, this.splitContainer1.Panel2Collapsed);

			custColl.AddUltraToolbarManager(ULTRATOOLBARTM_KEY, this.ultraToolbarsManager1);

			custColl.AddItem(NOTEHEIGHT_KEY, Math.Max(this.splitContainer2.SplitterDistance, 20));
			
			custColl.AddItem(SHOWPAGEPREVIEW_KEY, this.documentViewControl1.ShowPagesBar);

			return custColl;
		}

		/// <summary>
		/// Fixed key under which the customizer stores and finds these settings.
		/// </summary>
		public string LookupKey
		{
			get { return "DocumentCenter" ; }
		}

		/// <summary>
		/// Settings are saved on every close.
		/// </summary>
		public bool SkipSave(CustomizationInfo CustInfo)
		{
			return false;
		}

		/// <summary>
		/// Expects the collection produced by GetSaveSetting. Position, toolbar and window state
		/// are applied unconditionally. The other items are applied only when present, so a store
		/// without a key keeps the designer default. Thumbnail and empty-entity choices are
		/// restored through their toolbar check states rather than directly on the controls.
		/// </summary>
		public void ApplyResourceSetting(CustomizationInfo CustInfo, Object savedSettings)
		{
			CustomizerCollection custColl = (CustomizerCollection)savedSettings;

			custColl.ApplyFormPosAndSize(FORMSIZEANDPOS_KEY, this);

			custColl.ApplyUltraToolbarManager(ULTRATOOLBARTM_KEY, this.ultraToolbarsManager1);

			custColl.ApplyFormState(FORMSTATE_KEY, this);

			object obj = custColl.GetItem(COLLAPSEPREVIEW_KEY);
			if (obj != null)
				CollapseExpandPreviewPane((bool) obj);

			obj = custColl.GetItem(NOTEHEIGHT_KEY);
			if (obj != null)
				this.splitContainer2.SplitterDistance = (int)obj;

			obj = custColl.GetItem(SHOWPAGEPREVIEW_KEY);
			if (obj != null)
				((StateButtonTool)this.ultraToolbarsManager1.Tools["Show Thumbnails in Preview"]).Checked = (bool)obj;
			
			obj = custColl.GetItem(SHOWEMPTYENTITIES);
			if (obj != null)
				((StateButtonTool)this.ultraToolbarsManager1.Tools["List Items without Attachments"]).Checked = (bool)obj;
		}

		#endregion

		/// <summary>
		/// The form stays topmost while the startup entity is chosen, so it is not hidden behind
		/// other windows, and drops that setting once loading ends.
		/// </summary>
		private void DocCtrForm_Load(object sender, System.EventArgs e)
		{
			this.TopMost = true;

			SelectStartupEntity(System.Environment.GetCommandLineArgs(), true);

			// No valid entity means nothing to show, so the form closes with the verification
			// prompt skipped.
			if (this.m_filter.DefaultEntity == null || (this.m_filter.DefaultEntity.IsValid == false))
			{
				this.TopMost = false;
				// Close the program when user decides not to process documents on any patient family, employer, or provider/staff
				this.Close(true);
				return;
			}
			
			// Take control of apply saved settings
			Rallato.Customizer.Customization.Apply(Password.GetLoggedUserId(), this);
			// Joined only after the early-close check, and left again in FormClosed.
			RegisterClipboardViewer(); 
			PopulateWiaMenu();
			this.Text = "Pelnero Document Center - " + m_filter.FilterDescription;
			ultraStatusBar1.Text = GetStatusString();

			// Output buttons start disabled.
			EnableOutputButtons(false);
			EnableToolbarItems();
			this.TopMost = false;
			this.BringToFront();
		}

		/// <summary>
		/// Closes the unfiled window if it is open, leaves the clipboard chain before the handle
		/// goes away, turns off edit mode, then saves the layout.
		/// </summary>
		private void DocCtrForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (UnfiledForm.Showing)
				UnfiledForm.CloseWindow();
			

			/* Remove DocumentCenter application from the chain of clipboard viewers*/
			UnregisterClipboardViewer();
			
			this.documentViewControl1.EditModeEnabled = false;

			Rallato.Customizer.Customization.Save(Password.GetLoggedUserId(), this);
		}

		/// <summary>
		/// Runs on every clipboard change; the paste tool is enabled exactly when the importer
		/// accepts the current clipboard content.
		/// </summary>
		private void GetClipboardData()
		{
			
			if (this.m_documentImporter.IsClipboardValid()) 
				this.ultraToolbarsManager1.Tools["Paste from Clipboard"].SharedProps.Enabled = true;
			else
				this.ultraToolbarsManager1.Tools["Paste from Clipboard"].SharedProps.Enabled = false;
		}

		/// <summary>
		/// The returned handle is the next viewer in the chain; WndProc forwards clipboard messages
		/// to it.
		/// </summary>
		private void RegisterClipboardViewer()
		{
			// Setup thie DocumentCenter application as a clipboard viewer.
			this.m_ClipboardViewerNext = SetClipboardViewer(this.Handle);
		}
        
		/// <summary>
		/// Tells Windows to link this window's successor in its place, so the chain stays intact
		/// after the form leaves.
		/// </summary>
		private void UnregisterClipboardViewer()
		{
			// Remove this DocumentCenter application from the chain of clipboard viewers by changing the chain of handlers.
			ChangeClipboardChain(this.Handle, this.m_ClipboardViewerNext);			
		}

		/// <summary>
		/// Follows the clipboard-viewer chain protocol. A draw notice refreshes the paste tool and
		/// is passed on to the next viewer. A chain change that removes our successor adopts its
		/// replacement from LParam; any other change is forwarded. Both messages are handled here
		/// and never reach the base WndProc.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch((Msgs)m.Msg)
			{
				case Rallato.Common.Forms.Msgs.WM_DRAWCLIPBOARD:
					GetClipboardData();
					SendMessage(this.m_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
					break;
				case Rallato.Common.Forms.Msgs.WM_CHANGECBCHAIN:
					if(m.WParam == m_ClipboardViewerNext)
					{
						m_ClipboardViewerNext = m.LParam;
					}
					else
					{
						SendMessage(this.m_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
					}
					break;
				default:
					base.WndProc (ref m);
					break;
			}
		}

		/// <summary>
		/// Sets the flag read by FormClosing, so true closes with no confirmation prompt.
		/// </summary>
		public void Close(bool SkipVerification)
		{
			m_SkipCloseVerify = SkipVerification;
			this.Close();
		}

		/// <summary>
		/// The prompt appears unless closing was requested with verification skipped. Answering No
		/// cancels the close, so FormClosed and its settings save do not run.
		/// </summary>
		private void DocCtrForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!m_SkipCloseVerify && VerifyClose.Show(EPelneroModule.DocumentCenter) == DialogResult.No)
			{
				// if we are not closing and user clicked on No (don't exit) button then don't save settings and don't do
				// any operations for validating closing of the application
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Disposes the designer's component container, then lets the base form release its own
		/// resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	}

}
