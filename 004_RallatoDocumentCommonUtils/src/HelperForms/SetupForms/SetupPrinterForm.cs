/*
 * A modal dialog that lets a user with the right permission choose the default printer, a picture
 * scaling mode and whether footers print, and stores the choices in DCSettingsManager.Printer.
 * Launch checks the permission and then builds the form, whose constructor loads the current
 * settings into the controls. It shows the form and writes the settings back only when the dialog
 * returns OK. The list selection decides whether OK is enabled, and ProcessMnemonic maps the
 * access-key characters straight to the controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Shared.Legacy;
using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    public partial class SetupPrinterForm : Rallato.Controls.RallatoForm
    {
        #region Constructors

        /// <summary>
        /// Private, so callers go through Launch, which checks rights before the form is built.
        /// </summary>
        private SetupPrinterForm() : base()
        {
            InitializeComponent();

            // Populate must run after InitializeComponent because it writes into the controls
            // created there. Its list selection also fires SelectedIndexChanged, which enables the
            // OK button that the designer starts disabled.
            Populate();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the form if the user has rights to change the default printer.
        /// </summary>
        public static void Launch()
        {
            if (Password.CheckRights(Password.EPermission.ChangeDefaultPrinter))
            {
                SetupPrinterForm theSetupPrinterForm = new SetupPrinterForm();
                if (theSetupPrinterForm.ShowDialog() == DialogResult.OK)
                {
                    theSetupPrinterForm.ApplySettings();
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Any scaling state other than Fit to Page or Actual Size is saved as OneThirdPage,
        /// including the case where no radio button is checked.
        /// </summary>
        private void ApplySettings()
        {
            if (fit2PageRadioButton.Checked)
            {
                DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.Fit2Page;
            }
            else if (actualSizeRadioButton.Checked)
            {
                DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.ActualSize;
            }
            else
            {
                DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.OneThirdPage;
            }

            // Falls back to the placeholder entry so SelectedItem is not null before ToString. In
            // that case the placeholder text itself is stored as the printer name.
            if (printersListBox.SelectedIndex == -1) { printersListBox.SelectedItem = "<Default Printer>"; }

            DCSettingsManager.Printer.DefaultPrinterName = printersListBox.SelectedItem.ToString();
            DCSettingsManager.Printer.IncludeFooter = footersCheckBox.Checked;
        }

        private void Populate()
        {
            // Unknown stored values fall through default to Fit to Page.
            switch (DCSettingsManager.Printer.PageLayoutSettings)
            {
                case EDCPrinterPageLayoutSettings.Fit2Page:
                default:
                    this.fit2PageRadioButton.Checked = true;
                    break;
                case EDCPrinterPageLayoutSettings.ActualSize:
                    this.actualSizeRadioButton.Checked = true;
                    break;
                case EDCPrinterPageLayoutSettings.OneThirdPage:
                    this.thridPageRadioButton.Checked = true;
                    break;
            }

            // The placeholder goes in first, ahead of the installed printers in enumeration order.
            this.printersListBox.Items.Add("<Default Printer>");
            foreach (String printerName in PrinterSettings.InstalledPrinters)
            {
                this.printersListBox.Items.Add(printerName);
            }

            // If the saved name matches no entry, for example a printer that is no longer
            // installed, nothing is selected and the code falls back to the placeholder below.
            this.printersListBox.SelectedItem = DCSettingsManager.Printer.DefaultPrinterName;
            if (printersListBox.SelectedIndex == -1 && printersListBox.Items.Count > 0)
            {
                printersListBox.SelectedItem = "<Default Printer>";
            }

            this.footersCheckBox.Checked = DCSettingsManager.Printer.IncludeFooter;
        }

        #endregion

        #region Event Handlers

        private void printersListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK stays enabled only while some entry is selected.
            theOkayButton.Enabled = printersListBox.SelectedIndex != -1;
        }

        #endregion

        #region Overloaded Methods
        
        /// <summary>
        /// Handles the access keys shown in the captions (S, P, 3, A, F) directly. Returning true
        /// marks the key as consumed, and any other character reports false.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            bool returnValue = true;
            switch (charCode)
            {
                case 'S':
                case 's':
                    printersListBox.Focus();
                    break;
                case 'P':
                case 'p':
                    fit2PageRadioButton.Checked = true;
                    fit2PageRadioButton.Focus();
                    break;
                case '3':
                    thridPageRadioButton.Checked = true;
                    thridPageRadioButton.Focus();
                    break;
                case 'A':
                case 'a':
                    actualSizeRadioButton.Checked = true;
                    break;
                case 'F':
                case 'f':
                    // F toggles the footer box rather than only focusing it.
                    if (footersCheckBox.CheckState == CheckState.Checked) { footersCheckBox.CheckState = CheckState.Unchecked; }
                    else
                    {
                        footersCheckBox.CheckState = CheckState.Checked;
                    }
                    footersCheckBox.Focus();
                    break;
                default:
                    returnValue = false;
                    break;
            }
            return returnValue;

        }

        #endregion
    }
}
