using System;
using System.Windows.Forms;

namespace Rallato.Controls
{
	/// <summary>
	/// A date picker whose range is set as MinValue and MaxValue.
	/// </summary>
	public class RallatoDateTimePicker : DateTimePicker
	{
		public RallatoDateTimePicker()
		{
		}

		public DateTime MinValue
		{
			get { return MinDate; }
			set { MinDate = value; }
		}

		public DateTime MaxValue
		{
			get { return MaxDate; }
			set { MaxDate = value; }
		}
	}
}
