// Stand-in for Infragistics.Win.Misc (NetAdvantage for WinForms): UltraButton, UltraGroupBox, UltraLabel and UltraDropDownButton on the WinForms Button, GroupBox and Label.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.Misc
{
	public enum GroupBoxBorderStyle
	{
		Default,
		None
	}

	public enum SplitButtonDisplayStyle
	{
		Default,
		DropDownButtonOnly
	}

	public class UltraButton : Button
	{
	}

	/// <summary>
	/// A GroupBox that can hide its frame.
	/// </summary>
	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		private GroupBoxBorderStyle m_borderStyle;
		private bool m_supportThemes = true;

		public GroupBoxBorderStyle BorderStyle
		{
			get
			{
				return m_borderStyle;
			}
			set
			{
				m_borderStyle = value;
				Invalidate();
			}
		}

		public bool SupportThemes
		{
			get
			{
				return m_supportThemes;
			}
			set
			{
				m_supportThemes = value;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// With no border the frame and caption are not drawn, only the background.
			if (m_borderStyle != GroupBoxBorderStyle.None)
			{
				base.OnPaint(e);
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>
	/// A Label that takes its alignment and colours from an Appearance.
	/// </summary>
	public class UltraLabel : Label
	{
		private Appearance m_appearance;

		public UltraLabel()
		{
			Appearance = new Appearance();
		}

		public Appearance Appearance
		{
			get
			{
				return m_appearance;
			}
			set
			{
				Appearance.Hook(ref m_appearance, value ?? new Appearance(), OnAppearanceChanged);
				ApplyAppearance();
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			ApplyAppearance();
		}

		private void ApplyAppearance()
		{
			switch (m_appearance.TextHAlign)
			{
				case HAlign.Left:
					TextAlign = ContentAlignment.TopLeft;
					break;
				case HAlign.Center:
					TextAlign = ContentAlignment.TopCenter;
					break;
				case HAlign.Right:
					TextAlign = ContentAlignment.TopRight;
					break;
			}
			if (!m_appearance.ForeColor.IsEmpty)
			{
				ForeColor = m_appearance.ForeColor;
			}
			if (!m_appearance.BackColor.IsEmpty)
			{
				BackColor = m_appearance.BackColor;
			}
		}
	}

	/// <summary>
	/// A Button that shows the popup PopupItemKey of its PopupItemProvider under itself when
	/// clicked. The Appearance image is drawn on the button.
	/// </summary>
	public class UltraDropDownButton : Button
	{
		private Appearance m_appearance;
		private UIElementButtonStyle m_buttonStyle;
		private Size m_imageSize = new Size(16, 16);
		private string m_popupItemKey;
		private UltraToolbarsManager m_popupItemProvider;
		private SplitButtonDisplayStyle m_style;
		private DefaultableBoolean m_useOsThemes;
		private ToolStripDropDown m_openPopup;

		public UltraDropDownButton()
		{
			Appearance = new Appearance();
		}

		public Appearance Appearance
		{
			get
			{
				return m_appearance;
			}
			set
			{
				Appearance.Hook(ref m_appearance, value ?? new Appearance(), OnAppearanceChanged);
				ApplyAppearance();
			}
		}

		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return m_buttonStyle;
			}
			set
			{
				m_buttonStyle = value;
			}
		}

		/// <summary>
		/// The size the Appearance image is drawn at.
		/// </summary>
		public Size ImageSize
		{
			get
			{
				return m_imageSize;
			}
			set
			{
				m_imageSize = value;
				ApplyAppearance();
			}
		}

		public string PopupItemKey
		{
			get
			{
				return m_popupItemKey;
			}
			set
			{
				m_popupItemKey = value;
			}
		}

		public UltraToolbarsManager PopupItemProvider
		{
			get
			{
				return m_popupItemProvider;
			}
			set
			{
				m_popupItemProvider = value;
			}
		}

		public SplitButtonDisplayStyle Style
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}

		public DefaultableBoolean UseOsThemes
		{
			get
			{
				return m_useOsThemes;
			}
			set
			{
				m_useOsThemes = value;
			}
		}

		/// <summary>
		/// Closes the popup opened by this button, if it is open.
		/// </summary>
		public void CloseUp()
		{
			if (m_openPopup != null)
			{
				ToolStripDropDown popup = m_openPopup;
				m_openPopup = null;
				if (!popup.IsDisposed)
				{
					popup.Close();
				}
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (m_popupItemProvider != null && !string.IsNullOrEmpty(m_popupItemKey))
			{
				m_openPopup = m_popupItemProvider.ShowPopup(m_popupItemKey, this, new Point(0, Height));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// A small arrow at the right marks the button as a drop-down.
			int x = Width - 10;
			int y = Height / 2 - 1;
			using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
			{
				e.Graphics.FillPolygon(brush, new Point[] { new Point(x, y), new Point(x + 6, y), new Point(x + 3, y + 3) });
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			ApplyAppearance();
		}

		private void ApplyAppearance()
		{
			Image image = m_appearance.ResolveImage(null);
			if (image != null && !m_imageSize.IsEmpty && image.Size != m_imageSize)
			{
				image = new Bitmap(image, m_imageSize);
			}
			Image = image;
			ImageAlign = Appearance.ToContentAlignment(m_appearance.ImageHAlign, ContentAlignment.MiddleCenter);
		}
	}
}
