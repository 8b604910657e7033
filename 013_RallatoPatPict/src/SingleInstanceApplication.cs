namespace Rallato.PatPicture
{
	/// <summary>
	/// Runs Patient Picture once per user: a later start hands its arguments to the running
	/// window, which switches patient or closes.
	/// </summary>
	public class SingleInstanceApplication : Pelnero.SingleInstance.SingleInstanceApplication
	{
		public static readonly SingleInstanceApplication Application = new SingleInstanceApplication();
	}
}
