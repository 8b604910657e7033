/*
 * Holds the column names of the time clock punch table. Each row there is one provider's punches
 * on one date, stored as sixteen numbered pairs of a time and a type.
 */
namespace Rallato.DBThunk {
   public sealed class TCAttachCol {

      public TCAttachCol() {}
		/// <summary>
		/// ProvId and Date together form the primary key that SP_TimeClock sets on fetched punch
		/// tables, so one row per provider per date.
		/// </summary>
		public static readonly string ProvId = "Attach2Id";
		public static readonly string Date = "PunchDate";
		/// <summary>
		/// Slots 1 to 16 each pair a time with a type; SP_TimeClock defaults every time to 00:00:00
		/// and every type to 0.
		/// </summary>
		public static readonly string Time1 = "Punch1Time";
		public static readonly string Type1 = "Punch1Type";
		public static readonly string Time2 = "Punch2Time";
		public static readonly string Type2 = "Punch2Type";
		public static readonly string Time3 = "Punch3Time";
		public static readonly string Type3 = "Punch3Type";
		public static readonly string Time4 = "Punch4Time";
		public static readonly string Type4 = "Punch4Type";
		public static readonly string Time5 = "Punch5Time";
		public static readonly string Type5 = "Punch5Type";
		public static readonly string Time6 = "Punch6Time";
		public static readonly string Type6 = "Punch6Type";
		public static readonly string Time7 = "Punch7Time";
		public static readonly string Type7 = "Punch7Type";
		public static readonly string Time8 = "Punch8Time";
		public static readonly string Type8 = "Punch8Type";
		public static readonly string Time9 = "Punch9Time";
		public static readonly string Type9 = "Punch9Type";
		public static readonly string Time10 = "Punch10Time";
		public static readonly string Type10 = "Punch10Type";
		public static readonly string Time11 = "Punch11Time";
		public static readonly string Type11 = "Punch11Type";
		public static readonly string Time12 = "Punch12Time";
		public static readonly string Type12 = "Punch12Type";
		public static readonly string Time13 = "Punch13Time";
		public static readonly string Type13 = "Punch13Type";
		public static readonly string Time14 = "Punch14Time";
		public static readonly string Type14 = "Punch14Type";
		public static readonly string Time15 = "Punch15Time";
		public static readonly string Type15 = "Punch15Type";
		public static readonly string Time16 = "Punch16Time";
		public static readonly string Type16 = "Punch16Type";
		/// <summary>
		/// SP_TimeClock adds Note and Total to the fetched table in memory. Note is filled from
		/// separate note records, and Total is a hidden string column whose name contains a space.
		/// </summary>
		public static readonly string Note = "NoteText";
		public static readonly string Total = "Total Time";
   }
}
