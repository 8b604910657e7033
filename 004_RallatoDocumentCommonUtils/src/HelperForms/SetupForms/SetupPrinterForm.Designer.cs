namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    partial class SetupPrinterForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.printersListBox = new System.Windows.Forms.ListBox();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.actualSizeRadioButton = new System.Windows.Forms.RadioButton();
            this.thridPageRadioButton = new System.Windows.Forms.RadioButton();
            this.fit2PageRadioButton = new System.Windows.Forms.RadioButton();
            this.footersCheckBox = new System.Windows.Forms.CheckBox();
            this.theCancelButton = new System.Windows.Forms.Button();
            this.theOkayButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.rallatoGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // printersListBox
            // 
            this.printersListBox.FormattingEnabled = true;
            this.printersListBox.HorizontalScrollbar = true;
            this.printersListBox.Location = new System.Drawing.Point(12, 25);
            this.printersListBox.Name = "printersListBox";
            this.printersListBox.Size = new System.Drawing.Size(208, 95);
            this.printersListBox.TabIndex = 0;
            this.printersListBox.SelectedIndexChanged += new System.EventHandler(this.printersListBox_SelectedIndexChanged);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.actualSizeRadioButton);
            this.rallatoGroupBox1.Controls.Add(this.thridPageRadioButton);
            this.rallatoGroupBox1.Controls.Add(this.fit2PageRadioButton);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.ShinyGradient;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(226, 12);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(118, 108);
            this.rallatoGroupBox1.TabIndex = 1;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Picture Scaling";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // actualSizeRadioButton
            // 
            this.actualSizeRadioButton.AutoSize = true;
            this.actualSizeRadioButton.Location = new System.Drawing.Point(13, 76);
            this.actualSizeRadioButton.Name = "actualSizeRadioButton";
            this.actualSizeRadioButton.Size = new System.Drawing.Size(78, 17);
            this.actualSizeRadioButton.TabIndex = 2;
            this.actualSizeRadioButton.TabStop = true;
            this.actualSizeRadioButton.Text = "&Actual Size";
            this.actualSizeRadioButton.UseVisualStyleBackColor = true;
            // 
            // thridPageRadioButton
            // 
            this.thridPageRadioButton.AutoSize = true;
            this.thridPageRadioButton.Location = new System.Drawing.Point(13, 52);
            this.thridPageRadioButton.Name = "thridPageRadioButton";
            this.thridPageRadioButton.Size = new System.Drawing.Size(70, 17);
            this.thridPageRadioButton.TabIndex = 1;
            this.thridPageRadioButton.TabStop = true;
            this.thridPageRadioButton.Text = "1/&3 Page";
            this.thridPageRadioButton.UseVisualStyleBackColor = true;
            // 
            // fit2PageRadioButton
            // 
            this.fit2PageRadioButton.AutoSize = true;
            this.fit2PageRadioButton.Location = new System.Drawing.Point(13, 30);
            this.fit2PageRadioButton.Name = "fit2PageRadioButton";
            this.fit2PageRadioButton.Size = new System.Drawing.Size(76, 17);
            this.fit2PageRadioButton.TabIndex = 0;
            this.fit2PageRadioButton.TabStop = true;
            this.fit2PageRadioButton.Text = "Fit to &Page";
            this.fit2PageRadioButton.UseVisualStyleBackColor = true;
            // 
            // footersCheckBox
            // 
            this.footersCheckBox.AutoSize = true;
            this.footersCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.footersCheckBox.Location = new System.Drawing.Point(12, 126);
            this.footersCheckBox.Name = "footersCheckBox";
            this.footersCheckBox.Size = new System.Drawing.Size(99, 17);
            this.footersCheckBox.TabIndex = 2;
            this.footersCheckBox.Text = "Include &Footers";
            this.footersCheckBox.UseVisualStyleBackColor = false;
            // 
            // theCancelButton
            // 
            this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.theCancelButton.Location = new System.Drawing.Point(269, 126);
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Size = new System.Drawing.Size(75, 23);
            this.theCancelButton.TabIndex = 3;
            this.theCancelButton.Text = "Cancel";
            this.theCancelButton.UseVisualStyleBackColor = true;
            // 
            // theOkayButton
            // 
            this.theOkayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.theOkayButton.Enabled = false;
            this.theOkayButton.Location = new System.Drawing.Point(188, 126);
            this.theOkayButton.Name = "theOkayButton";
            this.theOkayButton.Size = new System.Drawing.Size(75, 23);
            this.theOkayButton.TabIndex = 4;
            this.theOkayButton.Text = "OK";
            this.theOkayButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "&Select Printer:";
            // 
            // SetupPrinterForm
            // 
            this.AcceptButton = this.theOkayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.theCancelButton;
            this.ClientSize = new System.Drawing.Size(353, 159);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.theOkayButton);
            this.Controls.Add(this.theCancelButton);
            this.Controls.Add(this.footersCheckBox);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.printersListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupPrinterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Printer Setup";
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox printersListBox;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
        private System.Windows.Forms.RadioButton actualSizeRadioButton;
        private System.Windows.Forms.RadioButton thridPageRadioButton;
        private System.Windows.Forms.RadioButton fit2PageRadioButton;
        private System.Windows.Forms.CheckBox footersCheckBox;
        private System.Windows.Forms.Button theCancelButton;
        private System.Windows.Forms.Button theOkayButton;
        private System.Windows.Forms.Label label1;
    }
}
