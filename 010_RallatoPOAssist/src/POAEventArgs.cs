/*
 * Carries why an info-changed event fired: a required reason, an optional specifics value and an
 * optional array of affected objects, each settable after construction.
 */
namespace Rallato.POAssist
{
	public class POAEventArgs
	{
		EInfoChangedReason m_eReason;
		EPOAEventSpecifics m_eAdditionInfo;
		object[] m_modifiedObjects;

		/// <summary>
		/// Specifics defaults to NoAdditionalInfo here; in both constructors ModifiedObjects stays
		/// null until a caller sets it.
		/// </summary>
		public POAEventArgs (EInfoChangedReason eReason)
		{
			this.m_eReason = eReason;
			m_eAdditionInfo = EPOAEventSpecifics.NoAdditionalInfo;
		}

		public POAEventArgs (EInfoChangedReason eReason, EPOAEventSpecifics eSpecifics)
		{
			this.m_eReason = eReason;
			this.m_eAdditionInfo = eSpecifics;
		}

		public EInfoChangedReason Reason
		{
			get
			{
				return m_eReason;
			}
			set
			{
				m_eReason = value;
			}
		}

		public EPOAEventSpecifics Specifics
		{
			get
			{
				return m_eAdditionInfo;
			}
			set
			{
				m_eAdditionInfo = value;
			}
		}

		public object[] ModifiedObjects
		{
			get
			{
				return m_modifiedObjects;
			}
			set
			{
				m_modifiedObjects = value;
			}
		}
	}
}
