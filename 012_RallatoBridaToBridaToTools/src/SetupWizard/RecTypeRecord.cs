/*
 * Persistent mapping of the RecType_dat table's Name, Description and PatId columns, using the
 * same change-only dirty tracking as InsRecord; LoadAll returns every row.
 */
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	[TableMapping("RecType_dat")]
	public class RecTypeRecord : Persistent
	{
		private string m_name; 
		private string m_description;
		private int m_patId;

		public RecTypeRecord()
		{
		}

		[ColumnMapping("Name")]
		public string Name
		{
			get{return this.m_name;}
			set
			{
				if(this.m_name != value)
				{
					this.Dirty = true;
					this.m_name = value;
				}
			}
		}

		[ColumnMapping("Description")]
		public string Description
		{
			get{return this.m_description;}
			set
			{
				if(this.m_description != value)
				{
					this.Dirty = true;
					this.m_description = value;
				}
			}
		}

		[ColumnMapping("PatId")]
		public int PatId
		{
			get{return this.m_patId;}
			set
			{
				if(this.m_patId != value)
				{
					this.Dirty = true;
					this.m_patId = value;
				}
			}
		}

		public static EntityCollection LoadAll()
		{
			Manager mgr = new Manager();
			Connection conn = mgr.CreateConnection();

			// Each call opens its own connection and returns all rows as RecTypeRecord entities.
			return conn.GetEntities(typeof(RecTypeRecord));
		}
	}
}
