/*
 * Shows a document's attachments as a two-level tree: one bold header node per attachment entity
 * type, each holding the attachments of that type. AttachToDocument stores the manager and
 * document and subscribes to the manager's change event. Populate then rebuilds the tree, and each
 * change event reruns Populate. The control is its own sort comparer, ordering headers by entity
 * type value and attachments by name. Selection changes are passed on through
 * SelectionChangedEvent. DCTreeReportData wraps a tree's node collection and exposes it as
 * IDocCenterTreeReport.TreeNodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Common.Documents;
using Rallato.Common.Reports;

namespace Rallato.Document.CommonUtils.Controls
{
   public partial class AttachmentListControl : UserControl, IComparer
   {
      /// <summary>
      /// Receives true only when exactly one attachment node is selected, as AttachmentSelected
      /// defines it.
      /// </summary>
      public delegate void SelectionChanged(bool attachmentSelected);

      public event SelectionChanged SelectionChangedEvent;

      // public properties
      public bool AttachmentSelected
      {
         get
         {
            {
               // The answer is true only when exactly one node is selected and that node is an
               // attachment; a selected group header or a multi-selection gives false.
               if (ultraTree1 != null && ultraTree1.SelectedNodes.Count == 1)
               {
                  foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in ultraTree1.SelectedNodes)
                  {
                     if (node.Tag is DCDocumentAttachment)
                     {
                        return true;
                     }
                  }
               }

               return false;
            }
         }
      }

      // public properties
      public int AttachmentCount
      {
         get
         {
            {
               int attachmentCount = 0;
               // Root nodes are the type headers and attachments sit one level below them, so
               // summing child counts gives the attachment total; for example, headers with 3 and
               // 2 children give 5.
               foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in ultraTree1.Nodes)
               {
                  attachmentCount += node.Nodes.Count;
               }

               return attachmentCount;
            }
         }
      }

      public AttachmentListControl()
      {
         InitializeComponent();
         // The comparer is set before sorting is turned on, so ascending order uses Compare rather
         // than the default text order.
         ultraTree1.Override.SortComparer = this;
         ultraTree1.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
      }

      /// <summary>
      /// Both are set by AttachToDocument and cleared by CleanupReferences; Populate reads
      /// m_document and the change subscription lives on m_manager.
      /// </summary>
      private DocumentManager m_manager = null;
      private DCDocument m_document = null;

      /// <summary>
      /// This method will unregister our abilities to make changes to a document that has not been
      /// saved yet.
      /// </summary>
      private void UnregisterManager()
      {
         // This must run while m_manager still points to the old manager, or that manager would
         // keep calling this control.
         if (m_manager != null)
            m_manager.InfoChangedEvent -= new InfoChanged(DocumentManager_Changed);
      }

       /// <summary>
      /// This method will attach the attachment control to a documnet. It will populate and listen for 
      /// relevant updates from the current POAssist
      /// </summary>
       /// <param name="man">Document Managerobject</param>
       /// <param name="document">Document object to attach to the control</param>
       public void AttachToDocument( DocumentManager man, DCDocument document )
      {
         Nodes.Clear();
         // Unsubscribing first means repeated calls never leave more than one handler on the old
         // manager.
         UnregisterManager();
         man.InfoChangedEvent += new InfoChanged( DocumentManager_Changed );
         m_manager = man;
         m_document = document;
         Populate();
      }

      private Infragistics.Win.UltraWinTree.TreeNodesCollection Nodes
      {
         get
         {
            if (ultraTree1 == null)
            {
               return null;
            }   
            return ultraTree1.Nodes;
         }
      }

      /// <summary>
      /// Rebuilds the whole tree on every call, so any earlier selection and expansion state is
      /// lost.
      /// </summary>
      public void Populate()
      {
         Nodes.Clear();
         if (m_document != null)
         {
            foreach (DCDocumentAttachment attachment in m_document.Attachments)
            {
               // Office-type attachments are never listed.
               if (attachment.DocumentAttachmentKey.Type != EAttachmentEntityType.Office)
                  AddAttachmentNode(attachment);
            }
         }
      }

      internal Infragistics.Win.UltraWinTree.UltraTreeNode AddAttachmentNode(DCDocumentAttachment addme)
      {
         // Returns the matching type header, creating it on first use, so headers appear only for
         // types that have attachments.
         Infragistics.Win.UltraWinTree.UltraTreeNode parent = FindParentNode(addme);
         
         // we found our parent lets create some more nodes
         Infragistics.Win.UltraWinTree.UltraTreeNode newNode = new Infragistics.Win.UltraWinTree.UltraTreeNode();
         newNode.Text = addme.Entity.Name_AttachmentNode;
         
         // The Tag holds the attachment itself, which SelectedAttachments, AttachmentSelected and
         // Compare rely on to tell attachments from headers.
         newNode.Tag = addme;
         if (addme.IsSigned)
            newNode.LeftImages.Add(imageList1.Images[0]);
         parent.Nodes.Add(newNode);
         return newNode;
      }

      private Infragistics.Win.UltraWinTree.UltraTreeNode FindParentNode(DCDocumentAttachment whosMyDaddy)
      {
         foreach (Infragistics.Win.UltraWinTree.UltraTreeNode parent in Nodes)
         {
            // A linear scan of the root nodes; each root's Tag is the entity type it groups.
            if ( whosMyDaddy.DocumentAttachmentKey.Type == (EAttachmentEntityType)parent.Tag)
               return parent;
         }

         // The text taken from the type name is replaced by the switch below; any type not listed
         // there is labelled "Undefined".
         Infragistics.Win.UltraWinTree.UltraTreeNode value = new Infragistics.Win.UltraWinTree.UltraTreeNode(whosMyDaddy.DocumentAttachmentKey.Type.ToString());
         value.Tag = whosMyDaddy.DocumentAttachmentKey.Type;
         value.Override.NodeAppearance.ForeColor = Color.Navy;
         value.Override.NodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;

         switch (whosMyDaddy.DocumentAttachmentKey.Type)
         {
            case EAttachmentEntityType.RefferedBy: value.Text = "Referred BY"; break;
            case EAttachmentEntityType.PatientDentalPlan: value.Text = "Dental Plan"; break;
            case EAttachmentEntityType.Employer: value.Text = "Employer"; break;
            case EAttachmentEntityType.PatientMedicalPlan: value.Text = "Medical Plan"; break;
            case EAttachmentEntityType.Patient: value.Text = "Patient"; break;
            case EAttachmentEntityType.ProviderStaff: value.Text = "Provider/Staff"; break;
            case EAttachmentEntityType.RefferedTo: value.Text = "Referred TO"; break;
            default: value.Text = "Undefined"; break;
         }
         // New headers start expanded so their attachments are visible right away.
         value.Expanded = true;
         Nodes.Add(value);
         return value;
      }

      /// <summary>
      /// Any manager change causes a full rebuild, whatever object changed.
      /// </summary>
      private void DocumentManager_Changed(object changedObject, POAEventArgs e)
      {
         Populate();
      }

      // retrieve all the selected Attachment(s)
      public DCDocumentAttachment[] SelectedAttachments
      {
         get
         {
            List<DCDocumentAttachment> value = new List<DCDocumentAttachment>();
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in ultraTree1.SelectedNodes)
            {
               // A selected header node is not an attachment, so it adds a null entry to the
               // array.
               value.Add(node.Tag as DCDocumentAttachment);
            }
            return value.ToArray();
         }
      }

      private void ultraTree1_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
      {
         // Reports AttachmentSelected, not the raw selection, so listeners learn only whether one
         // single attachment is chosen.
         if (SelectionChangedEvent != null)
            SelectionChangedEvent(AttachmentSelected);
      }

      // Comparer for our tree
      public int Compare(object x, object y)
      {
         // sorting by attachment name?
         if ((x as Infragistics.Win.UltraWinTree.UltraTreeNode).Tag is DCDocumentAttachment)
         {
            // Attachments are compared by display text, ignoring case; for example, "alpha" sorts
            // before "Beta".
            return String.Compare((x as Infragistics.Win.UltraWinTree.UltraTreeNode).Text, (y as Infragistics.Win.UltraWinTree.UltraTreeNode).Text, true);
         }
         else if ((x as Infragistics.Win.UltraWinTree.UltraTreeNode).Tag is EAttachmentEntityType)
         {
            // Headers sort by the integer value of their entity type, so group order follows the
            // type's numeric order and not its label.
            int xValue = (int)(x as Infragistics.Win.UltraWinTree.UltraTreeNode).Tag;
            int yValue = (int)(y as Infragistics.Win.UltraWinTree.UltraTreeNode).Tag;

            if (xValue < yValue)
               return -1;
            else if (xValue == yValue)
               return 0;
            else
               return 1;
         }
         // A pair that matches neither tag kind counts as equal.
         return 0;
      }

      public void CleanupReferences()
      {
         // Drops the manager subscription and both references, leaving Populate with nothing to
         // show until AttachToDocument is called again.
         UnregisterManager();
         m_manager = null;
         m_document = null;
      }
   }

   internal class DCTreeReportData : IDocCenterTreeReport
   {
      private Infragistics.Win.UltraWinTree.TreeNodesCollection m_treeNodesCollection;

      public DCTreeReportData(Infragistics.Win.UltraWinTree.TreeNodesCollection treeNodes)
      {
         m_treeNodesCollection = treeNodes;
      }

      #region IDocCenterTreeReport Members

      public object TreeNodes
      {
         get { return m_treeNodesCollection; }
      }

      #endregion
   }
}
