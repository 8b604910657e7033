/*
 * Exercises the PatPict program and its PatPictForm. Argument checking goes through the non-public
 * static Program.ArgsAreValid, reached by reflection, and ApplyArguments switches patients. Other
 * tests set and remove a stored picture, and cover the single-instance hand-off in which a second
 * process passes its arguments to the running form. Each test instance points the PatPictPath
 * setting at a new temporary folder so every test starts with no stored pictures. The process
 * tests run PatPict.exe under mono and wait up to 20 seconds.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Pelnero.SingleInstance.InstanceEnforcer;
using Rallato.PatPicture;
using Rallato.Tests;
using Xunit;

namespace Rallato.PatPictTests
{
	public class PatPictTests
	{
		/// <summary>
		/// The Program class is looked up by name because ArgsAreValid is non-public; GetType
		/// returns null if the name does not match.
		/// </summary>
		private static readonly Type Program = typeof(PatPictForm).Assembly.GetType("Rallato.PatPict.Program");

		public PatPictTests()
		{
			string pictures = Path.Combine(Path.GetTempPath(), "pelnero-pictures-" + Guid.NewGuid());
			Directory.CreateDirectory(pictures);
			Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "PatPictPath", pictures);
		}

		private static bool ArgsAreValid(params string[] args)
		{
			// The string array is wrapped in an object[] so Invoke passes it as the single
			// parameter rather than as separate arguments.
			return (bool)Program.GetMethod("ArgsAreValid", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
		}

		private static void NewPatient(int id, string last)
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (?, 'Pat', ?, 'DR01')", id, last);
		}

		[Fact]
		public void OnlyAPatientIdOrCloseLetsTheProgramStart()
		{
			// The /ID prefix is accepted in all upper or all lower case but not mixed; ID 0 passes
			// only with Close, and no arguments at all fails.
			Assert.True(ArgsAreValid("/ID42"));
			Assert.True(ArgsAreValid("/id7"));
			Assert.True(ArgsAreValid("/ID0", "Close"));
			Assert.False(ArgsAreValid("/ID0"));
			Assert.False(ArgsAreValid("/iD5"));
			Assert.False(ArgsAreValid());
		}

		[Fact]
		public void TheFormShowsThePatientNamedByItsArguments()
		{
			NewPatient(9901, "Pictor");
			NewPatient(9902, "Swapp");
			PatPictForm form = new PatPictForm(new[] { "/ID9901" });
			Assert.Equal(9901, form.Patient.PatientId);
			Assert.Contains("Pictor", form.Text);

			// ApplyArguments on an existing form switches it to the new patient and updates the
			// title.
			form.ApplyArguments(new[] { "/ID9902" });
			Assert.Equal(9902, form.Patient.PatientId);
			Assert.Contains("Swapp", form.Text);

			form.Show();
			// With Close among the arguments, the shown form is closed and disposed.
			form.ApplyArguments(new[] { "/ID9902", "Close" });
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void APictureIsSetFromAFileAndRemoved()
		{
			NewPatient(9911, "Snap");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			using (Bitmap image = new Bitmap(20, 30))
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(Color.Orange);
				image.Save(file, ImageFormat.Png);
			}
			PatPictForm form = new PatPictForm(new[] { "/ID9911" });
			Assert.Null(form.Picture);

			form.SetPictureFromFile(file);
			Assert.NotNull(form.Picture);
			// A second form for the same patient also has a picture, showing it was stored and not
			// only held by the first form.
			Assert.NotNull(new PatPictForm(new[] { "/ID9911" }).Picture);

			form.RemovePicture();
			Assert.Null(form.Picture);
			Assert.Null(new PatPictForm(new[] { "/ID9911" }).Picture);
		}

		[Fact]
		public void AJpegThatNamesNoResolutionIsSet()
		{
			NewPatient(8400, "Dotless");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
			using (Bitmap image = new Bitmap(20, 30))
				image.Save(file, ImageFormat.Jpeg);
			PatPictForm form = new PatPictForm(new[] { "/ID8400" });

			form.SetPictureFromFile(file);
			Assert.NotNull(form.Picture);
		}

		[Fact]
		public void AFirstStartWithCloseEndsQuietly()
		{
			// A temp folder of its own keeps the start away from another running PatPict's lock and pipe.
			string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(temp);
			// UseShellExecute must be false for EnvironmentVariables to apply to the child; TMPDIR
			// gives the child its own temp folder.
			ProcessStartInfo start = new ProcessStartInfo("mono", "PatPict.exe /ID8401 Close") { UseShellExecute = false };
			start.EnvironmentVariables["TMPDIR"] = temp;
			Process first = Process.Start(start);

			Assert.True(first.WaitForExit(20000));
			// An exit code of 0 within 20 seconds shows that a first start given Close ends
			// without error.
			Assert.Equal(0, first.ExitCode);
		}

		[Fact]
		public void ALaterStartHandsItsArgumentsToTheRunningOne()
		{
			NewPatient(9921, "First");
			NewPatient(9922, "Later");
			// Enforcer.Start makes this test process the running instance, so the later process
			// hands its arguments over instead of showing its own form.
			Assert.True(Enforcer.Start("PatPictForm", new[] { "/ID9921" }));
			PatPictForm form = new PatPictForm(new[] { "/ID9921" });
			form.Show();

			Process later = Process.Start(new ProcessStartInfo("mono", "PatPict.exe /ID9922") { UseShellExecute = false });
			Stopwatch wait = Stopwatch.StartNew();
			// Application.DoEvents processes pending messages while polling so the handed-over
			// arguments can reach the form; the loop gives up after 20 seconds.
			while (form.Patient.PatientId != 9922 && wait.Elapsed < TimeSpan.FromSeconds(20))
				Application.DoEvents();
			later.WaitForExit(20000);

			form.Close();
			Assert.Equal(9922, form.Patient.PatientId);
			Assert.True(later.HasExited);
		}
	}
}
