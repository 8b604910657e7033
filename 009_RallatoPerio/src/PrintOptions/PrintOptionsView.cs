/*
 * A modal Windows Forms dialog for report printing options: provider web address and email, print
 * preview, showing this dialog again, and the patient privacy flags. The caller must call
 * InjectPrintOptionsData, which fills the controls, and InjectNavigator before showing the form.
 * The form's load, activate, deactivate and close events go to the navigator. On OK the controls
 * are written back: the two provider fields to an INF file under the database path, and the check
 * boxes to the injected options object, whose Update is then called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.Shared.Nondb;
using Rallato.Perio.Common;

namespace Rallato.Perio.PrintOptions
{
    public class PrintOptionsView : System.Windows.Forms.Form
    {
        #region Instance Variables
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.TextBox WebAddressTB;
        public System.Windows.Forms.TextBox EMailTB;
        private System.Windows.Forms.Label WebAddressLbl;
        private System.Windows.Forms.Label EmailLbl;
        public System.Windows.Forms.CheckBox PrintCoverPageCB;
        public System.Windows.Forms.CheckBox PrintPreviewCB;
        private System.Windows.Forms.GroupBox ProviderInformationGB;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;
        public System.Windows.Forms.CheckBox DisplayPrintOptionsCB;
        private System.Windows.Forms.GroupBox PatientPrivacyGroupBox;
        public System.Windows.Forms.CheckBox HideSSNCB;
        public System.Windows.Forms.CheckBox HideBirthdayCB;
        public System.Windows.Forms.CheckBox HideChartNumberCB;
        /// <summary>
        /// Set by InjectPrintOptionsData; LoadControlsFromData, SaveControlsToData and the OK
        /// handler all use it, so it must be set before any of them runs.
        /// </summary>
        private IPrintOptionsData _optionsData = null;
        /// <summary>
        /// Used by the Load, Activated, Deactivate and Closed handlers, so it must be injected
        /// before the form is first shown.
        /// </summary>
        private PrintOptionsNavigator _navigator = null;
        #endregion

        #region Construction and Destruction
        public PrintOptionsView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // InitializeComponent never assigns components, so it stays null unless other code
                // sets it; the check skips the Dispose call in that case.
                if(components != null)
                {
					components.Dispose();
                }
			}

			base.Dispose( disposing );
        }

        public void InjectPrintOptionsData(
            Rallato.Perio.Common.IPrintOptionsData optionsData)
        {
            // The data is stored before loading because LoadControlsFromData reads the check box
            // values from this field.
            this._optionsData = optionsData;
            this.LoadControlsFromData();
        }

        public void InjectNavigator(PrintOptionsNavigator navigator)
        {
            // Passing the navigator already held is rejected, and on a first call passing null is
            // rejected the same way, because the field starts null.
            if(this._navigator == navigator)
            {
                throw new InvalidEnumArgumentException(
                    "IPrintOptionsNavigator parameter already sent with previous inject");
            }
            this._navigator = navigator;
        }
        #endregion

        #region Interface
        public void LoadControlsFromData()
        {
            // The two provider fields come from the GENERAL section through RegFuncs, with an
            // empty string as the default, and not from the options object.
            this.WebAddressTB.Text = RegFuncs.GetInfString(
                "GENERAL", "webAddress", "");
            this.EMailTB.Text = RegFuncs.GetInfString(
                "GENERAL", "email", "");
            this.PrintPreviewCB.Checked = this._optionsData.PrintPreview;
            this.DisplayPrintOptionsCB.Checked = this._optionsData.DisplayPrintOptions;
            this.HideSSNCB.Checked = this._optionsData.HideSSN;
            this.HideChartNumberCB.Checked = this._optionsData.HideChartNumber;
            this.HideBirthdayCB.Checked = this._optionsData.HideBirthday;
        }

        public void SaveControlsToData()
        {
            // Both values go to DTXDATA.INF in the database folder, in the same GENERAL section
            // and keys that LoadControlsFromData reads.
            RegFuncs.WriteIniString("GENERAL", "webAddress", this.WebAddressTB.Text,
                RegFuncs.GetDatabasePath() + "\\DTXDATA.INF");
            RegFuncs.WriteIniString("GENERAL", "email", this.EMailTB.Text, 
                RegFuncs.GetDatabasePath() + "\\DTXDATA.INF");
            this._optionsData.PrintPreview = this.PrintPreviewCB.Checked;
            // The cover page box is hidden and disabled, so this writes whatever state the box
            // has, which unchanged is unchecked.
            this._optionsData.PrintCoverPage = this.PrintCoverPageCB.Checked;
            this._optionsData.DisplayPrintOptions = this.DisplayPrintOptionsCB.Checked;
            this._optionsData.HideSSN = this.HideSSNCB.Checked;
            this._optionsData.HideChartNumber = this.HideChartNumberCB.Checked;
            this._optionsData.HideBirthday = this.HideBirthdayCB.Checked;
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.WebAddressTB = new System.Windows.Forms.TextBox();
            this.EMailTB = new System.Windows.Forms.TextBox();
            this.WebAddressLbl = new System.Windows.Forms.Label();
            this.EmailLbl = new System.Windows.Forms.Label();
            this.PrintCoverPageCB = new System.Windows.Forms.CheckBox();
            this.PrintPreviewCB = new System.Windows.Forms.CheckBox();
            this.ProviderInformationGB = new System.Windows.Forms.GroupBox();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.DisplayPrintOptionsCB = new System.Windows.Forms.CheckBox();
            this.PatientPrivacyGroupBox = new System.Windows.Forms.GroupBox();
            this.HideBirthdayCB = new System.Windows.Forms.CheckBox();
            this.HideChartNumberCB = new System.Windows.Forms.CheckBox();
            this.HideSSNCB = new System.Windows.Forms.CheckBox();
            this.ProviderInformationGB.SuspendLayout();
            this.PatientPrivacyGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // WebAddressTB
            // 
            this.WebAddressTB.Location = new System.Drawing.Point(90, 23);
            this.WebAddressTB.Name = "WebAddressTB";
            this.WebAddressTB.Size = new System.Drawing.Size(160, 20);
            this.WebAddressTB.TabIndex = 1;
            // 
            // EMailTB
            // 
            this.EMailTB.Location = new System.Drawing.Point(90, 48);
            this.EMailTB.Name = "EMailTB";
            this.EMailTB.Size = new System.Drawing.Size(160, 20);
            this.EMailTB.TabIndex = 3;
            // 
            // WebAddressLbl
            // 
            this.WebAddressLbl.AutoSize = true;
            this.WebAddressLbl.Location = new System.Drawing.Point(6, 26);
            this.WebAddressLbl.Name = "WebAddressLbl";
            this.WebAddressLbl.Size = new System.Drawing.Size(74, 13);
            this.WebAddressLbl.TabIndex = 0;
            this.WebAddressLbl.Text = "&Web Address:";
            // 
            // EmailLbl
            // 
            this.EmailLbl.AutoSize = true;
            this.EmailLbl.Location = new System.Drawing.Point(6, 48);
            this.EmailLbl.Name = "EmailLbl";
            this.EmailLbl.Size = new System.Drawing.Size(35, 13);
            this.EmailLbl.TabIndex = 2;
            this.EmailLbl.Text = "&Email:";
            // 
            // PrintCoverPageCB
            //
            this.PrintCoverPageCB.Enabled = false;
            this.PrintCoverPageCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PrintCoverPageCB.Location = new System.Drawing.Point(21, 252);
            this.PrintCoverPageCB.Name = "PrintCoverPageCB";
            this.PrintCoverPageCB.Size = new System.Drawing.Size(107, 17);
            this.PrintCoverPageCB.TabIndex = 2;
            this.PrintCoverPageCB.Text = "Print &Cover Page";
            this.PrintCoverPageCB.Visible = false;
            // 
            // PrintPreviewCB
            // 
            this.PrintPreviewCB.Checked = true;
            this.PrintPreviewCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PrintPreviewCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PrintPreviewCB.Location = new System.Drawing.Point(21, 202);
            this.PrintPreviewCB.Name = "PrintPreviewCB";
            this.PrintPreviewCB.Size = new System.Drawing.Size(268, 17);
            this.PrintPreviewCB.TabIndex = 1;
            this.PrintPreviewCB.Text = "&Print Preview";
            // 
            // ProviderInformationGB
            // 
            this.ProviderInformationGB.Controls.Add(this.WebAddressLbl);
            this.ProviderInformationGB.Controls.Add(this.WebAddressTB);
            this.ProviderInformationGB.Controls.Add(this.EmailLbl);
            this.ProviderInformationGB.Controls.Add(this.EMailTB);
            this.ProviderInformationGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ProviderInformationGB.Location = new System.Drawing.Point(12, 12);
            this.ProviderInformationGB.Name = "ProviderInformationGB";
            this.ProviderInformationGB.Size = new System.Drawing.Size(267, 84);
            this.ProviderInformationGB.TabIndex = 0;
            this.ProviderInformationGB.TabStop = false;
            this.ProviderInformationGB.Text = "Provider Information";
            // 
            // OKBtn
            // 
            this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKBtn.Location = new System.Drawing.Point(132, 248);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 4;
            this.OKBtn.Text = "OK";
            this.OKBtn.Click += new System.EventHandler(this.m_btnPrint_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(213, 248);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // DisplayPrintOptionsCB
            // 
            this.DisplayPrintOptionsCB.Checked = true;
            this.DisplayPrintOptionsCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DisplayPrintOptionsCB.Location = new System.Drawing.Point(21, 225);
            this.DisplayPrintOptionsCB.Name = "DisplayPrintOptionsCB";
            this.DisplayPrintOptionsCB.Size = new System.Drawing.Size(287, 17);
            this.DisplayPrintOptionsCB.TabIndex = 3;
            this.DisplayPrintOptionsCB.Text = "&Display Print Options each time any report is printed";
            // 
            // PatientPrivacyGroupBox
            // 
            this.PatientPrivacyGroupBox.Controls.Add(this.HideBirthdayCB);
            this.PatientPrivacyGroupBox.Controls.Add(this.HideChartNumberCB);
            this.PatientPrivacyGroupBox.Controls.Add(this.HideSSNCB);
            this.PatientPrivacyGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PatientPrivacyGroupBox.Location = new System.Drawing.Point(12, 102);
            this.PatientPrivacyGroupBox.Name = "PatientPrivacyGroupBox";
            this.PatientPrivacyGroupBox.Size = new System.Drawing.Size(267, 92);
            this.PatientPrivacyGroupBox.TabIndex = 6;
            this.PatientPrivacyGroupBox.TabStop = false;
            this.PatientPrivacyGroupBox.Text = "Patient Privacy";
            // 
            // HideBirthdayCB
            // 
            this.HideBirthdayCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.HideBirthdayCB.Location = new System.Drawing.Point(9, 60);
            this.HideBirthdayCB.Name = "HideBirthdayCB";
            this.HideBirthdayCB.Size = new System.Drawing.Size(229, 24);
            this.HideBirthdayCB.TabIndex = 2;
            this.HideBirthdayCB.Text = "Hide Patient &Birthdate";
            this.HideBirthdayCB.UseVisualStyleBackColor = true;
            // 
            // HideChartNumberCB
            // 
            this.HideChartNumberCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.HideChartNumberCB.Location = new System.Drawing.Point(9, 39);
            this.HideChartNumberCB.Name = "HideChartNumberCB";
            this.HideChartNumberCB.Size = new System.Drawing.Size(229, 24);
            this.HideChartNumberCB.TabIndex = 1;
            this.HideChartNumberCB.Text = "Hide Patient Chart &Number";
            this.HideChartNumberCB.UseVisualStyleBackColor = true;
            // 
            // HideSSNCB
            // 
            this.HideSSNCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.HideSSNCB.Location = new System.Drawing.Point(9, 19);
            this.HideSSNCB.Name = "HideSSNCB";
            this.HideSSNCB.Size = new System.Drawing.Size(229, 24);
            this.HideSSNCB.TabIndex = 0;
            this.HideSSNCB.Text = "&Hide Patient SSN";
            this.HideSSNCB.UseVisualStyleBackColor = true;
            // 
            // PrintOptionsView
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(307, 282);
            this.ControlBox = false;
            this.Controls.Add(this.PatientPrivacyGroupBox);
            this.Controls.Add(this.DisplayPrintOptionsCB);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.ProviderInformationGB);
            this.Controls.Add(this.PrintCoverPageCB);
            this.Controls.Add(this.PrintPreviewCB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "PrintOptionsView";
            this.ShowInTaskbar = false;
            this.Text = "Print Options";
            this.Deactivate += new System.EventHandler(this.PrintOptionsView_Deactivate);
            this.Closed += new System.EventHandler(this.PrintOptionsView_Closed);
            this.Activated += new System.EventHandler(this.PrintOptionsView_Activated);
            this.Load += new System.EventHandler(this.PrintOptionsView_Load);
            this.ProviderInformationGB.ResumeLayout(false);
            this.ProviderInformationGB.PerformLayout();
            this.PatientPrivacyGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void m_btnPrint_Click(object sender, System.EventArgs e)
        {
            // Saving must come before Update so the options object holds the edited values when it
            // persists them.
            this.SaveControlsToData();
            this._optionsData.Update();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        public IntPtr ViewHandle
        {
            get
            {
                // Reading Handle on a disposed form throws ObjectDisposedException, so a zero
                // pointer is returned instead.
                if(this.IsDisposed)
                {
                    return IntPtr.Zero;
                }
                return this.Handle;
            }
        }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void PrintOptionsView_Load(object sender, System.EventArgs e)
        {
            // Load and Activated both notify the navigator, so on first display Activate runs
            // twice.
            this._navigator.Activate();
        }

        private void PrintOptionsView_Activated(object sender, System.EventArgs e)
        {
            this._navigator.Activate();
        }

        private void PrintOptionsView_Deactivate(object sender, System.EventArgs e)
        {
            this._navigator.Deactivate();
        }

        private void PrintOptionsView_Closed(object sender, System.EventArgs e)
        {
            this._navigator.Close();
        }

        public void PressOKButton()
        {
            // The handler uses neither argument, so passing nulls works for programmatic presses.
            this.m_btnPrint_Click(null, null);
        }

        public void PressCancelButton()
        {
            this.m_btnCancel_Click(null, null);
        }

        public bool PrintPreviewCheckbox()
        {
            // Flips the box and returns the new state; for example, a checked box becomes
            // unchecked and false is returned.
            this.PrintPreviewCB.Checked = ! this.PrintPreviewCB.Checked;
            return this.PrintPreviewCB.Checked;
        }

        public bool PrintCoverPageCheckbox()
        {
            // Leaves the hidden cover page box unchanged and always reports it as unchecked.
            return false;
        }

        public bool DisplayPrintOptionsCheckbox()
        {
            this.DisplayPrintOptionsCB.Checked = ! this.DisplayPrintOptionsCB.Checked;
            return this.DisplayPrintOptionsCB.Checked;
        }
    }
}
