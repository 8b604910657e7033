/*
 * Loads the imported note from an update row into an editable text box, limited to MAX_NOTE_LENGTH
 * characters. It preselects a destination in a combo box from the given note flavor. The combo's
 * item order is the contract between the constructor's switch and the NoteFlavor getter, so both
 * must change together.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Lets the user edit an imported note and choose where to add it.
	/// </summary>
	public class NoteInformationForm : System.Windows.Forms.Form
	{
		private const int MAX_NOTE_LENGTH = 1000;

		private System.Windows.Forms.Button insertDateButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox noteComboBox;
		private System.Windows.Forms.GroupBox noteGroupBox;
		private System.Windows.Forms.TextBox noteTextbox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button applyButton;
		private System.ComponentModel.Container components = null;
			
		public NoteInformationForm(System.Data.DataRow l_updateRow, Rallato.DBThunk.ENoteRecFlavor a_eFlavor)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The text box is only filled when the UpdateNote column is neither DBNull nor empty;
			// otherwise it keeps the designer's empty text.
			if(l_updateRow.IsNull(Rallato.DBThunk.BridaToPatUpdCol.UpdateNote) == false && l_updateRow[Rallato.DBThunk.BridaToPatUpdCol.UpdateNote].ToString() != "")
			{
				noteTextbox.Text = l_updateRow[Rallato.DBThunk.BridaToPatUpdCol.UpdateNote].ToString();
				// This puts the caret at the end of the imported note, so typing or Insert
				// Dateline appends.
				noteTextbox.Select(noteTextbox.Text.Length, 0);
			}
			noteTextbox.MaxLength = MAX_NOTE_LENGTH;
			// The index order 0 patient, 1 account, 2 clinical, 3 do not add must match
			// NoteFlavor.
			noteComboBox.Items.Add("Patient Note");
			noteComboBox.Items.Add("Guarantor/Account Note");
			noteComboBox.Items.Add("Clinical Note");
			noteComboBox.Items.Add("Do Not Add");
			switch(a_eFlavor)
			{
				case Rallato.DBThunk.ENoteRecFlavor.ENRFpat:
					noteComboBox.SelectedIndex = 0;
					break;
				case Rallato.DBThunk.ENoteRecFlavor.ENRFacc:
					noteComboBox.SelectedIndex = 1;
					break;
				case Rallato.DBThunk.ENoteRecFlavor.ENRFcln:
					noteComboBox.SelectedIndex = 2;
					break;
				// Any other flavor, including Undefined, selects "Do Not Add", which NoteFlavor
				// reports back as Undefined.
				default:
					noteComboBox.SelectedIndex = 3;
					break;
			}
		}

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NoteInformationForm));
			this.insertDateButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.noteComboBox = new System.Windows.Forms.ComboBox();
			this.noteGroupBox = new System.Windows.Forms.GroupBox();
			this.noteTextbox = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.applyButton = new System.Windows.Forms.Button();
			this.noteGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// insertDateButton
			// 
			this.insertDateButton.Location = new System.Drawing.Point(128, 288);
			this.insertDateButton.Name = "insertDateButton";
			this.insertDateButton.Size = new System.Drawing.Size(88, 23);
			this.insertDateButton.TabIndex = 7;
			this.insertDateButton.Text = "Insert Date&line";
			this.insertDateButton.Click += new System.EventHandler(this.InsertDate_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 272);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Add No&te to";
			// 
			// noteComboBox
			// 
			this.noteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.noteComboBox.Location = new System.Drawing.Point(8, 288);
			this.noteComboBox.Name = "noteComboBox";
			this.noteComboBox.Size = new System.Drawing.Size(112, 21);
			this.noteComboBox.TabIndex = 4;
			// 
			// noteGroupBox
			// 
			this.noteGroupBox.Controls.Add(this.noteTextbox);
			this.noteGroupBox.Location = new System.Drawing.Point(8, 8);
			this.noteGroupBox.Name = "noteGroupBox";
			this.noteGroupBox.Size = new System.Drawing.Size(408, 264);
			this.noteGroupBox.TabIndex = 2;
			this.noteGroupBox.TabStop = false;
			this.noteGroupBox.Text = "&Note";
			// 
			// noteTextbox
			// 
			this.noteTextbox.Location = new System.Drawing.Point(8, 24);
			this.noteTextbox.MaxLength = MAX_NOTE_LENGTH;
			this.noteTextbox.Multiline = true;
			this.noteTextbox.Name = "noteTextbox";
			this.noteTextbox.Size = new System.Drawing.Size(392, 224);
			this.noteTextbox.TabIndex = 0;
			this.noteTextbox.Text = "";
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(336, 288);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(256, 288);
			this.applyButton.Name = "applyButton";
			this.applyButton.TabIndex = 0;
			this.applyButton.Text = "OK";
			this.applyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// NoteInformationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(426, 320);
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.noteComboBox);
			this.Controls.Add(this.noteGroupBox);
			this.Controls.Add(this.insertDateButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NoteInformationForm";
			this.Text = "WebSync - Import Information Changes";
			this.noteGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Inserts today's date at the caret. Any selected text is kept, since only SelectionStart
		/// is used.
		/// </summary>
		private void InsertDate_Click(object sender, System.EventArgs e)
		{
			string noteString;
			string sDate;
			string leftString;
			string rightString;
			int dateLength;

			noteString = noteTextbox.Text;
			int selectionStart = noteTextbox.SelectionStart;
			leftString = noteString.Substring(0, selectionStart);
			rightString = noteString.Substring(selectionStart);
			sDate = System.DateTime.Today.ToString("- ddd - MMM dd, yyyy -");
			// Example: with 990 characters in the note and a 22-character date, dateLength is 1000
			// - 990 = 10, so only the first 10 characters are inserted. At 1000 or more the date
			// is dropped.
			if(leftString.Length + sDate.Length + rightString.Length > MAX_NOTE_LENGTH)
			{
				dateLength = MAX_NOTE_LENGTH - (leftString.Length + rightString.Length);
				if(dateLength > 0)
				{
					sDate = sDate.Substring(0, dateLength);
				}
				else
				{
					sDate = "";
				}
			}
			noteString = leftString + sDate + rightString;
			noteTextbox.Text = noteString; 
			// This moves the caret past the inserted text, and Focus gives focus back to the text
			// box after the button click took it.
			noteTextbox.Select(selectionStart + sDate.Length, 0);
			noteTextbox.Focus();
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so no Close call is needed.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>The note as edited.</summary>
		public string NoteText
		{
			get { return noteTextbox.Text; }
		}

		/// <summary>Where the note is to be added; Undefined for "Do Not Add".</summary>
		public Rallato.DBThunk.ENoteRecFlavor NoteFlavor
		{
			// Index 3 ("Do Not Add") and -1 (nothing selected) both map to Undefined.
			get
			{
				switch (noteComboBox.SelectedIndex)
				{
					case 0: return Rallato.DBThunk.ENoteRecFlavor.ENRFpat;
					case 1: return Rallato.DBThunk.ENoteRecFlavor.ENRFacc;
					case 2: return Rallato.DBThunk.ENoteRecFlavor.ENRFcln;
					default: return Rallato.DBThunk.ENoteRecFlavor.Undefined;
				}
			}
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			// This form has no CancelButton set, so only this button closes it with Abort.
			this.DialogResult = DialogResult.Abort;
		}
	}
}
