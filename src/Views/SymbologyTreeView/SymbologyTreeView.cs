/*
 * Shows a checkable tree of symbology layer nodes and turns user actions on it into presenter
 * calls, event-topic publications and map-view service calls. The presenter arrives through the
 * Presenter setter, which also gives the presenter a back reference to this view; OnLoad then
 * calls its OnViewReady, so injection must happen before the control loads. Checkbox changes
 * publish a visibility topic, while node clicks publish the node's own click topic. Context-menu
 * commands, drag-and-drop and the add-layer dialog go to the presenter's UpdateListBackNode, and
 * UpdateTreeNodeSubNodeWhenAction mirrors list changes onto the tree nodes without a rebuild. The
 * shapefile export reads a layer's database table and writes a shapefile plus .prj and .cpg side
 * files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using LANNOLOR.Welrilio.Symbology.UserControls;
using LANNOLOR.MapSuite.UserControls.Symbology;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using ThinkGeo.MapSuite.Core;
using LANNOLOR.LayoutIO.PFS;
using LANNOLOR.Welrilio.MapView.Interface.Services;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using LANNOLOR.Welrilio.DataModule.Interface.Services;
using LANNOLOR.Welrilio.Navigator.Interface.Services;
using LANNOLOR.Projections;

namespace LANNOLOR.Welrilio.Symbology.Views.SymbologyTreeView
{
    [SmartPart]
    public partial class SymbologyTreeView : UserControl, ISymbologyTreeView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Set through the Presenter property. The handlers below dereference it without a null
        /// check, so every one of them depends on injection having happened first.
        /// </summary>
        private SymbologyTreeViewPresenter _presenter;

        /// <summary>
        /// CreateNew makes the dependency-injection builder create a fresh presenter for this view.
        /// The setter then stores this view on the presenter, so the presenter can reach the view.
        /// </summary>
        [CreateNew]
        public SymbologyTreeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Checkboxes are turned on so that each node's check state stands for its layer's
        /// visibility. AfterCheck is not wired in the constructor; BuildTreeview attaches it.
        /// </summary>
        public SymbologyTreeView()
        {
            InitializeComponent();

            backNodeTreeViewSymbology.CheckBoxes = true;
        }

        /// <summary>
        /// Handles a checkbox change in four steps. It makes the checked node the selection and
        /// stores the new visibility on its back node, and for a group also on each direct sub-node
        /// and its project data. It then refreshes node visibility in the tree and publishes the
        /// change on the work item's visibility topic.
        /// </summary>
        private void backNodeTreeViewSymbology_AfterCheck(object sender, TreeViewEventArgs e)
        {
			// Action Unknown means the check state was set in code, for example by
			// OnSymbologySettingVisibileChanged, and not by the user. Returning here keeps
			// programmatic changes from publishing the topic again.
			if (e.Node == null || e.Action == TreeViewAction.Unknown) return;
            // The rest of the handler reads SelectedBackNode and SelectedNode, so the checked node
            // must become the selection first. Without this step, clicking the checkbox of an
            // unselected node would change the visibility of the previously selected node.
            if(backNodeTreeViewSymbology.SelectedBackNode != e.Node.Tag)
                backNodeTreeViewSymbology.SelectedNode = e.Node;
            //Change View's Data
            ISymbologyBackNode backNode = SelectedBackNode as ISymbologyBackNode;
            if (backNode != null)
            {

                // Visibility follows the new check state of the selected node, which after the
                // step above is the node whose checkbox changed.
                backNode.IsVisible = backNodeTreeViewSymbology.SelectedNode.Checked;

                if (SelectedBackNode is SymbologyGroupNodeBase)
                {
                    SymbologyGroupNodeBase selectedBackNode = SelectedBackNode as SymbologyGroupNodeBase;
                    // Visits only the group's direct sub-nodes, at indices 0 to GetSubNodeCount()
                    // - 1. For example, unchecking a group of three layers sets IsVisible, and
                    // where present the project data's Visible flag, to false on all three.
                    for(int i=0; i< selectedBackNode.GetSubNodeCount(); i++)
                    {
                        ISymbologyBackNode subNode = selectedBackNode.GetSubNode(i) as ISymbologyBackNode;
                        if (subNode != null)
                        {
                            subNode.IsVisible = backNodeTreeViewSymbology.SelectedNode.Checked;
                            var nodeData = subNode.BackNodeProjectData as IProjectSymbologyData;
                            if (nodeData != null)
                            {
                                // The sub-layer's project data takes the group's value, so its
                                // stored visibility matches the tree state.
                                nodeData.Visible = backNode.IsVisible;
                            }
                        }
                    }
                }

                backNodeTreeViewSymbology.UpdateNodeVisibilityRecursive(backNode);
                // Published with work-item scope, so only subscribers within this work item
                // receive it. The payload is the clicked node only, not its sub-nodes.
                _presenter.WorkItem.EventTopics[Constants.EventTopicNames.SymbologyTreeNodeVisibileChanged].Fire(this, new DataEventArgs<ISymbologyBackNode>(backNode), _presenter.WorkItem, PublicationScope.WorkItem);
            }
        }

        /// <summary>
        /// OnViewReady runs before base.OnLoad, so handlers of the Load event see a view that the
        /// presenter has already prepared.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //must invoke the presenter initialized function
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Selects the node from the event args when there is one, then raises the click topic for
        /// whatever node is now selected.
        /// </summary>
        private void TreeNodeSelectionChanged(TreeViewEventArgs e)
        {
            if (e.Node != null)
                backNodeTreeViewSymbology.SelectedNode = e.Node;
            _RaiseSelectBackNode(backNodeTreeViewSymbology.SelectedBackNode as ISymbologyBackNode);
        }

        /// <summary>
        /// The add-layer button is enabled only while a root node is set. A root that is not an
        /// ISymbologyBackNode reaches the tree control as null.
        /// </summary>
        public void SetRootNode(IBackNode setupRootNode)
        {
            btnAddLayer.Enabled = setupRootNode != null;
            backNodeTreeViewSymbology.SetRootNode(setupRootNode as ISymbologyBackNode);
        }

        /// <summary>
        /// use the backNodeTreeViewSymbology build the treeview
        /// if not change the rootBackNode kind , you can just call this function update the treeview
        /// </summary>
        public void BuildTreeview()
        {
            // AfterCheck is detached while Setup runs, so any check changes made while nodes are
            // built do not reach the handler or publish topics. The handler is attached again at
            // the end. Because -= does nothing for a handler that is not attached, this pair
            // leaves exactly one subscription after each call.
            backNodeTreeViewSymbology.AfterCheck -= backNodeTreeViewSymbology_AfterCheck;
            backNodeTreeViewSymbology.Setup();
            // EnsureVisible on the first top-level node scrolls the tree back to its top. An empty
            // tree skips this step.
            if (backNodeTreeViewSymbology.Nodes.Count > 0)
                backNodeTreeViewSymbology.Nodes[0].EnsureVisible();
            backNodeTreeViewSymbology.ExpandAll();
            backNodeTreeViewSymbology.AfterCheck += backNodeTreeViewSymbology_AfterCheck;
        }

        /// <summary>
        /// Updata tree node Data
        /// </summary>
        /// <param name="changedBackNode"></param>
        public void UpdateTreeNode(ISymbologyBackNode changedBackNode)
        {
            // Delegates to the tree control, which refreshes the tree node bound to the changed
            // back node.
            backNodeTreeViewSymbology.UpdateTreeNodeAfterDataChanged(changedBackNode);
        }
        #region ISymbologyTreeView Members

        /// <summary>
        /// Kept out of the designer's property grid, data binding and serialization because the
        /// value exists only at run time.
        /// </summary>
        [Browsable(false), Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBackNode SelectedBackNode
        {
            // Returns null whenever the tree's selection is not an ISymbologyBackNode, even though
            // the property type is IBackNode. The setter passes any IBackNode straight to the
            // tree.
            get { return backNodeTreeViewSymbology.SelectedBackNode as ISymbologyBackNode; }
            set
            {
                backNodeTreeViewSymbology.SelectedBackNode = value;
            }
        }

        /// <summary>
        /// Asks the tree control to select by node id, then returns the tree's selection afterwards
        /// cast to ISymbologyBackNode, or null if it is not one.
        /// </summary>
        public ISymbologyBackNode SelectTreeNodeByNodeId(string nodeId)
        {
            backNodeTreeViewSymbology.SelectTreeNode(nodeId);
            return backNodeTreeViewSymbology.SelectedBackNode as ISymbologyBackNode;
        }
        

        /// <summary>
        /// Smart-part info for the workspace that hosts this view comes from the presenter.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion

        #region Button Event

        /// <summary>
        /// Publishes globally on the topic named by the node itself, with arguments [view name,
        /// node], so each kind of node can name its own topic. Nothing is published for a null
        /// node, or when either the topic name or the view name is empty.
        /// </summary>
        private void _RaiseSelectBackNode(ISymbologyBackNode backNode)
        {
            if (backNode != null && !string.IsNullOrEmpty(backNode.NodeClickEventName)
                && !string.IsNullOrEmpty(backNode.NodeViewName))
            {
                object[] arguments = new object[2];
                arguments[0] = backNode.NodeViewName;
                arguments[1] = backNode;

                string eventName = backNode.NodeClickEventName;
                _presenter.WorkItem.EventTopics[eventName].Fire(this, new DataEventArgs<object[]>(arguments), _presenter.WorkItem, PublicationScope.Global);
            }

        }

        /// <summary>
        /// A hit test at the click point separates a click on the checkbox, which is the state
        /// image, from a click on the label or icon.
        /// </summary>
        private bool _IsCheckboxClicked(TreeNodeMouseClickEventArgs e)
        {
            TreeViewHitTestInfo hitTestInfo = backNodeTreeViewSymbology.HitTest(e.Location);
            return hitTestInfo.Location == TreeViewHitTestLocations.StateImage;
        }

        /// <summary>
        /// Any mouse button selects the clicked node, so a right click also makes the node the
        /// selection. Only a left click outside the checkbox publishes the node's click topic;
        /// checkbox changes are handled by AfterCheck.
        /// </summary>
        private void backNodeTreeViewSymbology_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
                backNodeTreeViewSymbology.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Left && !_IsCheckboxClicked(e))
                _RaiseSelectBackNode(backNodeTreeViewSymbology.SelectedBackNode as ISymbologyBackNode);
        }

        #endregion

        #region ContextMenu

        /// <summary>
        /// Returns false for the five listed categories and true for any other category. Only nodes
        /// in the listed categories get Remove Layer enabled. For example, a SystemImageLayer node
        /// gives false, so it can be removed.
        /// </summary>
        private bool _IsSystemLayer(ISymbologyBackNode symbologyBackNode)
        {
            bool bIsSystemLayer = true;
            switch (symbologyBackNode.LayerCatogary)
            {
                case LayerCatogary.SystemImageLayer:
                case LayerCatogary.SystemThinkGeoRasterLayer:
                case LayerCatogary.SystemMzChartRasterLayer:
                case LayerCatogary.SystemFeatureFileLayer:
                case LayerCatogary.BackPictureLayer:
                    bIsSystemLayer = false;
                    break;
            }

            return bIsSystemLayer;
        }

        /// <summary>
        /// Sets which commands apply to the given node. Hidden layers cannot be zoomed or panned
        /// to, and groups cannot be exported or set un-selectable. Shapefile export also needs one
        /// of the network layers accepted by canNodeExportShape.
        /// </summary>
        private void _InitialContextMenu(ISymbologyBackNode symbologyBackNode)
        {
            removeLayerToolStripMenuItem.Enabled = !_IsSystemLayer(symbologyBackNode);
            panToLayerToolStripMenuItem.Enabled = symbologyBackNode.IsVisible;
            zoomToLayerToolStripMenuItem.Enabled = symbologyBackNode.IsVisible;
            exportToolStripMenuItem.Enabled = !(symbologyBackNode is SymbologyGroupNodeBase);
            exportLayerToShapeFileToolStripMenuItem.Enabled = canNodeExportShape(symbologyBackNode);
            setUnSelectableToolStripMenuItem.Enabled = !(symbologyBackNode is SymbologyGroupNodeBase);
        }

        /// <summary>
        /// The screen cursor position is converted into the client space of the menu's source
        /// control, and the tree is then hit-tested at that point. The menu is cancelled over empty
        /// space, or when the selection is not a symbology node. Commands are configured from the
        /// current selection, not directly from the node under the cursor.
        /// </summary>
        private void contextMenuStripTreeView_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip strip = sender as ContextMenuStrip;
            if (strip != null)
            {
                Point p = Cursor.Position;
                Point relativePoint = strip.SourceControl.PointToClient(p);
                TreeViewHitTestInfo treeViewHitTest = backNodeTreeViewSymbology.HitTest(relativePoint);

                if (treeViewHitTest.Node == null)
                {
                    e.Cancel = true;
                    return;
                }

                ISymbologyBackNode symbologyBackNode = backNodeTreeViewSymbology.SelectedBackNode as ISymbologyBackNode;
                if (symbologyBackNode != null)
                    _InitialContextMenu(symbologyBackNode);
                else
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Asks the presenter to move the selected node to the top of its list. Any error is shown
        /// in a message box instead of leaving the click handler.
        /// </summary>
        private void moveLayerTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ISymbologyBackNode symbologyBackNode = SelectedBackNode as ISymbologyBackNode;
                if (symbologyBackNode != null)
                    _presenter.UpdateListBackNode(symbologyBackNode, ListNodeChangedAction.TopTop, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Asks the presenter to move the selected node to the bottom of its list, with errors
        /// shown the same way.
        /// </summary>
        private void moveLayerToBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ISymbologyBackNode symbologyBackNode = SelectedBackNode as ISymbologyBackNode;
                if (symbologyBackNode != null)
                    _presenter.UpdateListBackNode(symbologyBackNode, ListNodeChangedAction.DownBottom, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Zooms the map view to the selected layer by its map layer name. Nothing happens when no
        /// IMapViewLayers service is registered or nothing is selected.
        /// </summary>
        private void zoomToLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IMapViewLayers mapViewLayer = _presenter.WorkItem.Services.Get<IMapViewLayers>();
                if (mapViewLayer != null && SelectedBackNode != null)
                {
                    ISymbologyBackNode symbolBackNode = SelectedBackNode as ISymbologyBackNode;
                    if (symbolBackNode != null)
                        mapViewLayer.ZoomTo(symbolBackNode.MapLayerName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Works like the zoom command but calls PanTo on the same layer name.
        /// </summary>
        private void panToLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IMapViewLayers mapViewLayer = _presenter.WorkItem.Services.Get<IMapViewLayers>();
                if (mapViewLayer != null && SelectedBackNode != null)
                {
                    ISymbologyBackNode symbolBackNode = SelectedBackNode as ISymbologyBackNode;
                    if (symbolBackNode != null)
                        mapViewLayer.PanTo(symbolBackNode.MapLayerName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Removal continues only after Yes in the confirmation box. Services.Get with true
        /// requires the accessor, so a missing service throws into the catch. Non-database
        /// selection on the layer is cleared first, and then the presenter removes the node.
        /// </summary>
        private void removeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var result = MessageBox.Show(@"You will delete the layer from the symbology and it is irreversible. Do you want to Continue?",
                    "MIKE URBAN", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (DialogResult.Yes == result)
                {
                    ISymbologyBackNode symbologyBackNode = SelectedBackNode as ISymbologyBackNode;
                    if (symbologyBackNode != null)
                    {
                        var mapViewAccessor = _presenter.WorkItem.Services.Get<IMapViewAccessor>(true);
                        mapViewAccessor.ClearNonDbSelection(symbologyBackNode.MapLayerName, false);
                        _presenter.UpdateListBackNode(symbologyBackNode, ListNodeChangedAction.Remove , null);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region ISymbologyTreeView Members
        /// <summary>
        /// Depth-first search for the tree node whose Tag is the given back node, comparing by
        /// reference. It returns the first match at any depth, or null when none matches.
        /// </summary>
        private TreeNode _FindTreeNodeByData(TreeNodeCollection treeNodes, IBackNode backNode)
        {
            TreeNode treeNode = null;

            foreach (TreeNode node in treeNodes)
            {
                if (node.Tag == backNode)
                {
                    treeNode = node;
                    break;
                }
                treeNode = _FindTreeNodeByData(node.Nodes , backNode);
                if (treeNode != null)
                    break;
            }
            return treeNode;
        }
        /// <summary>
        /// Finds the collection that holds the changed nodes, taken from the first node's parent.
        /// That is the tree's top level when the parent is the root, otherwise the children of the
        /// tree node bound to that parent. All changed nodes are treated as sharing that parent.
        /// Returns null for a null or empty list, or when the parent has no tree node.
        /// </summary>
        private TreeNodeCollection _FindContainCollection(List<IBackNode> changedSubNode)
        {
            TreeNodeCollection treeNodeCollection = null;
            if (changedSubNode != null && changedSubNode.Count > 0)
            {
                if (changedSubNode[0].ParentNode == backNodeTreeViewSymbology.RootNode)
                    treeNodeCollection = backNodeTreeViewSymbology.Nodes;
                else
                {
                    TreeNode treeNode = _FindTreeNodeByData(backNodeTreeViewSymbology.Nodes , changedSubNode[0].ParentNode);
                    if (treeNode != null)
                        treeNodeCollection = treeNode.Nodes;
                }
            }
            return treeNodeCollection;
        }
        /// <summary>
        /// When Data source change , update the tree nodes for the node after updated
        /// </summary>
        /// <param name="changedSubNodes"></param>
        /// <param name="type"></param>
        /// <param name="actionIndex"></param>
        /// <param name="otherInfo"></param>
        public void UpdateTreeNodeSubNodeWhenAction(List<IBackNode> changedSubNodes ,  ListNodeChangedAction type , int actionIndex, object[] otherInfo=null)
        {
            // Applies one list change to the tree nodes without rebuilding the tree. actionIndex
            // is used only by Add. otherInfo is read by InsertBelowSelected, as a position parsed
            // from otherInfo[0].ToString(), and by SelfDefinedPlace, as the target back node in
            // otherInfo[0].
            if (changedSubNodes == null || changedSubNodes.Count == 0) return;
            TreeNodeCollection treeNodeCollection = _FindContainCollection(changedSubNodes);

            switch (type)
            {
                // Each node is moved to index 0 in turn, so with several nodes the last one
                // processed ends on top. For example, moving [A, B] within [X, A, B] gives [B, A,
                // X], with B selected.
                case ListNodeChangedAction.TopTop:
                    if (treeNodeCollection != null)
                    {
                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode =_FindTreeNodeByData(treeNodeCollection , backNode);
                            if (treeNode != null)
                            {
                                // A TreeNode cannot be inserted while it still belongs to a
                                // collection, so it is removed first.
                                treeNodeCollection.Remove(treeNode);
                                treeNodeCollection.Insert( 0 ,treeNode);
                                backNodeTreeViewSymbology.SelectedNode = treeNode;
                            }
                        }
                    }
                    break;
                // Nodes are appended in list order, so they end at the bottom in the order given,
                // and the last one is selected.
                case ListNodeChangedAction.DownBottom:
                    if (treeNodeCollection != null)
                    {
                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode = _FindTreeNodeByData(treeNodeCollection, backNode);
                            if (treeNode != null)
                            {
                                treeNodeCollection.Remove(treeNode);
                                treeNodeCollection.Add( treeNode);
                                backNodeTreeViewSymbology.SelectedNode = treeNode;

                            }
                        }
                    }
                    break;
                // New tree nodes are built from the back nodes and each is inserted at the same
                // actionIndex, so several nodes end up in reverse list order. For example, [A, B]
                // at index 1 of [X, Y] gives [X, B, A, Y]. The last node inserted is selected.
                case ListNodeChangedAction.Add:
                    if (treeNodeCollection != null)
                    {
                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode = backNodeTreeViewSymbology.CreateTreeNodeFromBackNode(backNode as ISymbologyBackNode);
                            treeNode.Text = backNode.TreeNodeTitle;
                            treeNodeCollection.Insert( actionIndex , treeNode);
                            // Parent is null for a top-level node, so only inserts inside a group
                            // expand that group.
                            if (treeNode.Parent != null)
                                treeNode.Parent.Expand();
                            backNodeTreeViewSymbology.SelectedNode = treeNode;
                        }
                    }
                    break;
                // Unlike Add, the index grows by one after each insert, which keeps the new nodes
                // in list order. For example, otherInfo[0] = "2" with [A, B] puts A at 2 and B at
                // 3. A position that fails to parse ends the update with no change.
                case ListNodeChangedAction.InsertBelowSelected:
                    if (treeNodeCollection != null && otherInfo != null)
                    {
                        int insertIndex;
                        bool successForParsing = int.TryParse(otherInfo[0].ToString(), out insertIndex);
                        if (successForParsing == false) return;
                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode = backNodeTreeViewSymbology.CreateTreeNodeFromBackNode(backNode as ISymbologyBackNode);
                            treeNode.Text = backNode.TreeNodeTitle;
                            treeNodeCollection.Insert(insertIndex, treeNode);
                            if (treeNode.Parent != null)
                                treeNode.Parent.Expand();
                            backNodeTreeViewSymbology.SelectedNode = treeNode;
                            insertIndex += 1;
                        }
                    }
                    break;
                // Removes only the tree nodes; the back nodes are left as they are. Nothing is
                // removed when the first changed node has no parent.
                case ListNodeChangedAction.Remove:
                    if (changedSubNodes[0].ParentNode != null && treeNodeCollection!=null)
                    {
                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode = _FindTreeNodeByData(treeNodeCollection ,backNode);
                            if (treeNode != null)
                                treeNodeCollection.Remove(treeNode);
                        }
                    }
                    break;
                // Moves each found node one place up, and a node already at index 0 stays where it
                // is. The selection is put back after the move only if the node was selected
                // before, because removing the node can move the selection elsewhere.
                case ListNodeChangedAction.Up:
                    if (changedSubNodes[0].ParentNode != null && treeNodeCollection!=null)
                    {
                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode = _FindTreeNodeByData(treeNodeCollection, backNode);
                            if (treeNode != null)
                            {
                                // For example, a node at index 3 of 5 is removed and inserted
                                // again at index 2.
                                int nodeIndex = treeNodeCollection.IndexOf(treeNode);
                                    if (nodeIndex > 0)
                                    {
                                        bool selected = backNodeTreeViewSymbology.SelectedNode == treeNode;
                                        treeNodeCollection.Remove(treeNode);
                                        treeNodeCollection.Insert(nodeIndex - 1, treeNode);
                                if (selected)
                                    backNodeTreeViewSymbology.SelectedNode = treeNode;
                                    }
                            }
                        }
                    }
                    break;
                // Moves each found node one place down. For example, index 1 of 4 goes to 2, while
                // index 3 stays because it is not below Count - 1 = 3.
                case ListNodeChangedAction.Down:
                    if (changedSubNodes[0].ParentNode != null && treeNodeCollection!=null)
                    {
                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode = _FindTreeNodeByData(treeNodeCollection, backNode);
                            if (treeNode != null)
                            {
                                // The index is read before removal. For example, [A, B, C, D] with
                                // B at 1 becomes [A, C, D] after the removal, and inserting at 2
                                // gives [A, C, B, D]. Inserting at Count simply appends.
                                int nodeIndex = treeNodeCollection.IndexOf(treeNode);
                                if (nodeIndex < treeNodeCollection.Count - 1 && nodeIndex >= 0)
                                    {
                                        bool selected = backNodeTreeViewSymbology.SelectedNode == treeNode;
                                        treeNodeCollection.Remove(treeNode);
                                        treeNodeCollection.Insert( nodeIndex + 1, treeNode);
                                if (selected)
                                    backNodeTreeViewSymbology.SelectedNode = treeNode;
                                    }
                            }
                        }
                    }
                    break;
                // Handles a drag-and-drop move by placing the moved nodes one after another from
                // the target's index, in list order. The target index is read before the moved
                // nodes leave the collection. For example, in [A, B, C, D], moving A onto C reads
                // index 2, removing A gives [B, C, D], and inserting at 2 gives [B, C, A, D]. A
                // missing otherInfo or target ends the update.
                case ListNodeChangedAction.SelfDefinedPlace:
                    if (changedSubNodes[0].ParentNode != null && treeNodeCollection!=null)
                    {
                        if (otherInfo == null) return;
                        var targetNode = _FindTreeNodeByData(treeNodeCollection, otherInfo[0] as IBackNode);
                        if (targetNode == null) return;
                        int forInsertIndex = targetNode.Index;

                        foreach (var backNode in changedSubNodes)
                        {
                            TreeNode treeNode = _FindTreeNodeByData(treeNodeCollection, backNode);
                            if (treeNode != null)
                            {
                                bool selected = backNodeTreeViewSymbology.SelectedNode == treeNode;
                                // Remove detaches the node from the collection that holds it,
                                // which is the collection searched here.
                                treeNode.Remove();
                                treeNodeCollection.Insert(forInsertIndex, treeNode);
                                forInsertIndex = forInsertIndex + 1;
                                if (selected)
                                    backNodeTreeViewSymbology.SelectedNode = treeNode;
                            }
                        }
                    }
                    break;

                // Reset and Other are accepted but change nothing in the tree.
                case ListNodeChangedAction.Reset:
                    break;
               
                case ListNodeChangedAction.Other:
                    break;
            }
        }

        #endregion


        #region Drag Drop

        /// <summary>
        /// A drop is honoured only between siblings that both carry symbology back nodes. Two
        /// top-level nodes count as siblings because both parents are null. The presenter gets the
        /// move with the target back node in otherInfo, and the dragged back node is selected
        /// afterwards.
        /// </summary>
        private void backNodeTreeViewSymbology_DragDrop(object sender, DragEventArgs e)
        {
            // DragEventArgs gives screen coordinates, so they are converted to the tree's client
            // space before the node lookup.
            Point p = backNodeTreeViewSymbology.PointToClient(new Point(e.X, e.Y));
            TreeNode dest = backNodeTreeViewSymbology.GetNodeAt(p);

            // The payload is the TreeNode that ItemDrag passed to DoDragDrop. Data of any other
            // type gives null, and the drop is ignored.
            TreeNode draggedNode = ((TreeNode)e.Data.GetData(typeof(TreeNode)));

            if (draggedNode != null && dest != null && !draggedNode.Equals(dest))
            {
                ISymbologyBackNode destBackNode = dest.Tag as ISymbologyBackNode;
                ISymbologyBackNode sourceBackNode = draggedNode.Tag as ISymbologyBackNode;
                if (destBackNode != null && 
                    sourceBackNode != null && 
                    dest.Parent == draggedNode.Parent)
                {//only allow sibling to move
                    _presenter.UpdateListBackNode(sourceBackNode, ListNodeChangedAction.SelfDefinedPlace, new object[] { destBackNode });
                    backNodeTreeViewSymbology.SelectedBackNode = sourceBackNode;
                }
            }
        }

        /// <summary>
        /// Any drag that enters the tree is accepted as a move, whatever its data. Filtering
        /// happens in the drop handler.
        /// </summary>
        private void backNodeTreeViewSymbology_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Starts the drag with the dragged TreeNode as the data object, which the drop handler
        /// reads back.
        /// </summary>
        private void backNodeTreeViewSymbology_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }
        private void backNodeTreeViewSymbology_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {

        }

        #endregion
         
        /// <summary>
        /// Shows the add-layer dialog limited to four layer kinds. On OK it builds one new back
        /// node of the chosen kind under the root, keyed by a fresh GUID string. For the
        /// raster-chart and image kinds that key is also the map layer name. The dialog settings
        /// are copied into the node's project data, and the presenter is asked to add the node.
        /// </summary>
        private void btnAddLayer_Click(object sender, EventArgs e)
        {
            AddLayerForm form = new AddLayerForm();
            form.SupportedLayerType(new[]
            {
                CustomerLayerCatogary.FeatureFileLayer ,

                CustomerLayerCatogary.MikeZeroRasterLayer ,

                CustomerLayerCatogary.ColorRasterLayer ,

                CustomerLayerCatogary.ImageLayer
            }
                );
            if (form.ShowDialog() == DialogResult.OK)
            {
                ISymbologyUIControlData symbologySetting = form.SymbologySetting;
                
                List<ISymbologyBackNode> subNodes = new List<ISymbologyBackNode>();
                Dictionary<string, IProjectData> dicNodeIdProject=new Dictionary<string, IProjectData>();

                // Only a list root can take new children. With any other root, the dialog result
                // is dropped.
                if (backNodeTreeViewSymbology.RootNode is IListBackNode)
                {
                    switch (form.CatogaryType)
                    {
                        case CustomerLayerCatogary.FeatureFileLayer:
                        {
                            IFeatureFileLayerSymbology featureFileLayerSymbology = symbologySetting as IFeatureFileLayerSymbology;
                            // A setting of the wrong type ends the handler without adding
                            // anything; the other kinds below do the same.
                            if (featureFileLayerSymbology == null) return;
                            // Formatting a new Guid with "{0}" gives its standard hyphenated
                            // 36-character text, a new value for each layer.
                            string dynamicKey = string.Format("{0}" , Guid.NewGuid());
                            var featurefileLayerNode = new SymbologyFeatureFileLayerNode(backNodeTreeViewSymbology.RootNode , featureFileLayerSymbology.FileName , dynamicKey)
                            {
                                LayerCatogary = LayerCatogary.BackPictureLayer
                            };
                            subNodes.Add(featurefileLayerNode);
                            
                            // The node's own project data is filled from the dialog setting field
                            // by field, not replaced by it.
                            var backPictureData = featurefileLayerNode.BackNodeProjectData as IFeatureFileLayerSymbology;
                            if (backPictureData != null)
                            {
                                backPictureData.Title = featureFileLayerSymbology.Title;
                                backPictureData.FileName = featureFileLayerSymbology.FileName;
                                backPictureData.IsProjFile = featureFileLayerSymbology.IsProjFile;
                                backPictureData.Projection = featureFileLayerSymbology.Projection;
                                backPictureData.FeatureFileType = featureFileLayerSymbology.FeatureFileType;
                            }
                            dicNodeIdProject.Add(dynamicKey , featurefileLayerNode.BackNodeProjectData);
                            break;
                        }
                         
                        case CustomerLayerCatogary.MikeZeroRasterLayer:
                        {
                            string dynamicKey = string.Format("{0}",Guid.NewGuid());
                            IMzChartRasterSymbology mzChartRasterSetting = symbologySetting as IMzChartRasterSymbology;
                            
                            if (mzChartRasterSetting == null) return;
                            var mzRasterLayerNode = new SymbologyMzChartRasterLayerNode(backNodeTreeViewSymbology.RootNode , mzChartRasterSetting.FileName , dynamicKey)
                            {
                                LayerCatogary = LayerCatogary.SystemMzChartRasterLayer, MapLayerName = dynamicKey
                            };
                            var mzRasterLayerData = mzRasterLayerNode.BackNodeProjectData as IMzChartRasterSymbology;
                            if (mzRasterLayerData != null)
                            {

                                mzRasterLayerData.Title = mzChartRasterSetting.Title;
                                mzRasterLayerData.FileName = mzChartRasterSetting.FileName;
                                mzRasterLayerData.ItemNo = mzChartRasterSetting.ItemNo;
                                mzRasterLayerData.CoordinateSystem = mzChartRasterSetting.CoordinateSystem;
                                mzRasterLayerData.ZValueUnitEnum = mzChartRasterSetting.ZValueUnitEnum;
                                mzRasterLayerData.MzChartRasterType = mzChartRasterSetting.MzChartRasterType;
                            }
                            subNodes.Add(mzRasterLayerNode);
                            dicNodeIdProject.Add(dynamicKey, mzRasterLayerNode.BackNodeProjectData);
                                
                            break;
                        }
                        case CustomerLayerCatogary.ImageLayer:
                        {
                            IImageLayerSymbology imageLayerSetting = symbologySetting as IImageLayerSymbology;
                            if (imageLayerSetting == null) return;
                            string dynamicKey = string.Format("{0}",Guid.NewGuid());
                            // The file is opened only to read its format; the image is then
                            // disposed, so the file is not kept locked.
                            Image image = Image.FromFile(imageLayerSetting.FileName);
                            ImageFormat imageFormat = image.RawFormat;
                            image.Dispose();
                            // Unlike the other kinds, the image node gets a new project data
                            // object built from the dialog values, carrying the same GUID as
                            // NodeKeyName and the same category as the node.
                            var symbologyImageLayerNode = new SymbologyImageLayerNode(backNodeTreeViewSymbology.RootNode , imageLayerSetting.FileName , imageFormat , dynamicKey)
                            {
                                LayerCatogary = LayerCatogary.SystemImageLayer,
                                BackNodeProjectData = new ProjectImageLayerSymbologyData()
                                {
                                    Title = imageLayerSetting.Title,
                                    FileName = imageLayerSetting.FileName,
                                    ImageFormat = imageFormat,
                                    NodeKeyName = dynamicKey,

                                    UseWorldFile = imageLayerSetting.UseWorldFile,
                                    LowerLeftX = imageLayerSetting.LowerLeftX,
                                    LowerLeftY = imageLayerSetting.LowerLeftY,
                                    UpperRightX = imageLayerSetting.UpperRightX,
                                    UpperRightY = imageLayerSetting.UpperRightY,
                                    LayerCatogary = LayerCatogary.SystemImageLayer
                                },
                                MapLayerName = dynamicKey
                            };
                            subNodes.Add(symbologyImageLayerNode);
                            dicNodeIdProject.Add(dynamicKey, symbologyImageLayerNode.BackNodeProjectData);
                                break;
                        }
                        case CustomerLayerCatogary.ColorRasterLayer:
                        {
                            IThinkGeoRasterProps colorRasterLayerSetting = symbologySetting as IThinkGeoRasterProps;
                                if (colorRasterLayerSetting == null) return;
                            string dynamicKey = String.Format("{0}", Guid.NewGuid());
                            var symbologyThinkGeoRasterNode = new SymbologyThinkGeoRasterNode(backNodeTreeViewSymbology.RootNode , colorRasterLayerSetting.FileName , dynamicKey)
                            {
                                LayerCatogary = LayerCatogary.SystemThinkGeoRasterLayer
                            };
                            subNodes.Add(symbologyThinkGeoRasterNode);

                            // The color raster data takes the raster type, the R, G and B values
                            // and the file name from the dialog setting.
                            IThinkGeoRasterProps colorRasterLayerData = symbologyThinkGeoRasterNode.BackNodeProjectData as IThinkGeoRasterProps;
                            if (colorRasterLayerData != null)
                            {
                                colorRasterLayerData.ColorRasterType = colorRasterLayerSetting.ColorRasterType;
                                colorRasterLayerData.R = colorRasterLayerSetting.R;
                                colorRasterLayerData.G = colorRasterLayerSetting.G;
                                colorRasterLayerData.B = colorRasterLayerSetting.B;
                                colorRasterLayerData.FileName = colorRasterLayerSetting.FileName;
                            }
                            dicNodeIdProject.Add(dynamicKey, symbologyThinkGeoRasterNode.BackNodeProjectData);
                        }
                            break;
                    }
                    // dicNodeIdProject is used only as a count here: it holds an entry once a
                    // layer was built. The new nodes reach the presenter as one
                    // List<ISymbologyBackNode> inside otherInfo, with the root as the changed
                    // node.
                    if (dicNodeIdProject.Count > 0)
                    {
                        _presenter.UpdateListBackNode(backNodeTreeViewSymbology.RootNode as  ISymbologyBackNode, ListNodeChangedAction.Add, new object[] { subNodes });
                    }
                }

                
            }
        }

        /// <summary>
        /// Runs on the UI thread when a layer's visibility changes in its settings. When the
        /// checkbox differs from the project data's Visible flag, both the back node and the
        /// checkbox take that value. The check change is made in code, so AfterCheck ignores it and
        /// the visibility topic is not published again.
        /// </summary>
        [EventSubscription(Constants.EventTopicNames.SymbologySettingVisibileChanged, ThreadOption.UserInterface)]
        public void OnSymbologySettingVisibileChanged(object sender, DataEventArgs<ISymbologyBackNode> e)
        {
            TreeNode node = _FindTreeNodeByData(backNodeTreeViewSymbology.Nodes, e.Data);
            var projectSymbologyData = e.Data.BackNodeProjectData as IProjectSymbologyData;
            if (node != null && projectSymbologyData!=null && node.Checked != projectSymbologyData.Visible)
            {
                // The chained assignment sets IsVisible first and then Checked, both to the
                // project data's Visible value.
                node.Checked = e.Data.IsVisible = projectSymbologyData.Visible;
            }
        }
        #region Export Tree Node to ShapeFiles
        /// <summary>
        /// Only feature nodes whose map layer name is one of the thirteen listed network layers can
        /// be exported. These are the same thirteen names that getShapeFileType maps to a geometry
        /// type.
        /// </summary>
        private bool canNodeExportShape(ISymbologyBackNode symbologyBackNode)
        {
            SymbologyFeatureNode featureNode = symbologyBackNode as SymbologyFeatureNode;
            if (featureNode != null)
            {
                if (featureNode.MapLayerName == "NodesLayer" ||
                    featureNode.MapLayerName == "StationsLayer" ||
                    featureNode.MapLayerName == "LoadPointsLayer" ||
                    featureNode.MapLayerName == "LoadPointsConnLayer" ||
                    featureNode.MapLayerName == "StationsConnLayer" ||
                    featureNode.MapLayerName == "CatchConnsLayer" ||
                    featureNode.MapLayerName == "PumpsLayer" ||
                    featureNode.MapLayerName == "WeirsLayer" ||
                    featureNode.MapLayerName == "ValvesLayer" ||
                    featureNode.MapLayerName == "OrificesLayer" ||
                    featureNode.MapLayerName == "LinksLayer" ||
                    featureNode.MapLayerName == "CurbInletLayer" ||
                    featureNode.MapLayerName == "CatchmentsLayer"
                    )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps three point layers, nine line layers and the catchment polygon layer to a geometry
        /// type; any other name falls back to Point. For example, "PumpsLayer" gives Polyline and
        /// "CatchmentsLayer" gives Polygon.
        /// </summary>
        private ShapeFileType getShapeFileType(string nodeMapLayerName)
        {
            ShapeFileType shapeFileType = ShapeFileType.Point;

            if (nodeMapLayerName == "NodesLayer" ||
                    nodeMapLayerName == "StationsLayer" ||
                    nodeMapLayerName == "LoadPointsLayer")
            {
                shapeFileType = ShapeFileType.Point;
            }
            else if (nodeMapLayerName == "LoadPointsConnLayer" ||
                    nodeMapLayerName == "StationsConnLayer" ||
                    nodeMapLayerName == "CatchConnsLayer" ||
                    nodeMapLayerName == "PumpsLayer" ||
                    nodeMapLayerName == "WeirsLayer" ||
                    nodeMapLayerName == "ValvesLayer" ||
                    nodeMapLayerName == "OrificesLayer" ||
                    nodeMapLayerName == "LinksLayer" ||
                    nodeMapLayerName == "CurbInletLayer")
            {
                shapeFileType = ShapeFileType.Polyline;
            }
            else if (nodeMapLayerName == "CatchmentsLayer")
            {
                shapeFileType = ShapeFileType.Polygon;
            }

            return shapeFileType;
        }
        /// <summary>
        /// Writes the project's map projection string unchanged as a .prj file beside the
        /// shapefile. No file is written when there is no setup accessor, when the string is empty,
        /// or when the projection is local.
        /// </summary>
        private void _CreatePrjFile(string shapeFilePath)
        {
            ISetupDataAccessor setupDataAccessor = _presenter.WorkItem.Services.Get<ISetupDataAccessor>();
            if (setupDataAccessor == null)
                return;
            string setupSpec = setupDataAccessor.GetMapProjectionString();
            if (String.IsNullOrEmpty(setupSpec) || MapProjection.IsLocal(setupSpec))
                return;
            // The path is split into its folder and file name with System.IO.Path. Example:
            // "/out/Links.shp" gives folder "/out" and file "Links.prj".
            string fileFolder = Path.GetDirectoryName(shapeFilePath);
            string fileName = Path.ChangeExtension(Path.GetFileName(shapeFilePath), ".prj");
            StreamWriter strmWtr = null;
            // finally closes the writer even when writing fails, so the file handle is released.
            // The exception still reaches the export handler's catch.
            try
            {
                strmWtr = new StreamWriter(Path.Combine(fileFolder, fileName));
                strmWtr.Write(setupSpec);
            }

            finally
            {
                if (strmWtr != null)
                    strmWtr.Close();
            }
        }
        /// <summary>
        /// Writes a .cpg code-page file beside the .shp so readers know which encoding the DBF text
        /// uses. The path is split as in _CreatePrjFile.
        /// </summary>
        private void createShapeCodePageFile(string shapeFilePath)
        {
            string fileFolder = Path.GetDirectoryName(shapeFilePath);
            string fileName = Path.ChangeExtension(Path.GetFileName(shapeFilePath), ".cpg");
            StreamWriter strmWtr = null;
            try
            {
                strmWtr = new StreamWriter(Path.Combine(fileFolder, fileName));
                // The text "oem" names the machine's OEM code page, the same encoding the export
                // passes to CreateShapeFile for the DBF text.
                strmWtr.Write("oem");
            }

            finally
            {
                if (strmWtr != null)
                    strmWtr.Close();
            }
        }
        /// <summary>
        /// Builds a polygon from well-known binary and wraps it in a Feature, setting the shape id
        /// only when a non-empty id is given. The export passes the row's MUID as that id.
        /// </summary>
        public Feature GetPolygonFeature(byte[] wellKnownBinary, string id = null)
        {
            PolygonShape ps = new PolygonShape(wellKnownBinary);
            if (!string.IsNullOrEmpty(id)) ps.Id = id;
            return new Feature(ps);
        }

        //判断一个字符串中，是否包含了中文文字
        public  bool word_is_chinese(string words)
        {//用for循环实现字符串中每一个单字符
            // Checks one character at a time and returns true as soon as one encodes to two bytes.
            // An empty string returns false, and a null string throws on words.Length.
            for (int i = 0; i < words.Length; i++)
            {
                string strword = words.Substring(i, 1);
                //中文的汉字一般占两个字节
                byte[] is_chinese = Encoding.GetEncoding("gb2312").GetBytes(strword);
                //当length为2时存在中文
                if (is_chinese.Length == 2)
                {
                    return true;
                }
                
            }
            return false;
        }
        public static string gb2312_utf8(string text)
        {
            //声明字符集   
            Encoding gb, utf8;
            // The text is first encoded in gb2312, so characters that encoding cannot hold are
            // replaced by its fallback. The bytes are then converted to UTF-8 and decoded as
            // UTF-8.
            gb = Encoding.GetEncoding("gb2312");
            utf8 = Encoding.GetEncoding("utf-8");
            //gb编码格式的字符byte[]数组   
            byte[] gb2312;
            gb2312 = gb.GetBytes(text);
            gb2312 = Encoding.Convert(gb, utf8, gb2312);
            //返回转换后的字符   
            return utf8.GetString(gb2312);
        }
        /// <summary>
        /// Builds a 10-character DBF field name from the last ten characters of the full field
        /// name, used when the first-ten-character truncation collides with an earlier field. Example: "PipeDiameterMax" (15 chars) becomes "iameterMax". A key shorter than
        /// ten characters throws here, but callers only pass names longer than ten.
        /// </summary>
        private string _AdjustKey(string key)
        {
            var keyChars=key.ToCharArray();
            var adjustedChars=new char[10];
            adjustedChars[0] = keyChars[key.Length-10];
            adjustedChars[1] = keyChars[key.Length - 9];
            adjustedChars[2] = keyChars[key.Length - 8];
            adjustedChars[3] = keyChars[key.Length - 7];
            adjustedChars[4] = keyChars[key.Length - 6];
            adjustedChars[5] = keyChars[key.Length - 5];
            adjustedChars[6] = keyChars[key.Length - 4];
            adjustedChars[7] = keyChars[key.Length - 3];
            adjustedChars[8] = keyChars[key.Length - 2];
            adjustedChars[9] = keyChars[key.Length - 1];
            return new String(adjustedChars);
        }

        /// <summary>
        /// Builds one 60-character text DBF column for each table column that is neither
        /// user-defined nor derived. Names over ten characters are cut to their first ten; if that
        /// name is already taken, the last ten are used instead. Hyphens and dots are then removed.
        /// For example, "Diameter-Max.Value" is cut to "Diameter-M" and becomes "DiameterM".
        /// </summary>
        private DbfColumn[] _CreateColumnArray(IMUTable table)
        {
            List<DbfColumn> columns = new List<DbfColumn>();
            // Maps each final field name to its column index. Its keys detect clashes after
            // truncation, and Add throws if a final name repeats.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                IColumnDefinition column = table.Columns[i];
                if (!column.IsUserDefined && !column.IsDerived)
                {
                    string fieldName = column.Field;
                    if (fieldName.Length>10)
                    {
                        fieldName = fieldName.Substring(0, 10);
                        if (dictionary.ContainsKey(fieldName))
                        {
                            fieldName=_AdjustKey(column.Field);
                        }
                    }
                    fieldName = fieldName.Replace("-", "").Replace(".", "");
                    dictionary.Add(fieldName, i.ToString());
                    // Every field is Character type, 60 wide, with no decimals.
                    // _GetFeatureColumnValue cuts values to the same 60 characters.
                    DbfColumn dbfColumn = new DbfColumn(fieldName, DbfColumnType.Character, 60, 0);
                    columns.Add(dbfColumn);
                }
            }
            return columns.ToArray();
        }
        /// <summary>
        /// Builds the DBF record for one row, keyed by field name. It walks the same columns in the
        /// same order, with the same truncation, clash handling and stripping as
        /// _CreateColumnArray, so its keys match that method's column names.
        /// </summary>
        private Dictionary<string, string> _GetFeatureColumnValue(IMUTable table, string  muid)
        {
            IRowData row = table.GetRow(muid);
            Dictionary<string, string> fieldValues = new Dictionary<string, string>();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                IColumnDefinition column = table.Columns[i];
                if (!column.IsUserDefined && !column.IsDerived)
                {
                    string rowValue = string.Empty;
                    // Null or empty cells become empty strings. Other values are trimmed and cut
                    // to 60 characters; for example, a 75-character value keeps its first 60.
                    if (!string.IsNullOrEmpty(row.Data[i]))
                    {
                        rowValue = row.Data[i].Trim();
                        if (string.IsNullOrEmpty(rowValue)) rowValue = string.Empty;
                        if (rowValue.Length > 60) rowValue = rowValue.Substring(0, 60);
                    }
                    string fieldName = column.Field;
                    if (fieldName.Length > 10)
                    {
                        fieldName = fieldName.Substring(0, 10);
                        if (fieldValues.ContainsKey(fieldName))
                        {
                            fieldName = _AdjustKey(column.Field);
                        }
                    }
                    fieldName = fieldName.Replace("-", "").Replace(".", "");
                     fieldValues.Add(fieldName, rowValue);
                }
            }
            return fieldValues;
        }

        /// <summary>
        /// Exports the selected network layer. It asks for a .shp path and finds the layer's
        /// database table, then creates a shapefile of the layer's geometry type with one text
        /// column for each exported table column. It writes one feature for each row that has
        /// geometry, then writes the .prj and .cpg files. Any failure is shown in a message box.
        /// </summary>
        private void exportLayerToShapeFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ISymbologyBackNode symbologyBackNode = backNodeTreeViewSymbology.SelectedBackNode as ISymbologyBackNode;
                SymbologyFeatureNode symbologyFeatureNode = symbologyBackNode as SymbologyFeatureNode;

                if (symbologyFeatureNode != null)
                {

                    // The save dialog suggests the map layer name as the file name.
                    SaveFileDialog dialog=new SaveFileDialog {Filter = "Shape Files (*.shp)|*.shp" ,FileName =  symbologyFeatureNode.MapLayerName};
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    string fileName = dialog.FileName;
                    IMapViewLayers mapViewLayer = _presenter.WorkItem.Services.Get<IMapViewLayers>();
                    if (mapViewLayer != null)
                    {
                        var tablename = mapViewLayer.GetDbTableNameByLayerName(symbologyFeatureNode.MapLayerName);
                        // A layer without a database table ends the export without any message.
                        if (tablename != null)
                        {
                            ShapeFileType shapeFileType = getShapeFileType(symbologyFeatureNode.MapLayerName);
                            // Get with true requires the table container, so a missing service
                            // throws into the catch below.
                            IDataTableContainer dataTableContainer = _presenter.WorkItem.Services.Get<IDataTableContainer>(true);
                            IMUTable table = dataTableContainer[tablename];
                            DbfColumn[] columns = _CreateColumnArray(table);
                            // DBF text uses the current culture's OEM code page, and overwrite
                            // mode replaces any existing shapefile of that name.
                            // createShapeCodePageFile later records that choice in the .cpg file.
                            ShapeFileFeatureSource.CreateShapeFile(shapeFileType, fileName, columns, Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage), OverwriteMode.Overwrite);
                            var shapeSource = new ShapeFileFeatureSource(fileName, ShapeFileReadWriteMode.ReadWrite);
                            shapeSource.Open();
                            // The source must be open before BeginTransaction. Every feature is
                            // added inside one transaction that CommitTransaction saves.
                            shapeSource.BeginTransaction();
                            var dataSource = dataTableContainer.DataSource;
                            var muids = dataSource.GetMUIDs(tablename);
                            // Rows with null geometry are skipped, so the file can hold fewer
                            // features than the table has rows.
                            foreach (var muid in muids)
                            {
                                var wkb = dataSource.GetGeometry(tablename, muid);
                                
                                if (wkb!=null)
                                {
                                    // The geometry type taken from the layer name decides how the
                                    // well-known binary is read: as a point, as a line's points,
                                    // or as a polygon. Each feature is built with the row's MUID,
                                    // and the row's values become its attributes.
                                    if (shapeFileType==ShapeFileType.Point)
                                    {
                                        var p = LANNOLOR.Welrilio.SharedComponents.GeoAPIHelper.GetPointFromWKB(wkb);
                                        var pointFeature= LANNOLOR.Welrilio.DbEditorCommon.EditorControls.NetworkElementSchema.GetPointFeature(p, muid);
                                        shapeSource.AddFeature(pointFeature.GetShape() , _GetFeatureColumnValue(table, muid));

                                    }
                                    else if (shapeFileType == ShapeFileType.Polyline )
                                    {
                                        var points = LANNOLOR.Welrilio.SharedComponents.GeoAPIHelper.GetLinePointsFromWKB(wkb);
                                        var lineFeature = LANNOLOR.Welrilio.DbEditorCommon.EditorControls.NetworkElementSchema.GetLineFeature(points, muid);
                                        shapeSource.AddFeature(lineFeature.GetShape(), _GetFeatureColumnValue(table, muid));
                                    }else if (shapeFileType == ShapeFileType.Polygon)
                                    {
                                        Feature polygonFeature=GetPolygonFeature(wkb,muid);
                                        shapeSource.AddFeature(polygonFeature.GetShape(), _GetFeatureColumnValue(table, muid));
                                    }
                                }
                            }
                            // The transaction is committed before Close. The .prj and .cpg files
                            // are written only after the shapefile is complete.
                            shapeSource.CommitTransaction();
                            shapeSource.Close();
                            _CreatePrjFile(fileName);
                            createShapeCodePageFile(fileName);
                            MessageBox.Show("Export shape files successfully.", "MIKE URBAN", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
