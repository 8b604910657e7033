/*
 * Walks the teeth of an IPerioExam by position, from 1 through 32, and passes over any position
 * that the exam's ISkip reports as skipped. The class is its own enumerable and enumerator, so a
 * single cursor is shared by everything that enumerates the same instance. MoveNext must be called
 * before Current is read.
 */
namespace Rallato.Perio.Business
{
    using System;
    using System.Collections;
    using Rallato.Common.POAssist;
    using Rallato.Perio.Common;

    /// <summary>
    /// 
    /// </summary>
    public class ToothIter : IEnumerator, IEnumerable
    {
        /// <summary>
        /// The index starts at 0, so the first MoveNext lands on position 1.
        /// </summary>
        private byte _index;    //Index of the the next item
        private IPerioExam _exam;
        private ISkip _skip;
        #region consructor
        public ToothIter(Rallato.Perio.Common.IPerioExam exam)
        {
            _index = 0;
            _exam = exam;
            // The skip rules are taken from the exam once, here, and a null value stops
            // construction.
            ToSkip = exam.Skip;
            //THIS SHOULD NOT HAPPEN, IF IT DOES WE HAVE A BIG OBJECT
            // MANAGEMENT PROBLEM
            if (ToSkip == null)
            {
                throw new Exception("skip conditions null in ToothIter");
            }
        }
        #endregion
        //returns true if the tooth is not still there
        // any removal/skipping code goes here
        private bool ShouldSkip(byte toothPosition)
        {
            if (ToSkip == null)
            {
                return false;
            }
            
            if (ToSkip.ShouldSkip(toothPosition))
            {
                return true;
            }

            
            return false;
        }


        #region public interface
        public void Reset()
        {
            // After Reset, the next MoveNext starts again at position 1.
            _index = 0;
        }

        public object Current
        {
            // Current does no bounds check; it simply returns the exam's entry at the present
            // index.
            get { return _exam[_index]; }
        }

        private ISkip ToSkip
        {
            get { return _skip; }
            set { _skip = value; }
        }

        public bool MoveNext()
        {
            // Example: when positions 5 and 6 are skipped, MoveNext from 4 passes over both and
            // returns true at 7. From 32 it reaches 0x21 and returns false.
            _index++;
            
            if (_index == 0x21)
            {
                return false;
            }
            
            while (ShouldSkip(_index))
            {
                _index++;
                if (_index == 0x21)
                {
                    return false;
                }
            }
            
            return (true);
        }

        public IEnumerator GetEnumerator()
        {
            // GetEnumerator does not reset the cursor, so a new foreach over this instance
            // continues from the current position unless Reset is called first.
            return (this);
        }
        #endregion


    
   }
}
