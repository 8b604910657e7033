/*
 * Collects print options for the current questionnaire: report style, whether to include
 * signatures, one of three print modes (with responses, new with only patient info, blank form)
 * and print preview. Either constructor records whether responses, signatures and valid patient
 * data exist, and these flags decide which controls are enabled. On load the dialog passes itself
 * to Customization.Apply for the logged-in user, then CheckCorrectRadioButton moves the selection
 * off a disabled mode. OK can save the current choices as the user's defaults through the
 * ICustomizable members. The read-only properties expose the final choices and the chosen form
 * record.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.PORep.Questionaire;
using Rallato.Shared.Legacy;
using Rallato.Customizer;


namespace Rallato.Questionnaire.QManagerForms
{
    public class PrintQuestionnaireDlg : System.Windows.Forms.Form, ICustomizable
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Starts as the current questionnaire's record; only buttonFormSelect_Click replaces it,
        /// when the user picks another form to print blank.
        /// </summary>
        private QFormRecord m_qFormRecord;
        private QuestionnaireManager m_questionnaireManager;
        /// <summary>
        /// These three flags are set once by a constructor and read only by the Should...BeEnabled
        /// helpers.
        /// </summary>
        private bool m_hasResponses;
        private bool m_hasSignatures;
        private bool m_hasPatient;
        private System.Windows.Forms.CheckBox checkBoxUseReportStyle;
        private System.Windows.Forms.CheckBox checkBoxIncludeSignature;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelBlankForm;
        private System.Windows.Forms.RadioButton radioButtonBlankForm;
        private System.Windows.Forms.RadioButton radioButtonPatOnly;
        private System.Windows.Forms.RadioButton radioButtonWithResponses;
        private System.Windows.Forms.Button buttonFormSelect;
        private System.Windows.Forms.CheckBox checkBoxPreview;
        private System.Windows.Forms.CheckBox checkBoxSaveAsDefault;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label textBoxCurrentForm;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public PrintQuestionnaireDlg( QuestionnaireManager questionnaireManager, bool hasResponses, bool hasSignatures, bool hasPatient )
        {            
            // InitializeComponent creates the controls, so it has to run before any control is
            // touched below.
            this.InitializeComponent();
            this.m_hasResponses = hasResponses;
            this.m_hasSignatures = hasSignatures;
            this.m_hasPatient = hasPatient;

            this.m_questionnaireManager = questionnaireManager;
            // The manager and its CurrentQ must be non-null here, or a NullReferenceException is
            // thrown.
            this.m_qFormRecord = this.m_questionnaireManager.CurrentQ.QRecord;
            this.textBoxCurrentForm.Text = this.m_questionnaireManager.CurrentQ.Name;
            this.toolTip1.SetToolTip( this.textBoxCurrentForm, this.m_questionnaireManager.CurrentQ.Name );
            
            // Report style is not among the saved settings, so it starts checked every time the
            // dialog opens.
            this.checkBoxUseReportStyle.Checked = true;

            this.checkBoxIncludeSignature.Enabled = this.ShouldIncludeSignatureCheckBoxBeEnabled();
        }

        /// <summary>
        /// Constructor - overload with responseSetManager parameter
        /// </summary>
        public PrintQuestionnaireDlg( QResponseSetManager responseSetManager )
        {            
            // The && conditions short-circuit, so PatientInfo.IsValid is read only when
            // PatientInfo is non-null and the current data reports patient info; otherwise the
            // flag stays false. It is set before InitializeComponent but is only used afterwards.
            this.m_hasPatient = false;
            if( ( ( responseSetManager.PatientInfo != null ) && ( responseSetManager.CurrentQData.HasPatientInfo ) ) )
            {
                this.m_hasPatient = responseSetManager.PatientInfo.IsValid;
            }

            InitializeComponent();

            // This overload sets the patient-only button's enabled state right away; the other
            // overload leaves it at the designer default until saved settings are applied.
            this.radioButtonPatOnly.Enabled = this.ShouldPatInfoRadioButtonBeEnabled();

            this.m_hasResponses = responseSetManager.HasResponses;
            this.m_hasSignatures = responseSetManager.HasSignatures;      

            this.m_questionnaireManager = responseSetManager.QManager;
            this.m_qFormRecord = this.m_questionnaireManager.CurrentQ.QRecord;
            this.textBoxCurrentForm.Text = this.m_questionnaireManager.CurrentQ.Name;
            this.toolTip1.SetToolTip( this.textBoxCurrentForm, this.m_questionnaireManager.CurrentQ.Name );

            this.checkBoxUseReportStyle.Checked = true;
            // Unlike the other constructor, this one also turns preview on by default.
            this.checkBoxPreview.Checked = true;

            this.checkBoxIncludeSignature.Enabled = this.ShouldIncludeSignatureCheckBoxBeEnabled();
        }

        /// <summary>
        /// Load event
        /// </summary>
        private void PrintQuestionnaireDlg_Load( object sender, System.EventArgs e )
        {
            // With responses is the default choice; radio buttons in groupBox1 exclude each other,
            // so this unchecks the other two. Customization.Apply then restores a saved choice,
            // and CheckCorrectRadioButton moves the selection off a disabled button.
            this.radioButtonWithResponses.Checked = true;
            Customization.Apply( Password.GetLoggedUserId(), this );
            // This runs after Apply, so it checks the enabled and checked states that the saved
            // settings have left.
            this.CheckCorrectRadioButton();
            // The explicit call is needed because CheckedChanged fires only on a change; if blank
            // form stays unchecked from the start, the label, text colour and select button would
            // otherwise keep their designer state.
            this.BlankForm_SetControlsEnabled();
        }

        /// <summary>
        /// QFormRecord
        /// </summary>
        public Rallato.PORep.Questionaire.QFormRecord QFormRecord
        {
            get
            {
                return this.m_qFormRecord;
            }
        }

        /// <summary>
        /// UseReportStyle
        /// </summary>
        public bool UseReportStyle
        {
            get
            {
                return this.checkBoxUseReportStyle.Checked;
            }
        }

        /// <summary>
        /// IncludeSignature
        /// </summary>
        public bool IncludeSignature
        {
            get
            {
                return this.checkBoxIncludeSignature.Checked;
            }
        }

        /// <summary>
        /// WithResponses
        /// </summary>
        public bool WithResponses
        {
            get
            {
                // The three mode properties come from radio buttons that share groupBox1, so at
                // most one of them reads true.
                return this.radioButtonWithResponses.Checked;
            }
        }

        /// <summary>
        /// PatientInfoOnly
        /// </summary>
        public bool PatientInfoOnly
        {
            get
            {
                return this.radioButtonPatOnly.Checked;
            }
        }

        /// <summary>
        /// BlankForm
        /// </summary>
        public bool BlankForm
        {
            get
            {
                return this.radioButtonBlankForm.Checked;
            }
        }

        /// <summary>
        /// PrintPreview
        /// </summary>
        public bool PrintPreview
        {
            get
            {
                return this.checkBoxPreview.Checked;                
            }
        }


        #region Checkbox/Radiobutton Check Methods

        /// <summary>
        /// ShouldIncludeSignatureCheckBoxBeEnabled
        /// </summary>
        private bool ShouldIncludeSignatureCheckBoxBeEnabled()
        {
            // Enabled only when both flags are true; for example, responses without signatures
            // gives false.
            bool enable = true;
            if( ( ! this.m_hasResponses ) || ( ! this.m_hasSignatures ) )
            {
                enable = false;
            }            
            return enable;
        }

        /// <summary>
        /// ShouldResponsesRadioButtonBeEnabled
        /// </summary>
        private bool ShouldResponsesRadioButtonBeEnabled()
        {
            bool enable = true;            
            if( ! this.m_hasResponses )
            {
                enable = false;
            }            
            return enable;            
        }

        /// <summary>
        /// ShouldPatInfoRadioButtonBeEnabled
        /// </summary>
        private bool ShouldPatInfoRadioButtonBeEnabled()
        {
            bool enable = true;            
            if( ! this.m_hasPatient )
            {
                enable = false;
            }            
            return enable;            
        }

        #endregion

        #region Print Form Selection Handlers

        /// <summary>
        /// buttonFormSelect_Click
        /// </summary>
        private void buttonFormSelect_Click(object sender, System.EventArgs e)
        {
            // this will only happen when the user is creating a blank form
            SelectQForm selectQForm = new SelectQForm( this.m_qFormRecord.FormName );
            // The record is replaced only on OK with a non-null selection; Cancel keeps the
            // current form and label.
            if( selectQForm.ShowDialog() == DialogResult.OK )
            {
                if( selectQForm.QFormRecord != null )
                {
                    this.m_qFormRecord = selectQForm.QFormRecord;                    
                    this.textBoxCurrentForm.Text = this.m_qFormRecord.FormName;
                    this.toolTip1.SetToolTip( this.textBoxCurrentForm, this.m_qFormRecord.FormName );

                    // any check boxes that were checked showing the blank form not be checked.
                    // these should really never be checked because they've already been
                    // disabled, which implies no form response data exists
                    this.radioButtonPatOnly.Enabled = false;
                    // Nothing later in this class re-enables these buttons, because loading has
                    // already finished before this button can be clicked. A different form
                    // therefore stays limited to blank printing.
                    this.radioButtonWithResponses.Enabled = false;
                    // Unchecking it before disabling it keeps IncludeSignature false for the newly
                    // chosen form.
                    this.checkBoxIncludeSignature.Checked = false;
                    this.checkBoxIncludeSignature.Enabled = false;
                }
            }
        }

        /// <summary>
        /// radioButtonBlankForm_CheckedChanged
        /// </summary>
        private void radioButtonBlankForm_CheckedChanged(object sender, System.EventArgs e)
        {
            this.BlankForm_SetControlsEnabled();
        }

        /// <summary>
        /// BlankForm_SetControlsEnabled
        /// </summary>
        private void BlankForm_SetControlsEnabled()
        {
            // The form label, the select button and the text colour all follow the blank form
            // button: normal text when it is checked, dimmed when it is not.
            this.labelBlankForm.Enabled = this.radioButtonBlankForm.Checked;
            if( this.radioButtonBlankForm.Checked )
            {
                this.textBoxCurrentForm.ForeColor = SystemColors.ControlText;
            }
            else
            {
                this.textBoxCurrentForm.ForeColor = SystemColors.ControlDark;
            }
            this.buttonFormSelect.Enabled = this.radioButtonBlankForm.Checked;
        }

        #endregion

        #region Handle OK/Cancel

        /// <summary>
        /// buttonOK_Click
        /// </summary>
        private void buttonOK_Click( object sender, System.EventArgs e )
        {            
            // Defaults are written only when Save As Default is ticked, keyed by the logged-in
            // user; Cancel never saves.
            if( this.checkBoxSaveAsDefault.Checked )
            {                
                Customization.Save( Password.GetLoggedUserId(), this );     
            }            
            // Setting DialogResult on a modal form ends ShowDialog. Cancel gets the same effect
            // from the DialogResult set on buttonCancel in InitializeComponent.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region ICustomizable Members

        /// <summary>
        /// GetSaveSetting
        /// </summary>
        public object GetSaveSetting( CustomizationInfo CustInfo )
        {
            // Five values are stored, with keys that must match those read in
            // ApplyResourceSetting. Report style and Save As Default are not stored.
            CustomizerCollection col = new CustomizerCollection();
            
            col.AddItem( "INCLUDE_SIGNATURE", this.checkBoxIncludeSignature.Checked );
            col.AddItem( "WITH_RESPONSES", this.radioButtonWithResponses.Checked );
            col.AddItem( "PAT_ONLY", this.radioButtonPatOnly.Checked );
            col.AddItem( "BLANK_FORM", this.radioButtonBlankForm.Checked );
            col.AddItem( "PREVIEW", this.checkBoxPreview.Checked );

            return col;
        }

        /// <summary>
        /// LookupKey
        /// </summary>
        public string LookupKey
        {
            get
            {
                // A fixed string that identifies this dialog's settings to Customization.
                return "PrintQuestionnaireDlg";
            }
        }

        /// <summary>
        /// SkipSave
        /// </summary>
        public bool SkipSave( CustomizationInfo CustInfo )
        {
            // Saving is never skipped for this dialog.
            return false;
        }

        /// <summary>
        /// ApplyResourceSetting
        /// </summary>
        public void ApplyResourceSetting( CustomizationInfo CustInfo, object savedSettings )
        {
            // A non-null object of another type makes this cast throw InvalidCastException; null
            // passes the cast and the check below skips everything.
            CustomizerCollection col = (CustomizerCollection)savedSettings;
            
            if( col != null )
            {
                object obj;

                obj = col.GetItem( "INCLUDE_SIGNATURE" );
                if( obj != null )
                {
                    // The enabled state is recomputed from the constructor flags only when a saved
                    // value exists for this key.
                    this.checkBoxIncludeSignature.Enabled = this.ShouldIncludeSignatureCheckBoxBeEnabled();
                    this.checkBoxIncludeSignature.Checked = (bool)obj;
                }                               

                obj = col.GetItem( "WITH_RESPONSES" );
                if( obj != null )
                {
                    this.radioButtonWithResponses.Enabled = this.ShouldResponsesRadioButtonBeEnabled();
                    // Setting a radio button's Checked to true unchecks its siblings, so the keys
                    // are applied in order and a later saved true wins; BLANK_FORM is applied last
                    // of the three.
                    this.radioButtonWithResponses.Checked = (bool)obj;
                }                

                obj = col.GetItem( "PAT_ONLY" );
                if( obj != null )
                {
                    this.radioButtonPatOnly.Enabled = this.ShouldPatInfoRadioButtonBeEnabled();
                    this.radioButtonPatOnly.Checked = (bool)obj;
                }                

                obj = col.GetItem( "BLANK_FORM" );
                if( obj != null )
                {                    
                    // Blank form has no enable rule. Changing its check raises CheckedChanged,
                    // which updates the form-selection controls.
                    this.radioButtonBlankForm.Checked = (bool)obj;                    
                }                

                obj = col.GetItem( "PREVIEW" );
                if( obj != null )
                {                    
                    this.checkBoxPreview.Checked = (bool)obj;
                }                             
            }
        }

        #endregion


        /// <summary>
        /// CheckCorrectRadioButton
        /// </summary>
        private void CheckCorrectRadioButton()
        {
            // this can be a little tricky...  The withResponse button
            // could be disabled.  The patOnly button could be disabled.
            // And, the blankForm button could be disabled.

            // if the withResponse is not enabled
            if( ! this.radioButtonWithResponses.Enabled )
            {
                // if it's checked
                if( this.radioButtonWithResponses.Checked )
                {
                    // and the patient only is enabled - check it
                    if( this.radioButtonPatOnly.Enabled )
                    {
                        // Example: no responses but valid patient data. With responses is disabled
                        // yet still checked from load, so the selection moves to patient only.
                        this.radioButtonPatOnly.Checked = true;
                    }
                        // otherwise, check off the blank form one
                    else
                    {
                        // Blank form is the last fallback because nothing in this class disables
                        // it.
                        this.radioButtonBlankForm.Checked = true;
                    }                
                }
                    // otherwise, the withResponse button is not checked.
                    // if the patOnly button is checked but disabled,
                    // fall back to the blank form.
                else if( ( ! this.radioButtonPatOnly.Enabled ) && ( this.radioButtonPatOnly.Checked ) )
                {
                    this.radioButtonBlankForm.Checked = true;
                }
            }
                // if the withResponse is enabled and the radioButton's not checked...
            else if( ( ! this.radioButtonWithResponses.Checked ) && ( this.radioButtonWithResponses.Enabled ) )
            {
                // if the patOnly button is checked but disabled,
                // check the with responses button instead.
                if( ( ! this.radioButtonPatOnly.Enabled ) && ( this.radioButtonPatOnly.Checked ) )
                {
                    // Example: a saved PAT_ONLY of true, responses present, no patient data.
                    // Patient only ends up checked but disabled, so the selection returns to with
                    // responses.
                    this.radioButtonWithResponses.Checked = true;
                }  
            }
        }

        #region InitializeComponent, Dispose

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkBoxUseReportStyle = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeSignature = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxCurrentForm = new System.Windows.Forms.Label();
            this.buttonFormSelect = new System.Windows.Forms.Button();
            this.labelBlankForm = new System.Windows.Forms.Label();
            this.radioButtonBlankForm = new System.Windows.Forms.RadioButton();
            this.radioButtonPatOnly = new System.Windows.Forms.RadioButton();
            this.radioButtonWithResponses = new System.Windows.Forms.RadioButton();
            this.checkBoxPreview = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveAsDefault = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxUseReportStyle
            // 
            this.checkBoxUseReportStyle.AutoSize = true;
            this.checkBoxUseReportStyle.Location = new System.Drawing.Point(23, 12);
            this.checkBoxUseReportStyle.Name = "checkBoxUseReportStyle";
            this.checkBoxUseReportStyle.Size = new System.Drawing.Size(106, 17);
            this.checkBoxUseReportStyle.TabIndex = 0;
            this.checkBoxUseReportStyle.Text = "&Use Report Style";
            this.checkBoxUseReportStyle.UseVisualStyleBackColor = true;
            // 
            // checkBoxIncludeSignature
            // 
            this.checkBoxIncludeSignature.AutoSize = true;
            this.checkBoxIncludeSignature.Location = new System.Drawing.Point(23, 35);
            this.checkBoxIncludeSignature.Name = "checkBoxIncludeSignature";
            this.checkBoxIncludeSignature.Size = new System.Drawing.Size(120, 17);
            this.checkBoxIncludeSignature.TabIndex = 1;
            this.checkBoxIncludeSignature.Text = "&Include Signature(s)";
            this.checkBoxIncludeSignature.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.textBoxCurrentForm);
            this.groupBox1.Controls.Add(this.buttonFormSelect);
            this.groupBox1.Controls.Add(this.labelBlankForm);
            this.groupBox1.Controls.Add(this.radioButtonBlankForm);
            this.groupBox1.Controls.Add(this.radioButtonPatOnly);
            this.groupBox1.Controls.Add(this.radioButtonWithResponses);
            this.groupBox1.Location = new System.Drawing.Point(8, 58);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(285, 127);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Print:";
            // 
            // textBoxCurrentForm
            // 
            this.textBoxCurrentForm.AutoEllipsis = true;
            this.textBoxCurrentForm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCurrentForm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBoxCurrentForm.Location = new System.Drawing.Point(79, 92);
            this.textBoxCurrentForm.Name = "textBoxCurrentForm";
            this.textBoxCurrentForm.Size = new System.Drawing.Size(159, 19);
            this.textBoxCurrentForm.TabIndex = 6;
            this.textBoxCurrentForm.Text = "label1 This is a very very  long label";
            this.textBoxCurrentForm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.textBoxCurrentForm, "Form Text");
            this.textBoxCurrentForm.UseMnemonic = false;
            // 
            // buttonFormSelect
            // 
            this.buttonFormSelect.Location = new System.Drawing.Point(245, 90);
            this.buttonFormSelect.Name = "buttonFormSelect";
            this.buttonFormSelect.Size = new System.Drawing.Size(34, 23);
            this.buttonFormSelect.TabIndex = 5;
            this.buttonFormSelect.Text = ">...";
            this.buttonFormSelect.UseVisualStyleBackColor = true;
            this.buttonFormSelect.Click += new System.EventHandler(this.buttonFormSelect_Click);
            // 
            // labelBlankForm
            // 
            this.labelBlankForm.AutoSize = true;
            this.labelBlankForm.Location = new System.Drawing.Point(41, 94);
            this.labelBlankForm.Name = "labelBlankForm";
            this.labelBlankForm.Size = new System.Drawing.Size(33, 13);
            this.labelBlankForm.TabIndex = 3;
            this.labelBlankForm.Text = "&Form:";
            // 
            // radioButtonBlankForm
            // 
            this.radioButtonBlankForm.AutoSize = true;
            this.radioButtonBlankForm.Location = new System.Drawing.Point(15, 65);
            this.radioButtonBlankForm.Name = "radioButtonBlankForm";
            this.radioButtonBlankForm.Size = new System.Drawing.Size(78, 17);
            this.radioButtonBlankForm.TabIndex = 2;
            this.radioButtonBlankForm.TabStop = true;
            this.radioButtonBlankForm.Text = "&Blank Form";
            this.radioButtonBlankForm.UseVisualStyleBackColor = true;
            this.radioButtonBlankForm.CheckedChanged += new System.EventHandler(this.radioButtonBlankForm_CheckedChanged);
            // 
            // radioButtonPatOnly
            // 
            this.radioButtonPatOnly.AutoSize = true;
            this.radioButtonPatOnly.Location = new System.Drawing.Point(15, 42);
            this.radioButtonPatOnly.Name = "radioButtonPatOnly";
            this.radioButtonPatOnly.Size = new System.Drawing.Size(153, 17);
            this.radioButtonPatOnly.TabIndex = 1;
            this.radioButtonPatOnly.TabStop = true;
            this.radioButtonPatOnly.Text = "&New With Only Patient Info";
            this.radioButtonPatOnly.UseVisualStyleBackColor = true;
            // 
            // radioButtonWithResponses
            // 
            this.radioButtonWithResponses.AutoSize = true;
            this.radioButtonWithResponses.Location = new System.Drawing.Point(15, 19);
            this.radioButtonWithResponses.Name = "radioButtonWithResponses";
            this.radioButtonWithResponses.Size = new System.Drawing.Size(103, 17);
            this.radioButtonWithResponses.TabIndex = 0;
            this.radioButtonWithResponses.TabStop = true;
            this.radioButtonWithResponses.Text = "&With Responses";
            this.radioButtonWithResponses.UseVisualStyleBackColor = true;
            // 
            // checkBoxPreview
            // 
            this.checkBoxPreview.AutoSize = true;
            this.checkBoxPreview.Location = new System.Drawing.Point(23, 190);
            this.checkBoxPreview.Name = "checkBoxPreview";
            this.checkBoxPreview.Size = new System.Drawing.Size(88, 17);
            this.checkBoxPreview.TabIndex = 3;
            this.checkBoxPreview.Text = "Print Pre&view";
            this.checkBoxPreview.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveAsDefault
            // 
            this.checkBoxSaveAsDefault.AutoSize = true;
            this.checkBoxSaveAsDefault.Location = new System.Drawing.Point(23, 213);
            this.checkBoxSaveAsDefault.Name = "checkBoxSaveAsDefault";
            this.checkBoxSaveAsDefault.Size = new System.Drawing.Size(103, 17);
            this.checkBoxSaveAsDefault.TabIndex = 4;
            this.checkBoxSaveAsDefault.Text = "Save As &Default";
            this.checkBoxSaveAsDefault.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(131, 234);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(212, 234);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // PrintQuestionnaireDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(305, 266);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxSaveAsDefault);
            this.Controls.Add(this.checkBoxPreview);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBoxIncludeSignature);
            this.Controls.Add(this.checkBoxUseReportStyle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintQuestionnaireDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Questionnaire";
            this.Load += new System.EventHandler(this.PrintQuestionnaireDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Dispose( bool disposing )
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds toolTip1, which was created with it in
            // InitializeComponent. It is disposed only on an explicit Dispose, not during
            // finalization.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base Form then disposes its child controls and window handle.
            base.Dispose( disposing );
        }

        #endregion        
    }
}
