/*
 * The opening page of a setup wizard: it shows a fixed introduction and hands navigation back to
 * the parent wizard. The constructor stores the parent and the settings and sets the parent's
 * title. Next and Cancel only forward to the parent's handlers. The help link builds a page
 * address from the settings' web server and opens it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;

using Rallato.Controls;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	///<summary>
	///Class <c>StartPane</c> implements the "start" child pane for the BridaTo wizard.
	///</summary>
	public class StartPane : Rallato.Controls.RallatoForm
	{
		#region Class Constructor
		public StartPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			// Must run before label1.Text is assigned, because label1 is only created inside
			// InitializeComponent.
			InitializeComponent();
			m_parent = myParent;
			m_wSettings = settings;
			m_parent.TitleModifier("WebSync Wizard - Start");

			// label1 is AutoSize with a MaximumSize of 578 by 347, so this text wraps inside that
			// box rather than widening the pane.
			label1.Text = "\r\n"
				+ "The WebSync Wizard helps you set up the WebSync.  This wizard will take you through steps to set up the "
				+ "WebSync options and these features of the WebSync: Correspondence, Patient Uploads, Patient Questionnaire, "
				+ "Patient Financing, Referral Uploads, Insurance Eligibility verification, and Insurance Claim Tracking.\r\n\r\n"
				+ "If you want to set up each WebSync option in the wizard, click Next to continue to the next step and "
				+ "proceed through the wizard.  If at any time you need to return to a previous step, click Back to return "
				+ "to the previous step in the Wizard.\r\n\r\n"
				+ "If you want to set up a specific feature of the WebSync without going through all the steps in the Wizard, "
				+ "click the feature in the navigation list to go directly to that setup step.  Please note that you must "
				+ "complete the wizard once in its entirety before you can jump to individual steps.\r\n\r\n"
				+ "You must go to the Finish step of the wizard and click Finish to save any changes you make before you "
				+ "exit the wizard.  If you need to exit the wizard before you click Finish, click Cancel.  If you cancel "
				+ "and leave the wizard without clicking Finish, all your changes will be lost.\r\n\r\n"
				+ "If you need help at any time while you are using the WebSync Wizard, click the Help button (question mark) "
				+ "to open the help topics for the wizard.\r\n\r\n"
				+ "By enabling and configuring each of the WebSync uploads, you empower PELNERO to improve the productivity and "
				+ "profitability of your practice through automated processes. Each upload performs a function that is necessary "
				+ "for the components of eCentral to operate effectively and provide you with the full benefit of the program. "
				+ "Click Next to learn more about each upload and to continue the WebSync set up.\r\n\r\n";
		}
		#endregion

		#region Code Behind For Navigation-related Events
		/// <summary>
		/// Closing the wizard and discarding changes is left to the parent.
		/// </summary>
		private void bttnCancel_Click(object sender, System.EventArgs e)
		{
			m_parent.CancelHandler();
		}

		private void bttnNext_Click(object sender, System.EventArgs e)
		{
			// Passing Child.Start tells the parent which pane is asking to move forward.
			m_parent.NextHandler(Child.Start);
		}
		#endregion
		#region Code Behind For Help button and related methods
		private void llHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string url = "http://" + m_wSettings.webServer;
			url += "/outside_login.jsp";
			url += "?goto=ecentral_help";
			// %23 is the encoded '#', so the page anchor travels inside the help_url value instead
			// of ending the query string.
			url += "&help_url=help/eCentral_Online_Help.htm%23WebSync_Setup_Wizard/";
			url += "BridaTo_Toolbar_Setup_Wizard.htm";
			// The address is handed to Process.Start, which asks the system to open it rather than
			// opening it itself.
			System.Diagnostics.Process.Start(url);
		}
		#endregion

		#region Class Fields
		/// <summary>
		/// Both fields are set once, in the constructor, and are read by the event handlers.
		/// </summary>
		WizardSettings m_wSettings;
		SetupWizardMain m_parent;
		#endregion

		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.label1 = new System.Windows.Forms.Label();
			this.llHelp = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// bttnCancel
			// 
			this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(217)), ((System.Byte)(217)), ((System.Byte)(217)));
			this.bttnCancel.DefaultScheme = true;
			this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnCancel.Hint = "";
			this.bttnCancel.Location = new System.Drawing.Point(514, 454);
			this.bttnCancel.Name = "bttnCancel";
			this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnCancel.Size = new System.Drawing.Size(76, 23);
			this.bttnCancel.TabIndex = 1;
			this.bttnCancel.Text = "Cancel";
			this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.TopLeft;
			this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
			// 
			// bttnNext
			// 
			this.bttnNext.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(217)), ((System.Byte)(217)), ((System.Byte)(217)));
			this.bttnNext.DefaultScheme = true;
			this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnNext.Hint = "";
			this.bttnNext.Location = new System.Drawing.Point(414, 454);
			this.bttnNext.Name = "bttnNext";
			this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnNext.Size = new System.Drawing.Size(76, 23);
			this.bttnNext.TabIndex = 0;
			this.bttnNext.Text = "Next";
			this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.TopLeft;
			this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(12, 58);
			this.label1.MaximumSize = new System.Drawing.Size(578, 347);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(5, 10, 0, 10);
			this.label1.Size = new System.Drawing.Size(42, 35);
			this.label1.TabIndex = 3;
			this.label1.Text = "label1";
			// 
			// llHelp
			// 
			this.llHelp.AutoSize = true;
			this.llHelp.BackColor = System.Drawing.Color.Transparent;
			this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.llHelp.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.help;
			this.llHelp.Location = new System.Drawing.Point(565, 13);
			this.llHelp.Name = "llHelp";
			this.llHelp.Size = new System.Drawing.Size(25, 20);
			this.llHelp.TabIndex = 7;
			this.llHelp.TabStop = true;
			this.llHelp.Text = "    ";
			this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
			// 
			// StartPane
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(217)), ((System.Byte)(217)));
			this.BackgroundImage = global::Rallato.BridaTo.BridaToTools.Properties.Resources.WizBkgWtrMrk;
			this.ClientSize = new System.Drawing.Size(620, 487);
			this.Controls.Add(this.llHelp);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bttnNext);
			this.Controls.Add(this.bttnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StartPane";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

		#region Class DataMembers
		/// <summary>
		/// The Next and Cancel buttons use the custom ButtonXP control, and both have a
		/// DialogResult of Cancel.
		/// </summary>
		Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
		Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// label1 is created in InitializeComponent and gets its text in the constructor.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel llHelp;
		#endregion
	}
}
