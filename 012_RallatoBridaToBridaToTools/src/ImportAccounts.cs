using System;
using System.Data;
using System.Windows.Forms;
using Rallato.DBThunk;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Reviews the requests for new web accounts that the WebSync downloaded: Accept makes the
	/// requester a patient with the requested web account, Remove drops the request.
	/// </summary>
	public class ImportAccounts : ImportReviewForm
	{
		public ImportAccounts()
			: base("WebSync - New Account Requests", "Last Name", "First Name", "E-Mail", "Requested")
		{
			AddButton("Accept", delegate { Review(true); });
			AddButton("Remove", delegate { Review(false); });
			Load += delegate { Refill(); };
		}

		public int GetPendingAccountRequestCount()
		{
			return SP_BridaTo.Sel_BridaToAccountRequests(0).Rows.Count;
		}

		private void Refill()
		{
			Fill(SP_BridaTo.Sel_BridaToAccountRequests(0), BridaToReqCol.LastName, BridaToReqCol.FirstName,
				BridaToReqCol.EMail, BridaToReqCol.Requested);
		}

		private void Review(bool a_accept)
		{
			DataRow request = SelectedRow;
			if (request == null)
				return;
			if (a_accept)
				SP_BridaTo.Insert_PatientFromRequest(request);
			SP_BridaTo.Delete_AccountRequest(Convert.ToInt32(request[BridaToReqCol.Id]), 0);
			Refill();
		}
	}
}
