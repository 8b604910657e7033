/*
 * Holds the practice contact fields and form style for a questionnaire's XML, each stored as a
 * ResponseData under its own key. The constructor fills most fields from the cached practice
 * record and sets Style to a placeholder. Clear removes everything except Style, and WriteXml
 * writes only the fields that are not null, inside one GeneralInfo element.
 */
using System.Xml;
using Rallato.POAssist;
namespace Rallato.Questionnaire
{
	public class GeneralInfo
	{
		/// <summary>
		/// A null field is left out of the XML; Website and Email stay null after construction
		/// until they are assigned.
		/// </summary>
		ResponseData m_Style;
		ResponseData m_Doctor;
		ResponseData m_Website;
		ResponseData m_Email;

		ResponseData m_Phone;
		ResponseData m_Street1;
		ResponseData m_Street2;
		ResponseData m_City;
		ResponseData m_State;
		ResponseData m_Zip;

		public GeneralInfo()
		{
			Style = "[None]";
			Doctor = RallatoSysCache.Practice.Title;
			Phone = RallatoSysCache.Practice.Phone;
			Street1 = RallatoSysCache.Practice.Street;
			Street2 = RallatoSysCache.Practice.Street2;
			City = RallatoSysCache.Practice.City;
			State = RallatoSysCache.Practice.State;
			Zip = RallatoSysCache.Practice.ZipCode;
		}

		/// <summary>
		/// Leaves m_Style in place, so a cleared object still writes its style; ClearGeneralInfo
		/// assigns Style again right after calling this.
		/// </summary>
		public void Clear()
		{
			m_Doctor = null;
			m_Phone = null;
			m_Street1 = null;
			m_Street2 = null;
			m_City = null;
			m_State = null;
			m_Zip = null;
			m_Website = null;
			m_Email = null;			
		}

		#region Proprties
		/// <summary>
		/// Each setter wraps the value in a new ResponseData under a fixed lowercase key; assigning
		/// null still creates one, so the field is still written, whereas Clear nulls the field and
		/// omits it.
		/// </summary>
		public string Style
		{
			get { return m_Style == null ? null : m_Style.Value; }
			set { m_Style = new ResponseData("style", value, 0); }
		}
		public string Doctor
		{
			get { return m_Doctor == null ? null : m_Doctor.Value; }
			set { m_Doctor = new ResponseData("doctor", value, 0); }
		}
		public string Website
		{
			get { return m_Website == null ? null : m_Website.Value; }
			set { m_Website = new ResponseData("website", value, 0); }
		}
		public string Email
		{
			get { return m_Email == null ? null : m_Email.Value; }
			set { m_Email = new ResponseData("email", value, 0); }
		}

		public string Phone
		{
			get { return m_Phone == null ? null : m_Phone.Value; }
			set { m_Phone = new ResponseData("phone", value, 0); }
		}
		public string Street1
		{
			get { return m_Street1 == null ? null : m_Street1.Value; }
			set { m_Street1 = new ResponseData("street1", value, 0); }
		}
		public string Street2
		{
			get { return m_Street2 == null ? null : m_Street2.Value; }
			set { m_Street2 = new ResponseData("street2", value, 0); }
		}

		public string City
		{
			get { return m_City == null ? null : m_City.Value; }
			set { m_City = new ResponseData("city", value, 0); }
		}
		public string State
		{
			get { return m_State == null ? null : m_State.Value; }
			set { m_State = new ResponseData("state", value, 0); }
		}
		public string Zip
		{
			get { return m_Zip == null ? null : m_Zip.Value; }
			set { m_Zip = new ResponseData("zip", value, 0); }
		}
		#endregion

		/// <summary>
		/// Children are written in this fixed order whatever the order of assignment: style,
		/// doctor, website, email, phone, street1, street2, city, state, zip.
		/// </summary>
		public void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("GeneralInfo");
			if (m_Style != null)
				m_Style.WriteXml(xmlWriter);
			if (m_Doctor != null)
				m_Doctor.WriteXml(xmlWriter);
			if (m_Website != null)
				m_Website.WriteXml(xmlWriter);
			if (m_Email != null)
				m_Email.WriteXml(xmlWriter);
			if (m_Phone != null)
				m_Phone.WriteXml(xmlWriter);
			if (m_Street1 != null)
				m_Street1.WriteXml(xmlWriter);
			if (m_Street2 != null)
				m_Street2.WriteXml(xmlWriter);
			if (m_City != null)
				m_City.WriteXml(xmlWriter);
			if (m_State != null)
				m_State.WriteXml(xmlWriter);
			if (m_Zip != null)
				m_Zip.WriteXml(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		public void ReadXml(XmlReader xmlReader)
		{
			xmlReader.Read();
		}
	}
}
