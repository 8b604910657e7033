namespace Rallato.Document.CommonUtils.Controls
{
    partial class DocumentTreeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTreeControl));
            this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editDocumentInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyDocumentAttachmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTree1
            // 
            this.ultraTree1.AllowDrop = true;
            this.ultraTree1.ContextMenuStrip = this.contextMenuStrip1;
            this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTree1.FullRowSelect = true;
            this.ultraTree1.HideSelection = false;
            this.ultraTree1.LeftImagesSize = new System.Drawing.Size(22, 22);
            this.ultraTree1.Location = new System.Drawing.Point(0, 0);
            this.ultraTree1.Name = "ultraTree1";
            this.ultraTree1.RightImagesSize = new System.Drawing.Size(22, 22);
            this.ultraTree1.Size = new System.Drawing.Size(337, 402);
            this.ultraTree1.TabIndex = 0;
            this.ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);
            this.ultraTree1.DragOver += new System.Windows.Forms.DragEventHandler(this.ultraTree1_DragOver);
            this.ultraTree1.DragDrop += new System.Windows.Forms.DragEventHandler(this.ultraTree1_DragDrop);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editDocumentInformationToolStripMenuItem,
            this.modifyDocumentAttachmentsToolStripMenuItem,
            this.signDocumentToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteDocumentToolStripMenuItem,
            this.toolStripSeparator2,
            this.printDocumentToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(245, 126);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // editDocumentInformationToolStripMenuItem
            // 
            this.editDocumentInformationToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("editDocumentInformationToolStripMenuItem.Image")));
            this.editDocumentInformationToolStripMenuItem.Name = "editDocumentInformationToolStripMenuItem";
            this.editDocumentInformationToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.editDocumentInformationToolStripMenuItem.Tag = "DocInfo";
            this.editDocumentInformationToolStripMenuItem.Text = "Edit &Document Information...";
            // 
            // modifyDocumentAttachmentsToolStripMenuItem
            // 
            this.modifyDocumentAttachmentsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("modifyDocumentAttachmentsToolStripMenuItem.Image")));
            this.modifyDocumentAttachmentsToolStripMenuItem.Name = "modifyDocumentAttachmentsToolStripMenuItem";
            this.modifyDocumentAttachmentsToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.modifyDocumentAttachmentsToolStripMenuItem.Tag = "ModAttachments";
            this.modifyDocumentAttachmentsToolStripMenuItem.Text = "&Modify Document Attachments...";
            // 
            // signDocumentToolStripMenuItem
            // 
            this.signDocumentToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("signDocumentToolStripMenuItem.Image")));
            this.signDocumentToolStripMenuItem.Name = "signDocumentToolStripMenuItem";
            this.signDocumentToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.signDocumentToolStripMenuItem.Tag = "Sign";
            this.signDocumentToolStripMenuItem.Text = "&Sign Document...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(241, 6);
            // 
            // deleteDocumentToolStripMenuItem
            // 
            this.deleteDocumentToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteDocumentToolStripMenuItem.Image")));
            this.deleteDocumentToolStripMenuItem.Name = "deleteDocumentToolStripMenuItem";
            this.deleteDocumentToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.deleteDocumentToolStripMenuItem.Tag = "DeleteAttachment";
            this.deleteDocumentToolStripMenuItem.Text = "D&elete Document";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(241, 6);
            // 
            // printDocumentToolStripMenuItem
            // 
            this.printDocumentToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printDocumentToolStripMenuItem.Image")));
            this.printDocumentToolStripMenuItem.Name = "printDocumentToolStripMenuItem";
            this.printDocumentToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.printDocumentToolStripMenuItem.Tag = "Print";
            this.printDocumentToolStripMenuItem.Text = "Print Document...";
            // 
            // DocumentTreeControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraTree1);
            this.Name = "DocumentTreeControl";
            this.Size = new System.Drawing.Size(337, 402);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editDocumentInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyDocumentAttachmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printDocumentToolStripMenuItem;
    }
}
