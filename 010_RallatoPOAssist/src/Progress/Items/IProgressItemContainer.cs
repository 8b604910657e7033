using System;
using Rallato.POAssist;
namespace Rallato.POAssist.Progress.Items
{
	/// <summary>
	/// Interface which reveals the basic properties for all items 
	/// in the progress note view.
	/// </summary>
	public interface IProgressItemContainer:IPatientRelatedDBAware
	{
		/// <summary>
		/// The unique identifier for the item in question.
		/// </summary>
		long UniqueIdentifier{get;}
		/// <summary>
		/// The user note for the item in question.
		/// </summary>
		string Note{get;}
		/// <summary>
		/// The date of the item in question.
		/// </summary>
		System.DateTime Date{get;}
		/// <summary>
		/// The provider for the item in question.
		/// </summary>
		string ProviderId{get;}
	}
}
