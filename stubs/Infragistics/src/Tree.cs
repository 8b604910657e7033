// Stand-in for Infragistics.Win.UltraWinTree (NetAdvantage for WinForms): UltraTree and UltraTreeNode on the WinForms TreeView and TreeNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public enum SelectType
	{
		Default,
		Single,
		Extended
	}

	public enum ShowExpansionIndicator
	{
		Default,
		Always,
		Never
	}

	/// <summary>
	/// Settings for all nodes. ShowExpansionIndicator.Never hides the plus/minus signs; the others
	/// are only stored.
	/// </summary>
	public class TreeOverride
	{
		private readonly UltraTree m_tree;
		private ShowExpansionIndicator m_showExpansionIndicator;

		internal TreeOverride(UltraTree tree)
		{
			m_tree = tree;
		}

		public SelectType SelectionType { get; set; }

		public DefaultableBoolean AllowCopy { get; set; }

		public DefaultableBoolean AllowCut { get; set; }

		public DefaultableBoolean AllowDelete { get; set; }

		public DefaultableBoolean AllowPaste { get; set; }

		public ShowExpansionIndicator ShowExpansionIndicator
		{
			get
			{
				return m_showExpansionIndicator;
			}
			set
			{
				m_showExpansionIndicator = value;
				m_tree.ShowPlusMinus = value != ShowExpansionIndicator.Never;
			}
		}
	}

	#region UI elements

	/// <summary>
	/// The plus/minus sign of a node.
	/// </summary>
	public class ExpansionIndicatorUIElement : UIElement
	{
		internal ExpansionIndicatorUIElement(UIElement parent, Rectangle rect) : base(parent, rect)
		{
		}
	}

	/// <summary>
	/// The part of a node's row that shows its image and text.
	/// </summary>
	public class NodeClientAreaUIElement : UIElement
	{
		internal NodeClientAreaUIElement(UIElement parent, Rectangle rect) : base(parent, rect)
		{
		}
	}

	/// <summary>
	/// The element of the whole tree control.
	/// </summary>
	public class UltraTreeUIElement : UIElement
	{
		private readonly UltraTree m_tree;
		private UIElement m_lastElementEntered;

		internal UltraTreeUIElement(UltraTree tree) : base(null, Rectangle.Empty)
		{
			m_tree = tree;
		}

		/// <summary>
		/// The element the mouse pointer last moved over, or null.
		/// </summary>
		public UIElement LastElementEntered
		{
			get
			{
				return m_lastElementEntered;
			}
			internal set
			{
				m_lastElementEntered = value;
			}
		}

		/// <summary>
		/// The element at a point of the tree's client area: this element, or for a node its
		/// expansion indicator or an element inside its NodeClientAreaUIElement.
		/// </summary>
		public override UIElement ElementFromPoint(Point point)
		{
			Rect = m_tree.ClientRectangle;
			if (!Rect.Contains(point))
			{
				return null;
			}
			TreeViewHitTestInfo hit = m_tree.HitTest(point);
			UltraTreeNode node = hit.Node as UltraTreeNode;
			if (node == null)
			{
				return this;
			}
			Rectangle row = new Rectangle(0, node.Bounds.Top, Rect.Width, node.Bounds.Height);
			UIElement nodeElement = new UIElement(this, row);
			if (hit.Location == TreeViewHitTestLocations.PlusMinus)
			{
				Rectangle sign = new Rectangle(Math.Max(0, node.Bounds.Left - m_tree.Indent), row.Top, m_tree.Indent, row.Height);
				return new ExpansionIndicatorUIElement(nodeElement, sign);
			}
			if (hit.Location == TreeViewHitTestLocations.Indent)
			{
				return nodeElement;
			}
			Rectangle clientArea = new Rectangle(node.Bounds.Left, row.Top, Math.Max(0, row.Right - node.Bounds.Left), row.Height);
			NodeClientAreaUIElement client = new NodeClientAreaUIElement(nodeElement, clientArea);
			return new UIElement(client, node.Bounds);
		}
	}

	#endregion

	#region Nodes

	/// <summary>
	/// The child nodes of a tree or node, looked up by index or key.
	/// </summary>
	public class TreeNodesCollection
	{
		private readonly TreeNodeCollection m_nodes;

		internal TreeNodesCollection(TreeNodeCollection nodes)
		{
			m_nodes = nodes;
		}

		public int Count
		{
			get
			{
				return m_nodes.Count;
			}
		}

		public UltraTreeNode this[int index]
		{
			get
			{
				return (UltraTreeNode)m_nodes[index];
			}
		}

		/// <summary>
		/// The node with this key, or null.
		/// </summary>
		public UltraTreeNode this[string key]
		{
			get
			{
				foreach (TreeNode node in m_nodes)
				{
					UltraTreeNode treeNode = node as UltraTreeNode;
					if (treeNode != null && string.Equals(treeNode.Key, key, StringComparison.OrdinalIgnoreCase))
					{
						return treeNode;
					}
				}
				return null;
			}
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		public void Add(UltraTreeNode node)
		{
			m_nodes.Add(node);
		}

		public void Clear()
		{
			m_nodes.Clear();
		}
	}

	public class SelectedNodesCollection
	{
		private readonly UltraTree m_tree;
		internal readonly List<UltraTreeNode> m_nodes = new List<UltraTreeNode>();

		internal SelectedNodesCollection(UltraTree tree)
		{
			m_tree = tree;
		}

		public int Count
		{
			get
			{
				return m_nodes.Count;
			}
		}

		public UltraTreeNode this[int index]
		{
			get
			{
				return m_nodes[index];
			}
		}

		public void Clear()
		{
			m_nodes.Clear();
		}
	}

	/// <summary>
	/// A tree node with a key (its Name).
	/// </summary>
	public class UltraTreeNode : TreeNode
	{
		private readonly TreeNodesCollection m_nodes;
		private bool m_visible = true;

		public UltraTreeNode(string key, string text) : base(text)
		{
			Name = key;
			m_nodes = new TreeNodesCollection(base.Nodes);
		}

		public string Key
		{
			get
			{
				return Name;
			}
		}

		public new TreeNodesCollection Nodes
		{
			get
			{
				return m_nodes;
			}
		}

		public bool Selected
		{
			get
			{
				UltraTree tree = TreeView as UltraTree;
				return tree != null && tree.SelectedNodes.m_nodes.Contains(this);
			}
			set
			{
				UltraTree tree = TreeView as UltraTree;
				if (tree != null)
				{
					tree.SetNodeSelected(this, value);
				}
			}
		}

		/// <summary>
		/// Only stored: a TreeView cannot hide single nodes.
		/// </summary>
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}

		public bool Expanded
		{
			get
			{
				return IsExpanded;
			}
			set
			{
				if (value)
				{
					Expand();
				}
				else
				{
					Collapse();
				}
			}
		}

		public new UltraTreeNode NextVisibleNode
		{
			get
			{
				return base.NextVisibleNode as UltraTreeNode;
			}
		}

		/// <summary>
		/// True when the node has child nodes.
		/// </summary>
		public bool HasExpansionIndicator
		{
			get
			{
				return base.Nodes.Count > 0;
			}
		}

		/// <summary>
		/// The element of the node's row while it is in view, else null.
		/// </summary>
		public UIElement UIElement
		{
			get
			{
				UltraTree tree = TreeView as UltraTree;
				if (tree == null || !IsVisible)
				{
					return null;
				}
				Rectangle bounds = Bounds;
				if (bounds.Height <= 0 || bounds.Bottom <= 0 || bounds.Top >= tree.ClientSize.Height)
				{
					return null;
				}
				return new UIElement(tree.UIElement, new Rectangle(0, bounds.Top, tree.ClientSize.Width, bounds.Height));
			}
		}

		/// <summary>
		/// Scrolls the node into view, expanding its parents.
		/// </summary>
		public void BringIntoView(bool scrollToTop)
		{
			EnsureVisible();
		}
	}

	#endregion

	/// <summary>
	/// A TreeView of UltraTreeNodes. SelectedNodes and ActiveNode are kept here; a click selects
	/// and activates the clicked node. Subclasses can hook OnEndInit, called by
	/// ISupportInitialize.EndInit.
	/// </summary>
	public class UltraTree : TreeView, ISupportInitialize
	{
		private readonly TreeNodesCollection m_nodes;
		private readonly SelectedNodesCollection m_selectedNodes;
		private readonly TreeOverride m_override;
		private readonly UltraTreeUIElement m_element;
		private UltraTreeNode m_activeNode;
		private bool m_syncing;

		public UltraTree()
		{
			m_nodes = new TreeNodesCollection(base.Nodes);
			m_selectedNodes = new SelectedNodesCollection(this);
			m_override = new TreeOverride(this);
			m_element = new UltraTreeUIElement(this);
			HideSelection = false;
		}

		public new TreeNodesCollection Nodes
		{
			get
			{
				return m_nodes;
			}
		}

		public SelectedNodesCollection SelectedNodes
		{
			get
			{
				return m_selectedNodes;
			}
		}

		public TreeOverride Override
		{
			get
			{
				return m_override;
			}
		}

		/// <summary>
		/// The node with the focus (highlighted), or null.
		/// </summary>
		public UltraTreeNode ActiveNode
		{
			get
			{
				return m_activeNode;
			}
			set
			{
				m_activeNode = value;
				ShowSelectedNode(value);
			}
		}

		public new UltraTreeNode TopNode
		{
			get
			{
				return base.TopNode as UltraTreeNode;
			}
		}

		public UltraTreeUIElement UIElement
		{
			get
			{
				m_element.Rect = ClientRectangle;
				return m_element;
			}
		}

		public UltraTreeUIElement ControlUIElement
		{
			get
			{
				return UIElement;
			}
		}

		internal void SetNodeSelected(UltraTreeNode node, bool value)
		{
			List<UltraTreeNode> nodes = m_selectedNodes.m_nodes;
			if (value == nodes.Contains(node))
			{
				return;
			}
			if (value)
			{
				if (m_override.SelectionType != SelectType.Extended)
				{
					nodes.Clear();
				}
				nodes.Add(node);
				ShowSelectedNode(node);
			}
			else
			{
				nodes.Remove(node);
			}
		}

		protected virtual void OnEndInit()
		{
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			OnEndInit();
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (!m_syncing && node != null)
			{
				m_selectedNodes.m_nodes.Clear();
				m_selectedNodes.m_nodes.Add(node);
				m_activeNode = node;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			m_element.LastElementEntered = UIElement.ElementFromPoint(e.Location);
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_element.LastElementEntered = null;
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Enter is passed to KeyDown, so that it can pick the active node.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			if ((keyData & Keys.KeyCode) == Keys.Return)
			{
				return true;
			}
			return base.IsInputKey(keyData);
		}

		private void ShowSelectedNode(UltraTreeNode node)
		{
			if (SelectedNode == node)
			{
				return;
			}
			m_syncing = true;
			try
			{
				SelectedNode = node;
			}
			finally
			{
				m_syncing = false;
			}
		}
	}
}
