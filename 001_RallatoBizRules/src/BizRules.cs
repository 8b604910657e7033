/*
 * Helpers for time-clock rows that hold up to 16 numbered punch slots, each made of a time column
 * and a type column named from its number. TCAttachColUtils builds those column names, and
 * TCAttachTableUtils loads a provider's rows for a date range, reads and writes slots, sorts them
 * and totals the worked time. GetNumberOfPunches counts only non-empty, non-deleted slots, and
 * GetLastPunchTime and CalculateTotalColumn read slots 1 to that count. They can do this only
 * because SortPunches first packs those slots to the front of the row, so both call it on the row
 * in place. A note is stored in one column as a one-character type code followed by its text.
 */
using System;
using System.Data;
using System.Collections.Specialized; //StringCollection
using Rallato.DBThunk;


namespace Rallato.BizRules
{
	public sealed class TCAttachColUtils
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated, so every member is
		/// reached statically.
		/// </summary>
		private TCAttachColUtils()
		{
		}

		/// <summary>
		/// Slots are numbered from 1, so callers loop from 1 up to and including this value.
		/// </summary>
		public static int MaxPunches()
		{
			int punches = 16;
			return punches;
		}

		/// <summary>
		/// The slot number is not range-checked, so 3 gives "Punch3Time" and 20 would give
		/// "Punch20Time" just as readily.
		/// </summary>
		public static string GetPunchTimeColName(int a_Number)
		{
			string time_col_name = string.Format("Punch{0}Time", a_Number);
			return time_col_name;
		}

		public static string GetPunchTypeColName(int a_Number)
		{
			string type_col_name = string.Format("Punch{0}Type", a_Number);
			return type_col_name;
		}

