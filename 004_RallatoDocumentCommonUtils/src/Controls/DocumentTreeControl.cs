/*
 * Shows document attachments as a three-level tree of entity, category and attachment nodes, built
 * from the DocumentFilter assigned to the control. From the tree the user can select, sign, print,
 * delete, recategorize, merge and import documents. Populate rebuilds the tree from scratch.
 * Repopulate first keeps the old nodes, then uses GetNodeFromNode to copy their expansion and
 * selection onto the new ones. Filter change events drive both rebuilds, and the filter's events
 * are suspended while the tree or the database changes so the control does not rebuild itself in
 * the middle of an operation. Selection changes are reported through SelectionChangedEvent, or
 * through SelectedAttachmentRefreshedEvent when the same single attachment stays selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

using Rallato.Common.Documents;
using Rallato.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Imaging;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.ReportEngine;
using Rallato.Shared.Legacy;
using Insurance = Rallato.POAssist.Insurance;

namespace Rallato.Document.CommonUtils.Controls
{
    public partial class DocumentTreeControl : UserControl, IComparer, IDisposable
    {
        /// <summary>
        /// Chooses which string GetStringForRadio returns: the message text, or the label of the
        /// first or second radio button of the delete prompt.
        /// </summary>
        private enum ControlType
        {
            Text,
            RB1,
            RB2
        }

        /// <summary>
        /// Chooses the wording set that GetStringForRadio builds for the delete prompt.
        /// DeleteDocuments picks the value from two things: whether the attachment's entity is the
        /// tree root, and whether that root is a patient.
        /// </summary>
        private enum DeleteType
        {
            Fig10,
            Fig12,
            Fig14
        }

        /// <summary>
        /// Raised by ultraTree1_AfterSelect after a selection pass, unless m_rePopulating is set or
        /// the refreshed event below is raised instead.
        /// </summary>
        public event EventHandler SelectionChangedEvent;
        /// <summary>
        /// Raised instead of SelectionChangedEvent under three conditions: exactly one attachment
        /// is selected, it has the same AttachmentKey as the single attachment selected before, and
        /// this event has subscribers. Without subscribers the plain SelectionChangedEvent is
        /// raised.
        /// </summary>
        public event EventHandler SelectedAttachmentRefreshedEvent;

        // fields
        RallatoImageList m_ImagesSmall = new RallatoImageList();
        /// <summary>
        /// When true, Populate also adds entity nodes that have no filtered and no additional
        /// attachments.
        /// </summary>
        private bool m_showEmptyEntities = false;
        /// <summary>
        /// Source of every node in the tree. While it is null the tree stays empty and
        /// filter-dependent actions have nothing to read.
        /// </summary>
        private DocumentFilter m_filter = null;
        /// <summary>
        /// True only for the duration of Repopulate. While it is set, ultraTree1_AfterSelect raises
        /// no events, so tearing down and rebuilding the selection stays silent.
        /// </summary>
        private bool m_rePopulating = false;
        /// <summary>
        /// The attachment the open context menu acts on. contextMenuStrip1_Opening sets it, and
        /// resets it to null when it refuses to open, so ItemClicked does nothing in that case.
        /// </summary>
        private DCDocumentAttachment m_contextMenuAttachment = null;

        /// <summary>
        /// The single attachment selected after the last selection pass. It is null when the
        /// selection was empty, held several nodes, or held no attachment. ultraTree1_AfterSelect
        /// compares it by AttachmentKey.
        /// </summary>
        private DCDocumentAttachment m_prevouslySelectedAttachment = null;

        public DocumentTreeControl()
        {
            // Designer controls must exist before the tree overrides below are configured.
            InitializeComponent();
            // Subscribes to a static settings event, so a sort-order change reorders this tree
            // through DCSettingsManager_DCSettingsChangedEvent.
            DCSettingsManager.DCSettingsChangedEvent += new DCSettingsManager.DCSettingChanged(DCSettingsManager_DCSettingsChangedEvent);

            // Every level of the tree is sorted through Compare on this control, in ascending
            // order; Compare itself handles the descending date setting.
            ultraTree1.Override.SortComparer = this;
            ultraTree1.Override.Sort = SortType.Ascending;
            ultraTree1.SelectionDragStart += new EventHandler(OnSelectionDragStart);
            // Selection behaviour is set per node level by index into NodeLevelOverrides. Starting
            // a drag from a selection is handled by OnSelectionDragStart.
            ultraTree1.NodeLevelOverrides[1].SelectionType = SelectType.ExtendedAutoDrag;
            ultraTree1.NodeLevelOverrides[2].SelectionType = SelectType.Single;

            // Loads the icon set that SetNodeImages indexes with TreeIconsSmall.Images values.
            ResourceManager manager = new ResourceManager("Rallato.Document.CommonUtils.TreeIconsSmall", typeof(TreeIconsSmall).Assembly);
            m_ImagesSmall.Load(manager, Color.Silver);
        }

        #region interface
        [Browsable(true),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowEmptyEntities
        {
            get { return m_showEmptyEntities; }
            set
            {
                // Rebuilds only on a real change. It uses Repopulate so expansion and selection
                // survive the rebuild.
                if (m_showEmptyEntities != value)
                {
                    m_showEmptyEntities = value;
                    Repopulate();
                }
            }
        }

        [Browsable(true),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DocumentFilter DocumentFilter
        {
            get { return m_filter; }
            set
            {
                // Reference comparison, so assigning the same filter again does nothing.
                if (value != m_filter)
                {
                    // Unhooks the old filter first so its later changes no longer rebuild this
                    // tree.
                    if (m_filter != null)
                    {
                        m_filter.InfoChangedEvent -= new InfoChanged(Filter_InfoChangedEvent);
                    }

                    m_filter = value;

                    if (m_filter != null)
                    {
                        m_filter.InfoChangedEvent += new InfoChanged(Filter_InfoChangedEvent);
                    }
                    // Populate is used rather than Repopulate, so the old tree's expansion and
                    // selection are not carried over. With a null filter the tree is simply
                    // cleared.
                    Populate();
                }
            }
        }
        private TreeNodesCollection Nodes
        {
            get
            {
                // Returns null when ultraTree1 has not been created.
                if (ultraTree1 == null)
                {
                    return null;
                }
                else
                {
                    return this.ultraTree1.Nodes;
                }
            }
        }

        public int NodeCount
        {
            get
            {
                // Counts root entity nodes only, not their categories or attachments.
                return this.ultraTree1.Nodes.Count;
            }
        }
        public object[] SelectedObjects
        {
            get
            {
                // Collects the Tag of every selected node at any level, so the array can mix
                // entities, categories and attachments.
                List<object> selectedObj = new List<object>();

                foreach (UltraTreeNode node in ultraTree1.SelectedNodes)
                {
                    selectedObj.Add(node.Tag);
                }
                return selectedObj.ToArray();
            }
        }

        [Browsable(true),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DCDocumentAttachment> SelectedDocumentAttachments
        {
            get
            {


                // Only attachment nodes count; selected entity or category nodes are skipped.
                List<DCDocumentAttachment> selected = new List<DCDocumentAttachment>();

                foreach (UltraTreeNode node in ultraTree1.SelectedNodes)
                {
                    if (node.Tag is DCDocumentAttachment)
                    {
                        selected.Add(node.Tag as DCDocumentAttachment);
                    }
                }
                return selected;
            }
            set
            {
                // A null or empty list just clears the selection. The AfterSelect handler stays
                // attached while it does so.
                if (value == null || value.Count == 0)
                {
                    ultraTree1.SelectedNodes.Clear();
                }
                else if (!DoesSelectionMatch(value))  //selects that are already selected shouldn't be repeated
                {
                    // The handler is detached so selecting several nodes does not raise one event
                    // per node. A single manual call after the loop covers the whole batch.
                    ultraTree1.AfterSelect -= new AfterNodeSelectEventHandler(ultraTree1_AfterSelect);
                    ultraTree1.SelectedNodes.Clear();
                    try
                    {
                        foreach (DCDocumentAttachment docAttachment in value)
                        {
                            bool foundEntity = false;
                            // Walks the entity, category and attachment levels and stops at the
                            // first node whose attachment has the same AttachmentKey. A requested
                            // attachment that is not in the tree is skipped. Every third-level
                            // node is read as a DCDocumentAttachment, so any other tag there ends
                            // the whole pass through the catch below.
                            foreach (UltraTreeNode node in ultraTree1.Nodes)
                            {
                                foreach (UltraTreeNode category in node.Nodes)//this is the docCategory officially. yay
                                {
                                    foreach (UltraTreeNode item in category.Nodes)//this is the docAttach node
                                    {
                                        if ((item.Tag as DCDocumentAttachment).AttachmentKey == docAttachment.AttachmentKey)
                                        {
                                            foundEntity = true;
                                            item.Selected = true;
                                            break;
                                        }
                                    }
                                    if (foundEntity)
                                    {
                                        break;
                                    }
                                }
                                if (foundEntity)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        System.Console.WriteLine("Document Center tree selected attachments threw an exception:" + exception.Message);
                    }
                    // Reattaches the handler, then invokes it once by hand so subscribers see the
                    // finished selection.
                    ultraTree1.AfterSelect += new AfterNodeSelectEventHandler(ultraTree1_AfterSelect);
                    ultraTree1_AfterSelect(this, new SelectEventArgs(ultraTree1.SelectedNodes));
                }

            }
        }

        private bool DoesSelectionMatch(List<DCDocumentAttachment> itemsSelected)
        {
            bool itemMatches = false;
            // Compares list sizes first, then looks for each requested AttachmentKey among the
            // currently selected attachments.
            if (itemsSelected.Count == this.SelectedDocumentAttachments.Count)
            {
                foreach (DCDocumentAttachment docAttachment in itemsSelected)
                {
                    bool foundSelected = false;
                    foreach (DCDocumentAttachment selected in this.SelectedDocumentAttachments)
                    {
                        if (selected.AttachmentKey == docAttachment.AttachmentKey)
                        {
                            foundSelected = true;
                            break;
                        }
                    }
                    if (foundSelected == false)
                    {
                        itemMatches = false;
                        break;
                    }
                }
            }
            return itemMatches;
        }


        /// <summary>
        /// Selects the specified attachment.
        /// </summary>
        public void SelectAttachment(DCDocumentAttachment selectMe)
        {
            // A null argument leaves the selection untouched.
            if (selectMe != null)
            {
                DCDocument doc = selectMe.Document;

                foreach (UltraTreeNode root in ultraTree1.Nodes)
                {
                    // Matching runs in three steps. First the root entity is matched to the
                    // attachment's DocumentAttachmentKey, then the category to the document's
                    // Category.Key, then the attachment node by reference or by AttachmentKey.
                    if ((root.Tag as IDocumentAttachmentEntity).AttachmentKey.CompareTo(selectMe.DocumentAttachmentKey) == 0)
                    {
                        foreach (UltraTreeNode category in root.Nodes)
                        {
                            if ((category.Tag as DCDocumentCategory).Key == doc.Category.Key)
                            {
                                foreach (UltraTreeNode attach in category.Nodes)
                                {
                                    if (((object)selectMe == attach.Tag) || (attach.Tag as DCDocumentAttachment).AttachmentKey == selectMe.AttachmentKey)
                                    {
                                        // Both parents are expanded so the node is visible. The
                                        // old selection is cleared so this attachment ends up the
                                        // only selected node. If nothing matches, the tree is left
                                        // as it was.
                                        category.Expanded = true;
                                        root.Expanded = true;
                                        this.ultraTree1.SelectedNodes.Clear();
                                        attach.Selected = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public IDocumentAttachmentEntity GetRootEntityFromAttachment(Object tag)
        {
            IDocumentAttachmentEntity rootEnt = null;
            // Only selected nodes are searched, and the Tag is matched by reference. The result is
            // null if no selected node holds the tag. If several do, the last one's root entity
            // wins.
            foreach (UltraTreeNode node in this.ultraTree1.SelectedNodes)
            {
                if (node.Tag == tag)
                {
                    rootEnt = node.RootNode.Tag as IDocumentAttachmentEntity;
                }
            }
            return rootEnt;
        }

        /// <summary>
        /// Gets the active entity.
        /// </summary>
        public IDocumentAttachmentEntity ActiveEntity
        {
            get
            {
                // Returns the root of the first selected node, so a selected category or
                // attachment still yields its entity. Returns null when nothing is selected.
                return this.ultraTree1.SelectedNodes.Count > 0 ? this.ultraTree1.SelectedNodes[0].RootNode.Tag as IDocumentAttachmentEntity : null;
            }
        }

        // implementation
        private void Repopulate()
        {
            //save data from the old tree
            this.m_rePopulating = true;
            // Try/catch keeps a failed rebuild from escaping to the caller. The suppression flag
            // is cleared after the catch, so events resume either way.
            try
            {
                // Collects every old node object before Populate clears the tree. ReExpandNewTree
                // and GetNodeFromNode later read their Tag, Parent, Expanded and Selected values
                // to find the matching new nodes.
                ArrayList deadNodes = new ArrayList();
                ArrayList prevSelectedNodes = new ArrayList();


                foreach (UltraTreeNode entNode in ultraTree1.SelectedNodes)
                {
                    prevSelectedNodes.Add(entNode);
                }
                // Collected parent first: each entity, then its categories, then their
                // attachments, three levels deep.
                foreach (UltraTreeNode entityNode in ultraTree1.Nodes)
                {
                    deadNodes.Add(entityNode);
                    foreach (UltraTreeNode catNode in entityNode.Nodes)
                    {
                        deadNodes.Add(catNode);
                        foreach (UltraTreeNode node in catNode.Nodes)
                        {
                            deadNodes.Add(node);
                        }
                    }
                }

                // Populate replaces every node, so after this point ultraTree1 holds only new
                // nodes.
                this.Populate();

                // Copies expansion and selection from each old expanded or selected node onto its
                // counterpart in the new tree.
                this.ReExpandNewTree(deadNodes);

                if ((prevSelectedNodes != null) && (prevSelectedNodes.Count > 0))
                {
                    // Applies the saved selection again. Each old selected node is disposed once
                    // its counterpart has been looked up, whether or not one was found.
                    foreach (UltraTreeNode node in prevSelectedNodes)
                    {
                        UltraTreeNode nodeToBeSelected = GetNodeFromNode(this.Nodes, node);
                        if (nodeToBeSelected != null)
                        {
                            nodeToBeSelected.Selected = true;
                        }
                        node.Dispose();
                    }
                }

                // Records the restored single attachment, so the AfterSelect call at the end
                // compares the selection with itself. Example: attachment K was selected before
                // the rebuild and is found again. Both keys are K, so
                // SelectedAttachmentRefreshedEvent fires if it has subscribers.
                if (ultraTree1.SelectedNodes.Count == 1 && ultraTree1.SelectedNodes[0].Tag is DCDocumentAttachment)
                {
                    m_prevouslySelectedAttachment = ultraTree1.SelectedNodes[0].Tag as DCDocumentAttachment;
                }
                else
                {
                    m_prevouslySelectedAttachment = null;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("Error repopulating the tree : " + exception.Message);
            }
            this.m_rePopulating = false;
            // One manual selection pass after the rebuild reports the final state to subscribers.
            ultraTree1_AfterSelect(this, new SelectEventArgs(ultraTree1.SelectedNodes));
        }

        private void Populate()
        {
            // Suspends filter events so the work done here cannot re-enter Populate through
            // Filter_InfoChangedEvent. That work includes rebuilding or deleting a broken
            // attachment record.
            if (m_filter != null)
            {
                m_filter.SuspendEvents();
            }
            try
            {
                Cursor prevCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;


                // The tree is cleared even with no filter, so a null filter leaves it empty.
                ultraTree1.Nodes.Clear();


                if (m_filter != null)
                {
                    foreach (IDocumentAttachmentEntity entity in m_filter.FilteredEntities)
                    {
                        //first add nodes for the matching documents
                        UltraTreeNode entityNode = null;

                        // The entity node is created on the first attachment. An entity with no
                        // matches gets no node unless one of the later rules adds it.
                        foreach (DCDocumentAttachment attachment in m_filter.GetFilteredAttachments(entity))
                        {
                            if (entityNode == null)
                            {
                                entityNode = AddEntityNode(entity);
                            }
                            try
                            {
                                // AddAttachmentNode reads attachment.Document.Category, so an
                                // attachment without a document record throws here.
                                this.AddAttachmentNode(entityNode, attachment, false);
                            }
                            catch (Exception exception)
                            {
                                // For that case the document record is rebuilt and the add is
                                // tried once more; if rebuilding fails, the attachment itself is
                                // deleted. Either way the exception message is logged.
                                if (attachment.Document == null) //db dealie.  check to see if the attachment can be fixed then try again
                                {
                                    if (attachment.RebuildDocumentRecord())
                                    {
                                        this.AddAttachmentNode(entityNode, attachment, false);
                                    }
                                    else //who cares, delete it.
                                    {
                                        attachment.DbDelete();
                                    }
                                }
                                Console.WriteLine("Node couldn't be added to tree : " + exception.Message);
                            }
                        }

                        if (entityNode == null) //this is the case when there are not matching documents
                        {

                            // An empty entity still gets a node when ShowEmptyEntities is set or
                            // the filter is in Advanced mode.
                            if (this.m_showEmptyEntities || m_filter.Mode == POAssist.Documents.EFilterMode.Advanced)
                            {
                                entityNode = AddEntityNode(entity);
                            }
                        }

                        // Additional attachments are listed under this entity even though they
                        // belong to a related one. They can create the entity node on their own,
                        // and the true flag gives them distinct text and icons.
                        foreach (DCDocumentAttachment attachment in m_filter.GetAdditionalAttachments(entity))
                        {
                            if (entityNode == null)
                            {
                                entityNode = AddEntityNode(entity);
                            }
                            this.AddAttachmentNode(entityNode, attachment, true);
                        }

                    }
                    Cursor.Current = prevCursor;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception while populating tree:" + exception.Message);
            }
            // Resumes after the catch, so a failed rebuild still re-enables filter events.
            if (m_filter != null)
            {
                m_filter.ResumeEvents();
            }
        }

        /// <summary>
        /// Builds node.  The node is added to the UltraTree.
        /// </summary>
        private UltraTreeNode AddEntityNode(IDocumentAttachmentEntity entity)
        {
            // Entity nodes are tagged with the entity itself and always added at the root of the
            // tree. Their dark blue text sets them apart from categories and attachments.
            UltraTreeNode entityNode = new UltraTreeNode();
            entityNode.Text = entity.Name_AttachmentNode;
            entityNode.Tag = entity;


            entityNode.Override.NodeAppearance.ForeColor = Color.DarkBlue;


            this.SetNodeImages(entityNode, false);
            ultraTree1.Nodes.Add(entityNode);

            return entityNode;
        }

        private UltraTreeNode FindCategoryNode(UltraTreeNode entityNode, DCDocumentCategory cat)
        {
            // Linear scan of the entity's children by category Key. Returns null when the category
            // has no node yet. Every child of an entity node is read as a DCDocumentCategory.
            if (entityNode.Nodes.Count > 0)
            {
                foreach (UltraTreeNode categoryNode in entityNode.Nodes)
                {
                    if ((categoryNode.Tag as DCDocumentCategory).Key == cat.Key)
                    {
                        return categoryNode;
                    }
                }
            }
            return null;
        }

        private UltraTreeNode FindAddCategoryNode(UltraTreeNode entityNode, DCDocumentAttachment whosMyDaddy)
        {
            // The category comes from the attachment's document, so a null Document throws here.
            // Populate's catch handles that case.
            DCDocumentCategory cat = whosMyDaddy.Document.Category;
            UltraTreeNode catNode = FindCategoryNode(entityNode, cat);

            // Created on first use, so a category node exists only while at least one attachment
            // falls into it.
            if (catNode == null)
            {
                catNode = new UltraTreeNode();
                catNode.Text = cat.Name;
                catNode.Tag = cat;
                SetNodeImages(catNode, false);
                entityNode.Nodes.Add(catNode);
            }
            return catNode;
        }

        private UltraTreeNode AddAttachmentNode(UltraTreeNode entityNode, DCDocumentAttachment addme, bool isAdditionalAttachment)
        {
            UltraTreeNode catNode = FindAddCategoryNode(entityNode, addme);

            UltraTreeNode attachNode = new UltraTreeNode();
            attachNode.Text = addme.Document.GetNodeDescription;
            // Additional attachments get their owning entity's title appended in angle brackets.
            // For description X and title Y the text becomes "X <Y>".
            if (isAdditionalAttachment == true)
            {
                attachNode.Text += " <" + addme.Entity.Name_TitleBar + ">";
            }



            attachNode.Tag = addme;
            SetNodeImages(attachNode, isAdditionalAttachment);
            // Hot tracking matters here because contextMenuStrip1_Opening reads
            // ultraTree1.HotTrackingNode to find the attachment under the mouse.
            attachNode.Override.HotTracking = Infragistics.Win.DefaultableBoolean.True;
            catNode.Nodes.Add(attachNode);

            return attachNode;
        }

        private void SetNodeImages(UltraTreeNode node, bool IsAdditionalDocument)
        {
            // Entity images are chosen by runtime type. The checks are separate ifs rather than an
            // else chain.
            if (node.Tag is IDocumentAttachmentEntity)
            {
                IDocumentAttachmentEntity entity = (IDocumentAttachmentEntity)node.Tag;

                if (entity is Patient)
                {
                    // A patient's own 22 by 22 picture is used when one is available. The stock
                    // open and closed patient icons apply only when that call returns null.
                    node.Override.NodeAppearance.Image = (entity as Patient).GetPatientPicture(22, 22);
                    if (node.Override.NodeAppearance.Image == null)
                    {
                        node.Override.ExpandedNodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.PatientOpen];
                        node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.PatientClosed];
                    }
                }
                if (entity is Provider)
                {
                    node.Override.ExpandedNodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.ProviderMale];
                    node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.ProviderFemale];
                }
                if (entity is Employer)
                {
                    node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.Employer];
                }
                if (entity is ReferredByEntity)
                {
                    node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.ReferredByEntity];
                }
                if (entity is ReferredToEntity)
                {
                    node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.ReferredToEntity];
                }
                if (entity is Insurance.DentalCarrier)
                {
                    node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.Carrier];
                }
                if (entity is Insurance.MedicalCarrier)
                {
                    node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.MedicalCarrier];
                }
            }
            else if (node.Tag is DCDocumentCategory)
            {
                // Categories switch between closed and open folder icons as they expand and
                // collapse.
                node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.Category];
                node.Override.ExpandedNodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.CategoryOpen];
            }
            else if (node.Tag is DCDocumentAttachment)
            {
                // The left image shows the document's state in priority order: signed first, then
                // locked, then unlocked.
                if ((node.Tag as DCDocumentAttachment).IsSigned)
                {
                    node.LeftImages.Add(m_ImagesSmall[(int)TreeIconsSmall.Images.LockedAndSigned]);
                }
                else if ((node.Tag as DCDocumentAttachment).Document.IsLocked)
                {
                    node.LeftImages.Add(m_ImagesSmall[(int)TreeIconsSmall.Images.Lock]);
                }
                else
                {
                    node.LeftImages.Add(m_ImagesSmall[(int)TreeIconsSmall.Images.Unlocked]);
                }
                // Regular attachments use the plain document icon. Additional ones get an icon for
                // the entity type they belong to, with the plain icon for any type not listed.
                if (IsAdditionalDocument == false)
                {
                    node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.Document];
                }
                else
                {
                    switch ((node.Tag as DCDocumentAttachment).DocumentAttachmentKey.Type)
                    {
                        case EAttachmentEntityType.Employer:
                            node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.EmployerAdditional];
                            break;
                        case EAttachmentEntityType.Provider:
                            node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.ProviderAdditional];
                            break;
                        case EAttachmentEntityType.Carrier:
                            node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.CarrierAdditional];
                            break;
                        case EAttachmentEntityType.PhysicianReferredToBy:
                            node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.ReferredByAdditional];
                            break;
                        case EAttachmentEntityType.PhysicianReferredTo:
                            node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.ReferredToAdditional];
                            break;
                        case EAttachmentEntityType.MedicalInsuranceCarrier:
                            node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.MedicalCarrierAdditional];
                            break;
                        default:
                            node.Override.NodeAppearance.Image = m_ImagesSmall[(int)TreeIconsSmall.Images.Document];
                            break;
                    }
                }
            }
        }

        public void ExpandAll()
        {
            this.ultraTree1.ExpandAll();
        }

        public void ColapseAll()
        {
            this.ultraTree1.CollapseAll();
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Entry point for when the documents change.  Either the list of documents changed or perhaps a documents internal dependents changed.
        /// We repopulate the document tree in this case so that the tree can adjust and update itself based upon all of the new leaf values.
        /// </summary>
        void Filter_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            //dont' allow repopulate functions to go nuts repopulate while it is in the middle of updating filtered list.

            m_filter.InfoChangedEvent -= new InfoChanged(Filter_InfoChangedEvent);
            // Add and Delete rebuild from scratch with Populate. Modify, DBModified and any other
            // reason use Repopulate, which keeps expansion and selection.
            switch (e.Reason)
            {
                case EInfoChangedReason.Add:
                case EInfoChangedReason.Delete:
                    Populate();
                    break;
                case EInfoChangedReason.DBModified:
                case EInfoChangedReason.Modify:
                default:
                    Repopulate();
                    break;
            }
            // Subscribes again once the rebuild is done, so later filter changes are seen.
            m_filter.InfoChangedEvent += new InfoChanged(Filter_InfoChangedEvent);
        }
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Reset first so a refused menu leaves nothing for ItemClicked to act on.
            m_contextMenuAttachment = null;
            // The menu opens only over an attachment node. Over entity or category nodes, or over
            // empty space, it is cancelled.
            if (ultraTree1.HotTrackingNode == null || !(ultraTree1.HotTrackingNode.Tag is DCDocumentAttachment))
            {
                e.Cancel = true;
                return;
            }

            // Makes the hovered attachment the only selected node. Print and Delete act on the
            // whole selection, so from this menu they affect just this document.
            if (ultraTree1.HotTrackingNode.Selected == false || ultraTree1.SelectedNodes.Count != 1)
            {
                ultraTree1.SelectedNodes.Clear();
                ultraTree1.HotTrackingNode.Selected = true;
            }
            m_contextMenuAttachment = (DCDocumentAttachment)ultraTree1.HotTrackingNode.Tag;
            // Locked documents cannot be deleted from this menu.
            this.deleteDocumentToolStripMenuItem.Enabled = !m_contextMenuAttachment.Document.IsLocked;
            List<DCDocumentAttachment> selected = this.SelectedDocumentAttachments;
            // At this point selected holds exactly the hovered attachment, so rootEntity is its
            // tree root.
            IDocumentAttachmentEntity rootEntity = GetRootEntityFromAttachment(selected[0]);


            // The item becomes a signature viewer in three cases: the document is signed, it
            // cannot be signed, or its entity's key compares as greater than the root entity's
            // key. In all of them the viewer is enabled only for locked documents.
            if (m_contextMenuAttachment.IsSigned ||
                     m_contextMenuAttachment.CanBeSigned == false ||
                     m_contextMenuAttachment.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) == 1) //this is the case when there are bonehead documents attached to entities not on the tree.
            {
                this.signDocumentToolStripMenuItem.Text = "View &Signatures...";
                this.signDocumentToolStripMenuItem.Enabled = m_contextMenuAttachment.Document.IsLocked; //if locked you can view signs.
            }
            else
            {
                this.signDocumentToolStripMenuItem.Text = "&Sign Document...";
                // In this branch CanBeSigned has already tested true, so the item ends up enabled.
                if (m_contextMenuAttachment.CanBeSigned)
                {
                    this.signDocumentToolStripMenuItem.Enabled = true;
                }
                else
                {
                    this.signDocumentToolStripMenuItem.Enabled = false;
                }
            }
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Closes the menu before any dialog opens.
            this.contextMenuStrip1.Close();
            if (m_contextMenuAttachment != null)
            {
                // Dispatches on the Tag strings set on the menu items, not on their captions.
                switch ((string)e.ClickedItem.Tag)
                {
                    case "DocInfo":
                        // On OK, SelectAttachment finds the node again by root entity, category
                        // and key, and reselects it.
                        if (DocumentInfoForm.Launch(m_contextMenuAttachment, m_filter.Manager) == DialogResult.OK)
                        {
                            SelectAttachment(m_contextMenuAttachment);
                        }
                        break;
                    case "ModAttachments":
                        ModifyAttachmentForm.Launch(m_contextMenuAttachment.Document, m_filter.Manager);
                        break;
                    case "Sign":
                        // A signed document, or one that cannot be signed and is locked, opens the
                        // signature viewer. Any other document opens the signing form.
                        if (m_contextMenuAttachment.IsSigned || (!m_contextMenuAttachment.CanBeSigned && m_contextMenuAttachment.Document.IsLocked))
                        {
                            //show signatures
                            ViewSignaturesForm.Launch(m_contextMenuAttachment.Document);
                        }
                        else
                        {
                            SignForm.Launch(m_contextMenuAttachment);
                        }
                        break;
                    case "DeleteAttachment":
                        // DeleteDocuments runs its own signed check and shows its own message
                        // before stopping.
                        if (m_contextMenuAttachment.IsSigned)
                        {
                            MessageBox.Show("This document has been signed and may not be deleted.");
                        }
                        DeleteDocuments();
                        break;
                    case "Print":
                        PrintAllSelectedDocuments();
                        break;
                }
            }
        }


        public void PrintTree()
        {
            ReportGenerator reportGen = new ReportGenerator();
            // Prints the whole tree, every level, through the DocCenterTree report.
            DCTreeReportData report = new DCTreeReportData(this.ultraTree1.Nodes);

            reportGen.RunReport("DocCenterTree", "", report);
        }

        public void PrintAllSelectedDocuments()
        {
            ReportGenerator reportGen = new ReportGenerator();

            // Works in two passes over the selection. Image documents go first and share one print
            // dialog; every other format follows with its own report run.
            EDocumentFormat docFormat = EDocumentFormat.None;
            List<string> pages = new List<string>();
            string dateUpdated = "";
            string type = "";
            string attachedTo = "";
            SigImageReportData signatureData;
            PrintDialog dialog = null;
            bool cancelThirdPartyPrint = false;
            foreach (DCDocumentAttachment attachment in SelectedDocumentAttachments)
            {
                if (attachment.Document.DocumentFormat == EDocumentFormat.Image && !cancelThirdPartyPrint)
                {
                    // The dialog is shown once, for the first image document. Its printer, copies
                    // and collate values then apply to every later image document in this call.
                    if (dialog == null)
                    {
                        dialog = new PrintDialog();
                        PrintDocument printDoc = new PrintDocument();
                        // An empty printer name in the settings, or its "<Default Printer>" placeholder,
                        // keeps the system default printer.
                        if (DCSettingsManager.Printer.DefaultPrinterName.Length > 0 && DCSettingsManager.Printer.DefaultPrinterName != DCPrinterSettings.DEFAULT_PRINTER_STRING)
                        {
                            printDoc.PrinterSettings.PrinterName = DCSettingsManager.Printer.DefaultPrinterName;
                        }
                        dialog.Document = printDoc;
                        // The dialog offers whole-document printing only: no file output, no
                        // selection and no page range.
                        dialog.AllowPrintToFile = false;
                        dialog.AllowSelection = false;
                        dialog.AllowSomePages = false;
                        // Cancelling skips this and every later image document, but the non-image
                        // pass below still runs.
                        if (dialog.ShowDialog() == DialogResult.Cancel)
                        {
                            cancelThirdPartyPrint = true;
                            continue;
                        }
                    }

                    pages.Clear();
                    docFormat = attachment.Document.DocumentFormat;
                    dateUpdated = attachment.Document.ModifiedDate.ToShortDateString();
                    // The type label comes from the filter's type. The attached-to name comes from
                    // ActiveEntity, the root of the first selected node, and is used for every
                    // document printed.
                    type = ThirdPartyPrintData.GetAttachmentEntityTypeName(this.m_filter.FilterType);
                    attachedTo = this.ActiveEntity.Name_AttachmentNode;

                    foreach (IDocumentPage page in attachment.Document.DocumentPages)
                    {
                        // Each page's PageData is cast to string and handed to the image print job
                        // in page order.
                        pages.Add((string)page.PageData);
                    }

                    ThirdPartyImagePrint imagePrint = new ThirdPartyImagePrint(docFormat, pages, dateUpdated, type, attachedTo);
                    imagePrint.Collate = dialog.PrinterSettings.Collate;
                    imagePrint.NumberOfCopies = dialog.PrinterSettings.Copies;
                    imagePrint.DefaultPrinterName = dialog.PrinterSettings.PrinterName;
                    reportGen.RunReport("ThirdPartyPrint", "", imagePrint);

                    if (attachment.IsSigned)
                    {
                        // startPage is where numbering of the signature report begins. Example
                        // with 4 pages: the three-per-sheet layout gives 2 + (4 - 1) / 3 = 3 in
                        // integer division, and any other layout gives 2 + 4 - 1 = 5.
                        int startPage = 2; //since the signature is on the second page
                        if (DCSettingsManager.Printer.PageLayoutSettings == EDCPrinterPageLayoutSettings.PagesPerSheetThree)
                        {
                            startPage = startPage + ((pages.Count - 1)/3);
                        }
                        else
                        {
                            startPage = startPage + pages.Count - 1;
                        }

                        signatureData = new SigImageReportData();
                        signatureData.FillSignatureData(this.m_filter, attachment, this.ActiveEntity.Name_AttachmentNode);
                        signatureData.Collate = dialog.PrinterSettings.Collate;
                        signatureData.NumberOfCopies = dialog.PrinterSettings.Copies;
                        signatureData.DefaultPrinterName = dialog.PrinterSettings.PrinterName;
                        // The dialog has already been shown, so the signature report reuses its
                        // settings without asking again.
                        signatureData.ShowPrintDialog = false;
                        signatureData.PageNumberStart = startPage;
                        reportGen.RunReport("SignatureImage", "", signatureData);
                    }
                }
            }

            foreach (DCDocumentAttachment attachment in SelectedDocumentAttachments)
            {
                // Image documents were printed in the first pass and are skipped here.
                if (attachment.Document.DocumentFormat != EDocumentFormat.Image)
                {
                    ThirdPartyPrintData report = new ThirdPartyPrintData(this.m_filter, attachment, this.ActiveEntity.Name_AttachmentNode);

                    // Every listed format runs the same ThirdPartyPrint report. A format not
                    // listed prints nothing here, though a signed one still gets its signature
                    // report below.
                    switch (attachment.Document.DocumentFormat)
                    {

                        case EDocumentFormat.PDF:
                            reportGen.RunReport("ThirdPartyPrint", "", report);
                            break;
                        case EDocumentFormat.RTFWord2003:
                        case EDocumentFormat.RTFWord2007:
                            reportGen.RunReport("ThirdPartyPrint", "", report);
                            break;
                        case EDocumentFormat.IWB:
                            reportGen.RunReport("ThirdPartyPrint", "", report);
                            break;
                        case EDocumentFormat.VSD2003:
                        case EDocumentFormat.VSD2007:
                            reportGen.RunReport("ThirdPartyPrint", "", report);
                            break;
                    }

                    if (attachment.IsSigned)
                    {

                        // Unlike the image pass, no copies, collate, printer or page start are set
                        // on this signature report.
                        signatureData = new SigImageReportData();
                        signatureData.FillSignatureData(this.m_filter, attachment, this.ActiveEntity.Name_AttachmentNode);
                        reportGen.RunReport("SignatureImage", "", signatureData);
                    }
                }
            }
        }
        private void DCSettingsManager_DCSettingsChangedEvent(EDCSettingChangedItem changedItem)
        {
            // EDCSettingChangedItem is tested as a bit flag, so one notification can report
            // several changes. Only the SortOrder bit reorders the tree, and RefreshSort reruns
            // Compare, which reads DateSortOrder at call time.
            if ((changedItem & EDCSettingChangedItem.SortOrder) == EDCSettingChangedItem.SortOrder)
            {
                this.ultraTree1.RefreshSort(RecursionType.Subtree);
            }
        }
        #endregion

        #region DragDrop General

        private List<DCDocumentAttachment> SelectedUnlockedDocumentAttachments
        {
            get
            {
                // Returns the selected attachments that are not signed and deselects the signed
                // ones as it goes, so reading this property changes the selection. Selected entity
                // and category nodes are neither returned nor deselected.
                List<DCDocumentAttachment> attachments = new List<DCDocumentAttachment>();
                foreach (UltraTreeNode node in this.ultraTree1.SelectedNodes.All)
                {
                    if (node.Tag is DCDocumentAttachment)
                    {
                        if (!(node.Tag as DCDocumentAttachment).IsSigned)
                        {
                            attachments.Add((DCDocumentAttachment)node.Tag);
                        }
                        else
                        {
                            node.Selected = false;
                        }
                    }
                }
                return attachments;
            }
        }

        private void DeselectNondragableItem()
        {
            // Deselects signed attachment nodes and leaves entity and category nodes selected.
            foreach (UltraTreeNode node in this.ultraTree1.SelectedNodes.All)
            {
                if ((node.Tag is DCDocumentAttachment) && ((node.Tag as DCDocumentAttachment).IsSigned))
                {
                    node.Selected = false;
                }
            }
        }

        private void OnSelectionDragStart(object sender, EventArgs e)
        {
            List<DCDocumentAttachment> attachments = SelectedUnlockedDocumentAttachments;
            // No drag starts when every selected attachment is signed. The payload is the
            // List<DCDocumentAttachment> type that DragOver and DragDrop look for, and Move is the
            // only effect passed.
            if (attachments.Count > 0)
            {
                this.DeselectNondragableItem();
                this.ultraTree1.DoDragDrop(attachments, DragDropEffects.Move);
            }
        }
        #endregion DragDrop General

        #region DragDrop Drop

        private void ultraTree1_DragOver(object sender, DragEventArgs e)
        {
            // Drag coordinates arrive in screen space and are converted to tree client space
            // before hit-testing. Nothing is set while the pointer is over empty space.
            UltraTreeNode node = ultraTree1.GetNodeFromPoint(ultraTree1.PointToClient(new Point(e.X, e.Y)));
            if (node != null)
            {
                if (e.Data.GetDataPresent(typeof(List<DCDocumentAttachment>)))
                {
                    List<DCDocumentAttachment> attachments = (List<DCDocumentAttachment>)e.Data.GetData(typeof(List<DCDocumentAttachment>));

                    // Only the first dragged attachment's type decides whether the whole drag is
                    // treated as unfiled.
                    if (attachments.Count > 0 && attachments[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Unfiled)
                    {
                        //if we are dragging an unfiled document, the only legal place to put it is either unfiled or 
                        //on top of another unfiled document
                        if (node.Tag is DCDocumentAttachment)
                        {
                            DCDocument hoverDocument = (node.Tag as DCDocumentAttachment).Document;
                            // Link, which DragDrop turns into a merge, has five conditions. The
                            // hovered document must be unlocked, valid, attached only once, and of
                            // the same format as the first dragged document, and the source must
                            // allow Link.
                            if (!hoverDocument.IsLocked && hoverDocument.IsValid && (e.AllowedEffect & DragDropEffects.Link) != 0 && hoverDocument.Attachments.Length == 1 && hoverDocument.DocumentFormat == attachments[0].Document.DocumentFormat)
                            {
                                e.Effect = DragDropEffects.Link;
                            }
                            else
                            {
                                e.Effect = DragDropEffects.None;
                            }
                        }
                        else //this is the case when they are dragging over  an attachment category node.
                        {
                            // Over entity and category nodes an unfiled drag is a Move. DragDrop
                            // turns that into refiling under the node's root entity.
                            e.Effect = DragDropEffects.Move;
                        }
                        return;
                    }

                    // The destination is the hovered category, or the category that holds the
                    // hovered attachment. Over an entity node it stays null.
                    IDocumentAttachmentEntity rootEntity = (IDocumentAttachmentEntity)node.RootNode.Tag;
                    DCDocumentCategory destinationCategory = null;

                    if (node.Tag is DCDocumentCategory)
                    {
                        destinationCategory = (DCDocumentCategory)node.Tag;
                    }
                    else if (node.Tag is DCDocumentAttachment)
                    {
                        destinationCategory = (DCDocumentCategory)node.Parent.Tag;
                    }

                    // A move is accepted only from this tree and only into a category that is not
                    // reserved. At least one dragged attachment must belong to this root entity
                    // and sit in another category. Example: two of a patient's attachments in
                    // category A give Move over that patient's category B, and None over category
                    // A.
                    if (sender == this.ultraTree1 && destinationCategory != null)
                    {
                        if (!destinationCategory.IsReservedCategory)
                        {
                            foreach (DCDocumentAttachment attachment in attachments)
                            {
                                if (attachment.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) == 0 &&
                                    attachment.Document.Category.Key != destinationCategory.Key)
                                {
                                    e.Effect = DragDropEffects.Move;
                                    return;
                                }
                            }
                        }
                        // Any other case inside this tree, including a reserved category, refuses
                        // the drop.
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
                else if ((e.Data is DataObject) && ((DataObject)e.Data).ContainsFileDropList())
                {
                    // Dropped files are classified by the format of the first path.
                    StringCollection droplist = ((DataObject)e.Data).GetFileDropList();
                    if (droplist.Count > 0)
                    {
                        EDocumentFormat format = DocumentImportDialog.GetDocumentFormat(droplist[0]);

                        switch (format)
                        {
                            case EDocumentFormat.Image:
                                // Any number of images may be dropped, but a single non-image path
                                // among them sets None, and nothing resets it. Example: three
                                // images give Copy, while two images and a PDF give None.
                                e.Effect = DragDropEffects.Copy;
                                foreach (string path in droplist)
                                {
                                    format = DocumentImportDialog.GetDocumentFormat(path);
                                    if (format != EDocumentFormat.Image)
                                    {
                                        e.Effect = DragDropEffects.None;
                                    }
                                }
                                break;
                            case EDocumentFormat.PDF:
                            case EDocumentFormat.RTFWord2003:
                            case EDocumentFormat.RTFWord2007:
                            case EDocumentFormat.IWB:
                            case EDocumentFormat.VSD2003:
                            case EDocumentFormat.VSD2007:
                                // Other supported formats import one file at a time. With more
                                // than one file the effect is left as it was.
                                if (droplist.Count == 1)
                                {
                                    e.Effect = DragDropEffects.Copy;
                                }
                                break;
                        }
                    }
                }
            }
        }

        private void ultraTree1_DragDrop(object sender, DragEventArgs e)
        {
            // Filter events are suspended for the whole drop, so each database change does not
            // rebuild the tree in the middle of the loop. They are resumed after the catch.
            this.m_filter.SuspendEvents();
            try
            {
                if (e.Data.GetDataPresent(typeof(List<DCDocumentAttachment>)))
                {
                    UltraTreeNode node = ultraTree1.GetNodeFromPoint(ultraTree1.PointToClient(new Point(e.X, e.Y)));
                    if (node != null)
                    {
                        List<DCDocumentAttachment> attachments = (List<DCDocumentAttachment>)e.Data.GetData(typeof(List<DCDocumentAttachment>));

                        IDocumentAttachmentEntity rootEntity = (IDocumentAttachmentEntity)node.RootNode.Tag;
                        DCDocumentCategory destinationCategory = null;

                        if (node.Tag is DCDocumentCategory)
                        {
                            destinationCategory = (DCDocumentCategory)node.Tag;
                        }
                        else if (node.Tag is DCDocumentAttachment)
                        {
                            destinationCategory = (DCDocumentCategory)node.Parent.Tag;
                        }
                        else
                        {
                            // Over an entity node the manager's FirstCategory is used. Only the
                            // unfiled refiling path below relies on that fallback.
                            destinationCategory = this.m_filter.Manager.FirstCategory;
                        }

                        // Applies the same first-item test as DragOver to choose the unfiled path.
                        if (attachments.Count > 0 && attachments[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Unfiled)
                        {
                            List<DCDocument> unfiledNodes = new List<DCDocument>();
                            foreach (DCDocumentAttachment attachment in attachments)
                            {
                                unfiledNodes.Add(attachment.Document);
                            }
                            // e.Effect holds the effect chosen by the last DragOver, so Link means
                            // the drop landed on a compatible attachment. That attachment's
                            // document then absorbs all the dragged documents.
                            if (e.Effect == DragDropEffects.Link)
                            {
                                DBOpResult result = (node.Tag as DCDocumentAttachment).Document.MergeDocuments(unfiledNodes);
                                if (result.Result == EDBResult.CanceledWarning)
                                {
                                    MessageBox.Show("The unfiled document were combined but one or more of the unfiled documents could not be deleted", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (result.Result != EDBResult.Success)
                                {
                                    MessageBox.Show("Unable to combine documents.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                foreach (DCDocumentAttachment attachment in attachments)
                                {
                                    // An attachment whose own entity is no longer unfiled is
                                    // skipped and logged, and the loop moves on to the next one.
                                    if (attachment.Entity.AttachmentKey.Type != EAttachmentEntityType.Unfiled)
                                    {
                                        Console.WriteLine("attachment is not unfiled, it may not be moved");
                                        continue;
                                    }
                                    //If a document has any other attachments (patient) it will simply delete
                                    //the unfiled attachment, not the entire document
                                    DBOpResult result = attachment.RassignUnfiledDocument(rootEntity, destinationCategory);
                                    // Both Success and CanceledWarning go on to the description
                                    // check.
                                    if (result.Result == EDBResult.Success || result.Result == EDBResult.CanceledWarning)
                                    {
                                        DCDocument doc = attachment.Document as DCDocument;
                                        // A missing or placeholder description opens the document
                                        // information dialog. Cancelling it reverses the refiling
                                        // through Unfile.
                                        if (string.IsNullOrEmpty(doc.Description) || doc.Description == "Temporary-Document-Description")
                                        {
                                            if (DocumentInfoForm.Launch(attachment, m_filter.Manager) == DialogResult.Cancel)
                                            {
                                                doc.Unfile();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (sender == this.ultraTree1 && destinationCategory != null)
                        {
                            // Internal moves repeat DragOver's ownership and category tests and
                            // also skip locked documents. Each change is written at once with
                            // DbUpdate, so earlier moves stay if a later one throws.
                            foreach (DCDocumentAttachment attachment in attachments)
                            {
                                if (attachment.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) == 0 &&
                                    attachment.Document.Category.Key != destinationCategory.Key && !attachment.Document.IsLocked)
                                {
                                    attachment.Document.Category = destinationCategory;
                                    attachment.Document.DbUpdate();
                                }
                            }
                        }
                    }
                }
                else if ((e.Data is DataObject) && ((DataObject)e.Data).ContainsFileDropList())
                {
                    UltraTreeNode node = ultraTree1.GetNodeFromPoint(ultraTree1.PointToClient(new Point(e.X, e.Y)));
                    if (node != null)
                    {
                        // Imported files are attached to the root entity of the node under the
                        // drop point.
                        IDocumentAttachmentEntity rootEntity = (IDocumentAttachmentEntity)node.RootNode.Tag;
                        StringCollection droplist = ((DataObject)e.Data).GetFileDropList();
                        if (droplist.Count > 0)
                        {
                            EDocumentFormat format = DocumentImportDialog.GetDocumentFormat(droplist[0]);
                            DocumentImporter importer = new DocumentImporter();
                            switch (format)
                            {
                                case EDocumentFormat.Image:
                                    List<string> paths = new List<string>();
                                    foreach (string path in droplist)
                                    {
                                        paths.Add(path);
                                    }
                                    // All dropped paths go to a single image import call.
                                    if (importer.FormImageFileList(m_filter.Manager, rootEntity, paths, false) == EImportDocumentResult.Failure)
                                    {
                                        MessageBox.Show("Error creating attachment", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    break;
                                case EDocumentFormat.PDF:
                                case EDocumentFormat.RTFWord2003:
                                case EDocumentFormat.RTFWord2007:
                                case EDocumentFormat.IWB:
                                case EDocumentFormat.VSD2003:
                                case EDocumentFormat.VSD2007:
                                    // Only the first path is imported. DragOver offers Copy for
                                    // these formats only when one file is dropped.
                                    EImportDocumentResult result = importer.FromFile(m_filter.Manager, rootEntity, droplist[0], false);
                                    if (result == EImportDocumentResult.Failure)
                                    {
                                        MessageBox.Show("Error creating attachment", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error one or more items could not be changed");
                Console.WriteLine("Drag drop operation failed in the documenttree: " + exception.Message);
            }
            this.m_filter.ResumeEvents();
        }
        #endregion DragDrop Drop

        #region Ultratree select
        private void ultraTree1_AfterSelect(object sender, SelectEventArgs e)
        {
            // No event is raised while m_rePopulating is set, but the tracked attachment below is
            // still updated.
            if (!m_rePopulating)
            {
                if (m_prevouslySelectedAttachment != null && SelectedAttachmentRefreshedEvent != null)
                {
                    // Example: K was selected, the tree was rebuilt, and K alone is selected
                    // again, which gives the refreshed event. Selecting L, or K together with L,
                    // gives SelectionChangedEvent.
                    if (this.ultraTree1.SelectedNodes.Count == 1 && this.ultraTree1.SelectedNodes[0].Tag is DCDocumentAttachment && (this.ultraTree1.SelectedNodes[0].Tag as DCDocumentAttachment).AttachmentKey == m_prevouslySelectedAttachment.AttachmentKey)
                    {
                        SelectedAttachmentRefreshedEvent(this, new EventArgs());
                    }
                    else
                    {
                        if (SelectionChangedEvent != null)
                        {
                            SelectionChangedEvent(this, new EventArgs());
                        }
                    }
                }
                else
                {
                    if (SelectionChangedEvent != null)
                    {
                        SelectionChangedEvent(this, new EventArgs());
                    }
                }
            }

            // Updated on every pass, even during repopulation, so the next pass compares against
            // the latest single attachment.
            if (ultraTree1.SelectedNodes.Count == 1 && ultraTree1.SelectedNodes[0].Tag is DCDocumentAttachment)
            {
                m_prevouslySelectedAttachment = ultraTree1.SelectedNodes[0].Tag as DCDocumentAttachment;
            }
            else
            {
                this.m_prevouslySelectedAttachment = null;
            }
        }
        #endregion

        /// <summary>
        /// This is the tree's sort comparer for every level. Siblings share one node kind, so the
        /// type of x decides the branch for both. Attachment dates are compared x against y, so an
        /// earlier ReferenceDate sorts first. For example, a document dated the 3rd goes above one
        /// dated the 5th. The DateSortOrder setting of Descending flips that sign.
        /// </summary>
        public int Compare(object x, object y)
        {
            int scoop = 0;
            UltraTreeNode nodeX = (UltraTreeNode)x;
            UltraTreeNode nodeY = (UltraTreeNode)y;

            if (nodeX.Tag is DCDocumentAttachment)
            {
                DCDocumentAttachment nodeAttX = nodeX.Tag as DCDocumentAttachment;
                DCDocumentAttachment nodeAttY = nodeY.Tag as DCDocumentAttachment;

                scoop = DateTime.Compare((nodeX.Tag as DCDocumentAttachment).Document.ReferenceDate, (nodeY.Tag as DCDocumentAttachment).Document.ReferenceDate);
                if (scoop == 0)//if they are the same date
                {
                    // On equal dates, attachments with different key types are ordered by
                    // case-insensitive text. Two of the same type stay equal at 0.
                    if (nodeAttX.DocumentAttachmentKey.Type != nodeAttY.DocumentAttachmentKey.Type)
                    {
                        scoop = string.Compare(nodeX.Text, nodeY.Text, true);//sort alphabetic by level 1
                    }
                }
                // The flip also reverses the text tie-break. Example: equal dates and texts "a"
                // and "b" give -1, which becomes 1 when Descending.
                if (DCSettingsManager.DateSortOrder == SortOrder.Descending)
                {
                    scoop = ((-1) * scoop);
                }
            }
            else
            {
                // Entity and category nodes are ordered by case-insensitive text, so "employer"
                // and "Employer" compare equal.
                scoop = string.Compare(nodeX.Text, nodeY.Text, true);
            }
            return scoop;
        }
        #region delete doc
        public void DeleteDocuments()
        {
            // Nothing happens without the delete permission, and no message is shown in that case.
            if (Password.CheckRights(Password.EPermission.DOCUMENT_CENTER_DELETEDOCUMENT))
            {

                try
                {
                    RadioMessageBox customBox = null;
                    List<DCDocumentAttachment> selected = this.SelectedDocumentAttachments;
                    IDocumentAttachmentEntity rootEntity = GetRootEntityFromAttachment(selected[0]);

                    // A single signed attachment anywhere in the selection cancels the whole
                    // delete. The message wording depends on whether one or several documents are
                    // selected.
                    foreach (DCDocumentAttachment attachment in selected)
                    {
                        if (attachment.IsSigned)
                        {
                            if (selected.Count == 1)
                                MessageBox.Show("The selected document has been signed and may not be deleted.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                MessageBox.Show("One or more of the selected documents have been signed and may not be deleted.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // Abort is only a starting value. Every path below sets result from a dialog
                    // before the final OK test.
                    DialogResult result = DialogResult.Abort;
                    bool deleteAllAttachments = false;


                    if (selected.Count == 0)
                        return;
                    if (selected.Count == 1)
                    {
                        // A document whose page file is locked while ZedFileExists is true counts
                        // as being edited and is refused.
                        if (selected[0].Document.PageFileIsLocked(true) && selected[0].Document.ZedFileExists())
                        {
                            MessageBox.Show("The document may not be deleted, it is being edited at this time.", "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        DCDocumentAttachment attach = selected[0];
                        // This branch handles an attachment whose entity is the tree root. A
                        // document attached only here gets a plain confirm. One with more
                        // attachments gets a radio prompt, with Fig10 wording for a patient root
                        // and Fig14 otherwise.
                        if (attach.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) == 0)
                        {
                            if (attach.Document.Attachments.Length == 1)
                            {
                                result = MessageBox.Show("DELETE Document?", "Pelnero Document Center",
                                                         MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                if (rootEntity.AttachmentKey.Type == EAttachmentEntityType.Patient)
                                {
                                    customBox = new RadioMessageBox();
                                    customBox.TextboxString = GetStringForRadio(DeleteType.Fig10, ControlType.Text, attach.Entity, attach.DocumentAttachmentKey.Type);
                                    customBox.RadioOneString = GetStringForRadio(DeleteType.Fig10, ControlType.RB1, attach.Entity, attach.DocumentAttachmentKey.Type);
                                    customBox.RadioTwoString = GetStringForRadio(DeleteType.Fig10, ControlType.RB2, attach.Entity, attach.DocumentAttachmentKey.Type);
                                    customBox.MessageBoxIcon = MessageBoxIcon.Warning;
                                }
                                else
                                {
                                    customBox = new RadioMessageBox();
                                    customBox.TextboxString = GetStringForRadio(DeleteType.Fig14, ControlType.Text, attach.Entity, attach.DocumentAttachmentKey.Type);
                                    customBox.RadioOneString = GetStringForRadio(DeleteType.Fig14, ControlType.RB1, attach.Entity, attach.DocumentAttachmentKey.Type);
                                    customBox.RadioTwoString = GetStringForRadio(DeleteType.Fig14, ControlType.RB2, attach.Entity, attach.DocumentAttachmentKey.Type);
                                    customBox.MessageBoxIcon = MessageBoxIcon.Warning;
                                }
                                if (customBox != null)
                                {
                                    result = customBox.ShowDialog();
                                }
                                if (result != DialogResult.OK)
                                {
                                    return;
                                }
                                // A ButtonSelected value of 1 widens the delete to every
                                // attachment of the document.
                                if (customBox.ButtonSelected == 1)
                                {
                                    deleteAllAttachments = true;
                                }
                            }
                        }
                        else
                        {
                            // This branch handles an attachment that belongs to another entity
                            // shown under this root. With several attachments the user gets the
                            // Fig12 radio prompt. With one, the warning names the entity type, for
                            // example Employer.
                            if (attach.Document.Attachments.Length > 1)
                            {
                                customBox = new RadioMessageBox();
                                customBox.TextboxString = GetStringForRadio(DeleteType.Fig12, ControlType.Text, attach.Entity, attach.DocumentAttachmentKey.Type);
                                customBox.RadioOneString = GetStringForRadio(DeleteType.Fig12, ControlType.RB1, attach.Entity, attach.DocumentAttachmentKey.Type);
                                customBox.RadioTwoString = GetStringForRadio(DeleteType.Fig12, ControlType.RB2, attach.Entity, attach.DocumentAttachmentKey.Type);
                                customBox.MessageBoxIcon = MessageBoxIcon.Warning;
                            }
                            else
                            {
                                string typeOfAttachment = attach.Entity.AttachmentKey.Type.ToString();
                                string message = string.Format("You have selected a document that is attached to the patient's\r\n{0}. Deleting this document may affect other\r\npatients with the same {0}.  Delete Document?", typeOfAttachment);
                                result = MessageBox.Show(message, "Pelnero Document Center", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            }
                            if (customBox != null)
                            {
                                result = customBox.ShowDialog();
                            }
                            if (result != DialogResult.OK)
                            {
                                return;
                            }
                            if (customBox != null)
                            {
                                if (customBox.ButtonSelected == 1)
                                {
                                    deleteAllAttachments = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Several attachments are deleted together only when they share one entity
                        // and each document has exactly one attachment. Otherwise the user is told
                        // to delete them one at a time.
                        bool otherAttachments = false;
                        IDocumentAttachmentEntity firstRootEntity = (IDocumentAttachmentEntity)selected[0].Entity;
                        string typeOfAttachment = "";
                        foreach (DCDocumentAttachment attach in selected)
                        {
                            if (!attach.Entity.AttachmentKey.Equals(firstRootEntity.AttachmentKey))
                            {
                                MessageBox.Show("The selected documents are not all attached to the same entity and must be deleted individually.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            typeOfAttachment = attach.Entity.AttachmentKey.Type.ToString();
                            if (attach.Document.Attachments.Length != 1)
                            {

                                MessageBox.Show("One or more of the selected documents have more than one attachment and must be deleted individually.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        // When that shared entity is not the root entity, the confirm text warns
                        // that other patients may be affected.
                        foreach (DCDocumentAttachment attachment in selected)
                        {
                            if (attachment.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) != 0)
                            {
                                otherAttachments = true;
                                break;
                            }
                        }
                        string message;
                        if (otherAttachments)
                        {
                            message = string.Format("You have selected documents that are attached to the\r\npatient's {0}. Deleting these documents\r\nmay affect other patients with the same {0}.\r\nDelete ALL Documents?", typeOfAttachment);
                        }
                        else
                        {
                            message = "Delete ALL selected Documents?";
                        }

                        result = MessageBox.Show(message, "Pelnero Document Center",
                                                     MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    }


                    // Only OK deletes. deleteAllAttachments is true only when a radio prompt
                    // returned ButtonSelected 1.
                    if (result == DialogResult.OK)
                    {
                        // Captured before the deletes so the same entity can be reselected
                        // afterwards.
                        UltraTreeNode rootNode = this.ultraTree1.SelectedNodes[0].RootNode;
                        foreach (DCDocumentAttachment attach in selected)
                        {
                            // The editing test is repeated for each document, and a document being
                            // edited is skipped without a message.
                            if ((!attach.Document.PageFileIsLocked(true) || !attach.Document.ZedFileExists()))
                            {
                                if (deleteAllAttachments)
                                {
                                    foreach (DCDocumentAttachment child in attach.Document.Attachments)
                                    {
                                        // CanceledWarning counts as success. Any other result
                                        // stops the loop and refreshes the filter, and deletes
                                        // already made are not undone.
                                        DBOpResult res = child.DbDelete();
                                        if (res.Result != EDBResult.Success && res.Result != EDBResult.CanceledWarning)
                                        {
                                            MessageBox.Show("Error trying to remove related attachments", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            m_filter.Refresh();
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    DBOpResult res = attach.DbDelete();
                                    if (res.Result != EDBResult.Success && res.Result != EDBResult.CanceledWarning)
                                    {
                                        MessageBox.Show("Error trying to remove attachments", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        m_filter.Refresh();
                                        return;
                                    }
                                }
                            }
                        }

                        // Afterwards the root entity is reselected by matching Tag among the
                        // current root nodes, rather than reusing the captured node.
                        this.ultraTree1.Focus();
                        foreach (UltraTreeNode node in ultraTree1.Nodes)
                        {
                            if (node.Tag == rootNode.Tag)
                            {
                                node.Selected = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine("Exception in Deleting Documents: " + exception.ToString());
                }
            }
        }

        private string GetStringForRadio(DeleteType rmbtype, ControlType control, IDocumentAttachmentEntity entity, EAttachmentEntityType type)
        {
            // The defaults give the generic message and the delete-for-all label. Each DeleteType
            // changes the first radio label, and Fig12 also changes the message. Example: Fig14
            // with RB1 and type Employer returns "Delete the document for the current Employer
            // only."
            string text = "This document has other attachments.";
            string s0 = "";
            string s1 = "Delete the document for ALL attachments.";
            string selected = "";
            switch (rmbtype)
            {
                case DeleteType.Fig10:
                    // Only Fig10 names the entity by its title bar name. The other wordings name
                    // the attachment's entity type.
                    s0 = "Delete the document for " + entity.Name_TitleBar + " only.";
                    break;
                case DeleteType.Fig12:
                    text = "You have selected a document that is attached to the patient's " + type.ToString() + ", and this document has other attachments.  Deleting this document may affect other patients with the same " + type.ToString() + " and the other attachments for this document.";
                    s0 = "Delete the document for the current " + type.ToString() + " only.";
                    break;
                case DeleteType.Fig14:
                    s0 = "Delete the document for the current " + type.ToString() + " only.";
                    break;
            }
            switch (control)
            {
                case ControlType.Text:
                    selected = text;
                    break;
                case ControlType.RB1:
                    selected = s0;
                    break;
                case ControlType.RB2:
                    selected = s1;
                    break;
            }

            return selected;
        }
        #endregion

        /// <summary>
        /// Find and return a node from another node.
        /// </summary>
        public UltraTreeNode GetNodeFromNode(TreeNodesCollection Nodes, UltraTreeNode node)
        {
            // Depth-first search. A node whose Tag has the same runtime type as the target's is
            // compared at that level, and a node of another type is searched through its children.
            // A same-type node that does not match is not descended into, since each kind of node
            // sits on one level.
            UltraTreeNode result = null;
            foreach (UltraTreeNode n in Nodes)
            {
                if (n.Tag.GetType() == node.Tag.GetType())
                {
                    if (node.Tag is IDocumentAttachmentEntity)
                    {
                        // Entities match by ForiegnKey plus the runtime-type test above, so a
                        // patient and an employer with the same key number do not match.
                        if (((IDocumentAttachmentEntity)node.Tag).AttachmentKey.ForiegnKey == ((IDocumentAttachmentEntity)n.Tag).AttachmentKey.ForiegnKey)
                        {
                            result = n;
                        }
                    }
                    else if (node.Tag is DCDocumentCategory)
                    {
                        // Categories must also sit under entities with the same key, so category K
                        // under patient A does not match K under patient B.
                        if (((DCDocumentCategory)node.Tag).Key == ((DCDocumentCategory)n.Tag).Key
                            && ((IDocumentAttachmentEntity)node.Parent.Tag).AttachmentKey.ForiegnKey == ((IDocumentAttachmentEntity)n.Parent.Tag).AttachmentKey.ForiegnKey)
                        {
                            result = n;
                        }
                    }
                    else if (node.Tag is DCDocumentAttachment)
                    {
                        // Attachments must also match their category's Key and their entity's key,
                        // so the same attachment listed under another entity is a different node.
                        if ((((DCDocumentAttachment)node.Tag).AttachmentKey == ((DCDocumentAttachment)n.Tag).AttachmentKey)
                            && ((DCDocumentCategory)node.Parent.Tag).Key == ((DCDocumentCategory)n.Parent.Tag).Key
                            && ((IDocumentAttachmentEntity)node.Parent.Parent.Tag).AttachmentKey.ForiegnKey == ((IDocumentAttachmentEntity)n.Parent.Parent.Tag).AttachmentKey.ForiegnKey)
                        {
                            result = n;
                        }
                    }
                    if (result != null)
                    {
                        return result;
                    }
                }
                else
                {
                    // Descends only through nodes of another kind, for example from an entity node
                    // down to its categories when the target is an attachment.
                    result = GetNodeFromNode(n.Nodes, node);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reexpands the new tree.
        /// </summary>
        public void ReExpandNewTree(ArrayList deadNodes)
        {
            UltraTreeNode nodeToChange;
            foreach (UltraTreeNode expandNode in deadNodes)
            {
                // Only old nodes that were expanded or selected are looked up. Both flags are
                // copied, so an expanded node that was not selected ends up unselected.
                if (expandNode.Expanded || expandNode.Selected)
                {
                    nodeToChange = GetNodeFromNode(this.Nodes, expandNode);
                    if (nodeToChange != null)
                    {
                        nodeToChange.Expanded = expandNode.Expanded;
                        nodeToChange.Selected = expandNode.Selected;
                    }
                }

            }
        }

        #region IDisposable Members
        void IDisposable.Dispose()
        {
            // Calling Dispose through IDisposable runs this method. The DocumentFilter setter
            // unhooks the filter event, and its Populate call clears the tree.
            DocumentFilter = null;
            return;
        }
        #endregion
    }
}
