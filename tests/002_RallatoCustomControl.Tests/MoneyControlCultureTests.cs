/*
 * Under de-DE, where the comma is the decimal separator, the money control must keep "12,50" as
 * typed and read it as 12.5; the thread culture is put back in finally so other tests keep theirs.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Rallato.CustomControl;
using Xunit;

namespace Rallato.CustomControlTests
{
	public class MoneyControlCultureTests
	{
		[Fact]
		public void ADecimalCommaIsKeptWhereTheCultureUsesIt()
		{
			CultureInfo before = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				MoneyControlx money = new MoneyControlx();
				money.Value = 10;
				TextBox edit = null;
				foreach (Control c in money.Controls)
					if (c is TextBox)
						edit = (TextBox)c;

				edit.Text = "";
				edit.AppendText("12,50");

				Assert.Equal("12,50", edit.Text);
				Assert.Equal(12.5m, money.Value);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = before;
			}
		}
	}
}
