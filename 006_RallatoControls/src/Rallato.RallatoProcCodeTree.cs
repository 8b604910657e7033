/*
 * Builds a two-level tree from RallatoSysCache: category nodes on top and code nodes beneath them,
 * each tagged with RallatoProcCodeNodeType so a category can be told from a code. The constructor
 * picks the category source and filters from the tree type, and the nodes are built lazily by
 * Initialize, which is reached from OnEndInit, OnCreateControl or FindNode and runs only once.
 * Hovering selects the node under the pointer. A left release that began in a node's client area,
 * or the Enter key, writes the selected code node's key into the hosting DropDownEditorButton's
 * editor and closes the drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;

using Rallato.POAssist;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Rallato.Strings;

namespace Rallato.Controls
{
	public class RallatoProcCodeTree : Infragistics.Win.UltraWinTree.UltraTree
	{
		private   System.ComponentModel.IContainer	components;
		/// <summary>
		/// Set on a left-button press inside a node's client area and read on the following mouse
		/// up, so only a click that started on a node commits a value.
		/// </summary>
		private   bool								isMouseDownInNodeArea;
		private   EntityCollection					m_CategoryCollection;
		private   bool								m_IncludeMultiCodes;
		private   bool								m_IsDiagnosticTree;
		/// <summary>
		/// Guards Initialize so the nodes are built once, even though several entry points call it.
		/// </summary>
		private   bool								isInitialized;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

        #region PUBLIC : (methods) CONSTRUCTUR
        /// <summary>
		/// Constructor for ProcCode tree. The tree type decides if the tree
		/// shows diagnostic or procedure codes, and if it also shows multiple codes.
		/// </summary>
		public RallatoProcCodeTree(RallatoProcCodeTreeType TreeType) : base()
		{
			switch (TreeType)
			{
				case RallatoProcCodeTreeType.DiagnosticTree:
					m_IsDiagnosticTree = true;
					m_IncludeMultiCodes = false;
					m_CategoryCollection = RallatoSysCache.CodeCategories.AllDiagnosticCategories;
					break;

				case RallatoProcCodeTreeType.ProcedurePlusMultiCode:
					m_IsDiagnosticTree = false;
					m_IncludeMultiCodes = true;
					m_CategoryCollection = RallatoSysCache.CodeCategories.AllProcedureCategories;
					break;

				// In this case m_IncludeMultiCodes keeps its default of false, so the 999 category
				// is not added.
				case RallatoProcCodeTreeType.ProcedureTree:
				default:
					m_IsDiagnosticTree = false;
					m_CategoryCollection = RallatoSysCache.CodeCategories.AllProcedureCategories;
					break;
			}

			InitializeComponent();
			
			// The tree starts hidden; its handlers are attached here instead of in
			// InitializeComponent.
			this.Visible = false;
			MouseUp   += new System.Windows.Forms.MouseEventHandler(this.OnProcTreeMouseUp);
			MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnProcTreeMouseDown);
			KeyDown   += new System.Windows.Forms.KeyEventHandler(this.OnProcTreeKeyDown);
		}
		#endregion

        #region PUBLIC : (methods) ShouldSerializeNodes

        /// <summary>
        /// Returning false keeps the designer from writing Nodes into form code, since they are
        /// rebuilt from the cache at run time.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeNodes()
        {
            return (false);
        }
        #endregion

        #region PRIVATE : (methods) Initialize

        /// <summary>
		/// Initialize tree with categories and nodes.
		/// </summary>
		private void Initialize()
		{
			if (isInitialized)
				return;

			// The flag is set before CreateNodes so a nested call that reaches Initialize returns
			// at once.
			isInitialized = true;

			// Set the default Override settings
			this.Override.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Extended;
			this.Override.AllowCopy     = Infragistics.Win.DefaultableBoolean.False;
			this.Override.AllowCut      = Infragistics.Win.DefaultableBoolean.False;
			this.Override.AllowDelete   = Infragistics.Win.DefaultableBoolean.False;
			this.Override.AllowPaste    = Infragistics.Win.DefaultableBoolean.False;
			this.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;

			// Create and add the Nodes at runtime.
			CreateNodes();
		}
		#endregion

        #region PRIVATE : (methods) AddNode

        private void AddNode(string CategoryNodeKey, string ADACode, string Desc)
		{
			try
			{
				// The record's category number, as text, must match a category key built in
				// CreateNodes; if the lookup yields no node the record is skipped, and any
				// exception is logged to the console so the remaining records still load.
				UltraTreeNode CategoryNode = this.Nodes[CategoryNodeKey];
				if (null != CategoryNode)
				{
					// The code is both the key and the text prefix, so code A1 with description
					// Exam gets key A1 and the text "A1 - Exam"; FindNode and the commit handlers
					// rely on that key.
					UltraTreeNode	ProcCodeNode = new UltraTreeNode(ADACode, ADACode + " - " + Desc);
					if (null != ProcCodeNode)
					{
						ProcCodeNode.Tag = RallatoProcCodeNodeType.CodeNode;
						CategoryNode.Nodes.Add(ProcCodeNode);
					}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("Adding Node to RallatoProcCodeTree failed:" + e.Message);
			}
		}
		#endregion

        #region PRIVATE : (methods) CreateNodes
        private void CreateNodes()
		{
			if (null == m_CategoryCollection)
				return;

			// Existing nodes are cleared so a rebuild does not duplicate categories.
			this.Nodes.Clear();
			UltraTreeNode	node;

			foreach (object EntryCat in m_CategoryCollection)
			{
				if (!m_IsDiagnosticTree)
				{
					// Category keys are DefId as text; for example, DefId 7 gives key "7", which
					// AddNode matches against a record whose Category is 7.
					short defId = (EntryCat as ProcCodeCatRecord).DefId;

						node = new UltraTreeNode( defId.ToString(),
						(EntryCat as ProcCodeCatRecord).Description);
				}
				else
				{
                    node = new UltraTreeNode((EntryCat as DiagonsisCategoryRecord).DefId.ToString(),
                         (EntryCat as DiagonsisCategoryRecord).Description);
				}

				if (null != node)
				{
					node.Tag = RallatoProcCodeNodeType.CategoryNode;
					this.Nodes.Add(node);
				}
			}

			// Add special handling for the MultiCode Procedure Category.
			if (m_IncludeMultiCodes)
			{
				string	MultiProcCode = StringMgr.RallatoGetString(StringMgr.Module._DIALOG, "MultiCodesCategoryText");

				// Key "999" matches procedure records whose Category is 999.
				node = new UltraTreeNode("999", MultiProcCode);
				if (null != node)
				{
					node.Tag = RallatoProcCodeNodeType.CategoryNode;
					this.Nodes.Add(node);
				}
			}
			
			// Add ProcedureCodeRecord records into RallatoProcCodeTree.

			foreach (ProcedureCodeRecord	PRec in RallatoSysCache.ProcedureCodes.AllSortedByADA)
			{
				// Procedure trees take records with DiagnosisCode 0, diagnostic trees take records
				// with a nonzero DiagnosisCode, and the multi-code tree also takes every Category
				// 999 record.
				if ((0 == PRec.DiagnosisCode && !m_IsDiagnosticTree) ||
					(0 != PRec.DiagnosisCode &&  m_IsDiagnosticTree) ||
					(999 == PRec.Category && m_IncludeMultiCodes))
				{
					AddNode(PRec.Category.ToString(), PRec.ADACode, PRec.Description);
				}
			}
		}
		#endregion

        #region PRIVATE : (methods) SelectNearestNode
        /// <summary>
		/// Select the node at the mouseDown location and update the current selectedIndex of the proc Tree.
		/// </summary>
		/// <param name="pt">Position of the pointer.</param>
		private void SelectNearestNode(Point pt)
		{
			// If the mouse is still over the selected node, just select and stop.
			if (1 <= this.SelectedNodes.Count)
			{
				// Fast path: if the pointer's Y is still within the first selected node's
				// rectangle, that node only becomes active again.
				UIElement       uie = this.SelectedNodes[0].UIElement;

				if (null != uie)
				{
					if (pt.Y >= uie.Rect.Top)
					{
						if (pt.Y <= uie.Rect.Bottom)
						{
							this.ActiveNode = this.SelectedNodes[0];
							return;
						}
					}
				}
			}

			UIElement       uie1 = null;
			UltraTreeNode   node;
			
			// Otherwise, find the visible node under the pointer.
			//
			for (node = this.TopNode; null != node; node = node.NextVisibleNode)
			{
				uie1 = node.UIElement;

				if (null == uie1)
				{
					return;
				}
				
				if (pt.Y >= uie1.Rect.Top)
				{
					if (pt.Y <= uie1.Rect.Bottom)
					{
						// Clearing first keeps hover selection to a single node, although Extended
						// selection is allowed.
						this.SelectedNodes.Clear();

						node.Selected = true;
						this.ActiveNode = node;

						return;
					}
				}
			}
		}

		#endregion
		
		#region PUBLIC : (methods) SelectCode
		public void SelectCode(string Code)
		{
			UltraTreeNode	node = FindNode(Code);
			if (null != node)
			{
				this.SelectedNodes.Clear();
				node.Selected = true;
				this.ActiveNode = node;
				// Scrolls the found node into view after FindNode has expanded its category.
				node.BringIntoView(false);
			}
		}
		#endregion
		
		#region PRIVATE : (methods) FindNode
		private UltraTreeNode FindNode(string Code)
		{
			// Lazy build, so SelectCode works even before the control has been created.
			if (!isInitialized)
				Initialize();
			
			if (0 == this.Nodes.Count)
				return null;

			// A null or empty code falls back to the first root node, or to the next visible node
			// if that one is hidden.
			if (null == Code || 0 == Code.Length)
			{
				if (this.Nodes[0].Visible)
					return this.Nodes[0];
				else
					return (this.Nodes[0].NextVisibleNode);
			}

			// Only children of the top-level categories are searched; expanding the matching
			// category makes the code node visible.
			for (int i = 0; i < this.Nodes.Count; ++i)
			{
				if (this.Nodes[i].Nodes.Exists(Code))
				{
					this.Nodes[i].Expanded = true;
					return this.Nodes[i].Nodes[Code];
				}
			}

			return null;
		}
		#endregion

		#region PRIVATE : (methods) IsOverScrollBar
		private bool IsOverScrollBar()
		{
			// True when the last element the pointer entered is a scroll bar or lies inside one,
			// so scrolling does not change the selection.
			UIElement		uie = this.ControlUIElement.LastElementEntered;

			if (null == uie)
				return false;

			if (uie is Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)
				return true;
			else if (null != uie.GetAncestor(typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)))
				return true;
			else
				return false;
		}
		#endregion

		protected override void OnEndInit()
		{
			Initialize();
			base.OnEndInit();
		}

		protected override void OnCreateControl()
		{
			Initialize();
			base.OnCreateControl();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Hover tracking: the node under the pointer follows the mouse, as in a drop-down
			// list.
			if (!IsOverScrollBar())
				SelectNearestNode(new Point(e.X, e.Y));
		}

		#region Event Handlers
		private void OnProcTreeMouseUp(Object sender, MouseEventArgs e)
		{
			// A release only commits when the press began on a node, so dragging in from the
			// scroll bar or an expansion indicator does nothing.
			if (this.isMouseDownInNodeArea)
			{
				RallatoProcCodeTree		ProcTree = sender as RallatoProcCodeTree;

				DropDownEditorButton	DropDownButton = DropDownEditorButton.FromControl(ProcTree);

				// sanity checking
				if (null != ProcTree && null != DropDownButton && 1 <= ProcTree.SelectedNodes.Count &&
					(RallatoProcCodeNodeType)ProcTree.SelectedNodes[0].Tag == RallatoProcCodeNodeType.CodeNode)
				{
					// Only code nodes commit; releasing over a category leaves the drop-down open.
					DropDownButton.Editor.Value = ProcTree.SelectedNodes[0].Key;
					DropDownButton.CloseUp();
				}
			}
		}

		private void OnProcTreeMouseDown(Object sender, MouseEventArgs e)
		{
			// Reset on every press so a stale flag from an earlier click cannot commit.
			this.isMouseDownInNodeArea = false;

			if (e.Button == MouseButtons.Left)
			{
				RallatoProcCodeTree		ProcTree = sender as RallatoProcCodeTree;

				if (null != ProcTree)
				{
					Point			 pt       = new Point(e.X, e.Y);
					UIElement        uie      = ((UIElement)ProcTree.UIElement).ElementFromPoint(pt);;

					// The press must hit something other than an expansion indicator and lie
					// within a node's client area.
					if (null != uie && !(uie is ExpansionIndicatorUIElement) && 
						null != uie.GetAncestor(typeof(NodeClientAreaUIElement)))
					{
						this.isMouseDownInNodeArea = true;
					}
				}
			}
		}

		private void OnProcTreeKeyDown(Object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				RallatoProcCodeTree		ProcTree = sender as RallatoProcCodeTree;
				DropDownEditorButton	DropDownButton = DropDownEditorButton.FromControl(ProcTree);
	
				if (null != ProcTree && null != DropDownButton && 1 <= ProcTree.SelectedNodes.Count &&
					(RallatoProcCodeNodeType)ProcTree.SelectedNodes[0].Tag == RallatoProcCodeNodeType.CodeNode)
				{
					DropDownButton.Editor.Value = ProcTree.SelectedNodes[0].Key;
					DropDownButton.CloseUp();
					// Marking the key handled keeps Enter from being processed further once a code
					// has been committed.
					e.Handled = true;
				}
			}
		}
		#endregion
	}
}
