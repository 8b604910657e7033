/*
 * Holds a fixed palette of ten colors. TreatmentCases uses it to pick a color for a new alternate
 * case set, and GetCaseVisitColor maps visit numbers onto it.
 */
using System;
using System.Drawing;

namespace Rallato.POAssist.Progress.TxCases
{
	internal sealed class Helpers
	{

		#region non-creatable
		/// <summary>
		/// The private constructor means the class is only used through its static members.
		/// </summary>
		private Helpers(){}
		#endregion

		#region private members
		private static Color KellyGreen= Color.FromArgb(0,153,0);
		private static Color DeepRed = Color.FromArgb(204,0,0);
		private static Color LemonYellow =Color.FromArgb(255,255,0);
		private static Color RoyalBlue = Color.FromArgb(0,0,255);
		private static Color TangerineOrange = Color.FromArgb(255,153,0);
		private static Color Pink = Color.FromArgb(255,51,153);
		private static Color LightBlue= Color.FromArgb(102,153,255);
		private static Color MintGreen=Color.FromArgb(0,255,133);
		private static Color BrightPurple=Color.FromArgb(153,0,153);
		private static Color LightBrown=Color.FromArgb(153,102,51);
		/// <summary>
		/// Order matters: NextAvailableLinkColor hands out the first color in this order that no
		/// set uses.
		/// </summary>
		private static Color[] m_linkColors=new Color[]{KellyGreen,DeepRed,LemonYellow,RoyalBlue
														   ,TangerineOrange,Pink,LightBlue,MintGreen,
														   BrightPurple,LightBrown};
		#endregion
		
		#region internal interface


		internal static Color[] LinkColors
		{
			get{return m_linkColors;}
		}
		/// <summary>
		/// Returns one of the available link colors based on the visitNumber given.
		/// </summary>
		internal static Color GetCaseVisitColor(short visitNumber)
		{
			// Visit 0 gets white. Other visits cycle through the palette: visit 1 maps to index 0,
			// and visit 11 maps to index (11-1) % 10 = 0 again.
			if (visitNumber==0)
			{
				return Color.White;
			} 
			return m_linkColors[(visitNumber-1) % m_linkColors.Length];
		}

		#endregion




		
	}
}
