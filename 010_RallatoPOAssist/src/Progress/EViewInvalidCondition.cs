namespace Rallato.POAssist.Progress
{
	/// <summary>
	/// Enum determines what to display when there is no corresponding chart component.
	/// </summary>
	public enum EViewInvalidCondition
	{
		/// <summary>
		/// No items are to be displayed.
		/// </summary>
		DoNotView = 0,
		/// <summary>
		/// Work of condition is to be displayed instead.
		/// </summary>
		ViewWithExistingWork,
		/// <summary>
		/// Return condition instead of work.
		/// </summary>
		ViewWithConditions
	}
}
