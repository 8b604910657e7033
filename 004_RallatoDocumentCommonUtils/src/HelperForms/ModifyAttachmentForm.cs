/*
 * Runs a modal dialog for adding and removing the attachments that link a document to patients,
 * providers, employers, insurance plans and referrals. Launch checks the user's rights and the
 * document's page-file lock, then builds the form, calls Populate to bind the list control to the
 * document, and shows it. The chevron buttons pick an entity type, ask SelectEntityForm for an
 * entity and create a new attachment. Removing attachments gets special handling when every
 * attachment is selected. ListSelectionChanged keeps the remove button in step with the selection,
 * and closing the form clears the list control's references.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Document.CommonUtils.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>
	/// Summary description for ModifyAttachmentForm.
	/// </summary>
	public class ModifyAttachmentForm : RallatoForm
	{
		#region Windows Designer Fields

		private System.ComponentModel.IContainer components = null;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
		private Rallato.Document.CommonUtils.Controls.AttachmentListControl attachmentListControl1;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
		private System.Windows.Forms.Button removeAttachmentButton;
		private System.Windows.Forms.Button theCloseButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button signaturesButton;
		private Rallato.Controls.CheveronButton ReferredToCheveronButton;
		private Rallato.Controls.CheveronButton referredByCheveronButton;
		private Rallato.Controls.CheveronButton medicalCheveronButton;
		private Rallato.Controls.CheveronButton dentalCheveronButton;
		private Rallato.Controls.CheveronButton employerCheveronButton;
		private Rallato.Controls.CheveronButton providerCheveronButton;
		private Rallato.Controls.CheveronButton patientCheveronButton;

		#endregion

		/// <summary>
		/// Stays null until Populate sets it; the signatures, add and remove handlers all rely on
		/// it being set.
		/// </summary>
		private DCDocument m_document = null;
		/// <summary>
		/// When true, the last remaining attachment can't be removed; see ListSelectionChanged.
		/// </summary>
		private bool m_FromNewDoc;

		#region Constructors

		/// <summary>
		/// The constructor is private, so Launch is the only way to create the form, and Populate
		/// always runs before the form is shown.
		/// </summary>
		private ModifyAttachmentForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Wires the list's selection changes to ListSelectionChanged, which enables or
			// disables the remove button.
			attachmentListControl1.SelectionChangedEvent +=
				new AttachmentListControl.SelectionChanged( ListSelectionChanged );
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Start modify attachments
		/// </summary>
		/// <param name="document">the document whose modify attachments will be launched</param>
		/// <param name="man"> the managers</param>
		/// <param name="newDoc"> whether the document is new or not </param>
		public static void Launch( DCDocument document, DocumentManager man, bool newDoc )
		{
			// Manager events stay suspended while the dialog is open; ResumeEvents below runs
			// after both the normal path and the catch block.
			man.SuspendEvents();

			try
			{

				// Without the ManageInsurance permission the method shows nothing and returns
				// quietly.
				if ( Password.CheckRights( Password.EPermission.ManageInsurance ) )
				{
					// A locked page file blocks the dialog with an error message instead of
					// opening the form.
					if ( document.PageFileIsLocked( true ) )
					{
						MessageBox.Show( "Document Attachments may not be modified as it currently being edited.",
							"Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
					else
					{
						ModifyAttachmentForm theForm = new ModifyAttachmentForm();
						theForm.m_FromNewDoc = newDoc;
						theForm.Populate( document, man );
						// Blocks until the dialog closes, so events stay suspended for its whole
						// lifetime.
						theForm.ShowDialog();
					}
				}
			}
			catch ( Exception e )
			{
				// Any exception from the steps above is written to the console and then reported
				// with a generic message.
				Console.WriteLine( "Generic error occured in modify attachments :" + e.Message );

				MessageBox.Show( "Unexpected error launching modify attachments.", "Pelnero Dental Systems",
					MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			man.ResumeEvents();

		}


		/// <summary>
		/// Start modify attachments
		/// </summary>
		public static void Launch( DCDocument document, DocumentManager man )
		{
			// Passes newDoc as false, so the rule that keeps the last attachment doesn't apply.
			Launch( document, man, false );
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// give the form something to work with, this is required since all constructors are private
		/// </summary>
		private void Populate( DCDocument document, DocumentManager man )
		{
			m_document = document;
			attachmentListControl1.AttachToDocument( man, document );
			// The signatures button is enabled only if the document is locked at the moment of
			// populating; it isn't rechecked later.
			signaturesButton.Enabled = m_document.IsLocked;
		}


		/// <summary>
		/// Launch View Signature
		/// </summary>
		private void signaturesButton_Click( object sender, EventArgs e )
		{
			ViewSignaturesForm.Launch( m_document );
		}


		/// <summary>
		///  For adding attachments to the list
		/// </summary>
		private void CheveronButton_Clicked( object sender, EventArgs e )
		{
			// If the sender matches none of the seven chevron buttons, Unspecified is passed to
			// SelectEntityForm unchanged.
			Common.Documents.EAttachmentEntityType type = Common.Documents.EAttachmentEntityType.Unspecified;

			if ( sender == patientCheveronButton )
			{
				type = Common.Documents.EAttachmentEntityType.Patient;
			}
			else if ( sender == providerCheveronButton )
			{
				type = Common.Documents.EAttachmentEntityType.Provider;
			}
			else if ( sender == employerCheveronButton )
			{
				type = Common.Documents.EAttachmentEntityType.Employer;
			}
			else if ( sender == dentalCheveronButton )
			{
				type = Common.Documents.EAttachmentEntityType.DentalPlan;
			}
			else if ( sender == medicalCheveronButton )
			{
				type = Common.Documents.EAttachmentEntityType.MedicalPlan;
			}
			else if ( sender == ReferredToCheveronButton )
			{
				type = Common.Documents.EAttachmentEntityType.ReferredTo;
			}
			else if ( sender == referredByCheveronButton )
			{
				type = Common.Documents.EAttachmentEntityType.ReferredBy;
			}

			//Get the entity from the selection form

			Common.Documents.IDocumentAttachmentEntity entity = SelectEntityForm.Launch( type );

			// A null or invalid entity from the selection form adds nothing and shows no message.
			if ( ( entity != null ) && entity.IsValid )
			{
				// Duplicates are detected by AttachmentKey; for a patient already attached, the
				// message reads "The selected Patient is already attached to this document".
				if ( !m_document.EntityIsAttachedToDocument( entity.AttachmentKey ) )
				{

					DCDocumentAttachment newAttachment = m_document.CreateNewAttachment( entity.AttachmentKey );

					// Only a valid attachment is added to the list as a single node; the list is
					// not repopulated here.
					if ( newAttachment != null && newAttachment.IsValid )
					{
						this.attachmentListControl1.AddAttachmentNode( newAttachment );
					}
				}
				else
				{
					MessageBox.Show( "The selected " + type.ToString() +
						" is already attached to this document",
						"Pelnero Document Center",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation );
				}
			}
		}

		/// <summary>
		/// Remove the selected attachment
		/// </summary>
		private void removeAttachmentButton_Click( object sender, EventArgs e )
		{
			// It's possible that we will have removed all the attachments
			// from this document and need to close this document, so keep
			// track of that occurrence
			bool closeDocument = false;

			// Get selected attachments
			DCDocumentAttachment[] attachments = attachmentListControl1.SelectedAttachments;

			// Remove them
			if ( attachments.Length > 0 )
			{
				// Check if we've removed all attachments from this document
				if ( attachments.Length == attachments[0].Document.Attachments.Length )
				{
					// Set to true so we close the dialog
					closeDocument = true;

					// Inform the user and get what they want to do with the document
					RadioMessageBox msg = new RadioMessageBox();

					// This dialog appears only when the selection covers every attachment, e.g. 2
					// of 2 selected; selecting 1 of 3 takes the plain delete branch further down.
					msg.TextboxString = "All attachments for this document have been removed.";
					msg.RadioOneString = "Move Document to Unfiled Documents";
					msg.RadioTwoString = "Delete Document";
					msg.MessageBoxIcon = MessageBoxIcon.Warning;

					DialogResult result = msg.ShowDialog();

					// Cancelling returns before anything is unfiled or deleted, and the form stays
					// open.
					if ( result == DialogResult.Cancel )
					{
						// If the user cancels this operation, just exit
						// and don't do anything
						return;
					}

					// Set to true so we close the dialog
					closeDocument = true;

					// A ButtonSelected of 0 means the first radio choice, unfiling; any other
					// value deletes each selected attachment.
					if ( msg.ButtonSelected == 0 )
					{
						// Unfile the document
						DBOpResult opResult = attachments[0].Document.Unfile();

						// SuccessRequiresNetworkRefresh counts as success; any other result only
						// shows an error and processing continues.
						if ( ( opResult.Result != EDBResult.Success ) &&
							( opResult.Result != EDBResult.SuccessRequiresNetworkRefresh ) )
						{
							MessageBox.Show( "Unable to move the attachment to Unfiled",
								"Pelnero Document Center",
								MessageBoxButtons.OK,
								MessageBoxIcon.Error );
						}

						// Refreshes the list after unfiling, though the form closes below anyway.
						this.attachmentListControl1.Populate();
					}
					else
					{
						// Each deletion is tried even if an earlier one failed; each failure shows
						// its own message.
						foreach ( DCDocumentAttachment attachment in attachments )
						{
							DBOpResult opResult = attachment.DbDelete();

							if ( ( opResult.Result != EDBResult.Success ) &&
								( opResult.Result != EDBResult.SuccessRequiresNetworkRefresh ) )
							{
								MessageBox.Show( "Unable to delete the attachment",
									"Pelnero Document Center",
									MessageBoxButtons.OK,
									MessageBoxIcon.Error );
							}
						}
					}
				}
				else
				{
					// Partial removal: DbDelete results are not checked on this path.
					foreach ( DCDocumentAttachment attachment in attachments )
					{
						attachment.DbDelete();
					}
				}

				// True only in the remove-everything branch, so the form closes after unfiling or
				// deleting even if those operations reported errors.
				if ( closeDocument )
				{
					// Close this document since the user has opted
					// to move the document somewhere
					this.Close();
				}
				else
				{
					// Update the list
					this.attachmentListControl1.Populate();
				}
			}
		}


		/// <summary>
		/// Method for allowing/disallowing removal of attachments from the list
		/// located here instead of in the list control so that exceptions can be made based
		/// on initial document type being new vs. previously scanned </summary>
		/// <param name="attachmentSelected"></param>
		private void ListSelectionChanged( bool attachmentSelected )
		{

			// Disabled when nothing is selected, or when the form was launched for a new document
			// and the list holds exactly one attachment. Example: newDoc true with 2 attachments
			// and one selected passes this check.
			if ( ( ( m_FromNewDoc == true ) && ( attachmentListControl1.AttachmentCount == 1 ) )
				|| !attachmentSelected )
			{
				this.removeAttachmentButton.Enabled = false;
				return;
			}


			//Cannot remove signed attachment

			foreach ( DCDocumentAttachment attachment in attachmentListControl1.SelectedAttachments )
			{
				// A single signed attachment in the selection is enough to disable removal for the
				// whole selection.
				if ( attachment.IsSigned )
				{
					this.removeAttachmentButton.Enabled = false;
					return;
				}

			}

			this.removeAttachmentButton.Enabled = true;

		}

		/// <summary>
		/// Runs on every close, including the this.Close() call in the remove handler.
		/// </summary>
		private void ModifyAttachmentForm_FormClosed( object sender, FormClosedEventArgs e )
		{
			// We need to clean up the attachmentListControl's reference to the document
			// in the tree control or else things are going to get messy when we try to
			// edit a document with no attachments.
			attachmentListControl1.CleanupReferences();
		}

		#endregion


		#region IDisposable Members

		/// <summary>
		/// Disposes the designer's component container, if there is one, before the base form's own
		/// disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		#endregion


		#region Windows Form Designer Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.theCloseButton = new System.Windows.Forms.Button();
			this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
			this.signaturesButton = new System.Windows.Forms.Button();
			this.removeAttachmentButton = new System.Windows.Forms.Button();
			this.attachmentListControl1 = new Rallato.Document.CommonUtils.Controls.AttachmentListControl();
			this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
			this.ReferredToCheveronButton = new Rallato.Controls.CheveronButton();
			this.referredByCheveronButton = new Rallato.Controls.CheveronButton();
			this.medicalCheveronButton = new Rallato.Controls.CheveronButton();
			this.dentalCheveronButton = new Rallato.Controls.CheveronButton();
			this.employerCheveronButton = new Rallato.Controls.CheveronButton();
			this.providerCheveronButton = new Rallato.Controls.CheveronButton();
			this.patientCheveronButton = new Rallato.Controls.CheveronButton();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();

			this.rallatoGroupBox2.SuspendLayout();
			this.rallatoGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// theCloseButton
			// 
			this.theCloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.theCloseButton.Location = new System.Drawing.Point( 428, 256 );
			this.theCloseButton.Name = "theCloseButton";
			this.theCloseButton.Size = new System.Drawing.Size( 68, 23 );
			this.theCloseButton.TabIndex = 2;
			this.theCloseButton.Text = "Close";
			this.theCloseButton.UseVisualStyleBackColor = true;
			// 
			// rallatoGroupBox2
			// 
			this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox2.Controls.Add( this.signaturesButton );
			this.rallatoGroupBox2.Controls.Add( this.removeAttachmentButton );
			this.rallatoGroupBox2.Controls.Add( this.attachmentListControl1 );
			this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb( ( (byte)( 209 ) ), ( (byte)( 209 ) ), ( (byte)( 209 ) ) );
			this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientFill;
			this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox2.Location = new System.Drawing.Point( 215, 12 );
			this.rallatoGroupBox2.Name = "rallatoGroupBox2";
			this.rallatoGroupBox2.Size = new System.Drawing.Size( 281, 238 );
			this.rallatoGroupBox2.TabIndex = 1;
			this.rallatoGroupBox2.TabStop = false;
			this.rallatoGroupBox2.Text = "Document Attachments";
			this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
			this.rallatoGroupBox2.TitleBarColor = System.Drawing.Color.Silver;
			this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			// 
			// signaturesButton
			// 
			this.signaturesButton.Location = new System.Drawing.Point( 138, 207 );
			this.signaturesButton.Name = "signaturesButton";
			this.signaturesButton.Size = new System.Drawing.Size( 137, 23 );
			this.signaturesButton.TabIndex = 2;
			this.signaturesButton.Text = "Document Signatures...";
			this.signaturesButton.UseVisualStyleBackColor = true;
			this.signaturesButton.Click += new System.EventHandler( this.signaturesButton_Click );
			// 
			// removeAttachmentButton
			// 
			this.removeAttachmentButton.Enabled = false;
			this.removeAttachmentButton.Location = new System.Drawing.Point( 7, 207 );
			this.removeAttachmentButton.Name = "removeAttachmentButton";
			this.removeAttachmentButton.Size = new System.Drawing.Size( 125, 23 );
			this.removeAttachmentButton.TabIndex = 1;
			this.removeAttachmentButton.Text = "&Remove Attachment";
			this.removeAttachmentButton.UseVisualStyleBackColor = true;
			this.removeAttachmentButton.Click += new System.EventHandler( this.removeAttachmentButton_Click );
			// 
			// attachmentListControl1
			// 
			this.attachmentListControl1.BackColor = System.Drawing.SystemColors.Window;
			this.attachmentListControl1.Location = new System.Drawing.Point( 6, 28 );
			this.attachmentListControl1.Margin = new System.Windows.Forms.Padding( 4 );
			this.attachmentListControl1.Name = "attachmentListControl1";
			this.attachmentListControl1.Size = new System.Drawing.Size( 269, 173 );
			this.attachmentListControl1.TabIndex = 0;
			// 
			// rallatoGroupBox1
			// 
			this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox1.Controls.Add( this.ReferredToCheveronButton );
			this.rallatoGroupBox1.Controls.Add( this.referredByCheveronButton );
			this.rallatoGroupBox1.Controls.Add( this.medicalCheveronButton );
			this.rallatoGroupBox1.Controls.Add( this.dentalCheveronButton );
			this.rallatoGroupBox1.Controls.Add( this.employerCheveronButton );
			this.rallatoGroupBox1.Controls.Add( this.providerCheveronButton );
			this.rallatoGroupBox1.Controls.Add( this.patientCheveronButton );
			this.rallatoGroupBox1.Controls.Add( this.label7 );
			this.rallatoGroupBox1.Controls.Add( this.label6 );
			this.rallatoGroupBox1.Controls.Add( this.label5 );
			this.rallatoGroupBox1.Controls.Add( this.label4 );
			this.rallatoGroupBox1.Controls.Add( this.label3 );
			this.rallatoGroupBox1.Controls.Add( this.label2 );
			this.rallatoGroupBox1.Controls.Add( this.label1 );
			this.rallatoGroupBox1.Controls.Add( this.label8 );
			this.rallatoGroupBox1.Controls.Add( this.label13 );
			this.rallatoGroupBox1.Controls.Add( this.label12 );
			this.rallatoGroupBox1.Controls.Add( this.label11 );
			this.rallatoGroupBox1.Controls.Add( this.label10 );
			this.rallatoGroupBox1.Controls.Add( this.label9 );
			this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb( ( (byte)( 209 ) ), ( (byte)( 209 ) ), ( (byte)( 209 ) ) );
			this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientFill;
			this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox1.Location = new System.Drawing.Point( 12, 12 );
			this.rallatoGroupBox1.Name = "rallatoGroupBox1";
			this.rallatoGroupBox1.Size = new System.Drawing.Size( 188, 238 );
			this.rallatoGroupBox1.TabIndex = 0;
			this.rallatoGroupBox1.TabStop = false;
			this.rallatoGroupBox1.Text = "Attach Documents By";
			this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
			this.rallatoGroupBox1.TitleBarColor = System.Drawing.Color.Silver;
			this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// ReferredToCheveronButton
			// 
			this.ReferredToCheveronButton.Location = new System.Drawing.Point( 157, 207 );
			this.ReferredToCheveronButton.MaximumSize = new System.Drawing.Size( 64, 64 );
			this.ReferredToCheveronButton.MinimumSize = new System.Drawing.Size( 15, 15 );
			this.ReferredToCheveronButton.Name = "ReferredToCheveronButton";
			this.ReferredToCheveronButton.Size = new System.Drawing.Size( 24, 24 );
			this.ReferredToCheveronButton.TabIndex = 13;
			this.ReferredToCheveronButton.Text = "cheveronButton7";
			this.ReferredToCheveronButton.Click += new System.EventHandler( this.CheveronButton_Clicked );
			// 
			// referredByCheveronButton
			// 
			this.referredByCheveronButton.Location = new System.Drawing.Point( 157, 177 );
			this.referredByCheveronButton.MaximumSize = new System.Drawing.Size( 64, 64 );
			this.referredByCheveronButton.MinimumSize = new System.Drawing.Size( 15, 15 );
			this.referredByCheveronButton.Name = "referredByCheveronButton";
			this.referredByCheveronButton.Size = new System.Drawing.Size( 24, 24 );
			this.referredByCheveronButton.TabIndex = 11;
			this.referredByCheveronButton.Text = "cheveronButton6";
			this.referredByCheveronButton.Click += new System.EventHandler( this.CheveronButton_Clicked );
			// 
			// medicalCheveronButton
			// 
			this.medicalCheveronButton.Location = new System.Drawing.Point( 157, 144 );
			this.medicalCheveronButton.MaximumSize = new System.Drawing.Size( 64, 64 );
			this.medicalCheveronButton.MinimumSize = new System.Drawing.Size( 15, 15 );
			this.medicalCheveronButton.Name = "medicalCheveronButton";
			this.medicalCheveronButton.Size = new System.Drawing.Size( 24, 24 );
			this.medicalCheveronButton.TabIndex = 9;
			this.medicalCheveronButton.Text = "cheveronButton5";
			this.medicalCheveronButton.Click += new System.EventHandler( this.CheveronButton_Clicked );
			// 
			// dentalCheveronButton
			// 
			this.dentalCheveronButton.Location = new System.Drawing.Point( 157, 114 );
			this.dentalCheveronButton.MaximumSize = new System.Drawing.Size( 64, 64 );
			this.dentalCheveronButton.MinimumSize = new System.Drawing.Size( 15, 15 );
			this.dentalCheveronButton.Name = "dentalCheveronButton";
			this.dentalCheveronButton.Size = new System.Drawing.Size( 24, 24 );
			this.dentalCheveronButton.TabIndex = 7;
			this.dentalCheveronButton.Text = "cheveronButton4";
			this.dentalCheveronButton.Click += new System.EventHandler( this.CheveronButton_Clicked );
			// 
			// employerCheveronButton
			// 
			this.employerCheveronButton.Location = new System.Drawing.Point( 157, 85 );
			this.employerCheveronButton.MaximumSize = new System.Drawing.Size( 64, 64 );
			this.employerCheveronButton.MinimumSize = new System.Drawing.Size( 15, 15 );
			this.employerCheveronButton.Name = "employerCheveronButton";
			this.employerCheveronButton.Size = new System.Drawing.Size( 24, 24 );
			this.employerCheveronButton.TabIndex = 5;
			this.employerCheveronButton.Text = "cheveronButton3";
			this.employerCheveronButton.Click += new System.EventHandler( this.CheveronButton_Clicked );
			// 
			// providerCheveronButton
			// 
			this.providerCheveronButton.Location = new System.Drawing.Point( 157, 56 );
			this.providerCheveronButton.MaximumSize = new System.Drawing.Size( 64, 64 );
			this.providerCheveronButton.MinimumSize = new System.Drawing.Size( 15, 15 );
			this.providerCheveronButton.Name = "providerCheveronButton";
			this.providerCheveronButton.Size = new System.Drawing.Size( 24, 24 );
			this.providerCheveronButton.TabIndex = 3;
			this.providerCheveronButton.Text = "cheveronButton2";
			this.providerCheveronButton.Click += new System.EventHandler( this.CheveronButton_Clicked );
			// 
			// patientCheveronButton
			// 
			this.patientCheveronButton.Location = new System.Drawing.Point( 157, 27 );
			this.patientCheveronButton.MaximumSize = new System.Drawing.Size( 64, 64 );
			this.patientCheveronButton.MinimumSize = new System.Drawing.Size( 15, 15 );
			this.patientCheveronButton.Name = "patientCheveronButton";
			this.patientCheveronButton.Size = new System.Drawing.Size( 24, 24 );
			this.patientCheveronButton.TabIndex = 1;
			this.patientCheveronButton.Text = "cheveronButton1";
			this.patientCheveronButton.Click += new System.EventHandler( this.CheveronButton_Clicked );
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point( 13, 212 );
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size( 66, 13 );
			this.label7.TabIndex = 12;
			this.label7.Text = "Referred &TO";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Location = new System.Drawing.Point( 13, 180 );
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size( 65, 13 );
			this.label6.TabIndex = 10;
			this.label6.Text = "Referred &BY";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point( 13, 150 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size( 118, 13 );
			this.label5.TabIndex = 8;
			this.label5.Text = "&Medical Insurance Plan";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point( 13, 120 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 112, 13 );
			this.label4.TabIndex = 6;
			this.label4.Text = "&Dental Insurance Plan";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point( 13, 91 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 50, 13 );
			this.label3.TabIndex = 4;
			this.label3.Text = "&Employer";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point( 13, 62 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 73, 13 );
			this.label2.TabIndex = 2;
			this.label2.Text = "Pr&ovider/Staff";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point( 13, 33 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 40, 13 );
			this.label1.TabIndex = 0;
			this.label1.Text = "&Patient";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.ForeColor = System.Drawing.Color.DarkGray;
			this.label8.Location = new System.Drawing.Point( 6, 125 );
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size( 145, 13 );
			this.label8.TabIndex = 9;
			this.label8.Text = "_______________________";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.ForeColor = System.Drawing.Color.DarkGray;
			this.label13.Location = new System.Drawing.Point( 6, 188 );
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size( 145, 13 );
			this.label13.TabIndex = 26;
			this.label13.Text = "_______________________";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.ForeColor = System.Drawing.Color.DarkGray;
			this.label12.Location = new System.Drawing.Point( 6, 155 );
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size( 145, 13 );
			this.label12.TabIndex = 25;
			this.label12.Text = "_______________________";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.ForeColor = System.Drawing.Color.DarkGray;
			this.label11.Location = new System.Drawing.Point( 6, 38 );
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size( 145, 13 );
			this.label11.TabIndex = 24;
			this.label11.Text = "_______________________";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.ForeColor = System.Drawing.Color.DarkGray;
			this.label10.Location = new System.Drawing.Point( 6, 67 );
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size( 145, 13 );
			this.label10.TabIndex = 23;
			this.label10.Text = "_______________________";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.ForeColor = System.Drawing.Color.DarkGray;
			this.label9.Location = new System.Drawing.Point( 6, 96 );
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size( 145, 13 );
			this.label9.TabIndex = 22;
			this.label9.Text = "_______________________";
			// 
			// ModifyAttachmentForm
			// 
			this.AcceptButton = this.theCloseButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.ClientSize = new System.Drawing.Size( 506, 286 );
			this.ControlBox = false;
			this.Controls.Add( this.theCloseButton );
			this.Controls.Add( this.rallatoGroupBox2 );
			this.Controls.Add( this.rallatoGroupBox1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModifyAttachmentForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Modify Document Attachments";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.ModifyAttachmentForm_FormClosed );
			this.rallatoGroupBox2.ResumeLayout( false );
			this.rallatoGroupBox1.ResumeLayout( false );
			this.rallatoGroupBox1.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion

	
	}
}
