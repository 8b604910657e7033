/*
 * Wraps a named list of measurements, exposing items typed as IMeasurement by index, and a
 * LettersTrail flag that defaults to false.
 */
using System.Collections;

using Rallato.Perio.Common;

namespace Rallato.Perio
{
	#region PathInfo class
	/// <summary>
	/// Summary description for PathInfo.
	/// </summary>
	public class PathInfo : IPathInformation
	{
		private PathName m_Name;
		private ArrayList m_Measurements;
		private bool m_LettersTrail = false;

		public PathInfo(PathName name, ArrayList measurements)
		{
			m_Name = name;
			// Stores the caller's list itself, so later changes through either reference show in
			// the other. A null list makes Length and the indexer throw.
			m_Measurements = measurements;
		}
		public IMeasurement this[int index] 
		{
			get
			{
				// An element that is not an IMeasurement throws InvalidCastException here.
				return (IMeasurement)m_Measurements[index];
			}
			set
			{
				m_Measurements[index] = value;
			}
		}

		public int Length
		{
			get
			{
				return m_Measurements.Count;
			}
		}
		
		public PathName PathName
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public bool LettersTrail
		{
			get
			{
				return m_LettersTrail;
			}
			set
			{
				m_LettersTrail = value;
			}
		}

		public ArrayList Measurements
		{
			get
			{
				return m_Measurements;
			}
			set
			{
				m_Measurements = value;
			}
		}
	}
	#endregion
}
