/*
 * Maps one row of the address table: an auto-numbered AddressId plus phone and postal fields.
 * Every setter sets Dirty only when the new value differs, and changing the id also sets
 * KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// A postal address with its phone.
	/// </summary>
	[TableMapping("Address_dat")]
	public class AddressRecord : Persistent
	{
		private int m_addressId;
		/// <summary>
		/// Text fields default to empty strings, so a record built with the parameterless
		/// constructor has no null columns until one is assigned.
		/// </summary>
		private string m_phone = "";
		private string m_extension = "";
		private string m_street = "";
		private string m_street2 = "";
		private string m_city = "";
		private string m_state = "";
		private string m_country = "";
		private string m_zip = "";

		public AddressRecord()
		{
		}

		public AddressRecord(int addressId)
		{
			// Hands the id to the base Load; without this constructor the record stays blank with
			// AddressId 0.
			Load(addressId);
		}

		[ColumnMapping("AddressId")]
		[AutoNumber]
		public int AddressId
		{
			get { return m_addressId; }
			set
			{
				// KeyValueChanged is raised here and in no other setter of this class, since this
				// is the id column.
				if (m_addressId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_addressId = value;
				}
			}
		}

		[ColumnMapping("Phone")]
		public string Phone
		{
			get { return m_phone; }
			set
			{
				// Comparing before assigning keeps Dirty false when, for example, Phone is set to
				// the same digits again.
				if (m_phone != value)
				{
					Dirty = true;
					m_phone = value;
				}
			}
		}

		[ColumnMapping("Extension")]
		public string Extension
		{
			get { return m_extension; }
			set
			{
				if (m_extension != value)
				{
					Dirty = true;
					m_extension = value;
				}
			}
		}

		[ColumnMapping("Street")]
		public string Street
		{
			get { return m_street; }
			set
			{
				if (m_street != value)
				{
					Dirty = true;
					m_street = value;
				}
			}
		}

		[ColumnMapping("Street2")]
		public string Street2
		{
			get { return m_street2; }
			set
			{
				if (m_street2 != value)
				{
					Dirty = true;
					m_street2 = value;
				}
			}
		}

		[ColumnMapping("City")]
		public string City
		{
			get { return m_city; }
			set
			{
				if (m_city != value)
				{
					Dirty = true;
					m_city = value;
				}
			}
		}

		[ColumnMapping("State")]
		public string State
		{
			get { return m_state; }
			set
			{
				if (m_state != value)
				{
					Dirty = true;
					m_state = value;
				}
			}
		}

		[ColumnMapping("Country")]
		public string Country
		{
			get { return m_country; }
			set
			{
				if (m_country != value)
				{
					Dirty = true;
					m_country = value;
				}
			}
		}

		[ColumnMapping("Zip")]
		public string Zip
		{
			get { return m_zip; }
			set
			{
				if (m_zip != value)
				{
					Dirty = true;
					m_zip = value;
				}
			}
		}
	}
}
