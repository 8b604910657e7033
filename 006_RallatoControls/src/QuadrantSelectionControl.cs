/*
 * Lets the user choose quadrants with four push-button check boxes in a two-by-two grid, and
 * converts their checked states to and from an EProcedureQuadrant array. Every box's
 * CheckedChanged event runs CheckChanged, so writes made by the SelectedQuadrants setter also pass
 * through that handler. The handler gives the clicked box to the Uncheck and SetCheckBoxColors
 * helpers inherited from StateSelectionBaseControl.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Rallato.PORep;

namespace Rallato.Controls
{
	/// <summary>
	/// Summary description for QuadrantSelectionControl.
	/// </summary>
	public class QuadrantSelectionControl : StateSelectionBaseControl
	{
		public System.Windows.Forms.CheckBox lowerLeftCB;
		public System.Windows.Forms.CheckBox lowerRightCB;
		public System.Windows.Forms.CheckBox upperLeftCB;
		public System.Windows.Forms.CheckBox upperRightCB;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region constructors/destructors

		// Public
        public QuadrantSelectionControl()
        {
            InitializeComponent();
        }

        #endregion


        // Public
		public EProcedureQuadrant[] SelectedQuadrants
		{
			// Results follow a fixed box order, not the order in which values were set. Setting
			// {UPPER_RIGHT, LOWER_LEFT} with m_allowMSelect true reads back as {LOWER_LEFT,
			// UPPER_RIGHT}. With no boxes checked, it returns an empty array.
			get
			{
				ArrayList answerList = new ArrayList();

				if (lowerLeftCB.Checked)
					answerList.Add(EProcedureQuadrant.LOWER_LEFT);
				
				if (lowerRightCB.Checked)
					answerList.Add(EProcedureQuadrant.LOWER_RIGHT);
				
				if (upperLeftCB.Checked)
					answerList.Add(EProcedureQuadrant.UPPER_LEFT);

				if (upperRightCB.Checked)
					answerList.Add(EProcedureQuadrant.UPPER_RIGHT);
							
				return (EProcedureQuadrant[]) answerList.ToArray(
					typeof(EProcedureQuadrant));
			}
			set
			{
				// clear them first
				lowerLeftCB.Checked = false;
				lowerRightCB.Checked = false;
				upperLeftCB.Checked = false;
				upperRightCB.Checked = false;
				
				// A null array leaves all boxes cleared. Values that match no case are skipped,
				// and a repeated value changes nothing because its box is already checked.
				if (null != value) 
				{
					foreach(EProcedureQuadrant val in value)
					{
						switch(val)
						{
							case EProcedureQuadrant.LOWER_LEFT:
								// Checking a box raises CheckedChanged at once. When
								// m_allowMSelect is false, the handler passes each other box to
								// Uncheck for every value applied here.
								lowerLeftCB.Checked = true;
								break;
							case EProcedureQuadrant.LOWER_RIGHT:
								lowerRightCB.Checked = true;
								break;
							case EProcedureQuadrant.UPPER_LEFT:
								upperLeftCB.Checked = true;
								break;
							case EProcedureQuadrant.UPPER_RIGHT:
								upperRightCB.Checked = true;
								break;
						}
					}
				}
			}
		}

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

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QuadrantSelectionControl));
			this.lowerLeftCB = new System.Windows.Forms.CheckBox();
			this.lowerRightCB = new System.Windows.Forms.CheckBox();
			this.upperLeftCB = new System.Windows.Forms.CheckBox();
			this.upperRightCB = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lowerLeftCB
			// 
			this.lowerLeftCB.Appearance = System.Windows.Forms.Appearance.Button;
			this.lowerLeftCB.Image = ((System.Drawing.Image)(resources.GetObject("lowerLeftCB.Image")));
			this.lowerLeftCB.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lowerLeftCB.Location = new System.Drawing.Point(80, 64);
			this.lowerLeftCB.Name = "lowerLeftCB";
			this.lowerLeftCB.Size = new System.Drawing.Size(80, 64);
			this.lowerLeftCB.TabIndex = 13;
			this.lowerLeftCB.Text = "Lower &Left";
			this.lowerLeftCB.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.lowerLeftCB.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// lowerRightCB
			// 
			this.lowerRightCB.Appearance = System.Windows.Forms.Appearance.Button;
			this.lowerRightCB.Image = ((System.Drawing.Image)(resources.GetObject("lowerRightCB.Image")));
			this.lowerRightCB.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.lowerRightCB.Location = new System.Drawing.Point(0, 64);
			this.lowerRightCB.Name = "lowerRightCB";
			this.lowerRightCB.Size = new System.Drawing.Size(80, 64);
			this.lowerRightCB.TabIndex = 12;
			this.lowerRightCB.Text = "Lower &Right";
			this.lowerRightCB.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lowerRightCB.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// upperLeftCB
			// 
			this.upperLeftCB.Appearance = System.Windows.Forms.Appearance.Button;
			this.upperLeftCB.Image = ((System.Drawing.Image)(resources.GetObject("upperLeftCB.Image")));
			this.upperLeftCB.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.upperLeftCB.Location = new System.Drawing.Point(80, 0);
			this.upperLeftCB.Name = "upperLeftCB";
			this.upperLeftCB.Size = new System.Drawing.Size(80, 64);
			this.upperLeftCB.TabIndex = 11;
			this.upperLeftCB.Text = "U&pper Left";
			this.upperLeftCB.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.upperLeftCB.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// upperRightCB
			// 
			this.upperRightCB.Appearance = System.Windows.Forms.Appearance.Button;
			this.upperRightCB.Image = ((System.Drawing.Image)(resources.GetObject("upperRightCB.Image")));
			this.upperRightCB.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.upperRightCB.Location = new System.Drawing.Point(0, 0);
			this.upperRightCB.Name = "upperRightCB";
			this.upperRightCB.Size = new System.Drawing.Size(80, 64);
			this.upperRightCB.TabIndex = 10;
			this.upperRightCB.Text = "&Upper Right";
			this.upperRightCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.upperRightCB.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// QuadrantSelectionControl
			// 
			this.Controls.Add(this.lowerLeftCB);
			this.Controls.Add(this.lowerRightCB);
			this.Controls.Add(this.upperLeftCB);
			this.Controls.Add(this.upperRightCB);
			this.Name = "QuadrantSelectionControl";
			this.Size = new System.Drawing.Size(160, 128);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void CheckChanged(object sender, System.EventArgs e)
		{
			if (sender is CheckBox)
			{
				CheckBox clickedCB = (CheckBox) sender;
				// If a box is being unchecked, or m_allowMSelect is true, the Uncheck calls are
				// skipped, but the colours are still updated.
				if (clickedCB.Checked && !m_allowMSelect)
				{
					Uncheck(clickedCB, lowerLeftCB);
					Uncheck(clickedCB, lowerRightCB);
					Uncheck(clickedCB, upperLeftCB);
					Uncheck(clickedCB, upperRightCB);
				}

				this.SetCheckBoxColors(clickedCB);
			}
        }
        #endregion
    }
}
