/*
 * Runs a modal dialog that edits a DocumentFilter's document categories, date range and, for
 * patient filters, the extra attachment types. Launch stores the filter in a static field before
 * building the form, because the constructor reads that field to title the window. Setup then
 * copies the filter into the controls, and ApplyChangesToFilter writes them back only when the
 * dialog closes with OK. The event handlers share the m_problems flags, and the OK button is
 * enabled only while no flag is set. The "all types" check box and the list box handlers detach
 * each other while they change each other's state, so neither re-enters the other.
 */
using System ;
using System.Collections.Generic;
using System.ComponentModel ;
using System.Drawing ;
using System.Windows.Forms ;

using Rallato.Controls ;
using Rallato.Common.Documents ;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.HelperForms
{
	public class FilterSetupForm : RallatoForm
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1 ;
        private System.Windows.Forms.ListBox listBox1 ;
        private Rallato.Controls.RallatoGroupBox includeAdditionAttachmentGroupBox;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox2 ;
        private System.Windows.Forms.Button theOkButton ;
        private System.Windows.Forms.Button theCancelButton ;
        private Rallato.Controls.RallatoDateRangePickerControl rallatoDateRangePickerControl1;
        private Rallato.Controls.RallatoErrorProvider rallatoErrorProvider1;
        private CheckBox dentalCheckBox;
        private CheckBox referredByCheckBox;
        private CheckBox referredToCheckBox ;
        private CheckBox employerCheckBox;
        private CheckBox providerCheckBox;
        private CheckBox medicalCheckBox;
        private CheckBox saveAsDefaultCheckBox;
        private CheckBox checkBox1;

        #region Member Fields
        private FilterSetupForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Stays "Unknown" for any FilterType without a case below. For example, Company gives
            // the title "View By Employer Filter".
            string theText = "Unknown" ;

            // Reads the static m_Filter, so Launch must assign it before constructing the form.
            switch (m_Filter.FilterType)
            {
                case EAttachmentEntityType.Patient :
                    theText = "Patient";
                    break ;
                case EAttachmentEntityType.Provider :
                    theText = "Provider / Staff";
                    break ;
                case EAttachmentEntityType.Company :
                    theText = "Employer";
                    break ;
                case EAttachmentEntityType.ReferredBy :
                    theText = "Referred BY";
                    break ;
                case EAttachmentEntityType.ReferredTo :
                    theText = "Referred TO";
                    break ;
                case EAttachmentEntityType.InsuranceMedical :
                    theText = "Medical Insurance";
                    break ;
                case EAttachmentEntityType.InsuranceDental :
                    theText = "Dental Insurance";
                    break ;
                case EAttachmentEntityType.Unfiled :
                    theText = "Unfiled";
                    break ;
                case EAttachmentEntityType.Invalid :
                    theText = "Invalid";
                    break ;
            }

            Text = "View By " + theText + " Filter" ;
        }
        #endregion Member Fields
	
        #region Main User Interface
        #region Class Methods
        public static void Launch(DocumentFilter filter)
        {
            // Must come before the constructor call on the next line, which reads m_Filter.
            m_Filter = filter ;
            FilterSetupForm theFilterSetupForm = new FilterSetupForm() ;
            theFilterSetupForm.Setup(filter) ;
            if (theFilterSetupForm.ShowDialog() == DialogResult.OK)
            {
                theFilterSetupForm.ApplyChangesToFilter(filter) ;
                // Runs after ApplyChangesToFilter, so the saved default includes the edits just
                // made.
                if (theFilterSetupForm.saveAsDefaultCheckBox.Checked == true) filter.SaveAsDefault() ;
                
            }
            return ;
        }

        /// <summary>
        /// Each bit records one validation problem. Problems combine with OR and clear with
        /// AND-NOT, and zero means OK may be pressed.
        /// </summary>
        [Flags]
		private enum EBadThings : byte
		{
			NoBadThings = 0,
			NoCategorySelected = 0x1,
			BadDateRange = 0x2,
			BadTextBoxRange = 0x4,
		}

        #endregion Class Methods

        #region Methods
        private void Setup(DocumentFilter filter)
        {
            this.listBox1.DataSource = filter.Manager.Categories ;
            this.listBox1.DisplayMember = "Description" ;

            // The handler is detached while clearing the selection, so that emptying the list does
            // not run the validation handler on this reset.
            if (filter.Categories.Length > 0)
            {
                listBox1.SelectedIndexChanged -= new EventHandler(this.listBox1_SelectedIndexChanged);
                this.listBox1.SelectedItems.Clear() ;
                listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
            }
            // When the filter holds every category, checking checkBox1 fires
            // checkBox1_CheckedChanged, which selects every item. This also applies when both the
            // filter and the list are empty.
            if (filter.Categories.Length == this.listBox1.Items.Count)
            {
                this.checkBox1.Checked = true ;
            }
            else
            {
                foreach (DCDocumentCategory theCategory in filter.Categories)
                {
                    // The list is MultiSimple, so each Add extends the selection rather than
                    // replacing it.
                    this.listBox1.SelectedItems.Add(theCategory) ;
                }
            }

            rallatoDateRangePickerControl1.FromDate = filter.FromDate ;
            rallatoDateRangePickerControl1.ToDate = filter.ToDate ;

            switch (filter.FilterType)
            {
                case EAttachmentEntityType.Patient :
                    this.includeAdditionAttachmentGroupBox.Enabled = true ;
                    this.includeAdditionAttachmentGroupBox.Visible = true ;
                    break ;
                default:
                    this.includeAdditionAttachmentGroupBox.Enabled = false ;
                    this.includeAdditionAttachmentGroupBox.Visible = false ;
                    break ;
            }

            // Each check box mirrors one flag bit. They are set even when the group box is hidden,
            // so ApplyChangesToFilter writes the same bits back unchanged.
            providerCheckBox.Checked = ((filter.AdditionalAttachmentsTypes & EAdditionalPatientAttachmentTypes.PatientsProvider) != 0) ;
            employerCheckBox.Checked = ((filter.AdditionalAttachmentsTypes & EAdditionalPatientAttachmentTypes.PatientsEmployer) != 0) ;
            referredToCheckBox.Checked = ((filter.AdditionalAttachmentsTypes & EAdditionalPatientAttachmentTypes.PatientsReferralSource) != 0) ;
            referredByCheckBox.Checked = ((filter.AdditionalAttachmentsTypes & EAdditionalPatientAttachmentTypes.PatientsReferredByDestination) != 0) ;
            dentalCheckBox.Checked = ((filter.AdditionalAttachmentsTypes & EAdditionalPatientAttachmentTypes.PatientsDentalInsurance) != 0) ;
            medicalCheckBox.Checked = ((filter.AdditionalAttachmentsTypes & EAdditionalPatientAttachmentTypes.PatientsMedicalInsurance) != 0) ;
        }

        private void ApplyChangesToFilter(DocumentFilter filter)
        {
            // Suspends events so the several property assignments below do not each raise their
            // own notification. ResumeEvents runs after the catch, so it still runs if an
            // assignment throws.
            filter.SuspendEvents();
            try
            {
                // Categories are gathered in the list's order, which is sorted, not in the order
                // they were selected.
                List<DCDocumentCategory> theCategories = new List<DCDocumentCategory>();
                foreach(DCDocumentCategory cat in listBox1.SelectedItems)
                {
                    theCategories.Add(cat);
                }
                filter.Categories = theCategories.ToArray();
                filter.ToDate = rallatoDateRangePickerControl1.ToDate ;
                filter.FromDate = rallatoDateRangePickerControl1.FromDate ;
                // Starts from no bits set and ORs in one bit per checked box. For example,
                // Provider and Dental checked give PatientsProvider | PatientsDentalInsurance.
                EAdditionalPatientAttachmentTypes theAdditionalTypes = (EAdditionalPatientAttachmentTypes) 0 ;

                if (providerCheckBox.Checked == true)
                    theAdditionalTypes |= EAdditionalPatientAttachmentTypes.PatientsProvider  ;
                if (employerCheckBox.Checked== true)
                    theAdditionalTypes |= EAdditionalPatientAttachmentTypes.PatientsEmployer ;
                if (referredToCheckBox.Checked == true)
                    theAdditionalTypes |= EAdditionalPatientAttachmentTypes.PatientsReferralSource  ;
                if (referredByCheckBox.Checked == true)
                    theAdditionalTypes |= EAdditionalPatientAttachmentTypes.PatientsReferredByDestination  ;
                if (dentalCheckBox.Checked == true)
                    theAdditionalTypes |= EAdditionalPatientAttachmentTypes.PatientsDentalInsurance ;
                if (medicalCheckBox.Checked== true)
                    theAdditionalTypes |= EAdditionalPatientAttachmentTypes.PatientsMedicalInsurance ;

                filter.AdditionalAttachmentsTypes = theAdditionalTypes ;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error applying filter changes :" + e.Message) ; 
            }
            filter.ResumeEvents();
            return ;
        }
		#endregion Methods
		#region Event Handlers
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
            // Detached during the bulk change. Otherwise each intermediate selection would run the
            // list handler, which unchecks checkBox1 when not all items are selected.
            this.listBox1.SelectedIndexChanged -= new EventHandler(this.listBox1_SelectedIndexChanged) ;
            if (checkBox1.Checked == false )
            {
                // On uncheck, the first item stays selected so the list is never left empty, which
                // would flag NoCategorySelected.
                this.listBox1.ClearSelected() ;
                if (this.listBox1.Items.Count > 0)
                    listBox1.SelectedIndex = 0 ;
            }
            else
            {
                int theDocCountInt = this.listBox1.Items.Count ;
                for (int theDocCountIndex = 0; theDocCountIndex < theDocCountInt; ++theDocCountIndex)
                {
                    // Adds only the items not already selected.
                    if (this.listBox1.SelectedItems.Contains(this.listBox1.Items[theDocCountIndex]) == false)
                        this.listBox1.SelectedItems.Add(this.listBox1.Items[theDocCountIndex]) ;
                }
            }
            this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged) ;
            // Clears the category problem only when something ended up selected. When the list has
            // no items, the flag is left as it was.
            if (this.listBox1.SelectedItems.Count > 0)
            {
                this.rallatoErrorProvider1.SetError(this.listBox1, "");
                this.m_problems &= ~EBadThings.NoCategorySelected;
            }
            // Enabled only when every problem bit is clear.
            this.theOkButton.Enabled = (this.m_problems == EBadThings.NoBadThings);
		}
		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An empty selection sets the error icon and the NoCategorySelected bit, and any
			// selection clears both.
			if (this.listBox1.SelectedItems.Count == 0)
			{
                this.rallatoErrorProvider1.SetError(this.listBox1, "At least one document type must be selected");
				this.m_problems |= EBadThings.NoCategorySelected;
			}
			else
			{
                this.rallatoErrorProvider1.SetError(this.listBox1, "");
				this.m_problems &= ~EBadThings.NoCategorySelected;
			}
            // Keeps checkBox1 in step with the list, with its handler detached. For example, with
            // 5 items and 5 selected it is checked. Deselecting one leaves 4 of 5, so it is
            // unchecked without running the handler that would clear the remaining four.
            if (this.listBox1.SelectedItems.Count == this.listBox1.Items.Count)
            {
                this.checkBox1.CheckedChanged -= new EventHandler(this.checkBox1_CheckedChanged) ;
                this.checkBox1.Checked = true ;
                this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged) ;
            }
            else if ( checkBox1.Checked == true )
            {
                this.checkBox1.CheckedChanged -= new EventHandler(this.checkBox1_CheckedChanged) ;
                this.checkBox1.Checked = false ;
                this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged) ;
            }
            this.theOkButton.Enabled = (this.m_problems == EBadThings.NoBadThings);
        }
		private void rallatoDateRangePickerControl1_ValueChanged(object sender, EventArgs e)
		{
			// The date picker decides validity. This handler only sets or clears the BadDateRange
			// bit.
			if (this.rallatoDateRangePickerControl1.IsValidRange == false)
			{
				this.m_problems |= EBadThings.BadDateRange;
			}
			else
			{
				this.m_problems &= ~EBadThings.BadDateRange;
			}
			this.theOkButton.Enabled = (this.m_problems == EBadThings.NoBadThings);
		}
        
		#endregion Event Handlers
        #endregion Main User Interface

        #region Data Members
        /// <summary>
        /// Static, so every instance shares it. Launch sets it, and the constructor reads it to
        /// choose the title.
        /// </summary>
        private static DocumentFilter m_Filter   ;
        /// <summary>
        /// Starts at zero, meaning no problems, so OK is enabled until a handler sets a bit.
        /// </summary>
        private FilterSetupForm.EBadThings m_problems ;
        #endregion Data Members

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterSetupForm));
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.includeAdditionAttachmentGroupBox = new Rallato.Controls.RallatoGroupBox();
            this.medicalCheckBox = new System.Windows.Forms.CheckBox();
            this.dentalCheckBox = new System.Windows.Forms.CheckBox();
            this.referredByCheckBox = new System.Windows.Forms.CheckBox();
            this.referredToCheckBox = new System.Windows.Forms.CheckBox();
            this.employerCheckBox = new System.Windows.Forms.CheckBox();
            this.providerCheckBox = new System.Windows.Forms.CheckBox();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoDateRangePickerControl1 = new Rallato.Controls.RallatoDateRangePickerControl();
            this.theOkButton = new System.Windows.Forms.Button();
            this.theCancelButton = new System.Windows.Forms.Button();
            this.saveAsDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.rallatoErrorProvider1 = new Rallato.Controls.RallatoErrorProvider(this.components);
            this.includeAdditionAttachmentGroupBox.SuspendLayout();
            this.rallatoGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Document &Types:";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(12, 32);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBox1.Size = new System.Drawing.Size(181, 134);
            this.listBox1.Sorted = true;
            this.listBox1.TabIndex = 1;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // includeAdditionAttachmentGroupBox
            // 
            this.includeAdditionAttachmentGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.includeAdditionAttachmentGroupBox.Controls.Add(this.medicalCheckBox);
            this.includeAdditionAttachmentGroupBox.Controls.Add(this.dentalCheckBox);
            this.includeAdditionAttachmentGroupBox.Controls.Add(this.referredByCheckBox);
            this.includeAdditionAttachmentGroupBox.Controls.Add(this.referredToCheckBox);
            this.includeAdditionAttachmentGroupBox.Controls.Add(this.employerCheckBox);
            this.includeAdditionAttachmentGroupBox.Controls.Add(this.providerCheckBox);
            this.includeAdditionAttachmentGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.includeAdditionAttachmentGroupBox.GradientColor2 = System.Drawing.Color.White;
            this.includeAdditionAttachmentGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientRectangle;
            this.includeAdditionAttachmentGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.includeAdditionAttachmentGroupBox.Location = new System.Drawing.Point(209, 16);
            this.includeAdditionAttachmentGroupBox.Name = "includeAdditionAttachmentGroupBox";
            this.includeAdditionAttachmentGroupBox.Size = new System.Drawing.Size(172, 173);
            this.includeAdditionAttachmentGroupBox.TabIndex = 2;
            this.includeAdditionAttachmentGroupBox.TabStop = false;
            this.includeAdditionAttachmentGroupBox.Text = "Include Documents Attached To";
            this.includeAdditionAttachmentGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.includeAdditionAttachmentGroupBox.TitleBarColor = System.Drawing.Color.Silver;
            this.includeAdditionAttachmentGroupBox.UseBackgroundGradientInTitle = false;
            // 
            // medicalCheckBox
            // 
            this.medicalCheckBox.AutoSize = true;
            this.medicalCheckBox.Location = new System.Drawing.Point(9, 141);
            this.medicalCheckBox.Name = "medicalCheckBox";
            this.medicalCheckBox.Size = new System.Drawing.Size(156, 17);
            this.medicalCheckBox.TabIndex = 5;
            this.medicalCheckBox.Text = "Patient\'s Medical Insurance";
            this.medicalCheckBox.UseVisualStyleBackColor = true;
            // 
            // dentalCheckBox
            // 
            this.dentalCheckBox.AutoSize = true;
            this.dentalCheckBox.Location = new System.Drawing.Point(9, 118);
            this.dentalCheckBox.Name = "dentalCheckBox";
            this.dentalCheckBox.Size = new System.Drawing.Size(150, 17);
            this.dentalCheckBox.TabIndex = 4;
            this.dentalCheckBox.Text = "Patient\'s Dental Insurance";
            this.dentalCheckBox.UseVisualStyleBackColor = true;
            // 
            // referredByCheckBox
            // 
            this.referredByCheckBox.AutoSize = true;
            this.referredByCheckBox.Location = new System.Drawing.Point(9, 95);
            this.referredByCheckBox.Name = "referredByCheckBox";
            this.referredByCheckBox.Size = new System.Drawing.Size(127, 17);
            this.referredByCheckBox.TabIndex = 3;
            this.referredByCheckBox.Text = "Patient\'s Referred BY";
            this.referredByCheckBox.UseVisualStyleBackColor = true;
            // 
            // referredToCheckBox
            // 
            this.referredToCheckBox.AutoSize = true;
            this.referredToCheckBox.Location = new System.Drawing.Point(9, 72);
            this.referredToCheckBox.Name = "referredToCheckBox";
            this.referredToCheckBox.Size = new System.Drawing.Size(128, 17);
            this.referredToCheckBox.TabIndex = 2;
            this.referredToCheckBox.Text = "Patient\'s Referred TO";
            this.referredToCheckBox.UseVisualStyleBackColor = true;
            // 
            // employerCheckBox
            // 
            this.employerCheckBox.AutoSize = true;
            this.employerCheckBox.Location = new System.Drawing.Point(9, 49);
            this.employerCheckBox.Name = "employerCheckBox";
            this.employerCheckBox.Size = new System.Drawing.Size(112, 17);
            this.employerCheckBox.TabIndex = 1;
            this.employerCheckBox.Text = "Patient\'s Employer";
            this.employerCheckBox.UseVisualStyleBackColor = true;
            // 
            // providerCheckBox
            // 
            this.providerCheckBox.AutoSize = true;
            this.providerCheckBox.Location = new System.Drawing.Point(9, 26);
            this.providerCheckBox.Name = "providerCheckBox";
            this.providerCheckBox.Size = new System.Drawing.Size(108, 17);
            this.providerCheckBox.TabIndex = 0;
            this.providerCheckBox.Text = "Patient\'s Provider";
            this.providerCheckBox.UseVisualStyleBackColor = true;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add(this.rallatoDateRangePickerControl1);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientRectangle;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(12, 197);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(369, 100);
            this.rallatoGroupBox2.TabIndex = 3;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Reference Date";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.Color.Silver;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // rallatoDateRangePickerControl1
            // 
            this.rallatoDateRangePickerControl1.FromDate = new System.DateTime(((long)(0)));
            this.rallatoDateRangePickerControl1.Location = new System.Drawing.Point(-4, 27);
            this.rallatoDateRangePickerControl1.Margin = new System.Windows.Forms.Padding(4);
            this.rallatoDateRangePickerControl1.Name = "rallatoDateRangePickerControl1";
            this.rallatoDateRangePickerControl1.Size = new System.Drawing.Size(369, 64);
            this.rallatoDateRangePickerControl1.TabIndex = 0;
            this.rallatoDateRangePickerControl1.ToDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.rallatoDateRangePickerControl1.ValueChanged += new System.EventHandler(this.rallatoDateRangePickerControl1_ValueChanged);
            // 
            // theOkButton
            // 
            this.theOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.theOkButton.Location = new System.Drawing.Point(225, 304);
            this.theOkButton.Name = "theOkButton";
            this.theOkButton.Size = new System.Drawing.Size(75, 23);
            this.theOkButton.TabIndex = 5;
            this.theOkButton.Text = "OK";
            this.theOkButton.UseVisualStyleBackColor = true;
            // 
            // theCancelButton
            // 
            this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.theCancelButton.Location = new System.Drawing.Point(306, 304);
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Size = new System.Drawing.Size(75, 23);
            this.theCancelButton.TabIndex = 6;
            this.theCancelButton.Text = "Cancel";
            this.theCancelButton.UseVisualStyleBackColor = true;
            // 
            // saveAsDefaultCheckBox
            // 
            this.saveAsDefaultCheckBox.AutoSize = true;
            this.saveAsDefaultCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.saveAsDefaultCheckBox.Location = new System.Drawing.Point(12, 308);
            this.saveAsDefaultCheckBox.Name = "saveAsDefaultCheckBox";
            this.saveAsDefaultCheckBox.Size = new System.Drawing.Size(100, 17);
            this.saveAsDefaultCheckBox.TabIndex = 6;
            this.saveAsDefaultCheckBox.Text = "Save as default";
            this.saveAsDefaultCheckBox.UseVisualStyleBackColor = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Location = new System.Drawing.Point(12, 172);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(121, 17);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "A&ll Document Types";
            this.checkBox1.UseVisualStyleBackColor = false;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // rallatoErrorProvider1
            // 
            this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider1.ContainerControl = this;
            this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
            // 
            // FilterSetupForm
            // 
            this.AcceptButton = this.theOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.theCancelButton;
            this.ClientSize = new System.Drawing.Size(399, 332);
            this.ControlBox = false;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.saveAsDefaultCheckBox);
            this.Controls.Add(this.theCancelButton);
            this.Controls.Add(this.theOkButton);
            this.Controls.Add(this.rallatoGroupBox2);
            this.Controls.Add(this.includeAdditionAttachmentGroupBox);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "View By Entity Filter";
            this.includeAdditionAttachmentGroupBox.ResumeLayout(false);
            this.includeAdditionAttachmentGroupBox.PerformLayout();
            this.rallatoGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
