/*
 * Builds one test form whose scrolling panel holds each control, most of them in captioned boxes,
 * above a status label. Event handlers and dialogs record their latest result in local strings. A
 * 500 ms timer reads those strings and the controls' current state into the label, so every change
 * shows up within half a second. The static panel is shared with Add, which places each control
 * into it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Controls.DUG;
using Rallato.Controls.ProcButtons;
using Rallato.Controls.ProcCodeList;
using Rallato.Controls.ToothSelectTextBox;
using Rallato.PORep;
using Rallato.PORep.Practice;

namespace Rallato.Examples
{
	/// <summary>
	/// Puts 006's chart and list controls on one form, each with the database's rows, and shows
	/// what each one is set to: the procedure buttons (with their Setup), the code list, the surface,
	/// paint, quadrant and sextant selectors, the tooth box, the rich editor, the provider list,
	/// the column customizer, a date range checked by VerifyDates and the referred-to dialog.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Shared by Main and Add: every control passed to Add ends up in this panel.
		/// </summary>
		static FlowLayoutPanel panel = new FlowLayoutPanel();

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Form form = new Form();
			form.Text = "Rallato.Controls";
			form.ClientSize = new Size(1260, 990);
			panel.Dock = DockStyle.Fill;
			panel.AutoScroll = true;
			// The panel comes first in the collection, so the status label, which is later, docks
			// to the bottom strip first and the panel fills the rest.
			Label status = new Label { Dock = DockStyle.Bottom, Height = 150, Font = new Font(FontFamily.GenericMonospace, 8) };
			form.Controls.AddRange(new Control[] { panel, status });

			// The event lambdas below only set these captured strings, and the timer displays
			// them; each string starts empty until its event first fires.
			string posted = "", dates = "", referral = "";
			ProcButtons buttons = Add("ProcButtons", new ProcButtons { Size = new Size(300, 120) });
			Button setup = Add("", new Button { Text = "Setup..." });
			setup.Click += (s, e) => buttons.Setup();
			ProcCodeList codes = Add("ProcCodeList", new ProcCodeList { Size = new Size(300, 260) });
			// Both posting sources write the same string, so the status shows whichever control
			// posted last, as a comma-joined list.
			buttons.ProcessProceduresEvent += (s, posting) => posted = string.Join(", ", posting);
			codes.ProcessProceduresEvent += (s, posting) => posted = string.Join(", ", posting);

			SurfaceSelectionControl surfaces = Add("SurfaceSelectionControl", new SurfaceSelectionControl { ShowProcPostingOptions = true });
			SurfacePaintSelection paint = Add("SurfacePaintSelection", new SurfacePaintSelection());
			// Rebuilds the paint flags from scratch on every surface change: each checked box ORs
			// in its flag, and an unchecked one adds 0. Incisal maps to the Occlusal flag; for
			// example, Mesial plus Distal checked enables Mesial | Distal.
			surfaces.CheckedChangedEvent += (s, e) => paint.EnableCheckBoxes(
				(surfaces.MesialCheckEditor.Checked ? SurfacePaintSelection.SelectedSurfacesFlags.Mesial : 0)
				| (surfaces.IncisalCheckEditor.Checked ? SurfacePaintSelection.SelectedSurfacesFlags.Occlusal : 0)
				| (surfaces.DistalCheckEditor.Checked ? SurfacePaintSelection.SelectedSurfacesFlags.Distal : 0)
				| (surfaces.LingualCheckEditor.Checked ? SurfacePaintSelection.SelectedSurfacesFlags.Lingual : 0)
				| (surfaces.FacialCheckEditor.Checked ? SurfacePaintSelection.SelectedSurfacesFlags.Facial : 0)
				| (surfaces.ClassFiveCheckEditor.Checked ? SurfacePaintSelection.SelectedSurfacesFlags.ClassFive : 0));
			QuadrantSelectionControl quadrants = Add("QuadrantSelectionControl", new QuadrantSelectionControl { AllowMultipleSelection = true });
			SextantSelectionControl sextants = Add("SextantSelectionControl", new SextantSelectionControl { AllowMultipleSelection = true });
			ToothSelectTextBox teeth = Add("ToothSelectTextBox", new ToothSelectTextBox { SplitTextBox = false, Width = 160 });
			RichEditor editor = Add("RichEditor", new RichEditor { Size = new Size(300, 120) });

			SelectProviderList providers = Add("SelectProviderList", new SelectProviderList { Size = new Size(320, 200) });
			providers.Populate();
			MetadataCustomerizerControl columns = Add("MetadataCustomerizerControl", new MetadataCustomerizerControl());
			// The customizer lists the UltraGrid columns of the provider record's metadata, and
			// the timer reports which of them are checked.
			columns.Refresh((DUGMetaData)new ProviderRecord().QueryMetaData(EMetaDataType.UltraGrid));

			SelectDateAll from = Add("SelectDateAll (from)", new SelectDateAll());
			SelectDateAll to = Add("SelectDateAll (to)", new SelectDateAll { UseMaxDate = true });
			Button check = Add("", new Button { Text = "VerifyDates" });
			check.Click += (s, e) => dates = VerifyDates.IsRangeValid(from, to, true) ? "valid" : "invalid";
			Button referredTo = Add("", new Button { Text = "Referred to...", AutoSize = true });
			// The referral text changes only when the dialog closes with OK, so a cancel keeps the
			// previous value.
			referredTo.Click += (s, e) =>
			{
				SelectReferredToDialog dialog = new SelectReferredToDialog();
				if (dialog.ShowDialog(form) == DialogResult.OK)
					referral = dialog.ReferredToID + " " + dialog.ReferredToNameString;
			};

			// This is a Windows Forms timer, so each tick runs on the UI thread and can read the
			// controls directly.
			Timer timer = new Timer { Interval = 500, Enabled = true };
			timer.Tick += (s, e) =>
			{
				string shown = "";
				// Collects the text of each checked column, each followed by a space; with none
				// checked the line stays empty.
				for (int i = 0; i < columns.Count(); i++)
					shown += columns.ItemChecked(i) ? columns.ItemText(i) + " " : "";
				status.Text = "Posted: " + posted
					+ "\nSurfaces: " + surfaces.SurfacesString + " (" + surfaces.ProcedurePostingOption + ")"
					+ "\nPaint: " + paint.SurfacePaintFlags
					+ "\nQuadrants: " + string.Join(", ", quadrants.SelectedQuadrants)
					+ "\nSextants: " + string.Join(", ", sextants.SelectedSextants)
					+ "\nTeeth: " + string.Join(", ", teeth.GetTeeth) + (teeth.ToothTxbError ? " (error)" : "")
					+ "\nEditor: " + editor.Text
					+ "\nProvider: " + (providers.SelectedProvider == null ? "" : providers.SelectedProvider.Name_IdLFMT)
					+ "\nColumns shown: " + shown
					+ "\nDates: " + from.Date.ToShortDateString() + " - " + to.Date.ToShortDateString() + " " + dates
					+ "\nReferred to: " + referral;
			};
			Application.Run(form);
		}

		/// <summary>Adds a control to the form, in a box captioned with its class name if one is given.</summary>
		static T Add<T>(string caption, T control) where T : Control
		{
			// With no caption the control goes straight into the panel at its own size, as the
			// plain buttons do.
			if (caption == "")
			{
				panel.Controls.Add(control);
				return control;
			}
			// The box adds a 6 px margin on the left and right and an 18 px caption band above,
			// for example 300x120 becomes 312x146. The size is taken before the control moves, so
			// it must already be set when Add is called.
			GroupBox box = new GroupBox { Text = caption, Size = control.Size + new Size(12, 26) };
			control.Location = new Point(6, 18);
			box.Controls.Add(control);
			panel.Controls.Add(box);
			return control;
		}
	}
}
