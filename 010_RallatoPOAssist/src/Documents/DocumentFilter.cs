using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.XMLEngine;
using Rallato.POAssist.Documents;

namespace Rallato.POAssist.Documents
{
	[XMLDocument("DocFilter")]
	public class DocumentFilter : IPOAssist, IPOAssistInfoChanging, IPOSuspendEnabled, IPOAssistInfoChanged
	{
		private const string PATIENTKEY = "DocCenter";

		private DocumentManager _manager;
		private DCFilterSettings _activeSubFilter;
		private SortedList<EAttachmentEntityType,DCFilterSettings> m_subFilterSettings = new SortedList<EAttachmentEntityType,DCFilterSettings>();
		private POEventSuspender _suspender;

		private EAttachmentEntityType _filterType;

		private DocumentFilter()
		{
		}

		public DocumentFilter(DocumentManager manager, EAttachmentEntityType filterType)
		{
			_suspender = new POEventSuspender(this);
			_manager = manager;
			_manager.InfoChangedEvent += new Rallato.POAssist.InfoChanged(Manager_InfoChangedEvent);
			FilterType = filterType;
		}
	
		private void Manager_InfoChangedEvent(object changedObject, POAEventArgs e)
		{
			// Any change notification is passed on unless it is a SpecificDataModified whose
			// modified objects are all source attachments; an empty ModifiedObjects array also
			// passes through.
			bool bFireChange = true;
			if (e.Reason == EInfoChangedReason.SpecificDataModified)
			{
				if (e.ModifiedObjects.Length > 0)
				{
					// Start from "no refresh" and switch back on at the first object that is not a
					// source attachment, so one such object among many is enough to fire.
					bFireChange = false;
					foreach (object obj in e.ModifiedObjects)
					{
						if (obj is DCDocumentAttachment)
						{
							DCDocumentAttachment attachment = (DCDocumentAttachment)obj;
							//note:  if a patient source document was modified, then we wont want to refresh the categories 
							//and positions for the document filter,  however we want to fire a refresh if a attachment
							//that is not a patient source document is modified or removed
							if (attachment.DocumentAttachmentKey.Type == EAttachmentEntityType.sourceAttachments)
							{
								continue;
							}
							else
							{
								bFireChange = true;
								break;
							}
						}
						else
						{
							bFireChange = true;
							break;
						}
					}
				}
			}
			if (bFireChange)
			{
				OnInfoChanged(e);
			}
		}

		/// <summary>
		///			Returns the associated DocumentManager instance.
		/// </summary>
		public DocumentManager Manager
		{
			get { return _manager; }
		}

