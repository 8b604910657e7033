/*
 * Maps rows of the RscProv_dat table to objects with a string RscId, name parts and a short Class
 * value, through the Persistent base class and the mapping attributes. Each setter sets Dirty only
 * when the new value differs, so reassigning the same value does not mark the record dirty.
 * LoadAll opens a connection from a new Manager and returns every row as an EntityCollection,
 * which GetProvider reads to fill its list.
 */
using System.Data.SqlClient;
using Rallato.Persist;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	[Rallato.Persist.TableMapping("RscProv_dat")]
	public class RscProvRecord : Rallato.Persist.Persistent
	{
		private string m_rscId;
		private string m_last;
		private string m_first;
		private string m_initial;
		private short m_class;

		public RscProvRecord()
		{
		}

		[Rallato.Persist.ColumnMapping("RscId")]
		public string RscId
		{
			set
			{
				// String inequality compares by value, so an equal string from elsewhere counts as
				// no change, while null against any string counts as one.
				if(this.m_rscId != value)
				{
					this.Dirty = true;
					this.m_rscId = value;
				}
			}

			get {return this.m_rscId;}
		}

		[Rallato.Persist.ColumnMapping("Last")]
		public string Last
		{
			set
			{
				if(this.m_last != value)
				{
					this.Dirty = true;
					this.m_last = value;
				}
			}

			get {return this.m_last;}
		}

		[Rallato.Persist.ColumnMapping("First")]
		public string First
		{
			set
			{
				if(this.m_first != value)
				{
					this.Dirty = true;
					this.m_first = value;
				}
			}

			get {return this.m_first;}
		}

		[Rallato.Persist.ColumnMapping("Initial")]
		public string Initial
		{
			set
			{
				if(this.m_initial != value)
				{
					this.Dirty = true;
					this.m_initial = value;
				}
			}

			get {return this.m_initial;}
		}

		[Rallato.Persist.ColumnMapping("Class")]
		public short Class
		{
			set
			{
				if(this.m_class != value)
				{
					this.Dirty = true;
					this.m_class = value;
				}
			}

			get {return this.m_class;}
		}

		static public Rallato.Persist.EntityCollection LoadAll()
		{
			Rallato.Persist.Core.Manager manager = new Rallato.Persist.Core.Manager();
			Rallato.Persist.Core.Connection  connection = manager.CreateConnection();
			Rallato.Persist.EntityCollection records = connection.GetEntities(typeof(RscProvRecord));
			return records;
		}
	}
}
