/*
 * Holds one stored ink preset: a Win32 color integer plus byte indexes into the thickness and tip
 * lists. NotationSettings reads, edits and writes five of these as comma-separated strings.
 */
namespace Rallato.Controls.Notation
{
	public class InkSettingsDefaults
	{
		/// <summary>
		/// Parameter order is color, thickness, tip; callers in NotationSettings pass color 0 and
		/// let ReadInkSettings supply the real color later.
		/// </summary>
		public InkSettingsDefaults(int color, byte thickness, byte tip)
		{
			m_color = color;
			m_thicknessPos = thickness;
			m_tipPos = tip;
		}

		private byte m_thicknessPos;
		public byte ThicknessPos
		{
			get { return m_thicknessPos; }
			set { m_thicknessPos = value; }
		}

		private byte m_tipPos;
		public byte TipPos
		{
			get { return m_tipPos; }
			set { m_tipPos = value; }
		}

		private int m_color;
		public int Color
		{
			get { return m_color; }
			set { m_color = value; }
		}
	}

}
