/*
 * The only state these arguments hold is the Cancel flag inherited from CancelEventArgs.
 */
using System.ComponentModel;

namespace Rallato.POAssist
{
	public class POAssistCancelEventArgs: CancelEventArgs
	{
		
		public POAssistCancelEventArgs ()
		{
		}
	}
}
