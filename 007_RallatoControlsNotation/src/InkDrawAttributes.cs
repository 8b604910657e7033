using System;
using Microsoft.Ink;
using Infragistics.Shared;


namespace Rallato.Controls.Notation
{
	/// <summary>
	/// Plain holder of stroke drawing attributes; no setter validates or converts its values.
	/// </summary>
	public class InkDrawAttributes
	{	
		// width of the pen
		private float m_width;
		public float Width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		// height of the pen
		private float m_height;
		public float Height
		{
			get { return m_height; }
			set { m_height = value; }
		}
	
		// type of the tip of the pen
		public int m_penTip;
		public int Pentip
		{
			get { return m_penTip; }
			set { m_penTip = value; }
		}

		// color of the stroke
		private Single m_color;
		/// <summary>
		/// Stored as a Single, unlike InkSettingsDefaults.Color, which keeps the Win32 color as an
		/// int.
		/// </summary>
		public Single Color
		{
			get { return m_color; }
			set { m_color = value; }
		}
	
		private Int64 m_transparency;
		public Int64 Transparency
		{
			get { return m_transparency; }
			set { m_transparency = value; }
		}

		private bool m_antiAliased;
		public bool AntiAliased
		{
			get { return m_antiAliased; }
			set { m_antiAliased = value; }
		}

		// Is this ink drawn with FitToCurve ?
		bool m_fitToCurve;
		/// <summary>
		/// Each accessor reads or writes its backing field with no side effects, so the order of
		/// assignment does not matter.
		/// </summary>
		public bool FitToCurve
		{
			get { return m_fitToCurve; }
			set { m_fitToCurve = value; }
		}
	}
}
