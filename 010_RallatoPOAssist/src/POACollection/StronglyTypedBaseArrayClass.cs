using System;
using System.Collections;

namespace Rallato.POAssist.POACollection
{
    /// <summary>
    /// This is a strongly type implementation of an array list.  It turliges the
    ///  insert/remove of objects when the array is siting in a UI
    ///  object like a combo box and allows for the addition of stongly type serialization.
    /// </summary>
	public abstract class StronglyTypedBaseArrayClass : IList
	{		
		protected ArrayList	m_array = new ArrayList();
		private Type m_strongType;
        /// <summary>
        /// The list accepts m_strongType or any type derived from it.
        /// </summary>
        private bool m_inAdd = false;

        /// <summary>
        ///   The current implementation fo the strongly typed collection uses the abstract class and serveral interfaces
        ///   it carries various constructors based upon what is being passed in.  
        /// </summary>
        public StronglyTypedBaseArrayClass(Type strongType)
		{
            m_strongType = strongType;
        }

        #region ICollection
        public bool IsSynchronized { get { return m_array.IsSynchronized; } }
        public int Count { get { return m_array.Count; } }
        public void CopyTo( Array array, int index ) { m_array.CopyTo( array, index ); }
        public object SyncRoot { get { return m_array.SyncRoot; } }
        #endregion

        #region IEnumerable
        /// <summary>
        /// Delgates the iteration massive enumerator to the underlying array class
        /// </summary>
        public IEnumerator GetEnumerator() { return m_array.GetEnumerator(); }
        #endregion

        #region IList
        public bool IsReadOnly { get { return m_array.IsReadOnly; } }
        public object this[int index]
        {
            get { return m_array[index]; }
            set
            {
                // Replacing an element goes through the same type check as Add and Insert.
                this.ValidateObjectType(value);
                
                m_array[index] = value;
            }
        }
        /// <summary>
        /// Removal and lookup pass straight through with no type check.
        /// </summary>
        public void RemoveAt(int index) { m_array.RemoveAt( index ); }
        public void Insert(int index, object value) 
        {
            ValidateObjectType(value);
            m_array.Insert(index, value); 
        }
        public void Remove(object value) { m_array.Remove( value ); }
        public bool Contains(object value) { return m_array.Contains( value ); }
        public void Clear() { m_array.Clear(); }
        public int IndexOf(object value) { return m_array.IndexOf( value ); }
        
        /// <summary>
        /// This is part of the implementation of IList.  It forces strongly type add.  The add is expanded
        /// to see the object type that is attempting to be added in case of issues.
        /// </summary>
        public int Add(object value)
        {
            m_inAdd = true;
            ValidateObjectType(value);
            int result = m_array.Add(value);
            m_inAdd = false;
            return result;
        }

        public bool IsFixedSize { get { return m_array.IsFixedSize; } }
        #endregion

        /// <summary>
        /// Sort
        /// </summary>
        public void Sort(IComparer comparer)
        {
            // The comparer receives the stored elements, so it may cast them to the strong type.
            m_array.Sort(comparer);
        }

        /// <summary>
        /// Any overriden insert needs to call this as it will not be defaulted to the base class of Object anymore
        /// </summary>
        private void ValidateObjectType(object o)
        {
            // IsInstanceOfType is false for null, so a null element is rejected with the exception
            // below.
            if (!m_strongType.IsInstanceOfType(o))//This checks aginast the types derived from the CLR
            {
                throw new ArrayTypeMismatchException("Only " + this.m_strongType.ToString() +" objects may be added to a this strongly typed array");
            }
        }
	}
}
