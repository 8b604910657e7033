/*
 * Toolbar handling for the document center form: one click handler dispatches on each tool's key
 * string to change the filter mode, act on documents selected in the tree, import documents, open
 * setup and help dialogs, or start other programs. The filter object `m_filter` (mode, default
 * entity, manager) and the tree's selection are the state that most branches read. Whether the
 * preview pane is shown is held in `splitContainer1.Panel2Collapsed`, and the helper methods use
 * it to enable or disable tools. Whenever code sets a toggle's `Checked` itself, it first detaches
 * the click handler and reattaches it afterwards. Exit callbacks refresh patient icons after a
 * launched program closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;

using Infragistics.Win.UltraWinToolbars;

using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Controls;
using Rallato.Customizer;
using Rallato.POAssist.Documents;
using Rallato.POAssist;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Export;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.Document.Viewer;


namespace DocumentCenter
{
	public partial class DocCtrForm : RallatoForm, ICustomizable
	{
		#region different button events
		#region main toolbar

		/// <summary>
		/// Handles clicks for every tool by switching on `e.Tool.Key`. The case strings must match
		/// the tool keys set up in the toolbar manager exactly, and a key with no case does
		/// nothing.
		/// </summary>
		private void ToolbarManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Any exception from any branch is caught at the bottom and only written to the
			// console. The user sees no message, and a branch that fails partway keeps whatever it
			// had already changed.
			try
			{
				switch (e.Tool.Key)
				{
					case "Refresh":
						m_filter.Refresh();
						break;

					case "Send Document(s)":
						// Sending is allowed only while the filter's default entity is valid. It
						// passes every selected tree object, not just attachments.
						if (m_filter.DefaultEntity.IsValid)
						{
							object[] selection = documentTreeControl1.SelectedObjects;
							Emailer.SendDocument(this.Handle, selection);
						}
						break;

					case "Export Document(s)":
						List<DCDocumentAttachment> docs = documentTreeControl1.SelectedDocumentAttachments;
						if (docs.Count > 0)
						{
							// A mixed selection is refused: for example, three selected objects of
							// which two are attachments give 2 != 3, so nothing is exported.
							if (docs.Count != documentTreeControl1.SelectedObjects.Length)
							{
								MessageBox.Show("All selected items need to be attachments in order to export", "Pelnero");
								break;
							}
							ArrayList sendFiles = new ArrayList();
							foreach (DCDocumentAttachment doc in docs)
							{
								sendFiles.Add(doc.Document);
							}
							// Page numbers are kept only while the preview pane is shown. The
							// viewer's current page is passed along, and the files go to the
							// user's Personal (documents) folder.
							bool retainPageNumbers = !splitContainer1.Panel2Collapsed;
							Exporter.CopyFilesToDirectory(
								Environment.GetFolderPath(Environment.SpecialFolder.Personal),
								sendFiles,
								retainPageNumbers,
								documentViewControl1.CurrentPage);
						}
						break;
					case "Exit":
						Close(true);
						break;

					case "Document Information...":
						// `docs` was declared in the export case; switch sections share one scope,
						// so later cases reuse that variable.
						docs = documentTreeControl1.SelectedDocumentAttachments;
						// Information and attachment editing act only on exactly one selected
						// attachment; zero or several selections do nothing.
						if (docs.Count == 1)
						{
							DocumentInfoForm.Launch(docs[0], m_filter.Manager);
						}
						break;

					case "Modify Document Attachments...":
						docs = documentTreeControl1.SelectedDocumentAttachments;
						if (docs.Count == 1)
						{
							ModifyAttachmentForm.Launch(docs[0].Document, m_filter.Manager);
						}
						break;
					case "Sign Document...":
						docs = documentTreeControl1.SelectedDocumentAttachments;
						if (docs.Count == 1)
						{
							// Signing opens only for an unsigned Provider or Patient attachment
							// whose type matches the default entity's type, while the filter is in
							// SingleEntity or FamilyEntity mode. For example, a patient attachment
							// viewed in Range mode leaves `canBeModified` false.
							bool canBeModified = false;
							if (!docs[0].IsSigned)
							{
								if (docs[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Provider || docs[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Patient)
								{
									if (docs[0].DocumentAttachmentKey.Type == m_filter.DefaultEntity.AttachmentKey.Type)
									{
										//Do not allow modification of document when filter mode is By provider, By Employer, By PC, or By Insurance.
										if (m_filter.Mode == EFilterMode.SingleEntity || m_filter.Mode == EFilterMode.FamilyEntity)
										{
											canBeModified = true;

											//just a normal attachment
											SignForm.Launch(docs[0]);
										}

									}
								}
							}
							// When the sign form was not opened, a locked document shows its
							// signatures instead; an unlocked one gets no response.
							if (!canBeModified)
							{
								if (docs[0].Document.IsLocked)
								{
									ViewSignaturesForm.Launch(docs[0].Document);
								}

							}
						}
						break;

					case "Modify Image":
						// `Checked` already holds the new toggled state. Turning edit mode on
						// needs the DocCenter_EditMode right, and without it `EditModeEnabled`
						// stays false.
						if (((StateButtonTool)e.Tool).Checked)
						{
							if (Password.CheckRights(Password.EPermission.DocCenter_EditMode))
							{
								documentViewControl1.EditModeEnabled = true;
							}
						}
						else
						{
							documentViewControl1.EditModeEnabled = false;
						}

						// The toggle is resynced to the real edit mode with the handler detached,
						// so the programmatic change does not come back into this case. If the
						// right is denied, the button goes back to unchecked.
						ultraToolbarsManager1.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
						((StateButtonTool)e.Tool).Checked = documentViewControl1.EditModeEnabled;
						ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
						break;
					case "Delete Selected Document(s)":
						// The note box is emptied before the tree deletes the selected documents.
						this.documentNoteBox.Text = "";
						documentTreeControl1.DeleteDocuments();
						break;

					case "Expand List":
						documentTreeControl1.ExpandAll();
						break;
					case "Collapse List":
						documentTreeControl1.ColapseAll();
						break;

					case "Show Unfiled Documents":
						UnfiledForm.Launch(m_filter.Manager);
						break;

					////////View tab
					case "Family":
						// make the selected toggle to be true
						this.KeepChecked(e.Tool.Key);
						// Family mode is applied only for a Patient filter. With other filter
						// types the Family toggle shows checked, but the mode is left unchanged.
						if (m_filter.FilterType == Rallato.Common.Documents.EAttachmentEntityType.Patient)
						{
							m_filter.Mode = EFilterMode.FamilyEntity;
						}
						break;
					case "All":
						// make the selected toggle to be true
						this.KeepChecked(e.Tool.Key);

						// `RangeSetupForm.Launch` reports whether the range changed. If it did
						// not, the toggle for the mode still in force is re-checked. For example,
						// in SingleEntity mode, cancelling the dialog re-checks "View Single
						// Unit".
						bool changed = RangeSetupForm.Launch(m_filter);
						if (changed)
						{
							m_filter.Mode = EFilterMode.Range;
							ultraStatusBar1.Text = GetStatusString();
						}
						else
						{
							switch (m_filter.Mode)
							{
								case EFilterMode.Range:
									this.KeepChecked("All");
									break;
								case EFilterMode.FamilyEntity:
									this.KeepChecked("Family");
									break;
								case EFilterMode.SingleEntity:
									this.KeepChecked("View Single Unit");
									break;
							}
						}
						break;
					case "View Single Unit":
						// make the selected toggle to be true
						this.KeepChecked(e.Tool.Key);
						// The default entity and the mode are changed while filter events are
						// suspended. Because the catch swallows any failure, `ResumeEvents` still
						// runs afterwards.
						m_filter.SuspendEvents();
						try
						{
							if (documentTreeControl1.ActiveEntity != null)
							{
								// The tree's active entity, when there is one, becomes the single
								// entity shown; with none, the previous default entity is kept.
								m_filter.DefaultEntity = documentTreeControl1.ActiveEntity;
							}
							m_filter.Mode = EFilterMode.SingleEntity;
						}
						catch (Exception)
						{
							Console.WriteLine("Problem changing Entities");
						}
						m_filter.ResumeEvents();
						// The print-list menu item's enabled state is refreshed after the mode
						// change.
						EnablePrintDocumentListMenuItem();
						break;
					case "Filters":
						FilterSetupForm.Launch(m_filter);
						// The status text is rebuilt in case the filter dialog changed the
						// filters.
						ultraStatusBar1.Text = GetStatusString();
						break;
					// `Checked` is the new state, so checked means the pane expands. The
					// thumbnails tool is usable only while the preview is visible.
					case "Show Preview":
						//collapse or expand the preview pane
						CollapseExpandPreviewPane(!((StateButtonTool)e.Tool).Checked);

						//reset the enable state of the EnablePageBar tool
						this.ultraToolbarsManager1.Tools["Show Thumbnails in Preview"].SharedProps.Enabled = ((StateButtonTool)e.Tool).Checked;

						break;
					case "Show Thumbnails in Preview":
						documentViewControl1.ShowPagesBar = ((StateButtonTool)e.Tool).Checked;
						break;

					///////////////////Select tab
					case "Select Patient...":
						// Selecting a patient reuses the By Patient path with that key, so that
						// toggle becomes checked. A running patient picture program is then told
						// about the new patient.
						ClickByEntity(true, EAttachmentEntityType.Patient, "By Patient...");
						UpdatePatientPicture();
						break;
					case "By Patient...":
						// The first argument of `ClickByEntity` is true only for the patient
						// selections.
						ClickByEntity(true, EAttachmentEntityType.Patient, e.Tool.Key);
						break;
					case "By Provider":
						ClickByEntity(false, EAttachmentEntityType.Provider, e.Tool.Key);
						break;
					case "By Employer":
						ClickByEntity(false, EAttachmentEntityType.Employer, e.Tool.Key);
						break;
					case "By Referred To...":
						ClickByEntity(false, EAttachmentEntityType.RefferedTo, e.Tool.Key);
						break;
					case "By Referred By":
						ClickByEntity(false, EAttachmentEntityType.RefferedFrom, e.Tool.Key);
						break;
					case "By Dental Insurance...":
						ClickByEntity(false, EAttachmentEntityType.Insurance, e.Tool.Key);
						break;
					case "By Medical Insurance":
						ClickByEntity(false, EAttachmentEntityType.MedicalInsurance, e.Tool.Key);
						break;

					///////Toolbars tab
					case "Pelnero Modules":
						// Each toolbar case flips the visibility of its toolbar. Some tool keys
						// differ from the toolbar keys, such as "Document" for "DocumentsToolbar".
						this.ultraToolbarsManager1.Toolbars["Pelnero Modules"].Visible = !this.ultraToolbarsManager1.Toolbars["Pelnero Modules"].Visible;
						break;
					case "Patient Information":
						this.ultraToolbarsManager1.Toolbars["Patient Information"].Visible = !this.ultraToolbarsManager1.Toolbars["Patient Information"].Visible; ;
						break;
					case "Document":
						this.ultraToolbarsManager1.Toolbars["DocumentsToolbar"].Visible = !this.ultraToolbarsManager1.Toolbars["DocumentsToolbar"].Visible;
						break;
					case "Acquiretoolbar":
						this.ultraToolbarsManager1.Toolbars["AcquireToolbar"].Visible = !this.ultraToolbarsManager1.Toolbars["AcquireToolbar"].Visible;
						break;
					case "Viewtoolbar":
						this.ultraToolbarsManager1.Toolbars["ViewToolbar"].Visible = !this.ultraToolbarsManager1.Toolbars["ViewToolbar"].Visible;
						break;
					case "Customize Toolbars...":
						this.ultraToolbarsManager1.Customize();
						break;

					///////Import tab
					case "Import from File...":
						// The import target is the default entity when in SingleEntity mode with a
						// valid entity, otherwise the tree's active entity. With neither, a
						// message naming the filter type is shown.
						if (m_filter.Mode == EFilterMode.SingleEntity && m_filter.DefaultEntity.IsValid)
							HandleImportResult(m_documentImporter.FromFile(m_filter.Manager, m_filter.DefaultEntity));
						else if (documentTreeControl1.ActiveEntity != null)
						{
							HandleImportResult(m_documentImporter.FromFile(m_filter.Manager, documentTreeControl1.ActiveEntity));
						}
						else
						{
							string errString = string.Format("Please select a document or {0}.", m_filter.FilterType.ToString());
							MessageBox.Show(errString, "Pelnero Document Center");
						}
						break;
					case "Paste from Clipboard":
						// A clipboard paste always targets the default entity, whatever the filter
						// mode.
						HandleImportResult(m_documentImporter.FromClipboard(m_filter.Manager, m_filter.DefaultEntity));
						break;
					case "Import from Patient Picture...":
						// The picture import casts the default entity to `Patient`, so it runs
						// only when a single patient is selected.
						if (SinglePatientSelected)
							HandleImportResult(m_documentImporter.FromPatientPicture(m_filter.Manager, m_filter.DefaultEntity as Patient));
						break;

					///////Setup tab
					case "Printer...":
						SetupPrinterForm.Launch();
						break;
					case "Document Center Display":
						SetupDisplayForm.Launch();
						break;
					case "Document Types...":
						DocCenterTypesSetup.Launch(m_filter.Manager);
						break;
					case "Document Center Preferences...":
						PreferencesForm.Launch();
						break;

					//////////Help tab
					case "Contents":
						HelpNavigator helpNav;
						helpNav = HelpNavigator.TableOfContents;
						// Opens the main help file at its table of contents.
						Help.ShowHelp(this, MAIN_HELP_FILE, helpNav);
						break;
					case "About Pelnero":
						HelpAboutForm.Launch(this);
						break;

					////////Buttons
					case "Document(s)...":
						documentTreeControl1.PrintAllSelectedDocuments();
						break;
					case "Document Center List...":
						documentTreeControl1.PrintTree();
						break;
					case "List Items without Attachments":
						// The toggle's new checked state decides whether entities with no
						// attachments are listed in the tree.
						bool enable = ((StateButtonTool)e.Tool).Checked;
						documentTreeControl1.ShowEmptyEntities = enable;
						break;

					/////////Modules
					case "Medical Alerts":
						// Alerts apply only to a Patient filter. Only when the legacy dialog
						// returns true are the patient's alerts reloaded and the alert icons
						// reset.
						if (m_filter.FilterType == EAttachmentEntityType.Patient)
						{
							if (LegacyFuncs.DisplayMedAlerts(this.Handle, m_filter.DefaultEntity.AttachmentKey.ForiegnKey))
							{
								(m_filter.DefaultEntity as Patient).Klugde_RefreshMedicalAlerts();
								ResetMedicalAlertIcons(m_filter.DefaultEntity as Patient);
							}
						}
						break;
					case "Patient Alerts":
						if (m_filter.FilterType == EAttachmentEntityType.Patient)
							if (LegacyFuncs.SetupPatientAlert(this.Handle, m_filter.DefaultEntity.AttachmentKey.ForiegnKey))
							{
								(m_filter.DefaultEntity as Patient).Klugde_RefreshPatientAlerts();
								ResetPatientAlertIcons(m_filter.DefaultEntity as Patient);
							}
						break;
					case "PatientPicture":
						if (SinglePatientSelected)
						{
							//show the path /ID asked for at the launch
							string PatientSwitch = string.Format("{0}{1}", DocCtrForm.PATID_CMD_LINE_ARG_SWITCH, (m_filter.DefaultEntity as Patient).PatientId);
							LaunchPelneroFlagExit("PatientPicture_Exited", "PatPict.exe", PatientSwitch);
						}
						break;
					case "PatientReferral":
						if (SinglePatientSelected)
						{
							// After the referral dialog closes, referrals are reloaded and the
							// icons reset, whatever the dialog returned.
							ReferralFuncs.LaunchPatientNameReferralDlg((m_filter.DefaultEntity as Patient).PatientId);

							(m_filter.DefaultEntity as Patient).Kludge_RefreshPatientReferral();
							ResetReferralIcons(m_filter.DefaultEntity as Patient);
						}
						break;
					case "MoreInfo":
						LaunchMoreInfo();
						break;
					//Pelnero Modules
					case "Chart":
						// Module cases pass only the executable name; the patient context is not
						// added to the command line here.
						SwitchToModule("Chart.exe");
						break;
					case "Family File":
						SwitchToModule("FamFile.exe");
						break;
					case "Ledger":
						SwitchToModule("Ledger.exe");
						break;
					case "Appointments":
						SwitchToModule("apptbook.exe");
						break;
					case "Office Manager":
						RallatoLauncherFuncs.LaunchPelneroApp("office.exe", "");
						break;
					case "BridaTo":
						SwitchToModule("BridaTo.exe");
						break;
					case "pelneRolink":
						RallatoLauncherFuncs.LaunchPelneroLink();
						break;
					case "Quick Letters":
						if (SinglePatientSelected)
							SwitchToModule("query.exe");
						break;
					case "Quick Labels":
						if (SinglePatientSelected)
							LegacyFuncs.PrintQuickLabel(this.Handle,
								(m_filter.DefaultEntity as Patient).PatientId,
								EPelneroModule.DocCenter);
						break;
					case "Continuing Care":
						if (SinglePatientSelected)
						{
							// Continuing care opens for the selected patient's guarantor id, or
							// for 0 when no single patient is selected.
							LegacyFuncs.CreateRecallDisplay(this.Handle, (m_filter.DefaultEntity as Patient).GuarantorId);
						}
						else
						{
							LegacyFuncs.CreateRecallDisplay(this.Handle, 0);
						}
						break;
					case "Send Messages":
						if (m_filter.FilterType == EAttachmentEntityType.Patient)
						{
							int new_patient_selected = 0;
							string mh_provider = "";
							// The patient and provider come from the root entity of the first
							// selected tree object. With nothing selected, they come from the
							// single selected patient; otherwise 0 and an empty provider are sent.
							if (((object[])documentTreeControl1.SelectedObjects).Length > 0)
							{
								new_patient_selected = (documentTreeControl1.GetRootEntityFromAttachment(((object[])documentTreeControl1.SelectedObjects)[0]) as Patient).PatientId;
								mh_provider = (documentTreeControl1.GetRootEntityFromAttachment(((object[])documentTreeControl1.SelectedObjects)[0]) as Patient).PrimaryProvider.ProviderId;
							}
							else if (SinglePatientSelected)
							{
								new_patient_selected = (m_filter.DefaultEntity as Patient).PatientId;
								mh_provider = (m_filter.DefaultEntity as Patient).PrimaryProvider.ProviderId;
							}
							EmailFuncs.SendPatientEMail(this.Handle, new_patient_selected, mh_provider, EPelneroModule.DocCenter, EPatientAlertDisplayAreas.OneLineUserMessage);
						}
						else
							EmailFuncs.SendPatientEMail(this.Handle, 0, "", EPelneroModule.DocCenter, EPatientAlertDisplayAreas.OneLineUserMessage);
						break;
					case "Questionaires":
						if (SinglePatientSelected)
						{
							//show the path /ID asked for at the launch
							string PatientSwitch = string.Format("{0}{1}", DocCtrForm.PATID_CMD_LINE_ARG_SWITCH, (m_filter.DefaultEntity as Patient).PatientId);
							LaunchPelneroFlagExit("Questionaire_Exited", "Questionnaire.exe", PatientSwitch);
						}
						else
							LaunchPelneroFlagExit("Questionaire_Exited", "Questionnaire.exe", "");
						break;
					case "Prescriptions":
						if (SinglePatientSelected && (m_filter.DefaultEntity as Patient).IsValid)
						{
							//First show the patient alerts
							LegacyFuncs.PopupPatientAlert(this.Handle, (m_filter.DefaultEntity as Patient).PatientId,
								EPatientAlertDisplayAreas.Prescriptions);

							//show the path /ID asked for at the launch
							string result = string.Format("/1 /H={0} /P={1}", this.Handle, (m_filter.DefaultEntity as Patient).PatientId);
							LaunchPelneroFlagExit("Rx_Exited", "RallatoRx.exe", result);
						}
						break;
					case "Treatment Planner":
						// Built by concatenation: switch and id, then " /CHND" and the window
						// handle, then "/DATE0" with no space before it. Id 57 and handle 1234
						// give "<switch>57 /CHND1234/DATE0".
						string cmdln = DocCtrForm.PATID_CMD_LINE_ARG_SWITCH +
							(m_filter.DefaultEntity as Patient).PatientId +
							" /CHND" +
							this.Handle +
							"/DATE0";
						RallatoLauncherFuncs.LaunchPelneroApp("TxPlanner.exe", cmdln);
						break;
					case "Office Journal":
						string arg = "/K=DTXOJ";
						if (SinglePatientSelected)
						{
							if ((m_filter.DefaultEntity as Patient).IsValid)
							{
								// The value is appended with no space: id 57 gives
								// "/K=DTXOJ/V=57". Without a valid single patient, only "/K=DTXOJ"
								// is passed.
								arg += ("/V=" + (m_filter.DefaultEntity as Patient).PatientId.ToString());
							}
						}
						RallatoLauncherFuncs.LaunchPelneroApp("Journal.exe", arg);
						break;
					case "Treatment Manager":
						RallatoLauncherFuncs.LaunchPelneroApp("TPMan.exe", "/s");
						break;
					case "Lab Case Manager":
						RallatoLauncherFuncs.LaunchPelneroApp("LabTrack.exe", "/s");
						break;
				}
			}
			catch (System.Exception fault)
			{
				// The catch-all that keeps exceptions from any tool action out of the UI.
				Console.WriteLine("Something unexpected happened :" + fault.Message);
			}
		}

		//Handle the events related to the import command results
		private void HandleImportResult(EImportDocumentResult result)
		{
			// A success selects the newly imported attachment in the tree, a cancel is silent, and
			// any other result shows an error box.
			if (result == EImportDocumentResult.Success)
			{
				documentTreeControl1.SelectAttachment(m_documentImporter.LastImportedAttachment);
			}
			else if (result != EImportDocumentResult.Cancelled)
			{
				MessageBox.Show("Error creating attachment", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//Makes a toggle tool stay checked
		private void KeepChecked(string toolname)
		{
			// Does nothing if the toggle is already checked. Otherwise it sets `Checked` with the
			// handler detached, so the click case for that tool does not run again.
			if (!((StateButtonTool)ultraToolbarsManager1.Tools[toolname]).Checked)
			{
				ultraToolbarsManager1.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
				((StateButtonTool)ultraToolbarsManager1.Tools[toolname]).Checked = true;
				ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
			}
		}
		private void UpdatePatientPicture()
		{
			//see if the PatPict application is still loaded
			//if so, then notify it that a new patient has been selected
			Process[] procs = Process.GetProcessesByName("PatPict");
			if (procs.Length > 0)
			{
				if (this.SinglePatientSelected)
				{
					string PatientSwitch = string.Format("{0}{1}", DocCtrForm.PATID_CMD_LINE_ARG_SWITCH, (m_filter.DefaultEntity as Patient).PatientId);
					LaunchPelneroFlagExit("PatientPicture_Exited", "PatPict.exe", PatientSwitch);
				}
			}
		}
		private void CollapseExpandPreviewPane(bool collapse)
		{
			//only act if the new state is different than old state
			if (collapse != splitContainer1.Panel2Collapsed)
			{
				//do it
				splitContainer1.Panel2Collapsed = collapse;

				if (collapse)
				{
					documentViewControl1.Document = null;
				}
				else if (documentTreeControl1.SelectedDocumentAttachments.Count == 1)
				{
					//if expanding the preview pane, update the preview
					documentViewControl1.Document = documentTreeControl1.SelectedDocumentAttachments[0].Document;
				}
				//Enable or disable modification based on splashscreen image state.
				EnableModify();
			}
		}
		#endregion

		/// <summary>
		/// The enable flag controls only the delete and export tools. The print-list tool is
		/// enabled whenever the tree has at least one node, whatever the flag says.
		/// </summary>
		private void EnableOutputButtons(bool enable)
		{	
			//delete
			((ButtonTool)this.ultraToolbarsManager1.Tools["Delete Selected Document(s)"]).SharedProps.Enabled = enable;
			//export
			((ButtonTool)this.ultraToolbarsManager1.Tools["Export Document(s)"]).SharedProps.Enabled = enable;
			
			bool enablePrintList;
			if(documentTreeControl1.NodeCount>0)
				enablePrintList=true;
			else
				enablePrintList=false;
			((ButtonTool)this.ultraToolbarsManager1.Tools["Document Center List..."]).SharedProps.Enabled = enablePrintList;
		}

		/// <summary>
		/// Turns the information and attachment-editing tools on or off together.
		/// </summary>
		private void EnableEditMenu(bool enable)
		{
			//the buttons in here
			//info
			((ButtonTool)this.ultraToolbarsManager1.Tools["Document Information..."]).SharedProps.Enabled = enable;
			//attachments
			((ButtonTool)this.ultraToolbarsManager1.Tools["Modify Document Attachments..."]).SharedProps.Enabled = enable;
			//delete is not in here since it should be right click only
		}

		/// <summary>
		/// Modify Image is enabled only when the preview is shown, exactly one attachment is
		/// selected, and its document data can be edited.
		/// </summary>
		private void EnableModify()
		{
			bool enable = false;
			//can you modify it?
			if (!splitContainer1.Panel2Collapsed)
			{
				List<DCDocumentAttachment> docs =documentTreeControl1.SelectedDocumentAttachments;
				if (docs.Count == 1)
				{
					if (docs[0].Document.DocumentDataCanBeEdited) enable = true;
				}
			}

			((ButtonTool)this.ultraToolbarsManager1.Tools["Modify Image"]).SharedProps.Enabled = enable;
		}

		/// <summary>
		/// When Family is disabled while in FamilyEntity mode, View Single Unit is checked. Unlike
		/// `KeepChecked`, the click handler stays attached while this happens.
		/// </summary>
		private void EnableFamily(bool enable)
		{
			((StateButtonTool)this.ultraToolbarsManager1.Tools["Family"]).SharedProps.Enabled = enable;

			//force it to view single if it was family and selection has changed
			if (!enable)
			{
				if (m_filter.Mode == EFilterMode.FamilyEntity)
				{
					//go to view single mode
					((StateButtonTool)this.ultraToolbarsManager1.Tools["View Single Unit"]).Checked = true;
				}
			}
		}
		private void ResetRxIcons(Patient updateInfo)
		{
			if (updateInfo.HasRx)
			{
			}
		}
		#region API Callback Handlers

		/// <summary>
		/// Refreshes the prescription icons only while a single patient is selected.
		/// </summary>
		private void Rx_Exited(object sender, System.EventArgs e)
		{
			// This handler is named as a string in LaunchPelneroFlagExit ("Rx_Exited"), so a
			// rename must change both.
			if (SinglePatientSelected)
			{
				ResetRxIcons(m_filter.DefaultEntity as Patient);
			}
		}

		/// <summary>
		/// Named in the questionnaire launch calls; it refreshes the questionnaire icons only while
		/// a single patient is selected.
		/// </summary>
		private void Questionaire_Exited(object sender, System.EventArgs e)
		{
			if (SinglePatientSelected)
			{
				ResetQuestionaireIcons(m_filter.DefaultEntity as Patient);
			}

		}

		#endregion
		#endregion
	}
}
