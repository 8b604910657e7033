namespace Rallato.POAssist.POACollection
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	
	using Rallato.Persist;
	using Rallato.PORep;

		/// <summary>
		/// This class can be bound to a combobox and will display the names of the person.
		/// </summary>
		/// <example>
		/// <code>
		/// Rallato.Persist.EntityCollection all = contact.GetFamily(1L, false);
		/// comboProv.DataSource = new Rallato.POAssist.POACollection.DisplayCollection(all);
		/// comboProv.DisplayMember = "FullNamePostFix";
		/// </code>
		/// </example>
		public class DisplayCollection : IList, ICollection, IEnumerable, IListSource, IMetaDataCollection
		{
			private IMetaDataCollection m_metaData = null;
			private IList					m_list = null;

			/// <summary>
			/// The list passed in is kept by reference, not copied, so adds and removes made
			/// through this wrapper change the caller's collection too.
			/// </summary>
			public DisplayCollection(Rallato.Persist.EntityCollection collection)
			{
				populate(collection);
			}

			public DisplayCollection(IList objectArray)
			{
				populate(objectArray);
			}

			/// <summary>
			/// Metadata comes from the list itself when it implements IMetaDataCollection;
			/// otherwise from the first item. An empty list leaves MetaData null until it is set
			/// explicitly.
			/// </summary>
			private void populate(IList objectArray)
			{
				m_list = objectArray;
				if( m_list is IMetaDataCollection )
					m_metaData = (IMetaDataCollection)m_list;
				else
				if( m_list.Count > 0 && m_list[ 0 ] is IMetaDataCollection )
					m_metaData = (IMetaDataCollection)(m_list[ 0 ]);
			}

			#region Additional Methods.
			//All the additional properties and methods apart from implementing
			// the IList interface are added here
			/// <summary>
            /// this property gets and sets the meta data access interface for all the items
            /// the items in the list can individually include meta data special to themselves.
			/// </summary>
			public IMetaDataCollection MetaData
			{
				set{ m_metaData = value; }
				get{ return m_metaData; }
			}

            /// <summary>
            /// This will allow a simple specification of a new row collection that is appended to the existing data.
            /// </summary>
			public void Append(EntityCollection appendStuff)
			{
				if(appendStuff != null && appendStuff.Count > 0)
				{
					foreach(object item in appendStuff)
					{
						this.Add(item);
					}
				}
			}

			#endregion

            #region IList Members

            /// <summary>
            /// <see cref="System.Collections.IList.IsReadOnly"/>
            /// </summary>
            public bool IsReadOnly
            {
                // With no wrapped list every member below falls back to a harmless default instead
                // of throwing.
                get { return m_list != null && m_list.IsReadOnly; }
            }

            /// <summary>
            /// <see cref="System.Collections.IList.Item"/>
            /// </summary>
            public object this[int index]
            {
                get
                {
                    if (m_list != null)
                        return m_list[index];
                    return null;
                }
                set
                {
                    if(m_list != null)
                        m_list[index] = value;
                }
            }

            public void RemoveAt(int index)
            {
                if (m_list != null)
                    m_list.RemoveAt(index);
            }

            /// <summary>
            /// <see cref="System.Collections.IList.Insert"/>
            /// </summary>
            public void Insert(int index, object value)
            {
                if (m_list != null)
                    m_list.Insert(index, value);
            }

            /// <summary>
            /// <see cref="System.Collections.IList.Remove"/>
            /// </summary>
            public void Remove(object value)
            {
                if (m_list != null)
                    m_list.Remove(value);
            }

            /// <summary>
            /// <see cref="System.Collections.IList.Contains"/>
            /// </summary>
            public bool Contains(object value)
            {
                return m_list != null && m_list.Contains(value);
            }

            /// <summary>
            /// <see cref="System.Collections.IList.Clear"/>
            /// </summary>
            public void Clear()
            {
                if (m_list != null)
                    m_list.Clear();
            }

            /// <summary>
            /// <see cref="System.Collections.IList.IndexOf"/>
            /// </summary>
            public int IndexOf(object value)
            {
                // With no list this returns 0 rather than -1, so callers cannot tell "absent" from
                // "first position" in that case.
                if (m_list != null)
                    return m_list.IndexOf(value);
                return 0;
            }

            /// <summary>
            /// <see cref="System.Collections.IList.Add"/>
            /// </summary>
            public int Add(object value)
            {
                // Returns 0 with no list even though nothing was added.
                if (m_list != null)
                    return m_list.Add(value);
                return 0;
            }

            #endregion

            #region ICollection Members

            /// <summary>
            /// <see cref="System.Collections.IList.IsFixedSize"/>
            /// </summary>
            public bool IsFixedSize
            {
                get { return m_list != null && m_list.IsFixedSize; }
            }

            /// <summary>
            /// <see cref="System.Collections.ICollection.IsSynchronized"/>
            /// </summary>
            public bool IsSynchronized
            {
                get { return m_list != null && m_list.IsSynchronized; }
            }

            /// <summary>
            /// <see cref="System.Collections.ICollection.Count"/>
            /// </summary>
            public int Count
            {
                get
                {
                    if (m_list != null)
                        return m_list.Count;
                    return 0;
                }
            }

            /// <summary>
            /// <see cref="System.Collections.ICollection.CopyTo"/>
            /// </summary>
            public void CopyTo(Array array, int index)
            {
                if (m_list != null)
                    m_list.CopyTo(array, index);
            }

            /// <summary>
            /// <see cref="System.Collections.ICollection.SyncRoot"/>
            /// </summary>
            public object SyncRoot
            {
                get
                {
                    if (m_list != null)
                        return m_list.SyncRoot;
                    return null;
                }
            }

            #endregion

            #region IEnumerable Members

            /// <summary>
            /// <see cref="System.Collections.IEnumerable.GetEnumerator"/>
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                // Returns null with no list, so a foreach over this wrapper would then throw.
                if (m_list != null)
                    return m_list.GetEnumerator();
                return null;
            }

            #endregion

            #region IListSource Members

            /// <summary>
            /// <see cref="System.ComponentModel.IListSource.GetList"/>
            /// </summary>
            public IList GetList()
            {
                // Binding goes straight to the wrapped list, not to this wrapper, so the combobox
                // sees the list's own items and members.
                return m_list;
            }

            /// <summary>
            /// <see cref="System.ComponentModel.IListSource.ContainsListCollection"/>
            /// </summary>
            public bool ContainsListCollection
            {
                // Reports true whenever a list exists, which tells the binding engine the list is
                // a collection of lists.
                get
                {
                    if (m_list != null)
                        return true;
                    return false;
                }
            }
            #endregion
            #region IMetaDataCollection Members

            /// <summary>
            /// <see cref="Rallato.PORep.IMetaDataCollection.QueryMetaData"/>
            /// </summary>
            public object QueryMetaData(EMetaDataType type)
            {
                // Every query goes to the shared metadata source; items are not asked individually
                // here.
                if (m_metaData != null)
                    return m_metaData.QueryMetaData(type);
                return null;
            }

            #endregion
        }
}
