/*
 * Checks what controls report after a change: teeth from an international range, the grid's data
 * source after a rebind, the referral dialog with no row chosen, and the surfaces box width once
 * posting options are hidden. Controls are shown on forms and Application.DoEvents is pumped, so
 * handles and layout exist before the checks.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Controls.DUG;
using Rallato.Controls.ToothSelectTextBox;
using Rallato.PORep;
using Rallato.PORep.Progress;
using Rallato.Tests;
using Xunit;
using Grid = Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid;

namespace Rallato.ControlsTests
{
	public class ControlResultTests
	{
		/// <summary>
		/// Reads a non-public instance field declared on the object's runtime type. GetField gives
		/// null for a missing name, so a renamed designer field makes this throw a
		/// NullReferenceException.
		/// </summary>
		private static object Field(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		[Fact]
		public void AnInternationalRangeGivesItsTeeth()
		{
			ToothSelectTextBox box = new ToothSelectTextBox();
			box.SplitTextBox = false;
			box.ToothNationality = "INTERNATIONAL";
			// With international numbering the range 11-13 expands to three teeth, returned as
			// Tooth_6, Tooth_7 and Tooth_8 in that order.
			box.ToothSelectionTextboxText = "11-13";

			Assert.Equal(new[] { ERallatoToothNumber.Tooth_6, ERallatoToothNumber.Tooth_7, ERallatoToothNumber.Tooth_8 }, box.GetTeeth);
			Assert.False(box.ToothTxbError);
		}

		[Fact]
		public void TheGridReportsATableBoundAfterItsEmptyPlaceholder()
		{
			Grid grid = new Grid();
			Form form = new Form();
			grid.Dock = DockStyle.Fill;
			form.Controls.Add(grid);
			form.Show();
			Application.DoEvents();
			// Columns come from Visit's metadata, whose Date and Reason names match the table's
			// columns. The empty ArrayList is bound first, and the rebind to the table must
			// replace it.
			grid.ColumnMetaData = (DUGMetaData)new ListControlTests.Visit().QueryMetaData(EMetaDataType.UltraGrid);
			grid.DataSource = new ArrayList();

			DataTable visits = new DataTable();
			visits.Columns.Add("Date", typeof(DateTime));
			visits.Columns.Add("Reason");
			visits.Rows.Add(new DateTime(2026, 2, 3), "Cleaning");
			grid.DataSource = visits;

			Assert.Same(visits, grid.DataSource);
			Assert.Equal(1, grid.VisibleRowCount);
		}

		[Fact]
		public void TheReferredToDialogTakesOkWithNothingChosen()
		{
			TestDatabase.Execute("INSERT IGNORE INTO Referral_dat (ReferralId, FirstName, LastName, MiddleName, SpecialtyId, Type) VALUES (10201, 'Rita', 'Root', 'C', 0, 2)");
			SelectReferredToDialog dialog = new SelectReferredToDialog();
			dialog.Show();
			Application.DoEvents();
			((Grid)Field(dialog, "dugRefferedTo")).SelectedItem = null;

			// With no grid row selected, OK leaves ReferredToID at 0.
			typeof(SelectReferredToDialog).GetMethod("OKBtn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { dialog, EventArgs.Empty });

			Assert.Equal(0, dialog.ReferredToID);
			dialog.Close();
		}

		[Fact]
		public void HidingThePostingOptionsWidensTheSurfacesBoxInsideItsGroup()
		{
			Form form = new Form { ClientSize = new Size(400, 300) };
			SurfaceSelectionControl surfaces = new SurfaceSelectionControl { Location = new Point(100, 0) };
			form.Controls.Add(surfaces);
			form.Show();
			Application.DoEvents();

			surfaces.ShowProcPostingOptions = false;

			Control box = (Control)Field(surfaces, "surfaceTextBox");
			Control group = (Control)Field(surfaces, "SurfacesGroupBox");
			// Hiding the options must leave equal margins on both sides of the box: a group 200
			// wide with the box at Left 8 gives a box 184 wide.
			Assert.Equal(group.Width - 2 * box.Left, box.Width);
			Assert.True(box.Width > 0);
		}
	}
}
