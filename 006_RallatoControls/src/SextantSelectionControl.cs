/*
 * Lets the user choose sextants with six 56 by 56 push-button check boxes in two rows, and
 * converts their checked states to and from an EProcedureSextant array. Every box's CheckedChanged
 * event runs the CheckedChanged handler, so writes made by the SelectedSextants setter also pass
 * through it. The handler checks m_allowMSelect before handing the clicked box to the Uncheck and
 * SetCheckBoxColors helpers inherited from StateSelectionBaseControl.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Rallato.PORep;

namespace Rallato.Controls
{
	/// <summary>
	/// Summary description for SextantSelectionControl.
	/// </summary>
	public class SextantSelectionControl : StateSelectionBaseControl
	{
		/// <summary>
		/// Numbering runs left to right along the top row, from S1 at (0,0) to S3 at (112,0). It
		/// then runs back along the bottom row, from S4 at (112,56) to S6 at (0,56). Tab order
		/// follows the numbers, from 14 to 19.
		/// </summary>
		public System.Windows.Forms.CheckBox sex5CB;
		public System.Windows.Forms.CheckBox sex6CB;
		public System.Windows.Forms.CheckBox sex4CB;
		public System.Windows.Forms.CheckBox sex2CB;
		public System.Windows.Forms.CheckBox sex3CB;
		public System.Windows.Forms.CheckBox sex1CB;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region constructors/destructors

		// Public
        public SextantSelectionControl()
        {
            InitializeComponent();
        }
		#endregion

		#region Public Properties
		public EProcedureSextant[] SelectedSextants
		{
			get
			{
				// Collects values in S1-to-S6 order, whatever order the setter received them in.
				// When nothing is checked, it returns an empty array rather than null.
				ArrayList answerList = new ArrayList();
				if (sex1CB.Checked)
					answerList.Add(EProcedureSextant.SEX1);
				
				if (sex2CB.Checked)
					answerList.Add(EProcedureSextant.SEX2);
				
				if (sex3CB.Checked)
					answerList.Add(EProcedureSextant.SEX3);
				
				if (sex4CB.Checked)
					answerList.Add(EProcedureSextant.SEX4);
				
				if (sex5CB.Checked)
					answerList.Add(EProcedureSextant.SEX5);
				
				if (sex6CB.Checked)
					answerList.Add(EProcedureSextant.SEX6);
							
				return (EProcedureSextant[]) answerList.ToArray(
					typeof(EProcedureSextant));
			}
			set
			{
				// clear them first
				sex1CB.Checked = false;
				sex2CB.Checked = false;
				sex3CB.Checked = false;
				sex4CB.Checked = false;
				sex5CB.Checked = false;
				sex6CB.Checked = false;

				// With a null array, all six boxes stay cleared. Unknown values fall through the
				// switch and change nothing.
				if (null != value)
				{
					foreach(EProcedureSextant val in value)
					{
						switch(val)
						{
							case EProcedureSextant.SEX1:
								sex1CB.Checked = true;
								break;
							case EProcedureSextant.SEX2:
								sex2CB.Checked = true;
								break;
							case EProcedureSextant.SEX3:
								sex3CB.Checked = true;
								break;
							case EProcedureSextant.SEX4:
								sex4CB.Checked = true;
								break;
							case EProcedureSextant.SEX5:
								sex5CB.Checked = true;
								break;
							case EProcedureSextant.SEX6:
								sex6CB.Checked = true;
								break;
						}
					}
				}
			}
		}
		#endregion

		/// <summary>  
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Form Designer-generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SextantSelectionControl));
			this.sex5CB = new System.Windows.Forms.CheckBox();
			this.sex6CB = new System.Windows.Forms.CheckBox();
			this.sex4CB = new System.Windows.Forms.CheckBox();
			this.sex2CB = new System.Windows.Forms.CheckBox();
			this.sex3CB = new System.Windows.Forms.CheckBox();
			this.sex1CB = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// sex5CB
			// 
			this.sex5CB.Appearance = System.Windows.Forms.Appearance.Button;
			this.sex5CB.Image = ((System.Drawing.Image)(resources.GetObject("sex5CB.Image")));
			this.sex5CB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.sex5CB.Location = new System.Drawing.Point(56, 56);
			this.sex5CB.Name = "sex5CB";
			this.sex5CB.Size = new System.Drawing.Size(56, 56);
			this.sex5CB.TabIndex = 19;
			this.sex5CB.Text = "S&5";
			this.sex5CB.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.sex5CB.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// sex6CB
			// 
			this.sex6CB.Appearance = System.Windows.Forms.Appearance.Button;
			this.sex6CB.Image = ((System.Drawing.Image)(resources.GetObject("sex6CB.Image")));
			this.sex6CB.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.sex6CB.Location = new System.Drawing.Point(0, 56);
			this.sex6CB.Name = "sex6CB";
			this.sex6CB.Size = new System.Drawing.Size(56, 56);
			this.sex6CB.TabIndex = 18;
			this.sex6CB.Text = "S&6";
			this.sex6CB.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.sex6CB.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// sex4CB
			// 
			this.sex4CB.Appearance = System.Windows.Forms.Appearance.Button;
			this.sex4CB.Image = ((System.Drawing.Image)(resources.GetObject("sex4CB.Image")));
			this.sex4CB.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.sex4CB.Location = new System.Drawing.Point(112, 56);
			this.sex4CB.Name = "sex4CB";
			this.sex4CB.Size = new System.Drawing.Size(56, 56);
			this.sex4CB.TabIndex = 17;
			this.sex4CB.Text = "S&4";
			this.sex4CB.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.sex4CB.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// sex2CB
			// 
			this.sex2CB.Appearance = System.Windows.Forms.Appearance.Button;
			this.sex2CB.Image = ((System.Drawing.Image)(resources.GetObject("sex2CB.Image")));
			this.sex2CB.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.sex2CB.Location = new System.Drawing.Point(56, 0);
			this.sex2CB.Name = "sex2CB";
			this.sex2CB.Size = new System.Drawing.Size(56, 56);
			this.sex2CB.TabIndex = 16;
			this.sex2CB.Text = "S&2";
			this.sex2CB.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.sex2CB.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// sex3CB
			// 
			this.sex3CB.Appearance = System.Windows.Forms.Appearance.Button;
			this.sex3CB.Image = ((System.Drawing.Image)(resources.GetObject("sex3CB.Image")));
			this.sex3CB.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.sex3CB.Location = new System.Drawing.Point(112, 0);
			this.sex3CB.Name = "sex3CB";
			this.sex3CB.Size = new System.Drawing.Size(56, 56);
			this.sex3CB.TabIndex = 15;
			this.sex3CB.Text = "S&3";
			this.sex3CB.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.sex3CB.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// sex1CB
			// 
			this.sex1CB.Appearance = System.Windows.Forms.Appearance.Button;
			this.sex1CB.Image = ((System.Drawing.Image)(resources.GetObject("sex1CB.Image")));
			this.sex1CB.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.sex1CB.Location = new System.Drawing.Point(0, 0);
			this.sex1CB.Name = "sex1CB";
			this.sex1CB.Size = new System.Drawing.Size(56, 56);
			this.sex1CB.TabIndex = 14;
			this.sex1CB.Text = "S&1";
			this.sex1CB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.sex1CB.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// SextantSelectionControl
			// 
			this.Controls.Add(this.sex5CB);
			this.Controls.Add(this.sex6CB);
			this.Controls.Add(this.sex4CB);
			this.Controls.Add(this.sex2CB);
			this.Controls.Add(this.sex3CB);
			this.Controls.Add(this.sex1CB);
			this.Name = "SextantSelectionControl";
			this.Size = new System.Drawing.Size(168, 112);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void CheckedChanged(object sender, System.EventArgs e)
		{
			if (sender is CheckBox)
			{
				CheckBox clickedCB = (CheckBox) sender;
				// The Uncheck pass runs only when a box turns on while m_allowMSelect is false. It
				// passes the clicked box against all six boxes, including itself.
				if (clickedCB.Checked && !m_allowMSelect)
				{
					Uncheck(clickedCB, sex1CB);
					Uncheck(clickedCB, sex2CB);
					Uncheck(clickedCB, sex3CB);
					Uncheck(clickedCB, sex4CB);
					Uncheck(clickedCB, sex5CB);
					Uncheck(clickedCB, sex6CB);
				}
				this.SetCheckBoxColors(clickedCB);
			}
        }
        #endregion
    }
}
