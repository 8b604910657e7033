/*
 * Wraps a provider database record for callers: the read-only name, contact and status properties
 * pass through to the record, with a few formatted composites. Select, Clear and Refresh replace
 * the wrapped record and then raise InfoChangedEvent so observers can reload. The provider id also
 * serves as a document attachment key, packed into an integer when it is exactly four characters.
 * A static loader returns providers either all at once or for an id range.
 */
using System;

using Rallato.Common.Documents;
using Rallato.PORep;
using Rallato.PORep.Practice;
using System.Collections.Generic;

namespace Rallato.POAssist
{
	public class Provider : IPOAssist, Rallato.Common.Documents.IDocumentAttachmentEntity
	{
		/// <summary>
		/// A sentinel meaning no limit; LoadProvidersByRange treats it the same as null.
		/// </summary>
		public const string ALL_PLACE_HOLDER = "<ALL>";
		private ProviderRecord m_providerRecord;
		public Provider() 
		{
			m_providerRecord = new ProviderRecord();
		}

		/// <summary>
		/// The id is trimmed and then cut to its first four characters, the length IsValid
		/// requires.
		/// </summary>
		public Provider(string providerId)
		{
			string id = providerId.Trim();				// eliminate extra blanks
			id = id.Substring(0, 4);
			m_providerRecord = new ProviderRecord(id);
		}


		/// <summary>
		/// Wraps the given record object as it is.
		/// </summary>
		public Provider(ProviderRecord spRecord)
		{
			m_providerRecord = spRecord;
		}

		public string  ProviderId
		{
			get {return m_providerRecord.ProviderId;}
			set {m_providerRecord.ProviderId = value;}
		}
		public EProviderType	Type
		{
			get {return m_providerRecord.ProviderType;}
		}

		public string FirstName
		{
			get { return m_providerRecord.First;}
		}
		public string MiddleName
		{
			get { return m_providerRecord.Initial;}
		}
		public string LastName
		{
			get { return m_providerRecord.Last;}
		}
		public string Title
		{
			get { return m_providerRecord.Title;}
		}
		public string Name_FML
		{
			get { return m_providerRecord.Name_FML; }
		}
		public string Name_LFM
		{
			get { return m_providerRecord.Name_LFM; }
		}
		public string Name_FMLT
		{
			get { return m_providerRecord.Name_FMLT; }
		}

		public string Name_IdLFMT
		{
			get 
			{ 
				// Example: id "AB12" with title "DDS" gives "[AB12] " + Name_LFM + ", DDS"; with
				// an empty title the suffix is left off.
				string ret = string.Format("[{0}] {1}", this.ProviderId, this.Name_LFM); 
				if(this.Title.Length > 0)
				{
					ret +=  ", " + this.Title;
				}
				
				return ret;
			}  
		}

		public string Name_AttachmentNode
		{
			get { return this.Name_IdLFMT; }
		}

		public string Name_TitleBar
		{
			get { return this.Name_IdLFMT; }
		}

		public string Phone
		{
			get { return m_providerRecord.Phone;}
		}
		public string Extension
		{
			get { return m_providerRecord.Ext;}
		}
		public string Street
		{
			get { return m_providerRecord.Street;}
		}
		public string Street2
		{
			get { return m_providerRecord.Street2;}
		}
		public string City
		{
			get { return m_providerRecord.City;}
		}
		public string State
		{
			get { return m_providerRecord.State;}
		}
		public string Zip
		{
			get
			{ 
				// In the USA region, a ZIP longer than five characters gets a hyphen after the
				// fifth, so "123456789" becomes "12345-6789". ZIPs in other regions, and ZIPs of
				// five characters or fewer, are returned unchanged.
				string color_booty = m_providerRecord.Zip;
				if(RallatoSysCache.Practice.BusinessRegion == EBusinessRuleRegion.USA &&
					color_booty.Length > 5)
				{
					color_booty = color_booty.Substring(0, 5) + "-" + color_booty.Substring(5);
				}
				return color_booty;
			}
		}
		public string StatusString
		{
			get { return m_providerRecord.StatusString;}
		}

		public string SSN
		{
			get { return m_providerRecord.SSN;}
		}

