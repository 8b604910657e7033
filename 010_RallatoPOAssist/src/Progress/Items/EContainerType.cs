using System;
namespace Rallato.POAssist.Progress.Items
{
	/// <summary>
	/// The type of POA object being contained by a progress note item.
	/// </summary>
	internal enum EContainerType:byte
	{
		/// <summary>
		/// Undefined type.
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// A periodont exam.
		/// </summary>
		Perio,
		/// <summary>
		/// A procedure of some sort.
		/// </summary>
		Procedure,
		/// <summary>
		/// A patient referral.  This can be used to refer to condition, perioexam, procedure, etc.
		/// </summary>
		Referral,
		/// <summary>
		/// A clinical note container, with the implicit value 4 after Referral. The underlying type
		/// is byte, so any added values must stay below 256.
		/// </summary>
		ClinicalNote
	}
}
