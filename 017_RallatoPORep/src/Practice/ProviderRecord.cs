/*
 * Maps a provider row keyed by the RscId code and adds what a provider list needs. It builds
 * formatted names from First, Initial, Last and Title, an Active/Inactive status string, and a
 * column description naming which of those properties a grid shows. LoadAll returns every provider
 * sorted by code, and LoadByProviderIDRange narrows that to a code range through the shared
 * NameRange clause. Only ProviderId's setter flags a key change; the rest only mark the record
 * dirty.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;

namespace Rallato.PORep.Practice
{
	/// <summary>
	/// A provider or staff member, keyed by a code of up to four characters.
	/// </summary>
	[TableMapping("RscProv_dat")]
	public class ProviderRecord : Persistent, IMetaDataCollection
	{
		private string m_providerId = "";
		private string m_first = "";
		private string m_initial = "";
		private string m_last = "";
		private string m_title = "";
		private string m_phone = "";
		private string m_ext = "";
		private string m_street = "";
		private string m_street2 = "";
		private string m_city = "";
		private string m_state = "";
		private string m_zip = "";
		private string m_ssn = "";
		private EProviderType m_providerType;
		private short m_feeSchedule;
		private bool m_inactive;
		private bool m_nonPerson;

		public ProviderRecord()
		{
		}

		public ProviderRecord(string providerId)
		{
			// The result of Load is not kept.
			Load(providerId);
		}

		[KeyColumn]
		[ColumnMapping("RscId")]
		public string ProviderId
		{
			get { return m_providerId; }
			set
			{
				if (m_providerId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_providerId = value;
				}
			}
		}

		[ColumnMapping("First")]
		public string First
		{
			get { return m_first; }
			set
			{
				if (m_first != value)
				{
					Dirty = true;
					m_first = value;
				}
			}
		}

		[ColumnMapping("Initial")]
		public string Initial
		{
			get { return m_initial; }
			set
			{
				if (m_initial != value)
				{
					Dirty = true;
					m_initial = value;
				}
			}
		}

		[ColumnMapping("Last")]
		public string Last
		{
			get { return m_last; }
			set
			{
				if (m_last != value)
				{
					Dirty = true;
					m_last = value;
				}
			}
		}

		[ColumnMapping("Title")]
		public string Title
		{
			get { return m_title; }
			set
			{
				if (m_title != value)
				{
					Dirty = true;
					m_title = value;
				}
			}
		}

		[ColumnMapping("Phone")]
		public string Phone
		{
			get { return m_phone; }
			set
			{
				if (m_phone != value)
				{
					Dirty = true;
					m_phone = value;
				}
			}
		}

		[ColumnMapping("Ext")]
		public string Ext
		{
			get { return m_ext; }
			set
			{
				if (m_ext != value)
				{
					Dirty = true;
					m_ext = value;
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

		[ColumnMapping("SSN")]
		public string SSN
		{
			get { return m_ssn; }
			set
			{
				if (m_ssn != value)
				{
					Dirty = true;
					m_ssn = value;
				}
			}
		}

		/// <summary>
		/// ProviderType is stored through the Class column, and its numbers follow the declaration
		/// order of EProviderType.
		/// </summary>
		[ColumnMapping("Class")]
		public EProviderType ProviderType
		{
			get { return m_providerType; }
			set
			{
				if (m_providerType != value)
				{
					Dirty = true;
					m_providerType = value;
				}
			}
		}

		[ColumnMapping("FeeSchedule")]
		public short FeeSchedule
		{
			get { return m_feeSchedule; }
			set
			{
				if (m_feeSchedule != value)
				{
					Dirty = true;
					m_feeSchedule = value;
				}
			}
		}

		[ColumnMapping("Inactive")]
		public bool Inactive
		{
			get { return m_inactive; }
			set
			{
				if (m_inactive != value)
				{
					Dirty = true;
					m_inactive = value;
				}
			}
		}

		[ColumnMapping("NonPerson")]
		public bool NonPerson
		{
			get { return m_nonPerson; }
			set
			{
				if (m_nonPerson != value)
				{
					Dirty = true;
					m_nonPerson = value;
				}
			}
		}

		/// <summary>The columns of a provider list: code, name and status.</summary>
		public object QueryMetaData(EMetaDataType type)
		{
			// Each call builds a fresh set of the same three columns. The first string of each
			// element names the property read for that column, so renaming ProviderId, Name_LFM or
			// StatusString breaks that column.
			DUGMetaData metaData = new DUGMetaData(GetType().ToString());
			metaData.Add(new DUGMetaDataElement("ProviderId", "ID", EDefaultColumnState.DGC_DEFAULT_SHOW, 0, 45));
			metaData.Add(new DUGMetaDataElement("Name_LFM", "Name", EDefaultColumnState.DGC_DEFAULT_SHOW, 1, 160));
			metaData.Add(new DUGMetaDataElement("StatusString", "Status", EDefaultColumnState.DGC_DEFAULT_SHOW, 2, 60));
			return metaData;
		}

		public string Name_FML
		{
			// Empty parts are dropped before joining, so First "Ann", Initial "" and Last "Lee"
			// give "Ann Lee" rather than a double space.
			get { return string.Join(" ", NonEmpty(First, Initial, Last)); }
		}

		public string Name_LFM
		{
			// Last always leads, followed by a comma: "Lee", "Ann" and "B" give "Lee, Ann B". With
			// no first name or initial, "Lee, " is trimmed to "Lee,". An empty Last yields ",
			// Ann", since Trim only strips whitespace.
			get { return (Last + ", " + string.Join(" ", NonEmpty(First, Initial))).Trim(); }
		}

		public string Name_FMLT
		{
			get { return string.Join(" ", NonEmpty(First, Initial, Last, Title)); }
		}

		public string StatusString
		{
			get { return Inactive ? "Inactive" : "Active"; }
		}

		private static string[] NonEmpty(params string[] parts)
		{
			// Keeps the parts that are neither null nor empty, in their order; whitespace-only
			// parts such as " " survive.
			return Array.FindAll(parts, p => !string.IsNullOrEmpty(p));
		}

		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(ProviderRecord), "ORDER BY `RscId`");
		}

		public static EntityCollection LoadByProviderIDRange(string rangeStart, string rangeEnd)
		{
			// The three values fill the clause's three placeholders: the start, then the end bound
			// twice. With "A" and "C%", the trailing % is dropped, so a code passes when it is at
			// least "A" and its first character is at most "C", which admits "CZZ". Null or
			// "<ALL>" for either bound makes that side empty and so unrestricted.
			return new Manager().CreateConnection().GetEntities(typeof(ProviderRecord), "" + NameRange.Clause("`RscId`") + " ORDER BY `RscId`", NameRange.Values(rangeStart, rangeEnd));
		}
	}

	public enum EProviderType
	{
		/// <summary>
		/// Primary is 0 and each later member counts up by one, so inserting or reordering members
		/// changes what stored Class values mean.
		/// </summary>
		Primary = 0,
		Secondary,
		Staff,
		Hygenist,
		LaboratoryTech,
		Provider,
		None
	}
}
