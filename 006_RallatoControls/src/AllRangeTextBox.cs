using System;
using System.Windows.Forms;
using System.Drawing;

using Rallato.Strings;

namespace Rallato.Controls
{
	/// <summary>
	/// Represents a control containing a textbox that when empty or contains an "<<em>ALL</em>>" value,
	/// is drawn with a highlight (does not contain the user-entered text) which can be used to input
	/// a range.
	/// </summary>
	public class AllRangeTextBox : TextBox
	{
		/// <summary>
		/// readonly still allows the constructor to overwrite this with the localized string. The
		/// literal only holds until then.
		/// </summary>
		public readonly string ALL_STRING = "<ALL>";
		private bool m_restoreToAll;
		/// <summary>
		/// Constructs a new instance of an AllRangeTextBox.
		/// </summary>
		public AllRangeTextBox()
		{
			this.TextChanged += new EventHandler(AllRangeTextBox_TextChanged);
			ALL_STRING = StringMgr.RallatoGetString(StringMgr.Module.INFOCENTER, "AllRangeString");
			//restore the text value to all when first instantiated
			Text = ALL_STRING;
		}

		private void AllRangeTextBox_TextChanged(object sender, EventArgs e)
		{
			// The handler is detached while Text is set, so the assignment doesn't re-enter it.
			if(AllSelected || m_restoreToAll)
			{
				//prevent re-entrancy
				TextChanged -= new EventHandler(AllRangeTextBox_TextChanged);
				Text = ALL_STRING;
				ForeColor = Color.Navy;
				//resume watching events
				TextChanged += new EventHandler(AllRangeTextBox_TextChanged);
			}
			else
			{
				this.ForeColor = SystemColors.WindowText;
			}
		}
	
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			//if the delete or backscap keys are pressed, restore the All tag to the control
			if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && AllSelected)
			{
				// Deleting from "<ALL>" would leave fragments such as "<ALL". The flag makes the
				// next TextChanged put the whole placeholder back.
				m_restoreToAll = true;
			}
			else
			{
				m_restoreToAll = false;
			}

		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// A letter or digit typed over the placeholder clears it first. With the handler
			// detached, the empty text isn't turned back into the placeholder before the key
			// lands.
			if(AllSelected && Char.IsLetterOrDigit(e.KeyChar))
			{
				//prevent re-entrancy
				TextChanged -= new EventHandler(AllRangeTextBox_TextChanged);

				Text = "";

				//resume watching events
				TextChanged += new EventHandler(AllRangeTextBox_TextChanged);
			}

			base.OnKeyPress (e);
		}
	
		/// <summary>
		/// Gets whether the user has entered the "<ALL>" value or has empty-ed it out.
		/// 
		/// </summary>
		public bool AllSelected
		{			
			get
			{
				// Whitespace-only text counts as all. The comparison is trimmed and
				// case-sensitive.
				return (Text.Trim().Length == 0 || Text.Trim() == ALL_STRING) ? true : false;
			}
		}
	}
}
