namespace Rallato.Document.CommonUtils.Controls
{
   partial class AttachmentListControl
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentListControl));
         this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
         this.imageList1 = new System.Windows.Forms.ImageList(this.components);
         ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
         this.SuspendLayout();
         // 
         // ultraTree1
         // 
         this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.ultraTree1.FullRowSelect = true;
         this.ultraTree1.HideSelection = false;
         this.ultraTree1.Location = new System.Drawing.Point(0, 0);
         this.ultraTree1.Margin = new System.Windows.Forms.Padding(4);
         this.ultraTree1.Name = "ultraTree1";
         this.ultraTree1.ShowLines = false;
         this.ultraTree1.ShowRootLines = false;
         this.ultraTree1.Size = new System.Drawing.Size(425, 353);
         this.ultraTree1.TabIndex = 0;
         this.ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);
         // 
         // imageList1
         // 
         this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
         this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
         this.imageList1.Images.SetKeyName(0, "signedDoc.png");
         // 
         // AttachmentListControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.ultraTree1);
         this.Margin = new System.Windows.Forms.Padding(4);
         this.Name = "AttachmentListControl";
         this.Size = new System.Drawing.Size(425, 353);
         ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
      private System.Windows.Forms.ImageList imageList1;
   }
}
