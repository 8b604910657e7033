/*
 * Drives entry controls without showing them and checks what they parse or report: tooth lists,
 * surface strings, paint flags, quadrant and sextant choices, date ranges, rich text and the
 * all-range placeholder. Each test builds its own controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Controls.ToothSelectTextBox;
using Rallato.PORep;
using Rallato.PORep.Progress;
using Xunit;

namespace Rallato.ControlsTests
{
	public class EntryControlTests
	{
		[Fact]
		public void ToothEntriesAreParsedIntoTeeth()
		{
			ToothSelectTextBox box = new ToothSelectTextBox();
			box.SplitTextBox = false;
			// With SplitTextBox off the single text box is parsed. Commas separate entries and a
			// dash gives an inclusive range, so "1,3-5 a" yields teeth 1, 3, 4, 5 and a.
			box.ToothSelectionTextboxText = "1,3-5 a";

			Assert.Equal(new[] { ERallatoToothNumber.Tooth1, ERallatoToothNumber.Tooth3, ERallatoToothNumber.Tooth4, ERallatoToothNumber.Tooth5, ERallatoToothNumber.Tooth_a }, box.GetTeeth);
			Assert.False(box.ToothTxbError);

			box.ToothSelectionTextboxText = "1,99";
			// GetTeeth is evaluated before the errors are read, and the entry 99 must leave at
			// least one error.
			box.GetTeeth.ToString();
			Assert.NotEmpty(box.ToothSelectionTextboxErrors);
		}

		[Fact]
		public void CheckedSurfacesAreAddedAsOneEntry()
		{
			SurfaceSelectionControl surfaces = new SurfaceSelectionControl();
			surfaces.IncisalCheckEditor.Checked = true;
			surfaces.DistalCheckEditor.Checked = true;
			// Each AddSelectedSurfacesToString adds the checked surfaces as one entry and then
			// clears the checks. Incisal plus distal gives DO and mesial plus lingual gives ML,
			// joined by a comma.
			surfaces.AddSelectedSurfacesToString();
			surfaces.MesialCheckEditor.Checked = true;
			surfaces.LingualCheckEditor.Checked = true;
			surfaces.AddSelectedSurfacesToString();

			Assert.Equal("DO,ML", surfaces.SurfacesString);
			Assert.False(surfaces.MesialCheckEditor.Checked);
		}

		[Fact]
		public void PaintFlagsFollowTheEnabledPitsAndCusps()
		{
			SurfacePaintSelection paint = new SurfacePaintSelection();
			// Only the mesial and distal checkboxes are enabled, and the two pit flags for those
			// surfaces must read back as set.
			paint.EnableCheckBoxes(SurfacePaintSelection.SelectedSurfacesFlags.Mesial | SurfacePaintSelection.SelectedSurfacesFlags.Distal);
			paint.SurfacePaintFlags = SurfaceRestorationFlags.MesialPit | SurfaceRestorationFlags.DistalPit;

			Assert.Equal(SurfaceRestorationFlags.MesialPit | SurfaceRestorationFlags.DistalPit, paint.SurfacePaintFlags);
			Assert.True(paint.isPaintSurfaceEnabled(Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.MesialPit));
		}

		[Fact]
		public void QuadrantAndSextantButtonsGiveTheirSelection()
		{
			QuadrantSelectionControl quadrants = new QuadrantSelectionControl();
			quadrants.AllowMultipleSelection = true;
			// AllowMultipleSelection lets two quadrants stay checked at once.
			quadrants.upperRightCB.Checked = true;
			quadrants.lowerLeftCB.Checked = true;
			SextantSelectionControl sextants = new SextantSelectionControl();
			sextants.sex2CB.Checked = true;

			Assert.Equal(new[] { EProcedureQuadrant.LowerLeft, EProcedureQuadrant.UpperRight }, SortedQuadrants(quadrants.SelectedQuadrants));
			Assert.Equal(new[] { EProcedureSextant.Sextant2 }, sextants.SelectedSextants);
		}

		private static EProcedureQuadrant[] SortedQuadrants(EProcedureQuadrant[] quadrants)
		{
			// Sorts in place by descending enum value, so the check does not depend on the order
			// the control returns. The array passed in is itself reordered.
			Array.Sort(quadrants, (a, b) => ((int)b).CompareTo((int)a));
			return quadrants;
		}

		[Fact]
		public void ADateOrAllDatesAndTheirRangeAreChecked()
		{
			SelectDateAll from = new SelectDateAll();
			SelectDateAll to = new SelectDateAll();
			// With UseMaxDate set, turning AllDates on makes the to date DateTime.MaxValue. A from
			// date after the chosen to date is refused, and the same range passes once AllDates is
			// on.
			to.UseMaxDate = true;
			from.AllDates = false;
			to.AllDates = false;
			from.Date = new DateTime(2026, 5, 2);
			to.Date = new DateTime(2026, 5, 1);
			Assert.False(VerifyDates.IsRangeValid(from, to, false));

			to.AllDates = true;
			Assert.Equal(DateTime.MaxValue, to.Date);
			Assert.True(VerifyDates.IsRangeValid(from, to, false));

			RallatoDateRangePickerControl range = new RallatoDateRangePickerControl();
			// The range picker keeps the same rule: a to date one day before the from date is
			// invalid, and MaxValue is valid.
			range.FromDate = new DateTime(2026, 1, 10);
			range.ToDate = new DateTime(2026, 1, 9);
			Assert.False(range.IsValidRange);
			range.ToDate = DateTime.MaxValue;
			Assert.True(range.IsValidRange);
		}

		[Fact]
		public void TheRichEditorInsertsTextAndTurnsReadOnly()
		{
			RichEditor editor = new RichEditor();
			editor.InsertString("Patient tolerated well.");
			// The timestamp follows the inserted text in long date form, with nothing between
			// them.
			editor.InsertTimeStamp();

			Assert.StartsWith("Patient tolerated well." + DateTime.Now.ToLongDateString(), editor.Text);
			editor.ReadOnly = true;
			Assert.True(editor.GetRtbControl().ReadOnly);
		}

		[Fact]
		public void TheAllRangeBoxStartsAtItsPlaceholder()
		{
			// A new box shows <ALL> and reports AllSelected; any other text clears AllSelected.
			AllRangeTextBox box = new AllRangeTextBox();
			Assert.Equal("<ALL>", box.Text);
			Assert.True(box.AllSelected);
			box.Text = "Smith";
			Assert.False(box.AllSelected);
		}
	}
}
