/*
 * Maps rows of the DefRsStatus_dat table to records with a Type key, a DefId and a Description,
 * and LoadAll returns every stored record of this type.
 */
using System;
using Rallato.Persist;

namespace Rallato.BridaTo.BridaToTools.SetupWizard {

  [TableMappingAttribute("DefRsStatus_dat")]
  public class DefRsStatusRecord : Persistent {
    #region Constructors

    public DefRsStatusRecord() {
    }
    public DefRsStatusRecord(Int16 type) {
      // Hands the key to the inherited Load rather than setting Type directly.
      Load(type);
    }
    #endregion

    #region Properties
    [ColumnMapping("Type")]
    [AutoNumber]
    public Int16 Type {
      get {
        return m_type;
      }
      set {
        // Flags the record only on a real change; because Type is the auto-numbered key,
        // KeyValueChanged is raised alongside Dirty.
        if (m_type != value) {
          KeyValueChanged = true;
          Dirty = true;
          m_type = value;
        }
      }
    }

    [ColumnMapping("DefId")]
    public Int16 DefId {
      get {
        return m_defId;
      }
      set {
        if (m_defId != value) {
          Dirty = true;
          m_defId = value;
        }
      }
    }

    [ColumnMapping("Description")]
    public string Description {
      get {
        return m_description;
      }
      set {
        // String inequality compares text, so assigning equal text (or null over null) leaves
        // Dirty unchanged.
        if (m_description != value) {
          Dirty = true;
          m_description = value;
        }
      }
    }
    #endregion

    #region Methods
    public static EntityCollection LoadAll() {
      // Each call builds its own Manager and Connection; nothing is reused between calls.
      Persist.Core.Manager cacheManager = new Persist.Core.Manager();
      Persist.Core.Connection cacheConnection = cacheManager.CreateConnection();
      return cacheConnection.GetEntities(typeof(DefRsStatusRecord));
    }

    #endregion

    #region Private Members
    private Int16 m_type;
    private Int16 m_defId;
    private string m_description;
    #endregion
  }
}
