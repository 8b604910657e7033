/*
 * Modal dialog that asks whether to use all pages, only the current page, or a From–To page range.
 * The caller reads the answer through Selection, FromPage and ToPage after the dialog closes with
 * OK. The constructor caps both spinners at the page count. Checking the range option enables the
 * spinners and their labels. Any change to either spinner re-checks that To is not below From,
 * sets or clears the error text and toggles OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.HelperForms
{
    public class SelectPagesForm : Rallato.Controls.RallatoForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton AllRB;
        private System.Windows.Forms.RadioButton CurrentPageOnlyRB;
        private System.Windows.Forms.RadioButton PageRangeRB;
        private System.Windows.Forms.Label FromLbl;
        private System.Windows.Forms.Label ToLbl;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.NumericUpDown FromPageNUD;
        private System.Windows.Forms.NumericUpDown ToPageNUD;
        private Rallato.Controls.RallatoErrorProvider rallatoErrorProvider1;    

        /// <summary>
        /// Reads the spinner even when the range option isn't chosen. The designer sets the
        /// spinner's minimum and start value to 1.
        /// </summary>
        public int FromPage
        {
            get { return (int)FromPageNUD.Value; }
        }

        public int ToPage
        {
            get { return (int)ToPageNUD.Value; }
        }

        /// <summary>
        /// The codes are 2 for the page range, 1 for the current page only, and 0 otherwise. That
        /// covers All and also the start state, since the designer checks no radio button.
        /// </summary>
        public int Selection
        {
            get
            {
                if (PageRangeRB.Checked == true)
                    return 2;
                else if (CurrentPageOnlyRB.Checked == true)
                    return 1;
                return 0;
            }
        }

        #region CONSTRUCTORS

        /// <summary>
        /// The pages argument becomes the upper limit of both spinners. Their lower limit of 1
        /// comes from the designer.
        /// </summary>
        public SelectPagesForm(bool showCurrentPage, int pages)
        {
            InitializeComponent();

            // Don't show current page if not in use
            CurrentPageOnlyRB.Enabled = showCurrentPage;

            this.FromPageNUD.Maximum = pages;
            this.ToPageNUD.Maximum = pages;

        }

        #endregion

        #region EVENT HANDLERS
        /// <summary>
        /// Runs on both checking and unchecking, so the range controls are disabled again when
        /// another option is picked.
        /// </summary>
        private void PageRangeRB_CheckedChanged(object sender, EventArgs e)
        {
            FromLbl.Enabled = PageRangeRB.Checked;
            FromPageNUD.Enabled = PageRangeRB.Checked;
            ToLbl.Enabled = PageRangeRB.Checked;
            ToPageNUD.Enabled = PageRangeRB.Checked;
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // Empty error text on both spinners is a second gate, on top of OKBtn being disabled
            // while the range is invalid.
            if (rallatoErrorProvider1.GetError(ToPageNUD) == "" && rallatoErrorProvider1.GetError(FromPageNUD) == "")
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void ToFromPageNUDs_ValueChanged(object sender, EventArgs e)
        {
            // Example: From 5 and To 3 flags both spinners and disables OK, and raising To to 5
            // clears both errors, because equal values are allowed.
            if (ToPageNUD.Value < FromPageNUD.Value)
            {
                rallatoErrorProvider1.SetError(ToPageNUD, "'To' must not be less than 'From'");
                rallatoErrorProvider1.SetError(FromPageNUD, "'To' must not be less than 'From'");
                OKBtn.Enabled = false;
            }
            else
            {
                rallatoErrorProvider1.SetError(ToPageNUD, "");
                rallatoErrorProvider1.SetError(FromPageNUD, "");
                OKBtn.Enabled = true;
            }
        }
        #endregion

        #region WINDOWS FORM DESIGNER GENERATED


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPagesForm));
            this.AllRB = new System.Windows.Forms.RadioButton();
            this.CurrentPageOnlyRB = new System.Windows.Forms.RadioButton();
            this.PageRangeRB = new System.Windows.Forms.RadioButton();
            this.FromLbl = new System.Windows.Forms.Label();
            this.ToLbl = new System.Windows.Forms.Label();
            this.OKBtn = new System.Windows.Forms.Button();
            this.FromPageNUD = new System.Windows.Forms.NumericUpDown();
            this.ToPageNUD = new System.Windows.Forms.NumericUpDown();
            this.rallatoErrorProvider1 = new Rallato.Controls.RallatoErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.FromPageNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToPageNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // AllRB
            // 
            this.AllRB.AutoSize = true;
            this.AllRB.BackColor = System.Drawing.Color.Transparent;
            this.AllRB.Location = new System.Drawing.Point(12, 12);
            this.AllRB.Name = "AllRB";
            this.AllRB.Size = new System.Drawing.Size(44, 21);
            this.AllRB.TabIndex = 0;
            this.AllRB.TabStop = true;
            this.AllRB.Text = "&All";
            this.AllRB.UseVisualStyleBackColor = false;
            // 
            // CurrentPageOnlyRB
            // 
            this.CurrentPageOnlyRB.AutoSize = true;
            this.CurrentPageOnlyRB.BackColor = System.Drawing.Color.Transparent;
            this.CurrentPageOnlyRB.Location = new System.Drawing.Point(12, 39);
            this.CurrentPageOnlyRB.Name = "CurrentPageOnlyRB";
            this.CurrentPageOnlyRB.Size = new System.Drawing.Size(146, 21);
            this.CurrentPageOnlyRB.TabIndex = 1;
            this.CurrentPageOnlyRB.TabStop = true;
            this.CurrentPageOnlyRB.Text = "C&urrent Page Only";
            this.CurrentPageOnlyRB.UseVisualStyleBackColor = false;
            // 
            // PageRangeRB
            // 
            this.PageRangeRB.AutoSize = true;
            this.PageRangeRB.BackColor = System.Drawing.Color.Transparent;
            this.PageRangeRB.Location = new System.Drawing.Point(12, 66);
            this.PageRangeRB.Name = "PageRangeRB";
            this.PageRangeRB.Size = new System.Drawing.Size(112, 21);
            this.PageRangeRB.TabIndex = 2;
            this.PageRangeRB.TabStop = true;
            this.PageRangeRB.Text = "Page &Range:";
            this.PageRangeRB.UseVisualStyleBackColor = false;
            this.PageRangeRB.CheckedChanged += new System.EventHandler(this.PageRangeRB_CheckedChanged);
            // 
            // FromLbl
            // 
            this.FromLbl.AutoSize = true;
            this.FromLbl.BackColor = System.Drawing.Color.Transparent;
            this.FromLbl.Enabled = false;
            this.FromLbl.Location = new System.Drawing.Point(156, 71);
            this.FromLbl.Name = "FromLbl";
            this.FromLbl.Size = new System.Drawing.Size(44, 17);
            this.FromLbl.TabIndex = 3;
            this.FromLbl.Text = "&From:";
            // 
            // ToLbl
            // 
            this.ToLbl.AutoSize = true;
            this.ToLbl.BackColor = System.Drawing.Color.Transparent;
            this.ToLbl.Enabled = false;
            this.ToLbl.Location = new System.Drawing.Point(279, 71);
            this.ToLbl.Name = "ToLbl";
            this.ToLbl.Size = new System.Drawing.Size(29, 17);
            this.ToLbl.TabIndex = 5;
            this.ToLbl.Text = "&To:";
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(159, 100);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 7;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // FromPageNUD
            // 
            this.FromPageNUD.Enabled = false;
            this.FromPageNUD.Location = new System.Drawing.Point(206, 69);
            this.FromPageNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FromPageNUD.Name = "FromPageNUD";
            this.FromPageNUD.Size = new System.Drawing.Size(62, 22);
            this.FromPageNUD.TabIndex = 4;
            this.FromPageNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FromPageNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FromPageNUD.ValueChanged += new System.EventHandler(this.ToFromPageNUDs_ValueChanged);
            // 
            // ToPageNUD
            // 
            this.ToPageNUD.Enabled = false;
            this.ToPageNUD.Location = new System.Drawing.Point(314, 69);
            this.ToPageNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ToPageNUD.Name = "ToPageNUD";
            this.ToPageNUD.Size = new System.Drawing.Size(62, 22);
            this.ToPageNUD.TabIndex = 6;
            this.ToPageNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ToPageNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ToPageNUD.ValueChanged += new System.EventHandler(this.ToFromPageNUDs_ValueChanged);
            // 
            // rallatoErrorProvider1
            // 
            this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider1.ContainerControl = this;
            this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
            // 
            // SelectPagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 135);
            this.Controls.Add(this.ToPageNUD);
            this.Controls.Add(this.FromPageNUD);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.ToLbl);
            this.Controls.Add(this.FromLbl);
            this.Controls.Add(this.PageRangeRB);
            this.Controls.Add(this.CurrentPageOnlyRB);
            this.Controls.Add(this.AllRB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPagesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select Pages";
            ((System.ComponentModel.ISupportInitialize)(this.FromPageNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToPageNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }// end of public class SelectPagesForm : Rallato.Controls.RallatoForm

} // end of namespace HelperForms
