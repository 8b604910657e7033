using System;
using System.Collections;
using Rallato.Perio.Common;

namespace Rallato.Perio.Business
{
	#region ExamComparison class
	/// <summary>
	/// Summary description for ExamComparison.
	/// </summary>
	public class ExamComparison
	{
		private ToothComparison[] _teethComparisons;

		public ExamComparison(IPerioExam oldExam, IPerioExam newExam)
		{
			// 33 slots so positions 1–32 index directly. Slots not visited by the loop stay null.
			_teethComparisons = new ToothComparison[33];
			// Go through here and initialize both the teeth.
			ToothIter oldTeethIter = new ToothIter(oldExam);
			foreach (IPerioTooth tooth in oldTeethIter)
			{
				// The new exam is read at the same position, so both exams must index teeth by
				// ToothPosition.
				_teethComparisons[tooth.ToothPosition] = new ToothComparison(tooth, newExam[tooth.ToothPosition]);
			}
		}

		public ToothComparison this[int toothPosition] 
		{
			get
			{
				return _teethComparisons[toothPosition];
			}
			set
			{
				_teethComparisons[toothPosition] = value;
			}
		}
	}
	#endregion

	#region ReverseDateComparison class
	/// <summary>
	/// Summary description for ReverseDateComparison.
	/// </summary>
	public class ReverseDateComparison : IComparer 
	{
		/// <summary>
		/// Compares two dates so that the later date comes first.
		/// </summary>
		public int Compare(object x, object y) 
		{
			// Both arguments must be boxed DateTime values, or the cast throws.
			DateTime xBool = (DateTime)x;
			DateTime yBool = (DateTime)y;

			// Comparing y to x reverses the order, so sorting puts the latest date first.
			return yBool.CompareTo(xBool);
		}
				
	}
	#endregion
}