		/// <summary>
		/// Each TCAttachCol time constant maps to the type constant with the same number, and a
		/// name that matches none of them throws RallatoExecption.
		/// </summary>
		public static string GetCorrispondingPunchTypeName(string a_PunchTimeColName)
		{
			if (a_PunchTimeColName == TCAttachCol.Time1)
				return TCAttachCol.Type1;
			else if (a_PunchTimeColName == TCAttachCol.Time2)
                return TCAttachCol.Type2;
			else if (a_PunchTimeColName == TCAttachCol.Time3)
                return TCAttachCol.Type3;
			else if (a_PunchTimeColName == TCAttachCol.Time4)
                return TCAttachCol.Type4;
			else if (a_PunchTimeColName == TCAttachCol.Time5)
                return TCAttachCol.Type5;
			else if (a_PunchTimeColName == TCAttachCol.Time6)
                return TCAttachCol.Type6;
			else if (a_PunchTimeColName == TCAttachCol.Time7)
                return TCAttachCol.Type7;
			else if (a_PunchTimeColName == TCAttachCol.Time8)
                return TCAttachCol.Type8;
			else if (a_PunchTimeColName == TCAttachCol.Time9)
                return TCAttachCol.Type9;
			else if (a_PunchTimeColName == TCAttachCol.Time10)
                return TCAttachCol.Type10;
			else if (a_PunchTimeColName == TCAttachCol.Time11)
                return TCAttachCol.Type11;
			else if (a_PunchTimeColName == TCAttachCol.Time12)
                return TCAttachCol.Type12;
			else if (a_PunchTimeColName == TCAttachCol.Time13)
                return TCAttachCol.Type13;
			else if (a_PunchTimeColName == TCAttachCol.Time14)
                return TCAttachCol.Type14;
			else if (a_PunchTimeColName == TCAttachCol.Time15)
                return TCAttachCol.Type15;
			else if (a_PunchTimeColName == TCAttachCol.Time16)
                return TCAttachCol.Type16;
			else
				throw new Rallato.DBThunk.RallatoExecption("Invalid Time Punch Column Name Encountered");

		}		
	}

    public sealed class TCAttachTableUtils
    {
        private TCAttachTableUtils()
        {
        }

        /// <summary>
        /// Cached once from TCAttachColUtils so the nested sort loops read a field instead of
        /// calling the method.
        /// </summary>
        static readonly int m_MaxPunches = TCAttachColUtils.MaxPunches();
        public static int MaxPunches { get { return m_MaxPunches; } }
        /// <summary>
        /// A zero TimeSpan marks an unused slot, and reading a null time column also yields it.
        /// </summary>
        static readonly TimeSpan m_EmptyTime = new TimeSpan(0);
        public static TimeSpan EmptyTime { get { return m_EmptyTime; } }

        /// <summary>
        /// Returns the stored-procedure rows for the provider and clinic and, when asked, adds a
        /// row for each day in the range that has none.
        /// </summary>
        public static DataTable LoadTCAttachmentDataSet(string a_ProviderId, DateTime a_StartDate, DateTime a_EndDate, bool a_FillEmptyDays, long a_ClinicId)
        {

            DataTable Table = null;
            // Swapping the bounds lets a reversed range behave like the forward one.
            if (a_StartDate > a_EndDate)
            {
                DateTime swap_date = a_EndDate;
                a_EndDate = a_StartDate;
                a_StartDate = swap_date;
            }
            Table = SP_TimeClock.Sel_ProvPunchByDateRange(a_ProviderId, a_StartDate, a_EndDate, a_ClinicId);

            if (a_FillEmptyDays == true)
            {
                // The range is inclusive, so a start and end on the same day give one pass.
                while (a_StartDate <= a_EndDate)
                {
					object[] dup_idx_cols = new object[2];
                    DataRow row = null;
					dup_idx_cols[0] = a_ProviderId;
					dup_idx_cols[1] = a_StartDate.Date;
                    // Find looks up the table's primary key using the provider and the date, in
                    // that order, so the table must be keyed on those two columns;
                    // DataRowCollection.Find throws when a table has no primary key.
                    row = Table.Rows.Find(dup_idx_cols);
                   
                    if (row == null)
                    {
                        // Only the Date column is set, so every slot of an added row reads as
                        // empty.
                        row = Table.NewRow();
						row[TCAttachCol.Date] = a_StartDate;
                        Table.Rows.Add(row);
                    }

                    a_StartDate = a_StartDate.AddDays(1);
                }
            }
            return Table;
        }

        public static int GetNumberOfPunches(DataRow a_Row)
        {
            int num = 0;
			int max = TCAttachColUtils.MaxPunches();
            for (int i = 1; i <= max; i++)
            {
                // A slot counts as punched only when its time is non-zero, so a punch at exactly
                // 0:00 counts as empty. A deleted punch is not counted; the sort puts it last.
                if (TCAttachTableUtils.GetPunchTimeByNumber(a_Row, i) != TCAttachTableUtils.EmptyTime &&
                    TCAttachTableUtils.GetPunchTypeByNumber(a_Row, i) != ETCPunchType.DeletedPunch)
                    num++;
            }
            return num;
        }

        /// <summary>
        /// Converts a time of day to 12-hour text, for example 13:05 to "1:05 PM", 12:40 to "12:40
        /// PM" and 0:30 to "0:30 AM".
        /// </summary>
        public static string GenerateTimeSpanString(TimeSpan a_TS)
        {
            string time_string = "";
            // A zero span yields an empty string rather than a time.
            if (a_TS.TotalHours != 0)
            {
                if (  a_TS.Hours == 12 )
                    time_string = string.Format("12:{0:D2} PM", a_TS.Minutes);
                else if (a_TS.TotalHours > 12)
                    time_string = string.Format("{0}:{1:D2} PM", a_TS.Hours - 12, a_TS.Minutes);
                else
                    time_string = string.Format("{0}:{1:D2} AM", a_TS.Hours, a_TS.Minutes);
            }
            return time_string;
        }

        public static TimeSpan GetPunchTimeByNumber(DataRow a_Row, int a_PunchNumber)
        {
            TimeSpan the_ts;
            string time_name = TCAttachColUtils.GetPunchTimeColName(a_PunchNumber);
            if (a_Row.IsNull(time_name) == true)
                the_ts = TCAttachTableUtils.EmptyTime;
            else
                the_ts = (TimeSpan)a_Row[time_name];
            return the_ts;
        }

        public static ETCPunchType GetPunchTypeByNumber(DataRow a_Row, int a_PunchNumber)
        {
            ETCPunchType type;
            string type_name = TCAttachColUtils.GetPunchTypeColName(a_PunchNumber);
            // A null type column reads as Undefined.
            if (a_Row.IsNull(type_name) == true)
                type = ETCPunchType.Undefined;
            else
                type = (ETCPunchType)(byte)Convert.ToSByte(a_Row[type_name]);
            return type;
        }

        /// <summary>
        /// Writes both columns of one slot without re-sorting, so the caller decides when to order
        /// the row.
        /// </summary>
        public static void SetPunchTimeAndType(DataRow a_Row, int a_PunchNumber, TimeSpan a_TS, ETCPunchType a_eType)
        {
            string time_name = TCAttachColUtils.GetPunchTimeColName(a_PunchNumber);
            string type_name = TCAttachColUtils.GetPunchTypeColName(a_PunchNumber);
            a_Row[time_name] = a_TS;
            a_Row[type_name] =  a_eType;
        }

        ///
        /// Sorts punches by time, moving deleted punches after the others
        /// 
        public static void SortPunches(DataRow a_Row)
        {
            // The result is live punches in ascending time, then deleted punches in ascending
            // time, then empty slots. For example, 9:00 live, 8:00 deleted and 17:00 live become
            // 9:00, 17:00 and then the deleted 8:00.
            for (int i = 1; i <= MaxPunches; i++)
            {
                ETCPunchType type = GetPunchTypeByNumber(a_Row, i);
                TimeSpan ts = GetPunchTimeByNumber(a_Row, i);

                for (int j = i + 1; j <= MaxPunches; j++)
                {
                    ETCPunchType type2 = GetPunchTypeByNumber(a_Row, j);
                    TimeSpan ts2 = GetPunchTimeByNumber(a_Row, j);
                   
                    // Slot i gives way when it is empty, when it is later than slot j unless i is
                    // live and j is deleted, or when i is deleted and j is live.
                    if (ts == EmptyTime || (ts > ts2 && (type == ETCPunchType.DeletedPunch || type2 != ETCPunchType.DeletedPunch)) ||
                        (type == ETCPunchType.DeletedPunch && type2 != ETCPunchType.DeletedPunch))
                    {
                        // An empty slot j is never moved forward, which is why empty slots end up
                        // at the back.
                        if (ts2 != EmptyTime)
                        {
                            SetPunchTimeAndType(a_Row, i, ts2, type2);
                            SetPunchTimeAndType(a_Row, j, ts, type);
                            // The locals take the new occupant of slot i so the remaining
                            // comparisons in the inner loop use it.
                            ts = ts2;
                            type = type2;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Sums each row's total, and in doing so sorts every row and rewrites its Total column.
        /// </summary>
        public static TimeSpan CalculateTotalColumns(DataTable a_PunchTable)
        {
            TimeSpan ts = new TimeSpan(0, 0, 0);
            foreach (DataRow Row in a_PunchTable.Rows)
            {
                ts += CalculateTotalColumn(Row);
            }
            return ts;
        }
        public static bool GetNoteTypeAndText(DataRow a_Row, out ETCNoteType a_eType, out string a_String)
        {
			// A null Note column means no note, returning false with Undefined and an empty text.
			bool has_note = a_Row.IsNull(TCAttachCol.Note) == false;
            a_eType = ETCNoteType.Undefined;
            a_String = "";
            if (has_note)
            {
				has_note = GetNoteTypeAndText((string)a_Row[TCAttachCol.Note], out a_eType, out a_String);
            }
            return has_note;
        }

        public static bool GetNoteTypeAndText(string a_EntireString, out ETCNoteType a_eType, out string a_String)
        {
            // A null or empty string counts as having no note.
            bool has_a_note = a_EntireString != null && a_EntireString.Length > 0;
            a_eType = ETCNoteType.Undefined;
            a_String = "";
            if (has_a_note)
            {
                // The first character is the type code and the rest is the text, so "uHello" gives
                // UserAdded and "Hello".
                a_eType = (ETCNoteType)(byte)a_EntireString[0];
                a_String = a_EntireString.Substring(1);
            }
            return has_a_note;
        }

        public static void SetNoteTypeAndText(DataRow a_Row, ETCNoteType a_eType, string a_String)
        {
            string merged_note_string = GenerateMergedNoteTypeString(a_eType, a_String);
            a_Row[TCAttachCol.Note] = merged_note_string;
        }

        public static string GenerateMergedNoteTypeString(ETCNoteType a_eType, string a_NoteText)
        {
            // This is the inverse of the parsing overload, putting the type's character code
            // before the text.
            string the_string = string.Format("{0}{1}", (char)(byte)a_eType, a_NoteText);
            return the_string;
        }

        /// <summary>
        /// Sorts the row in place, then returns the time in the highest live slot, which is the
        /// latest non-deleted punch, or EmptyTime if there are no live punches.
        /// </summary>
        public static TimeSpan GetLastPunchTime(DataRow a_Row)
        {
            TimeSpan the_time = TCAttachTableUtils.EmptyTime;
            SortPunches(a_Row);
            int num = TCAttachTableUtils.GetNumberOfPunches(a_Row);
            if (num > 0)
            {
                the_time = TCAttachTableUtils.GetPunchTimeByNumber(a_Row, num);
            }
            return the_time;
        }

        public static TimeSpan CalculateTotalColumn(DataRow a_Row)
        {
            TimeSpan ts = new TimeSpan(0,0,0);
            SortPunches(a_Row);
            int num = TCAttachTableUtils.GetNumberOfPunches(a_Row);
            if (num > 0)
            {
                // An odd count leaves the last punch without a partner, so it is left out of the
                // total.
                if (num % 2 != 0)
                {
                    num--;
                }

                while (num > 0)
                {
                    // Punches are paired from the end as (num-1, num). For example, 8:00, 12:00,
                    // 13:00, 17:00 and 18:00 drop 18:00 and add 17:00-13:00 and 12:00-8:00 for
                    // 8:00.
                    ts += TCAttachTableUtils.GetPunchTimeByNumber(a_Row, num) - TCAttachTableUtils.GetPunchTimeByNumber(a_Row, num - 1);
                    num -= 2;
                }

            }
            // The Total column is always overwritten, and a zero total is written as an empty
            // string.
            a_Row[TCAttachCol.Total] = FormatTimeSpanForTotalColumn(ts);
            return ts;
        }
        
        public static string FormatTimeSpanForTotalColumn(TimeSpan a_ts)
        {
            string str_ts = "";
            // Days are folded into hours and seconds are dropped, so 1 day, 2 hours and 5 minutes
            // gives "26:05".
            int total_hours = a_ts.Days * 24 + a_ts.Hours;
            if ((total_hours + a_ts.Minutes) != 0)
            {
                str_ts = string.Format("{0}:{1:D2}", total_hours, a_ts.Minutes);
            }
            return str_ts;
        }        
       
    }

    /// <summary>
    /// Each value is the character code written as the first character of the Note column.
    /// </summary>
    public enum ETCNoteType : byte
    {
        Undefined   =   0,
        SystemAdded =   (byte)'s',
        UserAdded   =   (byte)'u',
        UserModified=   (byte)'m',
        UserDeleted =   (byte)'d'
    }

    

    /// <summary>
    /// These byte values are stored in the type columns. DeletedPunch is left out of the punch
    /// count and sorted after the live punches.
    /// </summary>
    public enum ETCPunchType : byte
    {
        Undefined = 0,
        ManualPunch = 1,
        AutoPunch = 2,
        ModifiedPunch = 3,
        DeletedPunch = 4

    }
}
