/*
 * Carries the painting details for one tooth: its number, paint type, chart status, restoration
 * flags and six boolean flags. It also keeps DisplayTooth objects in an IList collection that
 * hands each call to an inner ArrayList.
 */
using System;
using System.Collections;
using Rallato.PORep;
using Rallato.PORep.Progress;

namespace Rallato.POAssist.Progress.Mouth
{
	public class PaintInformation
	{
		public ERallatoToothNumber ToothNumber;
		public EPaintType PaintType;
		public EChartStatus ChartStatus;
		public SurfaceRestorationFlags SurfaceRestorationFlag;
		public bool Mesial;
		public bool Occulsal;
		public bool Distal;
		public bool Lingual;
		public bool Facial;
		public bool Classfive;

		
		public PaintInformation()
		{
			
		}
	}


	/// <summary>
	///		<para>This is a custom collection class for tooth objects, it implements IList.
	///		</para>
	/// </summary>
	public class ToothCollection : IList
	{
		/// <summary>
		/// The backing list is public, so callers can change it directly without going through the
		/// IList members below.
		/// </summary>
		public ArrayList m_teeth = new ArrayList();
		public ToothCollection()
		{
		}

		public bool IsSynchronized
		{
			get { return m_teeth.IsSynchronized; }
		}

		public int Count
		{
			get { return m_teeth.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			m_teeth.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return m_teeth.SyncRoot; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_teeth.GetEnumerator();
		}

		public bool IsReadOnly
		{
			get { return m_teeth.IsReadOnly; }
		}

		public object this[int index]
		{
			get
			{
				// An out-of-range index is written to the console and returns null instead of the
				// exception the inner list would throw. For example, index 5 on a collection of 5
				// returns null.
				if(index < 0 || index >= m_teeth.Count)
				{
					Console.WriteLine("A tooth with a value out of range was requested");					
					return null;
				}
				return (DisplayTooth)m_teeth[index];
			}
			set
			{
				// Because of the cast, assigning an object that is not a DisplayTooth throws
				// InvalidCastException. The slot must already exist, since an ArrayList does not
				// grow on an indexed set.
				m_teeth[index] = (DisplayTooth)value;
			}
		}

		public void RemoveAt(int index)
		{
			m_teeth.RemoveAt(index);
		}

		public void Insert(int index, object value)
		{
			m_teeth.Insert(index, value);
		}

		public void Remove(object value)
		{
			m_teeth.Remove(value);
		}

		public bool Contains(object value)
		{
			return m_teeth.Contains(value);
		}

		public void Clear()
		{
			m_teeth.Clear();
		}

		public int IndexOf(object value)
		{
			return m_teeth.IndexOf(value);
		}

		public int Add(object value)
		{
			return m_teeth.Add(value);
		}

		public bool IsFixedSize
		{
			get { return m_teeth.IsFixedSize; }
		}
	}
}
