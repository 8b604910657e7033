// Stand-in for Infragistics.Win.UltraWinStatusBar (NetAdvantage for WinForms): UltraStatusBar, a bar docked at the bottom of a form that shows its Text or its panels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// One part of a status bar, with its own text. A Width of 0 makes the panel share the room
	/// the panels with a width leave.
	/// </summary>
	public class UltraStatusPanel
	{
		private readonly string m_key;
		private string m_text = "";
		private int m_width;
		internal UltraStatusBar m_owner;

		public UltraStatusPanel() : this(null)
		{
		}

		public UltraStatusPanel(string key)
		{
			m_key = key;
		}

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value ?? "";
				Invalidate();
			}
		}

		public int Width
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = Math.Max(0, value);
				Invalidate();
			}
		}

		private void Invalidate()
		{
			if (m_owner != null)
			{
				m_owner.Invalidate();
			}
		}
	}

	public class StatusPanelsCollection : IEnumerable
	{
		private readonly UltraStatusBar m_owner;
		private readonly List<UltraStatusPanel> m_panels = new List<UltraStatusPanel>();

		internal StatusPanelsCollection(UltraStatusBar owner)
		{
			m_owner = owner;
		}

		public int Count
		{
			get
			{
				return m_panels.Count;
			}
		}

		public UltraStatusPanel this[int index]
		{
			get
			{
				return m_panels[index];
			}
		}

		public UltraStatusPanel this[string key]
		{
			get
			{
				foreach (UltraStatusPanel panel in m_panels)
				{
					if (string.Equals(panel.Key, key, StringComparison.OrdinalIgnoreCase))
					{
						return panel;
					}
				}
				throw new KeyNotFoundException("No panel with key '" + key + "'.");
			}
		}

		public UltraStatusPanel Add(string key)
		{
			UltraStatusPanel panel = new UltraStatusPanel(key);
			Add(panel);
			return panel;
		}

		public void Add(UltraStatusPanel panel)
		{
			panel.m_owner = m_owner;
			m_panels.Add(panel);
			m_owner.Invalidate();
		}

		public void AddRange(UltraStatusPanel[] panels)
		{
			foreach (UltraStatusPanel panel in panels)
			{
				Add(panel);
			}
		}

		public void Clear()
		{
			foreach (UltraStatusPanel panel in m_panels)
			{
				panel.m_owner = null;
			}
			m_panels.Clear();
			m_owner.Invalidate();
		}

		public IEnumerator GetEnumerator()
		{
			return m_panels.GetEnumerator();
		}
	}

	/// <summary>
	/// A status bar docked at the bottom of its form. With no panels it shows its Text; with
	/// panels it shows each panel's text in a sunken box.
	/// </summary>
	public class UltraStatusBar : Control
	{
		private readonly StatusPanelsCollection m_panels;

		public UltraStatusBar()
		{
			m_panels = new StatusPanelsCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
			Dock = DockStyle.Bottom;
		}

		public StatusPanelsCollection Panels
		{
			get
			{
				return m_panels;
			}
		}

		protected override Size DefaultSize
		{
			get
			{
				return new Size(200, 23);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle bounds = ClientRectangle;
			e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
			bounds.Inflate(-2, -2);
			if (m_panels.Count == 0)
			{
				DrawText(e.Graphics, Text, bounds);
				return;
			}
			int fixedWidth = 0;
			int springCount = 0;
			foreach (UltraStatusPanel panel in m_panels)
			{
				if (panel.Width > 0)
				{
					fixedWidth += panel.Width;
				}
				else
				{
					springCount++;
				}
			}
			int springWidth = springCount == 0 ? 0 : Math.Max(0, bounds.Width - fixedWidth - 2 * m_panels.Count) / springCount;
			int x = bounds.Left;
			foreach (UltraStatusPanel panel in m_panels)
			{
				int width = panel.Width > 0 ? panel.Width : springWidth;
				Rectangle box = new Rectangle(x, bounds.Top, width, bounds.Height);
				ControlPaint.DrawBorder3D(e.Graphics, box, Border3DStyle.SunkenOuter);
				box.Inflate(-2, 0);
				DrawText(e.Graphics, panel.Text, box);
				x += width + 2;
			}
		}

		private void DrawText(Graphics graphics, string text, Rectangle bounds)
		{
			TextRenderer.DrawText(graphics, text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
		}
	}
}
