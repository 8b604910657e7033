/*
 * Dialog that creates or edits one correspondence filter entry in the wizard settings'
 * CorrTypesList. Both constructors fill the billing type, continuing care type and provider list
 * boxes from records loaded through the persistence layer. The edit constructor then copies the
 * chosen entry's stored values into the controls through LoadSettings and the SetSelected helpers.
 * While the dialog is open, event handlers keep each 'All' check box in step with its list box,
 * and enable or disable panels according to the range radio buttons and the CC attached choice. On
 * OK, ValidateSettings reports every missing input in one message box; only when it finds none
 * does SaveSettings turn the controls back into strings and numbers and either append a new entry
 * or overwrite the loaded one. The View/Edit Template and help links build URLs and hand them to
 * Process.Start.
 */
#region namespaces
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.BizRules;
using Rallato.Persist;
using System.Xml.Serialization;
#endregion

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	/// <summary>
	/// Modal editor for one CorrespondenceFilters entry. Everything it changes lives in the
	/// WizardSettings object given to its constructor, and only SaveSettings writes to that object,
	/// so closing without OK leaves the settings as they were.
	/// </summary>
	public class EditCorrespondence : Rallato.Controls.RallatoForm
	{
        #region declarations
        private System.Windows.Forms.Label CorrNameLabel;
        private System.Windows.Forms.TextBox CorrNameTextBox;
        private System.Windows.Forms.Label NoteLabel;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CnclButton;
        private System.Windows.Forms.RadioButton ApptRangeRadioButton;
        private System.Windows.Forms.Panel ApptRangePanel;
        private System.Windows.Forms.Panel CcRangePanel;
        private System.Windows.Forms.RadioButton CcRangeRadioButton;
        private System.Windows.Forms.NumericUpDown DaysBeforeApptNumericUpDown;
        private System.Windows.Forms.Label SelectReminderTemplateLabel;
        private System.Windows.Forms.Label CCAttachedLabel;
        private System.Windows.Forms.ComboBox CcAttachedComboBox;
        private System.Windows.Forms.Label DaysBeforeAppointmentLabel;
        private System.Windows.Forms.ComboBox CorrTemplateReminderComboBox;
        private System.Windows.Forms.LinkLabel ViewEditReminderTemplateLinkLabel;
        private System.Windows.Forms.NumericUpDown DaysBeforeDueDateNumericUpDown;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ComboBox CorrTemplateDueDateComboBox;
        private System.Windows.Forms.Label SelectDueDateTemplateLabel;
        private System.Windows.Forms.Label DueDateLabel;
        private System.Windows.Forms.ComboBox CcDueWhenComboBox;
        private System.Windows.Forms.Label DaysBeforeDueDateLabel;
        private System.Windows.Forms.CheckBox CcTypesCheckBox;
        private System.Windows.Forms.ListBox CcTypesListBox;
        private System.Windows.Forms.Label AppointmentLabel;
        private System.Windows.Forms.Label PrimaryLabel;
        private System.Windows.Forms.CheckBox ApptProvCheckBox;
        private System.Windows.Forms.CheckBox PrimaryProvCheckBox;
        private System.Windows.Forms.ListBox ApptProvListBox;
        private System.Windows.Forms.ListBox PrimaryProvListBox;
        private System.Windows.Forms.CheckBox BillingTypesCheckBox;
        private System.Windows.Forms.ListBox BillingTypesListBox;
        private System.Windows.Forms.CheckBox ByAgeCheckBox;
        private System.Windows.Forms.LinkLabel HelpLinkLabel;
        private System.Windows.Forms.Panel ByAgePanel;
        private System.Windows.Forms.NumericUpDown AgeNumericUpDown;
        private System.Windows.Forms.RadioButton OverRadioButton;
        private System.Windows.Forms.RadioButton UnderRadioButton;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
        private Rallato.Controls.RallatoGroupBox CcTypeGroupBox;
        private Rallato.Controls.RallatoGroupBox ProviderGroupBox;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox5;
        /// <summary>
        /// Settings shared with the calling wizard. CorrTypesList, lastFilterIDUsed,
        /// WebSyncSettings and webServer are read or written through this reference.
        /// </summary>
        private WizardSettings m_wSettings;
        /// <summary>
        /// Index into m_wSettings.CorrTypesList of the entry being edited. Only LoadSettings sets
        /// it, so it stays 0 for a new filter and matters only on the edit path.
        /// </summary>
        private int recID;
        /// <summary>
        /// Type ID copied from the loaded entry and written back unchanged on edit. For a new
        /// filter it is 0 until SaveSettings replaces it with GetNextTypeID.
        /// </summary>
        private int typeID;
        /// <summary>
        /// True only when the first constructor is used. SaveSettings uses it to choose between
        /// appending a new entry and updating the entry at recID.
        /// </summary>
        bool newCorrespondence;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors & Destructors
        /// <summary>
        /// This constructor is used when the modal form is opened to create
        /// a new correspondence filter.
        /// </summary>
        /// <param name="settings"></param>
        public EditCorrespondence(ref WizardSettings settings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_wSettings                 = settings;
            newCorrespondence           = true;
            // The list boxes are filled first so that the SelectAll calls below have items to
            // select.
            PopulateCcTypesListBox      ();
            PopulateBillingTypesListBox ();
            PopulateProviderListBox     ();
            // check the 'All' checkboxes
            BillingTypesCheckBox.Checked    = true;
            CcTypesCheckBox.Checked         = true;
            PrimaryProvCheckBox.Checked     = true;
            ApptProvCheckBox.Checked        = true;
            // select everything in the listboxes
            SelectAll(BillingTypesListBox, true);
            SelectAll(CcTypesListBox, true);
            SelectAll(PrimaryProvListBox, true);
            SelectAll(ApptProvListBox, true);
            // set the default comboboxes
            CcAttachedComboBox.SelectedIndex        = 0;
            CcDueWhenComboBox.SelectedIndex         = 0;
            CorrTemplateReminderComboBox.SelectedIndex = 0;
            CorrTemplateDueDateComboBox.SelectedIndex  = 0;
        }
        /// <summary>
        /// Edit constructor: filterID names the entry to load. The controls get defaults first, and
        /// LoadSettings then overwrites them from the stored entry.
        /// </summary>
        public EditCorrespondence(ref WizardSettings settings, int filterID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_wSettings = settings;
            newCorrespondence = false;
            PopulateCcTypesListBox();
            PopulateBillingTypesListBox();
            PopulateProviderListBox();
            // Index 2 is 'Only Without'. The change raises
            // CcAttachedComboBox_SelectedIndexChanged, which disables the continuing care type
            // group until LoadSettings sets the stored text.
            CcAttachedComboBox.SelectedIndex = 2;
            CcDueWhenComboBox.SelectedIndex = 0;
            CorrTemplateReminderComboBox.SelectedIndex = 0;
            CorrTemplateDueDateComboBox.SelectedIndex = 0;
            // LoadSettings runs last so its values win over the defaults above. It also sets recID
            // and typeID, which the later save relies on.
            LoadSettings(filterID);
        }
        #endregion

        #region events
        /// <summary>
        /// The age controls can be edited only while the age check box is checked. SaveSettings
        /// still saves the under flag and the age whatever this state is.
        /// </summary>
        private void PatientAgeCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ByAgePanel.Enabled = ByAgeCheckBox.Checked;
        }

        /// <summary>
        /// Runs whenever the Appointment radio button is checked or unchecked. In both cases it
        /// enables the appointment panel and the provider group and disables the due date panel;
        /// only when the button is checked does the CC attached text decide whether the continuing
        /// care type group can be used.
        /// </summary>
        private void AppointmentRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // enables the correct panel to get input for the reminder range
            ApptRangePanel.Enabled = true;
            ProviderGroupBox.Enabled = true;
            CcRangePanel.Enabled = false;
            if (ApptRangeRadioButton.Checked)
            {
                // ccattachedselect needs to be only withs
                if (CcAttachedComboBox.Text == "Only With" || 
                    CcAttachedComboBox.Text == "<ALL>")
                {
                    // only show this section when there is a chance of having a cc appt or cc due date
                    CcTypeGroupBox.Enabled = true;
                }
                else
                {
                    // if its set to withouts, the cc type focus is irrelavant
                    CcTypeGroupBox.Enabled = false;
                }
            }
            else
            {
                // In the unchecked case the continuing care type group is always enabled.
                CcTypeGroupBox.Enabled = true;
            }
        }

        /// <summary>
        /// Acts only when the due date button becomes checked; unchecking is left to the
        /// appointment handler.
        /// </summary>
        private void ContinuingCareDueDateRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (CcRangeRadioButton.Checked)
            {
                ApptRangePanel.Enabled = false;
                ProviderGroupBox.Enabled = false;
                CcRangePanel.Enabled = true;
                // Setting the text to a listed item changes the combo box selection, which can
                // fire CcAttachedComboBox_SelectedIndexChanged and disable the type group. The
                // next line enables the group afterwards, so these two steps must stay in this
                // order.
                CcAttachedComboBox.Text = "Only Without";
                CcTypeGroupBox.Enabled = true;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Populates the BillingType checkboxlist with the billing types
        /// in the eCentral database.
        /// </summary>
        private void PopulateBillingTypesListBox()
        {
            // Items are shown as 'DefId. Description', but GetSelectedBillingTypes stores list
            // positions rather than DefIds. A stored selection therefore matches the same records
            // only while LoadAll returns them in the same order.
            EntityCollection eColl = DefBillingTypeRecord.LoadAll();
            foreach (DefBillingTypeRecord rec in eColl)
            {
                BillingTypesListBox.Items.Add(String.Format("{0}. {1}", rec.DefId, rec.Description));
            }
        }
        /// <summary>
        /// Populate the Continuing Care Types checkboxlist with the continuing
        /// care types from eCentral database.
        /// </summary>
        private void PopulateCcTypesListBox()
        {
            // Reset to a single tab for each record, because the doubling below changes it in
            // place.
            string tabSpace;
            EntityCollection eColl = RecTypeRecord.LoadAll();
            foreach (RecTypeRecord rec in eColl)
            {
                tabSpace = "\t";
                // Create the correct spacing between name & description.
                // The name has a max of 12 characters, so based on the length
                // of the name, the number of tabs is determined (2 or 3 tabs).
                // ex. "IMPL\t Implant" - "IMPLANT\t\t Implant"
                if (rec.Name.Length <= 8)
                {
                    if (rec.Name != "PANOREX")
                    {
                        tabSpace += tabSpace;
                    }
                }
                    
                // Only records with PatId 0 are listed. The text before the first tab is the type
                // name that GetSelectedCcTypes saves and SetSelectedCcTypes matches, so a name
                // containing a tab would not round-trip.
                if (0 == rec.PatId)
                {
                    CcTypesListBox.Items.Add(rec.Name + tabSpace + rec.Description);
                }
            }
        }
        /// <summary>
        /// Populates the Primary Provider & Appointment Provider checkboxlists
        /// with the resources from the eCentral Provider table.
        /// </summary>
        private void PopulateProviderListBox()
        {
            // Every record goes into the appointment list, and class 0 records also go into the
            // primary list. GetSelectedItems later reads the selected RscId items back as strings.
            EntityCollection eColl = RscProvRecord.LoadAll ();

            foreach (RscProvRecord rec in eColl)
            {
                if (0 == rec.Class) // only show persons for Primary
                {
                    PrimaryProvListBox.Items.Add (rec.RscId);
                }
                ApptProvListBox.Items.Add (rec.RscId);
            }
        }

        /// <summary>
        /// Determines which item(s) in the BillingType checkboxlist should
        /// be checked.
        /// </summary>
        private void SetSelectedBillingTypes()
        {
            // The stored value is either 'ALL' or comma-separated list positions, as produced by
            // GetSelectedBillingTypes.
            if ("ALL" == m_wSettings.CorrTypesList[recID].billingTypes)
            {
                BillingTypesCheckBox.Checked = true;
                SelectAll (BillingTypesListBox, true);
            }
            else
            {
                // Selections made below raise SelectedIndexChanged, which checks this box again if
                // the stored positions cover every item.
                BillingTypesCheckBox.Checked = false;
                string[] splitString = ((string)m_wSettings.CorrTypesList[recID].billingTypes).Split (new char[] {','});
                for (int i = 0; i < splitString.Length; i++)
                {
                    // Empty tokens are skipped, and positions at or beyond the item count are
                    // ignored. For example, '0,3' against three items selects only position 0.
                    // Convert.ToInt32 throws on a non-numeric token.
                    if (splitString[i].Length > 0 &&
                        Convert.ToInt32 (splitString[i]) < BillingTypesListBox.Items.Count)
                    {
                        BillingTypesListBox.SelectedIndex = Convert.ToInt32 (splitString[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Determines which item(s) in the Continuing Care Type checkboxlist
        /// should be checked.
        /// </summary>
        private void SetSelectedCcTypes()
        {
            // 'ALL' selects every item directly with SetSelected, as SelectAll does but without
            // the refresh.
            if ("ALL" == m_wSettings.CorrTypesList[recID].ccTypes)
            {
                CcTypesCheckBox.Checked = true;
                for (int i = 0; i < CcTypesListBox.Items.Count; i++)
                {
                    CcTypesListBox.SetSelected(i, true);
                }
            }
            else
            {
                CcTypesCheckBox.Checked = false;
                // The stored value is comma-separated type names, as written by
                // GetSelectedCcTypes. Each name is compared with the text before the first tab of
                // every item; the first item that compares equal under the culture-sensitive
                // String.CompareTo is selected, and names with no match are ignored.
                string[] splitString = ((string)m_wSettings.CorrTypesList[recID].ccTypes).Split (new char[] {','});
                for (int j = 0; j < splitString.Length; j++)
                {
                    if (splitString[j].Length > 0)
                    {
                        foreach (string s in CcTypesListBox.Items)
                        {
                            if (0 == splitString[j].CompareTo (s.Split (new char[] {'\t'})[0]))
                            {
                                CcTypesListBox.SelectedItem = s;
                                break;
                            }
                        }
                    }
				}
			}
        }
        /// <summary>
        /// Determines which items in the Primary Provider checkboxlist
        /// should be checked.
        /// </summary>
        private void SetSelectedPrimaryProviders()
        {
            // The stored value is 'ALL' or provider IDs from GetSelectedItems with a trailing
            // comma, e.g. 'A,B,'. Splitting that gives a final empty token, which the length check
            // skips.
            if ("ALL" == m_wSettings.CorrTypesList[recID].primaryProv)
            {
                PrimaryProvCheckBox.Checked = true;
                SelectAll(PrimaryProvListBox, true);
            }
            else
            {
                PrimaryProvCheckBox.Checked = false;
                string[] splitString = ((string)m_wSettings.CorrTypesList[recID].primaryProv).Split (new char[] {','});
                for (int i = 0; i < splitString.Length; i++)
                {
					if (splitString[i].Length > 0)
					{
						// Each non-empty token is assigned to SelectedItem, which looks up an
						// equal item in the list.
						PrimaryProvListBox.SelectedItem = splitString[i];
					}
                }
            }
        }
        /// <summary>
        /// Determines which items in the Appointment Provider checkboxlist
        /// should be checked.
        /// </summary>
        private void SetSelectedApptProviders()
        {
            if ("ALL" == m_wSettings.CorrTypesList[recID].apptProv)
            {
                ApptProvCheckBox.Checked = true;
                SelectAll(ApptProvListBox, true);
            }
            else
            {
                ApptProvCheckBox.Checked = false;
                // Same format as the primary providers: a trailing comma from GetSelectedItems
                // leaves an empty last token that is skipped.
                string[] splitString = ((string)m_wSettings.CorrTypesList[recID].apptProv).Split (new char[] {','});
                for (int i = 0; i < splitString.Length; i++)
                {
					if (splitString[i].Length > 0)
					{
						ApptProvListBox.SelectedItem = splitString[i];
					}
                }
            }
        }
        /// <summary>
        /// Creates the string that will be stored in the CorrespondenceTypes.xml
        /// file which is used by ident PatientSync.
        /// </summary>
        /// <param name="lb">ListBox, ex. BillingTypeListBox</param>
        /// <param name="cb">CheckBox, ex. BillingTypeCheckBox</param>
        /// <returns>Delimited string of the users selected items</returns>
        private string GetSelectedItems(ListBox lb, CheckBox cb)
        {
            // Returns 'ALL' when the box is checked. Otherwise it returns each selected item
            // followed by a comma, keeping the trailing comma: selecting A and B gives 'A,B,'.
            // With nothing selected it returns an empty string, which ValidateSettings reports.
            // The loop casts every selected item to string.
            string sel = "";
            if (cb.Checked)
            {
                sel = "ALL";
            }
            else
            {
                foreach (string s in lb.SelectedItems)
                {
                    sel += s;
                    sel += ",";
                }
            }
            return sel;
        }
        /// <summary>
        /// Finds the correct record in CorrespondenceFilters that should
        /// display when the dialog is opened.
        /// </summary>
        /// <param name="filterID">filter ID of the correspondence view</param>
        /// <returns></returns>
        private int FindRecord(int filterID)
        {
            // Scans the whole list and keeps the last entry whose filterID matches. With no match
            // it returns 0, so LoadSettings then loads the first entry.
            int index = 0;
            for(int i = 0; i < m_wSettings.CorrTypesList.Count; i++)
            {
                if (m_wSettings.CorrTypesList[i].filterID == filterID)
                {
                    index = i;
                }
            }
            return index;
        }
        /// <summary>
        /// Determines which item in the Combobox was selected based
        /// on mutually exclusive radiobuttons.
        /// </summary>
        /// <returns>templateID</returns>
        private int GetSelectedTemplateID()
        {
            // -1 is returned when the active combo box has no selection or an index outside the
            // cases. ValidateSettings and DisplayTemplate both treat -1 as 'no template'.
            int templateID = -1;
            // The due date combo maps index i straight to ID i, for IDs 0 to 3.
            if (CcRangeRadioButton.Checked)
            {
                switch (CorrTemplateDueDateComboBox.SelectedIndex)
                {
                    case(0): // 1-Cont Care Due
                        templateID = 0;
                        break;
                    case(1): // 2-Cont Care Due
                        templateID = 1;
                        break;
                    case(2): // 3-Cont Care Due
                        templateID = 2;
                        break;
                    case(3): // 4-Cont Care Due
                        templateID = 3;
                        break;
                }
            }
            else
            {
                // The reminder combo maps its first three entries to IDs 7–9 and the next three to
                // IDs 4–6; for example, index 4 gives ID 5. SetSelectedTemplateID applies the
                // reverse mapping.
                switch (CorrTemplateReminderComboBox.SelectedIndex)
                {
                    case(0): // 1-Apt Reminder
                        templateID = 7;
                        break;
                    case(1): // 2-Apt Reminder
                        templateID = 8;
                        break;
                    case(2): // 3-Apt Reminder
                        templateID = 9;
                        break;
                    case(3): // 1-Cont Care Reminder
                        templateID = 4;
                        break;
                    case(4): // 2-Cont Care Reminder
                        templateID = 5;
                        break;
                    case(5): // 3-Cont Care Reminder
                        templateID = 6;
                        break;
                }
            }
            return templateID;
        }
        /// <summary>
        /// Sets the combobox selection to the item matching the templateID.
        /// </summary>
        /// <param name="templateID"></param>
        private void SetSelectedTemplateID(int templateID)
        {
            // IDs 0–3 select in the due date combo and IDs 4–9 in the reminder combo; any other
            // value leaves both as they were. Only one combo changes, so the other keeps its
            // constructor default of index 0.
            switch (templateID)
            {
                case (0): // 1-Cont Care Due
                    CorrTemplateDueDateComboBox.SelectedIndex = 0;
                    break;
                case (1): // 2-Cont Care Due
                    CorrTemplateDueDateComboBox.SelectedIndex = 1;
                    break;
                case (2): // 3-Cont Care Due
                    CorrTemplateDueDateComboBox.SelectedIndex = 2;
                    break;
                case (3): // 4-Cont Care Due
                    CorrTemplateDueDateComboBox.SelectedIndex = 3;
                    break;
                case (4): // 1-Cont Care R
                    CorrTemplateReminderComboBox.SelectedIndex = 3;
                    break;
                case (5): // 2-Cont Care R
                    CorrTemplateReminderComboBox.SelectedIndex = 4;
                    break;
                case (6): // 3-Cont Care R
                    CorrTemplateReminderComboBox.SelectedIndex = 5;
                    break;
                case (7): // 1-Apt R
                    CorrTemplateReminderComboBox.SelectedIndex = 0;
                    break;
                case (8): // 2-Apt R
                    CorrTemplateReminderComboBox.SelectedIndex = 1;
                    break;
                case (9): // 3-Apt R
                    CorrTemplateReminderComboBox.SelectedIndex = 2;
                    break;
            }        
        }
        /// <summary>
        /// Determines which of the two DaysBefore number up downs
        /// should be returned to be used by the upload.
        /// </summary>
        /// <param name="apptRange">Appointment Range bool</param>
        /// <returns>Days Before value</returns>
        private int GetDaysBefore(bool apptRange)
        {
            // Only the spinner for the chosen range is read. Both spinners allow 0 to 365, so the
            // cast from decimal to int cannot overflow.
            int count = -1;
            if (apptRange)
            {
                count = (int) DaysBeforeApptNumericUpDown.Value;
            }
            else
            {
                count = (int) DaysBeforeDueDateNumericUpDown.Value;
            }
            return count;
        }

        /// <summary>
        /// Loads the settings of a modified correspondence view when the 
        /// form is opened.
        /// </summary>
        private void LoadSettings(int filterID)
        {
            // recID must be set before the SetSelected helpers, because they all read
            // CorrTypesList[recID].
            recID = FindRecord(filterID);
            typeID = m_wSettings.CorrTypesList[recID].typeID;
            SetSelectedBillingTypes();
            SetSelectedPrimaryProviders();
            SetSelectedApptProviders();
            SetSelectedCcTypes();
            CorrNameTextBox.Text = m_wSettings.CorrTypesList[recID].corrName;

            // Changing this radio button runs AppointmentRadioButton_CheckedChanged, which enables
            // panels again. The branch below then disables the panel for the range that is not in
            // use.
            ApptRangeRadioButton.Checked = (bool)m_wSettings.CorrTypesList[recID].apptRange;
            if (ApptRangeRadioButton.Checked)
            {
                // The stored daysBefore must lie within the spinner range of 0 to 365, because
                // NumericUpDown.Value throws for values outside Minimum and Maximum.
                DaysBeforeApptNumericUpDown.Value = m_wSettings.CorrTypesList[recID].daysBefore;
                CcRangePanel.Enabled = false;
            }
            else
            {
                DaysBeforeDueDateNumericUpDown.Value = m_wSettings.CorrTypesList[recID].daysBefore;
                ApptRangePanel.Enabled = false;
            }
            // The CC attached text is set before the due date radio button. If ccRange is true,
            // ContinuingCareDueDateRadioButton_CheckedChanged then replaces this text with 'Only
            // Without'.
            CcAttachedComboBox.Text = (string)m_wSettings.CorrTypesList[recID].ccAttached;
            CcRangeRadioButton.Checked = (bool)m_wSettings.CorrTypesList[recID].ccRange;
            CcDueWhenComboBox.Text = (string)m_wSettings.CorrTypesList[recID].ccDueWhen;
            SetSelectedTemplateID(m_wSettings.CorrTypesList[recID].corrTemplate);
            ByAgeCheckBox.Checked = (bool)m_wSettings.CorrTypesList[recID].byAge;
            // Under and Over are both set from the same flag, so exactly one of them ends up
            // checked.
            UnderRadioButton.Checked = (bool)m_wSettings.CorrTypesList[recID].under;
            OverRadioButton.Checked = !(bool)m_wSettings.CorrTypesList[recID].under;
            // An age outside the spinner range of 0 to 99 is not applied, so the designer default
            // of 12 stays.
            if (m_wSettings.CorrTypesList[recID].age >= AgeNumericUpDown.Minimum &&
                m_wSettings.CorrTypesList[recID].age <= AgeNumericUpDown.Maximum)
            {
                AgeNumericUpDown.Value = m_wSettings.CorrTypesList[recID].age;
            }

        }
        /// <summary>
        /// Validates the users input to make sure everything needed to have a 
        /// viable upload is selected.
        /// </summary>
        /// <returns>Number of errors found</returns>
        private int ValidateSettings()
        {
            // Collects every problem before showing anything, so the user sees all messages in one
            // box. OkButton_Click only checks whether the returned count is zero.
            int errorCount = 0;
            string message = "";

            if (CorrNameTextBox.Text.Length < 1)
            {
                message += "A name must be selected for this view.\n";
                errorCount ++;
            }
            // Fails only when both combo box texts are empty.
            if (CcAttachedComboBox.Text.Length + CcDueWhenComboBox.Text.Length < 1)
            {
                message += "A Continuing Care Attached or Due Date option must be selected.\n";
                errorCount ++;
            }
            if (GetSelectedTemplateID() == -1)
            {
                message += "A template must be selected.\n";
                errorCount ++;
            }
            // The list checks pass whenever the 'All' box is checked, because GetSelectedItems
            // then returns 'ALL' even for an empty list.
            if (GetSelectedItems(BillingTypesListBox, BillingTypesCheckBox).Length < 1)
            {
                message += "At least one Billing type must be selected.\n";
                errorCount ++;
            }
            if (GetSelectedItems(CcTypesListBox, CcTypesCheckBox).Length < 1)
            {
                message += "At least one Continuing Care Type must be selected.\n";
                errorCount ++;
            }
            if (GetSelectedItems(PrimaryProvListBox, PrimaryProvCheckBox).Length < 1)
            {
                message += "At least one Primary Provider must be selected.\n";
                errorCount ++;
            }
            if (GetSelectedItems(ApptProvListBox, ApptProvCheckBox).Length < 1)
            {
                message += "At least one Appointment Provider must be selected.\n";
                errorCount ++;
            }

            if (errorCount > 0)
            {
                MessageBox.Show(message, "BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return errorCount;
        }

        /// <summary>
        /// Saves the correspondence filter settings as a new 
        /// correspondence view.
        /// </summary>
        /// <param name="cf">Correspondence filter record</param>
		private void SaveSettings(ref CorrespondenceFilters cf)
		{
            // Fills cf from the controls. typeID is the value LoadSettings copied, which is 0 for
            // a new filter; the caller then overwrites it.
            cf.typeID           = typeID;
            cf.corrName         = CorrNameTextBox.Text;
            cf.apptRange        = ApptRangeRadioButton.Checked;
            cf.daysBefore       = GetDaysBefore(ApptRangeRadioButton.Checked);
            cf.ccAttached       = CcAttachedComboBox.Text;
            cf.ccRange          = CcRangeRadioButton.Checked;
            cf.ccDueWhen        = CcDueWhenComboBox.Text;
            cf.corrTemplate     = GetSelectedTemplateID();
            cf.byAge            = ByAgeCheckBox.Checked;
            cf.under            = UnderRadioButton.Checked;
            cf.age              = (int) AgeNumericUpDown.Value;
            // Billing and CC types use their own formatters (list positions, and names before the
            // tab), both without a trailing comma. The provider lists go through GetSelectedItems
            // and keep the trailing comma.
            cf.billingTypes     = GetSelectedBillingTypes();
            cf.ccTypes          = GetSelectedCcTypes();
            cf.primaryProv      = GetSelectedItems(PrimaryProvListBox, PrimaryProvCheckBox);
            cf.apptProv         = GetSelectedItems(ApptProvListBox, ApptProvCheckBox);
            // Every save, including an edit, takes the next filter ID, so an edited entry's
            // filterID changes. For example, with lastFilterIDUsed at 4 the saved entry gets 5 and
            // the counter stays at 5.
            m_wSettings.lastFilterIDUsed ++;
            cf.filterID         = m_wSettings.lastFilterIDUsed;
		}

        /// <summary>
        /// If its a new record its added to the Settings otherwise the 
        /// specific record is retrieved and updated.
        /// </summary>
        private void SaveSettings()
        {
            // On the new path this fresh CorrespondenceFilters is filled and appended. On the edit
            // path it is replaced by the entry at recID and the fields are written into that
            // entry, so nothing is added to the list.
            CorrespondenceFilters cf = new CorrespondenceFilters();
            if (newCorrespondence)
            {
                SaveSettings(ref cf);
                // Set after the overload above, because that overload writes the typeID field,
                // which is 0 for a new filter.
                cf.typeID = GetNextTypeID();
                m_wSettings.CorrTypesList.Add(cf);
            }
            else
            {
                cf = m_wSettings.CorrTypesList[recID];
                SaveSettings(ref cf);
            }
        }

        /// <summary>
        /// Gets the selected billing types from the user and returns a comma
        /// delimited string that will then get stored in the xml file.
        /// </summary>
        /// <returns>Comma Delimited String</returns>
        private string GetSelectedBillingTypes()
        {
            // Returns 'ALL', or the selected positions joined by commas: positions 0 and 2 give
            // '0,2'. With nothing selected it returns an empty string.
            string selectedItems = "";
            if (BillingTypesCheckBox.Checked)
            {
                selectedItems = "ALL";
            }
            else
            {
                foreach (int v in BillingTypesListBox.SelectedIndices)
                {
                    selectedItems += v.ToString ();
                    selectedItems += ",";
                }
                selectedItems = selectedItems.TrimEnd (new char[] {','});
            }
            return selectedItems;
        }

        /// <summary>
        /// Gets the selected Cc types from the user and returns a comma
        /// delimited string that will then get stored in the xml file.
        /// </summary>
        /// <returns>Comma Delimited String</returns>
        private string GetSelectedCcTypes()
        {
            // Returns 'ALL', or the type names (the text before the first tab) joined by commas
            // with no trailing comma.
            string selectedItems = "";
            if (CcTypesCheckBox.Checked)
            {
                selectedItems = "ALL";
            }
            else
            {
                // Split on the same tab that PopulateCcTypesListBox puts between name and
                // description.
                string[] splitString;
                foreach (string s in CcTypesListBox.SelectedItems)
                {
                    splitString = s.Split (new char[] {'\t'});
                    selectedItems += splitString[0];
                    selectedItems += ",";
                }
                selectedItems = selectedItems.TrimEnd (new char[] {','});
            }
            return selectedItems;
        }

        /// <summary>
        /// Increments the TypeID which idenfities one or more records in the 
        /// XML file as a unique set.
        /// </summary>
        /// <returns></returns>
        private int GetNextTypeID()
        {
            // Starts at 0, so an empty list gives 1 and negative IDs are never chosen. For
            // example, typeIDs 2, 5 and 3 give 6.
            int currentHigh = 0;
            for (int i = 0; i < m_wSettings.CorrTypesList.Count; i++)
            {
                if (m_wSettings.CorrTypesList[i].typeID > currentHigh)
                {
                    currentHigh = m_wSettings.CorrTypesList[i].typeID;
                }
            }
            return currentHigh + 1;
        }
        /// <summary>
        /// If the user cancels, no settings are changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            // Closes without calling SaveSettings, so the shared settings are not touched.
            Close ();
        }

        /// <summary>
        /// If the user indicates they are done, the settings are validated, stored
        /// and the form is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // On any validation error the message box has already been shown, and the dialog stays
            // open so the user can correct the input.
            if (0 == ValidateSettings())
            {
                SaveSettings();
                Close ();
            }
        }

        /// <summary>
        /// Selects all of the items in the given listbox or removes the 
        ///  selected items.
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="b"></param>
        private void SelectAll(ListBox lb, bool b)
        {
            // Each SetSelected raises SelectedIndexChanged, so the matching 'All' handler runs
            // once per item. The check boxes respond to Click, not CheckedChanged, so when those
            // handlers set Checked they do not call back into SelectAll.
            for (int i = 0; i < lb.Items.Count; i++)
            {
                lb.SetSelected (i, b);
            }
            lb.Refresh ();
        }



        /// <summary>
        /// When the selection in the listbox changes, the 'All' checkbox 
        /// is checked only if every item is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BillingTypesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Comparing counts decides the 'All' state. An empty list has equal counts (0 and 0)
            // and so sets the box checked.
            if ((BillingTypesListBox.Items.Count == BillingTypesListBox.SelectedItems.Count))
            {
                BillingTypesCheckBox.Checked = true;
            }
            else
            {
                BillingTypesCheckBox.Checked = false;
            }
        }
        /// <summary>
        /// When the selection in the listbox changes, the 'All' checkbox 
        /// is checked only if every item is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CcTypesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Setting Checked from code does not raise Click, so this never triggers SelectAll for
            // the type list.
            if ((CcTypesListBox.Items.Count == CcTypesListBox.SelectedItems.Count))
            {
                CcTypesCheckBox.Checked = true;
            }
            else
            {
                CcTypesCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// When the selection in the listbox changes, the 'All' checkbox 
        /// is checked only if every item is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrimaryProvListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same count rule for the primary providers, which hold only class 0 records.
            if ((PrimaryProvListBox.Items.Count == PrimaryProvListBox.SelectedItems.Count))
            {
                PrimaryProvCheckBox.Checked = true;
            }
            else
            {
                PrimaryProvCheckBox.Checked = false;
            }
        }
        /// <summary>
        /// When the selection in the listbox changes, the 'All' checkbox 
        /// is checked only if every item is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApptProvListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same count rule for the appointment providers, which hold every provider record.
            if ((ApptProvListBox.Items.Count == ApptProvListBox.SelectedItems.Count))
            {
                ApptProvCheckBox.Checked = true;
            }
            else
            {
                ApptProvCheckBox.Checked = false;
            }
        }
        /// <summary>
        /// If the all checkbox gets checked, all elements in the Continuing Care
        /// Type listbox are selected. If all gets unchecked, those elements are
        /// deselected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CcTypesCheckBox_Click(object sender, System.EventArgs e)
        {
            // Click is raised after the check box has toggled, so Checked is already the new state
            // that the list should follow.
            SelectAll (CcTypesListBox, CcTypesCheckBox.Checked);
        }
        /// <summary>
        /// If the all checkbox gets checked, all elements in the Billing
        /// Type listbox are selected. If all gets unchecked, those elements are
        /// deselected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BillingTypesCheckBox_Click(object sender, System.EventArgs e)
        {
            SelectAll(BillingTypesListBox, BillingTypesCheckBox.Checked);
        }
         /// <summary>
         /// Selects or clears every primary provider to match the new 'All' state.
         /// </summary>
         private void PrimaryProvCheckBox_Click(object sender, System.EventArgs e)
        {
            SelectAll(PrimaryProvListBox, PrimaryProvCheckBox.Checked);			
        }

         /// <summary>
         /// Selects or clears every appointment provider to match the new 'All' state.
         /// </summary>
         private void ApptProvCheckBox_Click(object sender, System.EventArgs e)
         {
             SelectAll(ApptProvListBox, ApptProvCheckBox.Checked);
         }

        /// <summary>
        /// Both link labels share DisplayTemplate, which reads whichever template combo the range
        /// radio buttons make active.
        /// </summary>
        private void ViewEditReminderTemplateLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            DisplayTemplate();
        }

        /// <summary>
        /// Opens the browser and displays the ident continuing care due date
        /// card.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            DisplayTemplate();        
        }
        /// <summary>
        /// Opens the browser displaying the template that has been selected in
        /// eCentral.
        /// </summary>
        private void DisplayTemplate()
        {
            // Nothing opens when no template is chosen.
            int templateID = GetSelectedTemplateID();
            if (-1 == templateID)
            {
                return;
            }
            string goTo = "https://";
            string webServer;
            // Remaps the IDs before the final increment; IDs 0, 1 and 9 pass through unchanged.
            // Traced: reminder ID 7 becomes 4 and then 5, due date ID 2 becomes 6 and then 7, and
            // ID 0 ends as 1.
            switch (templateID)
            {
                case (2):
                    templateID = 6;
                    break;
                case (3):
                    templateID = 7;
                    break;
                case (4):
                    templateID = 2;
                    break;
                case (5):
                    templateID = 3;
                    break;
                case (6):
                    templateID = 8;
                    break;
                case (7):
                    templateID = 4;
                    break;
                case (8):
                    templateID = 5;
                    break;
            }
            templateID++;
            // The host comes from the IDENTPATH entry in the IDENT section, with the given default
            // host when no entry is found.
            webServer = RegFuncs.GetPrivateProfileEntry ("IDENT", "IDENTPATH", "portal.example");
            goTo += webServer;
            goTo += "/outside_login.jsp";
            goTo += "?user_name=";
            // User name and password are percent-escaped so that characters such as '&' or spaces
            // do not break the query string; a null value becomes empty.
            goTo += Uri.EscapeDataString(m_wSettings.WebSyncSettings.userID ?? "");
            goTo += "&password=";
            goTo += Uri.EscapeDataString(m_wSettings.WebSyncSettings.password ?? "");
            goTo += "&goto=/practice/correspondence/edit_cards.jsp&cardtype=";
            goTo += templateID.ToString();
            // Process.Start receives the URL itself rather than a program path.
            System.Diagnostics.Process.Start(goTo);
        }
        /// <summary>
        /// Opens the browser in the context sensitive help for the 
        /// edit correspondence. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string webServer;
            string goTo = "http://";
            // Uses m_wSettings.webServer over http, whereas DisplayTemplate uses the profile entry
            // over https.
            webServer = m_wSettings.webServer;
            goTo += webServer;
            goTo += "/outside_login.jsp";
            goTo += "?goto=ecentral_help";
            // %23 is a percent-encoded '#', so the anchor reaches the server inside the help_url
            // parameter instead of ending the URL.
            goTo += "&help_url=help/eCentral_Online_Help.htm%23WebSync_Setup_Wizard/WebSync/";
            goTo += "Correspondence/Edit_Correspondence.htm";
            System.Diagnostics.Process.Start(goTo);
        }
        /// <summary>
        /// Compares the displayed text, so these strings must stay identical to the designer items
        /// '&lt;ALL&gt;', 'Only With' and 'Only Without'. AppointmentRadioButton_CheckedChanged
        /// applies the same test.
        /// </summary>
        private void CcAttachedComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // ccattachedselect needs to be only withs
            if (CcAttachedComboBox.Text == "Only With" || 
                CcAttachedComboBox.Text == "<ALL>")
            {
                // only show this section when there is a chance of having a cc appt or cc due date
                CcTypeGroupBox.Enabled = true;
            }
            else
            {
                // if its set to withouts, the cc type focus is irrelavant
                CcTypeGroupBox.Enabled = false;
            }
        }

        #endregion

        #region Dispose / Initialize Component
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base form then
			// disposes its child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(EditCorrespondence));
            this.CorrNameLabel = new System.Windows.Forms.Label ();
            this.CorrNameTextBox = new System.Windows.Forms.TextBox ();
            this.NoteLabel = new System.Windows.Forms.Label ();
            this.CcRangePanel = new System.Windows.Forms.Panel ();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel ();
            this.CorrTemplateDueDateComboBox = new System.Windows.Forms.ComboBox ();
            this.SelectDueDateTemplateLabel = new System.Windows.Forms.Label ();
            this.DueDateLabel = new System.Windows.Forms.Label ();
            this.CcDueWhenComboBox = new System.Windows.Forms.ComboBox ();
            this.DaysBeforeDueDateLabel = new System.Windows.Forms.Label ();
            this.DaysBeforeDueDateNumericUpDown = new System.Windows.Forms.NumericUpDown ();
            this.CcRangeRadioButton = new System.Windows.Forms.RadioButton ();
            this.ApptRangePanel = new System.Windows.Forms.Panel ();
            this.ViewEditReminderTemplateLinkLabel = new System.Windows.Forms.LinkLabel ();
            this.CorrTemplateReminderComboBox = new System.Windows.Forms.ComboBox ();
            this.SelectReminderTemplateLabel = new System.Windows.Forms.Label ();
            this.CCAttachedLabel = new System.Windows.Forms.Label ();
            this.CcAttachedComboBox = new System.Windows.Forms.ComboBox ();
            this.DaysBeforeAppointmentLabel = new System.Windows.Forms.Label ();
            this.DaysBeforeApptNumericUpDown = new System.Windows.Forms.NumericUpDown ();
            this.ApptRangeRadioButton = new System.Windows.Forms.RadioButton ();
            this.CcTypesCheckBox = new System.Windows.Forms.CheckBox ();
            this.CcTypesListBox = new System.Windows.Forms.ListBox ();
            this.AppointmentLabel = new System.Windows.Forms.Label ();
            this.PrimaryLabel = new System.Windows.Forms.Label ();
            this.ApptProvCheckBox = new System.Windows.Forms.CheckBox ();
            this.PrimaryProvCheckBox = new System.Windows.Forms.CheckBox ();
            this.ApptProvListBox = new System.Windows.Forms.ListBox ();
            this.PrimaryProvListBox = new System.Windows.Forms.ListBox ();
            this.BillingTypesCheckBox = new System.Windows.Forms.CheckBox ();
            this.BillingTypesListBox = new System.Windows.Forms.ListBox ();
            this.ByAgePanel = new System.Windows.Forms.Panel ();
            this.AgeNumericUpDown = new System.Windows.Forms.NumericUpDown ();
            this.OverRadioButton = new System.Windows.Forms.RadioButton ();
            this.UnderRadioButton = new System.Windows.Forms.RadioButton ();
            this.ByAgeCheckBox = new System.Windows.Forms.CheckBox ();
            this.OkButton = new System.Windows.Forms.Button ();
            this.CnclButton = new System.Windows.Forms.Button ();
            this.HelpLinkLabel = new System.Windows.Forms.LinkLabel ();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox ();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox ();
            this.CcTypeGroupBox = new Rallato.Controls.RallatoGroupBox ();
            this.ProviderGroupBox = new Rallato.Controls.RallatoGroupBox ();
            this.rallatoGroupBox5 = new Rallato.Controls.RallatoGroupBox ();
            this.CcRangePanel.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.DaysBeforeDueDateNumericUpDown)).BeginInit ();
            this.ApptRangePanel.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.DaysBeforeApptNumericUpDown)).BeginInit ();
            this.ByAgePanel.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.AgeNumericUpDown)).BeginInit ();
            this.rallatoGroupBox1.SuspendLayout ();
            this.rallatoGroupBox2.SuspendLayout ();
            this.CcTypeGroupBox.SuspendLayout ();
            this.ProviderGroupBox.SuspendLayout ();
            this.rallatoGroupBox5.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // CorrNameLabel
            // 
            this.CorrNameLabel.AutoSize = true;
            this.CorrNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.CorrNameLabel.Location = new System.Drawing.Point (15, 19);
            this.CorrNameLabel.Name = "CorrNameLabel";
            this.CorrNameLabel.Size = new System.Drawing.Size (119, 13);
            this.CorrNameLabel.TabIndex = 0;
            this.CorrNameLabel.Text = "Correspondence Name:";
            // 
            // CorrNameTextBox
            // 
            this.CorrNameTextBox.Location = new System.Drawing.Point (150, 16);
            this.CorrNameTextBox.MaxLength = 256;
            this.CorrNameTextBox.Name = "CorrNameTextBox";
            this.CorrNameTextBox.Size = new System.Drawing.Size (435, 20);
            this.CorrNameTextBox.TabIndex = 0;
            // 
            // NoteLabel
            // 
            this.NoteLabel.AutoSize = true;
            this.NoteLabel.BackColor = System.Drawing.Color.Transparent;
            this.NoteLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.NoteLabel.Location = new System.Drawing.Point (44, 48);
            this.NoteLabel.MinimumSize = new System.Drawing.Size (650, 0);
            this.NoteLabel.Name = "NoteLabel";
            this.NoteLabel.Size = new System.Drawing.Size (650, 15);
            this.NoteLabel.TabIndex = 1;
            this.NoteLabel.Text = "NOTE: The Appointment and Continuing Care Range criteria will be used to calcul" +
                "ate future date ranges based on the upload date.";
            // 
            // CcRangePanel
            // 
            this.CcRangePanel.Controls.Add (this.linkLabel1);
            this.CcRangePanel.Controls.Add (this.CorrTemplateDueDateComboBox);
            this.CcRangePanel.Controls.Add (this.SelectDueDateTemplateLabel);
            this.CcRangePanel.Controls.Add (this.DueDateLabel);
            this.CcRangePanel.Controls.Add (this.CcDueWhenComboBox);
            this.CcRangePanel.Controls.Add (this.DaysBeforeDueDateLabel);
            this.CcRangePanel.Controls.Add (this.DaysBeforeDueDateNumericUpDown);
            this.CcRangePanel.Enabled = false;
            this.CcRangePanel.Location = new System.Drawing.Point (35, 198);
            this.CcRangePanel.Name = "CcRangePanel";
            this.CcRangePanel.Size = new System.Drawing.Size (182, 124);
            this.CcRangePanel.TabIndex = 3;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point (69, 104);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size (100, 13);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "View/Edit Template";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler (this.linkLabel1_LinkClicked);
            // 
            // CorrTemplateDueDateComboBox
            // 
            this.CorrTemplateDueDateComboBox.FormattingEnabled = true;
            this.CorrTemplateDueDateComboBox.Items.AddRange (new object[] {
            "1-Continuing Care Due",
            "2-Continuing Care Due",
            "3-Continuing Care Due",
            "4-Continuing Care Due"});
            this.CorrTemplateDueDateComboBox.Location = new System.Drawing.Point (3, 69);
            this.CorrTemplateDueDateComboBox.Name = "CorrTemplateDueDateComboBox";
            this.CorrTemplateDueDateComboBox.Size = new System.Drawing.Size (162, 21);
            this.CorrTemplateDueDateComboBox.TabIndex = 2;
            // 
            // SelectDueDateTemplateLabel
            // 
            this.SelectDueDateTemplateLabel.AutoSize = true;
            this.SelectDueDateTemplateLabel.Location = new System.Drawing.Point (0, 53);
            this.SelectDueDateTemplateLabel.Name = "SelectDueDateTemplateLabel";
            this.SelectDueDateTemplateLabel.Size = new System.Drawing.Size (87, 13);
            this.SelectDueDateTemplateLabel.TabIndex = 9;
            this.SelectDueDateTemplateLabel.Text = "Select Template:";
            // 
            // DueDateLabel
            // 
            this.DueDateLabel.AutoSize = true;
            this.DueDateLabel.Location = new System.Drawing.Point (98, 37);
            this.DueDateLabel.Name = "DueDateLabel";
            this.DueDateLabel.Size = new System.Drawing.Size (53, 13);
            this.DueDateLabel.TabIndex = 8;
            this.DueDateLabel.Text = "Due Date";
            // 
            // CcDueWhenComboBox
            // 
            this.CcDueWhenComboBox.FormattingEnabled = true;
            this.CcDueWhenComboBox.Items.AddRange (new object[] {
            "Future Due",
            "Past Due"});
            this.CcDueWhenComboBox.Location = new System.Drawing.Point (3, 29);
            this.CcDueWhenComboBox.Name = "CcDueWhenComboBox";
            this.CcDueWhenComboBox.Size = new System.Drawing.Size (89, 21);
            this.CcDueWhenComboBox.TabIndex = 1;
            // 
            // DaysBeforeDueDateLabel
            // 
            this.DaysBeforeDueDateLabel.AutoSize = true;
            this.DaysBeforeDueDateLabel.Location = new System.Drawing.Point (46, 5);
            this.DaysBeforeDueDateLabel.Name = "DaysBeforeDueDateLabel";
            this.DaysBeforeDueDateLabel.Size = new System.Drawing.Size (88, 13);
            this.DaysBeforeDueDateLabel.TabIndex = 2;
            this.DaysBeforeDueDateLabel.Text = "days before/after";
            // 
            // DaysBeforeDueDateNumericUpDown
            // 
            this.DaysBeforeDueDateNumericUpDown.Location = new System.Drawing.Point (3, 3);
            this.DaysBeforeDueDateNumericUpDown.Maximum = new decimal (new int[] {
            365,
            0,
            0,
            0});
            this.DaysBeforeDueDateNumericUpDown.Name = "DaysBeforeDueDateNumericUpDown";
            this.DaysBeforeDueDateNumericUpDown.Size = new System.Drawing.Size (44, 20);
            this.DaysBeforeDueDateNumericUpDown.TabIndex = 0;
            this.DaysBeforeDueDateNumericUpDown.Value = new decimal (new int[] {
            30,
            0,
            0,
            0});
            // 
            // CcRangeRadioButton
            // 
            this.CcRangeRadioButton.AutoSize = true;
            this.CcRangeRadioButton.Location = new System.Drawing.Point (15, 175);
            this.CcRangeRadioButton.Name = "CcRangeRadioButton";
            this.CcRangeRadioButton.Size = new System.Drawing.Size (149, 17);
            this.CcRangeRadioButton.TabIndex = 2;
            this.CcRangeRadioButton.Text = "Continuing Care Due Date";
            this.CcRangeRadioButton.UseVisualStyleBackColor = true;
            this.CcRangeRadioButton.CheckedChanged += new System.EventHandler (this.ContinuingCareDueDateRadioButton_CheckedChanged);
            // 
            // ApptRangePanel
            // 
            this.ApptRangePanel.Controls.Add (this.ViewEditReminderTemplateLinkLabel);
            this.ApptRangePanel.Controls.Add (this.CorrTemplateReminderComboBox);
            this.ApptRangePanel.Controls.Add (this.SelectReminderTemplateLabel);
            this.ApptRangePanel.Controls.Add (this.CCAttachedLabel);
            this.ApptRangePanel.Controls.Add (this.CcAttachedComboBox);
            this.ApptRangePanel.Controls.Add (this.DaysBeforeAppointmentLabel);
            this.ApptRangePanel.Controls.Add (this.DaysBeforeApptNumericUpDown);
            this.ApptRangePanel.Location = new System.Drawing.Point (35, 45);
            this.ApptRangePanel.Name = "ApptRangePanel";
            this.ApptRangePanel.Size = new System.Drawing.Size (182, 124);
            this.ApptRangePanel.TabIndex = 1;
            // 
            // ViewEditReminderTemplateLinkLabel
            // 
            this.ViewEditReminderTemplateLinkLabel.AutoSize = true;
            this.ViewEditReminderTemplateLinkLabel.Location = new System.Drawing.Point (69, 104);
            this.ViewEditReminderTemplateLinkLabel.Name = "ViewEditReminderTemplateLinkLabel";
            this.ViewEditReminderTemplateLinkLabel.Size = new System.Drawing.Size (100, 13);
            this.ViewEditReminderTemplateLinkLabel.TabIndex = 3;
            this.ViewEditReminderTemplateLinkLabel.TabStop = true;
            this.ViewEditReminderTemplateLinkLabel.Text = "View/Edit Template";
            this.ViewEditReminderTemplateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler (this.ViewEditReminderTemplateLinkLabel_LinkClicked);
            // 
            // CorrTemplateReminderComboBox
            // 
            this.CorrTemplateReminderComboBox.FormattingEnabled = true;
            this.CorrTemplateReminderComboBox.Items.AddRange (new object[] {
            "1-Appointment Reminder",
            "2-Appointment Reminder",
            "3-Appointment Reminder",
            "1-Continuing Care Reminder",
            "2-Continuing Care Reminder",
            "3-Continuing Care Reminder"});
            this.CorrTemplateReminderComboBox.Location = new System.Drawing.Point (3, 69);
            this.CorrTemplateReminderComboBox.Name = "CorrTemplateReminderComboBox";
            this.CorrTemplateReminderComboBox.Size = new System.Drawing.Size (162, 21);
            this.CorrTemplateReminderComboBox.TabIndex = 2;
            // 
            // SelectReminderTemplateLabel
            // 
            this.SelectReminderTemplateLabel.AutoSize = true;
            this.SelectReminderTemplateLabel.Location = new System.Drawing.Point (0, 53);
            this.SelectReminderTemplateLabel.Name = "SelectReminderTemplateLabel";
            this.SelectReminderTemplateLabel.Size = new System.Drawing.Size (87, 13);
            this.SelectReminderTemplateLabel.TabIndex = 4;
            this.SelectReminderTemplateLabel.Text = "Select Template:";
            // 
            // CCAttachedLabel
            // 
            this.CCAttachedLabel.AutoSize = true;
            this.CCAttachedLabel.Location = new System.Drawing.Point (98, 37);
            this.CCAttachedLabel.Name = "CCAttachedLabel";
            this.CCAttachedLabel.Size = new System.Drawing.Size (67, 13);
            this.CCAttachedLabel.TabIndex = 3;
            this.CCAttachedLabel.Text = "CC Attached";
            // 
            // CcAttachedComboBox
            // 
            this.CcAttachedComboBox.FormattingEnabled = true;
            this.CcAttachedComboBox.Items.AddRange (new object[] {
            "<ALL>",
            "Only With",
            "Only Without"});
            this.CcAttachedComboBox.Location = new System.Drawing.Point (3, 29);
            this.CcAttachedComboBox.Name = "CcAttachedComboBox";
            this.CcAttachedComboBox.Size = new System.Drawing.Size (89, 21);
            this.CcAttachedComboBox.TabIndex = 1;
            this.CcAttachedComboBox.SelectedIndexChanged += new System.EventHandler (this.CcAttachedComboBox_SelectedIndexChanged);
            // 
            // DaysBeforeAppointmentLabel
            // 
            this.DaysBeforeAppointmentLabel.AutoSize = true;
            this.DaysBeforeAppointmentLabel.Location = new System.Drawing.Point (46, 5);
            this.DaysBeforeAppointmentLabel.Name = "DaysBeforeAppointmentLabel";
            this.DaysBeforeAppointmentLabel.Size = new System.Drawing.Size (123, 13);
            this.DaysBeforeAppointmentLabel.TabIndex = 1;
            this.DaysBeforeAppointmentLabel.Text = "days before appointment";
            // 
            // DaysBeforeApptNumericUpDown
            // 
            this.DaysBeforeApptNumericUpDown.Location = new System.Drawing.Point (3, 3);
            this.DaysBeforeApptNumericUpDown.Maximum = new decimal (new int[] {
            365,
            0,
            0,
            0});
            this.DaysBeforeApptNumericUpDown.Name = "DaysBeforeApptNumericUpDown";
            this.DaysBeforeApptNumericUpDown.Size = new System.Drawing.Size (44, 20);
            this.DaysBeforeApptNumericUpDown.TabIndex = 0;
            this.DaysBeforeApptNumericUpDown.Value = new decimal (new int[] {
            30,
            0,
            0,
            0});
            // 
            // ApptRangeRadioButton
            // 
            this.ApptRangeRadioButton.AutoSize = true;
            this.ApptRangeRadioButton.Checked = true;
            this.ApptRangeRadioButton.Location = new System.Drawing.Point (15, 22);
            this.ApptRangeRadioButton.Name = "ApptRangeRadioButton";
            this.ApptRangeRadioButton.Size = new System.Drawing.Size (84, 17);
            this.ApptRangeRadioButton.TabIndex = 0;
            this.ApptRangeRadioButton.TabStop = true;
            this.ApptRangeRadioButton.Text = "Appointment";
            this.ApptRangeRadioButton.UseVisualStyleBackColor = true;
            this.ApptRangeRadioButton.CheckedChanged += new System.EventHandler (this.AppointmentRadioButton_CheckedChanged);
            // 
            // CcTypesCheckBox
            // 
            this.CcTypesCheckBox.AutoSize = true;
            this.CcTypesCheckBox.Checked = true;
            this.CcTypesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CcTypesCheckBox.Location = new System.Drawing.Point (15, 168);
            this.CcTypesCheckBox.Name = "CcTypesCheckBox";
            this.CcTypesCheckBox.Size = new System.Drawing.Size (37, 17);
            this.CcTypesCheckBox.TabIndex = 1;
            this.CcTypesCheckBox.Text = "All";
            this.CcTypesCheckBox.UseVisualStyleBackColor = true;
            this.CcTypesCheckBox.Click += new System.EventHandler (this.CcTypesCheckBox_Click);
            // 
            // CcTypesListBox
            // 
            this.CcTypesListBox.ColumnWidth = 50;
            this.CcTypesListBox.HorizontalScrollbar = true;
            this.CcTypesListBox.Location = new System.Drawing.Point (14, 28);
            this.CcTypesListBox.Name = "CcTypesListBox";
            this.CcTypesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.CcTypesListBox.Size = new System.Drawing.Size (207, 134);
            this.CcTypesListBox.TabIndex = 0;
            this.CcTypesListBox.SelectedIndexChanged += new System.EventHandler (this.CcTypesListBox_SelectedIndexChanged);
            // 
            // AppointmentLabel
            // 
            this.AppointmentLabel.AutoSize = true;
            this.AppointmentLabel.Location = new System.Drawing.Point (125, 23);
            this.AppointmentLabel.Name = "AppointmentLabel";
            this.AppointmentLabel.Size = new System.Drawing.Size (66, 13);
            this.AppointmentLabel.TabIndex = 5;
            this.AppointmentLabel.Text = "Appointment";
            // 
            // PrimaryLabel
            // 
            this.PrimaryLabel.AutoSize = true;
            this.PrimaryLabel.Location = new System.Drawing.Point (9, 23);
            this.PrimaryLabel.Name = "PrimaryLabel";
            this.PrimaryLabel.Size = new System.Drawing.Size (41, 13);
            this.PrimaryLabel.TabIndex = 4;
            this.PrimaryLabel.Text = "Primary";
            // 
            // ApptProvCheckBox
            // 
            this.ApptProvCheckBox.AutoSize = true;
            this.ApptProvCheckBox.Checked = true;
            this.ApptProvCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ApptProvCheckBox.Location = new System.Drawing.Point (127, 115);
            this.ApptProvCheckBox.Name = "ApptProvCheckBox";
            this.ApptProvCheckBox.Size = new System.Drawing.Size (37, 17);
            this.ApptProvCheckBox.TabIndex = 3;
            this.ApptProvCheckBox.Text = "All";
            this.ApptProvCheckBox.UseVisualStyleBackColor = true;
            this.ApptProvCheckBox.Click += new System.EventHandler (this.ApptProvCheckBox_Click);
            // 
            // PrimaryProvCheckBox
            // 
            this.PrimaryProvCheckBox.AutoSize = true;
            this.PrimaryProvCheckBox.Checked = true;
            this.PrimaryProvCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PrimaryProvCheckBox.Location = new System.Drawing.Point (13, 115);
            this.PrimaryProvCheckBox.Name = "PrimaryProvCheckBox";
            this.PrimaryProvCheckBox.Size = new System.Drawing.Size (37, 17);
            this.PrimaryProvCheckBox.TabIndex = 2;
            this.PrimaryProvCheckBox.Text = "All";
            this.PrimaryProvCheckBox.UseVisualStyleBackColor = true;
            this.PrimaryProvCheckBox.Click += new System.EventHandler (this.PrimaryProvCheckBox_Click);
            // 
            // ApptProvListBox
            // 
            this.ApptProvListBox.FormattingEnabled = true;
            this.ApptProvListBox.Location = new System.Drawing.Point (126, 40);
            this.ApptProvListBox.Name = "ApptProvListBox";
            this.ApptProvListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ApptProvListBox.Size = new System.Drawing.Size (95, 69);
            this.ApptProvListBox.TabIndex = 1;
            this.ApptProvListBox.SelectedIndexChanged += new System.EventHandler (this.ApptProvListBox_SelectedIndexChanged);
            // 
            // PrimaryProvListBox
            // 
            this.PrimaryProvListBox.FormattingEnabled = true;
            this.PrimaryProvListBox.Location = new System.Drawing.Point (12, 39);
            this.PrimaryProvListBox.Name = "PrimaryProvListBox";
            this.PrimaryProvListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.PrimaryProvListBox.Size = new System.Drawing.Size (95, 69);
            this.PrimaryProvListBox.TabIndex = 0;
            this.PrimaryProvListBox.SelectedIndexChanged += new System.EventHandler (this.PrimaryProvListBox_SelectedIndexChanged);
            // 
            // BillingTypesCheckBox
            // 
            this.BillingTypesCheckBox.AutoSize = true;
            this.BillingTypesCheckBox.Checked = true;
            this.BillingTypesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BillingTypesCheckBox.Location = new System.Drawing.Point (15, 198);
            this.BillingTypesCheckBox.Name = "BillingTypesCheckBox";
            this.BillingTypesCheckBox.Size = new System.Drawing.Size (37, 17);
            this.BillingTypesCheckBox.TabIndex = 3;
            this.BillingTypesCheckBox.Text = "All";
            this.BillingTypesCheckBox.UseVisualStyleBackColor = true;
            this.BillingTypesCheckBox.Click += new System.EventHandler (this.BillingTypesCheckBox_Click);
            // 
            // BillingTypesListBox
            // 
            this.BillingTypesListBox.FormattingEnabled = true;
            this.BillingTypesListBox.Location = new System.Drawing.Point (14, 28);
            this.BillingTypesListBox.Name = "BillingTypesListBox";
            this.BillingTypesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.BillingTypesListBox.Size = new System.Drawing.Size (207, 160);
            this.BillingTypesListBox.TabIndex = 2;
            this.BillingTypesListBox.SelectedIndexChanged += new System.EventHandler (this.BillingTypesListBox_SelectedIndexChanged);
            // 
            // ByAgePanel
            // 
            this.ByAgePanel.Controls.Add (this.AgeNumericUpDown);
            this.ByAgePanel.Controls.Add (this.OverRadioButton);
            this.ByAgePanel.Controls.Add (this.UnderRadioButton);
            this.ByAgePanel.Enabled = false;
            this.ByAgePanel.Location = new System.Drawing.Point (20, 47);
            this.ByAgePanel.Name = "ByAgePanel";
            this.ByAgePanel.Size = new System.Drawing.Size (200, 37);
            this.ByAgePanel.TabIndex = 4;
            // 
            // AgeNumericUpDown
            // 
            this.AgeNumericUpDown.Location = new System.Drawing.Point (133, 4);
            this.AgeNumericUpDown.Maximum = new decimal (new int[] {
            99,
            0,
            0,
            0});
            this.AgeNumericUpDown.Name = "AgeNumericUpDown";
            this.AgeNumericUpDown.Size = new System.Drawing.Size (37, 20);
            this.AgeNumericUpDown.TabIndex = 6;
            this.AgeNumericUpDown.Value = new decimal (new int[] {
            12,
            0,
            0,
            0});
            // 
            // OverRadioButton
            // 
            this.OverRadioButton.AutoSize = true;
            this.OverRadioButton.Location = new System.Drawing.Point (79, 4);
            this.OverRadioButton.Name = "OverRadioButton";
            this.OverRadioButton.Size = new System.Drawing.Size (48, 17);
            this.OverRadioButton.TabIndex = 5;
            this.OverRadioButton.Text = "Over";
            this.OverRadioButton.UseVisualStyleBackColor = true;
            // 
            // UnderRadioButton
            // 
            this.UnderRadioButton.AutoSize = true;
            this.UnderRadioButton.Checked = true;
            this.UnderRadioButton.Location = new System.Drawing.Point (18, 4);
            this.UnderRadioButton.Name = "UnderRadioButton";
            this.UnderRadioButton.Size = new System.Drawing.Size (54, 17);
            this.UnderRadioButton.TabIndex = 4;
            this.UnderRadioButton.TabStop = true;
            this.UnderRadioButton.Text = "Under";
            this.UnderRadioButton.UseVisualStyleBackColor = true;
            // 
            // ByAgeCheckBox
            // 
            this.ByAgeCheckBox.AutoSize = true;
            this.ByAgeCheckBox.Location = new System.Drawing.Point (20, 24);
            this.ByAgeCheckBox.Name = "ByAgeCheckBox";
            this.ByAgeCheckBox.Size = new System.Drawing.Size (182, 17);
            this.ByAgeCheckBox.TabIndex = 0;
            this.ByAgeCheckBox.Text = "Include Patient According to Age";
            this.ByAgeCheckBox.UseVisualStyleBackColor = true;
            this.ByAgeCheckBox.CheckedChanged += new System.EventHandler (this.PatientAgeCheckBox_CheckedChanged);
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point (579, 421);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size (75, 23);
            this.OkButton.TabIndex = 7;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler (this.OkButton_Click);
            // 
            // CnclButton
            // 
            this.CnclButton.Location = new System.Drawing.Point (666, 421);
            this.CnclButton.Name = "CnclButton";
            this.CnclButton.Size = new System.Drawing.Size (75, 23);
            this.CnclButton.TabIndex = 8;
            this.CnclButton.Text = "Cancel";
            this.CnclButton.UseVisualStyleBackColor = true;
            this.CnclButton.Click += new System.EventHandler (this.CancelButton_Click);
            // 
            // HelpLinkLabel
            // 
            this.HelpLinkLabel.AutoSize = true;
            this.HelpLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.HelpLinkLabel.Font = new System.Drawing.Font ("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpLinkLabel.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.help;
            this.HelpLinkLabel.LinkColor = System.Drawing.Color.Transparent;
            this.HelpLinkLabel.Location = new System.Drawing.Point (704, 9);
            this.HelpLinkLabel.Name = "HelpLinkLabel";
            this.HelpLinkLabel.Size = new System.Drawing.Size (22, 24);
            this.HelpLinkLabel.TabIndex = 9;
            this.HelpLinkLabel.TabStop = true;
            this.HelpLinkLabel.Text = "  ";
            this.HelpLinkLabel.VisitedLinkColor = System.Drawing.Color.Transparent;
            this.HelpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler (this.HelpLinkLabel_LinkClicked);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add (this.ByAgePanel);
            this.rallatoGroupBox1.Controls.Add (this.ByAgeCheckBox);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb (((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradient;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point (506, 314);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size (235, 100);
            this.rallatoGroupBox1.TabIndex = 6;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Select Age";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add (this.BillingTypesCheckBox);
            this.rallatoGroupBox2.Controls.Add (this.BillingTypesListBox);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb (((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradient;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point (506, 76);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size (235, 227);
            this.rallatoGroupBox2.TabIndex = 5;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Select Billing Type(s)";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // CcTypeGroupBox
            // 
            this.CcTypeGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.CcTypeGroupBox.Controls.Add (this.CcTypesCheckBox);
            this.CcTypeGroupBox.Controls.Add (this.CcTypesListBox);
            this.CcTypeGroupBox.GradientColor1 = System.Drawing.Color.FromArgb (((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.CcTypeGroupBox.GradientColor2 = System.Drawing.Color.White;
            this.CcTypeGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradient;
            this.CcTypeGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.CcTypeGroupBox.Location = new System.Drawing.Point (259, 76);
            this.CcTypeGroupBox.Name = "CcTypeGroupBox";
            this.CcTypeGroupBox.Size = new System.Drawing.Size (235, 195);
            this.CcTypeGroupBox.TabIndex = 3;
            this.CcTypeGroupBox.TabStop = false;
            this.CcTypeGroupBox.Text = "Select Continuing Care Type";
            this.CcTypeGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.CcTypeGroupBox.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.CcTypeGroupBox.UseBackgroundGradientInTitle = false;
            // 
            // ProviderGroupBox
            // 
            this.ProviderGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.ProviderGroupBox.Controls.Add (this.AppointmentLabel);
            this.ProviderGroupBox.Controls.Add (this.ApptProvListBox);
            this.ProviderGroupBox.Controls.Add (this.PrimaryLabel);
            this.ProviderGroupBox.Controls.Add (this.PrimaryProvListBox);
            this.ProviderGroupBox.Controls.Add (this.ApptProvCheckBox);
            this.ProviderGroupBox.Controls.Add (this.PrimaryProvCheckBox);
            this.ProviderGroupBox.GradientColor1 = System.Drawing.Color.FromArgb (((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.ProviderGroupBox.GradientColor2 = System.Drawing.Color.White;
            this.ProviderGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradient;
            this.ProviderGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.ProviderGroupBox.Location = new System.Drawing.Point (259, 277);
            this.ProviderGroupBox.Name = "ProviderGroupBox";
            this.ProviderGroupBox.Size = new System.Drawing.Size (235, 137);
            this.ProviderGroupBox.TabIndex = 4;
            this.ProviderGroupBox.TabStop = false;
            this.ProviderGroupBox.Text = "Select Provider";
            this.ProviderGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.ProviderGroupBox.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.ProviderGroupBox.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox5
            // 
            this.rallatoGroupBox5.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox5.Controls.Add (this.CcRangePanel);
            this.rallatoGroupBox5.Controls.Add (this.CcRangeRadioButton);
            this.rallatoGroupBox5.Controls.Add (this.ApptRangeRadioButton);
            this.rallatoGroupBox5.Controls.Add (this.ApptRangePanel);
            this.rallatoGroupBox5.GradientColor1 = System.Drawing.Color.FromArgb (((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox5.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox5.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradient;
            this.rallatoGroupBox5.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox5.Location = new System.Drawing.Point (12, 76);
            this.rallatoGroupBox5.Name = "rallatoGroupBox5";
            this.rallatoGroupBox5.Size = new System.Drawing.Size (235, 338);
            this.rallatoGroupBox5.TabIndex = 2;
            this.rallatoGroupBox5.TabStop = false;
            this.rallatoGroupBox5.Text = "Reminder Range";
            this.rallatoGroupBox5.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox5.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox5.UseBackgroundGradientInTitle = false;
            // 
            // EditCorrespondence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size (752, 453);
            this.Controls.Add (this.rallatoGroupBox5);
            this.Controls.Add (this.ProviderGroupBox);
            this.Controls.Add (this.CcTypeGroupBox);
            this.Controls.Add (this.rallatoGroupBox2);
            this.Controls.Add (this.rallatoGroupBox1);
            this.Controls.Add (this.HelpLinkLabel);
            this.Controls.Add (this.CnclButton);
            this.Controls.Add (this.OkButton);
            this.Controls.Add (this.NoteLabel);
            this.Controls.Add (this.CorrNameTextBox);
            this.Controls.Add (this.CorrNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
            this.Name = "EditCorrespondence";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebSync Wizard - Edit Correspondence";
            this.CcRangePanel.ResumeLayout (false);
            this.CcRangePanel.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.DaysBeforeDueDateNumericUpDown)).EndInit ();
            this.ApptRangePanel.ResumeLayout (false);
            this.ApptRangePanel.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.DaysBeforeApptNumericUpDown)).EndInit ();
            this.ByAgePanel.ResumeLayout (false);
            this.ByAgePanel.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.AgeNumericUpDown)).EndInit ();
            this.rallatoGroupBox1.ResumeLayout (false);
            this.rallatoGroupBox1.PerformLayout ();
            this.rallatoGroupBox2.ResumeLayout (false);
            this.rallatoGroupBox2.PerformLayout ();
            this.CcTypeGroupBox.ResumeLayout (false);
            this.CcTypeGroupBox.PerformLayout ();
            this.ProviderGroupBox.ResumeLayout (false);
            this.ProviderGroupBox.PerformLayout ();
            this.rallatoGroupBox5.ResumeLayout (false);
            this.rallatoGroupBox5.PerformLayout ();
            this.ResumeLayout (false);
            this.PerformLayout ();

        }
        #endregion
        #endregion
    }
}
