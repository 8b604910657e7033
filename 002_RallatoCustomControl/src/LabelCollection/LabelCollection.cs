using System;
using System.Windows.Forms;
using System.Collections;

namespace Rallato.CustomControl.LabelCollection
{
	/// <summary>
	/// Strongly typed collection of Labels
	/// </summary>
	public class LabelCollection: IList
	{
		private LabelContainer m_owner;
		private ArrayList m_internalArrayList;
        
		public LabelCollection(LabelContainer parent)
		{
			m_owner = parent;
			m_internalArrayList = new ArrayList();

		}

		#region IList Implementation overrides
		// Count of Labels in the collections
		public int Count
		{
			get
			{
				return m_internalArrayList.Count;
			}		
		}

		// IsSynchronized of the inner ArrayList
		public bool IsSynchronized
		{
			get
			{
				return m_internalArrayList.IsSynchronized;
			}		
		}

		// SyncRoot of Labels in the collections
		public object SyncRoot
		{
			get
			{
				return m_internalArrayList.SyncRoot;
			}		
		}

		// CopyTo the inner ArrayList
		public void CopyTo(Array array, int arrayIndex)
		{
			m_internalArrayList.CopyTo(array,arrayIndex);
		}

		//Returns false as the array will grow as needed.
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		//Returns false as the array is read/write.
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		//Accessor via an Index
		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				// A non-Label value throws InvalidCastException at the cast.
				this[index] = (Label)value;
			}
		}

		// IList Add
		int IList.Add(object o)
		{
			return this.Add((Label)o);
		}

		//IList Clear
		void IList.Clear()
		{
			this.Clear();			
		}
		//IList Contains
		public bool Contains(Object o)
		{
			return this.m_internalArrayList.Contains(o);
		}

		//IList IndexOf
		public int IndexOf(Object o)
		{
			return this.m_internalArrayList.IndexOf(o);
		}

		//IList Insert
		void IList.Insert(int index, Object o)
		{
			Insert(index,(Label)o);
		}

		//IList Remove
		void IList.Remove(Object o)
		{
			this.Remove((Label)o);
		}

		//IList RemoveAt
		void IList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		//Get Enumerator for ForEach Construct
		public IEnumerator GetEnumerator()
		{
			return m_internalArrayList.GetEnumerator();
		}

        
		#endregion

		#region Custom Methods to work with the Label Collection
		/// <summary>
		/// Add a Label to the collection, at the end. Return the index created where we added it.
		///</summary>
		///<param name="a_label">The Label to add</param>
		/// <returns>Index</returns>
		public int Add(Label a_label)
		{
			int retVal;
			retVal = m_internalArrayList.Add(a_label);
			// The label is stored before subscribing, so a throw during subscription still leaves
			// it in the list.
			m_owner.SubscribeToLabelEvents(a_label);
			return retVal;
		}
		/// <summary>
		/// Add an Array of Label to the collection.
		/// </summary>
		/// <param name="a_labels">The Labels to add</param>
		public void AddRange(Label[] a_labels)
		{
			foreach(Label l in a_labels)
			{
				this.Add(l);
			}
		}
		/// <summary>
		/// Remove a Label from the Collection
		/// </summary>
		/// <param name="a_label">The Label</param>
		public void Remove(Label a_label)
		{    
			// Unsubscribes before finding the index; a label not in the list gives IndexOf -1, and
			// RemoveAt with that index then removes nothing.
			m_owner.UnSubscribeToLabelEvents(a_label);
			RemoveAt(this.IndexOf(a_label));
			
		}

		/// <summary>
		/// Remove an item by index.
		/// </summary>
		/// <param name="index">The zero based index to remove</param>
		public void RemoveAt(int index)
		{
			// Removes by value, not position, so with a label added twice the first copy goes
			// whatever the index.
			Label itemToRemove = this[index];
			m_internalArrayList.Remove(itemToRemove);
			m_owner.Invalidate();

		}

		/// <summary>
		/// Insert an Item at a given zero based index.
		/// </summary>
		/// <param name="index">The zero based index</param>
		/// <param name="l_label">The Label to insert</param>
		public void Insert(int index, Label l_label)
		{
			// Insert and the indexer setter do not subscribe to label events, unlike Add, so later
			// property changes on such labels do not repaint.
			m_internalArrayList.Insert(index, l_label);
			m_owner.Invalidate();
		}

		/// <summary>
		/// Clear the collection of Lables
		/// </summary>
		public void Clear()
		{
			// Also removes every child control of the owner, not only labels from this list.
			m_owner.Controls.Clear();
			m_internalArrayList.Clear();
			m_owner.Invalidate();
		}

        
		/// <summary>
		/// Index accessor.
		/// Return null if something went wrong. Typically there are not enough items in the collection.
		/// </summary>
		public Label this[int index]
		{
			get
			{
				// Out-of-range indexes return null instead of throwing.
				try
				{
				return (Label)m_internalArrayList[index];
				}
				catch(Exception)
				{
				}
				return null;
			}
			set
			{
				m_internalArrayList[index] = value;
			}
		}
		#endregion
	}
}
