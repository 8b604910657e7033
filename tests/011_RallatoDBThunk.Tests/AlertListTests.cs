/*
 * Inserts an alert row through SP_Alert with its patient, description, display area and note text,
 * then checks that it comes back from the full alert list.
 */
using System;
using System.Data;
using Rallato.DBThunk;
using Xunit;

namespace Rallato.DBThunkTests
{
	public class AlertListTests
	{
		[Fact]
		public void AllAlertsAreListedWithTheirColumnsAndNotes()
		{
			DataTable alerts = SP_Alert.Sel_AlertById(-1, 0);
			DataRow row = alerts.NewRow();
			row[AlertCol.PatientId] = 10202;
			row[AlertCol.Description] = "Penicillin";
			row[AlertCol.DisplayAreas] = (int)EAlertDisplayArea.PatientChart;
			row["NoteText"] = "Use clindamycin";
			alerts.Rows.Add(row);
			SP_Alert.Insert_AlertRow(row, 0);

			DataTable all = SP_Alert.Sel_Alerts(0);

			// Rows.Find needs a primary key on the returned table and uses the AlertId read from
			// the row after Insert_AlertRow. The description is compared after Trim.
			DataRow back = all.Rows.Find(row[AlertCol.AlertId]);
			Assert.Equal(10202, Convert.ToInt32(back[AlertCol.PatientId]));
			Assert.Equal("Penicillin", ((string)back[AlertCol.Description]).Trim());
			Assert.Equal("Use clindamycin", back["NoteText"]);
		}
	}
}
