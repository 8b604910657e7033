/*
 * Defines a dental provider record made of contact strings, an address, a type and an id. It also
 * has static helpers that map a tooth position to a quadrant and to a dentist's-view side. The
 * side helper derives its answer from the quadrant helper, so changing the quadrant ranges changes
 * the side result too.
 */
using System;
using Rallato.Perio.Common;
using DataType = System.UInt32;

namespace Rallato.Perio.Business
{
	#region DentalProvider class
	/// <summary>
	/// Summary description for DentalProvider.
	/// </summary>
	public class DentalProvider : IDentalProvider
	{
		public DentalProvider()
		{
			// Starts every provider with an empty Address, so reads such as Address.City work
			// without a null check. The setter can still replace or clear it.
			Address = new Rallato.Perio.Business.Address();
		}
		public string FullName
		{
			get
			{
				return fullName;
			}
			set
			{
				fullName = value;
			}
		}
		public string Phone
		{
			get
			{
				return phone;
			}
			set
			{
				phone = value;
			}
		}
		public IAddress Address
		{
			get
			{
				return address;
			}
			set
			{
				address = value;
			}
		}
		public string EMail
		{
			get
			{
				return eMail;
			}
			set
			{
				eMail = value;
			}
		}
		public string WebAddress
		{
			get
			{
				return webAddress;
			}
			set
			{
				webAddress = value;
			}
		}
		public string ShortName
		{
			get
			{
				return shortName;
			}
			set
			{
				shortName = value;
			}
		}
		public ProviderType Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
		public ProviderID ProviderId
		{
			get
			{
				return providerId;
			}
			set
			{
				providerId = value;
			}
		}
		private ProviderID providerId;
		private ProviderType type;
		private string shortName;
		private string webAddress;
		private string eMail;
		private IAddress address;
		private string phone;
		private string fullName;
	}
	#endregion
}

namespace Rallato.Perio.Common
{
	#region DentalToothInfo class
	/// <summary>
	/// Summary description for DentalToothInfo.
	/// </summary>
	public class DentalToothInfo
	{
		/// <summary>
		/// Checks the thresholds from the top down: 25 and up gives 4, 17 to 24 gives 3, 9 to 16
		/// gives 2, and anything lower, including 0, gives 1.
		/// </summary>
		public static int QuadrantFromToothPosition(byte toothPosition)
		{
			if(toothPosition >= 25)
				return 4;
			if(toothPosition >= 17)
				return 3;
			if(toothPosition >= 9)
				return 2;
			return 1;
		}

		public static DentistPOV DentistPOVSideFromToothPosition(byte toothPosition)
		{
			// Quadrants 1 and 4 map to Right, and 2 and 3 map to Left. For example, position 20
			// falls in quadrant 3 and yields Left.
			if( (QuadrantFromToothPosition(toothPosition) == 1) || (QuadrantFromToothPosition(toothPosition) == 4) )
				return DentistPOV.Right;
			else
				return DentistPOV.Left;
		}
	}
	#endregion
}
