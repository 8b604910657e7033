using System;
using Infragistics.Win.UltraWinGrid;
using Rallato.Controls.RallatoUltraGrid;
using Rallato.Shared.Legacy;
using Rallato.PORep.Questionaire;
using Rallato.PORep;
using Rallato.Customizer;
using Rallato.Persist;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
	public partial class SelectQForm : Form, ICustomizable
	{
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CancelButton;
        private RallatoUltraGrid rallatoUltraGrid1;
		private System.ComponentModel.IContainer components;
		private int mQFormID;
		private string m_defaultFormName;
		private short m_RespondentType;
		private int m_CurrentSelectedGridRow;
		private Rallato.PORep.Questionaire.QFormRecord mQFormRecord;
		
		/// <summary>
		/// Gets the the selected forms ID.
		/// </summary>
		/// <value>Int.
		/// System.Int.
		/// Returns an Int.</value>
		public int QFormID
		{
			get{return mQFormID;}
		}

		/// <summary>
		/// Gets the the selected form row.
		/// </summary>
		/// <value>Rallato.PORep.Questionaire.QFormRecord.
		/// Returns a Rallato.PORep.Questionaire.QFormRecord.</value>
		public Rallato.PORep.Questionaire.QFormRecord QFormRecord
		{
			get{return mQFormRecord;}
		}

		/// <summary>
		/// Creates the form without a default form name.
		/// </summary>
		public SelectQForm()
		{
			InitializeComponent();
			m_defaultFormName = "";
		}

		/// <summary>
		/// Creates the form with the name of the form to preselect.
		/// </summary>
		/// <param name="defaultFormName"></param>
		public SelectQForm(string defaultFormName)
		{
			InitializeComponent();
			m_defaultFormName = defaultFormName;
		}

		/// <summary>
		/// Creates the form with the name of the form to preselect and the respondent type to filter by.
		/// </summary>
		/// <param name="defaultFormName"></param>
		/// <param name="type"></param>
		public SelectQForm(string defaultFormName,short type)
		{
			InitializeComponent();
			m_defaultFormName = defaultFormName;
			m_RespondentType = type;
		}

		/// <summary>
		/// This method runs when the form is first loaded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectQForm_Load(object sender, EventArgs e)
		{			
			rallatoUltraGrid1.RowDoubleClick += new DoubleClickRowEventHandler(rallatoUltraGrid1_DoubleClickRow);		
			// Saved window position and state are applied before the grid is filled, under the
			// logged-in user's id.
			Customization.Apply(Password.GetLoggedUserId(),this);
			ListQuestionnaires();
		}

		/// <summary>
		/// This method saves the users grid customizations when the form is closed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectQForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			Customization.Save(Password.GetLoggedUserId(),this);
		}

		/// <summary>
		/// This method is executed when the OkButton is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OkButton_Click(object sender, EventArgs e)
		{
			if(rallatoUltraGrid1.SelectedItem != null)
			{
				// OK still returns DialogResult.OK when no row is selected, so callers must check
				// QFormRecord for null.
				mQFormRecord = (Rallato.PORep.Questionaire.QFormRecord)rallatoUltraGrid1.SelectedItem;
			}
			else
			{
				mQFormRecord = null;
			}
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void rallatoUltraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			// A double-click goes through the OK path, with the same null handling and close.
			OkButton_Click(sender,e);
		}

        public bool FilterByPatientOrProviderFunc(object checkObject)		
		{
            // Every item is cast to QFormRecord, so an item of any other type throws
            // InvalidCastException.
            if (((QFormRecord)checkObject).FormRespondentType == m_RespondentType)
			{
				return true;
			}
			return false;			
		}

		/// <summary>
		/// This method obtains the list of questionnaires and displays them in the DataGrid.
		/// </summary>
		private void ListQuestionnaires()
		{
			EntityCollection formCollection = Rallato.PORep.Questionaire.QFormRecord.LoadActiveForms(null);
			// Zero, the default when the respondent-type constructor is not used, or any negative
			// type lists every active form unfiltered.
			if(m_RespondentType > 0)
			{
                formCollection = formCollection.Filter(new EntityCollection.FilterEntity(this.FilterByPatientOrProviderFunc));
			}
			rallatoUltraGrid1.DataSource = formCollection;
            // Metadata is set only when the grid has none, so metadata the grid already holds is
            // kept.
            if (rallatoUltraGrid1.ColumnMetaData == null)
            {
                rallatoUltraGrid1.ColumnMetaData = new QFormRecord().MetaData;
            }			
			//Sort by form description.
			rallatoUltraGrid1.SortByColumn("Form Name",false);
			// A null or empty default name skips preselection.
			if (m_defaultFormName!=null && m_defaultFormName.Length>0)
			{
				QFormRecord defaultForm = null;
				foreach (QFormRecord record in formCollection)
				{
					// The comparison is exact and case-sensitive, and the loop does not stop at
					// the first match, so with duplicate names the last one in the collection is
					// preselected.
					if (record.FormName==m_defaultFormName)
						defaultForm = record;
				}			
				if (defaultForm!=null)
				{
					rallatoUltraGrid1.SelectedItem = defaultForm;
				}
			}
		}

		private void Form_KeyPress(object sender, KeyPressEventArgs e)
		{
			//ESC closes the form.
			if(e.KeyChar == (char)27)
			{
				// KeyPreview lets the form see ESC before the grid does. Close without a
				// DialogResult on a modal dialog returns Cancel.
				Close();
			}
		}

		private void rallatoUltraGrid1_SelectionChanged(object sender, AfterSelectChangeEventArgs e)
		{
			if((sender as RallatoUltraGrid).ActiveItem != null)
			{
				m_CurrentSelectedGridRow = (sender as RallatoUltraGrid).ActiveRow.Index; //Set the index of the current row.
			}
		}

		private void rallatoUltraGrid1_MouseUp(object sender, MouseEventArgs e)
		{
			// A click beside the rows leaves the row chosen before it selected.
			if (rallatoUltraGrid1.SelectedItem == null)
			{
				foreach (UltraGridRow row in rallatoUltraGrid1.Rows)
				{
					if (row.Index == m_CurrentSelectedGridRow)
					{
						rallatoUltraGrid1.SelectedItem = row.ListObject;
					}
				}
			}
		}

		#region ICustomizable Members

		/// <summary>
		/// Gets customizer collection information.
		/// </summary>
		/// <param name="CustInfo"></param>
		/// <returns>Customizer collection.</returns>
		public object GetSaveSetting(CustomizationInfo CustInfo)
		{
			CustomizerCollection customizeCollection = new CustomizerCollection();
			// These keys must match the ones read in ApplyResourceSetting, or saved settings will
			// not be found.
			customizeCollection.AddFormPosAndSize("SELECT_Q_FORM_POS_SIZE",(System.Windows.Forms.Form)this);
			customizeCollection.AddFormState("SELECT_Q_FORM_STATE",(System.Windows.Forms.Form)this);
			return customizeCollection;
		}

		/// <summary>
		/// Property.
		/// </summary>
		public string LookupKey
		{
			get { return "Q_SelectQForm"; }
		}

		/// <summary>
		/// Checks if save was skiped.
		/// </summary>
		/// <param name="CustInfo"></param>
		/// <returns> True or False.</returns>
		public bool SkipSave(CustomizationInfo CustInfo)
		{
			// Settings are saved on every close.
			return false;
		}

		/// <summary>
		/// Applies resource saved settings.
		/// </summary>
		/// <param name="CustInfo"></param>
		/// <param name="savedSettings"></param>
		public void ApplyResourceSetting(CustomizationInfo CustInfo, object savedSettings)
		{
			CustomizerCollection customizeCollection = (CustomizerCollection)savedSettings;
			customizeCollection.ApplyFormPosAndSize("SELECT_Q_FORM_POS_SIZE",(System.Windows.Forms.Form)this);
			customizeCollection.ApplyFormState("SELECT_Q_FORM_STATE",(System.Windows.Forms.Form)this);
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.rallatoUltraGrid1 = new RallatoUltraGrid();
            this.SuspendLayout();

            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(311, 209);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);

            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(392, 209);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 1;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;

            this.rallatoUltraGrid1.ActiveRow = null;
            this.rallatoUltraGrid1.AllowDelete = false;
            this.rallatoUltraGrid1.AllowNew = AllowAddNew.No;
            this.rallatoUltraGrid1.AllowUpdate = false;
            this.rallatoUltraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.rallatoUltraGrid1.CellClickAction = CellClickAction.RowSelect;
            this.rallatoUltraGrid1.ColumnMetaData = null;
            this.rallatoUltraGrid1.DataSource = null;
            this.rallatoUltraGrid1.Location = new System.Drawing.Point(12, 12);
            this.rallatoUltraGrid1.Name = "rallatoUltraGrid1";
            this.rallatoUltraGrid1.NonEditable = true;
            this.rallatoUltraGrid1.SelectedItem = null;
            this.rallatoUltraGrid1.SelectedItems = new object[0];
            this.rallatoUltraGrid1.SelectType = SelectType.Single;
            this.rallatoUltraGrid1.ShowRowSelector = true;
            this.rallatoUltraGrid1.Size = new System.Drawing.Size(455, 191);
            this.rallatoUltraGrid1.TabIndex = 2;
            this.rallatoUltraGrid1.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.rallatoUltraGrid1.SelectionChanged += new AfterSelectChangeEventHandler(rallatoUltraGrid1_SelectionChanged);
            this.rallatoUltraGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rallatoUltraGrid1_MouseUp);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CancelButton;
			this.ClientSize = new System.Drawing.Size(479, 242);
			this.ControlBox = false;
			this.Controls.Add(rallatoUltraGrid1);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OkButton);
            this.KeyPreview = true;
			this.Name = "SelectQForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Select Questionnaire Form";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelectQForm_FormClosed);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form_KeyPress);
			this.Load += new System.EventHandler(this.SelectQForm_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
