/*
 * Dialog that saves a set of report print options under a name the user chooses. The caller
 * injects the option list, which fills the list box with the names already saved. The caller also
 * sets NewReportOptions, whose name prefills the text box. On OK, the typed name is written into
 * that options object, which is then added to the list, or updated in it after a yes to the
 * overwrite prompt. A blank name or a declined overwrite keeps the dialog open.
 */
namespace Rallato.PerioChart.Reports {
            using System;
            using System.Drawing;
            using System.ComponentModel;
            using System.Windows.Forms;

            using Rallato.Perio.Common;
            using Rallato.Controls;
            
	public class SaveReportsToPrintForm : System.Windows.Forms.Form
	{
                private System.Windows.Forms.Label ReportsLbl;
                private System.Windows.Forms.ListBox ReportsLB;
                private System.Windows.Forms.Label ReportsNameLbl;
                private System.Windows.Forms.TextBox ReportsNameTB;
                private System.Windows.Forms.Button OKBtn;
                private System.Windows.Forms.Button CancelBtn;
                /// <summary>
                /// Store of saved options, set by InjectReportOptionList; it must be set before OK
                /// is clicked.
                /// </summary>
                private IReportOptionList m_ReportOptionList;
                /// <summary>
                /// Options object being saved; it must be set through NewReportOptions before OK,
                /// since the click handler writes its name without a null check.
                /// </summary>
                private IReportOption     m_NewReportOptions;
    		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SaveReportsToPrintForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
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
		private void InitializeComponent() {
          System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SaveReportsToPrintForm));
          this.ReportsLbl = new System.Windows.Forms.Label();
          this.ReportsLB = new System.Windows.Forms.ListBox();
          this.ReportsNameLbl = new System.Windows.Forms.Label();
          this.ReportsNameTB = new System.Windows.Forms.TextBox();
          this.OKBtn = new System.Windows.Forms.Button();
          this.CancelBtn = new System.Windows.Forms.Button();
          this.SuspendLayout();
          // 
          // ReportsLbl
          // 
          this.ReportsLbl.Location = new System.Drawing.Point(8, 8);
          this.ReportsLbl.Name = "ReportsLbl";
          this.ReportsLbl.TabIndex = 0;
          this.ReportsLbl.Text = "&Reports:";
          // 
          // ReportsLB
          // 
          this.ReportsLB.Location = new System.Drawing.Point(8, 32);
          this.ReportsLB.Name = "ReportsLB";
          this.ReportsLB.Size = new System.Drawing.Size(272, 173);
          this.ReportsLB.TabIndex = 1;
          // 
          // ReportsNameLbl
          // 
          this.ReportsNameLbl.Location = new System.Drawing.Point(8, 224);
          this.ReportsNameLbl.Name = "ReportsNameLbl";
          this.ReportsNameLbl.TabIndex = 2;
          this.ReportsNameLbl.Text = "Reports &Name:";
          // 
          // ReportsNameTB
          // 
          this.ReportsNameTB.Location = new System.Drawing.Point(8, 248);
          this.ReportsNameTB.Name = "ReportsNameTB";
          this.ReportsNameTB.Size = new System.Drawing.Size(272, 20);
          this.ReportsNameTB.TabIndex = 3;
          this.ReportsNameTB.Text = "";
          // 
          // OKBtn
          // 
          this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.OKBtn.Location = new System.Drawing.Point(120, 288);
          this.OKBtn.Name = "OKBtn";
          this.OKBtn.TabIndex = 4;
          this.OKBtn.Text = "OK";
          this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
          // 
          // CancelBtn
          // 
          this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.CancelBtn.Location = new System.Drawing.Point(208, 288);
          this.CancelBtn.Name = "CancelBtn";
          this.CancelBtn.TabIndex = 5;
          this.CancelBtn.Text = "Cancel";
          // 
          // SaveReportsToPrintForm
          // 
          this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
          this.ClientSize = new System.Drawing.Size(292, 334);
          this.Controls.Add(this.CancelBtn);
          this.Controls.Add(this.OKBtn);
          this.Controls.Add(this.ReportsNameTB);
          this.Controls.Add(this.ReportsNameLbl);
          this.Controls.Add(this.ReportsLB);
          this.Controls.Add(this.ReportsLbl);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.Name = "SaveReportsToPrintForm";
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          this.Text = "Save Reports to Print";
          this.ResumeLayout(false);

		}
		#endregion

                public void InjectReportOptionList(IReportOptionList a_ReportOptionList){
                  m_ReportOptionList = a_ReportOptionList;
                   this.PopulateReports();
                }
                /// <summary>
                /// A null value is stored but leaves the text box unchanged.
                /// </summary>
                public IReportOption NewReportOptions {
                  set {m_NewReportOptions = value; 
                        if(m_NewReportOptions!=null){
                          this.ReportsNameTB.Text = m_NewReportOptions.OptionName;
                        }
                      }
                  get {return m_NewReportOptions;}

                }

                /// <summary>
                /// Does nothing until an option list has been injected; otherwise replaces the list
                /// box contents with the current saved names.
                /// </summary>
                private void PopulateReports(){
                  if(m_ReportOptionList!=null){
                    string[] l_ReportOptionNames = m_ReportOptionList.GetReportOptionNames();
                    // Suspends redraw while the list is refilled; the finally makes EndUpdate run
                    // even if adding an item throws.
                    this.ReportsLB.BeginUpdate();
                    try{
                      this.ReportsLB.Items.Clear();
                      for(int i=0; i<l_ReportOptionNames.Length; i++){
                        this.ReportsLB.Items.Add(l_ReportOptionNames[i]);
                      }
                    }finally{
                      this.ReportsLB.EndUpdate();
                    }
                  }
                }


                private void OKBtn_Click(object sender, System.EventArgs e){
                   if(ReportsNameTB.Text!=""){
                      // The existing-name check is an exact, case-sensitive match against the
                      // listed names, so "Report A" and "report a" are treated as different
                      // entries.
                      if(this.ReportsLB.Items.IndexOf(ReportsNameTB.Text)>-1){
                        if(RallatoMessageBox.Show("Overwrite previous saved value? (Yes / No)", 
                              "Confirm",
                                MessageBoxButtons.YesNo)== DialogResult.Yes){
                          m_NewReportOptions.OptionName = ReportsNameTB.Text;
                          this.m_ReportOptionList.Update(m_NewReportOptions);
                        }else{
                          // OKBtn carries DialogResult OK, which would close the form after this
                          // handler; resetting it to None keeps the dialog open so another name
                          // can be entered.
                          this.DialogResult = DialogResult.None;
                          ReportsNameTB.Focus();
                          return;
                        }
                      }else{
                        m_NewReportOptions.OptionName = ReportsNameTB.Text;
                        m_ReportOptionList.Add(m_NewReportOptions);

                      }
                   }else{
                    RallatoMessageBox.Show("Report print option name can't be blank", 
                          "Confirm",
                             MessageBoxButtons.OK);
                    // Same reason as above: a blank name must not close the dialog.
                    this.DialogResult = DialogResult.None;
                    ReportsNameTB.Focus();
                   }
                }

                /// <summary>
                /// Reads and writes the text box directly, so it returns whatever was typed even
                /// when the dialog was cancelled.
                /// </summary>
                public string ReportName {
                  set {ReportsNameTB.Text = value;}
                  get {return ReportsNameTB.Text;}
                }
    }
}
