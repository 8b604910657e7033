/*
 * A modal dialog that lists referral records and returns the chosen one's id and a formatted
 * display name to the caller. The records are reloaded into the grid each time the dialog's
 * visibility changes, and the result properties are filled only when OK is clicked with a row
 * selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

using Rallato.PORep;
using Rallato.PORep.TreatmentPlan;
using Rallato.Persist;

namespace Rallato.Controls
{
	/// <summary>
	/// Summary description for SelectReferredToDialog.
	/// </summary>
	public class SelectReferredToDialog : System.Windows.Forms.Form
	{
		private UltraButton OKBtn;
		private UltraButton CancelBtn;

		/// <summary>
		/// Written only by OKBtn_Click. Until then it keeps whatever the caller assigned.
		/// </summary>
		private int m_ReferredToID;
		private string m_ReferredToNameString;
		private Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid dugRefferedTo;
		private System.ComponentModel.Container components = null;

		public SelectReferredToDialog() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		#region Properties...
		public string ReferredToNameString
		{
			get {
				return m_ReferredToNameString;
			}
			set {
				m_ReferredToNameString = value;
			}
		}

		public int ReferredToID
		{
			get {
				return m_ReferredToID;
			}
			set {
				m_ReferredToID = value;
			}
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.dugRefferedTo = new Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid();
			this.SuspendLayout();
			// 
			// OKBtn
			// 
			this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(174, 150);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 0;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(254, 150);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 1;
			this.CancelBtn.Text = "Cancel";
			// 
			// dugRefferedTo
			// 
			this.dugRefferedTo.AllowDelete = false;
			this.dugRefferedTo.AllowNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.dugRefferedTo.AllowUpdate = false;
			this.dugRefferedTo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.dugRefferedTo.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.dugRefferedTo.ColumnMetaData = null;
			this.dugRefferedTo.DataSource = null;
			this.dugRefferedTo.Location = new System.Drawing.Point(8, 8);
			this.dugRefferedTo.Name = "dugRefferedTo";
			this.dugRefferedTo.NonEditable = true;
			this.dugRefferedTo.SelectType = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.dugRefferedTo.ShowRowSelector = false;
			this.dugRefferedTo.Size = new System.Drawing.Size(320, 128);
			this.dugRefferedTo.TabIndex = 2;
			// 
			// SelectReferredToDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 182);
			this.ControlBox = false;
			this.Controls.Add(this.dugRefferedTo);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectReferredToDialog";
			this.Text = "Select Referred To";
			this.VisibleChanged += new System.EventHandler(this.SelectReferredToDialog_VisibleChanged);
			this.ResumeLayout(false);
		}
		#endregion

		private void OKBtn_Click(object sender, System.EventArgs e) {
			TxReferralRecord selectedReferralTo = (TxReferralRecord)dugRefferedTo.SelectedItem;
			// Setting DialogResult to None cancels the OK button's close, so the dialog stays open
			// until a row is chosen.
			if (selectedReferralTo == null) {
				this.DialogResult = DialogResult.None;
				return;
			}

			// set the name string formatting here...
			this.m_ReferredToNameString = selectedReferralTo.LastName + ", " + selectedReferralTo.FirstName + " " + selectedReferralTo.MI;
			this.ReferredToID = selectedReferralTo.ReferralId;

			// A specialty id of 0 adds no suffix.
			if (selectedReferralTo.SpecialtyId != 0)
				this.m_ReferredToNameString +=  " (" + selectedReferralTo.SpecialtyId + ")";

			Close();
		}

		private void SelectReferredToDialog_VisibleChanged(object sender, System.EventArgs e) {
			Rallato.Persist.EntityCollection refferedTo;
			// Runs both when the dialog is shown and when it is hidden, loading a fresh collection
			// each time.
			refferedTo = TxReferralRecord.LoadReferredTo(2);					// 2 specifies referrals
			this.dugRefferedTo.UltraGrid.DataSource = refferedTo;
		}
	}
}
