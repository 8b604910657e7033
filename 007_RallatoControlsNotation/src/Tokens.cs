/*
 * Splits a string on delimiter characters once at construction and exposes the pieces to foreach.
 * A nested enumerator keeps a cursor into the shared elements array, starting before the first
 * item.
 */
using System;
using System.Collections;

namespace Rallato.Controls.Notation
{
    public class Tokens : IEnumerable
    { 
        private string[] elements;
        private Tokens(string source, char[] delimiters)
        {
			// string.Split keeps empty pieces, so "a,,b" yields three elements with "" in the
			// middle.
			elements = source.Split(delimiters);
        }

        /// <summary>
        /// foreach binds to this typed overload, so loop items come out as string without a cast.
        /// </summary>
        public TokenEnumerator GetEnumerator()
        { 
			return new TokenEnumerator(this);
		}

        IEnumerator IEnumerable.GetEnumerator()
        { 
			return new TokenEnumerator(this);
        }

        public class TokenEnumerator : IEnumerator
        {
			private int position = -1;
			private Tokens t;

			public TokenEnumerator(Tokens t)
			{ 
				this.t = t;
			}

			public bool MoveNext()
			{ 
				// Advances only while a next element exists; with two elements MoveNext returns
				// true twice, then false without moving.
				if (position < t.elements.Length - 1) {
					position++;
					return true;
				} else {
					return false;
				}
			}

			/// <summary>
			/// Puts the cursor back before the first element so the same enumerator can walk again.
			/// </summary>
			public void Reset()
			{
				position = -1;
			}

			/// <summary>
			/// Reading Current before the first MoveNext indexes -1 and throws
			/// IndexOutOfRangeException.
			/// </summary>
			public string Current { 
				get {
					return t.elements[position];
				} 
			}

			object IEnumerator.Current {
				get {
					return t.elements[position];
				} 
			}
		}
	}
}
