/*
 * Maps rows of the Emp_dat table to objects with an integer key and a name, through the Persistent
 * base class and the mapping attributes; setters flag changes and LoadAll fetches every row as a
 * collection.
 */
using System.Data.SqlClient;


namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	[Rallato.Persist.TableMapping("Emp_dat")]
	public class EmpRecord : Rallato.Persist.Persistent
	{
		private int m_empId;
		private string m_name;
		public EmpRecord()
		{
		}

		public EmpRecord(int empId)
		{
			base.Load(empId);
		}

		[Rallato.Persist.ColumnMapping("EmpId")]
		[Rallato.Persist.AutoNumber()]
		public int EmpId
		{
			set
			{
				if (this.m_empId != value)
				{
					// Changing the key also sets KeyValueChanged, which Name does not; assigning
					// the value already held flags nothing.
					this.KeyValueChanged = true;
					this.Dirty = true;
					this.m_empId = value;
				}
			}

			get
			{
				return this.m_empId;
			}
		}

		[Rallato.Persist.ColumnMapping("Name")]
		public string Name
		{
			set
			{
				if (this.m_name != value)
				{
					this.Dirty = true;
					this.m_name = value;
				}
			}

			get
			{
				return this.m_name;
			}
		}

		static public Rallato.Persist.EntityCollection LoadAll()
		{
			Rallato.Persist.Core.Manager manager = new Rallato.Persist.Core.Manager();
			Rallato.Persist.Core.Connection  connection = manager.CreateConnection();
			Rallato.Persist.EntityCollection records = connection.GetEntities(typeof(EmpRecord));
			return records;
		}
	}
}
