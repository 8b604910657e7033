/*
 * Shows and edits the patient-financing settings of the setup wizard: a merchant number plus four
 * choices drawn from the payment and adjustment definition tables. The constructor fills the combo
 * boxes from DefPaymentRecord.LoadAll and DefAdjustmentRecord.LoadAll, then selects entries from
 * 1-based positions held in m_wSettings.PatFinanceSettings. When the form deactivates, the text
 * and selections are written back into m_wSettings unless Cancel was pressed. Back, Next and
 * Cancel pass control to the parent wizard, and the help link opens a page on the configured web
 * server. The two record classes map table rows and mark themselves dirty only when a property
 * value actually changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Rallato.Persist;
using Rallato.Persist.Core;


namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
    public class PatientFinancePane : Rallato.Controls.RallatoForm
    {
        #region Data
        /// <summary>
        /// Read once in the constructor to fill the controls and written again in
        /// PatientFinancePane_Deactivate.
        /// </summary>
        WizardSettings m_wSettings;
        SetupWizardMain m_parent;
        /// <summary>
        /// Set by Cancel so that a later Deactivate does not copy the pane's values into the
        /// settings.
        /// </summary>
        bool m_cancelled = false;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel llHelp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbCheckCredit;
        private System.Windows.Forms.ComboBox cmbCCCredit;
        private System.Windows.Forms.ComboBox cmbCheckPayment;
        private System.Windows.Forms.ComboBox cmbCCPayment;
        private System.Windows.Forms.TextBox tbMerchantNo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
        private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
        #endregion

        #region Functions
        /// <summary>
        /// InitializeComponent must run first so the controls exist, and PopulateBoxes must run
        /// before any SelectedIndex is set because the stored numbers are positions in the filled
        /// lists. Stored values are 1-based: cardPmt 3 with five items selects index 2, the third
        /// entry. A stored 0 gives index -1, which leaves the box with no selection. A value above
        /// the item count fails the check, and that box also stays unselected.
        /// </summary>
        public PatientFinancePane(SetupWizardMain myParent, ref WizardSettings settings)
        {
            this.InitializeComponent();

            this.m_parent = myParent;
            this.m_wSettings = settings;
            this.m_parent.TitleModifier("WebSync Wizard - Patient Financing Setup");

            this.PopulateBoxes();

            this.tbMerchantNo.Text = this.m_wSettings.PatFinanceSettings.merchantNo;
            if (this.m_wSettings.PatFinanceSettings.cardPmt <= this.cmbCCPayment.Items.Count)
                this.cmbCCPayment.SelectedIndex = this.m_wSettings.PatFinanceSettings.cardPmt - 1;
            if (this.m_wSettings.PatFinanceSettings.checkPmt <= this.cmbCheckPayment.Items.Count)
                this.cmbCheckPayment.SelectedIndex = this.m_wSettings.PatFinanceSettings.checkPmt - 1;
            if (this.m_wSettings.PatFinanceSettings.cardCredit <= this.cmbCCCredit.Items.Count)
                this.cmbCCCredit.SelectedIndex = this.m_wSettings.PatFinanceSettings.cardCredit - 1;
            if (this.m_wSettings.PatFinanceSettings.checkCredit <= this.cmbCheckCredit.Items.Count)
                this.cmbCheckCredit.SelectedIndex = this.m_wSettings.PatFinanceSettings.checkCredit - 1;

        }

        /// <summary>
        /// Items are added in the order LoadAll returns the rows, and only Description is shown.
        /// Neither Type nor DefId is kept, so a saved choice is just a list position and depends on
        /// the row order staying the same. Both payment boxes get the same list, and both credit
        /// boxes get the same adjustment list.
        /// </summary>
        private void PopulateBoxes()
        {
            // go through the defpayment and defadjustment table and get all the entries there
            EntityCollection dRecords = DefPaymentRecord.LoadAll();
            foreach (DefPaymentRecord r in dRecords)
            {
                this.cmbCCPayment.Items.Add(r.Description);
                this.cmbCheckPayment.Items.Add(r.Description);
            }
            {
                // The inner block only limits the scope of dRecords2.
                EntityCollection dRecords2 = DefAdjustmentRecord.LoadAll();
                foreach (DefAdjustmentRecord r in dRecords2)
                {
                    this.cmbCCCredit.Items.Add(r.Description);
                    this.cmbCheckCredit.Items.Add(r.Description);
                }
            }
        }

        private void bttnBack_Click(object sender, EventArgs e)
        {
            // Child.PatFin tells the parent which pane is asking, so it can choose the previous
            // step.
            this.m_parent.BackHandler(Child.PatFin);
        }
        private void bttnNext_Click(object sender, EventArgs e)
        {
            this.m_parent.NextHandler(Child.PatFin);
        }
        private void bttnCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before CancelHandler runs, so a Deactivate raised while the parent
            // handles the cancel saves nothing.
            this.m_cancelled = true;
            this.m_parent.CancelHandler();
        }
        /// <summary>
        /// Deactivate fires when this form loses activation, for example when the parent moves to
        /// another pane. Each SelectedIndex is turned back into a 1-based number, so a box with no
        /// selection (-1) stores 0. On the next construction, that 0 again produces no selection.
        /// </summary>
        private void PatientFinancePane_Deactivate(object sender, EventArgs e)
        {
            if (!this.m_cancelled)
            {
                this.m_wSettings.PatFinanceSettings.merchantNo = this.tbMerchantNo.Text;
                this.m_wSettings.PatFinanceSettings.cardPmt = this.cmbCCPayment.SelectedIndex + 1;
                this.m_wSettings.PatFinanceSettings.checkPmt = this.cmbCheckPayment.SelectedIndex + 1;
                this.m_wSettings.PatFinanceSettings.cardCredit = this.cmbCCCredit.SelectedIndex + 1;
                this.m_wSettings.PatFinanceSettings.checkCredit = this.cmbCheckCredit.SelectedIndex + 1;
            }
        }

        private void llHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The help URL is built from the configured web server. %23 is an encoded '#', so the
            // anchor travels inside the help_url query value and does not end the outer URL.
            string uri = "http://" + this.m_wSettings.webServer;
            uri += "/outside_login.jsp";
            uri += "?goto=ecentral_help";
            uri += "&help_url=help/eCentral_Online_Help.htm%23WebSync_Setup_Wizard/WebSync/";
            uri += "Patient_Financing/Patient_Financing.htm";
            // The URL itself is used as the file name of the process to start.
            ProcessStartInfo startInfo = new ProcessStartInfo(uri);
            Process process = new Process();
            process.StartInfo = startInfo;
            process.Start();
        }
        #endregion

        #region Inherited
        /// <summary>
        /// Disposes the designer container, if one was created, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. AcceptButton makes Enter act as Next and CancelButton makes Escape act
        /// as Cancel. The Deactivate handler that saves the settings is also attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.llHelp = new System.Windows.Forms.LinkLabel();
            this.cmbCheckCredit = new System.Windows.Forms.ComboBox();
            this.cmbCCCredit = new System.Windows.Forms.ComboBox();
            this.cmbCheckPayment = new System.Windows.Forms.ComboBox();
            this.cmbCCPayment = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMerchantNo = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.rallatoGroupBox1.SuspendLayout();
            this.rallatoGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // llHelp
            // 
            this.llHelp.AutoSize = true;
            this.llHelp.BackColor = System.Drawing.Color.Transparent;
            this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llHelp.Image = Properties.Resources.help;
            this.llHelp.Location = new System.Drawing.Point(565, 13);
            this.llHelp.Name = "llHelp";
            this.llHelp.Size = new System.Drawing.Size(25, 20);
            this.llHelp.TabIndex = 5;
            this.llHelp.TabStop = true;
            this.llHelp.Text = "    ";
            this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
            // 
            // cmbCheckCredit
            // 
            this.cmbCheckCredit.FormattingEnabled = true;
            this.cmbCheckCredit.Location = new System.Drawing.Point(147, 111);
            this.cmbCheckCredit.Name = "cmbCheckCredit";
            this.cmbCheckCredit.Size = new System.Drawing.Size(206, 21);
            this.cmbCheckCredit.TabIndex = 7;
            // 
            // cmbCCCredit
            // 
            this.cmbCCCredit.FormattingEnabled = true;
            this.cmbCCCredit.Location = new System.Drawing.Point(148, 84);
            this.cmbCCCredit.Name = "cmbCCCredit";
            this.cmbCCCredit.Size = new System.Drawing.Size(205, 21);
            this.cmbCCCredit.TabIndex = 6;
            // 
            // cmbCheckPayment
            // 
            this.cmbCheckPayment.FormattingEnabled = true;
            this.cmbCheckPayment.Location = new System.Drawing.Point(148, 57);
            this.cmbCheckPayment.Name = "cmbCheckPayment";
            this.cmbCheckPayment.Size = new System.Drawing.Size(205, 21);
            this.cmbCheckPayment.TabIndex = 5;
            // 
            // cmbCCPayment
            // 
            this.cmbCCPayment.FormattingEnabled = true;
            this.cmbCCPayment.Location = new System.Drawing.Point(148, 30);
            this.cmbCCPayment.Name = "cmbCCPayment";
            this.cmbCCPayment.Size = new System.Drawing.Size(205, 21);
            this.cmbCCPayment.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(121, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Electronic Check Credit:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(49, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Credit Card Credit:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Electronic Check Payment:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Credit Card Payment:";
            // 
            // tbMerchantNo
            // 
            this.tbMerchantNo.Location = new System.Drawing.Point(108, 28);
            this.tbMerchantNo.MaxLength = 200;
            this.tbMerchantNo.Name = "tbMerchantNo";
            this.tbMerchantNo.Size = new System.Drawing.Size(245, 20);
            this.tbMerchantNo.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Merchant Number:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = Properties.Resources.patFinanceTitle;
            this.pictureBox1.Location = new System.Drawing.Point(43, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(225, 72);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // bttnBack
            // 
            this.bttnBack.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
            this.bttnBack.DefaultScheme = true;
            this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnBack.Hint = "";
            this.bttnBack.Location = new System.Drawing.Point(332, 454);
            this.bttnBack.Name = "bttnBack";
            this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnBack.Size = new System.Drawing.Size(76, 23);
            this.bttnBack.TabIndex = 3;
            this.bttnBack.Text = "Back";
            this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
            // 
            // bttnNext
            // 
            this.bttnNext.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
            this.bttnNext.DefaultScheme = true;
            this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnNext.Hint = "";
            this.bttnNext.Location = new System.Drawing.Point(414, 454);
            this.bttnNext.Name = "bttnNext";
            this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnNext.Size = new System.Drawing.Size(76, 23);
            this.bttnNext.TabIndex = 2;
            this.bttnNext.Text = "Next";
            this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
            // 
            // bttnCancel
            // 
            this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
            this.bttnCancel.DefaultScheme = true;
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Hint = "";
            this.bttnCancel.Location = new System.Drawing.Point(514, 454);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnCancel.Size = new System.Drawing.Size(76, 23);
            this.bttnCancel.TabIndex = 4;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.cmbCheckCredit);
            this.rallatoGroupBox1.Controls.Add(this.cmbCCPayment);
            this.rallatoGroupBox1.Controls.Add(this.cmbCCCredit);
            this.rallatoGroupBox1.Controls.Add(this.label2);
            this.rallatoGroupBox1.Controls.Add(this.cmbCheckPayment);
            this.rallatoGroupBox1.Controls.Add(this.label3);
            this.rallatoGroupBox1.Controls.Add(this.label4);
            this.rallatoGroupBox1.Controls.Add(this.label5);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(209, 209, 209);
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(127, 113);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(367, 153);
            this.rallatoGroupBox1.TabIndex = 0;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Payment/Adjustment Types for Online Payments";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Center;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add(this.tbMerchantNo);
            this.rallatoGroupBox2.Controls.Add(this.label6);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(209, 209, 209);
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(127, 289);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(367, 59);
            this.rallatoGroupBox2.TabIndex = 1;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Patient Financing";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Center;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // PatientFinancePane
            // 
            this.AcceptButton = this.bttnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(217, 217, 217);
            this.BackgroundImage = Properties.Resources.WizBkgWtrMrk;
            this.CancelButton = this.bttnCancel;
            this.ClientSize = new System.Drawing.Size(620, 487);
            this.Controls.Add(this.rallatoGroupBox2);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.bttnBack);
            this.Controls.Add(this.bttnNext);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.llHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientFinancePane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PatientFinancePane";
            this.Deactivate += new System.EventHandler(this.PatientFinancePane_Deactivate);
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

    /// <summary>
    /// Maps rows of DefAdjustment_dat. Type is the key column and is marked AutoNumber.
    /// </summary>
    [TableMapping("DefAdjustment_dat")]
    public class DefAdjustmentRecord : Persistent
    {
        #region Data
        short m_type;
        short m_defId;
        string m_description;
        #endregion

        #region Functions
        public DefAdjustmentRecord()
        { }
        /// <summary>
        /// Loads the row whose key equals type.
        /// </summary>
        public DefAdjustmentRecord(short type)
        {
            this.Load(type);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Because Type is the key, a change also sets KeyValueChanged as well as Dirty. Assigning
        /// the same value changes neither flag.
        /// </summary>
        [ColumnMapping("Type"), AutoNumber]
        public short Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                if (this.m_type != value)
                {
                    KeyValueChanged = true;
                    this.Dirty = true;
                    this.m_type = value;
                }
            }
        }
        [ColumnMapping("DefId")]
        public short DefId
        {
            get
            {
                return this.m_defId;
            }
            set
            {
                if (this.m_defId != value)
                {
                    this.Dirty = true;
                    this.m_defId = value;
                }
            }
        }
        [ColumnMapping("Description")]
        public string Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                if (this.m_description != value)
                {
                    this.Dirty = true;
                    this.m_description = value;
                }
            }
        }
        #endregion

        #region Statics
        /// <summary>
        /// Opens a new Manager and connection on each call and returns every row of the table.
        /// PopulateBoxes uses this result to fill the credit boxes.
        /// </summary>
        public static EntityCollection LoadAll()
        {
            Manager pm = new Manager();
            Connection con = pm.CreateConnection();
            return con.GetEntities(typeof(DefAdjustmentRecord));
        }
        #endregion
    }

    /// <summary>
    /// Same shape as DefAdjustmentRecord but mapped to DefPayment_dat. Its rows feed the two
    /// payment boxes.
    /// </summary>
    [TableMapping("DefPayment_dat")]
    public class DefPaymentRecord : Persistent
    {
        #region Data
        short m_type;
        short m_defId;
        string m_description;
        #endregion

        #region Functions
        public DefPaymentRecord()
        { }
        public DefPaymentRecord(short type)
        {
            this.Load(type);
        }
        #endregion
        #region Properties
        /// <summary>
        /// As with the adjustment record, changing the key sets KeyValueChanged as well as Dirty.
        /// </summary>
        [ColumnMapping("Type"), AutoNumber]
        public short Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                if (this.m_type != value)
                {
                    KeyValueChanged = true;
                    this.Dirty = true;
                    this.m_type = value;
                }
            }
        }
        [ColumnMapping("DefId")]
        public short DefId
        {
            get
            {
                return this.m_defId;
            }
            set
            {
                if (this.m_defId != value)
                {
                    this.Dirty = true;
                    this.m_defId = value;
                }
            }
        }
        [ColumnMapping("Description")]
        public string Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                if (this.m_description != value)
                {
                    this.Dirty = true;
                    this.m_description = value;
                }
            }
        }
        #endregion

        #region Statics
        /// <summary>
        /// Returns every payment definition row through a fresh connection, in the order the
        /// library yields them.
        /// </summary>
        public static EntityCollection LoadAll()
        {
            Manager pm = new Manager();
            Connection con = pm.CreateConnection();
            return con.GetEntities(typeof(DefPaymentRecord));
        }
        #endregion
    }
}
