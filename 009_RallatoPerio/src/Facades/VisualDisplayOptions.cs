/*
 * Keeps ten on/off display flags and lets callers read or write them one at a time by
 * DisplayOptions value, or all together as an int bitmask. GetAllDisplayOptions ORs the enum value
 * of every flag that is on into one int. SetAllDisplayOptions rebuilds every flag by testing that
 * int against each value. When each enum value is a separate bit, an int saved from one method can
 * be restored with the other.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// This class contains methods and properties that allow management of visual display options.
	/// </summary>
	public class VisualDisplayOptions : IVisualDisplayOptions
	{
		#region fields

		private bool _showBleeding;
		private bool _showSuppuration;
		private bool _showGingivalMargin;
		private bool _showClinicalAttachmentLevel;
		private bool _showMucogingivalJunction;
		private bool _showMobility;
		private bool _showFurcation;
		private bool _showProbingDepth;
		private bool _showData;
        /// <summary>
        /// Stored and reported under DisplayOptions.Visuals, unlike the other flags, which follow
        /// their Show names; true sets the Visuals bit.
        /// </summary>
        private bool _hideDisplay;

		#endregion

		#region constructor

		/// <summary>
		/// isGC sets the starting value of bleeding, suppuration, mucogingival junction, mobility
		/// and furcation. Gingival margin, attachment level and probing depth start on, and data
		/// and the Visuals flag start off. With isGC false, GetAllDisplayOptions returns the OR of
		/// GingivalMargin, ClinicalAttachmentLevel and ProbeDepth.
		/// </summary>
		public VisualDisplayOptions(bool isGC)
		{
			_showBleeding = isGC;
			_showSuppuration = isGC;
			_showGingivalMargin = true;
			_showClinicalAttachmentLevel = true;
			_showMucogingivalJunction = isGC;
			_showMobility = isGC;
			_showFurcation = isGC;
			_showProbingDepth = true;
			_showData = false;
            _hideDisplay = false;
		}

		#endregion constructor

		#region IVisualDisplayOptions interface methods

		/// <summary>
		/// Returns the flag for one enum value; a value with no case, such as a combination of
		/// bits, falls through the switch and gives false.
		/// </summary>
		public bool GetDisplayOption(DisplayOptions option)
		{
			bool returnvalue = false;

			switch(option)
			{
				case DisplayOptions.Bleeding:
					returnvalue = _showBleeding;
					break;
				case DisplayOptions.Suppuration:
					returnvalue = _showSuppuration;
					break;
				case DisplayOptions.GingivalMargin:
					returnvalue = _showGingivalMargin;
					break;
				case DisplayOptions.ClinicalAttachmentLevel:
					returnvalue = _showClinicalAttachmentLevel;
					break;
				case DisplayOptions.MucogingivalJunction:
					returnvalue = _showMucogingivalJunction;
					break;
				case DisplayOptions.Mobility:
					returnvalue = _showMobility;
					break;
				case DisplayOptions.Furcation:
					returnvalue = _showFurcation;
					break;
				case DisplayOptions.ProbeDepth:
					returnvalue = _showProbingDepth;
					break;
				case DisplayOptions.Data:
					returnvalue = _showData;
					break;
				case DisplayOptions.Visuals:
					returnvalue = _hideDisplay;
					break;
			}

			return returnvalue;
		}

		/// <summary>
		/// An option with no case leaves every flag unchanged.
		/// </summary>
		public void SetDisplayOption(DisplayOptions option, bool on)
		{
			switch(option)
			{
				case DisplayOptions.Bleeding:
					_showBleeding = on;
					break;
				case DisplayOptions.Suppuration:
					_showSuppuration = on;
					break;
				case DisplayOptions.GingivalMargin:
					_showGingivalMargin = on;
					break;
				case DisplayOptions.ClinicalAttachmentLevel:
					_showClinicalAttachmentLevel = on;
					break;
				case DisplayOptions.MucogingivalJunction:
					_showMucogingivalJunction = on;
					break;
				case DisplayOptions.Mobility:
					_showMobility = on;
					break;
				case DisplayOptions.Furcation:
					_showFurcation = on;
					break;
				case DisplayOptions.ProbeDepth:
					_showProbingDepth = on;
					break;
				case DisplayOptions.Data:
					_showData = on;
					break;
				case DisplayOptions.Visuals:
					_hideDisplay = on;
					break;
			}
		}

		/// <summary>
		/// Gets all the visual options to be displayed in a single int.
		/// </summary>
		public int GetAllDisplayOptions()
		{
			// With only bleeding and probing depth on, the result is (int)Bleeding |
			// (int)ProbeDepth; with every flag off it is 0.
			int retvalue = 0;
			if(_showBleeding)
				retvalue |= (int) DisplayOptions.Bleeding;

			if(_showSuppuration)
				retvalue |= (int) DisplayOptions.Suppuration;

			if(_showGingivalMargin)
				retvalue |= (int) DisplayOptions.GingivalMargin;

			if(_showClinicalAttachmentLevel)
				retvalue |= (int) DisplayOptions.ClinicalAttachmentLevel;

			if(_showMucogingivalJunction)
				retvalue |= (int) DisplayOptions.MucogingivalJunction;

			if(_showMobility)
				retvalue |= (int) DisplayOptions.Mobility;

			if(_showFurcation)
				retvalue |= (int) DisplayOptions.Furcation;

			if(_showProbingDepth)
				retvalue |= (int) DisplayOptions.ProbeDepth;

			if(_showData)
				retvalue |= (int) DisplayOptions.Data;

			if(_hideDisplay)
				retvalue |= (int) DisplayOptions.Visuals;

			return retvalue;
		}
			
		/// <summary>
		/// Checks to see if checkme bit is set.
		/// </summary>
		private bool IsMaskSet(DisplayOptions checkme, DisplayOptions mask)
		{
			// True when any bit is shared, so a multi-bit value passes if just one of its bits is
			// present.
			if( (mask & checkme) != 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Sets all the options from a single DisplayOptions bitmask.
		/// </summary>
		public void SetAllDisplayOptions(int options)
		{
			// Every flag is rewritten from this int, so a clear bit turns its option off, and bits
			// matching no option are ignored.
			DisplayOptions mask = (DisplayOptions) options;

			_showProbingDepth = IsMaskSet(mask, DisplayOptions.ProbeDepth);
			_showFurcation = IsMaskSet(mask, DisplayOptions.Furcation);
			_showMobility = IsMaskSet(mask, DisplayOptions.Mobility);
			_showMucogingivalJunction = IsMaskSet(mask, DisplayOptions.MucogingivalJunction);
			_showClinicalAttachmentLevel = IsMaskSet(mask, DisplayOptions.ClinicalAttachmentLevel);
			_showGingivalMargin = IsMaskSet(mask, DisplayOptions.GingivalMargin);
			_showSuppuration = IsMaskSet(mask, DisplayOptions.Suppuration);
			_showBleeding = IsMaskSet(mask, DisplayOptions.Bleeding);
			_showData = IsMaskSet(mask, DisplayOptions.Data);
			_hideDisplay = IsMaskSet(mask, DisplayOptions.Visuals);
		}

		#endregion
	}
}
