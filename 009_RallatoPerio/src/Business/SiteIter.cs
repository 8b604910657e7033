using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.Business
{
	/// <summary> SiteIter
	/// options:
	/// 1 iterate through whole mouth, from tooth[1] sites[0] to tooth[32] sites[5].  The current of this enumerator is an ISite object
	/// 2 iterate through tooth from 0 to 5.  Current is an Isite object
	/// 3 iterate entire mouth checking skiping tooth positions.  Current is an ISite object.
	/// </summary>
	public class SiteIter:System.Collections.IEnumerator, System.Collections.IEnumerable
	{
		#region properties
		private IterType _iterType;
		private ISkip _skip; 
		private short _siteIndex;
		private byte _toothIndex;
		private IPerioExam _exam;
		private IPerioTooth _tooth;
		private int _sextant;
		#endregion

		private enum IterType
		{
			ExamIterator,
			ToothIterator,
			SextantIterator
		}
		/// <summary>
		/// Whole-mouth iteration depends on the exam's Skip conditions, and construction throws
		/// when they are null.
		/// </summary>
		public SiteIter(IPerioExam exam)
		{
			InitIterator(exam);
			_iterType = IterType.ExamIterator;
			if((_skip == null))
				throw(new Exception("skip conditions null in Exam SiteIter"));
		}
		/// <summary>
		/// Sextant iteration also applies the skip conditions and additionally passes over any
		/// tooth whose Sextant differs from the one given.
		/// </summary>
		public SiteIter(IPerioExam exam, int sextant)
		{
			InitIterator(exam);
			_iterType = IterType.SextantIterator;
			_sextant = sextant;
			if((_skip == null))
				throw(new Exception("skip conditions null in Sextant SiteIter."));
		}

		private void InitIterator(IPerioExam exam)
		{
			this.Reset();
			_exam = exam;	
			_skip = exam.Skip;
		}

		public SiteIter(IPerioTooth tooth)
		{
			// A single-tooth iterator never skips, because _skip is null and ShouldSkipTooth
			// returns false immediately.
			Reset();
			_tooth = tooth;
			_iterType = IterType.ToothIterator;
			_skip = null;
		}

		private bool ShouldSkipTooth(byte toothPosition)
		{
			if(_skip == null)
				return false;
			if (_skip.ShouldSkip(toothPosition) )
				return true;
			// else if this is a sextant iteratior, and not the correct sextant
			if(_iterType == IterType.SextantIterator && _sextant != _exam[toothPosition].Sextant)
				return true;

			return false;
		}
		#region IEnumerator Members
		public void Reset()
		{
			// _siteIndex starting at -1 since this is a preincrement operator in MoveNext.
			_siteIndex = -1;
			// Tooth positions start at 1 because the whole-mouth walk uses the exam's tooth
			// positions starting from 1.
			_toothIndex = 1;
		}

		/// <summary>
		/// Current is valid only after MoveNext has returned true, because before that the site
		/// index is -1.
		/// </summary>
		public object Current
		{
			get
			{
				if(_iterType == IterType.ExamIterator || _iterType == IterType.SextantIterator)
					return _exam[_toothIndex].GetSite((SiteLocationDentistPOV)_siteIndex);
				else if(_iterType == IterType.ToothIterator)
					return _tooth.GetSite((SiteLocationDentistPOV)_siteIndex);
				else
					return null;
			}
		}

		public bool MoveNext()
		{
			// move to next site in the tooth
			_siteIndex++;	
			// When the site index reaches Max, an exam or sextant walk wraps to site 0 of the next
			// tooth, while a tooth walk ends.
			if(_siteIndex == (int)SiteLocationDentistPOV.Max)
			{
				if( (_iterType == IterType.ExamIterator) || (_iterType == IterType.SextantIterator) )
				{
					_siteIndex = 0;
					_toothIndex++;	
				}
				else if(_iterType == IterType.ToothIterator)
					return false;
			}			

			// The first tooth is checked against the skip rules only here, after the first
			// MoveNext. Reset never advances past a skipped first tooth on its own.
			if((_iterType == IterType.ExamIterator) || (_iterType == IterType.SextantIterator) )
				if(_toothIndex == (byte)ToothPosition.Max)
					return false;

			// check to see if we need to skip this tooth
			if((_iterType == IterType.ExamIterator) || (_iterType == IterType.SextantIterator) )
				while(ShouldSkipTooth(_toothIndex))
				{
					// The skip loop keeps the site index, which is 0 whenever the tooth has just
					// changed, so each kept tooth starts at its first site.
					_toothIndex++;
					if(_toothIndex == (byte)ToothPosition.Max)
						return false;
				}
			return true;
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// The iterator returns itself, so a second foreach over the same instance continues from
		/// its current state, and Reset must be called first to start the walk again.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return this;
		}

		#endregion
	}
}
