using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.CustomControl
{
	/// <summary>
	/// An Edit control that only allows true monetary data in. (Names used
	/// to avoid naming conflicts with the wsdl.exe .Net object control.)
	/// </summary>
	public class MoneyControlx : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Handle MoneyValue Changed Event from the Control.
		/// </summary>
		public delegate void MoneyValueChanged(object a_sender, MoneyEventArgsx a_e);
		private decimal m_value ;
		private TextBox m_editCtrl;
		EventHandler m_textChanged;
		/// <summary>
		/// Subscribe to the events of the control.
		/// </summary>
		public event MoneyValueChanged OnMoneyValueChanged;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// -1 means no limit, so -1 itself cannot be used as a real bound.
		/// </summary>
		private decimal m_upperRange = -1;
		private decimal m_lowerRange = -1;
		public MoneyControlx()
		{
			m_textChanged = new EventHandler(m_editCtrl_TextChanged);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.m_editCtrl = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_editCtrl
			// 
			this.m_editCtrl.Location = new System.Drawing.Point(0, 0);
			this.m_editCtrl.Name = "m_editCtrl";
			this.m_editCtrl.Size = new System.Drawing.Size(128, 20);
			this.m_editCtrl.TabIndex = 0;
			this.m_editCtrl.Text = "";
			this.m_editCtrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// MoneyControlx
			// 
			this.Controls.Add(this.m_editCtrl);
			this.Name = "MoneyControl";
			this.Size = new System.Drawing.Size(136, 24);
			this.Resize+= new EventHandler(MoneyControlx_Resize);
			this.Leave+=new EventHandler(MoneyControlx_Leave);
			this.Enter+=new EventHandler(m_editCtrl_Enter);
			this.ResumeLayout(false);

		}
		#endregion		

		private void MoneyControlx_Resize(object sender, EventArgs e)
		{
			this.Reposition();
		}

		private void Reposition()
		{
			m_editCtrl.Top=0;
			m_editCtrl.Left=0;
			m_editCtrl.Width = this.Width;
			m_editCtrl.Height = this.Height;
		}
		/// <summary>
		/// Handler is detached while stripping, since each Text assignment would raise TextChanged
		/// again.
		/// </summary>
		private void m_editCtrl_TextChanged(object sender, EventArgs e)
		{
			m_editCtrl.TextChanged -= this.m_textChanged;
			int location = m_editCtrl.SelectionStart;
			for(int i=0;i<m_editCtrl.Text.Length;i++)
			{
				// Keeps digits and the culture's decimal separator, so "1.2.3" survives stripping and then fails
				// Convert.ToDecimal.
				if(! System.Char.IsDigit( m_editCtrl.Text[i]) && m_editCtrl.Text[i].ToString() != System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
				{
					m_editCtrl.Text = m_editCtrl.Text.Remove(i,1);
					// Caret moves back one per removed character; for "12a3" with the caret at 4
					// it ends at 3 on "123".
					location --;
					i--;
				}
			}
			m_editCtrl.SelectionStart = location;
			m_editCtrl.TextChanged += this.m_textChanged;
			// A parse failure or a range exception both land in catch: the value becomes 0 and
			// listeners get -1.
			try
			{
				m_value = Convert.ToDecimal(m_editCtrl.Text);
				this.checkRange();
				if(OnMoneyValueChanged !=null)
				{
				  OnMoneyValueChanged(this,new MoneyEventArgsx(m_value));
				}
			}
			catch
			{
				m_value = 0;
				if(OnMoneyValueChanged != null)
				{
					OnMoneyValueChanged(this,new MoneyEventArgsx(-1));
				}
			}
		}

		private void checkRange()
		{
			// A check fails only when that bound is set; equal to a bound counts as in range.
			if(m_lowerRange != -1 && m_value < m_lowerRange)
			{
				throw new MoneyOutOfRangeExceptionx(m_value,m_lowerRange,m_upperRange);
			}
			if(m_upperRange!=-1 && m_value > m_upperRange)
			{
				throw new MoneyOutOfRangeExceptionx(m_value,m_lowerRange,m_upperRange);
			}

		}

		private void FormatNumber(decimal a_num)
		{
			m_editCtrl.TextChanged -= m_textChanged;
			try
			{
				// Formats with the current culture's currency, the same as the Leave handler.
				m_editCtrl.Text = String.Format("{0:C}",a_num);
			}
			catch(FormatException e)
			{
				Console.WriteLine( "Exception! -> {0}",e.Message);
				// do nothing, string is already at its best.
			}
			m_editCtrl.TextChanged += m_textChanged;
		}

		private void MoneyControlx_Leave(object sender, EventArgs e)
		{
			m_editCtrl.TextChanged -= m_textChanged;
			try
			{
				// Parses the raw digits typed while focused; an empty or unparsable entry becomes
				// 0 and is shown as currency.
				m_value = Convert.ToDecimal(m_editCtrl.Text);
			}
			catch
			{
				m_value = 0;
			}
			m_editCtrl.Text = String.Format("{0:C}",m_value);
			m_editCtrl.TextChanged +=m_textChanged;
		}

		/// <summary>
		/// On focus the currency text is swapped for the plain decimal so the stripping does not
		/// eat symbols already shown.
		/// </summary>
		private void m_editCtrl_Enter(object sender, EventArgs e)
		{
			m_editCtrl.TextChanged -= m_textChanged;
			m_editCtrl.Text = m_value.ToString();
			m_editCtrl.TextChanged +=m_textChanged;
		}

		/// <summary>
		/// The value of the control.
		/// </summary>
		public decimal Value
		{
			get
			{
				return m_value;
			}
			set
			{   
				// The value is stored and shown before the range check, so an out-of-range value
				// stays set after the exception.
				m_value = value;
				FormatNumber (m_value);
				this.checkRange();
			}
		}
		/// <summary>
		/// The maximum value the control will accept. If there is a limit
		/// an out of range exception will occur during the Value set.
		/// </summary>
		public decimal UpperRange
		{
			get
			{
				return m_upperRange;
			}
			set
			{
				// An invalid bound only shows a message box; the old value is kept and nothing is
				// thrown.
				if(m_lowerRange != -1 && value < m_lowerRange)
				{
					MessageBox.Show("Upper Range must be higher than the Lower Range");
				}
				else
				{
					m_upperRange = value;
				}            
			}
		}
		/// <summary>
		/// The minimum value the control will accept. If there is a limit
		/// an out of range exception will occur during the Value set.
		/// </summary>
		public decimal LowerRange
		{
			get
			{
				return m_lowerRange;
			}
			set
			{
				if(m_upperRange !=-1 && value > m_upperRange)
				{
					MessageBox.Show("Lower Range must be less than the Upper Range");
				}
				else
				{
					m_lowerRange = value;
				}
			}
		}
	}

	/// <summary>
	/// Incase we are out of range of our allowed money settings we
	/// will need to throw this exception.
	/// </summary>
	public class MoneyOutOfRangeExceptionx : System.Exception
	{
		private decimal m_value;
		private decimal m_lowerRange;
		private decimal m_upperRange;
		public MoneyOutOfRangeExceptionx(decimal a_value,decimal a_lowerRange,decimal a_upperRange):
			base("Money value is out of range")
		{
			m_value = a_value;
			m_lowerRange = a_lowerRange;
			m_upperRange = a_upperRange;
		}

		/// <summary>
		/// The value that was attempted to be assigned to the control
		/// </summary>
		public decimal Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}

		/// <summary>
		/// The lower range of value.
		/// </summary>
		public decimal LowerRange
		{
			get
			{
				return m_lowerRange ;
			}
			set
			{
				m_lowerRange = value ;
			}
		}

		/// <summary>
		/// The upper range of value.
		/// </summary>
		public decimal UpperRange
		{
			get
			{
				return m_upperRange ;
			}
			set
			{
				m_upperRange = value ;
			}
		}
	}

	/// <summary>
	/// When the value is changed we allow for who ever
	/// to catch up to that event by using our own event args.
	/// -1 means that an error occured during the input.
	/// </summary>
	public class MoneyEventArgsx : System.EventArgs
	{
		decimal m_value;

		public MoneyEventArgsx()
		{

		}

		/// <summary>
		/// The Value of the Monetary Field.
		/// </summary>
		public MoneyEventArgsx(decimal a_value)
		{
			m_value = a_value;
		}

		public decimal Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}
	}

}
