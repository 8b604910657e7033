/*
 * A ListView that raises OnSelectionChanging before a left click or a Home, End, Up or Down key
 * moves the selection, and lets the handler veto the move by returning false. Clicks are
 * intercepted as raw WM_LBUTTONDOWN messages and hit-tested at the packed coordinates; keys are
 * mapped to the item they would select. A veto swallows the message so the base ListView never
 * changes the selection.
 */
using System;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools
{
	public class NewListView : ListView
	{
		/// <summary>
		/// Splits a packed 32-bit value, e.g. 0x00500020 gives low 0x0020 (32) and high 0x0050
		/// (80).
		/// </summary>
		public static ushort LowWord(uint value)
		{
			return (ushort)(value & 0xffffU);
		}
		public static ushort HighWord(uint value)
		{
			return (ushort)(value >> 16);
		}

		public delegate bool SelectionChanging(ListViewItem a_previousItem, ListViewItem a_newItem);
		public event SelectionChanging OnSelectionChanging;

		const int WM_LBUTTONDOWN = 0x0201;
		const int WM_KEYDOWN = 0x0100;

		#region ListView methods

		protected override void WndProc(ref Message m)
		{
			int msg = m.Msg;

			switch (msg)
			{
				case WM_LBUTTONDOWN:
					if (this.OnSelectionChanging != null)
					{
						// A mouse message's LParam packs the client x coordinate in the low word
						// and y in the high word.
						int X = LowWord((uint)(int)m.LParam);
						int Y = HighWord((uint)(int)m.LParam);
						ListViewItem item = this.GetItemAt(X, Y);

						if (item != null)
						{
							ListViewItem previousSelection = null;
							// With zero or several items selected, previousSelection stays null
							// and the handler receives null as its first argument.
							if (this.SelectedItems.Count == 1)
							{
								previousSelection = this.SelectedItems[0];
							}
							// Clicking the item that is already selected raises no event and falls
							// through to normal processing.
							if (item != previousSelection)
							{
								if (this.OnSelectionChanging(previousSelection, item) == true)
								{
									m.Result = (IntPtr)1;
									base.WndProc(ref m);
								}
								else
								{
									// Not calling base.WndProc swallows the click, so the
									// selection stays unchanged.
									m.Result = (IntPtr)0;
								}
								return;
							}
						}
					}
					base.WndProc(ref m);
					break;

				default:
					base.WndProc(ref m);
					break;
			}

		}
		protected override bool ProcessKeyMessage(ref Message msg)
		{
			ListViewItem previousItem = null;
			ListViewItem newItem = null;

			if (this.SelectedItems.Count == 1)
			{
				previousItem = this.SelectedItems[0];
			}

			// Messages other than key-down map to Keys.None and take the default branch.
			switch (msg.Msg == WM_KEYDOWN ? (Keys)(int)msg.WParam : Keys.None)
			{
				case Keys.End: case Keys.Home: case Keys.Up: case Keys.Down:
					#region Handle Key Message if we need to
					if((bool)(this.Focused && Items.Count > 0))
					{
						switch((Keys)(int)msg.WParam)
						{
							case Keys.End:
								newItem = Items[Items.Count - 1];
								break;
							case Keys.Home:
								newItem = Items[0];
								break;
							case Keys.Up:
								// Up on the first item or Down on the last leaves newItem null, so
								// the key goes to the base with no event.
								if(previousItem != null && previousItem.Index > 0)
								{
									newItem = Items[previousItem.Index - 1];
								}
								break;
							case Keys.Down:
								if(previousItem != null && previousItem.Index < (Items.Count - 1))
								{
									newItem = Items[previousItem.Index + 1];
								}
								break;
							default:
								break;
						}
						// Key moves raise the event only when exactly one item was selected
						// beforehand.
						if(previousItem != null)
						{
							if(newItem != null)
							{
								if(previousItem != newItem && OnSelectionChanging != null)
								{
									if(OnSelectionChanging(previousItem, newItem))
									{
										return base.ProcessKeyMessage(ref msg);
									}
									else 
									{
										// Returning true marks the key as handled, so the base
										// never moves the selection.
										return true;
									}
								}
								else
								{
									return base.ProcessKeyMessage(ref msg);
								}
							}
						}
					}
					#endregion
					break;
				default:
					break;
			}
			return base.ProcessKeyMessage(ref msg);
		}
		#endregion
	}
}
