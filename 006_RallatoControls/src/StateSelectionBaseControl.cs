using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public class StateSelectionBaseControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only stored here; the base class never reads it.
		/// </summary>
		protected bool m_allowMSelect = true;

		public StateSelectionBaseControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public bool AllowMultipleSelection
		{
			get
			{
				return m_allowMSelect;
			}
			set
			{
				m_allowMSelect = value;
			}
		}
		/// <summary>
		/// Skips the box the user just clicked, so callers can pass every box in the group,
		/// including the sender.
		/// </summary>
		protected void Uncheck(CheckBox sender, CheckBox other)
		{
			if (sender!= other)
			{
				other.Checked = false;
			}
		}
		protected void SetCheckBoxColors(CheckBox cb)
		{
			// Checked boxes get highlight text on a dark background so they look like pressed
			// toggles.
			if (cb.Checked)
			{
				cb.ForeColor = SystemColors.HighlightText;
				cb.BackColor = SystemColors.ControlDark;
			}
			else
			{
				cb.ForeColor = SystemColors.WindowText;
				cb.BackColor = SystemColors.Control;
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// UserControl1
			// 
			this.Name = "UserControl1";
			this.Size = new System.Drawing.Size(152, 150);

		}
		#endregion
	}
}
