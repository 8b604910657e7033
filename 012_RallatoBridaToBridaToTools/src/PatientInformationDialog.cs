/*
 * Lets a user review and edit one patient's contact changes, showing three versions of each field
 * side by side in ChangeBox controls grouped under Name, Address and Phone. The current values
 * come from the patient and address rows, the original values from one BridaToPatUpd row, and the
 * editable values from another. The constructor builds the controls first and then fills them
 * through InitializeChangeBoxes, so all rows must exist when the form is created. While editing,
 * the phone boxes are reformatted when focus leaves them, and city, state and zip can be refilled
 * through a lookup dialog. OK closes the form with OK and Cancel closes it with Abort; afterwards
 * the caller can use GetDialogChanges to copy edited values back into the update row.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Rallato.DBThunk;
using Rallato.CustomControl.ChangeBox;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// The form holds no data of its own beyond its controls; every value passes in through DataRow
	/// arguments and back out through GetDialogChanges.
	/// </summary>
	public class PatientInformationDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// These group boxes only frame and label the three sections; their text carries the
		/// Alt-key mnemonics for Name, Address and Phone.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Each ChangeBox shows three values for one field: a SecondaryLabel for the current
		/// database value, InitialText for the original update value, and TextBoxValue for the
		/// editable value.
		/// </summary>
		private Rallato.CustomControl.ChangeBox.ChangeBox changePref;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeTitle;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeMI;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeFirstName;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeLastName;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeEmail;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeZip;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeState;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeCity;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeStreet2;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeStreet;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeOtherPhone;
		private Rallato.CustomControl.ChangeBox.ChangeBox changePagerPhone;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeExtPhone;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeWorkPhone;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeFaxPhone;
		private Rallato.CustomControl.ChangeBox.ChangeBox changeHomePhone;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// This small "&gt;&gt;" button beside the zip box opens the city, state and zip lookup
		/// through zipChevron_Click.
		/// </summary>
		private System.Windows.Forms.Button zipChevron;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates the ChangeBox instances that
		/// InitializeChangeBoxes writes into. Every argument except l_addressRow is read without a
		/// null check.
		/// </summary>
		public PatientInformationDialog(DataRow  l_patientRow, DataRow l_addressRow, DataRow l_orginalRow, DataRow l_updateRow)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeChangeBoxes(l_patientRow, l_addressRow, l_orginalRow, l_updateRow);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only on an explicit Dispose; the base
			// form disposes the child controls.
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PatientInformationDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.changePref = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeTitle = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeMI = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeFirstName = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeLastName = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.changeEmail = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeZip = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeState = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeCity = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeStreet2 = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeStreet = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.changeOtherPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changePagerPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeExtPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeWorkPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeFaxPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.changeHomePhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.zipChevron = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.changePref);
			this.groupBox1.Controls.Add(this.changeTitle);
			this.groupBox1.Controls.Add(this.changeMI);
			this.groupBox1.Controls.Add(this.changeFirstName);
			this.groupBox1.Controls.Add(this.changeLastName);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(264, 104);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "&Name";
			// 
			// changePref
			// 
			this.changePref.ChangedLabelColor = System.Drawing.Color.Red;
			this.changePref.DescriptionLabel = "Pref.";
			this.changePref.InitialText = "";
			this.changePref.LabelControl = null;
			this.changePref.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changePref.Location = new System.Drawing.Point(152, 56);
			this.changePref.MaxLength = 15;
			this.changePref.Name = "changePref";
			this.changePref.ReadOnly = false;
			this.changePref.SecondaryLabel = "";
			this.changePref.Size = new System.Drawing.Size(104, 40);
			this.changePref.TabIndex = 4;
			this.changePref.TextBoxValue = "";
			// 
			// changeTitle
			// 
			this.changeTitle.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeTitle.DescriptionLabel = "Title";
			this.changeTitle.InitialText = "";
			this.changeTitle.LabelControl = null;
			this.changeTitle.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeTitle.Location = new System.Drawing.Point(64, 56);
			this.changeTitle.MaxLength = 9;
			this.changeTitle.Name = "changeTitle";
			this.changeTitle.ReadOnly = false;
			this.changeTitle.SecondaryLabel = "";
			this.changeTitle.Size = new System.Drawing.Size(88, 40);
			this.changeTitle.TabIndex = 3;
			this.changeTitle.TextBoxValue = "";
			// 
			// changeMI
			// 
			this.changeMI.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeMI.DescriptionLabel = "MI";
			this.changeMI.InitialText = "";
			this.changeMI.LabelControl = null;
			this.changeMI.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeMI.Location = new System.Drawing.Point(8, 56);
			this.changeMI.MaxLength = 1;
			this.changeMI.Name = "changeMI";
			this.changeMI.ReadOnly = false;
			this.changeMI.SecondaryLabel = "";
			this.changeMI.Size = new System.Drawing.Size(56, 40);
			this.changeMI.TabIndex = 2;
			this.changeMI.TextBoxValue = "";
			// 
			// changeFirstName
			// 
			this.changeFirstName.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeFirstName.DescriptionLabel = "First";
			this.changeFirstName.InitialText = "";
			this.changeFirstName.LabelControl = null;
			this.changeFirstName.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeFirstName.Location = new System.Drawing.Point(152, 16);
			this.changeFirstName.MaxLength = 15;
			this.changeFirstName.Name = "changeFirstName";
			this.changeFirstName.ReadOnly = false;
			this.changeFirstName.SecondaryLabel = "";
			this.changeFirstName.Size = new System.Drawing.Size(104, 40);
			this.changeFirstName.TabIndex = 1;
			this.changeFirstName.TextBoxValue = "";
			// 
			// changeLastName
			// 
			this.changeLastName.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeLastName.DescriptionLabel = "Last";
			this.changeLastName.InitialText = "";
			this.changeLastName.LabelControl = null;
			this.changeLastName.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeLastName.Location = new System.Drawing.Point(8, 16);
			this.changeLastName.MaxLength = 20;
			this.changeLastName.Name = "changeLastName";
			this.changeLastName.ReadOnly = false;
			this.changeLastName.SecondaryLabel = "";
			this.changeLastName.Size = new System.Drawing.Size(144, 40);
			this.changeLastName.TabIndex = 0;
			this.changeLastName.TextBoxValue = "";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.zipChevron);
			this.groupBox2.Controls.Add(this.changeEmail);
			this.groupBox2.Controls.Add(this.changeZip);
			this.groupBox2.Controls.Add(this.changeState);
			this.groupBox2.Controls.Add(this.changeCity);
			this.groupBox2.Controls.Add(this.changeStreet2);
			this.groupBox2.Controls.Add(this.changeStreet);
			this.groupBox2.Location = new System.Drawing.Point(280, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(264, 224);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "A&ddress";
			// 
			// changeEmail
			// 
			this.changeEmail.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeEmail.DescriptionLabel = "E-Mail";
			this.changeEmail.InitialText = "";
			this.changeEmail.LabelControl = null;
			this.changeEmail.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeEmail.Location = new System.Drawing.Point(8, 176);
			this.changeEmail.MaxLength = 79;
			this.changeEmail.Name = "changeEmail";
			this.changeEmail.ReadOnly = false;
			this.changeEmail.SecondaryLabel = "";
			this.changeEmail.Size = new System.Drawing.Size(248, 40);
			this.changeEmail.TabIndex = 5;
			this.changeEmail.TextBoxValue = "";
			// 
			// changeZip
			// 
			this.changeZip.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeZip.DescriptionLabel = "Zip";
			this.changeZip.InitialText = "";
			this.changeZip.LabelControl = null;
			this.changeZip.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeZip.Location = new System.Drawing.Point(8, 136);
			this.changeZip.MaxLength = 11;
			this.changeZip.Name = "changeZip";
			this.changeZip.ReadOnly = false;
			this.changeZip.SecondaryLabel = "";
			this.changeZip.Size = new System.Drawing.Size(112, 40);
			this.changeZip.TabIndex = 4;
			this.changeZip.TextBoxValue = "";
			// 
			// changeState
			// 
			this.changeState.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeState.DescriptionLabel = "ST";
			this.changeState.InitialText = "";
			this.changeState.LabelControl = null;
			this.changeState.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeState.Location = new System.Drawing.Point(208, 96);
			this.changeState.MaxLength = 2;
			this.changeState.Name = "changeState";
			this.changeState.ReadOnly = true;
			this.changeState.SecondaryLabel = "";
			this.changeState.Size = new System.Drawing.Size(48, 40);
			this.changeState.TabIndex = 3;
			this.changeState.TextBoxValue = "";
			// 
			// changeCity
			// 
			this.changeCity.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeCity.DescriptionLabel = "City";
			this.changeCity.InitialText = "";
			this.changeCity.LabelControl = null;
			this.changeCity.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeCity.Location = new System.Drawing.Point(8, 96);
			this.changeCity.MaxLength = 25;
			this.changeCity.Name = "changeCity";
			this.changeCity.ReadOnly = true;
			this.changeCity.SecondaryLabel = "";
			this.changeCity.Size = new System.Drawing.Size(200, 40);
			this.changeCity.TabIndex = 2;
			this.changeCity.TextBoxValue = "";
			// 
			// changeStreet2
			// 
			this.changeStreet2.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeStreet2.DescriptionLabel = "";
			this.changeStreet2.InitialText = "";
			this.changeStreet2.LabelControl = null;
			this.changeStreet2.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeStreet2.Location = new System.Drawing.Point(8, 56);
			this.changeStreet2.MaxLength = 30;
			this.changeStreet2.Name = "changeStreet2";
			this.changeStreet2.ReadOnly = false;
			this.changeStreet2.SecondaryLabel = "";
			this.changeStreet2.Size = new System.Drawing.Size(248, 40);
			this.changeStreet2.TabIndex = 1;
			this.changeStreet2.TextBoxValue = "";
			// 
			// changeStreet
			// 
			this.changeStreet.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeStreet.DescriptionLabel = "Street";
			this.changeStreet.InitialText = "";
			this.changeStreet.LabelControl = null;
			this.changeStreet.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeStreet.Location = new System.Drawing.Point(8, 16);
			this.changeStreet.MaxLength = 30;
			this.changeStreet.Name = "changeStreet";
			this.changeStreet.ReadOnly = false;
			this.changeStreet.SecondaryLabel = "";
			this.changeStreet.Size = new System.Drawing.Size(248, 40);
			this.changeStreet.TabIndex = 0;
			this.changeStreet.TextBoxValue = "";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.changeOtherPhone);
			this.groupBox3.Controls.Add(this.changePagerPhone);
			this.groupBox3.Controls.Add(this.changeExtPhone);
			this.groupBox3.Controls.Add(this.changeWorkPhone);
			this.groupBox3.Controls.Add(this.changeFaxPhone);
			this.groupBox3.Controls.Add(this.changeHomePhone);
			this.groupBox3.Location = new System.Drawing.Point(8, 120);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(264, 144);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "P&hone";
			// 
			// changeOtherPhone
			// 
			this.changeOtherPhone.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeOtherPhone.DescriptionLabel = "Other";
			this.changeOtherPhone.InitialText = "";
			this.changeOtherPhone.LabelControl = null;
			this.changeOtherPhone.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeOtherPhone.Location = new System.Drawing.Point(136, 96);
			this.changeOtherPhone.MaxLength = 13;
			this.changeOtherPhone.Name = "changeOtherPhone";
			this.changeOtherPhone.ReadOnly = false;
			this.changeOtherPhone.SecondaryLabel = "";
			this.changeOtherPhone.Size = new System.Drawing.Size(120, 40);
			this.changeOtherPhone.TabIndex = 5;
			this.changeOtherPhone.TextBoxValue = "";
			this.changeOtherPhone.Leave += new System.EventHandler(this.changeOtherPhone_Leave);
			// 
			// changePagerPhone
			// 
			this.changePagerPhone.ChangedLabelColor = System.Drawing.Color.Red;
			this.changePagerPhone.DescriptionLabel = "Pager";
			this.changePagerPhone.InitialText = "";
			this.changePagerPhone.LabelControl = null;
			this.changePagerPhone.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changePagerPhone.Location = new System.Drawing.Point(8, 96);
			this.changePagerPhone.MaxLength = 13;
			this.changePagerPhone.Name = "changePagerPhone";
			this.changePagerPhone.ReadOnly = false;
			this.changePagerPhone.SecondaryLabel = "";
			this.changePagerPhone.Size = new System.Drawing.Size(120, 40);
			this.changePagerPhone.TabIndex = 4;
			this.changePagerPhone.TextBoxValue = "";
			this.changePagerPhone.Leave += new System.EventHandler(this.changePagerPhone_Leave);
			// 
			// changeExtPhone
			// 
			this.changeExtPhone.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeExtPhone.DescriptionLabel = "Ext.";
			this.changeExtPhone.InitialText = "";
			this.changeExtPhone.LabelControl = null;
			this.changeExtPhone.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeExtPhone.Location = new System.Drawing.Point(136, 56);
			this.changeExtPhone.MaxLength = 4;
			this.changeExtPhone.Name = "changeExtPhone";
			this.changeExtPhone.ReadOnly = false;
			this.changeExtPhone.SecondaryLabel = "";
			this.changeExtPhone.Size = new System.Drawing.Size(120, 40);
			this.changeExtPhone.TabIndex = 3;
			this.changeExtPhone.TextBoxValue = "";
			// 
			// changeWorkPhone
			// 
			this.changeWorkPhone.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeWorkPhone.DescriptionLabel = "Work";
			this.changeWorkPhone.InitialText = "";
			this.changeWorkPhone.LabelControl = null;
			this.changeWorkPhone.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeWorkPhone.Location = new System.Drawing.Point(8, 56);
			this.changeWorkPhone.MaxLength = 13;
			this.changeWorkPhone.Name = "changeWorkPhone";
			this.changeWorkPhone.ReadOnly = false;
			this.changeWorkPhone.SecondaryLabel = "";
			this.changeWorkPhone.Size = new System.Drawing.Size(120, 40);
			this.changeWorkPhone.TabIndex = 1;
			this.changeWorkPhone.TextBoxValue = "";
			this.changeWorkPhone.Leave += new System.EventHandler(this.changeWorkPhone_Leave);
			// 
			// changeFaxPhone
			// 
			this.changeFaxPhone.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeFaxPhone.DescriptionLabel = "FAX";
			this.changeFaxPhone.InitialText = "";
			this.changeFaxPhone.LabelControl = null;
			this.changeFaxPhone.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeFaxPhone.Location = new System.Drawing.Point(136, 16);
			this.changeFaxPhone.MaxLength = 13;
			this.changeFaxPhone.Name = "changeFaxPhone";
			this.changeFaxPhone.ReadOnly = false;
			this.changeFaxPhone.SecondaryLabel = "";
			this.changeFaxPhone.Size = new System.Drawing.Size(120, 40);
			this.changeFaxPhone.TabIndex = 2;
			this.changeFaxPhone.TextBoxValue = "";
			this.changeFaxPhone.Leave += new System.EventHandler(this.changeFaxPhone_Leave);
			// 
			// changeHomePhone
			// 
			this.changeHomePhone.ChangedLabelColor = System.Drawing.Color.Red;
			this.changeHomePhone.DescriptionLabel = "Home";
			this.changeHomePhone.InitialText = "";
			this.changeHomePhone.LabelControl = null;
			this.changeHomePhone.LinkedLabelColor = System.Drawing.Color.Navy;
			this.changeHomePhone.Location = new System.Drawing.Point(8, 16);
			this.changeHomePhone.MaxLength = 13;
			this.changeHomePhone.Name = "changeHomePhone";
			this.changeHomePhone.ReadOnly = false;
			this.changeHomePhone.SecondaryLabel = "";
			this.changeHomePhone.Size = new System.Drawing.Size(120, 40);
			this.changeHomePhone.TabIndex = 0;
			this.changeHomePhone.TextBoxValue = "";
			this.changeHomePhone.Leave += new System.EventHandler(this.changeHomePhone_Leave);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(384, 240);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(472, 240);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// zipChevron
			// 
			this.zipChevron.Location = new System.Drawing.Point(120, 152);
			this.zipChevron.Name = "zipChevron";
			this.zipChevron.Size = new System.Drawing.Size(32, 23);
			this.zipChevron.TabIndex = 6;
			this.zipChevron.Text = ">>";
			this.zipChevron.Click += new System.EventHandler(this.zipChevron_Click);
			// 
			// PatientInformationDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(554, 272);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PatientInformationDialog";
			this.ShowInTaskbar = false;
			this.Text = "WebSync - Import Imformation Changes";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills all 17 ChangeBoxes in three passes, each setting one property across every box:
		/// current values, then original values, then the editable updated values. Every value is
		/// converted with ToString, so a DBNull column shows as an empty string.
		/// </summary>
		public void InitializeChangeBoxes(DataRow l_patientRow, DataRow l_addressRow, DataRow l_orginalRow, DataRow l_updateRow)
		{
		// populate the SpecondaryValue text boxes with the acual database values.
		// ============================================================
		changeFirstName.SecondaryLabel = l_patientRow[PatCol.FirstName].ToString();
		// Name, phone (except home) and e-mail come from the patient row, addressed by PatCol
		// column constants.
		changeLastName.SecondaryLabel = l_patientRow[PatCol.LastName].ToString();
		changeMI.SecondaryLabel = l_patientRow[PatCol.Initial].ToString();
		changeTitle.SecondaryLabel = l_patientRow[PatCol.Title].ToString();
		changePref.SecondaryLabel = l_patientRow[PatCol.PrefName].ToString();
		changeFaxPhone.SecondaryLabel = l_patientRow[PatCol.Fax].ToString();
		changeWorkPhone.SecondaryLabel = l_patientRow[PatCol.WorkPhone].ToString();
		changeExtPhone.SecondaryLabel = l_patientRow[PatCol.WkExt].ToString();
		changePagerPhone.SecondaryLabel = l_patientRow[PatCol.Pager].ToString();
		changeOtherPhone.SecondaryLabel = l_patientRow[PatCol.OtherPhone].ToString();
		// E-mail is read from the patient row even though its box sits in the Address group.
		changeEmail.SecondaryLabel = l_patientRow[PatCol.Email].ToString();
		

		//  Will have to check first to see if thre is a Address Record.
		if (l_addressRow != null)
		{			
			// The street, city, state, zip and home phone values exist only in the address row, so
			// they are read only when one was supplied.
			changeStreet.SecondaryLabel = l_addressRow[AddressCol.Street].ToString();
			changeStreet2.SecondaryLabel = l_addressRow[AddressCol.Street2].ToString();
			changeCity.SecondaryLabel = l_addressRow[AddressCol.City].ToString();
			changeState.SecondaryLabel = l_addressRow[AddressCol.State].ToString();
			changeZip.SecondaryLabel = l_addressRow[AddressCol.Zip].ToString();
			// The Home phone box takes its current value from the address row's Phone column, not
			// from the patient row.
			changeHomePhone.SecondaryLabel = l_addressRow[AddressCol.Phone].ToString();
		}
		else
		{
			// With no address row, these six boxes show an empty current value while still showing
			// their original and updated values below.
			changeStreet.SecondaryLabel = "";
			changeStreet2.SecondaryLabel = "";
			changeCity.SecondaryLabel = "";
			changeState.SecondaryLabel = "";
			changeZip.SecondaryLabel = "";
			changeHomePhone.SecondaryLabel = "";
		}


		// populate the InitialValue text boxes with the acual BridaToPatUpd values.
		// ============================================================
		changeFirstName.InitialText = l_orginalRow[BridaToPatUpdCol.FirstName].ToString();
		// Original values come from l_orginalRow using BridaToPatUpdCol columns. Work phone uses
		// the WkPhone column here, whereas the patient row uses WorkPhone.
		changeLastName.InitialText = l_orginalRow[BridaToPatUpdCol.LastName].ToString();
		changeMI.InitialText = l_orginalRow[BridaToPatUpdCol.Initial].ToString();
		changeTitle.InitialText = l_orginalRow[BridaToPatUpdCol.Title].ToString();
		changePref.InitialText = l_orginalRow[BridaToPatUpdCol.PrefName].ToString();
		changeFaxPhone.InitialText = l_orginalRow[BridaToPatUpdCol.Fax].ToString();
		changeWorkPhone.InitialText = l_orginalRow[BridaToPatUpdCol.WkPhone].ToString();
		changeExtPhone.InitialText = l_orginalRow[BridaToPatUpdCol.WkExt].ToString();
		changePagerPhone.InitialText = l_orginalRow[BridaToPatUpdCol.Pager].ToString();
		changeOtherPhone.InitialText = l_orginalRow[BridaToPatUpdCol.OtherPhone].ToString();
		changeEmail.InitialText = l_orginalRow[BridaToPatUpdCol.EMail].ToString();
		changeStreet.InitialText = l_orginalRow[BridaToPatUpdCol.Street].ToString();
		changeStreet2.InitialText = l_orginalRow[BridaToPatUpdCol.Street2].ToString();
		changeCity.InitialText = l_orginalRow[BridaToPatUpdCol.City].ToString();
		changeState.InitialText = l_orginalRow[BridaToPatUpdCol.State].ToString();
		changeZip.InitialText = l_orginalRow[BridaToPatUpdCol.Zip].ToString();
		changeHomePhone.InitialText = l_orginalRow[BridaToPatUpdCol.Phone].ToString();
		
	
		// populate the	main text boxes with the updated values
		// ============================================================

		changeFirstName.TextBoxValue = l_updateRow[BridaToPatUpdCol.FirstName].ToString();
		// The editable values come from l_updateRow using the same columns that GetDialogChanges
		// later writes, so passing that same row to both keeps reads and writes lined up.
		changeLastName.TextBoxValue =  l_updateRow[BridaToPatUpdCol.LastName].ToString();
		changeMI.TextBoxValue = l_updateRow[BridaToPatUpdCol.Initial].ToString();
		changeTitle.TextBoxValue = l_updateRow[BridaToPatUpdCol.Title].ToString();
		changePref.TextBoxValue = l_updateRow[BridaToPatUpdCol.PrefName].ToString();
		changeFaxPhone.TextBoxValue = l_updateRow[BridaToPatUpdCol.Fax].ToString();
		changeWorkPhone.TextBoxValue = l_updateRow[BridaToPatUpdCol.WkPhone].ToString();
		changeExtPhone.TextBoxValue = l_updateRow[BridaToPatUpdCol.WkExt].ToString();
		changePagerPhone.TextBoxValue = l_updateRow[BridaToPatUpdCol.Pager].ToString();
		changeOtherPhone.TextBoxValue = l_updateRow[BridaToPatUpdCol.OtherPhone].ToString();
		changeEmail.TextBoxValue = l_updateRow[BridaToPatUpdCol.EMail].ToString();
		changeStreet.TextBoxValue = l_updateRow[BridaToPatUpdCol.Street].ToString();
		changeStreet2.TextBoxValue = l_updateRow[BridaToPatUpdCol.Street2].ToString();
		changeCity.TextBoxValue = l_updateRow[BridaToPatUpdCol.City].ToString();
		changeState.TextBoxValue = l_updateRow[BridaToPatUpdCol.State].ToString();
		changeZip.TextBoxValue = l_updateRow[BridaToPatUpdCol.Zip].ToString();
		changeHomePhone.TextBoxValue = l_updateRow[BridaToPatUpdCol.Phone].ToString();

		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// This handler replaces the Cancel result that the button's DialogResult property
			// sets, so a caller checking the result sees Abort. The Escape key, routed through
			// CancelButton, ends the same way.
			DialogResult = DialogResult.Abort;
			Close();
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			// OK is assigned in code because okButton has no DialogResult of its own; it is also
			// the form's AcceptButton, so Enter takes this path.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Writes a field into l_updateRow only when two conditions both hold: its box reports
		/// TextHadBeenModified, and the box text differs from the row's current string. For
		/// example, if the row holds "Smith" and the user changes the box to "Smyth", the value is
		/// written. If the user types and then restores "Smith", the flag is set but the comparison
		/// fails, so the column is left untouched. This method does not check DialogResult, so the
		/// caller decides whether to call it.
		/// </summary>
		public void GetDialogChanges(DataRow l_updateRow)
		{
		// copy the modified text box values back into the update row
		// ============================================================

			if (changeFirstName.TextHadBeenModified)
			{
				// The comparison is ordinal on strings, so a DBNull column ("") counts as equal to
				// an empty box and is not overwritten with an empty string.
				if ((l_updateRow[BridaToPatUpdCol.FirstName].ToString() != changeFirstName.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.FirstName] = changeFirstName.TextBoxValue;
				}
			}
			if (changeLastName.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.LastName].ToString() != changeLastName.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.LastName] = changeLastName.TextBoxValue;
				}
			}
			if (changeMI.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Initial].ToString() != changeMI.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.Initial] = changeMI.TextBoxValue;
				}
			}
			if (changeTitle.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Title].ToString() != changeTitle.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.Title] = changeTitle.TextBoxValue;
				}
			}

			if (changePref.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.PrefName].ToString() != changePref.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.PrefName] = changePref.TextBoxValue;
				}
			}
			if (changeFaxPhone.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Fax].ToString() != changeFaxPhone.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.Fax] = changeFaxPhone.TextBoxValue;
				}
			}
			if (changeWorkPhone.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.WkPhone].ToString() != changeWorkPhone.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.WkPhone] = changeWorkPhone.TextBoxValue;
				}
			}
			if (changeExtPhone.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.WkExt].ToString() != changeExtPhone.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.WkExt] = changeExtPhone.TextBoxValue;
				}
			}
			if (changePagerPhone.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Pager].ToString() != changePagerPhone.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.Pager] = changePagerPhone.TextBoxValue;
				}
			}

			if (changeOtherPhone.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.OtherPhone].ToString() != changeOtherPhone.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.OtherPhone] = changeOtherPhone.TextBoxValue;
				}
			}

			if (changeEmail.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.EMail].ToString() != changeEmail.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.EMail] = changeEmail.TextBoxValue;
				}
			}

			if (changeStreet.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Street].ToString() != changeStreet.TextBoxValue))
					{
					l_updateRow[BridaToPatUpdCol.Street] = changeStreet.TextBoxValue;
				}
			}
			if (changeStreet2.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Street2].ToString() != changeStreet2.TextBoxValue))
					{
					l_updateRow[BridaToPatUpdCol.Street2] = changeStreet2.TextBoxValue;
				}
			} 
			if (changeCity.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.City].ToString() != changeCity.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.City] = changeCity.TextBoxValue;
				}
			}
			// City and State are marked ReadOnly in InitializeComponent, so their changes normally
			// come from the zip lookup rather than from typing.
			if (changeState.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.State].ToString() != changeState.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.State] = changeState.TextBoxValue;
				}
			}
			if (changeZip.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Zip].ToString() != changeZip.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.Zip] = changeZip.TextBoxValue;
				}
			}
			if (changeHomePhone.TextHadBeenModified)
			{
				if ((l_updateRow[BridaToPatUpdCol.Phone].ToString() != changeHomePhone.TextBoxValue))
				{
					l_updateRow[BridaToPatUpdCol.Phone] = changeHomePhone.TextBoxValue;
				}
			}
		}

		private void changeHomePhone_Leave(object sender, System.EventArgs e)
		{
			// Reformats on Leave so GetDialogChanges sees the formatted text; the 13-character
			// MaxLength of the phone boxes bounds what is typed before formatting. Ext. has no
			// Leave handler and keeps its raw text.
			changeHomePhone.TextBoxValue = FormatFuncs.Phone(changeHomePhone.TextBoxValue);
		}

		private void changeFaxPhone_Leave(object sender, System.EventArgs e)
		{
			// Same reformatting as the Home phone box, applied to FAX.
			changeFaxPhone.TextBoxValue = FormatFuncs.Phone(changeFaxPhone.TextBoxValue);
		}

		private void changeWorkPhone_Leave(object sender, System.EventArgs e)
		{
			// Same reformatting for Work; the separate Ext. value is not combined with it.
			changeWorkPhone.TextBoxValue = FormatFuncs.Phone(changeWorkPhone.TextBoxValue);
		}

		private void changePagerPhone_Leave(object sender, System.EventArgs e)
		{
			// Same reformatting for Pager.
			changePagerPhone.TextBoxValue = FormatFuncs.Phone(changePagerPhone.TextBoxValue);
		}

		private void changeOtherPhone_Leave(object sender, System.EventArgs e)
		{
			// Same reformatting for Other.
			changeOtherPhone.TextBoxValue = FormatFuncs.Phone(changeOtherPhone.TextBoxValue);
		}

		private void zipChevron_Click(object sender, System.EventArgs e)
		{
			// Bunch O' String Wrappers for the values of the three text boxes.
			string l_city = changeCity.TextBoxValue;
			// The values are copied into locals because ZipCodeDialog takes ref parameters and a
			// property cannot be passed by ref.
			string l_state = changeState.TextBoxValue;
			string l_zip = changeZip.TextBoxValue;

			// The lookup may change any of the three values; whatever comes back is treated as the
			// new text.
			BridaToLegacyLink.ZipCodeDialog(ref l_city, ref l_state, ref l_zip);
			
			// All three boxes are written back unconditionally, even if the lookup left a value
			// unchanged. Whether that sets TextHadBeenModified depends on ChangeBox.
			changeCity.TextBoxValue = l_city;
			changeState.TextBoxValue = l_state;
			changeZip.TextBoxValue = l_zip;
		}
	}
}
