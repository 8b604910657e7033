namespace Rallato.Imaging
{
	/// <summary>
	/// Specialized Event Args class for filtering images
	/// </summary>
	public class ImageFilterArg
	{
		private bool _cancelFilter;

		/// <summary>
		/// The property is private, so this class carries no value that callers can read or set.
		/// </summary>
		private bool CancelFilter
		{
			get{return _cancelFilter;}
			set
			{
				_cancelFilter = value;
			}
		}
	}
}
