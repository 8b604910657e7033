/*
 * Wraps one referral acts record so it can sit in a patient's progress item list and be reached
 * through that list's database and identity interfaces. The wrapped record comes from a caller or
 * is looked up by referral, patient and date; when no match is found it stays null until
 * UpdateReferralActRec creates one. Reload reads the record again by its act id and either raises
 * a change event on the patient's items or removes this container from them. The add, update and
 * delete calls write nothing and turn a passed validation into GenericOperationFailure.
 */
using System;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common;
using Rallato.Common.Referral;

using Rallato.PORep;
using Rallato.PORep.Referral;

namespace Rallato.POAssist.Progress.Items
{
	public class ReferralContainer : IProgressItemContainer, IPatientRelatedDBAware
	{
		//The Underlying ref act record instance
		private ReferralActsRecord m_referral = null;
		
		public ReferralContainer(ReferralActsRecord referral)
		{
			m_referral = referral;
		}

		public ReferralContainer( int referralId, int patientId, DateTime refActDate )
		{
			// Looks up with a null connection and keeps only the first match; with no match,
			// m_referral stays null, so Date, ReferralActsId and Reload fail until
			// UpdateReferralActRec builds a record.
			EntityCollection entities = ReferralActsRecord.LoadByReferralPatientAndDate(( Connection )null, referralId, patientId, refActDate );
			if (entities != null && entities.Count > 0)
			{
				m_referral = ( ReferralActsRecord )entities[0];
			}
		}

		#region IDBAware Members

		public DBOpResult DbAdd(Patient patient) 
		{ 
			DBOpResult opResult = this.Validate(EValidationOperation.AddRecord, patient);
			// Validate gives Success here, so this method returns GenericOperationFailure and
			// stores nothing.
			if ( opResult.Result == EDBResult.Success ) { opResult.Result = EDBResult.GenericOperationFailure; }
			return opResult;
		}
		public DBOpResult DbUpdate(Patient patient) 
		{
			DBOpResult opResult = this.Validate(EValidationOperation.UpdateRecord, patient);
			if ( opResult.Result == EDBResult.Success ) { opResult.Result = EDBResult.GenericOperationFailure; }
			return opResult;
		}
		public DBOpResult DbDelete(Patient patient) 
		{ 
			DBOpResult opResult = this.Validate(EValidationOperation.DeleteRecord, patient);
			if ( opResult.Result == EDBResult.Success ) { opResult.Result = EDBResult.GenericOperationFailure; }
			return opResult;
		}
		public DBOpResult Reload(Patient patient)
		{
			// Validate returns Success, so the reload below always runs.
			DBOpResult opResult = this.Validate(EValidationOperation.ReloadRecord, patient);
			if (opResult.Result == EDBResult.Success)
			{
				try
				{
					// A fresh instance is loaded so that m_referral is replaced only when the read
					// succeeds.
					ReferralActsRecord refModified = new ReferralActsRecord();
					if (refModified.Load(m_referral.ReferralActsId) == true)
					{
						this.m_referral = refModified;

						//Fire event
						POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
						eventArgs.ModifiedObjects = new object[] { this };
						patient.Progress.Items.OnInfoChanged(eventArgs);
					}
					else
					{
						// The act id no longer loads, so the container drops itself from the
						// patient's item list before the failure is reported.
						patient.Progress.Items.Remove(this);
						opResult.Result = EDBResult.GenericOperationFailure;
						Console.WriteLine("Unable to reload referral acts record #" + this.m_referral.ReferralActsId.ToString());				}
				}
				catch (System.Exception ex)
				{
					opResult.Result = EDBResult.GenericOperationFailure;
					opResult.AdditionalInfoText = ex.Message;
					Console.WriteLine("Error Refreshing object : " + ex.Message);
				}
			}
			return opResult;
		}
		public DBOpResult Validate(EValidationOperation eOperation, Patient patient)
		{
			DBOpResult opResult = new DBOpResult(EDBResult.Success);

			return opResult;
		}
		#endregion

		#region IProgressItemContainer Members

		public long UniqueIdentifier
		{
			/*Note: Unique Id is a combination of Type and This referral act rec Id. 
			 * This can not use ReferralId and PatientId. Due to a referral can be added 
			 * multiple times for a patient on multiple acts.
			 */
			get 
			{ 
				// The ReferralActId type code fills the upper 32 bits and the act id the lower 32,
				// so type value T and act id 42 give T * 4294967296 + 42. This keeps act ids apart
				// from ids of other kinds in the same list.
				long uid = 0;
				uid = ( long )ERefIdType.ReferralActId;
				uid <<= 32;
				uid += this.ReferralActsId;
				return uid; 
			}
		} 
		/// <summary>
		/// No note is kept for referral items, so this is always null.
		/// </summary>
		public String Note 
		{
			get 
			{ 
				return null;
			}
		}
		public DateTime Date 
		{
			get 
			{ 
				return m_referral.Date; 
			}
		}
		/// <summary>
		/// No provider id is exposed, so this is always null.
		/// </summary>
		public String ProviderId
		{ 
			get 
			{ 
				return null;
			}
		}

		#endregion

		public String Referred_Name { get { return this.m_referral.ReferralName_TLFMS; } }

		public int ReferralActsId { get { return m_referral.ReferralActsId; } }
		
		public EProviderReferralType Type { get { return m_referral.Type; } }

		/// <summary>
		/// Fills in all five fields, then inserts the record if this call created it, or updates it
		/// if it was already there; the result is the save or update call's own success flag.
		/// </summary>
		public bool UpdateReferralActRec(int referralId, int patientId, EProviderReferralType providerType, System.DateTime date, EReferralType referralByType)
		{
			bool bSuccess = false;
			
			bool bNewlyCreated = false;
			if (this.m_referral == null)
			{
				this.m_referral = new ReferralActsRecord();
				bNewlyCreated = true;
			}

			if (this.m_referral != null)
			{
				this.m_referral.ReferralId = referralId;
				this.m_referral.PatientId = patientId;
				this.m_referral.Type = providerType;
				this.m_referral.Date = date; 
				this.m_referral.ByType = referralByType;

				if (bNewlyCreated == true)
				{
					bSuccess = this.m_referral.SaveReferralActsRec();
				}
				else
				{
					bSuccess = this.m_referral.UpdateReferralActsRec();
				}
			}
			return bSuccess;
		}
	}
}
