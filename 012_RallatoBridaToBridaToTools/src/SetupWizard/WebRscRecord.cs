/*
 * Maps the WebRsc_dat table to objects through the Rallato.Persist base class, keyed by a single
 * string Id. Each record holds login details, a merchant id and several payment and credit type
 * codes. The string constructor loads a record by its Id, and LoadAll returns the collection the
 * connection yields for this type. Every setter compares before assigning, so reassigning an equal
 * value leaves Dirty untouched. Only the Id setter also raises KeyValueChanged, because Id is the
 * key column.
 */
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	[TableMapping("WebRsc_dat")]
	public class WebRscRecord : Persistent
	{
		#region Fields
		private string m_id;
		private string m_userId;
		private string m_password;
		private int m_cCPayType;
		private int m_checkPayType;
		private short m_applyPaymentAgree;
		private int m_cCCreditType;
		private int m_checkCreditType;
		private string m_merchantId;
		#endregion
		#region Constructors
		public WebRscRecord()
		{
		}

		/// <summary>
		/// Passes the single key value straight to Load, with no object array as used for composite
		/// keys.
		/// </summary>
		public WebRscRecord(string id)
		{
			Load(id);
		}
		#endregion
		#region Properties
		[ColumnMapping("Id")]
		[KeyColumn()]
		public string Id
		{
			set
			{
				// C# compares strings by value here, so an equal but separate string does not mark
				// the record changed, and null replacing null counts as unchanged.
				if (m_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_id = value;
				}
			}

			get
			{
				return m_id;
			}
		}

		[ColumnMapping("UserId")]
		public string UserId
		{
			set
			{
				if (m_userId != value)
				{
					Dirty = true;
					m_userId = value;
				}
			}

			get
			{
				return m_userId;
			}
		}

		[ColumnMapping("Password")]
		public string Password
		{
			set
			{
				if (m_password != value)
				{
					Dirty = true;
					m_password = value;
				}
			}

			get
			{
				return m_password;
			}
		}

		[ColumnMapping("CCPayType")]
		public int CCPayType
		{
			set
			{
				if (m_cCPayType != value)
				{
					Dirty = true;
					m_cCPayType = value;
				}
			}

			get
			{
				return m_cCPayType;
			}
		}

		[ColumnMapping("CheckPayType")]
		public int CheckPayType
		{
			set
			{
				if (m_checkPayType != value)
				{
					Dirty = true;
					m_checkPayType = value;
				}
			}

			get
			{
				return m_checkPayType;
			}
		}

		[ColumnMapping("ApplyPaymentAgree")]
		public short ApplyPaymentAgree
		{
			set
			{
				if (m_applyPaymentAgree != value)
				{
					Dirty = true;
					m_applyPaymentAgree = value;
				}
			}

			get
			{
				return m_applyPaymentAgree;
			}
		}

		[ColumnMapping("CCCreditType")]
		public int CCCreditType
		{
			set
			{
				if (m_cCCreditType != value)
				{
					Dirty = true;
					m_cCCreditType = value;
				}
			}

			get
			{
				return m_cCCreditType;
			}
		}

		[ColumnMapping("CheckCreditType")]
		public int CheckCreditType
		{
			set
			{
				if (m_checkCreditType != value)
				{
					Dirty = true;
					m_checkCreditType = value;
				}
			}

			get
			{
				return m_checkCreditType;
			}
		}

		[ColumnMapping("MerchantId")]
		public string MerchantId
		{
			set
			{
				if (m_merchantId != value)
				{
					Dirty = true;
					m_merchantId = value;
				}
			}

			get
			{
				return m_merchantId;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Creates a new Manager and Connection on each call instead of reusing one.
		/// </summary>
		public static EntityCollection LoadAll()
		{
			Manager manager = new Manager();
			Connection cx = manager.CreateConnection();
			return cx.GetEntities(typeof(WebRscRecord));
		}
		#endregion
	}
}
