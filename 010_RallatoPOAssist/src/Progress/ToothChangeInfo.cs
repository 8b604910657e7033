namespace Rallato.POAssist.Progress
{
	using System;

	/// <summary>
	/// Describes the new primary or permanent state of a single tooth after a change.
	/// </summary>
	public class		ToothChangeInfo
	{
		private short				m_toothNumber;
		private EDentitionState		m_dentition = EDentitionState.Permanent;

		public ToothChangeInfo( short toothPos, EDentitionState edentition )
		{
			ToothPosition = toothPos;
			m_dentition = edentition;
		}

		/// <summary>
		/// The position of the changed tooth
		/// </summary>
		public short ToothPosition
		{
			get { return m_toothNumber; }
			set { m_toothNumber = value; }
		}

		/// <summary>
		/// The dentition state of the tooth after the change
		/// </summary>
		public EDentitionState Dentition
		{
			get { return m_dentition; }
			set { m_dentition = value; }
		}
	}
}
