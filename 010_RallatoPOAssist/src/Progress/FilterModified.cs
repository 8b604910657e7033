using System;
namespace Rallato.POAssist.Progress
{
	/// <summary>
	/// Delegate for a filter that has just been modified.
	/// </summary>
	/// <param name="filter">Filter just modified.</param>
	/// <param name="e">Event arguments.</param>
	public delegate void FilterModified (ProgressFilter filter, POAEventArgs e);
	
}
