/*
 * Builds one image set for each EToothSets value from the shared resources, keeps them all in a
 * list, and exposes seven of them through named properties. The constructor fills the list first
 * and then points each property at an entry. TeethSet follows the caller's choice, while the other
 * six always get the same fixed entries. The setters let callers swap any named set later without
 * changing the list.
 */
using System.Collections;
using  Rallato.Perio.Common;

namespace Rallato.Perio.PerioClasses
{
	/// <summary>
	/// Summary description for PerioToothImages.
	/// </summary>
	public class PerioToothImages 
	{
		/// <summary>
		/// Holds the sets in enum order, from NoToothSet through Outline75. The getter hands out
		/// this same list, so any changes a caller makes show up here.
		/// </summary>
		protected ArrayList m_ToothImageSetCollection;
		protected Rallato.Common.Perio.Dialogs.IRallatoToothImageSet m_TeethSet;
		protected Rallato.Common.Perio.Dialogs.IRallatoToothImageSet m_CrownTeethSet = null;
		protected Rallato.Common.Perio.Dialogs.IRallatoToothImageSet m_OutlinedTeethSet = null;
		protected Rallato.Common.Perio.Dialogs.IRallatoToothImageSet m_HatchedTeethSet = null;
		protected Rallato.Common.Perio.Dialogs.IRallatoToothImageSet m_Crown75TeethSet = null;
		protected Rallato.Common.Perio.Dialogs.IRallatoToothImageSet m_Outlined75TeethSet = null;
		protected Rallato.Common.Perio.Dialogs.IRallatoToothImageSet m_Hatched75TeethSet = null;

		public ArrayList ToothImageSetCollection
		{
			get
			{
				return m_ToothImageSetCollection;
			}
		}

		public Rallato.Common.Perio.Dialogs.IRallatoToothImageSet TeethSet
		{
			get
			{
				return m_TeethSet;
			}
			set
			{
				m_TeethSet = value;
			}
		}

		public Rallato.Common.Perio.Dialogs.IRallatoToothImageSet CrownTeethSet
		{
			get
			{
				return m_CrownTeethSet;
			}
			set
			{
				m_CrownTeethSet = value;
			}
		}

		public Rallato.Common.Perio.Dialogs.IRallatoToothImageSet OutlinedTeethSet
		{
			get
			{
				return m_OutlinedTeethSet;
			}

			set
			{
				m_OutlinedTeethSet = value;
			}
		}
		
		public Rallato.Common.Perio.Dialogs.IRallatoToothImageSet HatchedTeethSet
		{
			get
			{
				return m_HatchedTeethSet;
			}

			set
			{
				m_HatchedTeethSet = value;
			}
		}
		
		public Rallato.Common.Perio.Dialogs.IRallatoToothImageSet Crown75TeethSet
		{
			get
			{
				return m_Crown75TeethSet;
			}

			set
			{
				m_Crown75TeethSet = value;
			}
		}

		public Rallato.Common.Perio.Dialogs.IRallatoToothImageSet Outlined75TeethSet
		{
			get
			{
				return m_Outlined75TeethSet;
			}
			set
			{
				m_Outlined75TeethSet = value;
			}
		}

		public Rallato.Common.Perio.Dialogs.IRallatoToothImageSet Hatched75TeethSet
		{
			get
			{
				return m_Hatched75TeethSet;
			}
			set
			{
				m_Hatched75TeethSet = value;
			}
		}

		public PerioToothImages(EToothSets toothSet) 
		{
			m_ToothImageSetCollection = new ArrayList();
			// The loop bound is inclusive. Each set's list position equals its enum value only
			// when NoToothSet is 0 and the values up to Outline75 have no gaps, and the index
			// lookups below rely on that. DataView is switched off on every set before it is
			// stored.
			for (EToothSets lv_setNo = EToothSets.NoToothSet; lv_setNo <= EToothSets.Outline75; lv_setNo++)
			{
				Rallato.PerioResources.RallatoToothBmpSet lv_toothSet = Rallato.PerioResources.SharedResources.GetToothSet(lv_setNo);
				lv_toothSet.DataView  = false;
				m_ToothImageSetCollection.Add(lv_toothSet);
			}

			// A toothSet outside the list's range makes ArrayList throw
			// ArgumentOutOfRangeException. Each cast throws InvalidCastException if the stored set
			// does not implement IRallatoToothImageSet.
			this.TeethSet = (Rallato.Common.Perio.Dialogs.IRallatoToothImageSet)m_ToothImageSetCollection[(int)toothSet];
			this.CrownTeethSet = (Rallato.Common.Perio.Dialogs.IRallatoToothImageSet)m_ToothImageSetCollection[(int)EToothSets.CrownImage];
			this.HatchedTeethSet = (Rallato.Common.Perio.Dialogs.IRallatoToothImageSet)m_ToothImageSetCollection[(int)EToothSets.Hatched];
			this.OutlinedTeethSet = (Rallato.Common.Perio.Dialogs.IRallatoToothImageSet)m_ToothImageSetCollection[(int)EToothSets.OutlineOnly];
			this.Crown75TeethSet = (Rallato.Common.Perio.Dialogs.IRallatoToothImageSet)m_ToothImageSetCollection[(int)EToothSets.CrownImage75];
            this.Hatched75TeethSet = (Rallato.Common.Perio.Dialogs.IRallatoToothImageSet)m_ToothImageSetCollection[(int)EToothSets.Hatched75];
			this.Outlined75TeethSet = (Rallato.Common.Perio.Dialogs.IRallatoToothImageSet)m_ToothImageSetCollection[(int)EToothSets.Outline75];
		}
	}

}
