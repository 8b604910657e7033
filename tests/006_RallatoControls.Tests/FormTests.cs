/*
 * Checks form-level helpers: a message box that times out, the group box's two painting styles,
 * and notation pen settings written to the application settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Controls.Notation;
using Xunit;

namespace Rallato.ControlsTests
{
	public class FormTests
	{
		[Fact]
		public void AMessageBoxWithATimeoutClicksItsDefaultButton()
		{
			// The last argument, 1L, is a timeout; when it passes the default OK button is
			// clicked, so the call returns OK without user input.
			Assert.Equal(DialogResult.OK, RallatoMessageBox.Show("Saved.", "Pelnero", MessageBoxButtons.OK, 1L));
		}

		[Fact]
		public void PelneroStylePaintsAGradientAndWindowsStyleDoesNot()
		{
			RallatoGroupBox box = new RallatoGroupBox();
			box.Size = new Size(120, 80);
			box.Text = "Group";
			// With both gradient colours red, the point (60,60) inside the box must be pure red in
			// the default style and not red in WindowsStyle.
			box.GradientColor1 = Color.Red;
			box.GradientColor2 = Color.Red;
			Bitmap painted = new Bitmap(120, 80);
			box.DrawToBitmap(painted, new Rectangle(0, 0, 120, 80));
			Assert.Equal(Color.Red.ToArgb(), painted.GetPixel(60, 60).ToArgb());

			box.GroupBoxStyle = ERallatoBackgroundStyle.WindowsStyle;
			painted = new Bitmap(120, 80);
			box.DrawToBitmap(painted, new Rectangle(0, 0, 120, 80));
			Assert.NotEqual(Color.Red.ToArgb(), painted.GetPixel(60, 60).ToArgb());
		}

		[Fact]
		public void PenPresetsAreWrittenToTheSettings()
		{
			NotationSettings pen = new NotationSettings("Pen Settings");
			// Preset 1,1 is described as Medium Chisel. WriteInkSettings must then store 255,0,0
			// under the NOTATION section, key INKPENDEF1.
			Assert.Equal("Medium Chisel", pen.CreateDescription(1, 1));
			Assert.True(pen.WriteInkSettings());
			Assert.Equal("255,0,0", Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("NOTATION", "INKPENDEF1", ""));

			NotationSettings highlighter = new NotationSettings("Highlighter");
			// The title given for the highlighter is shown with " Settings" appended.
			Assert.Equal("Highlighter Settings", highlighter.Text);
		}
	}
}
