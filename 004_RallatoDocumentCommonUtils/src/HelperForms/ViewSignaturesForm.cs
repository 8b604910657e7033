/*
 * A modal dialog lists the signed attachments of a document in a read-only grid and shows the
 * selected one's signature above it. Launch builds the form, and Populate wraps each signed
 * attachment in a SignatureDisplayItem. Each item copies its person fields from a Patient or
 * Provider entity and binds to the grid through a DisplayCollection, and the grid takes its
 * columns from QueryMetaData. Selecting a row runs AfterSelectionChanged, which decodes the
 * attachment's signature record into the signature control. Form position and size are restored on
 * load and saved on close for the logged-in user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.PORep;
using Rallato.PORep.Signature;
using Rallato.ESignControl;
using System.IO;
using Rallato.POAssist.POACollection;
using Rallato.Customizer;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>
	/// Form to view Attachment Signatures.
	/// </summary>
	public class ViewSignaturesForm : Rallato.Controls.RallatoForm, ICustomizable
	{
		#region Embedded class: SignatureDisplayItem
		/// <summary>
		/// Row object for the grid, holding a snapshot of the signer taken at construction. If the
		/// entity is neither a Patient nor a Provider, the name, chart and status fields stay empty
		/// strings and TypeString stays null.
		/// </summary>
		internal class SignatureDisplayItem : IMetaDataCollection
		{
			private DCDocumentAttachment m_attachment;
			private string	m_lastName = "";
			private string	m_firstName = "";
			private string	m_middleName = "";
			private string	m_chartNumber = "";
			private string	m_status = "";
			private string	m_typeString;

			public DCDocumentAttachment Attachment
			{
				get { return m_attachment; }
			}

			public string LastName
			{
				get { return m_lastName; }
			}

			public string FirstName
			{
				get { return m_firstName; }
			}

			public string MiddleName
			{
				get { return m_middleName; }
			}

			public string ChartNumber
			{
				get { return m_chartNumber; }
			}

			public string Status
			{
				get { return m_status; }
			}			
			
			public string TypeString
			{
				get { return m_typeString; }
			}			

			/// <summary>
			/// Unlike the other columns, Date is read from the attachment's signature on each call,
			/// not copied.
			/// </summary>
			public DateTime Date
			{
				get { return m_attachment.Signature.SignedDate; }
			}

			internal SignatureDisplayItem(DCDocumentAttachment attachment)
			{
				m_attachment = attachment;
				if (attachment.Entity is Patient)
				{
					Patient patient = (Patient)attachment.Entity;
					m_lastName = patient.LastName;
					m_firstName = patient.FirstName;
					m_middleName = patient.MiddleName;
					m_chartNumber = patient.ChartNumber;
					m_status = patient.PatientStatusString;
					m_typeString= "Patient";
				}
				else if (attachment.Entity is Provider)
				{
					Provider provider = (Provider)attachment.Entity;
					m_lastName = provider.LastName;
					m_firstName = provider.FirstName;
					m_middleName = provider.MiddleName;
					// For providers the ProviderId fills the ChartNumber column, which is why its
					// header reads "Chart/PRID #".
					m_chartNumber = provider.ProviderId;
					m_status = provider.StatusString;
					m_typeString= "Provider";
				}
			}

			/// <summary>
			/// Only mdtGridOnly yields column metadata, and every other type returns null. Each
			/// element names a property of this class, a header, a display order from 0 to 6 and a
			/// width; the widths sum to 493, inside the 508-wide grid.
			/// </summary>
			public object QueryMetaData (EMetaDataType type)
			{
				object retVal = null;

				if (type == EMetaDataType.mdtGridOnly)
				{
					DUGMetaData dug = new DUGMetaData(GetType().ToString());
					dug.Add(new DUGMetaDataElement("Date", "Date", EDefaultColumnState.Required, 0, 70));
					dug.Add(new DUGMetaDataElement("LastName", "Last Name", EDefaultColumnState.Required, 1, 115));
					dug.Add(new DUGMetaDataElement("FirstName", "First Name", EDefaultColumnState.Required, 2, 80));
					dug.Add(new DUGMetaDataElement("MiddleName", "MI", EDefaultColumnState.Required, 3, 25));
					dug.Add(new DUGMetaDataElement("ChartNumber", "Chart/PRID #", EDefaultColumnState.Required, 4, 78));
					dug.Add(new DUGMetaDataElement("Status", "Status", EDefaultColumnState.Required, 5, 50));
					dug.Add(new DUGMetaDataElement("TypeString", "Prov./Pat.", EDefaultColumnState.Required, 6, 75));
					retVal = dug;
				}

				return retVal;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The constructor is private, so Launch is the only way to open the form.
		/// </summary>
		private ViewSignaturesForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// Display Attachment Display Table
		/// </summary>
		public static void Launch (DCDocument document)
		{
			// Populate binds the data before ShowDialog, which blocks until the Close button's
			// Cancel result ends the dialog.
			ViewSignaturesForm dialog = new ViewSignaturesForm();
			dialog.Populate(document);
			dialog.ShowDialog();
		}
		#endregion

		#region Private Members
		private void Populate(DCDocument document)
		{
			List<SignatureDisplayItem> signatures = new List<SignatureDisplayItem>();

			foreach (DCDocumentAttachment attachment in document.Attachments)
			{
				// Unsigned attachments are skipped; if none are signed, the grid is empty and no
				// signature is shown.
				if (attachment.IsSigned)
					signatures.Add(new SignatureDisplayItem(attachment));
			}

			DisplayCollection displayCollection = new DisplayCollection(signatures);
			rallatoUltraGrid1.DataSource = displayCollection;
			// The handler is attached before SelectFirstRow, so selecting the first row can fill
			// the signature control.
			rallatoUltraGrid1.SelectionChanged += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(AfterSelectionChanged);
			rallatoUltraGrid1.SelectFirstRow();
		}

		private void AfterSelectionChanged (object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			// The type test also covers a null selection.
			if (rallatoUltraGrid1.SelectedItem is SignatureDisplayItem)
			{
				SignatureRecord record = (rallatoUltraGrid1.SelectedItem as SignatureDisplayItem).Attachment.Signature;

				// A data type other than Ink or Signature leaves the previous picture in place,
				// while the time and name below are still updated.
				if (record.DataType == Rallato.Common.ESignatureDataType.Ink)
				{
					attachmentSignatureControl1.SignatureData = new InkData(new Size(record.Width, record.Height), record.Data);
				}
				else if (record.DataType == Rallato.Common.ESignatureDataType.Signature)
				{
					// The stream is left open, which a Bitmap built from a stream needs for as
					// long as the bitmap is used.
					MemoryStream stream = new MemoryStream(record.Data);
					Bitmap bitmap = new Bitmap(stream);
					attachmentSignatureControl1.SignatureData = bitmap;
				}

				attachmentSignatureControl1.SignatureTime = record.SignedDate;
				attachmentSignatureControl1.SignatureName = record.SignerName;
			}
		}
		#endregion

		#region Event Handlers
		private void ViewSignaturesForm_Load (object sender, EventArgs e)
		{
			// Saved settings are keyed by the logged-in user id, so each user gets their own
			// window placement.
			Rallato.Customizer.Customization.Apply(Password.GetLoggedUserId(), this);
		}

		private void ViewSignaturesForm_FormClosed (object sender, FormClosedEventArgs e)
		{
			Rallato.Customizer.Customization.Save(Password.GetLoggedUserId(), this);
		}
		#endregion

		#region ICustomizable Members

		public object GetSaveSetting(CustomizationInfo CustInfo)
		{
			CustomizerCollection collection = new CustomizerCollection();
			// The key "FSandP" must match the one read in ApplyResourceSetting.
			collection.AddFormPosAndSize ("FSandP", this);
			return collection;
		}



		/// <summary>
		/// This text will appear in the Customize Layouts list as the form\user type
		/// </summary>
		public string LookupKey
		{
			get { return "DCSgntr"; }
		}

		/// <summary>
		/// always returns false to let the Customization record this form.
		/// </summary>
		/// <param name="CustInfo"></param>
		/// <returns></returns>
		public bool SkipSave(CustomizationInfo CustInfo)
		{
			return false;
		}

		/// <summary>
		/// Apply the pos/size setting to the form
		/// </summary>
		/// <param name="CustInfo"></param>
		/// <param name="savedSettings"></param>
		public void ApplyResourceSetting(CustomizationInfo CustInfo, object savedSettings)
		{
			// The cast expects the CustomizerCollection shape produced by GetSaveSetting.
			CustomizerCollection collection = (CustomizerCollection)savedSettings;
			collection.ApplyFormPosAndSize ("FSandP", this);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components can be null, because InitializeComponent never assigns it.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent
		private System.ComponentModel.IContainer components;

		private Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid rallatoUltraGrid1;
		/// <summary>
		/// With the control box hidden, this Cancel button is the dialog's visible way to close.
		/// </summary>
		private System.Windows.Forms.Button button1;
		private Rallato.Document.CommonUtils.Controls.AttachmentSignatureControl attachmentSignatureControl1;

		private void InitializeComponent()
		{
			this.rallatoUltraGrid1 = new Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid();
			this.button1 = new System.Windows.Forms.Button();
			this.attachmentSignatureControl1 = new Rallato.Document.CommonUtils.Controls.AttachmentSignatureControl();
			this.SuspendLayout();
			// 
			// rallatoUltraGrid1
			// 
			this.rallatoUltraGrid1.ActiveRow = null;
			this.rallatoUltraGrid1.AllowDelete = false;
			this.rallatoUltraGrid1.AllowNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.rallatoUltraGrid1.AllowUpdate = false;
			this.rallatoUltraGrid1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.rallatoUltraGrid1.ColumnMetaData = null;
			this.rallatoUltraGrid1.DataSource = null;
			this.rallatoUltraGrid1.Location = new System.Drawing.Point(12, 131);
			this.rallatoUltraGrid1.Name = "rallatoUltraGrid1";
			this.rallatoUltraGrid1.NonEditable = true;
			this.rallatoUltraGrid1.SelectedItem = null;
			this.rallatoUltraGrid1.SelectedItems = new object[0];
			this.rallatoUltraGrid1.SelectType = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.rallatoUltraGrid1.ShowRowSelector = true;
			this.rallatoUltraGrid1.Size = new System.Drawing.Size(508, 192);
			this.rallatoUltraGrid1.TabIndex = 1;
			this.rallatoUltraGrid1.TextTrimming = Infragistics.Win.TextTrimming.Word;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(445, 329);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "Close";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// attachmentSignatureControl1
			// 
			this.attachmentSignatureControl1.BackColor = System.Drawing.Color.Transparent;
			this.attachmentSignatureControl1.Location = new System.Drawing.Point(11, 13);
			this.attachmentSignatureControl1.MinimumSize = new System.Drawing.Size(295, 103);
			this.attachmentSignatureControl1.Name = "attachmentSignatureControl1";
			this.attachmentSignatureControl1.ReadOnly = true;
			this.attachmentSignatureControl1.SignatureName = "";
			this.attachmentSignatureControl1.SignatureTime = new System.DateTime(2007, 5, 5, 16, 36, 52, 218);
			this.attachmentSignatureControl1.Size = new System.Drawing.Size(509, 103);
			this.attachmentSignatureControl1.TabIndex = 3;
			// 
			// ViewSignaturesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(532, 359);
			this.ControlBox = false;
			this.Controls.Add(this.attachmentSignatureControl1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.rallatoUltraGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewSignaturesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Document Signatures";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ViewSignaturesForm_FormClosed);
			this.Load += new System.EventHandler(this.ViewSignaturesForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
