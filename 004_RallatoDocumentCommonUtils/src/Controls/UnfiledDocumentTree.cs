using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Rallato.POAssist;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.Controls
{
	/// <summary>
	/// The documents that are filed under no entity, one node each, several of which can be selected. It is
	/// rebuilt when its manager reports a change, keeping the selection.
	/// </summary>
	public class UnfiledDocumentTree : UserControl
	{
		private readonly UltraTree m_tree = new UltraTree();
		private DocumentManager m_manager;

		public event EventHandler SelectionChangedEvent;

		public UnfiledDocumentTree()
		{
			m_tree.Dock = DockStyle.Fill;
			m_tree.HideSelection = false;
			m_tree.Override.SelectionType = SelectType.Extended;
			m_tree.AfterSelect += new AfterNodeSelectEventHandler(Tree_AfterSelect);
			Controls.Add(m_tree);
		}

		public DocumentManager Manager
		{
			get { return m_manager; }
			set
			{
				CleanupMembers();
				m_manager = value;
				if (m_manager != null)
					m_manager.InfoChangedEvent += new InfoChanged(Manager_InfoChangedEvent);
				Populate();
			}
		}

		public List<DCDocumentAttachment> SelectedAttachments
		{
			get
			{
				List<DCDocumentAttachment> attachments = new List<DCDocumentAttachment>();
				foreach (UltraTreeNode node in m_tree.SelectedNodes)
					attachments.Add((DCDocumentAttachment)node.Tag);
				return attachments;
			}
		}

		public List<DCDocument> SelectedDocuments
		{
			get
			{
				List<DCDocument> documents = new List<DCDocument>();
				foreach (DCDocumentAttachment attachment in SelectedAttachments)
					documents.Add(attachment.Document);
				return documents;
			}
		}

		/// <summary>True when two or more documents are selected and the first can take in the others.</summary>
		public bool CanSelectedDocumentBeCombined
		{
			get
			{
				List<DCDocument> documents = SelectedDocuments;
				if (documents.Count < 2)
					return false;
				DCDocument first = documents[0];
				documents.RemoveAt(0);
				return first.ValidateMergeDocument(documents).Result == EDBResult.Success;
			}
		}

		public void SelectSingleAttachment(DCDocumentAttachment attachment)
		{
			m_tree.SelectedNodes.Clear();
			foreach (UltraTreeNode node in m_tree.Nodes)
				if (attachment != null && ((DCDocumentAttachment)node.Tag).Key == attachment.Key)
					node.Selected = true;
		}

		/// <summary>Lets go of the manager's events.</summary>
		public void CleanupMembers()
		{
			if (m_manager != null)
				m_manager.InfoChangedEvent -= new InfoChanged(Manager_InfoChangedEvent);
		}

		private void Populate()
		{
			List<int> selected = new List<int>();
			foreach (DCDocumentAttachment attachment in SelectedAttachments)
				selected.Add(attachment.Key);
			// Loading the list can raise the manager's change event, which populates the tree too: the nodes
			// are cleared after it, so that each document has one node.
			List<DCDocumentAttachment> attachments = m_manager == null ? new List<DCDocumentAttachment>() : m_manager.UnfiledAttachments;
			m_tree.Nodes.Clear();
			foreach (DCDocumentAttachment attachment in attachments)
			{
				UltraTreeNode node = new UltraTreeNode(attachment.Key.ToString(), attachment.Document.GetNodeDescription);
				node.Tag = attachment;
				m_tree.Nodes.Add(node);
				node.Selected = selected.Contains(attachment.Key);
			}
		}

		private void Manager_InfoChangedEvent(object changedObject, POAEventArgs e)
		{
			Populate();
			OnSelectionChanged();
		}

		private void Tree_AfterSelect(object sender, SelectEventArgs e)
		{
			OnSelectionChanged();
		}

		private void OnSelectionChanged()
		{
			if (SelectionChangedEvent != null)
				SelectionChangedEvent(this, EventArgs.Empty);
		}
	}
}
