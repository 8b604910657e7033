/*
 * Calls the stored-procedure wrappers of Rallato.DBThunk for alerts, notes, insurance and
 * time-clock setup and punches, passing DataTables and rows in and reading DataTables back. New
 * rows are built from the schema that a select returns, often a select for an id with no rows, so
 * column names and types match what the insert expects. Each wrapper call also takes the trailing
 * 0 argument shown.
 */
using System;
using System.Data;
using Rallato.DBThunk;
using Rallato.Tests;
using Xunit;

namespace Rallato.DBThunkTests
{
	public class DBThunkTests
	{
		[Fact]
		public void AnAlertIsInsertedWithItsNoteAndReadBackById()
		{
			// Selecting id -1 gives no rows but a table with the alert columns and the extra
			// NoteText column, from which the new row is built.
			DataTable alerts = SP_Alert.Sel_AlertById(-1, 0);
			DataRow row = alerts.NewRow();
			row[AlertCol.PatientId] = 7101;
			row[AlertCol.Description] = "Latex allergy";
			// DisplayAreas holds both flag values combined into one int.
			row[AlertCol.DisplayAreas] = (int)(EAlertDisplayArea.PatientChart | EAlertDisplayArea.LedgerModule);
			row["NoteText"] = "Use nitrile gloves";
			alerts.Rows.Add(row);

			// The insert reports one row and writes the new AlertId back into the same DataRow,
			// which the next line reads.
			Assert.Equal(1, SP_Alert.Insert_AlertRow(row, 0));
			int id = (int)row[AlertCol.AlertId];
			Assert.NotEqual(0, id);

			DataTable back = SP_Alert.Sel_AlertById(id, 0);
			// Description is trimmed before comparing, so the stored value may come back padded.
			Assert.Equal("Latex allergy", ((string)back.Rows[0][AlertCol.Description]).Trim());
			Assert.Equal("Use nitrile gloves", back.Rows[0]["NoteText"]);
			Assert.Equal(1, SP_Alert.Sel_AlertCountByPatientId(7101, 0));
		}

		[Fact]
		public void ANoteWithoutADateIsInsertedUpdatedAndDeleted()
		{
			Assert.True(SP_Note.Insert_SingleNote(ENoteRecFlavor.Patient, 7201, "First visit", 0));
			// A second note of the same flavor and id is refused, so flavor and id form the key of
			// an undated note.
			Assert.False(SP_Note.Insert_SingleNote(ENoteRecFlavor.Patient, 7201, "Again", 0));
			Assert.Equal(1, SP_Note.Sel_GetNoteCount(ENoteRecFlavor.Patient, 7201));
			// Counts are kept per flavor: the Clinical flavor has no note for the same id.
			Assert.Equal(0, SP_Note.Sel_GetNoteCount(ENoteRecFlavor.Clinical, 7201));

			Assert.True(SP_Note.Update_SingleNoteText(ENoteRecFlavor.Patient, 7201, "Second visit", 0));
			Assert.Equal("Second visit", SP_Note.Select_SingleNoteText(ENoteRecFlavor.Patient, 7201, 0));

			Assert.True(SP_Note.Delete_SingleNote(ENoteRecFlavor.Patient, 7201, 0));
			// Once deleted the text reads as null, and a second delete returns false.
			Assert.Null(SP_Note.Select_SingleNoteText(ENoteRecFlavor.Patient, 7201, 0));
			Assert.False(SP_Note.Delete_SingleNote(ENoteRecFlavor.Patient, 7201, 0));
		}

		[Fact]
		public void DatedNotesAreKeptApartByDate()
		{
			DateTime monday = new DateTime(2026, 3, 2), tuesday = monday.AddDays(1);
			Assert.True(SP_Note.Insert_SingleNote(ENoteRecFlavor.Recall, 7301, monday, "Monday", 0));
			Assert.True(SP_Note.Insert_SingleNote(ENoteRecFlavor.Recall, 7301, tuesday, "Tuesday", 0));

			// With dates, one flavor and id hold a note per date, and a count given a date counts
			// only that day.
			Assert.Equal(1, SP_Note.Sel_GetNoteCount(ENoteRecFlavor.Recall, 7301, tuesday));
			Assert.Equal("Tuesday", SP_Note.Select_SingleNoteText(ENoteRecFlavor.Recall, 7301, tuesday, 0));
			Assert.True(SP_Note.Update_SingleNoteText(ENoteRecFlavor.Recall, 7301, tuesday, "Tuesday late", 0));
			Assert.Equal("Tuesday late", SP_Note.Select_SingleNoteText(ENoteRecFlavor.Recall, 7301, tuesday, 0));
			Assert.Equal("Monday", SP_Note.Select_SingleNoteText(ENoteRecFlavor.Recall, 7301, monday, 0));

			Assert.True(SP_Note.Delete_SingleNote(ENoteRecFlavor.Recall, 7301, monday, 0));
			Assert.Equal(0, SP_Note.Sel_GetNoteCount(ENoteRecFlavor.Recall, 7301, monday));
			// A count without a date covers every date, so Tuesday's note remains.
			Assert.Equal(1, SP_Note.Sel_GetNoteCount(ENoteRecFlavor.Recall, 7301));
		}

