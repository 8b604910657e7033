/*
 * Gathers the patient, provider and witness signatures for a questionnaire and writes them as XML.
 * The constructor loads a Signature for each positive ID and stores its name, short date and JPEG
 * image, plus the relation for the patient, as ResponseData entries in that signer's list.
 * WriteXml then writes one signature element, with a type attribute, for each list that exists.
 */
using System.Collections.Generic;
using System.Xml;
using Rallato.POAssist;

namespace Rallato.Questionnaire
{
	public class Signatures
	{
		List<ResponseData> m_PatientSignature;
		List<ResponseData> m_ProviderSignature;
		List<ResponseData> m_WitnessSignature;

		/// <summary>
		/// The getter creates an empty list on first access, so just reading the property makes
		/// WriteXml write an empty signature element for that type.
		/// </summary>
		public List<ResponseData> PatientSignature
		{
			get
			{
				if (m_PatientSignature == null)
					m_PatientSignature = new List<ResponseData>(4);
				return m_PatientSignature;
			}
			set
			{
				m_PatientSignature = value;
			}
		}
		public List<ResponseData> ProviderSignature
		{
			get
			{
				if (m_ProviderSignature == null)
					m_ProviderSignature = new List<ResponseData>(4);
				return m_ProviderSignature;
			}
			set
			{
				m_ProviderSignature = value;
			}
		}
		public List<ResponseData> WitnessSignature
		{
			get
			{
				if (m_WitnessSignature == null)
					m_WitnessSignature = new List<ResponseData>(4);
				return m_WitnessSignature;
			}
			set
			{
				m_WitnessSignature = value;
			}
		}

		public Signatures(int patientID, string relation, int providerID, int witnessID)
		{
			if (patientID > 0)
				AddNewSignature(patientID, PatientSignature, relation);

			if (providerID > 0)
				AddNewSignature(providerID, ProviderSignature, null);

			if (witnessID > 0)
				AddNewSignature(witnessID, WitnessSignature, null);
		}

		private void AddNewSignature(int ID, List<ResponseData> list, string relation)
		{
			Signature sig = new Signature(ID);
			// Entries go in name, date, image order, then relation when one is given, which fits
			// the initial capacity of four; the date text follows the current culture's short date
			// format.
			list.Add(new ResponseData("name", sig.SignerName, 0));
			list.Add(new ResponseData("date", sig.SignedDate.ToShortDateString(), 0));
			list.Add(new ResponseData("image", sig.GetSignatureBinaryData(System.Drawing.Imaging.ImageFormat.Jpeg), 0));
			if (relation != null)
				list.Add(new ResponseData("relation", relation, 0));
		}

		public void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("Signatures");
			WriteSignatureXml(xmlWriter, m_PatientSignature, "patient");
			WriteSignatureXml(xmlWriter, m_ProviderSignature, "provider");
			WriteSignatureXml(xmlWriter, m_WitnessSignature, "witness");
			xmlWriter.WriteEndElement();
		}

		private void WriteSignatureXml(XmlWriter xmlWriter, List<ResponseData> responses, string type)
		{
			// A list that was never created is skipped, so a signer whose ID was zero or negative
			// gets no element.
			if (responses != null)
			{
				xmlWriter.WriteStartElement("signature");
				//add attribute stating type, patient, witness or provider
				xmlWriter.WriteAttributeString("type", type);
				foreach (ResponseData response in responses)
					response.WriteXml(xmlWriter);
				xmlWriter.WriteEndElement();
			}
		}

		public void ReadXml(XmlReader xmlReader)
		{
			xmlReader.Read();
		}
	}
}
