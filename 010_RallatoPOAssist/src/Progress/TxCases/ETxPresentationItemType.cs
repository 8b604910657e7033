using System;
using Rallato.XMLEngine;
using System.Drawing;

namespace Rallato.POAssist.Progress.TxCases
{
	/// <summary>
	/// Enumerator identifies the type of each item in a given treatment presentation.
	/// </summary>
	public enum ETxPresentationItemType:byte
	{
        /// <summary>
		/// Image of the mouth.
		/// </summary>
		ArchView,
        /// <summary>
		/// Image of a model.
		/// </summary>
		ModelView,
        /// <summary>
		/// Image of chartview.
		/// </summary>
        ChartView,
        /// <summary>
		/// Most recent image in series.
		/// </summary>
		ImageMostRecent,
        /// <summary>
		/// Image of series of cropped areas.
		/// </summary>
		ImageAffectedTeeth,
        /// <summary>
		/// Treatment case details.
		/// </summary>
		CaseDetails,
        /// <summary>
		/// Informed consent.
		/// </summary>
		InformedConsent,
        /// <summary>
		/// Patient's insurance benefits.
		/// </summary>
		InsuranceBenefit,
        /// <summary>
		/// Image Patient education topic.
		/// </summary>
		PatientEducationTopic,
        /// <summary>
		/// Indivisual patient Education Topic.
		/// </summary>
		IndPatientEducationTopic,
		/// <summary>
		/// Image.
		/// </summary>
		Image
	}

	/// <summary>
	/// POA Assist object defines a base type for items in a PresentationTxCase's Items collection.
	/// </summary>
	public interface TxPresentationItemBase
	{
        /// <summary>
		/// The position of the item in a collection of items.
		/// </summary>
		[Rallato.XMLEngine.XMLSingleNodeAttributeAttribute("Position")]
		int ItemPosition{get;}
        /// <summary>
		/// The type of presentation item.
		/// </summary>
		ETxPresentationItemType ItemType{get;}
        /// <summary>
		/// Localized description of the item.
		/// </summary>
		string Description{get;}
	}
}
