/*
 * Translates grid keystrokes into calls on an injected navigator, returning true when a key was
 * handled and false otherwise. KeyPressed classifies a key as digit, letter, Control chord, Shift
 * chord or other key and hands it to the matching switch. Two flags carry state between
 * keystrokes: one adds ten to the next digit and one negates it, and both are cleared once that
 * digit is sent. InjectNavigator must run before any handled key arrives.
 */
using System;
using System.Windows.Forms;
using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
	/// <summary>
	/// PerioGridKeyHandler
	/// </summary>
	public class PerioGridKeyHandler : IPerioGridKeyHandler
	{
		/// <summary>
		/// Set by '/' or the keypad divide key; makes the next digit count as that digit plus ten.
		/// </summary>
		bool Plus10NextNumber = false;
		/// <summary>
		/// Set by keypad Add or by Shift with Oemplus; makes the next digit negative.
		/// </summary>
		bool NegativeNextNumber = false;

		private IMainNavigator _navigator;

		public PerioGridKeyHandler()
		{
		}

		public void InjectNavigator(IMainNavigator navigator)
		{
			_navigator = navigator;
		}
		
		/// <summary>
		/// KeyPressed
		/// </summary>
		public bool KeyPressed(Keys keyData)
		{
			// Order matters here. The range tests compare the whole key value, so a digit or
			// letter held with Control or Shift falls outside them and reaches the modifier
			// branches instead. A chord with both Control and Shift goes only to the Control
			// branch.
			if( KeysIsNumberKey( keyData ) )
			{
				return NumericKeyStruck( keyData );
			}
			if( KeysIsAlphaKey( keyData ) )
			{
				return AlphaKeyStruck( keyData );
			}
			if( (keyData & Keys.Control) != Keys.None )
			{
				return ControlPlusKeyStruck( keyData );
			}
			if( (keyData & Keys.Shift) != Keys.None )
			{
				return ShiftPlusKeyStruck( keyData );
			}
			if( OtherKeyStruck( keyData ) )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// KeysIsNumberKey
		/// </summary>
		private bool KeysIsNumberKey(Keys keyData)
		{
			return ( ( keyData >= Keys.D0 ) && ( keyData <= Keys.D9 ) )
				|| ( ( keyData >= Keys.NumPad0 ) && ( keyData <= Keys.NumPad9 ) );
		}

		/// <summary>
		/// Ten is added before negation, and both flags reset after sending. So '/', then keypad
		/// Add, then 3 sends -13, and the following digit is plain again.
		/// </summary>
		public void NumberStruck(int number)
		{
			if( true == Plus10NextNumber )
			{
				number += 10;
			}
			if( true == NegativeNextNumber )
			{
				number = -number;
			}
			_navigator.InputNumberToCurrentMeasurement(number);
			Plus10NextNumber = false;
			NegativeNextNumber = false;
		}

		/// <summary>
		/// NumericKeyStruck
		/// </summary>
		private bool NumericKeyStruck( Keys keyData )
		{
			// Top-row and keypad digits map to the same value.
			switch( keyData )
			{
				case Keys.NumPad0:
				case Keys.D0:
					NumberStruck( 0 );
					break;
				case Keys.NumPad1:
				case Keys.D1:
					NumberStruck( 1 );
					break;
				case Keys.NumPad2:
				case Keys.D2:
					NumberStruck( 2 );
					break;
				case Keys.NumPad3:
				case Keys.D3:
					NumberStruck( 3 );
					break;
				case Keys.NumPad4:
				case Keys.D4:
					NumberStruck( 4 );
					break;
				case Keys.NumPad5:
				case Keys.D5:
					NumberStruck( 5 );
					break;
				case Keys.NumPad6:
				case Keys.D6:
					NumberStruck( 6 );
					break;
				case Keys.NumPad7:
				case Keys.D7:
					NumberStruck( 7 );
					break;
				case Keys.NumPad8:
				case Keys.D8:
					NumberStruck( 8 );
					break;
				case Keys.NumPad9:
				case Keys.D9:
					NumberStruck( 9 );
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// KeysIsAlphaKey
		/// </summary>
		private bool KeysIsAlphaKey( Keys keyData )
		{
			return ( keyData >= Keys.A && keyData <= Keys.Z );
		}

		/// <summary>
		/// Letters without modifiers toggle flags or switch the entry mode; unlisted letters return
		/// false.
		/// </summary>
		public bool AlphaKeyStruck( Keys keyData )
		{
			switch( keyData )
			{
				case Keys.B:
					_navigator.ToggleBleeding();
					break;
				case Keys.S:
					_navigator.ToggleSuppuration();
					break;
				case Keys.L:
					_navigator.EnterBoneLossMode();
					break;
				case Keys.P:
					_navigator.EnterPlaqueMode();
					break;
				case Keys.M:
					_navigator.EnterMobilityMode();
					break;
				case Keys.F:
					_navigator.EnterFurcationMode();
					break;
				case Keys.R:
					_navigator.Resume();
					break;
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// ControlPlusKeyStruck
		/// </summary>
		private bool ControlPlusKeyStruck( Keys keyData )
		{
			switch( keyData )
			{
				case Keys.Left | Keys.Control:
					_navigator.NavigateLeftTooth();
					break;
				case Keys.Right | Keys.Control:
					_navigator.NavigateRightTooth();
					break;
				case Keys.Delete | Keys.Control:
					_navigator.ClearCurrentToothSide();
					break;
				// Control with either Up or Down toggles the arch rather than moving vertically.
				case Keys.Up | Keys.Control:
				case Keys.Down | Keys.Control:
					_navigator.ToggleArch();
					break;
				case Keys.B | Keys.Control:
					_navigator.SetBleedingAndSuppuration();
					break;
				default:
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// ShiftPlusKeyStruck
		/// </summary>
		private bool ShiftPlusKeyStruck( Keys keyData )
		{
			switch( keyData )
			{
				case Keys.Return | Keys.Shift:
					_navigator.NavigatePreviousInScript();
					break;
				case Keys.Tab | Keys.Shift:
					_navigator.NavigateLeft();
					break;
				// Shift with Oemplus sets the negate flag just as keypad Add does.
				case Keys.Oemplus | Keys.Shift:
					NegativeNextNumber = true;
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// OtherKeyStruck
		/// </summary>
		private bool OtherKeyStruck( Keys keyData )
		{
			switch( keyData )
			{
				case Keys.Return:
					_navigator.NavigateNextInScript( false );
					break;
				case Keys.Tab:
				case Keys.Right:
					_navigator.NavigateRight();
					break;
				// Backspace clears the current cell and then steps back one place in the script.
				case Keys.Back:
					_navigator.ClearCurrentCell();
					_navigator.NavigatePreviousInScript();
					break;
				case Keys.Left:
					_navigator.NavigateLeft();
					break;
				case Keys.Up:
					_navigator.NavigateUp();
					break;
				case Keys.Down:
					_navigator.NavigateDown();
					break;
				case Keys.Oemcomma:
					_navigator.ToggleBleeding();
					break;
				case Keys.Prior:
					_navigator.NavigatePreviousTooth();
					break;
				case Keys.Next:
					_navigator.NavigateNextTooth();
					break;
				case Keys.Delete:
					_navigator.ClearCurrentCell();
					break;
				case Keys.Decimal:
				case Keys.OemPeriod:
					_navigator.ToggleSuppuration();
					break;
				case Keys.Home:
					_navigator.GoToScriptBegin();
					break;
				case Keys.Divide:
				case Keys.OemQuestion:
					// These keys only arm a flag; nothing is sent until the next digit arrives.
					Plus10NextNumber = true;
					break;
				case Keys.Add:
					NegativeNextNumber = true;
					break;
				default:
					return false;
			}
			return true;
		}
	}
}
