/*
 * Holds a postal address as five independent string properties, each wrapping a plain field with
 * no validation or normalisation. Every field is null until it is set.
 */
using System;
using System.Security.Cryptography; 
using Rallato.Perio.Common;
using DataType = System.UInt32;

namespace Rallato.Perio.Business
{
	#region Address class
	/// <summary>
	/// Summary description for Address.
	/// </summary>
	public class Address : IAddress
	{
		public string Line1
		{
			get
			{
				return line1;
			}
			set
			{
				line1 = value;
			}
		}
		public string Line2
		{
			get
			{
				return line2;
			}
			set
			{
				line2 = value;
			}
		}
		public string City
		{
			get
			{
				return city;
			}
			set
			{
				city = value;
			}
		}
		public string State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}
		public string Zip
		{
			get
			{
				return zip;
			}
			set
			{
				zip = value;
			}
		}

		/// <summary>
		/// Leaves all five fields null. DentalProvider creates an empty instance this way and fills
		/// the parts later.
		/// </summary>
		public Address()
		{
		}
		private string	zip;
		private string	state;
		private string	city;
		private string	line2;
		private string	line1;
	}
	#endregion
}
