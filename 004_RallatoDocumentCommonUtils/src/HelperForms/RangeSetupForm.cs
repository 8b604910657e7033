/*
 * Lets the user edit the begin and end name bounds of a DocumentFilter, then switches that filter
 * to a custom range mode. Launch stores the filter in a static field before building the form,
 * because the constructor and both chevron handlers read its FilterType. Setup then copies the
 * existing bounds into the two text boxes. Any edit in either box re-runs the ordering check,
 * which turns the OK button on or off. On OK, ApplyChangesToFilter writes the bounds back with the
 * filter's events suspended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Insurance;
using Rallato.Controls;
using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils.HelperForms
{
	public class RangeSetupForm : RallatoForm
	{
		/// <summary>
		/// Shared by every instance and assigned only in Launch, so the constructor dereferences it
		/// and needs Launch to have set it first.
		/// </summary>
		private static DocumentFilter m_Filter;

		private System.ComponentModel.IContainer components;
		private Rallato.Controls.AllRangeTextBox textBox1;
		private Rallato.Controls.AllRangeTextBox textBox2;
		private Rallato.Controls.CheveronButton cheveronButton1;
		private Rallato.Controls.CheveronButton cheveronButton2;
		private System.Windows.Forms.Button theOkButton;
		private System.Windows.Forms.Button theCancelButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Rallato.Controls.RallatoErrorProvider rallatoErrorProvider1;

		/// <summary>
		/// Written by TextBox_TextChanged and read by theOkButton_Click; starts true so the dialog
		/// can be accepted before any edit.
		/// </summary>
		private bool m_okAllowed = true;

		public RangeSetupForm()
		{
			this.InitializeComponent();

			string entity = "Unknown";

			// Picks the title word from the filter type; any value not matched keeps "Unknown".
			// For example, Medical_Insurance gives the title "Select Medical Insurance Range".
			switch (m_Filter.FilterType)
			{
				case EAttachmentEntityType.Patient:
					entity = "Patient";
					break;
				case EAttachmentEntityType.Provider:
					entity = "Provider";
					break;
				case EAttachmentEntityType.Employer:
					entity = "Employer";
					break;
				case EAttachmentEntityType.ReferredBy:
					entity = "BY Referral";
					break;
				case EAttachmentEntityType.ReferredTo:
					entity = "TO Referral";
					break;
				case EAttachmentEntityType.Medical_Insurance:
					entity = "Medical Insurance";
					break;
				case EAttachmentEntityType.Dental_Insurance:
					entity = "Dental Insurance";
					break;
				case EAttachmentEntityType.Unfiled:
					entity = "Unfiled";
					break;
				case EAttachmentEntityType.Invalid:
					entity = "Invalid";
					break;
			}


			this.Text = "Select " + entity + " Range";

			//Change how the error icon is displayed.
			this.rallatoErrorProvider1.SetIconAlignment(this.textBox1, ErrorIconAlignment.MiddleLeft);
			this.rallatoErrorProvider1.SetIconAlignment(this.textBox2, ErrorIconAlignment.MiddleLeft);

			//Setup the event processing for the tex boxes
			this.textBox1.TextChanged += new EventHandler(TextBox_TextChanged);
			// Both boxes share one handler, so a change on either side revalidates the pair
			// together.
			this.textBox2.TextChanged += new EventHandler(TextBox_TextChanged);
		}

		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			//Check if the range is valid, if not
			//flag that there is an error with the ranges.
			if (this.textBox1.AllSelected || this.textBox2.AllSelected)
			{
				//if all is selected no need to validate anything clear any error processing
				this.rallatoErrorProvider1.SetError(this.textBox1, "");
				this.rallatoErrorProvider1.SetError(this.textBox2, ""); 
			
				m_okAllowed = true;
			}
			else if (this.textBox1.Text.Trim().CompareTo(this.textBox2.Text.Trim()) > 0)
			{
				//the range is not valid
				this.rallatoErrorProvider1.SetError(this.textBox1, "Invalid Range");
				this.rallatoErrorProvider1.SetError(this.textBox2, "Invalid Range");

				m_okAllowed = false;
			}
			else   //Range is valid
			{
				this.rallatoErrorProvider1.SetError(this.textBox1, "");
				this.rallatoErrorProvider1.SetError(this.textBox2, "");

				m_okAllowed = true;
			}

			//enable or disable the ok button
			this.theOkButton.Enabled = m_okAllowed;
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK, in which case the filter has been
		/// rewritten. Cancel leaves the filter untouched.
		/// </summary>
		public static bool Launch(DocumentFilter filter)
		{
			bool result = true;

			//store the filter
			m_Filter = filter;

			//Set the form and show it
			RangeSetupForm form = new RangeSetupForm();
			// The TextChanged handlers are already attached, so any bound that Setup loads is
			// validated immediately. A null bound leaves the designer's "<ALL>" text in place.
			form.Setup(filter);
			if (form.ShowDialog() == DialogResult.OK)
			{
				//Process the changes
				form.ApplyChangesToFilter(filter);
			}
			else
			{
				result = false;
			}

			return result;
		}


		private void Setup(DocumentFilter filter)
		{
			//setup the edit range values
			if (filter.BeginNameRange != null)
			{
				this.textBox1.Text = filter.BeginNameRange;
			}
			if (filter.EndNameRange != null)
			{
				this.textBox2.Text = filter.EndNameRange;
			}
		}

		private void ApplyChangesToFilter(DocumentFilter filter)
		{
			//since this is a UI control we want to suspend the filter events
			filter.SuspendEvents();

			try
			{
				//process the first range selection
				if (this.textBox1.AllSelected)
				{
					// A box in its all state is stored as an empty string rather than its
					// displayed text.
					filter.BeginNameRange = "";
				}
				else
				{
					filter.BeginNameRange = this.textBox1.Text.Trim();
				}

				//process the second range selection
				if (this.textBox2.AllSelected)
				{
					filter.EndNameRange = "";
				}
				else
				{
					filter.EndNameRange = this.textBox2.Text.Trim();
				}

				// Set after both bounds, and even when neither bound changed, so accepting the
				// dialog always selects the custom range mode.
				filter.Mode = EFilterMode.CustomRange;

			}
			catch(Exception e)
			{
				// The exception is only written to the console and swallowed, so ResumeEvents
				// still runs and Launch still reports true.
				System.Console.WriteLine("Error applying filter changes :" + e.Message);
			}


			//resume the events
			filter.ResumeEvents();
		}

		/// <summary>
		/// This button sits on the To row, so its pick fills textBox2. A null result, taken here as
		/// the picker being dismissed, changes nothing. Patients and both referral types supply
		/// LastName, Provider supplies ProviderId, and the carrier types supply CompanyName. Every
		/// other type uses Name_AttachmentNode. Each cast expects the picker to return the class
		/// that matches the filter type. Setting the text fires TextChanged, which revalidates the
		/// range.
		/// </summary>
		private void cheveronButton1_Click(object sender, EventArgs e)
		{
			//Find and setup the name from the category type and text setting from the returned entity
			IDocumentAttachmentEntity entity = SelectEntityForm.Launch(m_Filter.FilterType);

			if (entity != null)
			{
				if (m_Filter.FilterType == EAttachmentEntityType.Patient)
				{
					//Setup the start and end cirteria
					this.textBox2.Text = (entity as Patient).LastName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.Provider)
				{
					//Setup the start and end cirteria
					this.textBox2.Text = (entity as Provider).ProviderId;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.ReferredBy)
				{
					//Setup the start and end cirteria
					this.textBox2.Text = (entity as ReferredByEntity).LastName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.ReferredTo)
				{
					//Setup the start and end cirteria
					this.textBox2.Text = (entity as ReferredToEntity).LastName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.Medical_Insurance)
				{
					//Setup the start and end cirteria
					this.textBox2.Text = (entity as MedicalCarrier).CompanyName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.Dental_Insurance)
				{
					//Setup the start and end cirteria
					this.textBox2.Text = (entity as DentalCarrier).CompanyName;
				}
				else
				{
					//Setup the start and end cirteria
					this.textBox2.Text = entity.Name_AttachmentNode;
				}
			}
		}

		/// <summary>
		/// Mirror of cheveronButton1_Click for the From row: the button at the top fills textBox1,
		/// using the same field for each filter type.
		/// </summary>
		private void cheveronButton2_Click(object sender, EventArgs e)
		{
			//Find and setup the name from the category type and text setting from the returned entity
			IDocumentAttachmentEntity entity = SelectEntityForm.Launch(m_Filter.FilterType);

			if (entity != null)
			{
				if (m_Filter.FilterType == EAttachmentEntityType.Patient)
				{
					//Setup the start and end cirteria
					this.textBox1.Text = (entity as Patient).LastName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.Provider)
				{
					//Setup the start and end cirteria
					this.textBox1.Text = (entity as Provider).ProviderId;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.ReferredBy)
				{
					//Setup the start and end cirteria
					this.textBox1.Text = (entity as ReferredByEntity).LastName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.ReferredTo)
				{
					//Setup the start and end cirteria
					this.textBox1.Text = (entity as ReferredToEntity).LastName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.Medical_Insurance)
				{
					//Setup the start and end cirteria
					this.textBox1.Text = (entity as MedicalCarrier).CompanyName;
				}
				else if (m_Filter.FilterType == EAttachmentEntityType.Dental_Insurance)
				{
					//Setup the start and end cirteria
					this.textBox1.Text = (entity as DentalCarrier).CompanyName;
				}
				//Setup the start and end cirteria
				else
				{
					this.textBox1.Text = entity.Name_AttachmentNode;
				}
			}
		}

		private void theOkButton_Click(object sender, EventArgs e)
		{
			// Checks the flag again because the button is only disabled, not hidden. Setting
			// DialogResult to OK is what makes ShowDialog in Launch report acceptance.
			if (m_okAllowed)
			{
				//return OK
				this.DialogResult = DialogResult.OK;
				this.Close();
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the error provider, so disposing it releases the provider as well.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeSetupForm));
			this.textBox1 = new Rallato.Controls.AllRangeTextBox();
			this.textBox2 = new Rallato.Controls.AllRangeTextBox();
			this.cheveronButton2 = new Rallato.Controls.CheveronButton();
			this.cheveronButton1 = new Rallato.Controls.CheveronButton();
			this.theOkButton = new System.Windows.Forms.Button();
			this.theCancelButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rallatoErrorProvider1 = new Rallato.Controls.RallatoErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBox1.Location = new System.Drawing.Point(60, 15);
			this.textBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(183, 22);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "<ALL>";
			// 
			// textBox2
			// 
			this.textBox2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBox2.Location = new System.Drawing.Point(60, 43);
			this.textBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(183, 22);
			this.textBox2.TabIndex = 4;
			this.textBox2.Text = "<ALL>";
			// 
			// cheveronButton2
			// 
			this.cheveronButton2.BackColor = System.Drawing.Color.Transparent;
			this.cheveronButton2.Location = new System.Drawing.Point(248, 15);
			this.cheveronButton2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cheveronButton2.MaximumSize = new System.Drawing.Size(85, 79);
			this.cheveronButton2.MinimumSize = new System.Drawing.Size(20, 18);
			this.cheveronButton2.Name = "cheveronButton2";
			this.cheveronButton2.Size = new System.Drawing.Size(32, 30);
			this.cheveronButton2.TabIndex = 2;
			this.cheveronButton2.Text = "cheveronButton2";
			this.cheveronButton2.Click += new System.EventHandler(this.cheveronButton2_Click);
			// 
			// cheveronButton1
			// 
			this.cheveronButton1.BackColor = System.Drawing.Color.Transparent;
			this.cheveronButton1.Location = new System.Drawing.Point(248, 43);
			this.cheveronButton1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cheveronButton1.MaximumSize = new System.Drawing.Size(85, 79);
			this.cheveronButton1.MinimumSize = new System.Drawing.Size(20, 18);
			this.cheveronButton1.Name = "cheveronButton1";
			this.cheveronButton1.Size = new System.Drawing.Size(32, 30);
			this.cheveronButton1.TabIndex = 5;
			this.cheveronButton1.Text = "cheveronButton1";
			this.cheveronButton1.Click += new System.EventHandler(this.cheveronButton1_Click);
			// 
			// theOkButton
			// 
			this.theOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.theOkButton.Location = new System.Drawing.Point(71, 82);
			this.theOkButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.theOkButton.Name = "theOkButton";
			this.theOkButton.Size = new System.Drawing.Size(100, 28);
			this.theOkButton.TabIndex = 6;
			this.theOkButton.Text = "OK";
			this.theOkButton.UseVisualStyleBackColor = true;
			this.theOkButton.Click += new System.EventHandler(this.theOkButton_Click);
			// 
			// theCancelButton
			// 
			this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.theCancelButton.Location = new System.Drawing.Point(179, 82);
			this.theCancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.theCancelButton.Name = "theCancelButton";
			this.theCancelButton.Size = new System.Drawing.Size(100, 28);
			this.theCancelButton.TabIndex = 7;
			this.theCancelButton.Text = "Cancel";
			this.theCancelButton.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(8, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "&From:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(8, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 17);
			this.label2.TabIndex = 3;
			this.label2.Text = "&To:";
			// 
			// rallatoErrorProvider1
			// 
			this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.rallatoErrorProvider1.ContainerControl = this;
			this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
			// 
			// RangeSetupForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.theCancelButton;
			this.ClientSize = new System.Drawing.Size(292, 126);
			this.ControlBox = false;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.cheveronButton2);
			this.Controls.Add(this.cheveronButton1);
			this.Controls.Add(this.theCancelButton);
			this.Controls.Add(this.theOkButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.MaximizeBox = false;
			this.Name = "RangeSetupForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "RangeSetupForm";
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
