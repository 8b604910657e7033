/*
 * Shows one wizard page where the user picks an appointment window (two counts in days or weeks)
 * and a range of insurance carriers, and keeps those choices in the shared WizardSettings. The
 * constructor fills the controls from the settings' InsEligSettings. The Deactivate handler writes
 * the values back and reports the validation result to the parent through noErrorFlag. Back and
 * Next run VerifyData first and only then hand control to the parent's navigation handlers. Cancel
 * sets a flag so that later deactivation stores nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Shared;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
    public class InsEligibilityPane : Rallato.Controls.RallatoForm
    {
        #region Variable
        /// <summary>
        /// Shared settings object whose InsEligSettings this page reads on construction and writes
        /// on Deactivate.
        /// </summary>
        private WizardSettings m_wSettings;
        private SetupWizardMain m_parent;
        /// <summary>
        /// Set only by Cancel; once true, Deactivate stops copying control values into the
        /// settings.
        /// </summary>
        private Boolean m_cancelled;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbToUnits;
        private System.Windows.Forms.ComboBox cmbFromUnits;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbInsTo;
        private System.Windows.Forms.TextBox tbInsFrom;
        private System.Windows.Forms.NumericUpDown nudFrom;
        private System.Windows.Forms.NumericUpDown nudTo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel llHelp;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
        private Label label1;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
        private Rallato.Controls.CheveronButton btnInsToLookup;
        private Rallato.Controls.CheveronButton btnInsFromLookup;
        #endregion
        public InsEligibilityPane(SetupWizardMain myParent, ref WizardSettings settings)
        {
            InitializeComponent();
            m_parent = myParent;
            m_wSettings = settings;

            // NumericUpDown throws if the stored value lies outside 0 to 365, the range
            // InitializeComponent has already set, so saved values must stay in it.
            nudFrom.Value = settings.InsEligSettings.eligFromValue;
            nudTo.Value = settings.InsEligSettings.eligToValue;
            
            cmbFromUnits.Text = settings.InsEligSettings.eligFromUnits;
            cmbToUnits.Text = settings.InsEligSettings.eligToUnits;

            tbInsFrom.Text = settings.InsEligSettings.insCarrierFrom;
            tbInsTo.Text = settings.InsEligSettings.insCarrierTo;

            m_parent.TitleModifier("WebSync Wizard - Insurance Eligibility Setup");

            // Starts the page as valid; Deactivate replaces this with the outcome of VerifyData.
            m_parent.noErrorFlag = true;

        }

        #region System Form Handlers
        private void bttnBack_Click(object sender, EventArgs e)
        {
            if(VerifyData()) m_parent.BackHandler(Child.InsElig);
        }

        private void bttnNext_Click(object sender, EventArgs e)
        {
            if(VerifyData()) 
                m_parent.NextHandler(Child.InsElig);
        }

        private void bttnCancel_Click(object sender, EventArgs e)
        {
            // Set before calling the parent so that any Deactivate raised afterwards skips the
            // write-back.
            m_cancelled = true;
            m_parent.CancelHandler();
        }

        private void InsEligibilityPane_Deactivate(object sender, EventArgs e)
        {
            if (!m_cancelled)
            {
                // The spinners hold whole numbers up to 365, so this conversion cannot overflow.
                m_wSettings.InsEligSettings.eligFromValue = Convert.ToInt32(nudFrom.Value);
                m_wSettings.InsEligSettings.eligToValue = Convert.ToInt32(nudTo.Value);

                m_wSettings.InsEligSettings.eligFromUnits = cmbFromUnits.Text;
                m_wSettings.InsEligSettings.eligToUnits = cmbToUnits.Text;

                m_wSettings.InsEligSettings.insCarrierFrom = tbInsFrom.Text;
                m_wSettings.InsEligSettings.insCarrierTo = tbInsTo.Text;

                // VerifyData can show message boxes here too, so leaving the page with a reversed
                // range both warns the user and clears noErrorFlag.
                m_parent.noErrorFlag = VerifyData();
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Returns false when the appointment window or the carrier range is reversed, showing one
        /// message box for each failed check.
        /// </summary>
        private Boolean VerifyData()
        {
            Boolean bRetn = true;
            // Units are ranked Day(s)=1 and any other text, including Week(s) or an empty box, =2,
            // so the units are compared by rank and not by converted length. For example From 3
            // Week(s), To 10 Day(s) gives 2 > 1 and fails, while From 9 Day(s), To 1 Week(s)
            // passes without looking at the numbers.
            Int32 iFromUnit = cmbFromUnits.Text.CompareTo("Day(s)") == 0 ? 1 : 2;
            Int32 iToUnit = cmbToUnits.Text.CompareTo("Day(s)") == 0 ? 1 : 2;
            if (iFromUnit > iToUnit)
            {
                MessageBox.Show("Invalid Date Range", "WebSync Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                bRetn = false;
            }
            else if (iFromUnit == iToUnit)
            {
                //Only in this case does the value matter
                if (nudFrom.Value > nudTo.Value)
                {
                    MessageBox.Show("Invalid Date Range", "WebSync Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    bRetn = false;
                }
            }

            // This is a culture-sensitive comparison of the carrier text, so a From that sorts
            // after the To is rejected unless either end is <ALL>. Both checks always run, so one
            // call can show two message boxes.
            if (string.Compare(tbInsFrom.Text, tbInsTo.Text) > 0)
            {
                if (string.Compare(tbInsFrom.Text, "<ALL>") != 0 && string.Compare(tbInsTo.Text, "<ALL>") != 0)
                {
                    MessageBox.Show("Invalid Insurance Range", "WebSync Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    bRetn = false;
                }
            }

            return bRetn;
        }

        private void llHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Builds the help page address on the configured web server; %23 is an encoded '#', so
            // the section path stays inside the help_url parameter and does not start a fragment
            // of the outer URL.
            string strURL = "http://" + m_wSettings.webServer;
            strURL += "/outside_login.jsp";
            strURL += "?goto=ecentral_help";
            strURL += "&help_url=help/eCentral_Online_Help.htm%23WebSync_Setup_Wizard/WebSync/";
            strURL += "Insurance_Eligibility/" + "Insurance_Eligibility.htm";

            // Process.Start hands the URL to the shell, which opens it with the default handler
            // for web addresses.
            System.Diagnostics.Process.Start(strURL);
        }

        private void btnInsFromLookup_Click(object sender, EventArgs e)
        {
            GetInsCarrier gic = new GetInsCarrier();
            gic.ShowDialog();
            // The dialog result is not checked, so the box takes gic.insCarrier however the dialog
            // was closed.
            tbInsFrom.Text = gic.insCarrier;
        }

        private void btnInsToLookup_Click(object sender, EventArgs e)
        {
            GetInsCarrier gic = new GetInsCarrier();
            gic.ShowDialog();
            tbInsTo.Text = gic.insCarrier;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets both spinners to a maximum of 365 and offers Day(s) and Week(s) in editable combo
        /// boxes. Both carrier boxes start at &lt;ALL&gt;. Enter presses Next and Escape presses
        /// Cancel. Deactivate is hooked here so leaving the page saves it.
        /// </summary>
        private void InitializeComponent()
        {
            this.nudTo = new System.Windows.Forms.NumericUpDown();
            this.nudFrom = new System.Windows.Forms.NumericUpDown();
            this.cmbToUnits = new System.Windows.Forms.ComboBox();
            this.cmbFromUnits = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbInsTo = new System.Windows.Forms.TextBox();
            this.tbInsFrom = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.llHelp = new System.Windows.Forms.LinkLabel();
            this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
            this.btnInsToLookup = new Rallato.Controls.CheveronButton();
            this.btnInsFromLookup = new Rallato.Controls.CheveronButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.rallatoGroupBox1.SuspendLayout();
            this.rallatoGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // nudTo
            // 
            this.nudTo.Location = new System.Drawing.Point(75, 65);
            this.nudTo.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.nudTo.Name = "nudTo";
            this.nudTo.Size = new System.Drawing.Size(36, 20);
            this.nudTo.TabIndex = 2;
            // 
            // nudFrom
            // 
            this.nudFrom.Location = new System.Drawing.Point(75, 35);
            this.nudFrom.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.nudFrom.Name = "nudFrom";
            this.nudFrom.Size = new System.Drawing.Size(36, 20);
            this.nudFrom.TabIndex = 0;
            // 
            // cmbToUnits
            // 
            this.cmbToUnits.FormattingEnabled = true;
            this.cmbToUnits.Items.AddRange(new object[] {
            "Day(s)",
            "Week(s)"});
            this.cmbToUnits.Location = new System.Drawing.Point(119, 65);
            this.cmbToUnits.Name = "cmbToUnits";
            this.cmbToUnits.Size = new System.Drawing.Size(68, 21);
            this.cmbToUnits.TabIndex = 3;
            // 
            // cmbFromUnits
            // 
            this.cmbFromUnits.FormattingEnabled = true;
            this.cmbFromUnits.Items.AddRange(new object[] {
            "Day(s)",
            "Week(s)"});
            this.cmbFromUnits.Location = new System.Drawing.Point(120, 34);
            this.cmbFromUnits.Name = "cmbFromUnits";
            this.cmbFromUnits.Size = new System.Drawing.Size(68, 21);
            this.cmbFromUnits.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(44, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "To:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(35, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "From:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "From:";
            // 
            // tbInsTo
            // 
            this.tbInsTo.Location = new System.Drawing.Point(57, 62);
            this.tbInsTo.Name = "tbInsTo";
            this.tbInsTo.Size = new System.Drawing.Size(195, 20);
            this.tbInsTo.TabIndex = 2;
            this.tbInsTo.Text = "<ALL>";
            // 
            // tbInsFrom
            // 
            this.tbInsFrom.Location = new System.Drawing.Point(57, 34);
            this.tbInsFrom.Name = "tbInsFrom";
            this.tbInsFrom.Size = new System.Drawing.Size(195, 20);
            this.tbInsFrom.TabIndex = 0;
            this.tbInsFrom.Text = "<ALL>";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "To:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.insEligTitle;
            this.pictureBox1.Location = new System.Drawing.Point(52, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(244, 64);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // llHelp
            // 
            this.llHelp.AutoSize = true;
            this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llHelp.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.help;
            this.llHelp.Location = new System.Drawing.Point(565, 13);
            this.llHelp.Name = "llHelp";
            this.llHelp.Size = new System.Drawing.Size(25, 20);
            this.llHelp.TabIndex = 5;
            this.llHelp.TabStop = true;
            this.llHelp.Text = "    ";
            this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
            // 
            // bttnBack
            // 
            this.bttnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnBack.DefaultScheme = true;
            this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnBack.Hint = "";
            this.bttnBack.Location = new System.Drawing.Point(332, 454);
            this.bttnBack.Name = "bttnBack";
            this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnBack.Size = new System.Drawing.Size(76, 23);
            this.bttnBack.TabIndex = 3;
            this.bttnBack.Text = "Back";
            this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
            // 
            // bttnNext
            // 
            this.bttnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnNext.DefaultScheme = true;
            this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnNext.Hint = "";
            this.bttnNext.Location = new System.Drawing.Point(414, 454);
            this.bttnNext.Name = "bttnNext";
            this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnNext.Size = new System.Drawing.Size(76, 23);
            this.bttnNext.TabIndex = 2;
            this.bttnNext.Text = "Next";
            this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
            // 
            // bttnCancel
            // 
            this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnCancel.DefaultScheme = true;
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Hint = "";
            this.bttnCancel.Location = new System.Drawing.Point(514, 454);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnCancel.Size = new System.Drawing.Size(76, 23);
            this.bttnCancel.TabIndex = 4;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.nudTo);
            this.rallatoGroupBox1.Controls.Add(this.cmbFromUnits);
            this.rallatoGroupBox1.Controls.Add(this.nudFrom);
            this.rallatoGroupBox1.Controls.Add(this.label5);
            this.rallatoGroupBox1.Controls.Add(this.cmbToUnits);
            this.rallatoGroupBox1.Controls.Add(this.label4);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.VistaStyle;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(106, 94);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(237, 107);
            this.rallatoGroupBox1.TabIndex = 0;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Appointments In Range";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Center;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add(this.btnInsToLookup);
            this.rallatoGroupBox2.Controls.Add(this.btnInsFromLookup);
            this.rallatoGroupBox2.Controls.Add(this.label1);
            this.rallatoGroupBox2.Controls.Add(this.tbInsFrom);
            this.rallatoGroupBox2.Controls.Add(this.label3);
            this.rallatoGroupBox2.Controls.Add(this.tbInsTo);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.VistaStyle;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(106, 227);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(312, 107);
            this.rallatoGroupBox2.TabIndex = 1;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Select Insurance Carrier(s)";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Center;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // btnInsToLookup
            // 
            this.btnInsToLookup.Location = new System.Drawing.Point(250, 60);
            this.btnInsToLookup.MaximumSize = new System.Drawing.Size(64, 64);
            this.btnInsToLookup.MinimumSize = new System.Drawing.Size(15, 15);
            this.btnInsToLookup.Name = "btnInsToLookup";
            this.btnInsToLookup.Size = new System.Drawing.Size(24, 24);
            this.btnInsToLookup.TabIndex = 3;
            this.btnInsToLookup.Text = "cheveronButton2";
            this.btnInsToLookup.Click += new System.EventHandler(this.btnInsToLookup_Click);
            // 
            // btnInsFromLookup
            // 
            this.btnInsFromLookup.Location = new System.Drawing.Point(250, 32);
            this.btnInsFromLookup.MaximumSize = new System.Drawing.Size(64, 64);
            this.btnInsFromLookup.MinimumSize = new System.Drawing.Size(15, 15);
            this.btnInsFromLookup.Name = "btnInsFromLookup";
            this.btnInsFromLookup.Size = new System.Drawing.Size(24, 24);
            this.btnInsFromLookup.TabIndex = 1;
            this.btnInsFromLookup.Text = "cheveronButton1";
            this.btnInsFromLookup.Click += new System.EventHandler(this.btnInsFromLookup_Click);
            // 
            // InsEligibilityPane
            // 
            this.AcceptButton = this.bttnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.BackgroundImage = global::Rallato.BridaTo.BridaToTools.Properties.Resources.WizBkgWtrMrk;
            this.CancelButton = this.bttnCancel;
            this.ClientSize = new System.Drawing.Size(620, 487);
            this.Controls.Add(this.rallatoGroupBox2);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.bttnBack);
            this.Controls.Add(this.bttnNext);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.llHelp);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsEligibilityPane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.InsEligibilityPane_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.nudTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            this.rallatoGroupBox2.ResumeLayout(false);
            this.rallatoGroupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
