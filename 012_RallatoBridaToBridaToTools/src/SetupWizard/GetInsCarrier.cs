/*
 * Modal picker for a dental insurance plan. The constructor loads every insurance record into a
 * seven-column list. The Search By radio buttons choose which column the list is sorted by and
 * which prompt the search box shows. Typing in the search box selects and scrolls to the first
 * matching row. OK or a double-click copies the selected row's carrier name into insCarrier before
 * closing, and Cancel resets it to the "<ALL>" marker, so callers read the property after the
 * dialog closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.CustomControl.PinkieControls;
using Rallato.Persist;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
    public class GetInsCarrier : RallatoForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton rbPayorID;
        private System.Windows.Forms.RadioButton rbAddress;
        private System.Windows.Forms.RadioButton rbLocalNumber;
        private System.Windows.Forms.RadioButton rbGroupNumber;
        private System.Windows.Forms.RadioButton rbGroupPlan;
        private System.Windows.Forms.RadioButton rbEmployer;
        private System.Windows.Forms.RadioButton rbCarrierName;
        private System.Windows.Forms.Label lSearch;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.ListView lvInsCarriers;
        private ButtonXP bttnOK;
        private ButtonXP bttnCancel;
        private RallatoGroupBox rallatoGroupBox1;

        /// <summary>
        /// Starts as the "&lt;ALL&gt;" marker; only OK or a double-click replace it with a carrier
        /// name.
        /// </summary>
        private string m_insCarrier = "<ALL>";

        public GetInsCarrier()
        {
            InitializeComponent();

            // Checking this button fires its CheckedChanged handler, which sets the prompt text
            // and picks the column-0 sorter before any rows exist.
            this.rbCarrierName.Checked = true;
            this.tbSearch.Focus();

            this.lvInsCarriers.Items.Clear();
            this.lvInsCarriers.Columns.Add("Carrier Name", 175);
            this.lvInsCarriers.Columns.Add("Group Plan", 100);
            this.lvInsCarriers.Columns.Add("Employer Name", 150);
            this.lvInsCarriers.Columns.Add("Group #", 60);
            this.lvInsCarriers.Columns.Add("Local #", 60);
            this.lvInsCarriers.Columns.Add("Payor ID", 60);
            this.lvInsCarriers.Columns.Add("Address", 120);

            //populate the ListView with ins carriers
            EntityCollection insRecords = InsRecord.LoadAll();
            // Each row gets six subitems after its text, giving indexes 0 to 6 in column order.
            // The radio handlers pass these indexes to ListViewItemComparer, so the two must stay
            // in step.
            foreach (InsRecord ir in insRecords)
            {
                ListViewItem lvItem = new ListViewItem(ir.InsCoName);
                lvItem.SubItems.Add(ir.GroupName);
                //get the name of the employer using employer id
                EmpRecord er = new EmpRecord(ir.EmpId);
                lvItem.SubItems.Add(er.Name);

                lvItem.SubItems.Add(ir.GroupNum);
                lvItem.SubItems.Add(ir.UnionNum);
                lvItem.SubItems.Add(ir.PayerId);

                // The Address column is built as State, then a comma and space, then City, so
                // searching and sorting on it begin with the state.
                lvItem.SubItems.Add(ir.State + ", " + ir.City);

                this.lvInsCarriers.Items.Add(lvItem);
            }
        }


        public string insCarrier
        {
            get { return this.m_insCarrier; }
            set { this.m_insCarrier = value; }
        }


        /// <summary>
        /// Each radio handler acts only for the button being checked, since the one being unchecked
        /// also raises CheckedChanged. It swaps the prompt, re-sorts the list on its column and
        /// returns focus to the search box.
        /// </summary>
        private void rbCarrierName_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbCarrierName.Checked)
            {
                this.lSearch.Text = "Enter Carrier Name:";

                this.lvInsCarriers.ListViewItemSorter = new ListViewItemComparer(0);
                this.lvInsCarriers.Sort();

                this.tbSearch.Focus();
            }
        }

        private void rbGroupPlan_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbGroupPlan.Checked)
            {
                this.lSearch.Text = "Enter Group Plan Name:";

                this.lvInsCarriers.ListViewItemSorter = new ListViewItemComparer(1);
                this.lvInsCarriers.Sort();

                this.tbSearch.Focus();
            }
        }

        private void rbEmployer_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbEmployer.Checked)
            {
                this.lSearch.Text = "Enter Employer Name:";

                this.lvInsCarriers.ListViewItemSorter = new ListViewItemComparer(2);
                this.lvInsCarriers.Sort();

                this.tbSearch.Focus();
            }
        }

        private void rbGroupNumber_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbGroupNumber.Checked)
            {
                this.lSearch.Text = "Enter Group Number:";

                this.lvInsCarriers.ListViewItemSorter = new ListViewItemComparer(3);
                this.lvInsCarriers.Sort();

                this.tbSearch.Focus();
            }
        }

        private void rbLocalNumber_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbLocalNumber.Checked)
            {
                this.lSearch.Text = "Enter Local Number:";

                this.lvInsCarriers.ListViewItemSorter = new ListViewItemComparer(4);
                this.lvInsCarriers.Sort();

                this.tbSearch.Focus();
            }
        }

        private void rbPayorID_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbPayorID.Checked)
            {
                this.lSearch.Text = "Enter Payor ID:";

                this.lvInsCarriers.ListViewItemSorter = new ListViewItemComparer(5);
                this.lvInsCarriers.Sort();

                this.tbSearch.Focus();
            }
        }

        private void rbAddress_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbAddress.Checked)
            {
                this.lSearch.Text = "Enter Address (State, City):";

                this.lvInsCarriers.ListViewItemSorter = new ListViewItemComparer(6);
                this.lvInsCarriers.Sort();

                this.tbSearch.Focus();
            }
        }

        private void bttnOK_Click(object sender, System.EventArgs e)
        {
            // With MultiSelect off, at most one row is selected; with none selected the click does
            // nothing and the dialog stays open.
            if (this.lvInsCarriers.SelectedItems.Count == 1)
            {
                ListView.SelectedListViewItemCollection tempCol = this.lvInsCarriers.SelectedItems;

                // The first column's text is the carrier name, so that is what callers receive.
                this.insCarrier = tempCol[0].Text;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void bttnCancel_Click(object sender, System.EventArgs e)
        {
            // bttnCancel's DialogResult is Cancel, so a modal caller also sees Cancel alongside
            // the "<ALL>" marker.
            this.insCarrier = "<ALL>";

            this.Close();
        }

        private void lvInsCarriers_DoubleClick(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection tempCol = this.lvInsCarriers.SelectedItems;

            this.insCarrier = tempCol[0].Text;
            this.Close();
        }
        
        private void tbSearch_TextChanged(object sender, System.EventArgs e)
        {
            //Carrier Name radio button is selected, the search is done for the first column
            if (this.rbCarrierName.Checked)
            {
                // Only item text, the carrier-name column, is searched here; FindItemWithText
                // matches the first row whose text starts with the typed text.
                ListViewItem searchItem = this.lvInsCarriers.FindItemWithText(this.tbSearch.Text);

                if (searchItem != null)
                {
                    int index = this.lvInsCarriers.Items.IndexOf(searchItem);
                    // Scrolls the match into view, then selects it. HideSelection is off, so the
                    // highlight stays visible once focus goes back to the search box.
                    this.lvInsCarriers.EnsureVisible(index);
                    this.lvInsCarriers.Focus();
                    this.lvInsCarriers.Items[index].Selected = true;
                }
            }
            else
            {
                // The other modes also search subitems, starting at row 0, so a prefix match in
                // any column counts, not just the one chosen by the radio button.
                ListViewItem searchItem = this.lvInsCarriers.FindItemWithText(this.tbSearch.Text, true, 0);

                if (searchItem != null)
                {
                    int index = this.lvInsCarriers.Items.IndexOf(searchItem);
                    this.lvInsCarriers.EnsureVisible(index);
                    this.lvInsCarriers.Focus();
                    this.lvInsCarriers.Items[index].Selected = true;
                }
            }

            // Focus returns here so the user can keep typing after the list took focus to select
            // the match.
            this.tbSearch.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetInsCarrier));
            this.rbPayorID = new System.Windows.Forms.RadioButton();
            this.rbAddress = new System.Windows.Forms.RadioButton();
            this.rbLocalNumber = new System.Windows.Forms.RadioButton();
            this.rbGroupNumber = new System.Windows.Forms.RadioButton();
            this.rbGroupPlan = new System.Windows.Forms.RadioButton();
            this.rbEmployer = new System.Windows.Forms.RadioButton();
            this.rbCarrierName = new System.Windows.Forms.RadioButton();
            this.lSearch = new System.Windows.Forms.Label();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.lvInsCarriers = new System.Windows.Forms.ListView();
            this.bttnOK = new ButtonXP();
            this.bttnCancel = new ButtonXP();
            this.rallatoGroupBox1 = new RallatoGroupBox();
            this.rallatoGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbPayorID
            // 
            this.rbPayorID.AutoSize = true;
            this.rbPayorID.Location = new System.Drawing.Point(349, 24);
            this.rbPayorID.Name = "rbPayorID";
            this.rbPayorID.Size = new System.Drawing.Size(66, 17);
            this.rbPayorID.TabIndex = 6;
            this.rbPayorID.TabStop = true;
            this.rbPayorID.Text = "Payor ID";
            this.rbPayorID.UseVisualStyleBackColor = true;
            this.rbPayorID.CheckedChanged += new System.EventHandler(this.rbPayorID_CheckedChanged);
            // 
            // rbAddress
            // 
            this.rbAddress.AutoSize = true;
            this.rbAddress.Location = new System.Drawing.Point(242, 47);
            this.rbAddress.Name = "rbAddress";
            this.rbAddress.Size = new System.Drawing.Size(63, 17);
            this.rbAddress.TabIndex = 5;
            this.rbAddress.TabStop = true;
            this.rbAddress.Text = "Address";
            this.rbAddress.UseVisualStyleBackColor = true;
            this.rbAddress.CheckedChanged += new System.EventHandler(this.rbAddress_CheckedChanged);
            // 
            // rbLocalNumber
            // 
            this.rbLocalNumber.AutoSize = true;
            this.rbLocalNumber.Location = new System.Drawing.Point(242, 24);
            this.rbLocalNumber.Name = "rbLocalNumber";
            this.rbLocalNumber.Size = new System.Drawing.Size(91, 17);
            this.rbLocalNumber.TabIndex = 4;
            this.rbLocalNumber.TabStop = true;
            this.rbLocalNumber.Text = "Local Number";
            this.rbLocalNumber.UseVisualStyleBackColor = true;
            this.rbLocalNumber.CheckedChanged += new System.EventHandler(this.rbLocalNumber_CheckedChanged);
            // 
            // rbGroupNumber
            // 
            this.rbGroupNumber.AutoSize = true;
            this.rbGroupNumber.Location = new System.Drawing.Point(132, 47);
            this.rbGroupNumber.Name = "rbGroupNumber";
            this.rbGroupNumber.Size = new System.Drawing.Size(94, 17);
            this.rbGroupNumber.TabIndex = 3;
            this.rbGroupNumber.TabStop = true;
            this.rbGroupNumber.Text = "Group Number";
            this.rbGroupNumber.UseVisualStyleBackColor = true;
            this.rbGroupNumber.CheckedChanged += new System.EventHandler(this.rbGroupNumber_CheckedChanged);
            // 
            // rbGroupPlan
            // 
            this.rbGroupPlan.AutoSize = true;
            this.rbGroupPlan.Location = new System.Drawing.Point(132, 24);
            this.rbGroupPlan.Name = "rbGroupPlan";
            this.rbGroupPlan.Size = new System.Drawing.Size(78, 17);
            this.rbGroupPlan.TabIndex = 2;
            this.rbGroupPlan.TabStop = true;
            this.rbGroupPlan.Text = "Group Plan";
            this.rbGroupPlan.UseVisualStyleBackColor = true;
            this.rbGroupPlan.CheckedChanged += new System.EventHandler(this.rbGroupPlan_CheckedChanged);
            // 
            // rbEmployer
            // 
            this.rbEmployer.AutoSize = true;
            this.rbEmployer.Location = new System.Drawing.Point(23, 47);
            this.rbEmployer.Name = "rbEmployer";
            this.rbEmployer.Size = new System.Drawing.Size(68, 17);
            this.rbEmployer.TabIndex = 1;
            this.rbEmployer.TabStop = true;
            this.rbEmployer.Text = "Employer";
            this.rbEmployer.UseVisualStyleBackColor = true;
            this.rbEmployer.CheckedChanged += new System.EventHandler(this.rbEmployer_CheckedChanged);
            // 
            // rbCarrierName
            // 
            this.rbCarrierName.AutoSize = true;
            this.rbCarrierName.Location = new System.Drawing.Point(23, 24);
            this.rbCarrierName.Name = "rbCarrierName";
            this.rbCarrierName.Size = new System.Drawing.Size(86, 17);
            this.rbCarrierName.TabIndex = 0;
            this.rbCarrierName.TabStop = true;
            this.rbCarrierName.Text = "Carrier Name";
            this.rbCarrierName.UseVisualStyleBackColor = true;
            this.rbCarrierName.CheckedChanged += new System.EventHandler(this.rbCarrierName_CheckedChanged);
            // 
            // lSearch
            // 
            this.lSearch.AutoSize = true;
            this.lSearch.BackColor = System.Drawing.Color.Transparent;
            this.lSearch.Location = new System.Drawing.Point(24, 28);
            this.lSearch.Name = "lSearch";
            this.lSearch.Size = new System.Drawing.Size(35, 13);
            this.lSearch.TabIndex = 3;
            this.lSearch.Text = "label1";
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(27, 45);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(189, 20);
            this.tbSearch.TabIndex = 4;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // lvInsCarriers
            // 
            this.lvInsCarriers.FullRowSelect = true;
            this.lvInsCarriers.HideSelection = false;
            this.lvInsCarriers.Location = new System.Drawing.Point(27, 85);
            this.lvInsCarriers.MultiSelect = false;
            this.lvInsCarriers.Name = "lvInsCarriers";
            this.lvInsCarriers.Size = new System.Drawing.Size(748, 180);
            this.lvInsCarriers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvInsCarriers.TabIndex = 5;
            this.lvInsCarriers.UseCompatibleStateImageBehavior = false;
            this.lvInsCarriers.View = System.Windows.Forms.View.Details;
            this.lvInsCarriers.DoubleClick += new System.EventHandler(this.lvInsCarriers_DoubleClick);
            // 
            // bttnOK
            // 
            this.bttnOK.BackColor = System.Drawing.Color.FromArgb(0, 236, 233, 216);
            this.bttnOK.DefaultScheme = true;
            this.bttnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.bttnOK.Hint = "";
            this.bttnOK.Location = new System.Drawing.Point(599, 282);
            this.bttnOK.Name = "bttnOK";
            this.bttnOK.Scheme = ButtonXP.Schemes.Blue;
            this.bttnOK.Size = new System.Drawing.Size(76, 23);
            this.bttnOK.TabIndex = 32;
            this.bttnOK.Text = "OK";
            this.bttnOK.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnOK.Click += new System.EventHandler(this.bttnOK_Click);
            // 
            // bttnCancel
            // 
            this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(0, 236, 233, 216);
            this.bttnCancel.DefaultScheme = true;
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Hint = "";
            this.bttnCancel.Location = new System.Drawing.Point(699, 282);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Scheme = ButtonXP.Schemes.Blue;
            this.bttnCancel.Size = new System.Drawing.Size(76, 23);
            this.bttnCancel.TabIndex = 31;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.rbPayorID);
            this.rallatoGroupBox1.Controls.Add(this.rbGroupPlan);
            this.rallatoGroupBox1.Controls.Add(this.rbAddress);
            this.rallatoGroupBox1.Controls.Add(this.rbCarrierName);
            this.rallatoGroupBox1.Controls.Add(this.rbLocalNumber);
            this.rallatoGroupBox1.Controls.Add(this.rbEmployer);
            this.rallatoGroupBox1.Controls.Add(this.rbGroupNumber);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(209, 209, 209);
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = ERallatoBackgroundStyle.Gradient;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(263, 9);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(440, 71);
            this.rallatoGroupBox1.TabIndex = 33;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Search By";
            this.rallatoGroupBox1.TextOrientation = ETextOrientation.Center;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // GetInsCarrier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 328);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.bttnOK);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.lvInsCarriers);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lSearch);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GetInsCarrier";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Dental Insurance Plan";
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Sorts ListView rows by the text of one subitem using culture-aware String.Compare. For
    /// example, with column 3, group numbers "10" and "9" sort with "10" first, because text is
    /// compared, not numbers.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private int m_column;

        public ListViewItemComparer(int columnIndex)
        {
            this.column = columnIndex;
        }

        public int column
        {
            get { return this.m_column; }
            set { this.m_column = value; }
        }

        public int Compare(object x, object y)
        {
            ListViewItem tempX = (ListViewItem)x;
            ListViewItem tempY = (ListViewItem)y;

            // The column index must be below the row's subitem count; rows built by GetInsCarrier
            // have seven, so 0 to 6 are valid.
            return String.Compare(tempX.SubItems[column].Text, tempY.SubItems[column].Text);
        }
    }
}