		[Fact]
		public void AWholeTableOfNotesIsInserted()
		{
			// Selecting a type and id with no notes gives an empty table with the note schema to
			// fill.
			DataTable notes = SP_Note.Sel_NoteByTypeAndId(ENoteRecFlavor.Rx, 7401, 0);
			DataRow first = notes.NewRow();
			first[NoteCol.NoteId] = 7401; first[NoteCol.Type] = (byte)ENoteRecFlavor.Rx;
			first[NoteCol.Date] = new DateTime(2026, 4, 1); first[NoteCol.Text] = "Amoxicillin";
			notes.Rows.Add(first);
			DataRow second = notes.NewRow();
			second[NoteCol.NoteId] = 7402; second[NoteCol.Type] = (byte)ENoteRecFlavor.Rx;
			second[NoteCol.Date] = new DateTime(2026, 4, 1); second[NoteCol.Text] = "Ibuprofen";
			notes.Rows.Add(second);

			// Insert_NoteTable returns the number of rows inserted, one per DataRow added.
			Assert.Equal(2, SP_Note.Insert_NoteTable(notes, 0));

			DataTable back = SP_Note.Sel_NoteByWholeKey(ENoteRecFlavor.Rx, 7402, new DateTime(2026, 4, 1), 0);
			Assert.Equal("Ibuprofen", back.Rows[0][NoteCol.Text]);
		}

		[Fact]
		public void InsuranceIsFoundByInsuredId()
		{
			// TestDatabase.Execute binds the trailing values to the ? placeholders in order.
			TestDatabase.Execute("INSERT INTO Ins_dat (InsId, InsCoName) VALUES (?, ?)", 7501, "Delta Mutual");
			TestDatabase.Execute("INSERT INTO Insured_dat (InsuredId, InsPlanId, InsPartyId) VALUES (?, ?, ?)", 7502, 7501, 33);

			DataTable ins = SP_Insurance.Sel_InsuranceById(7502, 0);

			Assert.Equal("Delta Mutual", ins.Rows[0][InsCol.InsCoName]);
			Assert.Equal(33, (int)ins.Rows[0][InsCol.InsPartyId]);
			// An insured id with no row yields an empty table, not null.
			Assert.Equal(0, SP_Insurance.Sel_InsuranceById(7599, 0).Rows.Count);
		}

		[Fact]
		public void TimeClockSetupRowsAreInsertedAndUpdated()
		{
			DataTable setup = SP_TimeClock.Sel_TCSetupById("TC1", 0);
			setup.Rows.Add(setup.NewRow());
			// A blank new row is inserted; the unset columns read back as a 40-hour work week.
			Assert.Equal(1, SP_TimeClock.Insert_SetupTable(setup, 0));

			setup = SP_TimeClock.Sel_TCSetupById("TC1", 0);
			Assert.Equal(40, (int)setup.Rows[0][TCSetupCol.WorkWeekHr]);
			setup.Rows[0][TCSetupCol.WorkWeekHr] = 32;
			setup.Rows[0][TCSetupCol.IsSalaried] = true;
			// Update_SetupTable writes the changed row back and reports one row.
			Assert.Equal(1, SP_TimeClock.Update_SetupTable(setup, 0));

			// DataTable.Select filters the full list in memory to provider TC1.
			DataRow[] all = SP_TimeClock.Sel_AllSetupRecords(0).Select(TCSetupCol.ProvId + " = 'TC1'");
			Assert.Equal(32, (int)all[0][TCSetupCol.WorkWeekHr]);
			Assert.True((bool)all[0][TCSetupCol.IsSalaried]);
		}

		[Fact]
		public void PunchesOfAProviderComeWithTheirDayNotes()
		{
			TestDatabase.Execute("INSERT INTO TcAttach (Attach2Id, PunchDate, Punch1Time, Punch1Type, Punch2Time, Punch2Type) VALUES ('TC2', '2026-05-04', '08:00', 1, '12:00', 1)");
			TestDatabase.Execute("INSERT INTO TcAttach (Attach2Id, PunchDate, Punch1Time) VALUES ('TC2', '2026-06-01', '09:00')");
			// Provider "TC2" as a note id: 'T' + 'C' * 256 + '2' * 65536.
			TestDatabase.Execute("INSERT INTO Note (NoteId, Type, Date, Text) VALUES (?, 51, '2026-05-04', 'ulate start'), (?, 51, '2026-05-05', 'ssick day')", 0x324354, 0x324354);

			DataTable punches = SP_TimeClock.Sel_ProvPunchByDateRange("TC2", new DateTime(2026, 5, 1), new DateTime(2026, 5, 31), 0);

			// The range covers May only, so the June punch is left out, while the note on 5 May, a
			// day with no punch, adds a row of its own: two rows in all.
			Assert.Equal(2, punches.Rows.Count);
			// Rows.Find with two values needs a two-column primary key, so the result is keyed on
			// provider and date.
			DataRow monday = punches.Rows.Find(new object[] { "TC2", new DateTime(2026, 5, 4) });
			Assert.Equal(new TimeSpan(12, 0, 0), monday[TCAttachCol.Time2]);
			Assert.Equal("ulate start", monday[TCAttachCol.Note]);
			DataRow tuesday = punches.Rows.Find(new object[] { "TC2", new DateTime(2026, 5, 5) });
			Assert.Equal("ssick day", tuesday[TCAttachCol.Note]);
			// The note-only day has a zero first punch time.
			Assert.Equal(TimeSpan.Zero, tuesday[TCAttachCol.Time1]);
			Assert.True(punches.Columns.Contains(TCAttachCol.Total));
		}
	}
}
