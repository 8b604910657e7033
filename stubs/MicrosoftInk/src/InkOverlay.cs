// Stand-in for Microsoft.Ink.InkOverlay (Tablet PC SDK): collects pen strokes drawn with the mouse on a control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Ink
{
	/// <summary>
	/// CollectionMode is only stored here, so the mouse always draws ink and no gestures are
	/// recognised; the real overlay follows the mode.
	/// </summary>
	public enum CollectionMode { InkOnly, GestureOnly, InkAndGesture }

	public class InkCollectorStrokeEventArgs : EventArgs
	{
		private readonly Stroke m_stroke;

		public InkCollectorStrokeEventArgs(Stroke stroke)
		{
			m_stroke = stroke;
		}

		public Stroke Stroke { get { return m_stroke; } }
	}

	public delegate void InkCollectorStrokeEventHandler(object sender, InkCollectorStrokeEventArgs e);

	public delegate void InkOverlayStrokesDeletedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Collects the strokes drawn on its control while enabled, draws its ink over the control, and
	/// raises Stroke for each finished stroke.
	/// </summary>
	public class InkOverlay
	{
		private readonly Control m_control;
		private readonly Renderer m_renderer = new Renderer();
		private Ink m_ink = new Ink();
		private List<Point> m_current;
		private bool m_enabled;

		public event InkCollectorStrokeEventHandler Stroke;
		public event InkOverlayStrokesDeletedEventHandler StrokesDeleted;

		/// <summary>
		/// useMouseForInput is ignored and the mouse always draws, while the real overlay takes
		/// mouse input only when it is true.
		/// </summary>
		public InkOverlay(Control attachedControl, bool useMouseForInput)
		{
			m_control = attachedControl;
			m_control.MouseDown += (s, e) => { if (m_enabled) m_current = new List<Point> { e.Location }; };
			m_control.MouseMove += (s, e) =>
			{
				if (m_enabled && m_current != null)
				{
					m_current.Add(e.Location);
					m_control.Invalidate();
				}
			};
			m_control.MouseUp += (s, e) => FinishStroke();
			m_control.Paint += (s, e) =>
			{
				m_renderer.Draw(e.Graphics, m_ink.Strokes);
				if (m_current != null && m_current.Count > 1)
					e.Graphics.DrawLines(Pens.Black, m_current.ToArray());
			};
			m_ink.Changed += OnInkChanged;
		}

		public CollectionMode CollectionMode { get; set; }

		public Control AttachedControl { get { return m_control; } }

		public Renderer Renderer { get { return m_renderer; } }

		public bool Enabled
		{
			get { return m_enabled; }
			set
			{
				m_enabled = value;
				if (!value)
					m_current = null;
			}
		}

		public Ink Ink
		{
			get { return m_ink; }
			set
			{
				if (m_enabled)
					throw new InvalidOperationException("The Ink cannot be replaced while the overlay is collecting.");
				m_ink.Changed -= OnInkChanged;
				m_ink = value;
				m_ink.Changed += OnInkChanged;
				m_control.Invalidate();
			}
		}

		private void FinishStroke()
		{
			if (m_current == null)
				return;
			List<Point> points = m_current;
			m_current = null;
			Stroke stroke = m_ink.AddStroke(m_renderer.ToInkSpace(points.ToArray()));
			m_control.Invalidate();
			if (Stroke != null)
				Stroke(this, new InkCollectorStrokeEventArgs(stroke));
		}

		private void OnInkChanged(object sender, EventArgs e)
		{
			m_control.Invalidate();
			if (m_ink.Strokes.Count == 0 && StrokesDeleted != null)
				StrokesDeleted(this, EventArgs.Empty);
		}
	}
}
