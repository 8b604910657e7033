// Stand-in for Infragistics.Win.UltraWinTree (NetAdvantage for WinForms): UltraTree and UltraTreeNode on the WinForms TreeView and TreeNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	#region Enums, events

	public enum SelectType
	{
		Default,
		Single,
		Extended,
		ExtendedAutoDrag
	}

	public enum ShowExpansionIndicator
	{
		Default,
		Always,
		Never
	}

	public enum SortType
	{
		Default,
		None,
		Ascending,
		Descending
	}

	public enum RecursionType
	{
		None,
		Subtree
	}

	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	/// <summary>
	/// Sent with AfterSelect: the selection as it is after the change.
	/// </summary>
	public class SelectEventArgs : EventArgs
	{
		private readonly SelectedNodesCollection m_newSelections;

		public SelectEventArgs(SelectedNodesCollection newSelections)
		{
			m_newSelections = newSelections;
		}

		public SelectedNodesCollection NewSelections
		{
			get
			{
				return m_newSelections;
			}
		}
	}

	#endregion

	#region Overrides

	/// <summary>
	/// Settings for the whole tree (UltraTree.Override), for the nodes of one level
	/// (UltraTree.NodeLevelOverrides) or for one node (UltraTreeNode.Override). Where a node's own
	/// setting is Default or empty, the setting of its level and then the tree's is used.
	/// ShowExpansionIndicator.Never on the tree hides the plus/minus signs. Sort and SortComparer
	/// are read from the level and the tree; on a node they are only stored. AllowCopy, AllowCut,
	/// AllowDelete and AllowPaste are only stored.
	/// </summary>
	public class TreeOverride
	{
		private readonly UltraTree m_tree;
		private ShowExpansionIndicator m_showExpansionIndicator;
		private SelectType m_selectionType;
		private SortType m_sort;
		private IComparer m_sortComparer;
		private DefaultableBoolean m_hotTracking;
		private Appearance m_nodeAppearance;
		private Appearance m_expandedNodeAppearance;

		/// <summary>
		/// Raised when a setting that changes how nodes look or select changes.
		/// </summary>
		internal event EventHandler Changed;

		/// <summary>
		/// Raised when Sort or SortComparer changes.
		/// </summary>
		internal event EventHandler SortChanged;

		/// <summary>
		/// tree is the tree for its own Override, null for a level's or a node's.
		/// </summary>
		internal TreeOverride(UltraTree tree)
		{
			m_tree = tree;
		}

		public SelectType SelectionType
		{
			get
			{
				return m_selectionType;
			}
			set
			{
				m_selectionType = value;
				OnChanged();
			}
		}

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
				if (m_tree != null)
				{
					m_tree.ShowPlusMinus = value != ShowExpansionIndicator.Never;
				}
			}
		}

		/// <summary>
		/// Ascending or Descending keeps sibling nodes in order: new nodes are inserted in place
		/// and UltraTree.RefreshSort re-orders the existing ones. Default and None leave nodes in
		/// the order they were added.
		/// </summary>
		public SortType Sort
		{
			get
			{
				return m_sort;
			}
			set
			{
				m_sort = value;
				OnSortChanged();
			}
		}

		/// <summary>
		/// Compares two UltraTreeNodes for Sort. Without one, nodes are ordered by text, ignoring
		/// case.
		/// </summary>
		public IComparer SortComparer
		{
			get
			{
				return m_sortComparer;
			}
			set
			{
				m_sortComparer = value;
				OnSortChanged();
			}
		}

		/// <summary>
		/// True lets UltraTree.HotTrackingNode report the node while the mouse pointer is over it.
		/// </summary>
		public DefaultableBoolean HotTracking
		{
			get
			{
				return m_hotTracking;
			}
			set
			{
				m_hotTracking = value;
				OnChanged();
			}
		}

		/// <summary>
		/// The node's colours, font and image. ForeColor, BackColor, FontData and Image are shown.
		/// </summary>
		public Appearance NodeAppearance
		{
			get
			{
				if (m_nodeAppearance == null)
				{
					NodeAppearance = new Appearance();
				}
				return m_nodeAppearance;
			}
			set
			{
				SetAppearance(ref m_nodeAppearance, value);
			}
		}

		/// <summary>
		/// Settings used while the node is expanded. Its Image replaces the NodeAppearance image.
		/// </summary>
		public Appearance ExpandedNodeAppearance
		{
			get
			{
				if (m_expandedNodeAppearance == null)
				{
					ExpandedNodeAppearance = new Appearance();
				}
				return m_expandedNodeAppearance;
			}
			set
			{
				SetAppearance(ref m_expandedNodeAppearance, value);
			}
		}

		/// <summary>
		/// NodeAppearance if one was made, without making one.
		/// </summary>
		internal Appearance PeekNodeAppearance
		{
			get
			{
				return m_nodeAppearance;
			}
		}

		internal Appearance PeekExpandedNodeAppearance
		{
			get
			{
				return m_expandedNodeAppearance;
			}
		}

		private void SetAppearance(ref Appearance field, Appearance value)
		{
			Appearance.Hook(ref field, value, OnAppearanceChanged);
			OnChanged();
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		private void OnSortChanged()
		{
			if (SortChanged != null)
			{
				SortChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// The overrides of the node levels, made on first use: [0] for the root nodes, [1] for their
	/// children and so on.
	/// </summary>
	public class NodeLevelOverridesCollection
	{
		private readonly UltraTree m_tree;
		private readonly Dictionary<int, TreeOverride> m_overrides = new Dictionary<int, TreeOverride>();

		internal NodeLevelOverridesCollection(UltraTree tree)
		{
			m_tree = tree;
		}

		public TreeOverride this[int level]
		{
			get
			{
				TreeOverride levelOverride;
				if (!m_overrides.TryGetValue(level, out levelOverride))
				{
					levelOverride = new TreeOverride(null);
					levelOverride.Changed += delegate(object sender, EventArgs e)
					{
						m_tree.RefreshAllNodes();
					};
					levelOverride.SortChanged += delegate(object sender, EventArgs e)
					{
						m_tree.RefreshSort(RecursionType.Subtree);
					};
					m_overrides[level] = levelOverride;
				}
				return levelOverride;
			}
		}

		/// <summary>
		/// The override of the level if it was made, else null.
		/// </summary>
		internal TreeOverride Find(int level)
		{
			TreeOverride levelOverride;
			m_overrides.TryGetValue(level, out levelOverride);
			return levelOverride;
		}
	}

	#endregion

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
	/// The child nodes of a tree or node, looked up by index or key. In a sorted tree, Add
	/// inserts a node at its place in the order.
	/// </summary>
	public class TreeNodesCollection : IEnumerable
	{
		private readonly TreeNodeCollection m_nodes;
		private readonly UltraTree m_tree;
		private readonly UltraTreeNode m_parent;

		/// <summary>
		/// tree is set for the root nodes, parent for the children of a node.
		/// </summary>
		internal TreeNodesCollection(TreeNodeCollection nodes, UltraTree tree, UltraTreeNode parent)
		{
			m_nodes = nodes;
			m_tree = tree;
			m_parent = parent;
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

		/// <summary>
		/// The tree the collection is shown in, or null.
		/// </summary>
		private UltraTree Tree
		{
			get
			{
				if (m_tree != null)
				{
					return m_tree;
				}
				return m_parent.TreeView as UltraTree;
			}
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		public void Add(UltraTreeNode node)
		{
			UltraTree tree = Tree;
			if (tree == null)
			{
				m_nodes.Add(node);
				return;
			}
			tree.AddNode(m_nodes, m_parent, node);
		}

		/// <summary>
		/// Removes all the nodes. Selected nodes leave the selection (AfterSelect is raised), but
		/// each removed node keeps its Selected and Expanded values.
		/// </summary>
		public void Clear()
		{
			UltraTree tree = Tree;
			if (tree == null)
			{
				m_nodes.Clear();
				return;
			}
			tree.RemoveNodes(delegate
			{
				m_nodes.Clear();
			});
		}

		/// <summary>
		/// Enumerates a copy, so the collection may change while it is walked.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			List<UltraTreeNode> nodes = new List<UltraTreeNode>();
			foreach (TreeNode node in m_nodes)
			{
				UltraTreeNode treeNode = node as UltraTreeNode;
				if (treeNode != null)
				{
					nodes.Add(treeNode);
				}
			}
			return nodes.GetEnumerator();
		}
	}

	/// <summary>
	/// The selected nodes, in the order they were selected. Clear empties the selection and raises
	/// AfterSelect if anything was selected.
	/// </summary>
	public class SelectedNodesCollection : IEnumerable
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

		/// <summary>
		/// A copy of the selected nodes.
		/// </summary>
		public UltraTreeNode[] All
		{
			get
			{
				return m_nodes.ToArray();
			}
		}

		public void Clear()
		{
			m_tree.SetSelection(new List<UltraTreeNode>());
		}

		/// <summary>
		/// Enumerates a copy, so nodes may be selected or deselected while it is walked.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_nodes.ToArray().GetEnumerator();
		}
	}

	/// <summary>
	/// The extra images of a node: Images, or int indexes into the tree's ImageList.
	/// </summary>
	public class ImagesCollection : IEnumerable
	{
		private readonly List<object> m_images = new List<object>();
		internal event EventHandler Changed;

		public int Count
		{
			get
			{
				return m_images.Count;
			}
		}

		public object this[int index]
		{
			get
			{
				return m_images[index];
			}
		}

		public int Add(object image)
		{
			m_images.Add(image);
			OnChanged();
			return m_images.Count - 1;
		}

		public void Clear()
		{
			if (m_images.Count == 0)
			{
				return;
			}
			m_images.Clear();
			OnChanged();
		}

		public IEnumerator GetEnumerator()
		{
			return m_images.GetEnumerator();
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// A tree node with a key (its Name). Selected and Expanded are kept by the node itself, so a
	/// node taken out of its tree still reports the values it had there. LeftImages are drawn
	/// before the node's Override.NodeAppearance image, left of the text.
	/// </summary>
	public class UltraTreeNode : TreeNode
	{
		private readonly TreeNodesCollection m_nodes;
		private readonly ImagesCollection m_leftImages = new ImagesCollection();
		private TreeOverride m_override;
		private bool m_visible = true;
		internal bool m_expanded;
		internal bool m_selected;

		public UltraTreeNode() : this(null, null)
		{
		}

		public UltraTreeNode(string key) : this(key, null)
		{
		}

		public UltraTreeNode(string key, string text)
		{
			if (key != null)
			{
				Name = key;
			}
			if (text != null)
			{
				Text = text;
			}
			m_nodes = new TreeNodesCollection(base.Nodes, null, this);
			m_leftImages.Changed += delegate(object sender, EventArgs e)
			{
				RefreshLook();
			};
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

		public new UltraTreeNode Parent
		{
			get
			{
				return base.Parent as UltraTreeNode;
			}
		}

		/// <summary>
		/// The top-level node this node is under; the node itself for a top-level node.
		/// </summary>
		public UltraTreeNode RootNode
		{
			get
			{
				UltraTreeNode node = this;
				while (node.Parent != null)
				{
					node = node.Parent;
				}
				return node;
			}
		}

		/// <summary>
		/// The node's own settings, made on first use.
		/// </summary>
		public TreeOverride Override
		{
			get
			{
				if (m_override == null)
				{
					m_override = new TreeOverride(null);
					m_override.Changed += delegate(object sender, EventArgs e)
					{
						RefreshLook();
					};
				}
				return m_override;
			}
		}

		internal TreeOverride PeekOverride
		{
			get
			{
				return m_override;
			}
		}

		public ImagesCollection LeftImages
		{
			get
			{
				return m_leftImages;
			}
		}

		/// <summary>
		/// Selecting a node in a tree raises the tree's AfterSelect. Unless the node's selection
		/// type is Extended or ExtendedAutoDrag, it replaces the selection.
		/// </summary>
		public bool Selected
		{
			get
			{
				return m_selected;
			}
			set
			{
				UltraTree tree = TreeView as UltraTree;
				if (tree != null)
				{
					tree.SetNodeSelected(this, value);
				}
				else
				{
					m_selected = value;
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

		/// <summary>
		/// A node expanded before it has children, or before it is in a tree, shows expanded once
		/// it has them.
		/// </summary>
		public bool Expanded
		{
			get
			{
				return m_expanded;
			}
			set
			{
				m_expanded = value;
				if (TreeView == null)
				{
					return;
				}
				if (value)
				{
					Expand();
				}
				else
				{
					Collapse();
				}
				RefreshLook();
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

		/// <summary>
		/// Takes the node out of its tree, if it is still in one, and drops its settings and
		/// images. A node already taken out stays as it is.
		/// </summary>
		public void Dispose()
		{
			UltraTree tree = TreeView as UltraTree;
			if (tree != null)
			{
				tree.RemoveNodes(delegate
				{
					Remove();
				});
			}
			m_override = null;
			m_leftImages.Clear();
		}

		private void RefreshLook()
		{
			UltraTree tree = TreeView as UltraTree;
			if (tree != null)
			{
				tree.RefreshNode(this);
			}
		}
	}

	#endregion

	/// <summary>
	/// A TreeView of UltraTreeNodes. SelectedNodes and ActiveNode are kept here. A click selects
	/// and activates the clicked node; with Ctrl or Shift it adds to the selection when the node's
	/// selection type is Extended or ExtendedAutoDrag. Dragging a node raises SelectionDragStart,
	/// for the caller to start the drag. Collapsing a node over the selection leaves the selection
	/// as it is. Node colours, fonts and images come from the overrides; the images of a node are
	/// drawn side by side in one picture of the tree's image list. Subclasses can hook OnEndInit,
	/// called by ISupportInitialize.EndInit.
	/// </summary>
	public class UltraTree : TreeView, ISupportInitialize
	{
		private readonly TreeNodesCollection m_nodes;
		private readonly SelectedNodesCollection m_selectedNodes;
		private readonly TreeOverride m_override;
		private readonly NodeLevelOverridesCollection m_levelOverrides;
		private readonly UltraTreeUIElement m_element;
		private UltraTreeNode m_activeNode;
		private UltraTreeNode m_hotNode;
		private UltraTreeNode m_pendingClick;
		private TreeNode m_collapsing;
		private TreeNode m_handledPress;
		private bool m_syncing;
		private ImageList m_imageList;
		private Size m_leftImagesSize = new Size(16, 16);
		private Size m_rightImagesSize = new Size(16, 16);
		private ImageList m_composites;
		private readonly List<Image> m_compositeImages = new List<Image>();
		private readonly Dictionary<string, int> m_compositeIndex = new Dictionary<string, int>();
		private readonly Dictionary<Image, int> m_imageIds = new Dictionary<Image, int>();
		private int m_imageSlots;
		private readonly Dictionary<string, Font> m_fonts = new Dictionary<string, Font>();

		/// <summary>
		/// Raised after the selection changed, by the user or in code.
		/// </summary>
		public new event AfterNodeSelectEventHandler AfterSelect;

		/// <summary>
		/// Raised when the user starts dragging a node. The dragged node is selected first.
		/// </summary>
		public event EventHandler SelectionDragStart;

		public UltraTree()
		{
			m_nodes = new TreeNodesCollection(base.Nodes, this, null);
			m_selectedNodes = new SelectedNodesCollection(this);
			m_override = new TreeOverride(this);
			m_override.Changed += delegate(object sender, EventArgs e)
			{
				RefreshAllNodes();
			};
			m_override.SortChanged += delegate(object sender, EventArgs e)
			{
				RefreshSort(RecursionType.Subtree);
			};
			m_levelOverrides = new NodeLevelOverridesCollection(this);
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

		public NodeLevelOverridesCollection NodeLevelOverrides
		{
			get
			{
				return m_levelOverrides;
			}
		}

		/// <summary>
		/// The images an int Appearance.Image or left image refers to.
		/// </summary>
		public new ImageList ImageList
		{
			get
			{
				return m_imageList;
			}
			set
			{
				m_imageList = value;
				RefreshAllNodes();
			}
		}

		/// <summary>
		/// The size each node image is drawn at: the left images and the appearance image.
		/// </summary>
		public Size LeftImagesSize
		{
			get
			{
				return m_leftImagesSize;
			}
			set
			{
				m_leftImagesSize = value;
				RebuildImages();
			}
		}

		/// <summary>
		/// Only stored: nodes have no right images here.
		/// </summary>
		public Size RightImagesSize
		{
			get
			{
				return m_rightImagesSize;
			}
			set
			{
				m_rightImagesSize = value;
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

		/// <summary>
		/// The node under the mouse pointer when its HotTracking (its own, its level's or the
		/// tree's) is True; otherwise null. The node is not drawn differently.
		/// </summary>
		public UltraTreeNode HotTrackingNode
		{
			get
			{
				UltraTreeNode node = m_hotNode;
				if (node == null || node.TreeView != this || !IsHotTracking(node))
				{
					return null;
				}
				return node;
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

		/// <summary>
		/// The node whose row contains the point (client coordinates), or null.
		/// </summary>
		public UltraTreeNode GetNodeFromPoint(Point point)
		{
			if (!ClientRectangle.Contains(point))
			{
				return null;
			}
			for (TreeNode node = base.TopNode; node != null; node = node.NextVisibleNode)
			{
				Rectangle bounds = node.Bounds;
				if (bounds.Top > point.Y)
				{
					break;
				}
				if (point.Y < bounds.Bottom)
				{
					return node as UltraTreeNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Re-orders the root nodes, and with Subtree all nodes below them, by the Sort settings.
		/// Selection and expansion are kept.
		/// </summary>
		public void RefreshSort(RecursionType recursion)
		{
			SortNodes(base.Nodes, 0, recursion == RecursionType.Subtree);
		}

		public new void ExpandAll()
		{
			SetExpanded(base.Nodes, true);
			Quietly(delegate
			{
				base.ExpandAll();
			});
			RefreshAllNodes();
		}

		public new void CollapseAll()
		{
			SetExpanded(base.Nodes, false);
			Quietly(delegate
			{
				base.CollapseAll();
			});
			RefreshAllNodes();
		}

		#region Selection

		/// <summary>
		/// Selects or deselects a node in code.
		/// </summary>
		internal void SetNodeSelected(UltraTreeNode node, bool value)
		{
			List<UltraTreeNode> selection = new List<UltraTreeNode>();
			if (value)
			{
				if (AllowsMultiple(node))
				{
					foreach (UltraTreeNode selected in m_selectedNodes.m_nodes)
					{
						if (AllowsMultiple(selected))
						{
							selection.Add(selected);
						}
					}
				}
				if (!selection.Contains(node))
				{
					selection.Add(node);
				}
			}
			else
			{
				selection.AddRange(m_selectedNodes.m_nodes);
				selection.Remove(node);
			}
			SetSelection(selection);
		}

		/// <summary>
		/// Makes these nodes the selection. AfterSelect is raised when that changes it.
		/// </summary>
		internal void SetSelection(List<UltraTreeNode> nodes)
		{
			List<UltraTreeNode> current = m_selectedNodes.m_nodes;
			bool same = current.Count == nodes.Count;
			for (int i = 0; same && i < nodes.Count; i++)
			{
				same = current.Contains(nodes[i]);
			}
			if (same)
			{
				return;
			}
			List<UltraTreeNode> old = new List<UltraTreeNode>(current);
			current.Clear();
			current.AddRange(nodes);
			foreach (UltraTreeNode node in old)
			{
				if (!nodes.Contains(node))
				{
					node.m_selected = false;
					RefreshNode(node);
				}
			}
			foreach (UltraTreeNode node in nodes)
			{
				node.m_selected = true;
				RefreshNode(node);
			}
			ShowSelection();
			OnAfterSelect(new SelectEventArgs(m_selectedNodes));
		}

		protected virtual void OnAfterSelect(SelectEventArgs e)
		{
			if (AfterSelect != null)
			{
				AfterSelect(this, e);
			}
		}

		private SelectType SelectionTypeOf(UltraTreeNode node)
		{
			foreach (TreeOverride nodeOverride in OverridesOf(node))
			{
				if (nodeOverride.SelectionType != SelectType.Default)
				{
					return nodeOverride.SelectionType;
				}
			}
			return SelectType.Default;
		}

		private bool AllowsMultiple(UltraTreeNode node)
		{
			SelectType type = SelectionTypeOf(node);
			return type == SelectType.Extended || type == SelectType.ExtendedAutoDrag;
		}

		/// <summary>
		/// The nodes of the selection in view order from the active node to this one, at the
		/// level of this one, added to the selection.
		/// </summary>
		private List<UltraTreeNode> RangeTo(UltraTreeNode node)
		{
			List<UltraTreeNode> selection = new List<UltraTreeNode>();
			foreach (UltraTreeNode selected in m_selectedNodes.m_nodes)
			{
				if (AllowsMultiple(selected))
				{
					selection.Add(selected);
				}
			}
			UltraTreeNode from = m_activeNode;
			if (from == null || from.TreeView != this)
			{
				from = node;
			}
			UltraTreeNode first = from.Bounds.Top <= node.Bounds.Top ? from : node;
			UltraTreeNode last = first == from ? node : from;
			for (TreeNode walk = first; walk != null; walk = walk.NextVisibleNode)
			{
				UltraTreeNode treeNode = walk as UltraTreeNode;
				if (treeNode != null && treeNode.Level == node.Level && !selection.Contains(treeNode))
				{
					selection.Add(treeNode);
				}
				if (walk == last)
				{
					break;
				}
			}
			if (!selection.Contains(node))
			{
				selection.Add(node);
			}
			return selection;
		}

		/// <summary>
		/// Drops nodes no longer in this tree from the selection, leaving their Selected value.
		/// </summary>
		private void PruneSelection()
		{
			if (m_activeNode != null && m_activeNode.TreeView != this)
			{
				m_activeNode = null;
			}
			if (m_pendingClick != null && m_pendingClick.TreeView != this)
			{
				m_pendingClick = null;
			}
			int removed = m_selectedNodes.m_nodes.RemoveAll(delegate(UltraTreeNode node)
			{
				return node.TreeView != this;
			});
			ShowSelection();
			if (removed > 0)
			{
				OnAfterSelect(new SelectEventArgs(m_selectedNodes));
			}
		}

		/// <summary>
		/// Gives the TreeView's own highlight to the active node when it is selected, else to the
		/// last selected node.
		/// </summary>
		private void ShowSelection()
		{
			UltraTreeNode shown = null;
			if (m_activeNode != null && m_activeNode.m_selected && m_selectedNodes.m_nodes.Contains(m_activeNode))
			{
				shown = m_activeNode;
			}
			else if (m_selectedNodes.m_nodes.Count > 0)
			{
				shown = m_selectedNodes.m_nodes[m_selectedNodes.m_nodes.Count - 1];
			}
			ShowSelectedNode(shown);
		}

		private void ShowSelectedNode(UltraTreeNode node)
		{
			if (SelectedNode == node || (node != null && node.TreeView != this))
			{
				return;
			}
			Quietly(delegate
			{
				SelectedNode = node;
			});
		}

		#endregion

		#region Adding, removing and sorting nodes

		/// <summary>
		/// Adds a node, at its sorted place in a sorted tree, and shows it with its settings.
		/// </summary>
		internal void AddNode(TreeNodeCollection nodes, UltraTreeNode parent, UltraTreeNode node)
		{
			int level = parent == null ? 0 : parent.Level + 1;
			IComparer sorter = SorterOf(level);
			if (sorter == null)
			{
				nodes.Add(node);
			}
			else
			{
				int index = nodes.Count;
				while (index > 0 && sorter.Compare(node, nodes[index - 1]) < 0)
				{
					index--;
				}
				nodes.Insert(index, node);
			}
			if (node.Nodes.Count > 0)
			{
				SortNodes(((TreeNode)node).Nodes, level + 1, true);
			}
			Attach(node);
			if (parent != null && parent.m_expanded && !parent.IsExpanded)
			{
				Quietly(delegate
				{
					parent.Expand();
				});
			}
		}

		/// <summary>
		/// Runs an action that takes nodes out of the tree, then drops them from the selection.
		/// </summary>
		internal void RemoveNodes(Action remove)
		{
			BeginUpdate();
			try
			{
				Quietly(remove);
				if (base.Nodes.Count == 0)
				{
					ResetImages();
				}
				RestoreExpansion(base.Nodes);
			}
			finally
			{
				EndUpdate();
			}
			PruneSelection();
		}

		/// <summary>
		/// A node that comes into the tree starts unselected and shows its expansion, colours,
		/// font and images; so do the nodes under it.
		/// </summary>
		private void Attach(UltraTreeNode node)
		{
			node.m_selected = false;
			if (node.m_expanded != node.IsExpanded)
			{
				Quietly(delegate
				{
					if (node.m_expanded)
					{
						node.Expand();
					}
					else
					{
						node.Collapse();
					}
				});
			}
			RefreshNode(node);
			foreach (UltraTreeNode child in node.Nodes)
			{
				Attach(child);
			}
		}

		private IComparer SorterOf(int level)
		{
			TreeOverride levelOverride = m_levelOverrides.Find(level);
			SortType sort = m_override.Sort;
			IComparer comparer = m_override.SortComparer;
			if (levelOverride != null)
			{
				if (levelOverride.Sort != SortType.Default)
				{
					sort = levelOverride.Sort;
				}
				if (levelOverride.SortComparer != null)
				{
					comparer = levelOverride.SortComparer;
				}
			}
			if (sort != SortType.Ascending && sort != SortType.Descending)
			{
				return null;
			}
			return new NodeSorter(comparer, sort == SortType.Descending);
		}

		private void SortNodes(TreeNodeCollection nodes, int level, bool recursive)
		{
			IComparer sorter = SorterOf(level);
			if (sorter != null && nodes.Count > 1)
			{
				// An insertion sort keeps nodes that compare equal in their present order.
				List<TreeNode> sorted = new List<TreeNode>();
				foreach (TreeNode node in nodes)
				{
					int index = sorted.Count;
					while (index > 0 && sorter.Compare(node, sorted[index - 1]) < 0)
					{
						index--;
					}
					sorted.Insert(index, node);
				}
				bool changed = false;
				for (int i = 0; i < sorted.Count && !changed; i++)
				{
					changed = sorted[i] != nodes[i];
				}
				if (changed)
				{
					BeginUpdate();
					try
					{
						Quietly(delegate
						{
							nodes.Clear();
							foreach (TreeNode node in sorted)
							{
								nodes.Add(node);
							}
						});
						RestoreExpansion(nodes);
						ShowSelection();
					}
					finally
					{
						EndUpdate();
					}
				}
			}
			if (recursive)
			{
				foreach (TreeNode node in nodes)
				{
					if (node.Nodes.Count > 0)
					{
						SortNodes(node.Nodes, level + 1, true);
					}
				}
			}
		}

		/// <summary>
		/// Expands or collapses the nodes as their Expanded says, after the TreeView has moved them.
		/// </summary>
		private void RestoreExpansion(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				UltraTreeNode treeNode = node as UltraTreeNode;
				if (treeNode != null && treeNode.m_expanded != treeNode.IsExpanded)
				{
					Quietly(delegate
					{
						if (treeNode.m_expanded)
						{
							treeNode.Expand();
						}
						else
						{
							treeNode.Collapse();
						}
					});
				}
				if (node.Nodes.Count > 0)
				{
					RestoreExpansion(node.Nodes);
				}
			}
		}

		private static void SetExpanded(TreeNodeCollection nodes, bool expanded)
		{
			foreach (TreeNode node in nodes)
			{
				UltraTreeNode treeNode = node as UltraTreeNode;
				if (treeNode != null)
				{
					treeNode.m_expanded = expanded;
				}
				SetExpanded(node.Nodes, expanded);
			}
		}

		/// <summary>
		/// Runs an action on the TreeView without taking its selection and expansion events as
		/// the user's.
		/// </summary>
		private void Quietly(Action action)
		{
			bool syncing = m_syncing;
			m_syncing = true;
			try
			{
				action();
			}
			finally
			{
				m_syncing = syncing;
			}
		}

		/// <summary>
		/// Orders nodes by a caller's comparer, or by text ignoring case; reversed for Descending.
		/// </summary>
		private class NodeSorter : IComparer
		{
			private readonly IComparer m_comparer;
			private readonly bool m_descending;

			public NodeSorter(IComparer comparer, bool descending)
			{
				m_comparer = comparer;
				m_descending = descending;
			}

			public int Compare(object x, object y)
			{
				int result;
				if (m_comparer != null)
				{
					result = m_comparer.Compare(x, y);
				}
				else
				{
					result = string.Compare(((TreeNode)x).Text, ((TreeNode)y).Text, StringComparison.CurrentCultureIgnoreCase);
				}
				return m_descending ? -result : result;
			}
		}

		#endregion

		#region Node looks

		/// <summary>
		/// The overrides that apply to a node, the strongest first: its own, its level's, the
		/// tree's.
		/// </summary>
		private IEnumerable<TreeOverride> OverridesOf(UltraTreeNode node)
		{
			if (node.PeekOverride != null)
			{
				yield return node.PeekOverride;
			}
			TreeOverride levelOverride = m_levelOverrides.Find(node.Level);
			if (levelOverride != null)
			{
				yield return levelOverride;
			}
			yield return m_override;
		}

		private bool IsHotTracking(UltraTreeNode node)
		{
			foreach (TreeOverride nodeOverride in OverridesOf(node))
			{
				if (nodeOverride.HotTracking != DefaultableBoolean.Default)
				{
					return nodeOverride.HotTracking == DefaultableBoolean.True;
				}
			}
			return false;
		}

		internal void RefreshAllNodes()
		{
			RefreshNodes(base.Nodes);
		}

		private void RefreshNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				UltraTreeNode treeNode = node as UltraTreeNode;
				if (treeNode != null)
				{
					RefreshNode(treeNode);
				}
				RefreshNodes(node.Nodes);
			}
		}

		/// <summary>
		/// Shows a node's colours, font and images as its settings and selection say.
		/// </summary>
		internal void RefreshNode(UltraTreeNode node)
		{
			if (node.TreeView != this)
			{
				return;
			}
			Color foreColor = Color.Empty;
			Color backColor = Color.Empty;
			foreach (TreeOverride nodeOverride in OverridesOf(node))
			{
				Appearance appearance = nodeOverride.PeekNodeAppearance;
				if (appearance != null)
				{
					if (foreColor.IsEmpty)
					{
						foreColor = appearance.ForeColor;
					}
					if (backColor.IsEmpty)
					{
						backColor = appearance.BackColor;
					}
				}
			}
			if (node.m_selected)
			{
				// Every selected node is highlighted, not only the TreeView's own selected node.
				foreColor = SystemColors.HighlightText;
				backColor = SystemColors.Highlight;
			}
			if (node.ForeColor != foreColor)
			{
				node.ForeColor = foreColor;
			}
			if (node.BackColor != backColor)
			{
				node.BackColor = backColor;
			}
			Font font = FontOf(node);
			if (node.NodeFont != font)
			{
				node.NodeFont = font;
			}
			ShowImages(node);
		}

		/// <summary>
		/// The tree's font with the first Name, size and Bold, Italic and Underline values set in
		/// the node's appearances; null when none is set.
		/// </summary>
		private Font FontOf(UltraTreeNode node)
		{
			string name = null;
			float size = 0;
			DefaultableBoolean bold = DefaultableBoolean.Default;
			DefaultableBoolean italic = DefaultableBoolean.Default;
			DefaultableBoolean underline = DefaultableBoolean.Default;
			foreach (TreeOverride nodeOverride in OverridesOf(node))
			{
				Appearance appearance = nodeOverride.PeekNodeAppearance;
				if (appearance == null)
				{
					continue;
				}
				FontData fontData = appearance.FontData;
				if (string.IsNullOrEmpty(name))
				{
					name = fontData.Name;
				}
				if (size <= 0)
				{
					size = fontData.SizeInPoints;
				}
				if (bold == DefaultableBoolean.Default)
				{
					bold = fontData.Bold;
				}
				if (italic == DefaultableBoolean.Default)
				{
					italic = fontData.Italic;
				}
				if (underline == DefaultableBoolean.Default)
				{
					underline = fontData.Underline;
				}
			}
			if (string.IsNullOrEmpty(name) && size <= 0 && bold == DefaultableBoolean.Default && italic == DefaultableBoolean.Default && underline == DefaultableBoolean.Default)
			{
				return null;
			}
			Font baseFont = Font;
			FontStyle style = FontData.ApplyStyle(baseFont.Style, FontStyle.Bold, bold);
			style = FontData.ApplyStyle(style, FontStyle.Italic, italic);
			style = FontData.ApplyStyle(style, FontStyle.Underline, underline);
			if (string.IsNullOrEmpty(name))
			{
				name = baseFont.FontFamily.Name;
			}
			if (size <= 0)
			{
				size = baseFont.SizeInPoints;
			}
			string key = name + "|" + size + "|" + (int)style;
			Font font;
			if (!m_fonts.TryGetValue(key, out font))
			{
				try
				{
					font = new Font(name, size, style, GraphicsUnit.Point);
				}
				catch (ArgumentException)
				{
					font = new Font(baseFont, style);
				}
				m_fonts[key] = font;
			}
			return font;
		}

		/// <summary>
		/// The image the node's appearance shows: while expanded the first ExpandedNodeAppearance
		/// image, otherwise (or if there is none) the first NodeAppearance image.
		/// </summary>
		private Image AppearanceImageOf(UltraTreeNode node)
		{
			if (node.m_expanded)
			{
				foreach (TreeOverride nodeOverride in OverridesOf(node))
				{
					Appearance appearance = nodeOverride.PeekExpandedNodeAppearance;
					Image image = appearance == null ? null : appearance.ResolveImage(m_imageList);
					if (image != null)
					{
						return image;
					}
				}
			}
			foreach (TreeOverride nodeOverride in OverridesOf(node))
			{
				Appearance appearance = nodeOverride.PeekNodeAppearance;
				Image image = appearance == null ? null : appearance.ResolveImage(m_imageList);
				if (image != null)
				{
					return image;
				}
			}
			return null;
		}

		private List<Image> ImagesOf(UltraTreeNode node)
		{
			List<Image> images = new List<Image>();
			foreach (object item in node.LeftImages)
			{
				Image image = item as Image;
				if (image == null && item is int && m_imageList != null && (int)item >= 0 && (int)item < m_imageList.Images.Count)
				{
					image = m_imageList.Images[(int)item];
				}
				if (image != null)
				{
					images.Add(image);
				}
			}
			Image appearanceImage = AppearanceImageOf(node);
			if (appearanceImage != null)
			{
				images.Add(appearanceImage);
			}
			return images;
		}

		/// <summary>
		/// Points the node at the picture of its images, side by side, each in a LeftImagesSize
		/// slot. All pictures have room for the most images any node has; a node with fewer
		/// leaves the rest blank.
		/// </summary>
		private void ShowImages(UltraTreeNode node)
		{
			List<Image> images = ImagesOf(node);
			if (images.Count > m_imageSlots)
			{
				m_imageSlots = images.Count;
				RebuildImages();
				return;
			}
			if (m_imageSlots == 0)
			{
				return;
			}
			int index = CompositeIndex(images);
			if (node.ImageIndex != index)
			{
				node.ImageIndex = index;
			}
			if (node.SelectedImageIndex != index)
			{
				node.SelectedImageIndex = index;
			}
		}

		private int CompositeIndex(List<Image> images)
		{
			string key = "";
			foreach (Image image in images)
			{
				int id;
				if (!m_imageIds.TryGetValue(image, out id))
				{
					id = m_imageIds.Count;
					m_imageIds[image] = id;
				}
				key += id + ",";
			}
			int index;
			if (m_compositeIndex.TryGetValue(key, out index))
			{
				return index;
			}
			Size size = m_composites.ImageSize;
			Bitmap picture = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
			using (Graphics graphics = Graphics.FromImage(picture))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				int slotWidth = Math.Max(1, m_leftImagesSize.Width);
				for (int i = 0; i < images.Count; i++)
				{
					Image image = images[i];
					Rectangle slot = new Rectangle(i * slotWidth, 0, slotWidth, size.Height);
					if (image.Width <= 0 || image.Height <= 0)
					{
						continue;
					}
					float scale = Math.Min((float)slot.Width / image.Width, (float)slot.Height / image.Height);
					int width = Math.Max(1, (int)(image.Width * scale));
					int height = Math.Max(1, (int)(image.Height * scale));
					graphics.DrawImage(image, new Rectangle(slot.X + (slot.Width - width) / 2, slot.Y + (slot.Height - height) / 2, width, height));
				}
			}
			m_compositeImages.Add(picture);
			m_composites.Images.Add(picture);
			index = m_composites.Images.Count - 1;
			m_compositeIndex[key] = index;
			return index;
		}

		/// <summary>
		/// Makes a new image list for the present slot count and points every node at it.
		/// </summary>
		private void RebuildImages()
		{
			ImageList old = m_composites;
			List<Image> oldImages = new List<Image>(m_compositeImages);
			m_compositeImages.Clear();
			m_compositeIndex.Clear();
			m_imageIds.Clear();
			m_composites = null;
			if (m_imageSlots > 0)
			{
				int slotWidth = Math.Max(1, m_leftImagesSize.Width);
				m_composites = new ImageList();
				m_composites.ColorDepth = ColorDepth.Depth32Bit;
				m_composites.ImageSize = new Size(Math.Min(256, slotWidth * m_imageSlots), Math.Max(1, Math.Min(256, m_leftImagesSize.Height)));
			}
			base.ImageList = m_composites;
			if (old != null)
			{
				old.Dispose();
			}
			foreach (Image image in oldImages)
			{
				image.Dispose();
			}
			if (m_composites != null)
			{
				RefreshAllNodes();
			}
		}

		/// <summary>
		/// Forgets the pictures once the tree is empty, so they do not pile up over rebuilds.
		/// </summary>
		private void ResetImages()
		{
			if (m_imageSlots > 0)
			{
				m_imageSlots = 0;
				RebuildImages();
			}
		}

		#endregion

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

		/// <summary>
		/// A click or key press that moves the TreeView's selection selects the node.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (m_syncing || node == null)
			{
				return;
			}
			if (e.Node == m_handledPress)
			{
				// The press was handled in OnMouseDown.
				m_handledPress = null;
				ShowSelection();
				return;
			}
			if (e.Node == m_collapsing)
			{
				// The TreeView moves its highlight to a node collapsed over it; the selection
				// stays as it is.
				m_collapsing = null;
				return;
			}
			Keys modifiers = Control.ModifierKeys;
			bool multiple = AllowsMultiple(node);
			List<UltraTreeNode> selection;
			if (multiple && (modifiers & Keys.Control) != 0)
			{
				selection = new List<UltraTreeNode>();
				foreach (UltraTreeNode selected in m_selectedNodes.m_nodes)
				{
					if (AllowsMultiple(selected))
					{
						selection.Add(selected);
					}
				}
				if (!selection.Remove(node))
				{
					selection.Add(node);
				}
			}
			else if (multiple && (modifiers & Keys.Shift) != 0)
			{
				selection = RangeTo(node);
			}
			else if (node.m_selected && m_selectedNodes.Count > 1 && (Control.MouseButtons & MouseButtons.Left) != 0)
			{
				// A press on a node of a larger selection keeps the selection, so that it can be
				// dragged; releasing the button without a drag selects the node alone.
				m_pendingClick = node;
				m_activeNode = node;
				return;
			}
			else
			{
				selection = new List<UltraTreeNode>();
				selection.Add(node);
			}
			m_activeNode = node;
			SetSelection(selection);
		}

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand(e);
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (!m_syncing && node != null)
			{
				node.m_expanded = true;
			}
			if (node != null)
			{
				RefreshNode(node);
			}
		}

		protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
		{
			base.OnBeforeCollapse(e);
			if (!e.Cancel)
			{
				m_collapsing = e.Node;
			}
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse(e);
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (!m_syncing && node != null)
			{
				node.m_expanded = false;
			}
			if (node != null)
			{
				RefreshNode(node);
			}
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			m_pendingClick = null;
			UltraTreeNode node = e.Item as UltraTreeNode;
			if (node != null && node.TreeView == this && e.Button == MouseButtons.Left)
			{
				if (!node.m_selected)
				{
					List<UltraTreeNode> selection = new List<UltraTreeNode>();
					selection.Add(node);
					m_activeNode = node;
					SetSelection(selection);
				}
				if (SelectionDragStart != null)
				{
					SelectionDragStart(this, EventArgs.Empty);
				}
			}
			base.OnItemDrag(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			m_collapsing = null;
			base.OnKeyDown(e);
		}

		/// <summary>
		/// The TreeView raises no AfterSelect for a press on its own highlighted node; such a
		/// press is handled here like one on any other node.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_collapsing = null;
			m_hotNode = GetNodeFromPoint(e.Location);
			UltraTreeNode node = m_hotNode;
			if (e.Button == MouseButtons.Left && node != null && node == SelectedNode && HitTest(e.Location).Location != TreeViewHitTestLocations.PlusMinus)
			{
				Keys modifiers = Control.ModifierKeys;
				if ((modifiers & Keys.Control) != 0 && AllowsMultiple(node))
				{
					SetNodeSelected(node, !node.m_selected);
				}
				else if ((modifiers & (Keys.Control | Keys.Shift)) == 0 && node.m_selected && m_selectedNodes.Count > 1)
				{
					m_pendingClick = node;
				}
				else if ((modifiers & (Keys.Control | Keys.Shift)) == 0 && !node.m_selected)
				{
					List<UltraTreeNode> selection = new List<UltraTreeNode>();
					selection.Add(node);
					m_activeNode = node;
					SetSelection(selection);
				}
				m_handledPress = node;
			}
			try
			{
				base.OnMouseDown(e);
			}
			finally
			{
				m_handledPress = null;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			UltraTreeNode node = m_pendingClick;
			m_pendingClick = null;
			if (node != null && node.TreeView == this)
			{
				List<UltraTreeNode> selection = new List<UltraTreeNode>();
				selection.Add(node);
				SetSelection(selection);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			m_element.LastElementEntered = UIElement.ElementFromPoint(e.Location);
			m_hotNode = GetNodeFromPoint(e.Location);
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_element.LastElementEntered = null;
			m_hotNode = null;
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// The TreeView picks its top node when it gets the focus with no node picked; that is
		/// not taken as a selection, and the TreeView's highlight goes back to the selection.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			TreeNode shown = SelectedNode;
			Quietly(delegate
			{
				base.OnGotFocus(e);
			});
			if (SelectedNode != shown)
			{
				ShowSelection();
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			m_fonts.Clear();
			RefreshAllNodes();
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

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				base.ImageList = null;
				if (m_composites != null)
				{
					m_composites.Dispose();
					m_composites = null;
				}
				foreach (Image image in m_compositeImages)
				{
					image.Dispose();
				}
				m_compositeImages.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
