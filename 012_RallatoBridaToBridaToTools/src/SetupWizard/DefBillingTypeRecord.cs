/*
 * Maps one row of the DefBillingType_dat table, with the auto-numbered Type as its key column plus
 * DefId and Description. Each setter marks the record Dirty only when the value really changes,
 * and changing Type also sets KeyValueChanged. LoadAll reads every row through a fresh connection.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
    [TableMapping("DefBillingType_dat")]
    public class DefBillingTypeRecord : Persistent
    {
        private short m_type;
        private short m_defId;
        private string m_description;

        public DefBillingTypeRecord()
        {
        }

        public DefBillingTypeRecord(short type)
        {
            // Hands the given key to the inherited Load.
            Load(type);
        }

        [ColumnMapping("Type")]
        [AutoNumber]
        public short Type
        {
            get { return m_type; }
            set
            {
                // Assigning the value it already holds leaves both Dirty and KeyValueChanged
                // unset.
                if (m_type != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    m_type = value;
                }
            }
        }

        [ColumnMapping("DefId")]
        public short DefId
        {
            get { return m_defId; }
            set
            {
                if (m_defId != value)
                {
                    Dirty = true;
                    m_defId = value;
                }
            }
        }

        [ColumnMapping("Description")]
        public string Description
        {
            get { return m_description; }
            set
            {
                // C# compares strings by value here, so an equal string is not a change, but null
                // and "" count as different.
                if (m_description != value)
                {
                    Dirty = true;
                    m_description = value;
                }
            }
        }

        public static EntityCollection LoadAll()
        {
            // Each call makes its own Manager and Connection.
            Manager manager = new Manager();
            Connection cn = manager.CreateConnection();
            return cn.GetEntities(typeof(DefBillingTypeRecord));
        }
    }
}
