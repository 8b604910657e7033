/*
 * Holds the text lists shown in the visual-preference combo boxes, and a record of which
 * measurements are displayed. TempMockMeasurements packs the options into one int mask, one
 * DisplayOptions flag per option. Setters OR a flag in or mask it out, and getters test the flag
 * with AND. SetAllDisplayOptions replaces the whole mask, and GetAllDisplayOptions returns it.
 * Clone copies eight named flags from another IVisualDisplayOptions.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.VisualPreferencesNS
{
	/// <summary>
	///    Provides static string values that are represented in the combo boxes of the
	///    visual preferences tab of the preferences window. Some of them are returned
	///    on preference saves. 
	/// </summary>
	internal class DisplayStringTypes
	{
		////////////////////////////////////
		///  paint type combo box strings
		////////////////////////////////////
		public static readonly string[] PaintTypeStrings = {
				"3/4 Crown - Solid",
				"3/4 Crown - Hatched",
				"3/4 Crown - Outline",
				"Bridge - Solid",
				"Bridge - Hatched",
				"Bridge - Outline",
				"Bridge Retainer Crown - Solid",
				"Bridge Retainer Crown - Hatched",
				"Bridge Retainer Crown - Outline",
				"Crown - Solid",
				"Crown - Hatched",
				"Crown - Outline",
				"Denture - Solid",
				"Denture - Hatched",
				"Denture - Outline",
				"Impacted - Distal",
				"Impacted - Mesial",
				"Implant - Cylinder",
				"Implant - Blade",
				"Pins",
				"Posts",
				"Unerupted"
			};

		public static readonly string[] ShowMeasurementStrings = {
				"Bleeding",
				"Suppruation",
				"Gingival Margin",
				"Clinical Attachment Level",
				"Mucogingival Junction",
				"Mobility",
				"Furcation",
				"Probing Depth"
			};

		public static readonly string[] ToothStyleStrings = {
				"Shaded",
				"Light Shaded",
				"Shaded Grey",
				"Outline",
				"Colored Outline"
			};


	}





	/// <summary>
	/// Used to signify which measurements are going to displayed or just a means of
	/// storing which measurements are displayed.
	/// </summary>
	
	//TempMockMeasurements server to temporarily hold boolean values of visible values
	public class TempMockMeasurements : IVisualDisplayOptions
	{
		/// <summary>
		/// With no arguments every option reads false, because the mask starts at 0.
		/// </summary>
		public TempMockMeasurements(){}
		public TempMockMeasurements(bool bleeding,
									bool suppuration,
									bool gingivalMargin,
									bool clinicalAttachmentLevel,
									bool mucogingivalJunction,
									bool mobility,
									bool furcation,
									bool probingDepth)
		{
			// Each argument that is true adds its flag, so the mask ends as the OR of those flags.
			// Example: bleeding and furcation true, the rest false, give Bleeding | Furcation.
			SetDisplayOption(DisplayOptions.Bleeding, bleeding);
			SetDisplayOption(DisplayOptions.Suppuration, suppuration);
			SetDisplayOption(DisplayOptions.GingivalMargin, gingivalMargin);
			SetDisplayOption(DisplayOptions.ClinicalAttachmentLevel, clinicalAttachmentLevel);
			SetDisplayOption(DisplayOptions.MucogingivalJunction, mucogingivalJunction);
			SetDisplayOption(DisplayOptions.Mobility, mobility);
			SetDisplayOption(DisplayOptions.Furcation, furcation);
			SetDisplayOption(DisplayOptions.ProbingDepth, probingDepth);
		}

		public void Clone(IVisualDisplayOptions options)
		{
			// Copies the eight named flags one at a time through the other object's getter. Bits
			// outside these eight are neither copied nor cleared here.
			SetDisplayOption(DisplayOptions.Bleeding, options.GetDisplayOption(DisplayOptions.Bleeding));
			SetDisplayOption(DisplayOptions.Suppuration, options.GetDisplayOption(DisplayOptions.Suppuration));
			SetDisplayOption(DisplayOptions.GingivalMargin, options.GetDisplayOption(DisplayOptions.GingivalMargin));
			SetDisplayOption(DisplayOptions.ClinicalAttachmentLevel, options.GetDisplayOption(DisplayOptions.ClinicalAttachmentLevel));
			SetDisplayOption(DisplayOptions.MucogingivalJunction, options.GetDisplayOption(DisplayOptions.MucogingivalJunction));
			SetDisplayOption(DisplayOptions.Mobility, options.GetDisplayOption(DisplayOptions.Mobility));
			SetDisplayOption(DisplayOptions.Furcation, options.GetDisplayOption(DisplayOptions.Furcation));
			SetDisplayOption(DisplayOptions.ProbingDepth, options.GetDisplayOption(DisplayOptions.ProbingDepth));
		}

		public int GetAllDisplayOptions()
		{
			return m_Measurements;
		}

		public void SetDisplayOption(DisplayOptions option, bool on)
		{
			// Only the bits of this option change, and the other options keep their state. Turning
			// on a flag that is already set, or clearing one that is already clear, leaves the
			// mask as it was.
			if(on)
			{
				m_Measurements |= (int)option;
			}
			else
			{
				m_Measurements &= ~(int)option;
			}
		}

		public bool GetDisplayOption(DisplayOptions option)
		{
			// True when any bit of option is present in the mask, so a flag made of several bits
			// reads true when only part of it is set.
			return ((m_Measurements & (int)option) > 0);
		}

		public void SetAllDisplayOptions(int options)
		{
			// The mask is taken as given, without a check. Bits that match no named option are
			// kept and returned by GetAllDisplayOptions.
			m_Measurements = options;
		}

		private int m_Measurements;
	}
}
