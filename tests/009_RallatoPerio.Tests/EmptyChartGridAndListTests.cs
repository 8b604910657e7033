/*
 * Checks that the chart, the grid and the exam list cope with empty or extreme states: painting
 * with no preferences or exam, a very narrow grid, a delete dialog with no saved exams, and the
 * round trip of a tooth's numbering type through the raw exam bytes. Most checks pass simply by
 * not throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Perio.ChooseExam;
using Rallato.Perio.Common;
using Rallato.Perio.Database;
using Rallato.Perio.DataGrid;
using Rallato.Perio.Engine2D;
using Rallato.Perio.PerioClasses;
using Rallato.PORep.Progress;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>The chart, the grid and the exam list while they are empty, unset or squeezed.</summary>
	public class EmptyChartGridAndListTests
	{
		[Fact]
		public void TheChartPaintsBeforeItsPreferencesAndExamAreGiven()
		{
			using (Rallato2DPerioTeethControl chart = new Rallato2DPerioTeethControl(true, null))
			using (Bitmap bitmap = new Bitmap(600, 400))
			{
				chart.InjectImages(new PerioToothImages(EToothSets.CrownImage));
				chart.Size = bitmap.Size;
				// Only images and a size are given; painting without preferences or an exam must
				// not throw.
				chart.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
			}
		}

		[Fact]
		public void TheGridCanBeNarrowedToItsLabelColumn()
		{
			using (PerioGrid grid = new PerioGrid())
			{
				// At a width of 95 only the label column fits; widening back must not throw.
				grid.Size = new Size(95, 400);
				grid.Size = new Size(800, 400);
			}
		}

		[Fact]
		public void DeleteExamWithNoSavedExamsTakesTheExamsKey()
		{
			MainObjects main = ExamEntryTests.NewPatient(10300);
			int listed = -1;
			bool keyTaken = false;
			DialogTests.WhenOpen<ChooseExamView>(view =>
			{
				listed = view.ExamsListBox.Items.Count;
				// The e mnemonic is sent to the empty exam list; keyTaken is set only after the
				// call returns without throwing.
				Dialogs.Call(view, typeof(ChooseExamView), "ProcessMnemonic", 'e');
				keyTaken = true;
				view.InvokeCancel();
			});
			main.MainCommands.DeleteExam();
			Assert.Equal(0, listed);
			Assert.True(keyTaken);
		}

		[Fact]
		public void ASavedExamKeepsItsTeethsNumberingType()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (10301, 'Prim', 'Ary', 'DR01')");
			// 54 bytes a tooth; the second byte of tooth 5's block is its numbering type.
			byte[] examData = ExamToRecord.NewExamData();
			// Tooth 5's block starts after four 54-byte blocks, at offset 216, so its second byte
			// is at 217.
			examData[54 * 4 + 1] = 1;
			// Notes are an empty 14-byte array.
			TestDatabase.Execute("INSERT INTO Perio_dat (PatientId, Date, ProviderId, ExamData, Notes) VALUES (10301, ?, 'DR01', ?, ?)", DateTime.Today, examData, new byte[14]);
			MainObjects main = new MainObjects(10301);
			Assert.Equal(ToothNumberingType.primary, main.MainBusiness.Patient.CurrentExam[5].ToothType);
			main.DataBase.WriteExamToDatabase(main.MainBusiness.Patient.CurrentExam);
			// Writing the exam back must keep the primary marker, 1, at offset 217.
			Assert.Equal(1, new PerioRecord(10301, DateTime.Today).ExamData[54 * 4 + 1]);
		}
	}
}
