/*
 * Exercises the time-clock punch helpers, the INI and INF settings, the database path checks,
 * audit logging, sign-in rights, the patient and provider pickers, the biometric switch, program
 * launching and legacy day numbers, each through the Rallato business-rule calls. Rows go into the
 * shared TestDatabase through SQL, and settings go through RegFuncs, so one test's writes are
 * visible to the others. Tests that set process-wide environment variables or database flags undo
 * them in finally blocks, so later tests start from the defaults.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using Rallato.BizRules;
using Rallato.DBThunk;
using Rallato.Tests;
using Xunit;

namespace Rallato.BizRulesTests
{
	public class TimeClockRuleTests
	{
		[Fact]
		public void PunchesAreLoadedWithEmptyDaysSortedAndTotalled()
		{
			// Monday's five punches are stored out of order; once sorted they run 8:00, 12:00,
			// 12:30, 17:00, 18:00.
			TestDatabase.Execute("INSERT INTO TcAttach (Attach2Id, PunchDate, Punch1Time, Punch1Type, Punch2Time, Punch2Type, Punch3Time, Punch3Type, Punch4Time, Punch4Type, Punch5Time, Punch5Type) " +
				"VALUES ('BZ1', '2026-07-06', '17:00', 1, '08:00', 1, '12:30', 1, '12:00', 1, '18:00', 1)");
			// Wednesday has one pair, 22:00 to 23:00, so it adds 1:00 to the total.
			TestDatabase.Execute("INSERT INTO TcAttach (Attach2Id, PunchDate, Punch1Time, Punch2Time) VALUES ('BZ1', '2026-07-08', '22:00', '23:00')");

			// The dates are given in reverse order; the range still runs from the 6th to the 8th.
			DataTable punches = TCAttachTableUtils.LoadTCAttachmentDataSet("BZ1", new DateTime(2026, 7, 8), new DateTime(2026, 7, 6), true, 0);
			// Three rows come back, not two, because Tuesday has no punches and is filled in as an
			// empty day.
			Assert.Equal(3, punches.Rows.Count);
			DataRow monday = punches.Rows.Find(new object[] { "BZ1", new DateTime(2026, 7, 6) });
			DataRow tuesday = punches.Rows.Find(new object[] { "BZ1", new DateTime(2026, 7, 7) });

			TimeSpan total = TCAttachTableUtils.CalculateTotalColumns(punches);

			// 8:00-12:00 and 12:30-17:00; the odd 18:00 punch has no pair. Wednesday adds 1:00.
			Assert.Equal(new TimeSpan(9, 30, 0), total);
			// Monday totals 4:00 plus 4:30, shown as 8:30; the empty Tuesday shows "" rather than
			// 0:00.
			Assert.Equal("8:30", monday[TCAttachCol.Total]);
			Assert.Equal("", tuesday[TCAttachCol.Total]);
			Assert.Equal(5, TCAttachTableUtils.GetNumberOfPunches(monday));
			Assert.Equal(new TimeSpan(8, 0, 0), TCAttachTableUtils.GetPunchTimeByNumber(monday, 1));
			Assert.Equal(new TimeSpan(18, 0, 0), TCAttachTableUtils.GetLastPunchTime(monday));
			// A day with no punches gives a zero TimeSpan as its last punch.
			Assert.Equal(new TimeSpan(0), TCAttachTableUtils.GetLastPunchTime(tuesday));
		}

		[Fact]
		public void DeletedPunchesSortAfterTheOthers()
		{
			// The query runs only to get a table with the punch columns; the new row is never
			// added to it.
			DataTable table = SP_TimeClock.Sel_ProvPunchByDateRange("BZ9", DateTime.Today, DateTime.Today, 0);
			DataRow row = table.NewRow();
			TCAttachTableUtils.SetPunchTimeAndType(row, 1, new TimeSpan(9, 0, 0), ETCPunchType.DeletedPunch);
			TCAttachTableUtils.SetPunchTimeAndType(row, 3, new TimeSpan(13, 0, 0), ETCPunchType.ManualPunch);
			TCAttachTableUtils.SetPunchTimeAndType(row, 4, new TimeSpan(11, 0, 0), ETCPunchType.AutoPunch);
			TCAttachTableUtils.SetPunchTimeAndType(row, 5, new TimeSpan(12, 0, 0), ETCPunchType.DeletedPunch);

			// The deleted punches are neither counted nor paired.
			Assert.Equal(new TimeSpan(2, 0, 0), TCAttachTableUtils.CalculateTotalColumn(row));
			Assert.Equal(new TimeSpan(13, 0, 0), TCAttachTableUtils.GetLastPunchTime(row));
			// After sorting, the live punches take slots 1 and 2 in time order and the deleted
			// ones come after them.
			TCAttachTableUtils.SortPunches(row);

			Assert.Equal(ETCPunchType.AutoPunch, TCAttachTableUtils.GetPunchTypeByNumber(row, 1));
			Assert.Equal(new TimeSpan(13, 0, 0), TCAttachTableUtils.GetPunchTimeByNumber(row, 2));
			Assert.Equal(ETCPunchType.DeletedPunch, TCAttachTableUtils.GetPunchTypeByNumber(row, 3));
			// Column 16 is the highest punch number that maps to a type column; 17 throws
			// RallatoExecption.
			Assert.Throws<RallatoExecption>(() => TCAttachColUtils.GetCorrispondingPunchTypeName("Punch17Time"));
			Assert.Equal(TCAttachCol.Type16, TCAttachColUtils.GetCorrispondingPunchTypeName(TCAttachColUtils.GetPunchTimeColName(16)));
		}

		[Fact]
		public void NotesCarryTheirTypeInTheFirstCharacterAndTimesAreFormatted()
		{
			DataTable table = SP_TimeClock.Sel_ProvPunchByDateRange("BZ9", DateTime.Today, DateTime.Today, 0);
			DataRow row = table.NewRow();
			TCAttachTableUtils.SetNoteTypeAndText(row, ETCNoteType.UserModified, "left early");
			ETCNoteType type;
			string text;

			// The note type is stored as the note's first character, ahead of the text.
			Assert.Equal("mleft early", row[TCAttachCol.Note]);
			Assert.True(TCAttachTableUtils.GetNoteTypeAndText(row, out type, out text));
			Assert.Equal(ETCNoteType.UserModified, type);
			Assert.Equal("left early", text);
			// An empty note string gives false rather than a type.
			Assert.False(TCAttachTableUtils.GetNoteTypeAndText("", out type, out text));

			// Clock times use a 12-hour form: 13:05 becomes 1:05 PM, and 12:10 stays PM.
			Assert.Equal("1:05 PM", TCAttachTableUtils.GenerateTimeSpanString(new TimeSpan(13, 5, 0)));
			Assert.Equal("12:10 PM", TCAttachTableUtils.GenerateTimeSpanString(new TimeSpan(12, 10, 0)));
			Assert.Equal("9:00 AM", TCAttachTableUtils.GenerateTimeSpanString(new TimeSpan(9, 0, 0)));
			// Totals count hours past a day, so 1 day, 2 hours and 5 minutes is 26:05, and zero is
			// shown as "".
			Assert.Equal("26:05", TCAttachTableUtils.FormatTimeSpanForTotalColumn(new TimeSpan(1, 2, 5, 0)));
			Assert.Equal("", TCAttachTableUtils.FormatTimeSpanForTotalColumn(TimeSpan.Zero));
		}
	}

	public class NativeSettingsTests
	{
		[Fact]
		public void IniEntriesAreWrittenAndReadBackWithTheirDefaults()
		{
			Assert.True(RegFuncs.WritePrivateProfileEntry("Tests", "Name", "Smile Dental"));
			Assert.True(RegFuncs.WritePrivateProfileEntry("Tests", "Count", 12));
			Assert.True(RegFuncs.WritePrivateProfileEntry("Tests", "On", true));
			// Writing Name a second time replaces "Smile Dental".
			Assert.True(RegFuncs.WritePrivateProfileEntry("Tests", "Name", "Bright Smile"));

			// Section and key are matched without regard to case.
			Assert.Equal("Bright Smile", RegFuncs.GetPrivateProfileEntry("tests", "NAME", "none"));
			Assert.Equal(12, RegFuncs.GetPrivateProfileEntry("Tests", "Count", 0));
			Assert.True(RegFuncs.GetPrivateProfileEntry("Tests", "On", false));
			// A missing key returns the default, typed the same as that default.
			Assert.Equal("none", RegFuncs.GetPrivateProfileEntry("Tests", "Missing", "none"));
			Assert.Equal(-3, RegFuncs.GetPrivateProfileEntry("Tests", "Missing", -3));
			Assert.Equal("C:\\Program Files\\Pelnero\\", RegFuncs.GetPelneroPath());
		}

		[Fact]
		public void InfEntriesLiveInTheirOwnFile()
		{
			Assert.True(InfFuncs.WritePrivateInfEntry("Ident", "Port", 8081));
			Assert.True(InfFuncs.WritePrivateInfEntry("Ident", "Host", "localhost"));

			Assert.Equal(8081, InfFuncs.GetPrivateInfEntry("Ident", "Port", 0));
			Assert.Equal("localhost", InfFuncs.GetPrivateInfEntry("Ident", "Host", ""));
			// INF entries are kept apart from the INI, so the same section and key read through
			// RegFuncs gives the default.
			Assert.Equal("x", RegFuncs.GetPrivateProfileEntry("Ident", "Host", "x"));
			Assert.Equal("dflt", InfFuncs.GetPrivateInfEntry("Ident", "Nothing", "dflt"));
		}

		[Fact]
		public void DatabasePathDrivesStartupServerTimeAndTheValidityCheck()
		{
			string dbPath = Path.Combine(Path.GetTempPath(), "pelnero-db-" + Guid.NewGuid());
			Directory.CreateDirectory(dbPath);
			// The database path comes from [General] DBPath, which points here at a fresh temp
			// folder.
			RegFuncs.WritePrivateProfileEntry("General", "DBPath", dbPath);

			Assert.Equal(dbPath, RegFuncs.GetPelneroDbPath());
			Assert.True(MiscUtils.InitRallato32());
			// The folder counts as a valid database only once RSC_DAT.DAT exists in it.
			Assert.False(MiscUtils.IsPelneroDataBaseValid());
			File.WriteAllText(dbPath + "/RSC_DAT.DAT", "");
			Assert.True(MiscUtils.IsPelneroDataBaseValid());

			DateTime before = DateTime.Now.AddSeconds(-2);
			DateTime server = MiscUtils.GetServerTime();
			// The server time must fall within two seconds of local time, and reading it must
			// leave no *.ts files in the database folder.
			Assert.InRange(server, before, DateTime.Now.AddSeconds(2));
			Assert.Empty(Directory.GetFiles(dbPath, "*.ts"));
		}

		[Fact]
		public void AuditEntriesAreAppendedAndHandedBack()
		{
			Assert.Equal("Rx printed", Audit.Write(Audit.EAuditType.Rx, "Rx printed"));
			// The written entry is expected in AUDIT.LOG under the test home, as tab-separated
			// fields ending with the text.
			Assert.Contains("\t12\tRx printed", File.ReadAllText(Path.Combine(TestDatabase.Home, "AUDIT.LOG")));
		}

		[Fact]
		public void SignInGrantsChecksAndNamesTheConfiguredUser()
		{
			RegFuncs.WritePrivateProfileEntry("Password", "User", "DRS");

			Assert.True(Password.Enabled());
			Assert.True(Password.CheckRights(Password.ESecurityPermissions.TimeClockSetup, 0));
			Assert.True(Password.DoesUserHaveRight("DRS", Password.ESecurityPermissions.TimeClockInOut));
			Assert.Equal("DRS", Password.GetLoggedUserId());
			// ClinicInternalId gives 0 and Undefined gives -1.
			Assert.Equal(0, Password.GetClinicId(Password.EClinicIdRequest.ClinicInternalId));
			Assert.Equal(-1, Password.GetClinicId(Password.EClinicIdRequest.Undefined));
		}

		[Fact]
		public void PickersAnswerNothingOrTheChosenId()
		{
			// With no PELNERO_STUB_* variables set, the pickers return 0 and "".
			Assert.Equal(0UL, LegacyDialog.SelectPatient(false, IntPtr.Zero, 0));
			Assert.Equal("", LegacyDialog.SelectProvider(LegacyDialog.EProviderTypes.StaffMember, false, 0));

			Environment.SetEnvironmentVariable("PELNERO_STUB_PATIENT", "42");
			Environment.SetEnvironmentVariable("PELNERO_STUB_GUARANTOR", "40");
			Environment.SetEnvironmentVariable("PELNERO_STUB_PROVIDER", "DR1");
			Environment.SetEnvironmentVariable("PELNERO_STUB_EMPLOYER", "9");
			try
			{
				Assert.Equal(42UL, LegacyDialog.SelectPatient(false, IntPtr.Zero, 0));
				// Passing true returns the guarantor id (40) instead of the patient id (42).
				Assert.Equal(40UL, LegacyDialog.SelectPatient(true, IntPtr.Zero, 0));
				Assert.Equal("DR1", LegacyDialog.SelectProvider(LegacyDialog.EProviderTypes.StaffMember, true, 0));
				Assert.Equal(9, LegacyDialog.SelectEmployer());
			}
			finally
			{
				Environment.SetEnvironmentVariable("PELNERO_STUB_PATIENT", null);
				Environment.SetEnvironmentVariable("PELNERO_STUB_GUARANTOR", null);
				Environment.SetEnvironmentVariable("PELNERO_STUB_PROVIDER", null);
				Environment.SetEnvironmentVariable("PELNERO_STUB_EMPLOYER", null);
			}
		}

		[Fact]
		public void BiometricFollowsThePracticeSettingAndTheReader()
		{
			Assert.False(BioMetric.IsEnabled());
			Assert.Null(BioMetric.RallatoGetUser());

			// Biometric sign-in needs both the Practice flag and a user from
			// PELNERO_STUB_BIOMETRIC_USER.
			TestDatabase.Execute("UPDATE Practice SET BiomEnabled = 1");
			Environment.SetEnvironmentVariable("PELNERO_STUB_BIOMETRIC_USER", "HYG2");
			try
			{
				Assert.True(BioMetric.IsEnabled());
				Assert.Equal("HYG2", BioMetric.RallatoGetUser());
			}
			finally
			{
				TestDatabase.Execute("UPDATE Practice SET BiomEnabled = 0");
				Environment.SetEnvironmentVariable("PELNERO_STUB_BIOMETRIC_USER", null);
			}
		}

		[Fact]
		public void AnotherProgramIsLaunchedFromTheExePath()
		{
			string exePath = Path.Combine(Path.GetTempPath(), "pelnero-exe-" + Guid.NewGuid()) + "/";
			Directory.CreateDirectory(exePath);
			// The script writes its arguments to launched.txt in its working directory, which the
			// test expects to be ExePath.
			File.WriteAllText(exePath + "Ledger.sh", "#!/bin/sh\necho \"$@\" > launched.txt\n");
			System.Diagnostics.Process.Start("chmod", "+x " + exePath + "Ledger.sh").WaitForExit();
			RegFuncs.WritePrivateProfileEntry("General", "ExePath", exePath);
			try
			{
				Assert.True(MiscUtils.LaunchPelneroApp("Ledger.sh", "/ID42"));
				// The launch does not wait for the program, so the test polls for the output file
				// for up to 5 s (50 × 100 ms).
				for (int i = 0; i < 50 && !File.Exists(exePath + "launched.txt"); i++)
					Thread.Sleep(100);
				Assert.Equal("/ID42", File.ReadAllText(exePath + "launched.txt").Trim());
				// A program that is not in ExePath gives false.
				Assert.False(MiscUtils.LaunchPelneroApp("Missing.exe", ""));
			}
			finally
			{
				RegFuncs.WritePrivateProfileEntry("General", "ExePath", null);
			}
		}

		[Fact]
		public void DatesConvertToTheLegacyDayNumber()
		{
			// Day 0 is 1 January 1900, and the time of day is dropped.
			Assert.Equal(0, MiscUtils.ConvertDateTimeToDTXDATE(new DateTime(1900, 1, 1, 17, 30, 0)));
			// 1900 has 365 days, so 2 January 1901 is day 365 + 1 = 366.
			Assert.Equal(366, MiscUtils.ConvertDateTimeToDTXDATE(new DateTime(1901, 1, 2)));
			// 2026 is not a leap year, so 28 February and 1 March are one day apart.
			Assert.Equal(1, MiscUtils.ConvertDateTimeToDTXDATE(new DateTime(2026, 3, 1)) - MiscUtils.ConvertDateTimeToDTXDATE(new DateTime(2026, 2, 28)));
		}
	}
}
