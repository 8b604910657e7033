/*
 * Tests three custom controls through what a user would see: ChangeBox's text colour,
 * MoneyControlx's filtering and range reports, and LabelContainer's label order in a painted
 * bitmap. EditBox finds the typing box inside a control, and PaintedContainer with HasColour turns
 * drawing into pixels that can be checked.
 */
using System.Drawing;
using System.Windows.Forms;
using Rallato.CustomControl;
using Rallato.CustomControl.ChangeBox;
using Rallato.CustomControl.LabelCollection;
using Xunit;

namespace Rallato.CustomControlTests
{
	public class CustomControlTests
	{
		/// <summary>
		/// Looks only at the owner's direct children and returns the first TextBox that is not
		/// read-only, skipping read-only display boxes; null when there is none.
		/// </summary>
		private static TextBox EditBox(Control owner)
		{
			foreach (Control c in owner.Controls)
				if (c is TextBox && !((TextBox)c).ReadOnly)
					return (TextBox)c;
			return null;
		}

		[Fact]
		public void ChangeBoxColoursTheTextByWhatItDiffersFrom()
		{
			ChangeBox box = new ChangeBox();
			box.ChangedLabelColor = Color.Red;
			box.LinkedLabelColor = Color.Navy;
			box.SecondaryLabel = "555-0100";
			box.InitialText = "555-0100";
			Assert.Equal(Color.Black, EditBox(box).ForeColor);
			Assert.False(box.TextHadBeenModified);

			EditBox(box).Text = "555-0199";
			Assert.Equal(Color.Navy, EditBox(box).ForeColor);
			Assert.True(box.TextHadBeenModified);

			// The text now equals the initial text but differs from SecondaryLabel, and red
			// (ChangedLabelColor) is expected; before this, the text differed from both and showed
			// navy (LinkedLabelColor).
			box.InitialText = "555-0199";
			Assert.Equal(Color.Red, EditBox(box).ForeColor);
		}

		[Fact]
		public void MoneyControlKeepsDigitsAndReportsBadOrOutOfRangeEntries()
		{
			MoneyControlx money = new MoneyControlx();
			money.LowerRange = 0;
			money.UpperRange = 100;
			decimal reported = 0;
			money.OnMoneyValueChanged += delegate (object s, MoneyEventArgsx e) { reported = e.Value; };
			money.Value = 10;

			// The box is emptied first so AppendText types into an empty field; "4$2.5x" must come
			// out as "42.5", with the dollar sign and the letter dropped and the decimal point
			// kept.
			EditBox(money).Text = "";
			EditBox(money).AppendText("4$2.5x");
			Assert.Equal("42.5", EditBox(money).Text);
			Assert.Equal(42.5m, money.Value);
			Assert.Equal(42.5m, reported);

			// 250 lies above UpperRange 100, so the event reports -1 and Value reads 0, while
			// setting Value to 101 in code throws instead.
			EditBox(money).Text = "250";
			Assert.Equal(-1m, reported);
			Assert.Equal(0m, money.Value);

			Assert.Throws<MoneyOutOfRangeExceptionx>(() => money.Value = 101);
		}

		/// <summary>
		/// Calls DrawLabels on a white 200 by 30 bitmap so the test can check where each colour
		/// landed.
		/// </summary>
		private class PaintedContainer : LabelContainer
		{
			public Bitmap Paint()
			{
				Bitmap bmp = new Bitmap(200, 30);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					DrawLabels(g);
				}
				return bmp;
			}
		}

		/// <summary>
		/// Scans columns fromX up to but not including toX over the full height and stops at the
		/// first pixel that passes.
		/// </summary>
		private static bool HasColour(Bitmap bmp, int fromX, int toX, System.Func<Color, bool> test)
		{
			for (int x = fromX; x < toX; x++)
				for (int y = 0; y < bmp.Height; y++)
					if (test(bmp.GetPixel(x, y)))
						return true;
			return false;
		}

		[Fact]
		public void LabelContainerDrawsEachLabelWhereTheFormatStringNamesIt()
		{
			PaintedContainer container = new PaintedContainer();
			container.Lables.Add(new Label { Text = "WWW", ForeColor = Color.Red });
			container.Lables.Add(new Label { Text = "WWW", ForeColor = Color.Blue });
			// An index past the two labels gives null rather than throwing.
			Assert.Null(container.Lables[5]);

			// "{1}{0}" puts the blue label first, so blue must appear within x 0 to 14 with no red
			// there, and red must appear from x 30 on.
			container.FormatString = "{1}{0}";
			Bitmap bmp = container.Paint();
			System.Func<Color, bool> blue = c => c.B > 150 && c.R < 100;
			System.Func<Color, bool> red = c => c.R > 150 && c.B < 100;
			Assert.True(HasColour(bmp, 0, 15, blue));
			Assert.False(HasColour(bmp, 0, 15, red));
			Assert.True(HasColour(bmp, 30, 200, red));
		}
	}
}
