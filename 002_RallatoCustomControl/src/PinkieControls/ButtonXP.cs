using System.Drawing;
using System.Windows.Forms;

namespace Rallato.CustomControl.PinkieControls
{
	/// <summary>
	/// A push button whose text placement is chosen by name; the hint is its tool tip.
	/// </summary>
	public class ButtonBase : Button
	{
		public enum Alignments { Center, Left, MiddleCenter, TopLeft }

		private Alignments m_textAlignment = Alignments.Center;
		private string m_hint = "";
		private ToolTip m_toolTip;

		public ButtonBase()
		{
			// The designers give these buttons a fully transparent back colour.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public Alignments TextAlignment
		{
			get { return m_textAlignment; }
			set
			{
				m_textAlignment = value;
				switch (value)
				{
					case Alignments.Left: TextAlign = ContentAlignment.MiddleLeft; break;
					case Alignments.TopLeft: TextAlign = ContentAlignment.TopLeft; break;
					default: TextAlign = ContentAlignment.MiddleCenter; break;
				}
			}
		}

		public string Hint
		{
			get { return m_hint; }
			set
			{
				m_hint = value ?? "";
				if (m_toolTip == null && m_hint.Length > 0)
					m_toolTip = new ToolTip();
				if (m_toolTip != null)
					m_toolTip.SetToolTip(this, m_hint);
			}
		}
	}

	/// <summary>
	/// The wizard's XP-style button: a ButtonBase drawn in a colour scheme.
	/// </summary>
	public class ButtonXP : ButtonBase
	{
		public enum Schemes { Blue }

		private Schemes m_scheme = Schemes.Blue;
		private bool m_defaultScheme = true;

		public Schemes Scheme
		{
			get { return m_scheme; }
			set { m_scheme = value; }
		}

		/// <summary>When true the button keeps the system's button colours.</summary>
		public bool DefaultScheme
		{
			get { return m_defaultScheme; }
			set
			{
				m_defaultScheme = value;
				UseVisualStyleBackColor = value;
			}
		}
	}
}
