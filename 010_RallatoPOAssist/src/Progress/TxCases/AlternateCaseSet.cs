/*
 * Groups up to four treatment cases as alternatives to one another, backed by one link record that
 * holds four case id slots, a recommended case id and a color. The owning TreatmentCases resolves
 * those ids into TxCase objects, picks the color, keeps the in-memory list of sets and raises the
 * change events. SetRecomended, LinkCase and UnlinkCase suspend the owner's events, edit the
 * record, save it through DbUpdate or DbDelete and then switch procedure chart statuses. While
 * events are suspended, OnInfoChanged caches notifications instead of firing them. DbAdd, DbUpdate
 * and DbDelete all run Validate first, which fails when the patient is not valid.
 */
using System;
using System.Drawing;

using Rallato.PORep;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.POAssist.Progress.TxCases
{
	public class AlternateCaseSet:IDBAware
	{
		/// <summary>
		/// Matches the four id slots on the record. LinkCase refuses a new case once Cases resolves
		/// this many.
		/// </summary>
		public const int MAX_ALLOW_ALTERNATIVES = 4;
		//these are only the linked case ids ... other alternate cases ARE allowed
		//the link id is the id of this alternate set
		TxCaseCaseLinkRecord m_record;
		/// <summary>
		/// Owner collection used to look up ids, choose colors, register or remove this set, raise
		/// events and suspend them.
		/// </summary>
		TreatmentCases		 m_treatmentsPointer;
		/// <summary>
		/// This ctor is used when an existing link record has been loaded
		/// </summary>
		internal AlternateCaseSet(TreatmentCases cases,TxCaseCaseLinkRecord record)
		{
			m_record=record;
			m_treatmentsPointer = cases;
		}
		/// <summary>
		/// This constructor is private.  It is used only by the static method
		/// CreateNewAlternateCaseSet.
		/// </summary>
		private AlternateCaseSet(TreatmentCases cases)
		{
			m_treatmentsPointer=cases;
			//we have to create a new record
			m_record = new TxCaseCaseLinkRecord();
		}

		#region public interface
		public int CaseLinkId {
			get{return m_record.CaseLinkId;}}

		public Color Color
		{
			get{
				// The record stores the color as a packed ARGB int, so alpha survives the round
				// trip through ToArgb and FromArgb.
				return Color.FromArgb(m_record.Color);
			}
			set{
				m_record.Color=value.ToArgb();
			}
		}
		/// <summary>
		/// Slots holding 0, or an id that FindCaseById cannot resolve, are skipped, so the result
		/// can be shorter than the number of filled slots. FindCaseById searches AllCases, which
		/// applies the current case filter. Order follows slot order 1 to 4.
		/// </summary>
		public TxCase[] Cases {
			get
			{
				TxCaseArray arr = new TxCaseArray();
				TxCase temp = m_treatmentsPointer.FindCaseById(m_record.TxCaseId1);
				if (temp != null)
				{arr.Add(temp);}
				temp = m_treatmentsPointer.FindCaseById(m_record.TxCaseId2);
				if (temp != null)
				{arr.Add(temp);}
				temp = m_treatmentsPointer.FindCaseById(m_record.TxCaseId3);
				if (temp != null)
				{arr.Add(temp);}
				temp = m_treatmentsPointer.FindCaseById(m_record.TxCaseId4);
				if (temp != null)
				{arr.Add(temp);}
				return arr.ToArray();
			}
		}
		public TxCase RecomendedCase{
			// Returns null when RecommendedId matches no case in AllCases.
			get {return m_treatmentsPointer.FindCaseById(m_record.RecommendedId);}}

		public DBOpResult SetRecomended(TxCase imTheGuy)
		{
			DBOpResult result = new DBOpResult(EDBResult.Success);
			// Captured before RecommendedId changes, because this property reads that field.
			TxCase oldRecommendedCase=RecomendedCase;

			m_treatmentsPointer.SuspendEvents();
			try
			{
				// If the case is already recommended, nothing changes and Success is returned. A
				// null argument throws here and is turned into GenericOperationFailure by the
				// catch.
				if (m_record.RecommendedId!=imTheGuy.CaseId)
				{
					if (imTheGuy.CaseId == m_record.TxCaseId1
						|| imTheGuy.CaseId == m_record.TxCaseId2
						|| imTheGuy.CaseId == m_record.TxCaseId3
						|| imTheGuy.CaseId == m_record.TxCaseId4)
					{
						m_record.RecommendedId = imTheGuy.CaseId;
						result=DbUpdate();
						// Only plain Success leads to the status switch. The new case's procedures
						// become active and the previous recommended case's procedures go back to
						// proposed.
						if (result.Result == EDBResult.Success)
						{
							imTheGuy.UpdateChartStatusForTxProcedures(EChartStatus.eActive);
							if (oldRecommendedCase!=null)
							{
								oldRecommendedCase.UpdateChartStatusForTxProcedures(EChartStatus.eProposed);
							}
							m_treatmentsPointer.OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified
								,EPOAEventSpecifics.ExistingItemModified){ModifiedObjects=new object[]{this}});
						}
						else
						{
							result.Result= EDBResult.GenericOperationFailure;
							result.AdditionalInfoText = "Data record update failed";
						}
					}
					else
					{
						result.Result=EDBResult.GenericOperationFailure;
						result.AdditionalInfoText = "A case must be assigned as an alternate before it may be set as recommended";
					}
				}
			}
			catch(Exception e)
			{
				result.Result=EDBResult.GenericOperationFailure;
				result.AdditionalInfoText = e.Message;
			}
			// Reached both after success and after the catch handles an exception, so each
			// SuspendEvents call here is paired with a resume.
			m_treatmentsPointer.ResumeEvents();
			return result;
		}

		public bool Contains(TxCase txcase)
		{
			bool retVal=false;

			// Compares raw slot ids, so unlike Cases it does not depend on the case being loaded
			// or passing the filter.
			if (m_record.TxCaseId1==txcase.CaseId)
				retVal=true;
			else if (m_record.TxCaseId2==txcase.CaseId)
				retVal=true;
			else if (m_record.TxCaseId3==txcase.CaseId)
				retVal=true;
			else if (m_record.TxCaseId4==txcase.CaseId)
				retVal=true;
			
			return retVal;
		}

		public static AlternateCaseSet CreateNewAlternateCaseSet(TxCase txcase,TreatmentCases treatments)
		{
			AlternateCaseSet retVal=new AlternateCaseSet(treatments);
			// Returns null when validation or the save fails. DbAdd registers the set with the
			// owner only on success.
			if(retVal.PopulateAndPersist(txcase).Result != EDBResult.Success)
			{
				retVal=null;
			}
			return retVal;
		}

		private DBOpResult PopulateAndPersist(TxCase txcase)
		{
			// Setting Color reads NextAvailableLinkColor, which also builds the owner's set list.
			// DbAdd then relies on that list when it calls AddAlternateCaseSet.
			Color = m_treatmentsPointer.NextAvailableLinkColor;
			m_record.TxCaseId1 = txcase.CaseId;
			// The first case fills slot 1 and becomes the recommended case.
			m_record.RecommendedId = txcase.CaseId;
			return DbAdd();
		}

		public DBOpResult LinkCase(TxCase linkMe)
		{
			DBOpResult result = new DBOpResult(EDBResult.Success);
			//we should never have to worry about having the same case linked twice to 
			//the same set, as long as we check all other instances of TxCases
			if (linkMe.AlternateCaseSet == this)
			{
				return result;
			}
			m_treatmentsPointer.SuspendEvents();
			try
			{
				// Length counts only resolved cases. Example: four filled slots with one case
				// filtered out give Length 3, so control falls through to the slot search, and the
				// final else returns NotInValidStateForAddition.
				if (Cases.Length>=MAX_ALLOW_ALTERNATIVES)
				{
					result.Result = EDBResult.NoAdditionalRecordsMayBeAdded;
				}
				else if (linkMe.AlternateCaseSet != null)
				{
					result.Result = EDBResult.NotInValidStateForAddition;
				}
				else
				{
					// A slot holding 0 is empty, which is what UnlinkCase writes. The first empty
					// slot is filled.
					if (m_record.TxCaseId1 == 0)
					{
						m_record.TxCaseId1 = linkMe.CaseId;
						result = DbUpdate();
					}
					else if (m_record.TxCaseId2 == 0)
					{
						m_record.TxCaseId2 = linkMe.CaseId;
						result = DbUpdate();
					}
					else if (m_record.TxCaseId3 == 0)
					{
						m_record.TxCaseId3 = linkMe.CaseId;
						result = DbUpdate();
					}
					else if (m_record.TxCaseId4 == 0)
					{
						m_record.TxCaseId4 = linkMe.CaseId;
						result = DbUpdate();
					}
					else
					{
						result.Result = EDBResult.NotInValidStateForAddition;
					}
					//this stuff will update once we receive the information
					//that it changed - our case will call us
					if (result.Result == EDBResult.Success ||
						result.Result == EDBResult.SuccessWithInfo)
					{
						//be sure and change the status of the added case to be created
						linkMe.ChangeCaseStatus(ECaseStatus.Created,"Case was set back to “Created” Status when linked with alternate Cases",DateTime.Now);
						linkMe.UpdateChartStatusForTxProcedures(EChartStatus.eProposed);
					}
				}
			}
			catch(Exception e)
			{
				// The failure result carries no AdditionalInfoText here. The message is only
				// written to the console.
				System.Console.WriteLine("Error adding a case to an alternate case set. " + e.Message);
				result.Result = EDBResult.GenericOperationFailure;
			}
			m_treatmentsPointer.ResumeEvents();
			return result;
		}



		public DBOpResult UnlinkCase (TxCase removeMe)
		{
			// Starts as failure, so a case that is not in this set returns GenericOperationFailure
			// and nothing is changed.
			DBOpResult result = new DBOpResult(EDBResult.GenericOperationFailure);
			m_treatmentsPointer.SuspendEvents();
			try
			{
				if (removeMe.AlternateCaseSet == this)
				{
					TxCase[] allCases = Cases;
					TxCase recommendedCase = RecomendedCase;
					// With two resolved cases, removing one would leave a single case, so the
					// whole link record is deleted instead.
					if (allCases.Length == 2)
					{
						result = DbDelete();
						if (result.Result == EDBResult.Success ||
							result.Result == EDBResult.SuccessWithInfo)
						{
							foreach (TxCase onZee in allCases)
							{
								// The recommended case is skipped and every other case in the set
								// has its procedures set active.
								if (onZee != recommendedCase)
								{
									onZee.UpdateChartStatusForTxProcedures(EChartStatus.eActive);
								}
							}
						}
					}
					else
					{
						// Moving the recommendation first keeps RecommendedId from pointing at the
						// removed case. The first other case in slot order takes it.
						if (recommendedCase == removeMe)
						{
							//set the recommended case to another case
							foreach(TxCase onZee in Cases)
							{
								if (onZee!=removeMe)
								{
									SetRecomended(onZee);
									break;
								}
							}
						}
						// Clears the slot that holds the removed id, marking it empty for
						// LinkCase.
						if (m_record.TxCaseId1 == removeMe.CaseId)
						{
							m_record.TxCaseId1 = 0;
						}
						else if (m_record.TxCaseId2 == removeMe.CaseId)
						{
							m_record.TxCaseId2 = 0;
						}
						else if (m_record.TxCaseId3 == removeMe.CaseId)
						{
							m_record.TxCaseId3 = 0;
						}
						else if (m_record.TxCaseId4 == removeMe.CaseId)
						{
							m_record.TxCaseId4 = 0;
						}
						result = DbUpdate();
						if (result.Result == EDBResult.Success ||
							result.Result == EDBResult.SuccessWithInfo)
						{
							// The removed case stands alone again, so its procedures become
							// active.
							removeMe.UpdateChartStatusForTxProcedures(EChartStatus.eActive);
						}
					}
				}
			}
			catch (Exception e)
			{
				result.Result = EDBResult.GenericOperationFailure;
				// Keeps any text already set on the result and only adds the exception message
				// when there is none.
				if (result.AdditionalInfoText == null)
				{
					result.AdditionalInfoText = e.Message;
				}
				System.Console.WriteLine("Error unlinking case: " + e.Message);
			}
			m_treatmentsPointer.ResumeEvents();
			return result;
		}

		public DBOpResult DbAdd()
		{
			DBOpResult result = Validate(EValidationOperation.AddRecord);
			try
			{
				// A failed validation result is returned unchanged and nothing is saved.
				if ((result.Result == EDBResult.Success) || (result.Result == EDBResult.SuccessWithInfo))
				{
					if (m_record.Save())
					{
						// The set is registered and the NewItemsAdded event is raised only after
						// the record saves.
						m_treatmentsPointer.AddAlternateCaseSet(this);
						m_treatmentsPointer.OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified,EPOAEventSpecifics.NewItemsAdded){ModifiedObjects = new object[]{this}});
					}
					else
					{
						System.Console.WriteLine("Error adding alternate case set");
						result.Result = EDBResult.GenericOperationFailure;
					}
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine("Error adding alternate case set :" + e.Message);
				result.Result = EDBResult.GenericOperationFailure;
			}
			return result;
		}

		public DBOpResult DbUpdate()
		{
			DBOpResult result = Validate(EValidationOperation.UpdateRecord);
			try
			{
				if ((result.Result == EDBResult.Success) || (result.Result == EDBResult.SuccessWithInfo))
				{
					// A record that is not dirty is not written. The method returns
					// SuccessWithInfo with NotDirty and raises no event.
					if (!m_record.Dirty)
					{
						result.Result = EDBResult.SuccessWithInfo;
						result.AdditionalInformation = EDBAdditionalInformation.NotDirty;
					}
					else if (m_record.Update())
					{
						m_treatmentsPointer.OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified,EPOAEventSpecifics.ExistingItemModified){ModifiedObjects = new object[]{this}});
					}
					else
					{
						System.Console.WriteLine("Error updating alternate case set.");
						result.Result = EDBResult.GenericOperationFailure;
					}
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine("Error updating alternate case set :" + e.Message);
				result.Result = EDBResult.GenericOperationFailure;
			}
			return result;
		}

		public DBOpResult DbDelete()
		{
			DBOpResult result = Validate(EValidationOperation.DeleteRecord);
			try
			{
				if ((result.Result == EDBResult.Success) || (result.Result == EDBResult.SuccessWithInfo))
				{
					// After a successful delete, the set is removed from the owner's list and
					// ExistingItemRemoved is raised.
					if (m_record.Delete())
					{
						m_treatmentsPointer.RemoveAlternateCaseSet(this);
						m_treatmentsPointer.OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified,EPOAEventSpecifics.ExistingItemRemoved){ModifiedObjects = new object[]{this}});
					}
					else
					{
						System.Console.WriteLine("Error deleting alternate case set .");
						result.Result = EDBResult.GenericOperationFailure;
					}
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine("Error adding deleting case set :" + e.Message);
				result.Result = EDBResult.GenericOperationFailure;
			}
			return result;
		}

		/// <summary>
		/// Reads the link record back from the database; it fails when the record is gone.
		/// </summary>
		public DBOpResult Reload()
		{
			DBOpResult result = new DBOpResult(EDBResult.Success);
			// Reloads into the same record object using its current CaseLinkId.
			if (!m_record.Load(m_record.CaseLinkId))
			{
				result.Result = EDBResult.GenericOperationFailure;
			}
			return result;
		}

		public DBOpResult Validate(EValidationOperation eOperation)
		{
			DBOpResult result = new DBOpResult(EDBResult.Success);
			//make sure the patient context is valid
			if (!m_treatmentsPointer.Progress.Patient.IsValid)
			{
				result.Result = EDBResult.ValidationFailed;
				result.AdditionalInformation = EDBAdditionalInformation.InvalidPatient;
				result.AdditionalInfoText = "Patient is not valid";
				return result;
			}
			return result;
		}
		#endregion

	
	}
}
