/*
 * A modal dialog that lets the user edit the display settings kept on DCSettingsManager: the top
 * and bottom background colours, the date sort order, full screen on double-click, the default
 * preview zoom and the zoom factor. Launch builds the form, and the constructor copies the current
 * settings into the controls through Populate. Only an OK result runs Apply, which writes the
 * control values back, so Cancel or Escape leaves every setting unchanged. Populate and Apply map
 * the same settings in opposite directions, so a new option needs code in both. ProcessMnemonic
 * gives each labelled control a keyboard shortcut.
 */
using System;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    /// <summary>
    /// SetupDisplayForm Class - Used for Setting up Document Center Display Options
    /// </summary>
    public class SetupDisplayForm : RallatoForm
    {
        /// <summary>
        /// The constructor is private, so the form can only be created through Launch.
        /// InitializeComponent must run before Populate, because Populate writes into the controls
        /// that InitializeComponent creates.
        /// </summary>
        private SetupDisplayForm()
        {
            InitializeComponent();
            Populate();
        }

        /// <summary>
        /// Shows the dialog and applies changes if appropriately
        /// </summary>
        public static void Launch()
        {
            SetupDisplayForm setupDisplayForm = new SetupDisplayForm();
            // ShowDialog blocks until the form closes. The buttons' DialogResult values, together
            // with AcceptButton and CancelButton, make Enter and OK return OK, and Escape and
            // Cancel return Cancel.
            if (setupDisplayForm.ShowDialog() == DialogResult.OK)
            {
                setupDisplayForm.Apply();
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // whether or not the changes were applied.
            setupDisplayForm.Dispose();
        }

        /// <summary>
        /// Populates the dialog from the settings
        /// </summary>
        private void Populate()
        {
            topUltraColorPicker.Value = DCSettingsManager.DisplayColor_Top;
            bottomUltraColorPicker.Value = DCSettingsManager.DisplayColor_Bottom;

            // Any order other than Ascending, including None, selects the descending button, and
            // an OK then saves Descending.
            if (DCSettingsManager.DateSortOrder == SortOrder.Ascending)
            {
                this.ascendingRadioButton.Checked = true;
            }
            else
            {
                this.descendingRadioButton.Checked = true;
            }
            
            this.fullScreenCheckBox.Checked = DCSettingsManager.Zoom.ViewFullScreenOnDClick;

			this.previewZoomCombo1.SelectedPreviewZoom = DCSettingsManager.Zoom.ZoomPreviewDefault;

            // A stored factor outside 10, 25, 50 and 100 falls to the 50% button. For example, a
            // stored 75 shows 50%, and pressing OK saves 50.
            switch (DCSettingsManager.Zoom.ZoomFactor)
            {
                case 10:
                    this.tenRadioButton.Checked = true;
                    break;
                case 25:
                    this.twentyRadioButton.Checked = true;
                    break;
                case 100:
                    this.hunderdRadioButton.Checked = true;
                    break;
                case 50:
                default:
                    this.fiftyRadioButton.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Applies the dialog changes to the settings
        /// </summary>
        private void Apply()
        {
            // The casts expect each picker's Value to hold a System.Drawing.Color.
            DCSettingsManager.DisplayColor_Top = (System.Drawing.Color)this.topUltraColorPicker.Value;
            DCSettingsManager.DisplayColor_Bottom = (System.Drawing.Color)this.bottomUltraColorPicker.Value;

            if (this.ascendingRadioButton.Checked)
            {
                DCSettingsManager.DateSortOrder = SortOrder.Ascending;
            }
            else
            {
                DCSettingsManager.DateSortOrder = SortOrder.Descending;
            }

            DCSettingsManager.Zoom.ViewFullScreenOnDClick = this.fullScreenCheckBox.Checked;

			DCSettingsManager.Zoom.ZoomPreviewDefault = this.previewZoomCombo1.SelectedPreviewZoom;

            // The four buttons share rallatoGroupBox4, so at most one of them is checked. If none
            // is checked, the final branch saves 50, which matches the default that Populate uses.
            if (this.tenRadioButton.Checked)
            {
                DCSettingsManager.Zoom.ZoomFactor = 10;
            }
            else if (this.twentyRadioButton.Checked)
            {
                DCSettingsManager.Zoom.ZoomFactor = 25;
            }
            else if (this.hunderdRadioButton.Checked)
            {
                DCSettingsManager.Zoom.ZoomFactor = 100;
            }
            else
            {
                DCSettingsManager.Zoom.ZoomFactor = 50;
            }

        }

        /// <summary>
        /// Any time there is a mnemonic, jump to the proper control
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            // Returning true marks the key as handled. Characters that are not listed return false
            // and are not passed on to the base implementation.
            bool result = true;

            switch (charCode)
            {
                case 't':
                case 'T':
                    this.topUltraColorPicker.Focus();
                    break;
                case 'b':
                case 'B':
                    this.bottomUltraColorPicker.Focus();
                    break;
                // The digits follow the underlined characters in the labels. "1&0%" underlines 0,
                // so '0' selects 10%, and "&100%" makes '1' select 100%.
                case '0':
                    this.tenRadioButton.Checked = true;
                    this.tenRadioButton.Focus();
                    break;
                case '2':
                    this.twentyRadioButton.Checked = true;
                    this.twentyRadioButton.Focus();
                    break;
                case '5':
                    this.fiftyRadioButton.Checked = true;
                    this.fiftyRadioButton.Focus();
                    break;
                case '1':
                    this.hunderdRadioButton.Checked = true;
                    this.hunderdRadioButton.Focus();
                    break;
                case 'a':
                case 'A':
                    this.ascendingRadioButton.Checked = true;
                    this.ascendingRadioButton.Focus();
                    break;
                case 'd':
                case 'D':
                    this.descendingRadioButton.Checked = true;
                    this.descendingRadioButton.Focus();
                    break;
                case 'p':
                case 'P':
                    this.previewZoomCombo1.Focus();
                    break;
                // The check box is toggled as well as focused, the same as clicking it. Any state
                // other than Checked, such as Indeterminate, becomes Checked.
                case 'v':
                case 'V':
                    if (this.fullScreenCheckBox.CheckState == CheckState.Checked)
                    {
                        this.fullScreenCheckBox.CheckState = CheckState.Unchecked;
                    }
                    else
                    {
                        this.fullScreenCheckBox.CheckState = CheckState.Checked;
                    }
                    this.fullScreenCheckBox.Focus();
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }


        /// <summary>
        /// Frees the designer's component container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Forms Designer generated code

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.Misc.UltraButton buttonOK;
        private RallatoGroupBox rallatoGroupBox1;
        private RallatoGroupBox rallatoGroupBox2;
        private RallatoGroupBox rallatoGroupBox3;
        private RallatoGroupBox rallatoGroupBox4;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker bottomUltraColorPicker;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker topUltraColorPicker;
        private System.Windows.Forms.RadioButton descendingRadioButton;
        private System.Windows.Forms.RadioButton ascendingRadioButton;
        private System.Windows.Forms.RadioButton twentyRadioButton;
        private System.Windows.Forms.RadioButton tenRadioButton;
        private System.Windows.Forms.RadioButton fiftyRadioButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox fullScreenCheckBox;
        private System.Windows.Forms.RadioButton hunderdRadioButton;
        private Rallato.Document.CommonUtils.Controls.PreviewZoomCombo previewZoomCombo1;

        /// <summary>
        /// Builds and lays out the controls. The ampersands in the label and button texts mark the
        /// mnemonic letters that ProcessMnemonic handles. IncludeNone on previewZoomCombo1 adds a
        /// None choice to the preview zoom list.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.rallatoGroupBox1 = new RallatoGroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bottomUltraColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.topUltraColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.rallatoGroupBox2 = new RallatoGroupBox();
            this.descendingRadioButton = new System.Windows.Forms.RadioButton();
            this.ascendingRadioButton = new System.Windows.Forms.RadioButton();
            this.rallatoGroupBox3 = new RallatoGroupBox();
            this.previewZoomCombo1 = new Rallato.Document.CommonUtils.Controls.PreviewZoomCombo();
			this.label3 = new System.Windows.Forms.Label();
            this.fullScreenCheckBox = new System.Windows.Forms.CheckBox();
            this.rallatoGroupBox4 = new RallatoGroupBox();
            this.hunderdRadioButton = new System.Windows.Forms.RadioButton();
            this.fiftyRadioButton = new System.Windows.Forms.RadioButton();
            this.twentyRadioButton = new System.Windows.Forms.RadioButton();
            this.tenRadioButton = new System.Windows.Forms.RadioButton();
            this.rallatoGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomUltraColorPicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topUltraColorPicker)).BeginInit();
            this.rallatoGroupBox2.SuspendLayout();
            this.rallatoGroupBox3.SuspendLayout();
            this.rallatoGroupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(383, 191);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(297, 191);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.label2);
            this.rallatoGroupBox1.Controls.Add(this.label1);
            this.rallatoGroupBox1.Controls.Add(this.bottomUltraColorPicker);
            this.rallatoGroupBox1.Controls.Add(this.topUltraColorPicker);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(190, 120);
            this.rallatoGroupBox1.TabIndex = 7;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Background";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Bottom Color:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(115, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Default &Preview Zoom:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Top Color:";
            // 
            // bottomUltraColorPicker
            // 
            this.bottomUltraColorPicker.DefaultColor = System.Drawing.Color.WhiteSmoke;
            this.bottomUltraColorPicker.Location = new System.Drawing.Point(15, 88);
            this.bottomUltraColorPicker.Name = "bottomUltraColorPicker";
            this.bottomUltraColorPicker.Size = new System.Drawing.Size(144, 21);
            this.bottomUltraColorPicker.TabIndex = 1;
            this.bottomUltraColorPicker.Text = "WhiteSmoke";
            // 
            // topUltraColorPicker
            // 
            this.topUltraColorPicker.DefaultColor = System.Drawing.Color.Gray;
            this.topUltraColorPicker.Location = new System.Drawing.Point(15, 45);
            this.topUltraColorPicker.Name = "topUltraColorPicker";
            this.topUltraColorPicker.Size = new System.Drawing.Size(144, 21);
            this.topUltraColorPicker.TabIndex = 0;
            this.topUltraColorPicker.Text = "Gray";
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add(this.descendingRadioButton);
            this.rallatoGroupBox2.Controls.Add(this.ascendingRadioButton);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(12, 140);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(190, 77);
            this.rallatoGroupBox2.TabIndex = 8;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Document Sort Order";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // descendingRadioButton
            // 
            this.descendingRadioButton.AutoSize = true;
            this.descendingRadioButton.Location = new System.Drawing.Point(12, 50);
            this.descendingRadioButton.Name = "descendingRadioButton";
            this.descendingRadioButton.Size = new System.Drawing.Size(172, 17);
            this.descendingRadioButton.TabIndex = 1;
            this.descendingRadioButton.TabStop = true;
            this.descendingRadioButton.Text = "&Descending (Newest to Oldest)";
            this.descendingRadioButton.UseVisualStyleBackColor = true;
            // 
            // ascendingRadioButton
            // 
            this.ascendingRadioButton.AutoSize = true;
            this.ascendingRadioButton.Location = new System.Drawing.Point(12, 28);
            this.ascendingRadioButton.Name = "ascendingRadioButton";
            this.ascendingRadioButton.Size = new System.Drawing.Size(165, 17);
            this.ascendingRadioButton.TabIndex = 0;
            this.ascendingRadioButton.TabStop = true;
            this.ascendingRadioButton.Text = "&Ascending (Oldest to Newest)";
            this.ascendingRadioButton.UseVisualStyleBackColor = true;
            // 
            // rallatoGroupBox3
            // 
            this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox3.Controls.Add(this.previewZoomCombo1);
            this.rallatoGroupBox3.Controls.Add(this.label3);
            this.rallatoGroupBox3.Controls.Add(this.fullScreenCheckBox);
            this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox3.Location = new System.Drawing.Point(213, 12);
            this.rallatoGroupBox3.Name = "rallatoGroupBox3";
            this.rallatoGroupBox3.Size = new System.Drawing.Size(245, 93);
            this.rallatoGroupBox3.TabIndex = 9;
            this.rallatoGroupBox3.TabStop = false;
            this.rallatoGroupBox3.Text = "Zoom Options";
            this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
            // 
            // previewZoomCombo1
            // 
            this.previewZoomCombo1.IncludeNone = true;
			this.previewZoomCombo1.Location = new System.Drawing.Point(127, 54);
            this.previewZoomCombo1.Name = "previewZoomCombo1";
            this.previewZoomCombo1.Size = new System.Drawing.Size(112, 21);
            this.previewZoomCombo1.TabIndex = 2;
            // 
            // fullScreenCheckBox
            // 
            this.fullScreenCheckBox.AutoSize = true;
            this.fullScreenCheckBox.Location = new System.Drawing.Point(8, 31);
            this.fullScreenCheckBox.Name = "fullScreenCheckBox";
            this.fullScreenCheckBox.Size = new System.Drawing.Size(236, 17);
            this.fullScreenCheckBox.TabIndex = 0;
            this.fullScreenCheckBox.Text = "Double-Click Document To &View Full Screen";
            this.fullScreenCheckBox.UseVisualStyleBackColor = true;
            // 
            // rallatoGroupBox4
            // 
            this.rallatoGroupBox4.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox4.Controls.Add(this.hunderdRadioButton);
            this.rallatoGroupBox4.Controls.Add(this.fiftyRadioButton);
            this.rallatoGroupBox4.Controls.Add(this.twentyRadioButton);
            this.rallatoGroupBox4.Controls.Add(this.tenRadioButton);
            this.rallatoGroupBox4.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox4.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox4.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox4.Location = new System.Drawing.Point(214, 115);
            this.rallatoGroupBox4.Name = "rallatoGroupBox4";
            this.rallatoGroupBox4.Size = new System.Drawing.Size(244, 59);
            this.rallatoGroupBox4.TabIndex = 10;
            this.rallatoGroupBox4.TabStop = false;
            this.rallatoGroupBox4.Text = "Zoom Factor";
            this.rallatoGroupBox4.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox4.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox4.UseBackgroundGradientInTitle = false;
            // 
            // hunderdRadioButton
            // 
            this.hunderdRadioButton.AutoSize = true;
            this.hunderdRadioButton.Location = new System.Drawing.Point(191, 29);
            this.hunderdRadioButton.Name = "hunderdRadioButton";
            this.hunderdRadioButton.Size = new System.Drawing.Size(51, 17);
            this.hunderdRadioButton.TabIndex = 3;
            this.hunderdRadioButton.TabStop = true;
            this.hunderdRadioButton.Text = "&100%";
            this.hunderdRadioButton.UseVisualStyleBackColor = true;
            // 
            // fiftyRadioButton
            // 
            this.fiftyRadioButton.AutoSize = true;
            this.fiftyRadioButton.Location = new System.Drawing.Point(130, 29);
            this.fiftyRadioButton.Name = "fiftyRadioButton";
            this.fiftyRadioButton.Size = new System.Drawing.Size(45, 17);
            this.fiftyRadioButton.TabIndex = 2;
            this.fiftyRadioButton.TabStop = true;
            this.fiftyRadioButton.Text = "&50%";
            this.fiftyRadioButton.UseVisualStyleBackColor = true;
            // 
            // twentyRadioButton
            // 
            this.twentyRadioButton.AutoSize = true;
            this.twentyRadioButton.Location = new System.Drawing.Point(69, 29);
            this.twentyRadioButton.Name = "twentyRadioButton";
            this.twentyRadioButton.Size = new System.Drawing.Size(45, 17);
            this.twentyRadioButton.TabIndex = 1;
            this.twentyRadioButton.TabStop = true;
            this.twentyRadioButton.Text = "&25%";
            this.twentyRadioButton.UseVisualStyleBackColor = true;
            // 
            // tenRadioButton
            // 
            this.tenRadioButton.AutoSize = true;
            this.tenRadioButton.Location = new System.Drawing.Point(8, 29);
            this.tenRadioButton.Name = "tenRadioButton";
            this.tenRadioButton.Size = new System.Drawing.Size(45, 17);
            this.tenRadioButton.TabIndex = 0;
            this.tenRadioButton.TabStop = true;
            this.tenRadioButton.Text = "1&0%";
            this.tenRadioButton.UseVisualStyleBackColor = true;
            // 
            // SetupDisplayForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(470, 226);
            this.ControlBox = false;
            this.Controls.Add(this.rallatoGroupBox4);
            this.Controls.Add(this.rallatoGroupBox3);
            this.Controls.Add(this.rallatoGroupBox2);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupDisplayForm";
            this.RightToLeftLayout = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Document Center Display Setup";
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomUltraColorPicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topUltraColorPicker)).EndInit();
            this.rallatoGroupBox2.ResumeLayout(false);
            this.rallatoGroupBox2.PerformLayout();
            this.rallatoGroupBox3.ResumeLayout(false);
            this.rallatoGroupBox3.PerformLayout();
            this.rallatoGroupBox4.ResumeLayout(false);
            this.rallatoGroupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