		/// <summary>
		///			The Main Filter Type.  This will call the associated 
		///			sub-filter.
		/// </summary>
		public EAttachmentEntityType FilterType
		{
			get { return _filterType; }
			set
			{
				if (value != _filterType)
				{
					if (m_subFilterSettings.ContainsKey(value))
					{
						// Each entity type keeps its own settings object, so switching back to a
						// type restores the dates, names and categories it had before.
						m_subFilterSettings.TryGetValue(value, out _activeSubFilter);
					}
					else
					{
						//load it if its not already
						_activeSubFilter = Load(value);
						m_subFilterSettings.Add(value, _activeSubFilter);
					}

					// The manager is cleared after the switch because its cached attachments
					// belong to the previous entity type.
					_filterType = value;
					Manager.Clear(false);
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}

		/// <summary>
		///			The filter mode
		/// </summary>
		public EFilterMode Mode
		{
			get 
			{
				if (this._activeSubFilter != null)
				{
					return _activeSubFilter.Mode; 
				}
				return EFilterMode.Invalid;
			}
			set
			{
				if (Mode != value)
				{
					if (_activeSubFilter != null)
					{
						_activeSubFilter.Mode = value;
					}
					//things may change after the mode change so refresh it
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}

		/// <summary>
		///		Description of the active sub-filter,  or an empty string
		///		if no filter type is selected.
		/// </summary>
		public string FilterDescription
		{
			get
			{
				if (_activeSubFilter != null)
				{
					return _activeSubFilter.FilterDescription;
				}
				return "";
			}
		}

		/// <summary>
		///			Date typically used as a filter for the right.
		/// </summary>
		public DateTime ToDate
		{
			get 
			{
				if (this._activeSubFilter == null) { throw new Exception("A filter type must be selected first"); }
				return _activeSubFilter.ToDate;
			}
			set
			{
				// Reading ToDate first makes the setter throw when no filter type is selected,
				// rather than failing on a null sub-filter.
				if (ToDate != value)
				{
					_activeSubFilter.ToDate = value;
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}

		/// <summary>
		///		Beginning name range for the Date From to filter from.
		/// </summary>
		public string BeginNameRange
		{
			get 
			{
				if (this._activeSubFilter == null) { throw new Exception("A filter type must be selected first"); }
				return _activeSubFilter.BeginNameRange;
			}
			set
			{
				if (BeginNameRange != value)
				{
					_activeSubFilter.BeginNameRange = value;
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}

		/// <summary>
		///		Ending name range for the Date From to filter from.
		/// </summary>
		public string EndNameRange
		{
			get 
			{
				if (this._activeSubFilter == null) { throw new Exception("A filter type must be selected first"); }
				return _activeSubFilter.EndNameRange;
			}
			set
			{
				if (EndNameRange != value)
				{
					_activeSubFilter.EndNameRange = value;
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}

		
		/// <summary>
		///			Date typically used as the filter from this date 
		///			to newer 
		/// </summary>
		public DateTime FromDate
		{
			get 
			{
				if (this._activeSubFilter == null) { throw new Exception("A filter type must be selected first"); }
				return _activeSubFilter.FromDate;
			}
			set
			{
				if (FromDate != value)
				{
					_activeSubFilter.FromDate = value;
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}
		/// <summary>
		///		Additional types of patient fields that can be attached
		///		to the filtered attachments.
		///		<para></para>
		///		This value is only used when the FilterType is of 
		///		Patients type and the Mode is a single entity.
		/// </summary>
		public EAdditionalPatientAttachmentTypes AdditionalAttachmentsTypes
		{
			get 
			{
				if (this._activeSubFilter == null) { throw new Exception("A filter type must be selected first"); }
				return _activeSubFilter.AdditionalAttachmentsTypes;
			}
			set
			{
				if (AdditionalAttachmentsTypes != value)
				{
					_activeSubFilter.AdditionalAttachmentsTypes = value;
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}
		/// <summary>
		///		Selected categories to filter from.
		/// </summary>
		public DCDocumentCategory[] Categories
		{
			get
			{
				if (this._activeSubFilter == null) { throw new Exception("A filter type must be selected first"); }

				// Assemble list of categories.
				if (_activeSubFilter.CategoryIds.Count > 0)
				{
					List<DCDocumentCategory> categoryList = new List<DCDocumentCategory>();
					foreach (int keyevent in _activeSubFilter.CategoryIds)
					{
						// GetCachedCategory is called with each stored key in turn, so the result
						// keeps the stored order and length.
						categoryList.Add(Manager.GetCachedCategory(keyevent));
					}
					return categoryList.ToArray();
				}
				else
				{
					return Manager.Categories;
				}
			}
			set
			{
				bool fireInfoChanged = false;

				// there are four conditions for this function.  
				// 1 - blank or null: clear the filter so all categories are used.
				// 2 - the length equals the number of the manager's categories.
				// 3 - the length differs from the current selection.
				// 4 - the same length as the current selection,  but possibly other keys.
				if (value == null || value.Length == 0)
				{
					//all the categories - so clear and add nothing.
					if (_activeSubFilter.CategoryIds.Count > 0)
					{
						this._activeSubFilter.CategoryIds.Clear();
						fireInfoChanged = true;
					}
				}
				else
				{
					// A full selection is stored explicitly key by key and always fires, even when
					// it matches the current keys.
					if (value.Length == Manager.Categories.Length)
					{
						_activeSubFilter.CategoryIds.Clear();
						foreach (DCDocumentCategory cat in value)
						{
							_activeSubFilter.CategoryIds.Add(cat.Key);
						}
						fireInfoChanged = true;
					}
					else if (_activeSubFilter.CategoryIds.Count != value.Length)
					{
						_activeSubFilter.CategoryIds.Clear();
						foreach (DCDocumentCategory cat in value)
						{
							_activeSubFilter.CategoryIds.Add(cat.Key);
						}
						fireInfoChanged = true;
					}
					else
					{
						//they are equal in size,  but we need to check to make sure that they
						//contain the same key event ids
						foreach (DCDocumentCategory cat in value)
						{
							if (!_activeSubFilter.CategoryIds.Contains(cat.Key))
							{
								_activeSubFilter.CategoryIds.Clear();
								foreach (DCDocumentCategory DCcat in value)
								{
									_activeSubFilter.CategoryIds.Add(DCcat.Key);
								}
								fireInfoChanged = true;
								break;
							}
						}
					}
				}
				if (fireInfoChanged)
				{
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
				}
			}
		}
		/// <summary>
		///		The Default Entity for referring to the Document Filter
		///		settings.
		///		
		///		To set the default entity,  this will automatically 
		///		set the FilterType property to the appropriate type based
		///		on the interface of the sent IDocumentAttachmentEntity
		///		
		///		note:  suspend and resume events are handled locally
		/// </summary>
		public IDocumentAttachmentEntity DefaultEntity
		{
			get 
			{ 
				if (this._activeSubFilter == null) 
				{ 
					throw new Exception("A filter type must be selected first"); 
				}
				return _activeSubFilter.DefaultEntity;
			}
			set
			{
				// Events stay suspended while FilterType, DefaultEntity and Mode change, so
				// listeners see the cached notifications only on resume rather than each step as
				// it happens.
				this.SuspendEvents();
				try
				{
					if (this._activeSubFilter == null)
					{
						// A placeholder Patient sub-filter is created when none is active; the
						// FilterType assignment below may replace it with the stored settings for
						// the entity's type.
						this._activeSubFilter = new DCFilterSettings(EAttachmentEntityType.Patient);
					}
					if (value != null)
					{
						// FilterType must be set before DefaultEntity, because switching type
						// changes which settings object receives the entity.
						FilterType = value.AttachmentKey.Type;
						this._activeSubFilter.DefaultEntity = value;
						Mode = EFilterMode.BySingleEntity;
						OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));				
					}
				}
				catch (Exception e)
				{
					System.Console.WriteLine("An error occurred in the attempt set the default entity in the document filter. :" + e.Message);
				}
				this.ResumeEvents();
			}
		}

		/// <summary>
		///			This returns a list of entities based on the query settings.
		///			Both this property and the FilteredAttachments come 
		///			into play and will be discussed in more detail 
		///			for coding purposes later on.
		///			<para></para>
		///			For the document Center,  this isn't quite as valuable as it will
		///			be for Digital Imaging.  
		/// </summary>
		public List<IDocumentAttachmentEntity> FilteredEntities
		{
			get
			{
				List<IDocumentAttachmentEntity> retVal = new List<IDocumentAttachmentEntity>();
				if (this._activeSubFilter != null) 
				{ 
					// The manager handler is detached while filtering so events the manager raises
					// during the query do not come back as filter notifications.
					this._manager.InfoChangedEvent -= Manager_InfoChangedEvent;
					try
					{
						// Suspension is nested inside its own try so a failure in SuspendEvents
						// still reaches the re-attach below.
						this._manager.SuspendEvents();
						try
						{
							retVal = _activeSubFilter.FilteredEntities(Manager);
						}
						catch (Exception e)
						{
							Console.WriteLine("Error getting filtered document entities:" + e.Message);
						}
						this._manager.ResumeEvents();
					}
					catch (Exception e)
					{
						Console.WriteLine("Error getting filtered document entities:" + e.Message);
					}
					// Re-attached unconditionally, so the handler count is the same after the call
					// as before it.
					this._manager.InfoChangedEvent += Manager_InfoChangedEvent;
				}
				return retVal;
			}
		}

		/// <summary>
		///		This is a list of filtered attachments 
		///		based on the filter type and the interface sent for entity.
		///		<para></para>
		///		Use this to filter the patients full list of Attachments.
		///	
		///		note:  suspend and resume events are handled locally
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public List<DCDocumentAttachment> GetFilteredAttachments(IDocumentAttachmentEntity entity)
		{
			List<DCDocumentAttachment> retVal = new List<DCDocumentAttachment>();
			if (this._activeSubFilter != null) 
			{ 
				this._manager.InfoChangedEvent -= Manager_InfoChangedEvent;
				try
				{
					this._manager.SuspendEvents();
					try
					{
						retVal = _activeSubFilter.FilteredAttachmentsForEntity(Manager, entity);
					}
					catch (Exception e)
					{
						Console.WriteLine("Error getting filtered document entities:" + e.Message);
					}
					this._manager.ResumeEvents();
				}
				catch (Exception e)
				{
					Console.WriteLine("Error getting filtered document entities:" + e.Message);
				}
				this._manager.InfoChangedEvent += Manager_InfoChangedEvent;
			}
			return retVal;
		}

		public List<DCDocumentAttachment> GetAdditionalAttachments(IDocumentAttachmentEntity entity)
		{
			List<DCDocumentAttachment> retVal = new List<DCDocumentAttachment>();
			// Extra attachments apply only to a Patient sub-filter with at least one flag set and
			// a Patient entity; otherwise an empty list is returned.
			if (this._activeSubFilter == null ||  
				this._activeSubFilter.EntityType != EAttachmentEntityType.Patient ||
				this._activeSubFilter.AdditionalAttachmentsTypes == EAdditionalPatientAttachmentTypes.None ||
				!(entity is Patient))
			{
				return retVal;
			}
			Patient p = (Patient)entity;
			// AdditionalAttachmentsTypes is a bit set; each flag tested below adds its group
			// independently, so several can be combined.
			EAdditionalPatientAttachmentTypes sourceType = this._activeSubFilter.AdditionalAttachmentsTypes;
			
			// Employer.
			if ((sourceType & EAdditionalPatientAttachmentTypes.Employer) != 0) 
			{
				retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, p.PatientEmployer));
			}
			
			// Patient's Primary Care.
			if ((sourceType & EAdditionalPatientAttachmentTypes.Provider) != 0)
			{
				retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, p.PrimaryProvider));
			}

			// Patient's Dental Carrier
			if ((sourceType & EAdditionalPatientAttachmentTypes.DentalCarrier) != 0) 
			{
				if (p.HasPrimaryDentalIns && p.PrimaryDentalInsurance != null) 
				{
					retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, p.PrimaryDentalInsurance));
				}
				// The secondary carrier is skipped when it has the same CarrierId as the primary
				// so the same carrier's attachments are not added twice.
				if (p.HasSecondaryDentalIns && p.SecondaryDentalInsurance != null &&
					(p.PrimaryDentalInsurance == null || p.SecondaryDentalInsurance.CarrierId != p.PrimaryDentalInsurance.CarrierId)) 
				{
					retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, p.SecondaryDentalInsurance));
				}
			}

			// Patient's Medical Carrier
			if ((sourceType & EAdditionalPatientAttachmentTypes.MedicalCarrier) != 0) 
			{
				if (p.HasPrimaryMedicalInsurance && p.PrimaryMedicalInsurance != null) 
				{
					retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, p.PrimaryMedicalInsurance));
				}
				// As with dental, a secondary medical carrier sharing the primary's CarrierId is
				// not added a second time.
				if (p.HasSecondaryMedicalInsurance && p.SecondaryMedicalInsurance != null &&
					(p.PrimaryMedicalInsurance == null || p.SecondaryMedicalInsurance.CarrierId != p.PrimaryMedicalInsurance.CarrierId)) 
				{
					retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, p.SecondaryMedicalInsurance));
				}
			}

			// Referrals to patient.
			if ((sourceType & EAdditionalPatientAttachmentTypes.ReferredBy) != 0) 
			{
				foreach (ReferredEntityBase referral in p.ByReferrals.Referrals)
				{
					retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, referral));
				}
			}

