/*
 * Maps a TxCaseLink_dat row that ties up to four treatment cases together through TxCaseId1 to
 * TxCaseId4, with change-tracked setters that mark the record Dirty only on a real change. The
 * static query finds every link row naming a given case in any of the four slots, on the caller's
 * connection when one is given.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.TreatmentPlan
{
	/// <summary>
	/// A set of up to four alternate treatment cases, with the recommended one and the set's colour.
	/// </summary>
	[TableMapping("TxCaseLink_dat")]
	public class TxCaseCaseLinkRecord : Persistent
	{
		private int m_caseLinkId;
		private int m_txCaseId1;
		private int m_txCaseId2;
		private int m_txCaseId3;
		private int m_txCaseId4;
		private int m_recommendedId;
		private int m_color;

		/// <summary>
		/// Only the empty constructor is declared; there is no load by key here.
		/// </summary>
		public TxCaseCaseLinkRecord()
		{
		}

		[ColumnMapping("CaseLinkId")]
		[AutoNumber]
		public int CaseLinkId
		{
			get { return m_caseLinkId; }
			set
			{
				if (m_caseLinkId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_caseLinkId = value;
				}
			}
		}

		[ColumnMapping("TxCaseId1")]
		public int TxCaseId1
		{
			get { return m_txCaseId1; }
			set
			{
				if (m_txCaseId1 != value)
				{
					Dirty = true;
					m_txCaseId1 = value;
				}
			}
		}

		[ColumnMapping("TxCaseId2")]
		public int TxCaseId2
		{
			get { return m_txCaseId2; }
			set
			{
				if (m_txCaseId2 != value)
				{
					Dirty = true;
					m_txCaseId2 = value;
				}
			}
		}

		[ColumnMapping("TxCaseId3")]
		public int TxCaseId3
		{
			get { return m_txCaseId3; }
			set
			{
				if (m_txCaseId3 != value)
				{
					Dirty = true;
					m_txCaseId3 = value;
				}
			}
		}

		[ColumnMapping("TxCaseId4")]
		public int TxCaseId4
		{
			get { return m_txCaseId4; }
			set
			{
				if (m_txCaseId4 != value)
				{
					Dirty = true;
					m_txCaseId4 = value;
				}
			}
		}

		[ColumnMapping("RecommendedId")]
		public int RecommendedId
		{
			get { return m_recommendedId; }
			set
			{
				if (m_recommendedId != value)
				{
					Dirty = true;
					m_recommendedId = value;
				}
			}
		}

		[ColumnMapping("Color")]
		public int Color
		{
			get { return m_color; }
			set
			{
				if (m_color != value)
				{
					Dirty = true;
					m_color = value;
				}
			}
		}

		public static EntityCollection LoadByCaseId(Connection connection, int caseId)
		{
			// The parameter is tested against all four columns, so a case stored in TxCaseId3
			// matches just as one in TxCaseId1 does. A null connection makes a fresh one from a
			// Manager.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(TxCaseCaseLinkRecord), "WHERE ? IN (`TxCaseId1`, `TxCaseId2`, `TxCaseId3`, `TxCaseId4`)", caseId);
		}
	}
}
