/*
 * Holds practice-wide settings for the program: address and fiscal fields from a lazily created
 * PracticeRecord, flags read from the LEDGER and General settings sections through RegFuncs, the
 * business region taken from the machine's current region, and a cached month-end closeout date.
 * Each record getter creates the record on first use and reads from it, so the first property
 * touched after Clear or Refresh decides when a new record is made. Clear and Refresh drop both
 * cached values, and the events let listeners react when that happens.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Globalization;

using Rallato.Persist;

using Rallato.POAssist;
using Rallato.PORep.Practice;
using Rallato.PORep;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Shared;

using Pelnero.Tracing;
namespace Rallato.POAssist
{
	public class Practice : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging
	{
		/// <summary>
		/// Null means "not yet created"; every record-backed getter checks it first, and Clear and
		/// Refresh set it back to null.
		/// </summary>
		private PracticeRecord m_practice;
		private string m_zipcodeString;

		internal Practice() {}

		public string Title
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				return m_practice.Title;
			}
		}

		public string Street
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				return m_practice.Street;
			}
		}

		public string Street2
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				return m_practice.Street2;
			}
		}

		public string City
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				return m_practice.City;
			}
		}

		public string State
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				return m_practice.State;
			}
		}

		public string ZipCode
		{
			get
			{
				//Indicate the string has not been set.				
				m_zipcodeString = "";
				
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				// Reset to an empty string first, then overwritten on every call, so no earlier
				// formatting carries over.
				m_zipcodeString = m_practice.Zip;

				//If this is a US practice, break-up the zip into two.
				if (BusinessRegion == EBusinessRuleRegion.USA && m_zipcodeString.Length > 5)
				{
					m_zipcodeString = m_zipcodeString.Substring(0, 5) + "-" +									
									  m_zipcodeString.Substring(5);
				}
					
				return m_zipcodeString;
			}
		}

		public string Phone
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				return m_practice.Phone;
			}
		}

		public short FiscalMonth
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new PracticeRecord();
				}

				return m_practice.FiscalMonth;
			}
		}

		// Auto Prepay Allocation

		public bool AutoPrepayAllocationEnabled
		{
			get
			{
				// Only the exact string "1" enables allocation; a missing key falls back to "0"
				// and gives false.
				return RegFuncs.GetInfString("LEDGER", "ML_PrePayEnabled", "0") == "1" ? true : false;
			}
		}

		public string GetDefaultPrepayProviderId
		{
			get
			{
				return RegFuncs.GetInfString("LEDGER", "ML_PrePayProvider", "");
			}
		}

		public EToothNumberingSystem ToothNumberingSystem
		{
			get
			{
				// The stored integer is cast straight to the enum, and a missing setting gives 0.
				return (EToothNumberingSystem)RegFuncs.GetAppSettingsInt("General", "IntlToothNum", 0);
			}
			set
			{
				RegFuncs.WriteAppSettings("General", "IntlToothNum", (int)value);
			}
		}

		public EBusinessRuleRegion BusinessRegion
		{
			get
			{
				// Decided by the current region's three-letter ISO name on each call: "CAN" and
				// "AUS" map to their regions, and anything else is treated as USA.
				if (RegionInfo.CurrentRegion.ThreeLetterISORegionName == "CAN")
				{
					return EBusinessRuleRegion.Canada;
				}
				else if (RegionInfo.CurrentRegion.ThreeLetterISORegionName == "AUS")
				{
					return EBusinessRuleRegion.Australia;
				}
				else
				{
					return EBusinessRuleRegion.USA;
				}
			}
		}

		/// <summary>
		/// DateTime.MinValue marks "not fetched". If LegacyFuncs itself returns MinValue, the date
		/// is fetched again on every read.
		/// </summary>
		private DateTime m_lastMonthEndCloseout = DateTime.MinValue;
		public DateTime LastMonthEndCloseoutDate
		{
			get
			{
				if (m_lastMonthEndCloseout == DateTime.MinValue)
				{
					m_lastMonthEndCloseout = LegacyFuncs.LastMonthEndCloseDate();
				}

				return m_lastMonthEndCloseout;
			}
		}


		#region Event Methods

		private InfoChanged m_InfoChangedEvent;
		public event InfoChanged InfoChangedEvent
		{
            // Synchronized accessors lock on this instance, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_InfoChangedEvent += value;
			}

            [MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_InfoChangedEvent -= value;
			}
		}

		public void OnInfoChanged(POAEventArgs e)
		{
			if (m_InfoChangedEvent != null)
			{
				// Handlers receive a null sender rather than this object.
				m_InfoChangedEvent(null, e);
			}
		}

		public void Clear(bool FireClearEvent)
		{
			m_practice = null;
			m_lastMonthEndCloseout = DateTime.MinValue;

			if (FireClearEvent)
			{
				OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
			}
		}

		public void Refresh()
		{
			// Does the same reset as Clear, but always raises ObjectRefreshed instead of
			// ObjectCleared.
			m_practice = null;
			m_lastMonthEndCloseout = DateTime.MinValue;
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		private CancelablePOAssistEventHandler m_InfoChangingEvent;
		public event CancelablePOAssistEventHandler InfoChangingEvent
		{
            [MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_InfoChangingEvent += value;
			}

            [MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_InfoChangingEvent -= value;
			}
		}

		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			if (m_InfoChangingEvent != null)
			{
				m_InfoChangingEvent(this, e);
			}
		}
		#endregion
	}
}