			// Referrals by patient.
			if ((sourceType & EAdditionalPatientAttachmentTypes.ReferredTo) != 0) 
			{
				foreach (ReferredEntityBase referral in p.ToReferrals.Referrals) 
				{
					retVal.AddRange(this._activeSubFilter.FilteredAttachmentsForEntity(this.Manager, referral));
				}
			}
			return retVal;
		}

		/// <summary>
		///		Saves the settings locally per XML as a default,  this
		///		way we will always come back to the default filter settings
		///		on start-up of a new patient.		
		/// </summary>
		public bool SaveAsDefault()
		{
			if (this._activeSubFilter != null)
			{
				XLMGenerator xmlGen = new XLMGenerator();
				string sDefaultXML = xmlGen.ToXML(this._activeSubFilter);
				// Settings are stored per entity type under the PATIENTKEY section, so saving one
				// type leaves the others untouched.
				string sSaveKey = this.GetSaveKey(this.FilterType);
				RegFuncs.WriteAppSettings(PATIENTKEY, sSaveKey, sDefaultXML);
				return true;
			}
			return false;
		}

		private string GetSaveKey(EAttachmentEntityType type)
		{
			switch (type)
			{
				case EAttachmentEntityType.Patient:
					return "PATIENTFILTER";
				case EAttachmentEntityType.Provider:
					return "PROVIDERFILTER";
				case EAttachmentEntityType.Employer:
					return "EMPLOYERFILTER";
                case EAttachmentEntityType.ByReferral:
					return "BYREFERRALFILTER";
				case EAttachmentEntityType.ToReferral:
					return "TOREFERRALFILTER";
                case EAttachmentEntityType.DentalCarrier:
					return "DENTALCARRIERFILTER";
				case EAttachmentEntityType.MedicalCarrier:
					return "MEDICALCARRIERFILTER";
				// Types without their own key all share the empty key.
				default:
					return "";
			}

		}

		/// <summary>
		///		Loads the settings from XML if a settings exists.  this will
		///		restore the settings so we will always come back to the default filter settings
		///		on start-up of a new patient.
		/// </summary>
		/// <returns>the loaded or newly created filter settings</returns>
		private DCFilterSettings Load(EAttachmentEntityType type)
		{
			string defaultValue = "";
			string save = this.GetSaveKey(type);
			// An empty stored string means nothing was saved, and new default settings for the
			// type are built instead.
			string globalXML = RegFuncs.GetAppSettingsString(PATIENTKEY, save, defaultValue);
			if (globalXML != "")
			{
				XLMGenerator xmlGen = new XLMGenerator();
				this._activeSubFilter = (DCFilterSettings)xmlGen.ToClass(typeof(DCFilterSettings), globalXML);
			}
			else
			{
				this._activeSubFilter = new DCFilterSettings(type);
			}
			
			return this._activeSubFilter;
		
		}
		
		public void Clear(bool FireClearEvent)
		{
			//clear the main manager call
			this.Manager.Clear(FireClearEvent);
		}

		/// <summary>
		///		Refreshes the filter itself with a new dataset.  This will clear
		///		the current cached data for the filter and refresh the attachment list as well.
		/// </summary>
		public void Refresh()
		{
			this.SuspendEvents();
			try
			{
				if (this._activeSubFilter != null)
				{
					this._activeSubFilter.RefreshDefaultEntity();
				}
				this.Manager.Refresh();
			}
			catch (Exception e)
			{
				Console.WriteLine("Error attempting to refresh the filter : " + e.Message);
			}
			this.ResumeEvents();
		}
		
		#region IPOEvents Members and Edit Notice

		public event Rallato.POAssist.InfoChanged InfoChangedEvent;
		public void OnInfoChanged(POAEventArgs e)
		{
			if (InfoChangedEvent != null)
			{
				// With no subscribers the event is dropped even when suspended, so nothing is
				// cached for later delivery.
				if (this._suspender.IsSupsended)
				{
					this._suspender.CacheEvent(e);
				}
				else
				{
					InfoChangedEvent(this, e);
				}
			}
		}

		public event Rallato.POAssist.CancelablePOAssistEventHandler InfoChangingEvent;
		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			if (InfoChangingEvent != null)
			{
				InfoChangingEvent(this, e);
			}
		}


		/// <summary>
		///		Suspends the manager events.
		/// </summary>
		public void SuspendEvents()
		{
			// The manager handler is detached only on the first suspend, so nested suspends do not
			// remove it more than once.
			if (!this._suspender.IsSupsended)
			{
				this._manager.InfoChangedEvent -= Manager_InfoChangedEvent;
			}
			this._suspender.SuspendEvents();
		}

		/// <summary>
		///		Resumes the child manager suspended events.
		/// </summary>
		public void ResumeEvents()
		{
			try
			{
				this._suspender.ResumeEvents();
			}
			catch (Exception e)
			{
				Console.WriteLine("Error resuming document center filter : " + e.Message);
				// On failure the handler is re-attached only if the suspender reports it is no
				// longer suspended, keeping attachment in step with the outermost resume before
				// the exception is rethrown.
				if (!this._suspender.IsSupsended)
				{
					this._manager.InfoChangedEvent += Manager_InfoChangedEvent;
				}
				throw e;
			}
			
			// Re-attach only when the outermost resume has ended suspension, matching the single
			// detach in SuspendEvents.
			if (!this._suspender.IsSupsended)
			{
				this._manager.InfoChangedEvent += Manager_InfoChangedEvent;
			}
		}
		#endregion


	}
}