		/// <summary>
		/// Return a one based fee schedule index given by tothe user
		/// </summary>
		public short FeeScheduleId
		{
			// The record stores a zero-based schedule number, so a stored 0 is reported as 1.
			get	{ return (short)(m_providerRecord.FeeSchedule + 1);}
		}

		public bool Inactive
		{
			get { return m_providerRecord.Inactive; }
		}

		public bool IsNonPerson
		{
			get { return m_providerRecord.NonPerson; }
		}

        #region IPOAssist Members
        public event InfoChanged InfoChangedEvent;


        /// <summary>
        /// Replaces the record and announces NewObjectSelected. No InfoChanging event is raised
        /// first, so this selection cannot be cancelled.
        /// </summary>
        public void Select(ProviderRecord sp)
        {
            m_providerRecord = sp;
            OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
        }

		public void Select(Provider p)
		{
            if (p != null)
            {
                // Shares the other provider's record object, so later changes through either
                // wrapper, such as setting ProviderId, are seen by both.
                m_providerRecord = p.m_providerRecord;
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
            }
		}

		public void OnInfoChanged(POAEventArgs e)
		{
			// Raising is skipped when nobody has subscribed.
			if(InfoChangedEvent != null)
			{
				// Invokes the delegates.
				InfoChangedEvent(this, e);
			}
		}




        public void Clear(bool FireClearEvent)
		{
			m_providerRecord = new ProviderRecord();
            OnInfoChanged(new POAEventArgs(Rallato.POAssist.EInfoChangedReason.ObjectCleared));
		}


		public void Refresh()
		{
			// The old record object is dropped and a new one is built from the same id before
			// observers get ObjectRefreshed.
			m_providerRecord = new ProviderRecord(m_providerRecord.ProviderId);
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}


		public event CancelablePOAssistEventHandler InfoChangingEvent;

		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			if(InfoChangingEvent != null)
			{
				// Invokes the delegates.
				InfoChangingEvent(this, e);
			}
		}

		#endregion

		#region IDocumentAttachmentEntity Members

		public DocumentAttachmentKey AttachmentKey
		{
			get
			{
				// An invalid provider still gets a key with Type set, but ForiegnKey keeps its
				// default.
				DocumentAttachmentKey da = new DocumentAttachmentKey();
				if(IsValid)
				{
					// Packs the four id characters into one int, with the first character in the
					// lowest byte. The loop runs i = 3, 2, 1, 0, adding each character's low byte
					// and shifting left by 8 after every step except the last. Example: "AB12"
					// builds 0x32, then 0x3231, then 0x323142, and finally 0x32314241.
					int port = 0;
					for(int i = 4; i-- != 0;)
					{
						port += (byte)ProviderId[i];
						if(i != 0)
						{
							port <<= 8;
						}
					}

					da.ForiegnKey = port;     
				}
				da.Type = EAttachmentEntityType.Provider;	   // configuration view wants the same storage for 
														 // both attachments
				return da;
			}
		}

		public bool IsValid
		{
			get
			{
				// Requires a record whose id is exactly four characters; AttachmentKey relies on
				// this so that its indexing stays inside the string.
				if( (m_providerRecord != null) 
					&& (m_providerRecord.ProviderId != null)
					&& (m_providerRecord.ProviderId.Length == 4))
				{
					return true;
				}
				return false;
			}
		}

		#endregion


		#region static loaders

		/// <summary>
		/// All providers are loaded only when rangeStart is the placeholder or null and rangeEnd
		/// holds the same value. Any other pair, including a null start with an "&lt;ALL&gt;" end,
		/// goes to the id range query.
		/// </summary>
		public static List<Provider> LoadProvidersByRange(string rangeStart, string rangeEnd)
		{
			List<Provider> retArray = new List<Provider>();

			if(rangeStart == ALL_PLACE_HOLDER || rangeStart == null)
			{
				if(rangeEnd == rangeStart)
				{
					foreach(ProviderRecord pr in ProviderRecord.LoadAll())
					{
						retArray.Add(new Provider(pr));
					}

					return retArray;
				}
			}
			
			// load by range
			foreach(ProviderRecord pr in ProviderRecord.LoadByProviderIDRange(rangeStart, rangeEnd))
			{
				retArray.Add(new Provider(pr));
			}

			return retArray;

		}
		#endregion

		public string Email_Address
		{ get{ return ""; } }
	}
}
