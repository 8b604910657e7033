/*
 * Paints the same exam's chart off screen before and after one pocket depth is set, then compares
 * the two bitmaps to show that the depth is drawn. Paint sets up a chart control with preferences,
 * crown images and the exam data, fills a fixed-size bitmap and disposes the control. Differ
 * compares the two results by sampling their pixels.
 */
using System.Drawing;
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.Database;
using Rallato.Perio.Engine2D;
using Rallato.Perio.Facades;
using Rallato.Perio.PerioClasses;
using Rallato.Perio.Preferences;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	public class ChartTests
	{
		/// <summary>Paints the exam's chart as the print and graphical windows do, off screen.</summary>
		private static Bitmap Paint(IGraphicalPerioData data)
		{
			Rallato2DPerioTeethControl chart = new Rallato2DPerioTeethControl(true, null);
			try
			{
				chart.InjectVisualPreferencesProvider(data.VPProvider);
				chart.InjectImages(new PerioToothImages(EToothSets.CrownImage));
				chart.GraphicalPerioData = data;
				chart.ShowProbeDepth = true;
				Bitmap bitmap = new Bitmap(935, 655);
				// A new bitmap has no resolution under Mono's GDI+; the screen's is given.
				bitmap.SetResolution(96, 96);
				// PaintToBitmap must report success; a false result would mean an empty bitmap
				// that could match the other one.
				Assert.True(chart.PaintToBitmap(bitmap));
				return bitmap;
			}
			finally
			{
				chart.Dispose();
			}
		}

		private static bool Differ(Bitmap one, Bitmap two)
		{
			// Samples every second pixel in each direction, a quarter of the bitmap, and expects
			// both bitmaps to be the same size, as Paint makes them.
			for (int x = 0; x < one.Width; x += 2)
				for (int y = 0; y < one.Height; y += 2)
					if (one.GetPixel(x, y) != two.GetPixel(x, y))
						return true;
			return false;
		}

		[Fact]
		public void TheChartDrawsTheExamsPocketDepths()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (6401, 'Char', 'Ted', 'DR01')");
			DatabaseFacade database = new DatabaseFacade();
			PerioPatient patient = new PerioPatient(database);
			Assert.True(database.SelectInitialPatient(new PatientID(6401), patient));
			PatientHolder holder = new PatientHolder { Patient = patient };
			// The holder gives the same data object access to the live patient, so an edit to its
			// exam shows in the next paint without rebuilding the data.
			GraphicalPerioData data = new GraphicalPerioData(new VisualPreferencesProvider(), holder, new VisualDisplayOptions(true), UIToothNumberingSystem.US);

			Bitmap empty = Paint(data);
			ISite site = patient.CurrentExam[5].GetSite(SiteLocationDentistPOV.DirectFacial);
			site.PocketDepth = 9;
			// The blank flag is cleared together with setting the depth, so the site counts as
			// probed and its depth gets drawn.
			site.PocketDepthBlank = false;
			Bitmap withDepth = Paint(data);
			Assert.True(Differ(empty, withDepth));
		}
	}
}
