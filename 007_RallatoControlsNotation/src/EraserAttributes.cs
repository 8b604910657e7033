/*
 * Holds one integer eraser size, with no checks on its value.
 */
using Microsoft.Ink;
using Infragistics.Shared;

namespace Rallato.Controls.Notation
{
	public class EraserAttributes
	{
		private int size;

		public int Size
		{
			get { return size; }
			set { size = value; }
		}
	}
}
