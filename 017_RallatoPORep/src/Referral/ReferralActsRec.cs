using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Referral;

namespace Rallato.PORep.Referral
{
	/// <summary>
	/// The referral acts of a patient, as the referral lists read them: a ReferralActsRecord under the
	/// name and the date property those lists use.
	/// </summary>
	public class ReferralActsRec : ReferralActsRecord
	{
		public DateTime RefActDate
		{
			get { return Date; }
			set { Date = value; }
		}

		public static EntityCollection LoadAllForPatientByType(int patientId, EProviderReferralType type)
		{
			return new Manager().CreateConnection().GetEntities(typeof(ReferralActsRec), "WHERE `PatientId` = ? AND `Type` = ? ORDER BY `Date` DESC", patientId, type);
		}
	}
}
