/*
 * Shows a modal dialog that captures a signature for a document attachment and stores it when the
 * user confirms. Launch checks the sign permission and whether the page file is locked before
 * creating the form. Populate then fills in the signer name and time and shows either a warning or
 * a view-signatures button. The signature control enables OK as a signature appears or is cleared.
 * On OK, ApplySignature turns the captured ink or bitmap into a SignatureRecord, saves it and
 * links it to the attachment.
 */
using System;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Document.CommonUtils.Controls;

using Rallato.Persist;
using Rallato.ESignControl;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.PORep.Signature;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.HelperForms
{
    public class SignForm : RallatoForm
    {
        /// <summary>
        /// Set by Populate so the view-signatures handler can reach the attachment's document
        /// later.
        /// </summary>
        private DCDocumentAttachment m_attachment;
        private System.ComponentModel.IContainer components;
        private AttachmentSignatureControl attachmentSignatureControl1;
        private Label warningLabel;
        private Button viewSignaturesButton;
        private Button theOKButton;
        private Button theCancelButton;


        private SignForm()
        {
            InitializeComponent();
        }

        public static void Launch(DCDocumentAttachment attachment)
        {
            // Without this permission the method returns silently and shows nothing.
            if (Password.CheckRights(Password.EPermission.ScanAttachmentSign))
            {
                // Checked before the form exists, so a locked page file never reaches
                // ApplySignature.
                if (attachment.Document.PageFileIsLocked(true))
                {
                    MessageBox.Show("Document is currently being edited, it may not be signed at this time.",
                        "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                SignForm frm = new SignForm();
                frm.Populate(attachment);
                // ApplySignature's result is not used here; it reports its own linking failure.
                if (frm.ShowDialog() == DialogResult.OK)
                    frm.ApplySignature(attachment);
            }
        }

        private void Populate(DCDocumentAttachment attachment)
        {
            // A locked document counts as already signed. The editing warning is hidden and the
            // view-signatures button, placed almost on top of it, is shown instead.
            bool signed = attachment.Document.IsLocked;
            m_attachment = attachment;

            warningLabel.Visible = !signed;
            viewSignaturesButton.Enabled = signed;
            viewSignaturesButton.Visible = signed;
            // Any entity other than Provider or Patient leaves the designer's empty name in place.
            if (attachment.Entity is Provider)
                attachmentSignatureControl1.SignatureName = (attachment.Entity as Provider).Name_FMLT;
            else if (attachment.Entity is Patient)
                attachmentSignatureControl1.SignatureName = (attachment.Entity as Patient).Name_FMLT;

            attachmentSignatureControl1.SignatureTime = DateTime.Now;
        }

        /// <summary>
        /// Returns true only when the record was saved and SignAttachment reported Success.
        /// </summary>
        private bool ApplySignature(DCDocumentAttachment attachment)
        {
            bool resVal = false;

            SignatureRecord record = new SignatureRecord();
            record.SignedDate = DateTime.Now;

            // Only ink and bitmap data are handled. Any other value leaves Data null, so the check
            // below skips saving and the method returns false.
            if (attachmentSignatureControl1.SignatureData is InkData)
            {
                InkData inkData = (InkData)attachmentSignatureControl1.SignatureData;

                record.Data = inkData.Data;
                record.Width = inkData.Size.Width;
                record.Height = inkData.Size.Height;
                record.DataType = Rallato.Common.ESignatureDataType.Wacom;
            }
            else if (attachmentSignatureControl1.SignatureData is System.Drawing.Bitmap)
            {
                // The bitmap is written to memory so its bytes can be stored in the record.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)attachmentSignatureControl1.SignatureData;
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

                record.Data = ms.ToArray();
                record.Width = bmp.Width;
                record.Height = bmp.Height;
                record.DataType = Rallato.Common.ESignatureDataType.GIF;
            }

            record.SignerName = attachmentSignatureControl1.SignatureName;

            // The && order matters: Save runs only when there are bytes, and SignAttachment runs
            // only after Save succeeds.
            if (record.Data != null && record.Data.Length > 0 && record.Save())
            {
                DBOpResult result = attachment.SignAttachment(record);
                if (result.Result != EDBResult.Success)
                {
                    // Deletes the already saved record so it does not remain unlinked when signing
                    // the attachment fails.
                    record.Delete();
                    MessageBox.Show("Error: Unable to apply signature to attachment", "Pelnero Dental Systems, Inc.",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    resVal = true;
            }

            return resVal;
        }


        private void viewSignaturesButton_Click(object sender, EventArgs e)
        {
            ViewSignaturesForm.Launch(m_attachment.Document);
        }

        private void attachmentSignatureControl1_SignatureChanged(bool HasSignature)
        {
            // OK follows whether the control currently holds a signature.
            theOKButton.Enabled = HasSignature;
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion



        #region Designer Generated Code

        private void InitializeComponent()
        {
            this.warningLabel = new System.Windows.Forms.Label();
            this.viewSignaturesButton = new System.Windows.Forms.Button();
            this.theOKButton = new System.Windows.Forms.Button();
            this.theCancelButton = new System.Windows.Forms.Button();
            this.attachmentSignatureControl1 = new AttachmentSignatureControl();
            this.SuspendLayout();
            // 
            // warningLabel
            // 
            this.warningLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.warningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningLabel.Location = new System.Drawing.Point(9, 122);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(251, 28);
            this.warningLabel.TabIndex = 1;
            this.warningLabel.Text = "WARNING:  Adding a signature will prohibit\r\nany editing of the Document Informat" +
                "ion";
            // 
            // viewSignaturesButton
            // 
            this.viewSignaturesButton.Enabled = false;
            this.viewSignaturesButton.Location = new System.Drawing.Point(9, 127);
            this.viewSignaturesButton.Name = "viewSignaturesButton";
            this.viewSignaturesButton.Size = new System.Drawing.Size(117, 23);
            this.viewSignaturesButton.TabIndex = 2;
            this.viewSignaturesButton.Text = "&View Signatures...";
            this.viewSignaturesButton.UseVisualStyleBackColor = true;
            this.viewSignaturesButton.Visible = false;
            this.viewSignaturesButton.Click += new System.EventHandler(this.viewSignaturesButton_Click);
            // 
            // theOKButton
            // 
            this.theOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.theOKButton.Location = new System.Drawing.Point(302, 127);
            this.theOKButton.Name = "theOKButton";
            this.theOKButton.Size = new System.Drawing.Size(78, 23);
            this.theOKButton.TabIndex = 3;
            this.theOKButton.Text = "OK";
            this.theOKButton.UseVisualStyleBackColor = true;
            // 
            // theCancelButton
            // 
            this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.theCancelButton.Location = new System.Drawing.Point(387, 127);
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Size = new System.Drawing.Size(77, 23);
            this.theCancelButton.TabIndex = 4;
            this.theCancelButton.Text = "Cancel";
            this.theCancelButton.UseVisualStyleBackColor = true;
            // 
            // attachmentSignatureControl1
            // 
            this.attachmentSignatureControl1.Location = new System.Drawing.Point(6, 2);
            this.attachmentSignatureControl1.MinimumSize = new System.Drawing.Size(295, 103);
            this.attachmentSignatureControl1.Name = "attachmentSignatureControl1";
            this.attachmentSignatureControl1.ReadOnly = false;
            this.attachmentSignatureControl1.SignatureName = "";
            this.attachmentSignatureControl1.SignatureTime = new System.DateTime(2007, 5, 5, 16, 36, 52, 218);
            this.attachmentSignatureControl1.Size = new System.Drawing.Size(463, 117);
            this.attachmentSignatureControl1.TabIndex = 0;
            this.attachmentSignatureControl1.SignatureChanged += new Rallato.ESignControl.SignatureChangedHandler(this.attachmentSignatureControl1_SignatureChanged);
            // 
            // SignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.Transparent;
            this.ClientSize = new System.Drawing.Size(473, 157);
            this.ControlBox = false;
            this.Controls.Add(this.theCancelButton);
            this.Controls.Add(this.theOKButton);
            this.Controls.Add(this.viewSignaturesButton);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.attachmentSignatureControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Sign Document";
            this.ResumeLayout(false);

        }


        #endregion
    }
}
