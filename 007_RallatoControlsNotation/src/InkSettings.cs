/*
 * Pairs a display label with a byte position; NotationSettings builds small arrays of these and
 * indexes them to turn stored thickness and tip numbers into text.
 */
using Microsoft.Ink;
using Infragistics.Shared;


namespace Rallato.Controls.Notation
{
	public class InkSettings
	{
		public InkSettings( string desc, byte pos)
		{
			m_description = desc;
			m_position = pos;
		}

		private string m_description;
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		private byte m_position;
		public byte Position
		{
			get { return m_position; }
			set { m_position = value; }
		}
	}
}
