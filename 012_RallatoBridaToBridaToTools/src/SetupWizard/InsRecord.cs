/*
 * Persistent record for one row of the Ins_dat table, with each property mapped by its attribute
 * to a column of the same name. Setters flag the record as dirty only when the value actually
 * changes. LoadAll opens a new connection to fetch every row as an InsRecord.
 */
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	[TableMapping("Ins_dat")]
	public class InsRecord : Persistent
	{
		private int m_empId;
		private string m_insCoName;
		private string m_groupName;
		private string m_city;
		private string m_groupNum;
		private string m_unionNum;
		private string m_state;
		private string m_payerId;

		public InsRecord()
		{
		}
		/// <summary>
		/// Fills the fields from the row with this id through the base class's Load.
		/// </summary>
		public InsRecord(int insId)
		{
			Load(insId);
		}

		[ColumnMapping("EmpId")]
		public int EmpId
		{
			get{return this.m_empId;}
			set
			{
				// Assigning the same value leaves Dirty untouched. For the string properties
				// below, != compares text rather than references, so an equal copy also counts as
				// unchanged.
				if(this.m_empId != value)
				{
					this.Dirty = true;
					this.m_empId = value;
				}
			}
		}

		[ColumnMapping("InsCoName")]
		public string InsCoName
		{
			get{return this.m_insCoName;}
			set
			{
				if(this.m_insCoName != value)
				{
					this.Dirty = true;
					this.m_insCoName = value;
				}
			}
		}

		[ColumnMapping("GroupName")]
		public string GroupName
		{
			get{return this.m_groupName;}
			set
			{
				if(this.m_groupName != value)
				{
					this.Dirty = true;
					this.m_groupName = value;
				}
			}
		}

		[ColumnMapping("City")]
		public string City
		{
			get{return this.m_city;}
			set
			{
				if(this.m_city != value)
				{
					this.Dirty = true;
					this.m_city = value;
				}
			}
		}

		[ColumnMapping("GroupNum")]
		public string GroupNum
		{
			get{return this.m_groupNum;}
			set
			{
				if(this.m_groupNum != value)
				{
					this.Dirty = true;
					this.m_groupNum = value;
				}
			}
		}

		[ColumnMapping("UnionNum")]
		public string UnionNum
		{
			get{return this.m_unionNum;}
			set
			{
				if(this.m_unionNum != value)
				{
					this.Dirty = true;
					this.m_unionNum = value;
				}
			}
		}

		[ColumnMapping("State")]
		public string State
		{
			get{return this.m_state;}
			set
			{
				if(this.m_state != value)
				{
					this.Dirty = true;
					this.m_state = value;
				}
			}
		}

		[ColumnMapping("PayerId")]
		public string PayerId
		{
			get{return this.m_payerId;}
			set
			{
				if(this.m_payerId != value)
				{
					this.Dirty = true;
					this.m_payerId = value;
				}
			}
		}

		public static EntityCollection LoadAll()
		{
			// A fresh Manager and connection are created on each call; nothing is cached between
			// calls.
			Manager mgr = new Manager();
			Connection conn = mgr.CreateConnection();

			return conn.GetEntities(typeof(InsRecord));
		}
	}
}
