// Stand-in for Infragistics.Win.UltraWinDock (NetAdvantage's docking manager): panes kept by key, each showing one control that can be closed and activated.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>A pane of the dock manager: the control it shows, hidden while Closed.</summary>
	public class DockableControlPane
	{
		private readonly string m_key;
		private readonly Control m_control;

		public DockableControlPane(string key, Control control)
		{
			m_key = key;
			m_control = control;
		}

		public string Key { get { return m_key; } }
		public Control Control { get { return m_control; } }

		public bool Closed
		{
			get { return !m_control.Visible; }
			set { m_control.Visible = !value; }
		}

		/// <summary>Shows the pane and gives its control the focus.</summary>
		public void Activate()
		{
			Closed = false;
			m_control.Focus();
		}
	}

	/// <summary>Keeps the dockable panes of a form by key.</summary>
	public class UltraDockManager : Component
	{
		private readonly Dictionary<string, DockableControlPane> m_panes = new Dictionary<string, DockableControlPane>();

		public DockableControlPane Add(string key, Control control)
		{
			DockableControlPane pane = new DockableControlPane(key, control);
			m_panes[key] = pane;
			return pane;
		}

		/// <summary>The pane of the key, or null.</summary>
		public DockableControlPane PaneFromKey(string key)
		{
			DockableControlPane pane;
			return m_panes.TryGetValue(key, out pane) ? pane : null;
		}
	}
}
