/*
 * Final page of the setup wizard: a borderless form showing closing instructions and three
 * buttons, each routing back to the owning wizard form. Back and Cancel hand control to that
 * parent. Finish marks the shared settings object as completed and saves it before closing the
 * parent, so the pane keeps no state beyond the two references it is given.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.CustomControl.PinkieControls;
using Rallato.BridaTo.BridaToTools.Properties;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
    public class FinishPane : RallatoForm
    {
        /// <summary>
        /// Settings object shared with the owning wizard; Finish writes to it and saves it.
        /// </summary>
        private WizardSettings m_wSettings;
        private SetupWizardMain m_parent;

        private System.ComponentModel.IContainer components = null;
        private ButtonXP bttnBack;
        private ButtonXP bttnFinish;
        private ButtonXP bttnCancel;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Both references are kept for the button handlers, and the parent's title is updated as
        /// soon as the pane is built.
        /// </summary>
        public FinishPane(SetupWizardMain myParent, ref WizardSettings settings)
        {
            InitializeComponent();

            this.m_parent = myParent;
            this.m_wSettings = settings;

            this.m_parent.TitleModifier("WebSync Wizard - Finish");

            this.label1.Text = "The configured WebSync will provide the integration for eCentral to utilize your PELNERO software in ways that will improve almost every aspect of your office. It will allow your practice to effortlessly connect with payors, patients and other dental professionals to maximize practice productivity and profitability." + "\r\n\r\n" +
                "When you have completed the wizard and have customized the WebSync options to fit the needs of your practice, click Finish to save your changes.  You can then exit the wizard.  If you do not click Finish before you exit the wizard, or if you click Cancel, your changes will not be saved." + "\r\n\r\n" +
                "If you leave the wizard without saving your changes or if you need to change settings later, you can click the feature in the navigation list to go directly to that setup step.  Please note that you must complete the wizard once in its entirety before you can jump to individual steps.";
        }

        private void bttnBack_Click(object sender, System.EventArgs e)
        {
            // Tells the parent which pane is asking to step back, so it can choose the previous
            // page.
            this.m_parent.BackHandler(Child.Finish);
        }

        private void bttnFinish_Click(object sender, System.EventArgs e)
        {
            // The flag is set before saving so that it is persisted along with the rest of the
            // settings.
            this.m_wSettings.completedOnce = true;
            this.m_wSettings.SaveSettings();

            this.m_parent.Close();
        }

        private void bttnCancel_Click(object sender, System.EventArgs e)
        {
            this.m_parent.CancelHandler();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bttnBack = new ButtonXP();
            this.bttnFinish = new ButtonXP();
            this.bttnCancel = new ButtonXP();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bttnBack
            // 
            this.bttnBack.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
            this.bttnBack.DefaultScheme = true;
            this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnBack.Hint = "";
            this.bttnBack.Location = new System.Drawing.Point(332, 454);
            this.bttnBack.Name = "bttnBack";
            this.bttnBack.Scheme = ButtonXP.Schemes.Blue;
            this.bttnBack.Size = new System.Drawing.Size(76, 23);
            this.bttnBack.TabIndex = 1;
            this.bttnBack.Text = "Back";
            this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
            // 
            // bttnFinish
            // 
            this.bttnFinish.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
            this.bttnFinish.DefaultScheme = true;
            this.bttnFinish.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnFinish.Hint = "";
            this.bttnFinish.Location = new System.Drawing.Point(414, 454);
            this.bttnFinish.Name = "bttnFinish";
            this.bttnFinish.Scheme = ButtonXP.Schemes.Blue;
            this.bttnFinish.Size = new System.Drawing.Size(76, 23);
            this.bttnFinish.TabIndex = 0;
            this.bttnFinish.Text = "Finish";
            this.bttnFinish.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnFinish.Click += new System.EventHandler(this.bttnFinish_Click);
            // 
            // bttnCancel
            // 
            this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
            this.bttnCancel.DefaultScheme = true;
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Hint = "";
            this.bttnCancel.Location = new System.Drawing.Point(514, 454);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Scheme = ButtonXP.Schemes.Blue;
            this.bttnCancel.Size = new System.Drawing.Size(76, 23);
            this.bttnCancel.TabIndex = 2;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(12, 90);
            this.label1.MaximumSize = new System.Drawing.Size(578, 347);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(5, 10, 0, 10);
            this.label1.Size = new System.Drawing.Size(42, 35);
            this.label1.TabIndex = 29;
            this.label1.Text = "label1";
            // 
            // FinishPane
            // 
            this.AcceptButton = this.bttnFinish;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(217, 217, 217);
            this.BackgroundImage = Resources.WizBkgWtrMrk;
            this.CancelButton = this.bttnCancel;
            this.ClientSize = new System.Drawing.Size(620, 487);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bttnBack);
            this.Controls.Add(this.bttnFinish);
            this.Controls.Add(this.bttnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FinishPane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FinishPane";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
