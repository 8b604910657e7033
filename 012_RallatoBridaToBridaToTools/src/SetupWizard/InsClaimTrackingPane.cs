/*
 * A page of the setup wizard that shows and edits the insurance claim tracking settings held in
 * the shared WizardSettings. The constructor copies the provider range, carrier range,
 * days-past-due choice and pretreatment flag into the controls. Back and Next pass control to the
 * parent only when VerifyData accepts both ranges. When the form deactivates, unless Cancel was
 * pressed, the control values are written back and the parent's noErrorFlag is set from
 * VerifyData. The chevron buttons open lookup dialogs that fill a range end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.Controls;


namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	/// <summary>
	/// Summary description for InsClaimTrackingPane.
	/// </summary>
	public class InsClaimTrackingPane : Rallato.Controls.RallatoForm
	{
		#region Private Data Members
		/// <summary>
		/// The settings object this pane reads in the constructor and writes back in the Deactivate
		/// handler.
		/// </summary>
		private WizardSettings	m_wSettings;
		/// <summary>
		/// The owning wizard, which receives the title, the Back, Next and Cancel navigation calls,
		/// and the noErrorFlag.
		/// </summary>
		private SetupWizardMain	m_parent;
		/// <summary>
		/// Set by Cancel so that the Deactivate handler skips copying the controls back into the
		/// settings.
		/// </summary>
		private bool			m_cancelled;
		#endregion
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbProvTo;
		private System.Windows.Forms.TextBox tbProvFrom;
		private System.Windows.Forms.TextBox tbInsCarrierTo;
		private System.Windows.Forms.TextBox tbInsCarrierFrom;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton rbOverZero;
		private System.Windows.Forms.RadioButton rbOver90;
		private System.Windows.Forms.RadioButton rbOver30;
		private System.Windows.Forms.RadioButton rbOver60;
		private System.Windows.Forms.CheckBox cbIncPreEst;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel llHelp;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox3;
		private Rallato.Controls.CheveronButton bttnProvTo;
		private Rallato.Controls.CheveronButton bttnProvFrom;
		private Rallato.Controls.CheveronButton bttnInsCarrierTo;
		private Rallato.Controls.CheveronButton bttnInsCarrierFrom;


		#region RALLATO Source
		/// <summary>
		/// The parent and settings must be non-null, since both are dereferenced before the
		/// constructor returns.
		/// </summary>
		public InsClaimTrackingPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//construct
			m_parent = myParent;
			m_wSettings = settings;

			// fill out the form to reflect what is in our settings
			tbInsCarrierFrom.Text = m_wSettings.InsTrackSettings.insCarrierFrom;
			tbInsCarrierTo.Text = m_wSettings.InsTrackSettings.insCarrierTo;
			tbProvFrom.Text = m_wSettings.InsTrackSettings.provFrom;
			tbProvTo.Text = m_wSettings.InsTrackSettings.provTo;
			
			// All four radio buttons sit in one group box, so checking one unchecks the others. If
			// several flags are true, the last assignment wins: with overZero and over90 both set,
			// Over 90 shows as checked.
			rbOverZero.Checked = m_wSettings.InsTrackSettings.overZero;
			rbOver30.Checked = m_wSettings.InsTrackSettings.over30;
			rbOver60.Checked = m_wSettings.InsTrackSettings.over60;
			rbOver90.Checked = m_wSettings.InsTrackSettings.over90;

			cbIncPreEst.Checked = m_wSettings.InsTrackSettings.incPretreatEst;

			// set the title
			m_parent.TitleModifier("WebSync Wizard - Insurance Claim Tracking Setup");

			// set the no error flag since we have valid data already
			m_parent.noErrorFlag = true;
		}

		//handlers for buttons

		private void bttnBack_Click(object sender, System.EventArgs e)
		{
			// On failure VerifyData has already shown a warning, and the page stays where it is.
			if (VerifyData())
				m_parent.BackHandler(Child.InsTrack);
		}

		private void bttnNext_Click(object sender, System.EventArgs e)
		{
			if (VerifyData())
				m_parent.NextHandler(Child.InsTrack);
		}

		private void bttnCancel_Click(object sender, System.EventArgs e)
		{
			// This flag is set before CancelHandler runs, so a Deactivate raised while the wizard
			// cancels does not save the edits.
			m_cancelled = true;
			m_parent.CancelHandler();
		}

		// validate data
		private bool	VerifyData()
		{
			// Both ranges are checked even when the first fails, so the user may see two warnings.
			// The comparison is culture-sensitive and case-sensitive. For example, From "B" and To
			// "A" compare greater than zero and fail. From "A" with an empty To also fails, unless
			// one end is "<ALL>".
			bool bRetVal = true;

			// the provider combination is bogus
			if (string.Compare(tbProvFrom.Text, tbProvTo.Text) > 0)
			{
				// A reversed range is accepted when either end reads "<ALL>", since that end
				// stands for every value rather than for its own text.
				if (string.Compare(tbProvFrom.Text, "<ALL>") != 0 && 
					string.Compare(tbProvTo.Text, "<ALL>") != 0) 
				{
					MessageBox.Show("Invalid Provider Range", "WebSync Wizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					bRetVal = false;
				}
			}

			// the ins carrier combination is bogus
			if (string.Compare(tbInsCarrierFrom.Text, tbInsCarrierTo.Text) > 0)
			{
				if (string.Compare(tbInsCarrierFrom.Text, "<ALL>") != 0 && 
					string.Compare(tbInsCarrierTo.Text, "<ALL>") != 0) 
				{
					MessageBox.Show("Invalid Insurance Range", "WebSync Wizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					bRetVal = false;
				}
			}
						
			// True only when neither range was reversed, or when each reversed range had an
			// "<ALL>" end.
			return bRetVal;
		}

		//on deactivate set all the parameters....
		private void InsClaimTrackingPane_Deactivate(object sender, System.EventArgs e)
		{
			// The values are saved even when they are invalid. The validity is only recorded in
			// noErrorFlag, and VerifyData may show its warnings here as well.
			if (!m_cancelled)
			{
					m_wSettings.InsTrackSettings.insCarrierFrom = tbInsCarrierFrom.Text;
					m_wSettings.InsTrackSettings.insCarrierTo = tbInsCarrierTo.Text;
					m_wSettings.InsTrackSettings.provFrom = tbProvFrom.Text;
					m_wSettings.InsTrackSettings.provTo = tbProvTo.Text;
				
					m_wSettings.InsTrackSettings.overZero = rbOverZero.Checked;
					m_wSettings.InsTrackSettings.over30 = rbOver30.Checked;
					m_wSettings.InsTrackSettings.over60 = rbOver60.Checked;
					m_wSettings.InsTrackSettings.over90 = rbOver90.Checked;

					m_wSettings.InsTrackSettings.incPretreatEst = cbIncPreEst.Checked;

					m_parent.noErrorFlag = VerifyData();
			}
		}
	
		//link handlers for help
		private void llHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The help address is built from the configured web server. "%23" is the URL-encoded
			// '#', which carries the page anchor inside the help_url query value.
			string str = "http://"+  m_wSettings.webServer;
			str += "/outside_login.jsp";
			str += 	"?goto=ecentral_help";
			str += 	"&help_url=help/eCentral_Online_Help.htm%23WebSync_Setup_Wizard/WebSync/";
			str += 	"Insurance_Claim_Tracking/Insurance_Claim_Tracking.htm";
			
			// view clicked, we should have ponted out web browser to the right page.....
			System.Diagnostics.Process.Start(str);
		}

		//lookup handlers for providers and carriers
		private void bttnProvFrom_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the lookup closes. Its provider property is then copied
			// whatever the dialog result was.
			GetProvider getProv = new GetProvider();
			getProv.ShowDialog();
			tbProvFrom.Text = getProv.provider;
		}

		private void bttnProvTo_Click(object sender, System.EventArgs e)
		{
			GetProvider getProv = new GetProvider();
			getProv.ShowDialog();
			tbProvTo.Text = getProv.provider;
		}

		private void bttnInsCarrierFrom_Click(object sender, System.EventArgs e)
		{
			// Same pattern as the provider lookups, reading insCarrier from the carrier dialog
			// once it closes.
			GetInsCarrier getCarrier = new GetInsCarrier();
			getCarrier.ShowDialog();
			tbInsCarrierFrom.Text = getCarrier.insCarrier;
		}

		private void bttnInsCarrierTo_Click(object sender, System.EventArgs e)
		{
			GetInsCarrier getCarrier = new GetInsCarrier();
			getCarrier.ShowDialog();
			tbInsCarrierTo.Text = getCarrier.insCarrier;
		}
		#endregion
		#region dispose/noop
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The components container is disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion 
		#region Web Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbProvTo = new System.Windows.Forms.TextBox();
			this.tbProvFrom = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbInsCarrierTo = new System.Windows.Forms.TextBox();
			this.tbInsCarrierFrom = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.rbOver90 = new System.Windows.Forms.RadioButton();
			this.rbOver30 = new System.Windows.Forms.RadioButton();
			this.rbOver60 = new System.Windows.Forms.RadioButton();
			this.rbOverZero = new System.Windows.Forms.RadioButton();
			this.cbIncPreEst = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.llHelp = new System.Windows.Forms.LinkLabel();
			this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
			this.bttnProvTo = new Rallato.Controls.CheveronButton();
			this.bttnProvFrom = new Rallato.Controls.CheveronButton();
			this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
			this.rallatoGroupBox3 = new Rallato.Controls.RallatoGroupBox();
			this.bttnInsCarrierTo = new Rallato.Controls.CheveronButton();
			this.bttnInsCarrierFrom = new Rallato.Controls.CheveronButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.rallatoGroupBox1.SuspendLayout();
			this.rallatoGroupBox2.SuspendLayout();
			this.rallatoGroupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbProvTo
			// 
			this.tbProvTo.Location = new System.Drawing.Point(58, 53);
			this.tbProvTo.Name = "tbProvTo";
			this.tbProvTo.Size = new System.Drawing.Size(69, 20);
			this.tbProvTo.TabIndex = 2;
			// 
			// tbProvFrom
			// 
			this.tbProvFrom.Location = new System.Drawing.Point(58, 30);
			this.tbProvFrom.Name = "tbProvFrom";
			this.tbProvFrom.Size = new System.Drawing.Size(69, 20);
			this.tbProvFrom.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(26, 53);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(23, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "To:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(18, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "From:";
			// 
			// tbInsCarrierTo
			// 
			this.tbInsCarrierTo.Location = new System.Drawing.Point(45, 51);
			this.tbInsCarrierTo.Name = "tbInsCarrierTo";
			this.tbInsCarrierTo.Size = new System.Drawing.Size(186, 20);
			this.tbInsCarrierTo.TabIndex = 2;
			// 
			// tbInsCarrierFrom
			// 
			this.tbInsCarrierFrom.Location = new System.Drawing.Point(45, 28);
			this.tbInsCarrierFrom.Name = "tbInsCarrierFrom";
			this.tbInsCarrierFrom.Size = new System.Drawing.Size(186, 20);
			this.tbInsCarrierFrom.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(14, 51);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(23, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "To:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 28);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(33, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "From:";
			// 
			// rbOver90
			// 
			this.rbOver90.AutoSize = true;
			this.rbOver90.Location = new System.Drawing.Point(86, 52);
			this.rbOver90.Name = "rbOver90";
			this.rbOver90.Size = new System.Drawing.Size(63, 17);
			this.rbOver90.TabIndex = 3;
			this.rbOver90.TabStop = true;
			this.rbOver90.Text = "Over 90";
			this.rbOver90.UseVisualStyleBackColor = true;
			// 
			// rbOver30
			// 
			this.rbOver30.AutoSize = true;
			this.rbOver30.Location = new System.Drawing.Point(86, 31);
			this.rbOver30.Name = "rbOver30";
			this.rbOver30.Size = new System.Drawing.Size(63, 17);
			this.rbOver30.TabIndex = 1;
			this.rbOver30.TabStop = true;
			this.rbOver30.Text = "Over 30";
			this.rbOver30.UseVisualStyleBackColor = true;
			// 
			// rbOver60
			// 
			this.rbOver60.AutoSize = true;
			this.rbOver60.Location = new System.Drawing.Point(17, 52);
			this.rbOver60.Name = "rbOver60";
			this.rbOver60.Size = new System.Drawing.Size(63, 17);
			this.rbOver60.TabIndex = 2;
			this.rbOver60.TabStop = true;
			this.rbOver60.Text = "Over 60";
			this.rbOver60.UseVisualStyleBackColor = true;
			// 
			// rbOverZero
			// 
			this.rbOverZero.AutoSize = true;
			this.rbOverZero.Location = new System.Drawing.Point(17, 31);
			this.rbOverZero.Name = "rbOverZero";
			this.rbOverZero.Size = new System.Drawing.Size(57, 17);
			this.rbOverZero.TabIndex = 0;
			this.rbOverZero.TabStop = true;
			this.rbOverZero.Text = "Over 0";
			this.rbOverZero.UseVisualStyleBackColor = true;
			// 
			// cbIncPreEst
			// 
			this.cbIncPreEst.AutoSize = true;
			this.cbIncPreEst.BackColor = System.Drawing.Color.Transparent;
			this.cbIncPreEst.Location = new System.Drawing.Point(151, 325);
			this.cbIncPreEst.Name = "cbIncPreEst";
			this.cbIncPreEst.Size = new System.Drawing.Size(172, 17);
			this.cbIncPreEst.TabIndex = 3;
			this.cbIncPreEst.Text = "Include Pretreatment Estimates";
			this.cbIncPreEst.UseVisualStyleBackColor = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.claimTrkngTitle;
			this.pictureBox1.Location = new System.Drawing.Point(44, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(285, 78);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// llHelp
			// 
			this.llHelp.AutoSize = true;
			this.llHelp.BackColor = System.Drawing.Color.Transparent;
			this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.llHelp.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.help;
			this.llHelp.Location = new System.Drawing.Point(565, 13);
			this.llHelp.Name = "llHelp";
			this.llHelp.Size = new System.Drawing.Size(25, 20);
			this.llHelp.TabIndex = 7;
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
			this.bttnBack.TabIndex = 5;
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
			this.bttnNext.TabIndex = 4;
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
			this.bttnCancel.TabIndex = 6;
			this.bttnCancel.Text = "Cancel";
			this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
			// 
			// rallatoGroupBox1
			// 
			this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox1.Controls.Add(this.bttnProvTo);
			this.rallatoGroupBox1.Controls.Add(this.bttnProvFrom);
			this.rallatoGroupBox1.Controls.Add(this.tbProvFrom);
			this.rallatoGroupBox1.Controls.Add(this.label2);
			this.rallatoGroupBox1.Controls.Add(this.tbProvTo);
			this.rallatoGroupBox1.Controls.Add(this.label3);
			this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
			this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox1.Location = new System.Drawing.Point(151, 116);
			this.rallatoGroupBox1.Name = "rallatoGroupBox1";
			this.rallatoGroupBox1.Size = new System.Drawing.Size(175, 86);
			this.rallatoGroupBox1.TabIndex = 0;
			this.rallatoGroupBox1.TabStop = false;
			this.rallatoGroupBox1.Text = "Select Claim Billing Provider";
			this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.BottomToTop;
			this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// bttnProvTo
			// 
			this.bttnProvTo.Location = new System.Drawing.Point(128, 51);
			this.bttnProvTo.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnProvTo.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnProvTo.Name = "bttnProvTo";
			this.bttnProvTo.Size = new System.Drawing.Size(24, 24);
			this.bttnProvTo.TabIndex = 3;
			this.bttnProvTo.Text = "cheveronButton2";
			this.bttnProvTo.Click += new System.EventHandler(this.bttnProvTo_Click);
			// 
			// bttnProvFrom
			// 
			this.bttnProvFrom.Location = new System.Drawing.Point(129, 27);
			this.bttnProvFrom.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnProvFrom.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnProvFrom.Name = "bttnProvFrom";
			this.bttnProvFrom.Size = new System.Drawing.Size(24, 24);
			this.bttnProvFrom.TabIndex = 1;
			this.bttnProvFrom.Text = "cheveronButton1";
			this.bttnProvFrom.Click += new System.EventHandler(this.bttnProvFrom_Click);
			// 
			// rallatoGroupBox2
			// 
			this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox2.Controls.Add(this.rbOver90);
			this.rallatoGroupBox2.Controls.Add(this.rbOver30);
			this.rallatoGroupBox2.Controls.Add(this.rbOverZero);
			this.rallatoGroupBox2.Controls.Add(this.rbOver60);
			this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
			this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox2.Location = new System.Drawing.Point(351, 116);
			this.rallatoGroupBox2.Name = "rallatoGroupBox2";
			this.rallatoGroupBox2.Size = new System.Drawing.Size(175, 86);
			this.rallatoGroupBox2.TabIndex = 1;
			this.rallatoGroupBox2.TabStop = false;
			this.rallatoGroupBox2.Text = "Minimum Days Past Due";
			this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.BottomToTop;
			this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			// 
			// rallatoGroupBox3
			// 
			this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox3.Controls.Add(this.bttnInsCarrierTo);
			this.rallatoGroupBox3.Controls.Add(this.bttnInsCarrierFrom);
			this.rallatoGroupBox3.Controls.Add(this.tbInsCarrierFrom);
			this.rallatoGroupBox3.Controls.Add(this.label5);
			this.rallatoGroupBox3.Controls.Add(this.tbInsCarrierTo);
			this.rallatoGroupBox3.Controls.Add(this.label4);
			this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
			this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox3.Location = new System.Drawing.Point(151, 224);
			this.rallatoGroupBox3.Name = "rallatoGroupBox3";
			this.rallatoGroupBox3.Size = new System.Drawing.Size(268, 81);
			this.rallatoGroupBox3.TabIndex = 2;
			this.rallatoGroupBox3.TabStop = false;
			this.rallatoGroupBox3.Text = "Select Insurance Carrier(s)";
			this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.BottomToTop;
			this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
			// 
			// bttnInsCarrierTo
			// 
			this.bttnInsCarrierTo.Location = new System.Drawing.Point(232, 49);
			this.bttnInsCarrierTo.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnInsCarrierTo.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnInsCarrierTo.Name = "bttnInsCarrierTo";
			this.bttnInsCarrierTo.Size = new System.Drawing.Size(24, 24);
			this.bttnInsCarrierTo.TabIndex = 3;
			this.bttnInsCarrierTo.Text = "cheveronButton4";
			this.bttnInsCarrierTo.Click += new System.EventHandler(this.bttnInsCarrierTo_Click);
			// 
			// bttnInsCarrierFrom
			// 
			this.bttnInsCarrierFrom.Location = new System.Drawing.Point(232, 25);
			this.bttnInsCarrierFrom.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnInsCarrierFrom.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnInsCarrierFrom.Name = "bttnInsCarrierFrom";
			this.bttnInsCarrierFrom.Size = new System.Drawing.Size(24, 24);
			this.bttnInsCarrierFrom.TabIndex = 1;
			this.bttnInsCarrierFrom.Text = "cheveronButton3";
			this.bttnInsCarrierFrom.Click += new System.EventHandler(this.bttnInsCarrierFrom_Click);
			// 
			// InsClaimTrackingPane
			// 
			this.AcceptButton = this.bttnNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.BackgroundImage = global::Rallato.BridaTo.BridaToTools.Properties.Resources.WizBkgWtrMrk;
			this.CancelButton = this.bttnCancel;
			this.ClientSize = new System.Drawing.Size(620, 487);
			this.Controls.Add(this.rallatoGroupBox3);
			this.Controls.Add(this.rallatoGroupBox2);
			this.Controls.Add(this.rallatoGroupBox1);
			this.Controls.Add(this.bttnBack);
			this.Controls.Add(this.bttnNext);
			this.Controls.Add(this.bttnCancel);
			this.Controls.Add(this.llHelp);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cbIncPreEst);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsClaimTrackingPane";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "InsClaimTrackingPane";
			this.Deactivate += new System.EventHandler(this.InsClaimTrackingPane_Deactivate);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.rallatoGroupBox1.ResumeLayout(false);
			this.rallatoGroupBox1.PerformLayout();
			this.rallatoGroupBox2.ResumeLayout(false);
			this.rallatoGroupBox2.PerformLayout();
			this.rallatoGroupBox3.ResumeLayout(false);
			this.rallatoGroupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
