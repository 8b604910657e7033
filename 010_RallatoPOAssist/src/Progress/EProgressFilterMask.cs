using System;

namespace Rallato.POAssist.Progress
{
	/// <summary>
	/// Mask used to narrow filter down to progress notes items. 
	/// </summary>
	[Flags]
	public enum EProgressFilterMask : int
	{
        /// <summary>
		///	No items are to be filtered.
		/// </summary>
		None					= 0,
        /// <summary>
		///	All items are to be filtered.
		/// </summary>
		All						= 0x7FFFFFFF,
		/// <summary>
		///	Mask to select conditions.
		/// </summary>
		Conditions				= 1,
		/// <summary>
		///	Mask to select periodontal exams.
		/// </summary>
		PerioExams				= 2,
		/// <summary>
		///	Mask to select progress notes.
		/// </summary>
		ProgressNotes			= 4,
		/// <summary>
		///	Mask to select clinical notes.
		/// </summary>
		ClinicalNotes			= 8,
		/// <summary>
		///	Mask to select completed work.
		/// </summary>
		Completed				= 16,
		/// <summary>
		///	Mask to select existing work.
		/// </summary>
		Existing				= 32,
		/// <summary>
		///	Mask to select other existing work.
		/// </summary>
		ExistingOther			= 64,
		/// <summary>
		/// Mask to select preauthorized work.
		/// </summary>
		PreAuth					= 256,
		/// <summary>
		/// Mask to select treatment plans.
		/// </summary>
		TreatmentPlan			= 512,
		/// <summary>
		///	Select procedures based.
		/// </summary>
		AllProcedureBased		= Conditions | Completed | Existing | ExistingOther 
									| TreatmentPlan | PreAuth
	}
	
}
