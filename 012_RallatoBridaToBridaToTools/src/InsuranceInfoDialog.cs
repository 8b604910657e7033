/*
 * Builds a dialog that sets each of eight read-only change boxes, covering primary and secondary
 * dental and medical carrier and subscriber, from one imported update row and up to four existing
 * insurance rows. The constructor builds the controls first, then fills them, then sets the alert
 * checkbox. After the dialog closes, the caller reads the checkbox through GetDialogChanges and
 * the button through DialogResult: OK for the OK button, Abort for Cancel or Escape.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Shows imported insurance changes next to the current insurance information.
	/// </summary>
	public class InsuranceInfoDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox m_cbCreateAlert;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox PrimayDentalGroupBox;

		/// <summary>
		/// Dental change boxes: the Pri/Sec pair holds the primary plan and the Sec pair the
		/// secondary, each with a carrier box and a subscriber box.
		/// </summary>
		private Rallato.CustomControl.ChangeBox.ChangeBox changePriCarrier;
		private Rallato.CustomControl.ChangeBox.ChangeBox changePriSub;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeSecCarrier;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeSecSub;

		/// <summary>
		/// Medical change boxes, laid out in the right-hand column and filled from the PMed and
		/// SMed columns of the update row.
		/// </summary>
		private Rallato.CustomControl.ChangeBox.ChangeBox changePriMedCarrier	;
		private Rallato.CustomControl.ChangeBox.ChangeBox changePriMedSub;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeSecMedCarrier	;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeSecMedSub;
		
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.Container components = null;

		public InsuranceInfoDialog(System.Data.DataRow a_updateRow, System.Data.DataRow a_primaryInsuranceRow, System.Data.DataRow a_secondaryInsuranceRow, System.Data.DataRow a_primaryMedicalRow, System.Data.DataRow a_secondaryMedicalRow, bool a_createPatientAlert)
		{
			// This must run first: every change box and the checkbox are created here, and the
			// next two lines would fail on null fields without it.
			InitializeComponent();
			InitializeChangeBoxesDataRow(a_updateRow, a_primaryInsuranceRow, a_secondaryInsuranceRow, a_primaryMedicalRow, a_secondaryMedicalRow);
			// This overrides the designer's default of checked, so the caller's flag decides the
			// initial state.
			m_cbCreateAlert.Checked = a_createPatientAlert;
		}

		/// <summary>
		/// Any of the four insurance rows may be null; that pair's SecondaryLabel then keeps the
		/// designer's null. a_updateRow has no null check and is always read.
		/// </summary>
		public void InitializeChangeBoxesDataRow(System.Data.DataRow a_updateRow, System.Data.DataRow a_primaryInsuranceRow, System.Data.DataRow a_secondaryInsuranceRow, System.Data.DataRow a_primaryMedicalRow, System.Data.DataRow a_secondaryMedicalRow)
		{
			if(a_primaryInsuranceRow != null)
			{
				// The carrier label comes from the row's InsCoName column, while the subscriber
				// label is built by BridaToHelper.
				changePriCarrier.SecondaryLabel = a_primaryInsuranceRow[Rallato.DBThunk.InsCol.InsCoName].ToString();
				changePriSub.SecondaryLabel = BridaToHelper.GetSubscriberName(a_primaryInsuranceRow, (long)0);
			}

			if(a_secondaryInsuranceRow != null)
			{
				changeSecCarrier.SecondaryLabel = a_secondaryInsuranceRow[Rallato.DBThunk.InsCol.InsCoName].ToString();
				changeSecSub.SecondaryLabel = BridaToHelper.GetSubscriberName(a_secondaryInsuranceRow, (long)0);
			}
		    
			if(a_primaryMedicalRow != null)
			{
				changePriMedCarrier.SecondaryLabel = a_primaryMedicalRow[Rallato.DBThunk.InsCol.InsCoName].ToString();
				changePriMedSub.SecondaryLabel = BridaToHelper.GetSubscriberName(a_primaryMedicalRow, (long)0);
			}

			if(a_secondaryMedicalRow != null)
			{
				changeSecMedCarrier.SecondaryLabel = a_secondaryMedicalRow[Rallato.DBThunk.InsCol.InsCoName].ToString();
				changeSecMedSub.SecondaryLabel = BridaToHelper.GetSubscriberName(a_secondaryMedicalRow, (long)0);
			}

			// Each InitialText and TextBoxValue pair reads the same update column, so both start
			// with the same imported value. A DBNull column turns into an empty string through
			// ToString.
			changePriCarrier.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PInsPlan].ToString();
			changePriSub.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PInsSub].ToString();
			changeSecCarrier.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SInsPlan].ToString();
			changeSecSub.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SInsSub].ToString();
			changePriMedCarrier.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PMedInsPlan].ToString();
			changePriMedSub.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PMedInsSub].ToString();
			changeSecMedCarrier.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SMedInsPlan].ToString();
			changeSecMedSub.InitialText = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SMedInsSub].ToString();
			changePriCarrier.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PInsPlan].ToString();
			changePriSub.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PInsSub].ToString();
			changeSecCarrier.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SInsPlan].ToString();
			changeSecSub.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SInsSub].ToString();
			changePriMedCarrier.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PMedInsPlan].ToString();
			changePriMedSub.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.PMedInsSub].ToString();
			changeSecMedCarrier.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SMedInsPlan].ToString();
			changeSecMedSub.TextBoxValue = a_updateRow[Rallato.DBThunk.BridaToPatUpdCol.SMedInsSub].ToString();

		}

		/// <summary>
		/// This only reads the checkbox, so it can be called after ShowDialog returns, because the
		/// form object still holds the user's choice.
		/// </summary>
		public void GetDialogChanges(out bool a_createAlert)
		{
			a_createAlert = m_cbCreateAlert.Checked;
		}
			
		protected override void Dispose( bool disposing )
		{
			// The component container is only released on an explicit Dispose, not during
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InsuranceInfoDialog));
			this.m_cbCreateAlert = new System.Windows.Forms.CheckBox();
			this.PrimayDentalGroupBox = new System.Windows.Forms.GroupBox();
			this.changePriCarrier = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changePriSub = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.changeSecCarrier = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeSecSub = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.changePriMedCarrier = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changePriMedSub = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.changeSecMedCarrier = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeSecMedSub = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.PrimayDentalGroupBox.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_cbCreateAlert
			// 
			this.m_cbCreateAlert.Checked = true;
			this.m_cbCreateAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_cbCreateAlert.Location = new System.Drawing.Point(8, 232);
			this.m_cbCreateAlert.Name = "m_cbCreateAlert";
			this.m_cbCreateAlert.Size = new System.Drawing.Size(248, 24);
			this.m_cbCreateAlert.TabIndex = 2;
			this.m_cbCreateAlert.Text = "Crea&te Patient Alert for insurance changes";
			// 
			// PrimayDentalGroupBox
			// 
			this.PrimayDentalGroupBox.Controls.Add(this.changePriCarrier);
			this.PrimayDentalGroupBox.Controls.Add(this.changePriSub);
			this.PrimayDentalGroupBox.Location = new System.Drawing.Point(8, 8);
			this.PrimayDentalGroupBox.Name = "PrimayDentalGroupBox";
			this.PrimayDentalGroupBox.Size = new System.Drawing.Size(256, 104);
			this.PrimayDentalGroupBox.TabIndex = 3;
			this.PrimayDentalGroupBox.TabStop = false;
			this.PrimayDentalGroupBox.Text = "Primary Dental Insurance";
			// 
			// changePriCarrier
			// 
			this.changePriCarrier.ChangedLabelColor = System.Drawing.Color.Red;
			this.changePriCarrier.LabelControl = null;
			this.changePriCarrier.DescriptionLabel = "Carrier";
			this.changePriCarrier.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changePriCarrier.Location = new System.Drawing.Point(8, 56);
			this.changePriCarrier.MaxLength = 40;
			this.changePriCarrier.Name = "changePriCarrier";
			this.changePriCarrier.SecondaryLabel = null;
			this.changePriCarrier.ReadOnly = true;
			this.changePriCarrier.Size = new System.Drawing.Size(240, 40);
			this.changePriCarrier.TabIndex = 1;
			this.changePriCarrier.TextBoxValue = null;
			// 
			// changePriSub
			// 
			this.changePriSub.ChangedLabelColor = System.Drawing.Color.Red;
			this.changePriSub.LabelControl = null;
			this.changePriSub.DescriptionLabel = "Subscriber";
			this.changePriSub.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changePriSub.Location = new System.Drawing.Point(8, 16);
			this.changePriSub.MaxLength = 40;
			this.changePriSub.Name = "changePriSub";
			this.changePriSub.SecondaryLabel = null;
			this.changePriSub.ReadOnly = true;
			this.changePriSub.Size = new System.Drawing.Size(240, 40);
			this.changePriSub.TabIndex = 0;
			this.changePriSub.TextBoxValue = null;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.changeSecCarrier);
			this.groupBox6.Controls.Add(this.changeSecSub);
			this.groupBox6.Location = new System.Drawing.Point(8, 120);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(256, 104);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Secondary Dental Insurance";
			// 
			// changeSecCarrier
			// 
			this.changeSecCarrier.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeSecCarrier.LabelControl = null;
			this.changeSecCarrier.DescriptionLabel = "Carrier";
			this.changeSecCarrier.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeSecCarrier.Location = new System.Drawing.Point(8, 56);
			this.changeSecCarrier.MaxLength = 40;
			this.changeSecCarrier.Name = "changeSecCarrier";
			this.changeSecCarrier.SecondaryLabel = null;
			this.changeSecCarrier.ReadOnly = true;
			this.changeSecCarrier.Size = new System.Drawing.Size(240, 40);
			this.changeSecCarrier.TabIndex = 1;
			this.changeSecCarrier.TextBoxValue = null;
			// 
			// changeSecSub
			// 
			this.changeSecSub.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeSecSub.LabelControl = null;
			this.changeSecSub.DescriptionLabel = "Subscriber";
			this.changeSecSub.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeSecSub.Location = new System.Drawing.Point(8, 16);
			this.changeSecSub.MaxLength = 40;
			this.changeSecSub.Name = "changeSecSub";
			this.changeSecSub.SecondaryLabel = null;
			this.changeSecSub.ReadOnly = true;
			this.changeSecSub.Size = new System.Drawing.Size(240, 40);
			this.changeSecSub.TabIndex = 0;
			this.changeSecSub.TextBoxValue = null;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.changePriMedCarrier);
			this.groupBox7.Controls.Add(this.changePriMedSub);
			this.groupBox7.Location = new System.Drawing.Point(272, 8);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(256, 104);
			this.groupBox7.TabIndex = 5;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Primary Medical Insurance";
			// 
			// changePriMedCarrier
			// 
			this.changePriMedCarrier.ChangedLabelColor = System.Drawing.Color.Red;
			this.changePriMedCarrier.LabelControl = null;
			this.changePriMedCarrier.DescriptionLabel = "Carrier";
			this.changePriMedCarrier.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changePriMedCarrier.Location = new System.Drawing.Point(8, 56);
			this.changePriMedCarrier.MaxLength = 40;
			this.changePriMedCarrier.Name = "changePriMedCarrier";
			this.changePriMedCarrier.SecondaryLabel = null;
			this.changePriMedCarrier.ReadOnly = true;
			this.changePriMedCarrier.Size = new System.Drawing.Size(240, 40);
			this.changePriMedCarrier.TabIndex = 1;
			this.changePriMedCarrier.TextBoxValue = null;
			// 
			// changePriMedSub
			// 
			this.changePriMedSub.ChangedLabelColor = System.Drawing.Color.Red;
			this.changePriMedSub.LabelControl = null;
			this.changePriMedSub.DescriptionLabel = "Subscriber";
			this.changePriMedSub.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changePriMedSub.Location = new System.Drawing.Point(8, 16);
			this.changePriMedSub.MaxLength = 40;
			this.changePriMedSub.Name = "changePriMedSub";
			this.changePriMedSub.SecondaryLabel = null;
			this.changePriMedSub.ReadOnly = true;
			this.changePriMedSub.Size = new System.Drawing.Size(240, 40);
			this.changePriMedSub.TabIndex = 0;
			this.changePriMedSub.TextBoxValue = null;
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.changeSecMedCarrier);
			this.groupBox8.Controls.Add(this.changeSecMedSub);
			this.groupBox8.Location = new System.Drawing.Point(272, 120);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(256, 104);
			this.groupBox8.TabIndex = 6;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Secondary Medical Insurance";
			// 
			// changeSecMedCarrier
			// 
			this.changeSecMedCarrier.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeSecMedCarrier.LabelControl = null;
			this.changeSecMedCarrier.DescriptionLabel = "Carrier";
			this.changeSecMedCarrier.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeSecMedCarrier.Location = new System.Drawing.Point(8, 56);
			this.changeSecMedCarrier.MaxLength = 40;
			this.changeSecMedCarrier.Name = "changeSecMedCarrier";
			this.changeSecMedCarrier.SecondaryLabel = null;
			this.changeSecMedCarrier.ReadOnly = true;
			this.changeSecMedCarrier.Size = new System.Drawing.Size(240, 40);
			this.changeSecMedCarrier.TabIndex = 1;
			this.changeSecMedCarrier.TextBoxValue = null;
			// 
			// changeSecMedSub
			// 
			this.changeSecMedSub.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeSecMedSub.LabelControl = null;
			this.changeSecMedSub.DescriptionLabel = "Subscriber";
			this.changeSecMedSub.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeSecMedSub.Location = new System.Drawing.Point(8, 16);
			this.changeSecMedSub.MaxLength = 40;
			this.changeSecMedSub.Name = "changeSecMedSub";
			this.changeSecMedSub.SecondaryLabel = null;
			this.changeSecMedSub.ReadOnly = true;
			this.changeSecMedSub.Size = new System.Drawing.Size(240, 40);
			this.changeSecMedSub.TabIndex = 0;
			this.changeSecMedSub.TextBoxValue = null;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(344, 232);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(440, 232);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// InsuranceInfoDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(536, 262);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.m_cbCreateAlert);
			this.Controls.Add(this.PrimayDentalGroupBox);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox7);
			this.Controls.Add(this.groupBox8);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsuranceInfoDialog";
			this.Text = "WebSync - Import Information Changes";
			this.PrimayDentalGroupBox.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Sets OK explicitly, since the OK button itself carries no DialogResult.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// The designer gives this button DialogResult.Cancel, but this handler runs after that
			// value is applied and replaces it. Callers therefore get Abort from both the button
			// and the Escape key.
			this.DialogResult = DialogResult.Abort;
			this.Close();
		}
	}
}
