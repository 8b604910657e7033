/*
 * Supplies a fixed list of letter-merge names, built once in the constructor in a set order and
 * handed out by the single getter.
 */
using System;
using System.Collections;
using Rallato.Common.Perio.Printing;
using Rallato.Perio.Facades;

namespace Rallato.Perio.Facades
{
	public class LetterMerge : ILetterMerge
	{
		ArrayList m_LeterMerges;

		public LetterMerge()
		{
			m_LeterMerges = new ArrayList();
			m_LeterMerges.Add("Insurance Consultant");
			m_LeterMerges.Add("Patient File");
			m_LeterMerges.Add("Patient Initial");
			m_LeterMerges.Add("Patient Progress");
			m_LeterMerges.Add("Patient Completion");
			m_LeterMerges.Add("Referring Dentist Initial");
			m_LeterMerges.Add("Referring Dentist Progress");
			m_LeterMerges.Add("Referring Dentist Completion");
		}

		#region ILetterMerge Members

		public ArrayList GetListOfLetterMerges()
		{
			// Returns the stored list itself rather than a copy, so a caller that adds or removes
			// items changes what later calls see.
			return m_LeterMerges;
		}

		#endregion
	}
}
