/*
 * Holds the items of a treatment presentation in one mixed list and maps that list to and from XML
 * through the XMLEngine attributes. Each typed list property splits the list by item type when it
 * is read and adds its items back into the single list when it is set, so reading XML rebuilds the
 * one list from the per-type lists. GenernateFromXML and XMLString wrap XLMGenerator for the two
 * directions. CaseDetailItem and PatientEdTopicInPresentationItem are item types that each carry a
 * position, a type and a description.
 */
using System;
using Rallato.XMLEngine;
namespace Rallato.POAssist.Progress.TxCases
{
	/// <summary>
	/// A collection of presentation items.
	/// </summary>
	[XMLDocument("PItems")]
	public class TxPresenterItems : System.Collections.Generic.List<TxPresentationItemBase>
	{
		/// <summary>
		/// The getter returns the collection itself, and the setter replaces the contents with a
		/// copy of the given list. The self check stops Clear from emptying the source before
		/// AddRange reads it, and null leaves the collection empty.
		/// </summary>
		public System.Collections.Generic.List<TxPresentationItemBase> Items
		{
			get { return this; }
			set
			{
				if(value == this)
					return;
				this.Clear();
				if(value != null)
					this.AddRange(value);
			}
		}

		/// <summary>
		/// Used for serialization of the casedetail items
		/// </summary>
		[XMLList("CaseD")]
		public System.Collections.Generic.List<CaseDetailItem> CaseDetailItems
		{
			get
			{
				// Each read builds a new list from the matching items in list order, so adding to
				// or removing from the returned list does not change this collection.
				System.Collections.Generic.List<CaseDetailItem> lst = new System.Collections.Generic.List<CaseDetailItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is CaseDetailItem)
						lst.Add(item as CaseDetailItem);
				}
				return lst;
			}
			set
			{
				// The setter appends rather than replaces: items already present by Contains are
				// skipped, and null is ignored. The other typed properties below follow the same
				// pattern for their own item type.
				if(value == null)
					return;
				foreach(CaseDetailItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}


		/// <summary>
		/// Used for serialization of the InsuranceBenefitItems
		/// </summary>
		[XMLList("InsuranceP")]
		public System.Collections.Generic.List<InsuranceBenefitItem> InsuranceBenefitItems
		{
			get
			{
				System.Collections.Generic.List<InsuranceBenefitItem> lst = new System.Collections.Generic.List<InsuranceBenefitItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is InsuranceBenefitItem)
						lst.Add(item as InsuranceBenefitItem);
				}
				return lst;
			}
			set
			{
				if(value == null)
					return;
				foreach(InsuranceBenefitItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Used for serialization of the InformedConsentItems
		/// </summary>
		[XMLList("InformedC")]
		public System.Collections.Generic.List<InformedConsentItem> InformedConsentItems
		{
			get
			{
				System.Collections.Generic.List<InformedConsentItem> lst = new System.Collections.Generic.List<InformedConsentItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is InformedConsentItem)
						lst.Add(item as InformedConsentItem);
				}
				return lst;
			}
			set
			{
				// Setting the same list twice adds nothing the second time, because items already
				// contained are skipped.
				if(value == null)
					return;
				foreach(InformedConsentItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Used for serialization of the ChartViewInPresentationItems
		/// </summary>
		[XMLList("ChartP")]
		public System.Collections.Generic.List<ChartViewInPresentationItem> ChartViewInPresentationItems
		{
			get
			{
				System.Collections.Generic.List<ChartViewInPresentationItem> lst = new System.Collections.Generic.List<ChartViewInPresentationItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is ChartViewInPresentationItem)
						lst.Add(item as ChartViewInPresentationItem);
				}
				return lst;
			}
			set
			{
				if(value == null)
					return;
				foreach(ChartViewInPresentationItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Used for serialization of the ArchViewInPresentationItems
		/// </summary>
		[XMLList("ArchP")]
		public System.Collections.Generic.List<ArchViewInPresentationItem> ArchViewInPresentationItems
		{
			get
			{
				System.Collections.Generic.List<ArchViewInPresentationItem> lst = new System.Collections.Generic.List<ArchViewInPresentationItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is ArchViewInPresentationItem)
						lst.Add(item as ArchViewInPresentationItem);
				}
				return lst;
			}
			set
			{
				if(value == null)
					return;
				foreach(ArchViewInPresentationItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Used for serialization of the ModelViewInPresentationItems
		/// </summary>
		[XMLList("ModelP")]
		public System.Collections.Generic.List<ModelViewInPresentationItem> ModelViewInPresentationItems
		{
			get
			{
				System.Collections.Generic.List<ModelViewInPresentationItem> lst = new System.Collections.Generic.List<ModelViewInPresentationItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is ModelViewInPresentationItem)
						lst.Add(item as ModelViewInPresentationItem);
				}
				return lst;
			}
			set
			{
				if(value == null)
					return;
				foreach(ModelViewInPresentationItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Used for serialization of the PatientEdTopicInPresentationItems
		/// </summary>
		[XMLList("PatientTopic")]
		public System.Collections.Generic.List<PatientEdTopicInPresentationItem> PatientEdTopicInPresentationItems
		{
			get
			{
				System.Collections.Generic.List<PatientEdTopicInPresentationItem> lst = new System.Collections.Generic.List<PatientEdTopicInPresentationItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is PatientEdTopicInPresentationItem)
						lst.Add(item as PatientEdTopicInPresentationItem);
				}
				return lst;
			}
			set
			{
				// Since each setter appends its own type, the rebuilt list is grouped by type in
				// the order the setters are called, not in the order the items had before writing.
				if(value == null)
					return;
				foreach(PatientEdTopicInPresentationItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Used for serialization of the IndPatientEdTopicInPresentationItems
		/// </summary>
		[XMLList("IndividualTopic")]
		public System.Collections.Generic.List<IndPatientEdTopicInPresentationItem> IndPatientEdTopicInPresentationItems
		{
			get
			{
				System.Collections.Generic.List<IndPatientEdTopicInPresentationItem> lst = new System.Collections.Generic.List<IndPatientEdTopicInPresentationItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is IndPatientEdTopicInPresentationItem)
						lst.Add(item as IndPatientEdTopicInPresentationItem);
				}
				return lst;
			}
			set
			{
				if(value == null)
					return;
				foreach(IndPatientEdTopicInPresentationItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Used for serialization of the ImageViewInInPresentationItems
		/// </summary>
		[XMLList("ImageP")]
		public System.Collections.Generic.List<ImageViewInInPresentationItem> ImageViewInInPresentationItems
		{
			get
			{
				System.Collections.Generic.List<ImageViewInInPresentationItem> lst = new System.Collections.Generic.List<ImageViewInInPresentationItem>();
				foreach(TxPresentationItemBase item in this)
				{
					if(item is ImageViewInInPresentationItem)
						lst.Add(item as ImageViewInInPresentationItem);
				}
				return lst;
			}
			set
			{
				// A null assignment leaves the collection unchanged.
				if(value == null)
					return;
				foreach(ImageViewInInPresentationItem item in value)
				{
					if(!Contains(item))
						Add(item);
				}
			}
		}

		/// <summary>
		/// Generates a presentation items object from
		/// the specified Xml.
		/// </summary>
		public static TxPresenterItems GenernateFromXML(string XMLString)
		{
			// A parse failure is written to the console and the method returns null, so the
			// exception does not propagate and callers must check the result.
			XLMGenerator gen = new XLMGenerator();
			TxPresenterItems pi = null;
			try
			{
				pi = (TxPresenterItems)gen.ToClass(typeof(TxPresenterItems), XMLString);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("Unable to parse XML for Presenter Items: " + ex.Message);
			}
			return pi;
		}


		public string XMLString
		{
			get
			{
				XLMGenerator gen = new XLMGenerator();
				// The whole collection is serialized on every read; nothing is cached.
				return gen.ToXML(this);
			}
		}
	}
	/// <summary>
	/// This item represents the caseDetails.
	/// </summary>
	[XMLDocument("PrItem")]
	public class CaseDetailItem : TxPresentationItemBase
	{
		/// <summary>
		/// The position is kept exactly as written to and read from XML; this class neither checks
		/// nor renumbers it.
		/// </summary>
		private int m_position;

		/// <summary>
		/// This property stores the position
		/// of this item.
		/// </summary>
		[XMLSingleNode("Position")]
		public int ItemPosition
		{
			get{return m_position;}
			set{m_position = value;}
		}



		/// <summary>
		/// This item type
		/// </summary>
		[XMLSingleNode("Type")]
		public ETxPresentationItemType ItemType
		{
			// The type is fixed to CaseDetails, and the empty setter discards any assigned value,
			// including one read from XML.
			get{return ETxPresentationItemType.CaseDetails;}
			set{}
		}

		/// <summary>
		/// A description of this item.
		/// </summary>
		[XMLSingleNode("Desc")]
		public string Description
		{
			get
			{
				// The description is always this constant text, so edits and XML values are not
				// kept.
				return "Case Detail";
			}
			set{}
		}
	}

	[XMLDocument("PrItem")]
	public class PatientEdTopicInPresentationItem : TxPresentationItemBase
	{
		private string topicID;
		private string topicDescription;

		public PatientEdTopicInPresentationItem(string topicid, string topicdescription)
		{
			topicID = topicid;
			topicDescription = topicdescription;
		}

		public PatientEdTopicInPresentationItem()
		{
			// The parameterless constructor fills both fields with placeholders, which are
			// replaced by properties set afterwards, for example during XML reading.
			topicID = "-1";
			topicDescription = "none";
		}
		
		private int m_position;

		/// <summary>
		/// This property stores the position
		/// of this item.
		/// </summary>
		[XMLSingleNode("Position")]
		public int ItemPosition
		{
			get{return m_position;}
			set{m_position = value;}
		}
		/// <summary>
		/// This item type
		/// </summary>
		[XMLSingleNode("Type")]
		public ETxPresentationItemType ItemType
		{
			// The type is fixed to PatientEducationTopic, and any assigned value is discarded.
			get{return ETxPresentationItemType.PatientEducationTopic;}
			set{}
		}

		/// <summary>
		/// A description of this item.
		/// </summary>
		[XMLSingleNode("Desc")]
		public string Description
		{
			// Unlike in CaseDetailItem, the description is stored, so it survives a round trip
			// through XML.
			get{return topicDescription;}
			set{topicDescription = value;}
		}

		[XMLSingleNode("TopicID")]
		public string TopicID
		{
			get{return topicID;}
			set{topicID = value;}
		}
	}
}
